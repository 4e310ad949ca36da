/*
 * Turns the ChapterData table asset into ChapterData objects, one per non-blank line, and returns
 * them twice: as a list in file order and as a dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class ChapterDataManager
{
    static Func<ChapterData, string> SelectId = (dd) => { return dd.Id; };
    static Func<ChapterData, ChapterData> SelectObj = (dd) => { return dd; };

    public static void GenerateData(out List<ChapterData> list, out Dictionary<string, ChapterData> dictionary)
    {
        list = new List<ChapterData>();
        dictionary = new Dictionary<string, ChapterData>();

        string path = string.Format("{0}{1}", PathUtil.GetTableDataPath(), "ChapterData");
        var textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        var row = textAsset.text.Split('\n');
        foreach (var r in row)
        {
            string lineText = r.Trim(' ', '\r');
            // skip empty line
            if (lineText.Trim().Length > 0)
            {
                var obj = new ChapterData(lineText);
                list.Add(obj);
                continue;
            }
        }
        // The list is built first and the dictionary derived from it, so both hold the same
        // instances; a duplicate Id makes ToDictionary throw.
        dictionary = list.ToDictionary(SelectId, SelectObj);
    }
}
