using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Projectile that passes through characters without harm (NoDamagePass) and launches its damage
    /// boxes where it reaches its target position, then goes back to the pool. One that never gets
    /// there is removed by the base when its flight time (duration) is over.
    /// </summary>
    public class Projectile_NoDamagePass : Projectile_Evo
    {
        private bool arrived;

        public override void Init(ProjectileData projectileData, Character parent, ProjectileInfo projectileInfo, EventHandler<AttackEventArgs> AttackEvent)
        {
            base.Init(projectileData, parent, projectileInfo, AttackEvent);
            arrived = false;
        }

        /// <summary>
        /// Arrived once the velocity points away from the target position, so it is not missed
        /// between two frames. A zero velocity (time scale 0) never counts.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            if (isPooled || arrived)
            {
                return;
            }

            if (Vector2.Dot((targetPosition - transform.position).ToVector2(), rigidbody2D.velocity) < 0)
            {
                arrived = true;
                StartCoroutine(LaunchDamageBox(projectileData.damageBoxs.Split('|'), AttackDataId, null, transform.position));
                Remove();
            }
        }
    }
}
