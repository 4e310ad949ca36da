/*
 * Holds the launch data for one projectile: its attack id, target and positions, direction and
 * team slot; Clear returns every field to empty.
 */
using UnityEngine;

using ZendaRa;
using ZendaRa.StrategyGameKit;

public class ProjectileInfo
{
    public string AttackId;
    public Character target;
    public Vector3 targetPosition;
    public Vector3 basePosition;
    public Vector2 direction;
    public int2 orderInTeam;

    public void Clear()
    {
        AttackId = null;
        target = null;
        targetPosition = Vector3.zero;
        basePosition = Vector3.zero;
        direction = Vector2.zero;
        orderInTeam = int2.Null;
    }
}
