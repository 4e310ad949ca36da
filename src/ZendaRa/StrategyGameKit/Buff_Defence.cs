/*
 * Defence buff for a Monster target. Init sets AddedDefence to the buff value, replacing any
 * earlier bonus, and shows the defence particle one sorting order above the skeleton. OnRemove
 * resets the bonus to 0 and hides the particle.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// DefenceBuff
    /// </summary>
    public class Buff_Defence : Buff
    {
        public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
        {
            base.Init(buffInfo, character_causer, character_goal);
            (character_goal as Monster).AddedDefence = buffInfo.BuffData.value;

            // Only the attack particle is hidden; AddedAttack is left as it is.
            if ((character_goal as Monster).AttackParticle.gameObject.activeSelf)
            {
                (character_goal as Monster).AttackParticle.gameObject.SetActive(false);
            }
            (character_goal as Monster).DefenceParticle.gameObject.SetActive(true);
            (character_goal as Monster).DefenceParticle.sortingOrder = character_goal.SkeletonController.SortingOrder + 1;
        }

        public override void OnRemove()
        {
            base.OnRemove();
            (character_goal as Monster).AddedDefence = 0;
            (character_goal as Monster).DefenceParticle.gameObject.SetActive(false);
        }
    }
}
