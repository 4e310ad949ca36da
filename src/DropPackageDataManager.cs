/*
 * Loads the DropPackageData table asset, creates a DropPackageData for every line with visible
 * content, and returns those rows as a list in order and as a dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class DropPackageDataManager
{
    static Func<DropPackageData, string> SelectId = (dd) => { return dd.Id; };
    static Func<DropPackageData, DropPackageData> SelectObj = (dd) => { return dd; };

    public static void GenerateData(out List<DropPackageData> list, out Dictionary<string, DropPackageData> dictionary)
    {
        list = new List<DropPackageData>();
        dictionary = new Dictionary<string, DropPackageData>();

        string path = string.Format("{0}{1}", PathUtil.GetTableDataPath(), "DropPackageData");
        var textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        var row = textAsset.text.Split('\n');
        foreach (var r in row)
        {
            string lineText = r.Trim(' ', '\r');
            // skip empty line
            if (lineText.Trim().Length > 0)
            {
                // A malformed row throws straight out of GenerateData; rows are skipped only for
                // being blank, never for bad content.
                var obj = new DropPackageData(lineText);
                list.Add(obj);
                continue;
            }
        }
        dictionary = list.ToDictionary(SelectId, SelectObj);
    }
}
