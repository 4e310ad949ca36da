/*
 * Loads the BuffData table through Resources, builds a BuffData for every line that is not blank,
 * and returns them as an ordered list and an Id-keyed dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class BuffDataManager
{
    static Func<BuffData, string> SelectId = (dd) => { return dd.Id; };
    static Func<BuffData, BuffData> SelectObj = (dd) => { return dd; };

    public static void GenerateData(out List<BuffData> list, out Dictionary<string, BuffData> dictionary)
    {
        list = new List<BuffData>();
        dictionary = new Dictionary<string, BuffData>();

        string path = string.Format("{0}{1}", PathUtil.GetTableDataPath(), "BuffData");
        var textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        var row = textAsset.text.Split('\n');
        foreach (var r in row)
        {
            string lineText = r.Trim(' ', '\r');
            // skip empty line
            if (lineText.Trim().Length > 0)
            {
                var obj = new BuffData(lineText);
                list.Add(obj);
                continue;
            }
        }
        dictionary = list.ToDictionary(SelectId, SelectObj);
    }
}
