using System;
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

    /// <summary>
    /// Expects 31 tab-separated columns, indices 0 to 30. Adding or reordering a column in the
    /// table means shifting every index after it.
    /// </summary>
    public DamageBoxData(string line)
    {
        var values = line.Split('\t');
        Id = values[0];
        damageRate = float.Parse(values[1]);
        // Enum columns are parsed as float and truncated, so "3.0" gives 3 and "3.7" also gives 3.
        attackTargetType = (AttackTargetType)(int)float.Parse(values[2]);
        attackTeamType = (AttackTeamType)(int)float.Parse(values[3]);
        attackCountType = (AttackCountType)(int)float.Parse(values[4]);
        boxType = (BoxType)(int)float.Parse(values[5]);
        // Vector columns are parsed by TableUtil.LoadVector2 from a single cell.
        offset = TableUtil.LoadVector2(values[6]);
        boxSize = TableUtil.LoadVector2(values[7]);
        effectResourcePath = values[8];
        // For the boolean columns (9, 19, 30), any text other than exactly "0" is true.
        showEffectOnlyWhenTouchGround = values[9] == "0" ? false : true;
        particleOffsetType = (OffsetType)(int)float.Parse(values[10]);
        particleOffset = TableUtil.LoadVector2(values[11]);
        effectDelayTime = float.Parse(values[12]);
        particleDuration = float.Parse(values[13]);
        particleLayerFactor = float.Parse(values[14]);
        delayTime = float.Parse(values[15]);
        duration = float.Parse(values[16]);
        parentShiftTime = float.Parse(values[17]);
        parentShift = float.Parse(values[18]);
        canBlastUp = values[19] == "0" ? false : true;
        blastUpHeigh = float.Parse(values[20]);
        targetShiftTime = float.Parse(values[21]);
        targetShift = float.Parse(values[22]);
        strength = float.Parse(values[23]);
        targetHoldDuration = float.Parse(values[24]);
        targetEffectResourcePath = values[25];
        // buffId and toneId are kept as raw strings; an empty cell gives an empty string, not
        // null.
        buffId = values[26];
        toneId = values[27];
        shockScreenAmplitude = float.Parse(values[28]);
        shockScreenTime = float.Parse(values[29]);
        isPauseOnce = values[30] == "0" ? false : true;
    }
}
