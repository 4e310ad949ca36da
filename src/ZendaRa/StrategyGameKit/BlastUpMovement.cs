using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Thrown up by a hit and falling back under the character's gravity to the height it left
    /// from, then idle.
    /// </summary>
    public class BlastUpMovement : Movement
    {
        public bool forceControl;

        public override AnimationState AnimationState
        {
            get
            {
                return AnimationState.Fly;
            }
        }

        /// <summary>
        /// Gives the upward speed that reaches height under Gravity and queues this movement.
        /// </summary>
        public virtual void BlastUp(float height)
        {
            character.SetVelocityY(Mathf.Sqrt(-2 * character.Gravity * height));
            character.NextMovement = this;
        }

        public override void GainingControl()
        {
            forceControl = true;
            ((Monster)character).StartBlastUp();
        }

        public override bool ForceMaintainControl()
        {
            return forceControl;
        }

        public override bool DoMove()
        {
            Monster monster = (Monster)character;
            character.ApplyGravity();

            if (character.Velocity.y < 0 && character.transform.position.y <= monster.BlastUp_baseY)
            {
                character.Translate(0, monster.BlastUp_baseY - character.transform.position.y);
                character.SetVelocityY(0);
                character.Grounded = true;
                monster.FinishBlastUp();
                forceControl = false;
                character.NextMovement = character.IdleMovement;
            }
            return true;
        }
    }
}
