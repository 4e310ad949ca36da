using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Steps back, away from the facing side, at the monster's backward speed.
    /// </summary>
    public class DodgeMovement : Movement
    {
        public override AnimationState AnimationState
        {
            get
            {
                return AnimationState.Back;
            }
        }

        public override bool DoMove()
        {
            character.Translate(-character.FacingDirection * character.CharacterData.monsterData.speedback * Time.deltaTime, 0);
            return true;
        }
    }
}
