/*
 * Slow buff: the Monster target's SlowDownRate is set to the buff value as a fraction, so 25
 * becomes 0.25. Removal sets the rate back to 0.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class Buff_SlowDown : Buff
    {
        public Buff_SlowDown()
        {
        }

        public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
        {
            base.Init(buffInfo, character_causer, character_goal);
            (character_goal as Monster).SlowDownRate = buffInfo.BuffData.value / 100f;
        }

        public override void OnRemove()
        {
            base.OnRemove();
            (character_goal as Monster).SlowDownRate = 0;
        }
    }
}
