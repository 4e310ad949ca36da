using System;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Projectile that keeps flying through the characters it damages (DamagePass), up to passnumber.
    /// A flying one is removed when its flight time (duration) is over.
    /// </summary>
    public class Projectile_DamagePass : Projectile_Evo
    {
        public override void Init(ProjectileData projectileData, Character parent, ProjectileInfo projectileInfo, EventHandler<AttackEventArgs> AttackEvent)
        {
            base.Init(projectileData, parent, projectileInfo, AttackEvent);
            if (projectileData.boxType != BoxType.Ray)
            {
                Invoke("Remove", duration);
            }
        }
    }
}
