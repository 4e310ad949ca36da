/*
 * Freeze buff for a Monster target. Init shows the freeze sprite two sorting orders above the
 * skeleton, which is above the +1 used by attack and defence particles. It also halts animation
 * and attack coroutines without changing NextMovement. OnRemove hides the sprite and, unless the
 * target is also dizzy, finishes the halted attack while keeping its cooldown.
 */
using UnityEngine;
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// FreezeBuff冰冻不能动需要特殊表现时需继承这个
    /// </summary>
    public class Buff_Freeze : Buff
    {
        public Buff_Freeze()
        {
        }

        public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
        {
            base.Init(buffInfo, character_causer, character_goal);

            (character_goal as Monster).FrezzeSprite.gameObject.SetActive(true);
            (character_goal as Monster).FrezzeSprite.sortingOrder = character_goal.SkeletonController.SortingOrder + 2;
            character_goal.AnimationBridge.StopAllCoroutine();
            if (character_goal.Attacks != null) 
            {
                character_goal.Attacks.StopAllCoroutines();
            }
        }

        public override void OnRemove()
        {
            (character_goal as Monster).FrezzeSprite.gameObject.SetActive(false);
            // While a dizzy buff remains, that buff's own removal performs this step instead.
            if (!character_goal.ContainsBuff(BuffType.Buff_Dizzy))
            {
            if (character_goal.Attacks != null)
                {
                    character_goal.Attacks.AddCD(Time.deltaTime);
                    character_goal.Attacks.FinishAttackWithoutResetCD();
                }
            }
        }

        protected override void DoLateUpdate()
        {
            // Once the target's blood is zero or below, the removal steps run from here.
            if (character_goal.Blood <= 0)
            {
                OnRemove();
            }
        }
    }
}
