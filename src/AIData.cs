/*
 * Holds one row of the AI table, filled by position from the first seven cells of a tab-separated
 * line; a parameterless constructor also exists.
 */
using System.Globalization;
using UnityEngine;
using ZendaRa;

public class AIData : ZendaRaObject
{/// <summary>
 /// 数据
 /// </summary>
	public string Id;
	public int triggerTimes;
	public float triggerChance;
	public bool forward;
	public float dodgeDistancemin;
	public float dodgeDistancemax;
	public string animationName;

    public AIData() { }

    public AIData(string line)
    {
        var values = line.Split('\t');
        Id = values[0];
        triggerTimes = int.Parse(values[1]);
        triggerChance = float.Parse(values[2], CultureInfo.InvariantCulture);
        // Only the exact text "0" gives false; any other cell text, including "2" or an empty
        // cell, gives true.
        forward = values[3] == "0" ? false : true;
        dodgeDistancemin = float.Parse(values[4], CultureInfo.InvariantCulture);
        dodgeDistancemax = float.Parse(values[5], CultureInfo.InvariantCulture);
        animationName = values[6];
    }
}
