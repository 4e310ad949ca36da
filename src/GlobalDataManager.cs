/*
 * Loads the GlobalData table asset, creates a GlobalData for each non-blank line, and returns them
 * as an ordered list and as a dictionary keyed by Id for lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class GlobalDataManager
{
    static Func<GlobalData, string> SelectId = (dd) => { return dd.Id; };
    static Func<GlobalData, GlobalData> SelectObj = (dd) => { return dd; };

    public static void GenerateData(out List<GlobalData> list, out Dictionary<string, GlobalData> dictionary)
    {
        list = new List<GlobalData>();
        dictionary = new Dictionary<string, GlobalData>();

        string path = string.Format("{0}{1}", PathUtil.GetTableDataPath(), "GlobalData");
        var textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        var row = textAsset.text.Split('\n');
        foreach (var r in row)
        {
            // Only spaces and carriage returns are cut here, so a row such as "speed\t1.5" reaches
            // the constructor with its tab intact.
            string lineText = r.Trim(' ', '\r');
            // skip empty line
            if (lineText.Trim().Length > 0)
            {
                var obj = new GlobalData(lineText);
                list.Add(obj);
                continue;
            }
        }
        dictionary = list.ToDictionary(SelectId, SelectObj);
    }
}
