/*
 * Stun buff. Init ends the target's current attack, disables its skill in the fight view if it has
 * one, stops its attack and animation coroutines, and queues DizzyMovement. OnRemove re-enables
 * the skill. Unless a freeze buff is still present, it also returns the target to IdleMovement and
 * finishes the interrupted attack without resetting its cooldown.
 */
using UnityEngine;
namespace ZendaRa.StrategyGameKit
{
    public class Buff_Dizzy : Buff
    {
        GameObject dizzyParticle;
        public Buff_Dizzy()
        {
        }
        public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
        {
            base.Init(buffInfo, character_causer, character_goal);
			character_goal.FinishAttack ();
			// A skill id of "-1" means the monster has no skill, so the skill state is left alone.
			if (!character_goal.CharacterData.monsterData.Skill.Equals ("-1")) {
				FightSceneView.Instance.SkillCanbeUsed (character_goal.CharacterData.npcData.Id, false);
			} 
			character_goal.AnimationBridge.StopCoroutine("WaitAttackOver");
            character_goal.NextMovement = character_goal.DizzyMovement;
            if (character_goal.Attacks != null) character_goal.Attacks.StopAllCoroutines();
            character_goal.AnimationBridge.StopAllCoroutines();
        }

		public override void OnRemove()
		{
			base.OnRemove();
			if (!character_goal.CharacterData.monsterData.Skill.Equals ("-1")) {
				FightSceneView.Instance.SkillCanbeUsed (character_goal.CharacterData.npcData.Id, true);
			}
			// While frozen, movement is left unchanged and Buff_Freeze's removal finishes the
			// attack instead.
			if (!character_goal.ContainsBuff(BuffType.Buff_Freeze))
            {
                character_goal.NextMovement = character_goal.IdleMovement;
                if (character_goal.Attacks != null)
                {
                    // One frame's time is added to the cooldown before the attack is finished;
                    // Buff_Freeze does the same on removal.
                    character_goal.Attacks.AddCD(Time.deltaTime);
                    character_goal.Attacks.FinishAttackWithoutResetCD();
                }
            }
		}

        protected override void DoLateUpdate()
        {
            if (character_goal.Grounded && character_goal.Blood > 0)
            {
            }
        }
    }
}
