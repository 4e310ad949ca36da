/*
 * Reads the ComposeData table from Resources, creates a ComposeData per non-blank line, and
 * outputs a list that keeps row order and a dictionary for lookup by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class ComposeDataManager
{
    static Func<ComposeData, string> SelectId = (dd) => { return dd.Id; };
    static Func<ComposeData, ComposeData> SelectObj = (dd) => { return dd; };

    public static void GenerateData(out List<ComposeData> list, out Dictionary<string, ComposeData> dictionary)
    {
        list = new List<ComposeData>();
        dictionary = new Dictionary<string, ComposeData>();

        string path = string.Format("{0}{1}", PathUtil.GetTableDataPath(), "ComposeData");
        // If no asset exists at the built path, textAsset is null and reading its text throws
        // NullReferenceException.
        var textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        var row = textAsset.text.Split('\n');
        foreach (var r in row)
        {
            string lineText = r.Trim(' ', '\r');
            // skip empty line
            if (lineText.Trim().Length > 0)
            {
                var obj = new ComposeData(lineText);
                list.Add(obj);
                continue;
            }
        }
        dictionary = list.ToDictionary(SelectId, SelectObj);
    }
}
