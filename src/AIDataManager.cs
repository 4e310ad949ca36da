using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class AIDataManager
{
    /// <summary>
    /// Key selector for ToDictionary: rows are indexed by their Id column.
    /// </summary>
    static Func<AIData, string> SelectId = (dd) => { return dd.Id; };
    static Func<AIData, AIData> SelectObj = (dd) => { return dd; };

    public static void GenerateData(out List<AIData> list, out Dictionary<string, AIData> dictionary)
    {
        list = new List<AIData>();
        dictionary = new Dictionary<string, AIData>();

        // The table must exist under Resources; otherwise Load returns null and reading .text
        // throws.
        string path = string.Format("{0}{1}", PathUtil.GetTableDataPath(), "AIData");
        var textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        // Splitting on '\n' leaves '\r' on Windows line endings; the Trim below strips it along
        // with surrounding spaces, but not tabs, so empty edge cells keep their columns.
        var row = textAsset.text.Split('\n');
        foreach (var r in row)
        {
            string lineText = r.Trim(' ', '\r');
            // skip empty line
            if (lineText.Trim().Length > 0)
            {
                var obj = new AIData(lineText);
                list.Add(obj);
                continue;
            }
        }
        // Replaces the empty dictionary created above. A duplicate Id throws ArgumentException and
        // the whole load fails.
        dictionary = list.ToDictionary(SelectId, SelectObj);
    }
}
