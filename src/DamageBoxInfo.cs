/*
 * Holds the launch data for one damage box (attack id, parent projectile, collider, hit point,
 * effect object, followed bone, team slot), reset through Clear for reuse.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class DamageBoxInfo
{
    public string AttackId;
    public Projectile_Evo ParentProjectile;
    public float angle;
    public Collider2D Collider2D;
    public Vector3 CollisionPosition;
    public GameObject DamageBoxEffectGameObject;
    public string FollowBoneName;
    public int2 orderInTeam;

    /// <summary>
    /// Clear resets the references, ids and team slot, but angle and CollisionPosition keep their
    /// last values.
    /// </summary>
    public void Clear()
    {
        AttackId = null;
        ParentProjectile = null;
        Collider2D = null;
        DamageBoxEffectGameObject = null;
        FollowBoneName = null;
        orderInTeam = int2.Null;
    }
}
