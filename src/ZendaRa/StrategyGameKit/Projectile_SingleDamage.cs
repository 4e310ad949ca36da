using System;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Projectile that hits once (NotPass): the base returns it to the pool at its first hit.
    /// A flying one is removed when its flight time (duration) is over.
    /// </summary>
    public class Projectile_SingleDamage : Projectile_Evo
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
