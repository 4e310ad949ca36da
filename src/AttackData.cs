/*
 * Describes one attack or skill, built from a tab-separated row of eighteen cells read strictly by
 * position. The diamond cost is stored privately and exposed only through the overridden
 * DiamondNeed property.
 */
using System;
using System.Globalization;
using UnityEngine;
using ZendaRa;

public class AttackData : ZendaRaObject
{
    public string id;
    public AttackType AttackType;
    public string Name;
    public string Description;
    public string SkillDescription;
    public string PropIcon;
    public PropType PropType;
    public string[] Segments;
    public string AnimationName;
    public bool CdBeforeUsed;
    public float Cd;
    public int IsActive;
    public AttackTargetType SkillTargetType;
    public string SkillLevelId;
    public int CoinNeed;
    private int _DiamondNeed;
    public int SkillDemage;
    public float Pausetime;

    public AttackData() { }

    public AttackData(string line)
    {
        // A row with fewer than eighteen cells throws IndexOutOfRangeException at the first
        // missing index; extra cells are ignored.
        var values = line.Split('\t');
        id = values[0];
        // Enum cells are parsed as floats and truncated to int before the cast, so "3" and "3.0"
        // both give value 3, and "3.9" also gives 3.
        AttackType = (AttackType)(int)float.Parse(values[1], CultureInfo.InvariantCulture);
        Name = values[2];
        Description = values[3];
        SkillDescription = values[4];
        PropIcon = values[5];
        PropType = (PropType)(int)float.Parse(values[6], CultureInfo.InvariantCulture);
        Segments = TableUtil.LoadStringArray(values[7]);
        AnimationName = values[8];
        CdBeforeUsed = values[9] == "0" ? false : true;
        // The invariant culture makes "." the decimal point whatever the device locale.
        Cd = float.Parse(values[10], CultureInfo.InvariantCulture);
        IsActive = int.Parse(values[11]);
        SkillTargetType = (AttackTargetType)(int)float.Parse(values[12], CultureInfo.InvariantCulture);
        SkillLevelId = values[13];
        CoinNeed = int.Parse(values[14]);
        _DiamondNeed = int.Parse(values[15]);
        SkillDemage = int.Parse(values[16]);
        Pausetime = float.Parse(values[17], CultureInfo.InvariantCulture);
    }

    public override int DiamondNeed
    {
        get
        {
            return _DiamondNeed;
        }
    }
}
