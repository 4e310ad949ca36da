using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Base of every movement component of a character. The character drives the active one each
    /// frame with DoMove and reads its AnimationState.
    /// </summary>
    public class Movement : MonoBehaviour
    {
        protected Character character;

        protected global::CharacterState characterState;

        public virtual AnimationState AnimationState
        {
            get
            {
                return AnimationState.Idle;
            }
        }

        /// <summary>
        /// True keeps the character on this movement even when another one is queued.
        /// </summary>
        public virtual bool ForceMaintainControl()
        {
            return false;
        }

        public virtual bool ShouldSnapToGround
        {
            get
            {
                return false;
            }
        }

        public virtual Movement Init(Character character)
        {
            this.character = character;
            return this;
        }

        public virtual bool DoMove()
        {
            return true;
        }

        public virtual void GainingControl()
        {
        }

        public virtual bool LosingControl()
        {
            return false;
        }

        public virtual void Reset()
        {
        }
    }
}
