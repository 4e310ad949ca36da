using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Damage information.
    /// </summary>
    public class DamageInfo
    {
        private DamageBox_Warrior damageBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="ZendaRa.StrategyGameKit.DamageInfo"/> class.
        /// </summary>
        /// <param name="damageBox">Damage box that hits target.</param>
        /// <param name="causerVelocity">Damage box causer velocity.</param>
        public DamageInfo(DamageBox_Warrior damageBox, Vector3 causerVelocity, ProjectileData projectileData)
        {
            this.damageBox = damageBox;
            // The Vector3 is narrowed to the Vector2 property, so z is dropped: (3, 4, 5) becomes
            // (3, 4).
            this.damageCauserVelocity = causerVelocity;
            this.ProjectileData = projectileData;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ZendaRa.StrategyGameKit.DamageInfo"/> class.
        /// </summary>
        /// <param name="damageBox">Damage box.</param>
        public DamageInfo(DamageBox_Warrior damageBox)
        {
            // With this constructor, velocity stays zero, and ProjectileData, HurtPart, BoneName
            // and Collider2D stay null.
            this.damageBox = damageBox;
        }

        /// <summary>
        /// Gets the damage box.
        /// </summary>
        /// <value>The damage box.</value>
        public DamageBox_Warrior DamageBox
        {
            get { return damageBox; }
            // Settable, so the same DamageInfo can be pointed at another box.
            set { damageBox = value; }
        }

        /// <summary>
        /// Gets or sets the hurt part.
        /// </summary>
        /// <value>The hurt part.</value>
        public virtual string HurtPart { get; set; }

        /// <summary>
        /// Gets or sets the name of the bone.
        /// </summary>
        /// <value>The name of the bone.</value>
        public virtual string BoneName { get; set; }

        /// <summary>
        /// Gets or sets the collider2 d.
        /// </summary>
        /// <value>The collider2 d.</value>
        public virtual Collider2D Collider2D { get; set; }

        /// <summary>
        /// Gets or sets the projectile data.
        /// </summary>
        /// <value>The projectile data.</value>
        public virtual ProjectileData ProjectileData { get; set; }

        /// <summary>
        /// Gets or sets the damage causer velocity.
        /// </summary>
        /// <value>The damage causer velocity.</value>
        public virtual Vector2 damageCauserVelocity { get; set; }

        /// <summary>
        /// Resets every field so the instance can describe another hit. HurtPart becomes empty
        /// while BoneName becomes null.
        /// </summary>
        public void Clear()
        {
            damageBox = null;
            HurtPart = string.Empty;
            BoneName = null;
            Collider2D = null;
            ProjectileData = null;
            damageCauserVelocity = Vector2.zero;
        }
    }
}
