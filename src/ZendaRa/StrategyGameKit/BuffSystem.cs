using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Creates the buffs and ticks them every frame. It lives in the scene that first asks for it.
    /// </summary>
    public class BuffSystem : MonoBehaviour
    {
        private static BuffSystem instance;

        private List<Buff> buffs = new List<Buff>();

        public static BuffSystem GetInstance()
        {
            if (instance == null)
            {
                instance = new GameObject("BuffSystem").AddComponent<BuffSystem>();
            }
            return instance;
        }

        /// <summary>
        /// A goal holds one buff of each type: adding a type it already has starts that buff's
        /// duration again.
        /// </summary>
        public void AddSingleBuff(BuffInfo buffInfo, Character character_causer, Character character_goal)
        {
            for (int i = 0; i < character_goal.BuffList.Count; i++)
            {
                if (character_goal.BuffList[i].buffData.buffType == buffInfo.BuffData.buffType)
                {
                    character_goal.BuffList[i].Refresh();
                    return;
                }
            }

            Buff buff = CreateBuff(buffInfo.BuffData.buffType);
            buffs.Add(buff);
            buff.Init(buffInfo, character_causer, character_goal);
        }

        /// <summary>
        /// Removes every buff of the character, running their OnRemove.
        /// </summary>
        public void ForceRemoveAllBuff(Character character)
        {
            for (int i = buffs.Count - 1; i >= 0; i--)
            {
                if (buffs[i].Goal == character)
                {
                    RemoveBuff(buffs[i]);
                }
            }
        }

        private Buff CreateBuff(BuffType buffType)
        {
            switch (buffType)
            {
                case BuffType.Buff_Attack:
                    return new Buff_Attack();
                case BuffType.Buff_Defence:
                    return new Buff_Defence();
                case BuffType.Buff_Dizzy:
                    return new Buff_Dizzy();
                case BuffType.Buff_Freeze:
                    return new Buff_Freeze();
                case BuffType.Buff_Recover:
                    return new Buff_Recover();
                case BuffType.Buff_SlowDown:
                    return new Buff_SlowDown();
                default:
                    return new Buff();
            }
        }

        /// <summary>
        /// Taken off both lists before OnRemove, so a buff whose OnRemove fails or skips the base is
        /// still gone.
        /// </summary>
        private void RemoveBuff(Buff buff)
        {
            buffs.Remove(buff);
            buff.Goal.BuffList.Remove(buff);
            buff.OnRemove();
        }

        private void Update()
        {
            for (int i = buffs.Count - 1; i >= 0; i--)
            {
                if (buffs[i].Tick(Time.deltaTime))
                {
                    RemoveBuff(buffs[i]);
                }
            }
        }

        private void LateUpdate()
        {
            for (int i = buffs.Count - 1; i >= 0; i--)
            {
                buffs[i].LateTick();
            }
        }
    }
}
