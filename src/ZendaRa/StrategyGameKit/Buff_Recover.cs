/*
 * Healing buff: each DoBuff adds the buff value to the target's blood, capped at MaxBlood.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class Buff_Recover : Buff
    {
        public Buff_Recover()
        {
        }
        float currentBlood;
        protected override void DoBuff()
        {
            currentBlood =( buffData.value + character_goal.Blood);
            // For example, with blood 80 and a max of 100, a value of 30 gives 110, so blood is
            // set to 100; a value of 10 gives 90.
            if (currentBlood>=character_goal.MaxBlood)
            {           
                character_goal.SetBlood(character_goal.MaxBlood, true, false);
            }
            else
            {
                character_goal.SetBlood(buffData.value + character_goal.Blood, true, false);
            }
        }
    }
}
