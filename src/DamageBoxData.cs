/*
 * Describes one damage box: its hit area, targeting, effect, timing, shift and screen-shake
 * values, all parsed by position from a single tab-separated row of thirty-one cells. Enum cells
 * go through float parsing and truncation, vector cells go through TableUtil, and boolean cells
 * are compared against "0".
 */
using System;
using System.Globalization;
using UnityEngine;
using ZendaRa;

public class DamageBoxData : ZendaRaObject
{
    public string Id;
    public float damageRate;
    public AttackTargetType attackTargetType;
    public AttackTeamType attackTeamType;
    public AttackCountType attackCountType;
    public BoxType boxType;
    public Vector2 offset;
    public Vector2 boxSize;
    public string effectResourcePath;
    public bool showEffectOnlyWhenTouchGround;
    public OffsetType particleOffsetType;
    public Vector2 particleOffset;
    public float effectDelayTime;
    public float particleDuration;
    public float particleLayerFactor;
    public float delayTime;
    public float duration;
    public float parentShiftTime;
    public float parentShift;
    public bool canBlastUp;
    public float blastUpHeigh;
    public float targetShiftTime;
    public float targetShift;
    public float strength;
    public float targetHoldDuration;
    public string targetEffectResourcePath;
    public string buffId;
    public string toneId;
    public float shockScreenAmplitude;
    public float shockScreenTime;
    public bool isPauseOnce;

    public DamageBoxData() { }

    public DamageBoxData(string line)
    {
        // Needs at least thirty-one cells; a shorter row throws IndexOutOfRangeException, and any
        // cell past index 30 is ignored.
        var values = line.Split('\t');
        Id = values[0];
        // All float cells use the invariant culture, so "0.5" parses the same on a device whose
        // locale writes "0,5".
        damageRate = float.Parse(values[1], CultureInfo.InvariantCulture);
        // Each enum cell is read as a float and cut to an int, so "1", "1.0" and "1.7" all become
        // value 1 of the enum.
        attackTargetType = (AttackTargetType)(int)float.Parse(values[2], CultureInfo.InvariantCulture);
        attackTeamType = (AttackTeamType)(int)float.Parse(values[3], CultureInfo.InvariantCulture);
        attackCountType = (AttackCountType)(int)float.Parse(values[4], CultureInfo.InvariantCulture);
        boxType = (BoxType)(int)float.Parse(values[5], CultureInfo.InvariantCulture);
        // offset, boxSize and particleOffset are each decoded by TableUtil.LoadVector2 from one
        // cell, not from two separate cells.
        offset = TableUtil.LoadVector2(values[6]);
        boxSize = TableUtil.LoadVector2(values[7]);
        effectResourcePath = values[8];
        // This flag and the other two (canBlastUp, isPauseOnce) are true for any cell text except
        // exactly "0", including an empty cell.
        showEffectOnlyWhenTouchGround = values[9] == "0" ? false : true;
        particleOffsetType = (OffsetType)(int)float.Parse(values[10], CultureInfo.InvariantCulture);
        particleOffset = TableUtil.LoadVector2(values[11]);
        effectDelayTime = float.Parse(values[12], CultureInfo.InvariantCulture);
        particleDuration = float.Parse(values[13], CultureInfo.InvariantCulture);
        particleLayerFactor = float.Parse(values[14], CultureInfo.InvariantCulture);
        delayTime = float.Parse(values[15], CultureInfo.InvariantCulture);
        duration = float.Parse(values[16], CultureInfo.InvariantCulture);
        parentShiftTime = float.Parse(values[17], CultureInfo.InvariantCulture);
        parentShift = float.Parse(values[18], CultureInfo.InvariantCulture);
        canBlastUp = values[19] == "0" ? false : true;
        blastUpHeigh = float.Parse(values[20], CultureInfo.InvariantCulture);
        targetShiftTime = float.Parse(values[21], CultureInfo.InvariantCulture);
        targetShift = float.Parse(values[22], CultureInfo.InvariantCulture);
        strength = float.Parse(values[23], CultureInfo.InvariantCulture);
        targetHoldDuration = float.Parse(values[24], CultureInfo.InvariantCulture);
        targetEffectResourcePath = values[25];
        buffId = values[26];
        toneId = values[27];
        shockScreenAmplitude = float.Parse(values[28], CultureInfo.InvariantCulture);
        shockScreenTime = float.Parse(values[29], CultureInfo.InvariantCulture);
        isPauseOnce = values[30] == "0" ? false : true;
    }
}
