/*
 * Parses one drop package row of four cells: Id, a cash type, a whole-number amount and a float
 * chance.
 */
using System;
using System.Globalization;
using UnityEngine;
using ZendaRa;

public class DropPackageData: ZendaRaObject
{
    public string Id;
    public GameCashType cashType;
    public int currency;
    public float chance;

    public DropPackageData() { }

    public DropPackageData(string line)
    {
        var values = line.Split('\t');
        this.Id = values[0];
        // Single.Parse is float.Parse, so "1.0" gives cash type 1.
        this.cashType = (GameCashType)(int)Single.Parse(values[1], CultureInfo.InvariantCulture);
        this.currency = int.Parse(values[2]);
        this.chance = float.Parse(values[3], CultureInfo.InvariantCulture);
    }
}
