using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Base class for attacking movement.
    /// </summary>
    public class Attacks:Movement
    {
        public const float MaxXGap = 1f;
        public const float MaxScreenBoundGap = 0.2f;

        public const float ForceFactor = 5f;

        protected int basicAttackIndex;

        public List<AttackData> attacks;

        protected bool attackReady;
        /// <summary>
        /// Index into attacks, where -1 means no attack is selected.
        /// </summary>
        protected int currentAttack;
        protected bool animationReady;

        protected int attackFingerId;
        /// <summary>
        /// Not allocated in this class, so CD and CDMax return null until assigned.
        /// </summary>
        protected float[] cd;
        protected float[] cdMax;

        /// <summary>
        /// The force is used to rotate character to face target when attacking.
        /// </summary>
        protected float force;
        protected Vector3 shootVector;


        public Attacks()
        {
        }

        /// <summary>
        /// Get attack finger id.
        /// </summary>
        /// <value>Finger id.</value>
        public int AttackFingerId
        {
            get { return attackFingerId; }
        }

        /// <summary>
        /// Get current attack cd.
        /// </summary>
        /// <value>cd.</value>
        public float[] CD
        {
            get { return cd; }
        }

        /// <summary>
        /// Get current attack max cd.
        /// </summary>
        /// <value>Max cd.</value>
        public float[] CDMax
        {
            get { return cdMax; }
        }

        /// <summary>
        /// Every attack maps to the single Attack animation state unless a derived class overrides
        /// this.
        /// </summary>
        public override AnimationState AnimationState
        {
            get
            {
                return AnimationState.Attack;
            }
        }

        public virtual AttackData CurrentAttackData
        {
            get
            {
                // Only -1 counts as none. Any other out-of-range index makes the list indexer
                // throw ArgumentOutOfRangeException.
                if(currentAttack != -1)
                {
                    return attacks[currentAttack];
                }

                return null;
            }
        }

        public override Movement Init(Character character)
        {
            base.Init(character);

            // Returns this so a new movement can be initialized and assigned in one expression.
            return this;
        }

        public virtual bool WantsAttack()
        {
            return false;
        }

        /// <summary>
        /// Character attack.
        /// </summary>
        public virtual void Attack()
        {
        }

        public virtual void FinishAttack()
        {
            //To be overrided.
        }

        /// <summary>
        /// Return if player is attacking.
        /// </summary>
        /// <returns>True or false.</returns>
        public bool IsAttacking() {
            // This is not virtual, so a call through an Attacks reference always returns false.
            return false;
        }

        /// <summary>
        /// Do attack.
        /// </summary>
        /// <param name="attackData">Attack data.</param>
        protected virtual void DoAttack(AttackData attackData)
        {
            //To be overrided.
        }

        /// <summary>
        /// Launch damage box.
        /// </summary>
        /// <returns>The damage box.</returns>
        /// <param name="segmentArray">Segment array.</param>
        protected virtual IEnumerator LaunchDamageBox(string[] segmentArray)
        {
            // Run as a Unity coroutine, this waits one frame and then ends.
            yield return null;
            //To be overrided.
        }
  
        /// <summary>
        /// Play damage box particle.
        /// </summary>
        /// <returns>The damage box particle.</returns>
        /// <param name="segmentArray">Segment array.</param>
        protected virtual IEnumerator PlayDamageBoxParticle(string[] segmentArray)
        {
            yield return null;
            //To be overrided.
        }

        /// <summary>
        /// Launch projectile.
        /// </summary>
        /// <returns>The projectile.</returns>
        /// <param name="segmentArray">Segment array.</param>
        protected virtual IEnumerator LaunchProjectile(string[] segmentArray)
        {
            yield return null;
            //To be overrided.
        }

    }
}
