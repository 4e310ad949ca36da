using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Parses the list cells of the design tables; the parts of a cell are separated by '|'.
/// </summary>
public static class TableUtil
{
    public static string[] LoadStringArray(string cell)
    {
        return cell.Split('|');
    }

    public static float[] LoadFloatArray(string cell)
    {
        return Array.ConvertAll(cell.Split('|'), s => float.Parse(s, CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// "x|y".
    /// </summary>
    public static Vector2 LoadVector2(string cell)
    {
        float[] values = LoadFloatArray(cell);
        return new Vector2(values[0], values[1]);
    }
}
