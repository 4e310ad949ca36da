using System;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Event arguments that holds DamageInfo properties, derived from <see cref="System.EventArgs"/>.
    /// </summary>
    public class DamageInfoEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZendaRa.StrategyGameKit.DamageInfoEventArgs"/> class.
        /// </summary>
        public DamageInfoEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ZendaRa.StrategyGameKit.DamageInfoEventArgs"/> class.
        /// </summary>
        /// <param name="damageInfo">Damage info.</param>
        public DamageInfoEventArgs(DamageInfo damageInfo)
        {
            // Stored as given. The parameterless constructor leaves DamageInfo null.
            this.DamageInfo = damageInfo;
        }

        /// <summary>
        /// Gets the damage info.
        /// </summary>
        /// <value>The damage info.</value>
        public DamageInfo DamageInfo { get; protected set; }

        /// <summary>
        /// Updates the damage info event arguments.
        /// </summary>
        /// <param name="damageInfo">Damage info.</param>
        public virtual void UpdateDamageInfoEventArgs(DamageInfo damageInfo)
        {
            // Because the setter is protected, this is the only way outside code can change
            // DamageInfo. It lets one args object be reused for each hit, and null is accepted.
            this.DamageInfo = damageInfo;
        }
    }
}
