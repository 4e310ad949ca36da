/*
 * Reads the BattleFieldData table asset, builds one BattleFieldData per non-blank line, and
 * returns a list in file order plus a dictionary for lookup by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class BattleFieldDataManager
{
    static Func<BattleFieldData, string> SelectId = (dd) => { return dd.Id; };
    static Func<BattleFieldData, BattleFieldData> SelectObj = (dd) => { return dd; };

    public static void GenerateData(out List<BattleFieldData> list, out Dictionary<string, BattleFieldData> dictionary)
    {
        list = new List<BattleFieldData>();
        dictionary = new Dictionary<string, BattleFieldData>();

        string path = string.Format("{0}{1}", PathUtil.GetTableDataPath(), "BattleFieldData");
        // Resources.Load returns null for a missing asset, so the as-cast yields null and the next
        // line throws NullReferenceException.
        var textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        var row = textAsset.text.Split('\n');
        foreach (var r in row)
        {
            string lineText = r.Trim(' ', '\r');
            // skip empty line
            if (lineText.Trim().Length > 0)
            {
                // A parse error in any row escapes GenerateData, so one bad line stops the whole
                // table from loading.
                var obj = new BattleFieldData(lineText);
                list.Add(obj);
                continue;
            }
        }
        dictionary = list.ToDictionary(SelectId, SelectObj);
    }
}
