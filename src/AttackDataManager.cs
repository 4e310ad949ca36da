/*
 * Loads the AttackData text table from Resources, turns every non-blank line into an AttackData,
 * and returns the rows both as a list in file order and as a dictionary keyed by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class AttackDataManager
{
    static Func<AttackData, string> SelectId = (dd) => { return dd.id; };
    static Func<AttackData, AttackData> SelectObj = (dd) => { return dd; };

    public static void GenerateData(out List<AttackData> list, out Dictionary<string, AttackData> dictionary)
    {
        list = new List<AttackData>();
        dictionary = new Dictionary<string, AttackData>();

        string path = string.Format("{0}{1}", PathUtil.GetTableDataPath(), "AttackData");
        var textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        var row = textAsset.text.Split('\n');
        foreach (var r in row)
        {
            string lineText = r.Trim(' ', '\r');
            // skip empty line
            if (lineText.Trim().Length > 0)
            {
                var obj = new AttackData(lineText);
                list.Add(obj);
                continue;
            }
        }
        // ToDictionary throws ArgumentException if two rows share an id, so ids in the table must
        // be unique.
        dictionary = list.ToDictionary(SelectId, SelectObj);
    }
}
