/*
 * Event payload for one attack step: an attack id, the projectile or damage box involved, and the
 * current segment.
 */
using System;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class AttackEventArgs : EventArgs
{
    #region new variable
    public string attackId;
    #endregion

    public Projectile_Evo projectile;
    public DamageBox_Warrior damageBox;
    public int2 currentSegment;

    public AttackEventArgs()
    {
        
    }
    
    public AttackEventArgs(
        string attackId,
        Projectile_Evo projectile,
        DamageBox_Warrior damageBox,
        int2 currentSegment)
    {
        this.attackId = attackId;
        this.projectile = projectile;
        this.damageBox = damageBox;
        this.currentSegment = currentSegment;

    }

    /// <summary>
    /// Resets every field so one instance can be refilled for the next event, and the segment goes
    /// back to int2.Null.
    /// </summary>
    public void Clear()
    {
        attackId = string.Empty;
        projectile = null;
        damageBox = null;
        currentSegment = int2.Null;
    }

}
