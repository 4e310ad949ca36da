/*
 * Holds one first-purchase row: Id, gold and diamond amounts as integers, and price kept as
 * unparsed text.
 */
using System;
using UnityEngine;
using ZendaRa;

public class FirstPurchaseData : ZendaRaObject
{
    public string Id;
    public int gold;
    public int diamond;
    public string price;

    public FirstPurchaseData() { }

    public FirstPurchaseData(string line)
    {
        var values = line.Split('\t');
        Id = values[0];
        gold = int.Parse(values[1]);
        diamond = int.Parse(values[2]);
        price = values[3];
    }
}
