using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Damage box. Deal damage if collides with target.
    /// </summary>
    public class DamageBox : PoolObject
    {
        /// <summary>
        /// Gets the damage box data.
        /// </summary>
        /// <value>The damage box data.</value>
        public DamageBoxData DamageBoxData
        {
            // Read-only to outside code. The backing field is protected, so derived boxes can set
            // it.
            get { return damageBoxData; }
        }

        /// <summary>
        /// Gets the projectile data.
        /// </summary>
        /// <value>The projectile data.</value>
        public ProjectileData ProjectileData
        {
            get { return projectileData; }
        }

        /// <summary>
        /// Gets the character.
        /// </summary>
        /// <value>The character.</value>
        public Character Character
        {
            get { return character; }
        }

        /// <summary>
        /// Gets the velocity of damage causer.
        /// </summary>
        /// <value>The damage causer velocity.</value>
        public Vector3 DamageCauserVelocity
        {
            get { return damageCauserVelocity; }
        }

        private const int MAX_HIT = 10;

        /// <summary>
        /// The number of seconds Remove waits, measured in scaled time.
        /// </summary>
        protected float duration;
        protected HashSet<int> targetHashSet;

        protected DamageBoxData damageBoxData;
        protected ProjectileData projectileData;
        protected Character character;
        protected Vector3 damageCauserVelocity;
        protected RaycastHit2D[] raycastHit2DArray;
        protected int layerMask;

        private Character projectileTarget;

        /// <summary>
        /// Initialize the specified damage box.
        /// </summary>
        /// <param name="damageBoxData">Damage box data.</param>
        /// <param name="parent">Parent.</param>
        /// <param name="damageCauserVelocity">Damage causer velocity.</param>
        public virtual void Init(DamageBoxData damageBoxData,
            Character parent,
            Vector3 damageCauserVelocity,
            ProjectileData projectileData,
            Character target)
        {
            
        }

        private IEnumerator Remove()
        {
            // WaitForSeconds follows Time.timeScale, so at a time scale of 0 this wait never
            // finishes. A new instance is allocated on every call.
            yield return new WaitForSeconds(duration);
        }

        private void Update()
        {

        }

        #region Damage

        /// <summary>
        /// Deal with buff.
        /// </summary>
        /// <param name="character">Character.</param>
        protected void DealWithBuffIfExist(Character character)
        {
            
        }

        #endregion

        #region Create

        /// <summary>
        /// Creates the damage box depending on the given arguments.
        /// </summary>
        /// <param name="damageBoxData">Damage box data.</param>
        /// <param name="character">Character.</param>
        /// <param name="basePosition">Base position.</param>
        /// <param name="direction">Direction.</param>
        /// <param name="projectileVelocity">Projectile velocity.</param>
        public static void CreateDamageBox(
            DamageBoxData damageBoxData,
            Character character,
            Vector3 basePosition,
            int direction,
            Vector3 projectileVelocity,
            ProjectileData projectileData = null,
            Character target = null)
        {
            
        }

        #endregion

    }
}
