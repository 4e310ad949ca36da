/*
 * Attack buff for a Monster target. Init sets AddedAttack to the buff value, replacing any earlier
 * bonus, and shows the attack particle one sorting order above the skeleton. OnRemove resets the
 * bonus to 0 and hides the particle.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// DamageBuff
    /// </summary>
    public class Buff_Attack : Buff
    {
        public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
        {
            base.Init(buffInfo, character_causer, character_goal);
            (character_goal as Monster).AddedAttack = buffInfo.BuffData.value;

            // Only the defence particle is hidden; AddedDefence is left as it is.
            if ((character_goal as Monster).DefenceParticle.gameObject.activeSelf)
            {
                (character_goal as Monster).DefenceParticle.gameObject.SetActive(false);
            }
            (character_goal as Monster).AttackParticle.gameObject.SetActive(true);
            (character_goal as Monster).AttackParticle.sortingOrder = character_goal.SkeletonController.SortingOrder + 1;
        }

        public override void OnRemove()
        {
            base.OnRemove();
            (character_goal as Monster).AddedAttack = 0;
            (character_goal as Monster).AttackParticle.gameObject.SetActive(false);
        }
    }
}
