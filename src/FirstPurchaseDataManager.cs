/*
 * Reads the FirstPurchaseData table from Resources, builds one FirstPurchaseData per non-blank
 * line, and fills the caller's list and dictionary outputs, the dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class FirstPurchaseDataManager
{
    static Func<FirstPurchaseData, string> SelectId = (dd) => { return dd.Id; };
    static Func<FirstPurchaseData, FirstPurchaseData> SelectObj = (dd) => { return dd; };

    public static void GenerateData(out List<FirstPurchaseData> list, out Dictionary<string, FirstPurchaseData> dictionary)
    {
        list = new List<FirstPurchaseData>();
        dictionary = new Dictionary<string, FirstPurchaseData>();

        string path = string.Format("{0}{1}", PathUtil.GetTableDataPath(), "FirstPurchaseData");
        // string.Format only joins the two parts, so the table path followed directly by
        // "FirstPurchaseData" must name the asset exactly, with any separator already in the path.
        var textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        var row = textAsset.text.Split('\n');
        foreach (var r in row)
        {
            string lineText = r.Trim(' ', '\r');
            // skip empty line
            if (lineText.Trim().Length > 0)
            {
                var obj = new FirstPurchaseData(lineText);
                list.Add(obj);
                continue;
            }
        }
        dictionary = list.ToDictionary(SelectId, SelectObj);
    }
}
