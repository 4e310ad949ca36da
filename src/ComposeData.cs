/*
 * Parses one compose row: Id text, then five integers for Quality, the two demanded qualities, the
 * compound cost and Chance.
 */
using System;
using UnityEngine;
using ZendaRa;

public class ComposeData : ZendaRaObject
{
    public string Id;
    public int Quality;
    public int DemandQualityOne;
    public int DemandQualityTwo;
    public int CompoundCost;
    public int Chance;

    public ComposeData() { }

    public ComposeData(string line)
    {
        // Every numeric cell must be a whole number; a cell such as "5.0" makes int.Parse throw
        // FormatException.
        var values = line.Split('\t');
        Id = values[0];
        Quality = int.Parse(values[1]);
        DemandQualityOne = int.Parse(values[2]);
        DemandQualityTwo = int.Parse(values[3]);
        CompoundCost = int.Parse(values[4]);
        Chance = int.Parse(values[5]);
    }
}
