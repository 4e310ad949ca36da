/*
 * Event payload for a health change: the amount changed and, optionally, the DamageInfo behind it.
 */
using System;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Change HP args.
/// </summary>
public class ChangeHPEventArgs : EventArgs
{
    public float changeValue;
    public DamageInfo damageInfo;

    /// <summary>
    /// The one-argument form leaves damageInfo null.
    /// </summary>
    public ChangeHPEventArgs(float changeValue)
    {
        this.changeValue = changeValue;
    }

    public ChangeHPEventArgs(float changeValue, DamageInfo damageInfo)
    {
        this.changeValue = changeValue;
        this.damageInfo = damageInfo;
    }
}
