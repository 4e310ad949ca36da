/*
 * Holds one global setting row: an Id and a float array decoded by TableUtil from the second cell.
 */
using System;
using UnityEngine;
using ZendaRa;

public class GlobalData : ZendaRaObject
{
    public string Id;
    public float[] value;

    public GlobalData() { }

    public GlobalData(string line)
    {
        var values = line.Split('\t');
        Id = values[0];
        value = TableUtil.LoadFloatArray(values[1]);
    }
}
