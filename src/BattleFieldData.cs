using System;
using UnityEngine;
using ZendaRa;

public class BattleFieldData : ZendaRaObject
{
    public string Id;
    public bool isBornWith;
    private int _GoldNeed;
    private int _DiamondNeed;
    private int _AdsNeed;

    public BattleFieldData() { }

    public BattleFieldData(string line)
    {
        var values = line.Split('\t');
        Id = values[0];
        // Any text other than exactly "0" counts as true.
        isBornWith = values[1] == "0" ? false : true;
        _GoldNeed = int.Parse(values[2]);
        _DiamondNeed = int.Parse(values[3]);
        _AdsNeed = int.Parse(values[4]);
    }

    /// <summary>
    /// The three costs are kept private and exposed only through the base-class overrides, so
    /// callers read them through the ZendaRaObject interface.
    /// </summary>
    public override int GoldNeed
    {
        get
        {
            return _GoldNeed;
        }
    }

    public override int DiamondNeed
    {
        get
        {
            return _DiamondNeed;
        }
    }

    public override int AdsNeed
    {
        get
        {
            return _AdsNeed;
        }
    }
}
