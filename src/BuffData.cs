/*
 * Parses one tab-separated buff row into a type, a value, a duration, an interval and an effect
 * resource path, in that column order.
 */
using System;
using System.Globalization;
using UnityEngine;
using ZendaRa;

public class BuffData : ZendaRaObject
{
    public string Id;
    public BuffType buffType;
    public float value;
    public float duration;
    public float interval;
    public string effectResourcePath;

    public BuffData() { }

    public BuffData(string line)
    {
        var values = line.Split('\t');
        Id = values[0];
        // The type cell may hold "2" or "2.0"; the fractional part is dropped before casting to
        // BuffType.
        buffType = (BuffType)(int)float.Parse(values[1], CultureInfo.InvariantCulture);
        value = float.Parse(values[2], CultureInfo.InvariantCulture);
        duration = float.Parse(values[3], CultureInfo.InvariantCulture);
        interval = float.Parse(values[4], CultureInfo.InvariantCulture);
        effectResourcePath = values[5];
    }
}
