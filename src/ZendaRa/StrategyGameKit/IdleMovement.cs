/*
 * Idle movement state: its animation is always Idle, gaining control does nothing, LosingControl
 * always returns false, and DoMove always returns true without moving the character.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    // Idle State:
    // ° the Character is not doing anything
    public class IdleMovement : Movement
    {
        [HideInInspector]
        public int IdleType;

        public override AnimationState AnimationState
        {
            get
            {
                return AnimationState.Idle;
            }
        }

        public override void Reset()
        {
            base.Reset();
        }

        public override Movement Init(Character character)
        {
            // The state is set to IDLE before base.Init runs, so the base already sees it in
            // place.
            characterState = global::CharacterState.IDLE;
            return base.Init(character);
        }

        public override void GainingControl()
        {
            // no op
        }

        public override bool LosingControl()
        {
            return false;
        }

        public override bool DoMove()
        {
            return true;
        }
    }
}
