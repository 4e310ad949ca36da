/*
 * Applies one hit from a DamageBox_Warrior to the character that owns this component. Init must
 * run first to store the character and cache the attack and buff tables from GameData.
 * Damage(DamageInfo) may push the target back and play a hit effect. It then computes damage from
 * both sides' Monster stats and lowers HP. After that it either posts a death notification or
 * applies the damage box's buffs through BuffSystem. The parameterless Damage only chooses the
 * next movement from current HP.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Hurt box attached to Character, it detects if Character is damaged by DamageBox.
    /// </summary>
    public class CharacterHurtBox : MonoBehaviour, IHurtable
    {
        /// <summary>
        /// The character.
        /// </summary>
        protected Character character;

        #region Empty

        /// <summary>
        /// Damage position.
        /// </summary>
        public string hurtPosition;

        #endregion
        private float factor1;
        private float factor2;
        /// <summary>
        /// Set only for the hit being computed and passed to SetBlood; Damage resets it to false
        /// afterwards so a crit does not carry over to the next hit.
        /// </summary>
        private bool isCrit = false;

        private int pushDirection;
        private Character damageCauser;
        private DamageBoxData damageBoxData;
        private Vector3 damageBoxPosition;
        private Vector3 basePosition;
        private DamageInfo damageInfo;
        private string[] buffIds;
        private Dictionary<string, AttackData> attackDataDictionary;
        private Dictionary<string, BuffData> buffDataDictionary;
        /// <summary>
        /// Created once in Init and reused; its fields are overwritten before each ChangeHPEvent
        /// raise.
        /// </summary>
        private ChangeHPEventArgs changeHPEventArgs;

        public event System.EventHandler<ChangeHPEventArgs> ChangeHPEvent;

        /// <summary>
        /// Init the hurt box of the character.
        /// </summary>
        /// <param name="character">Character,CharacterHurtBox belongs to.</param>
        public void Init(Character character)
        {
            this.character = character;

            isCrit = false;

            // DealWithBuffIfExist reads the cached buff table and every method reads character, so
            // Init must run before any hit is handled.
            attackDataDictionary = GameData.Instance.attackDataDictionary;

            changeHPEventArgs = new ChangeHPEventArgs(0);

            buffDataDictionary = GameData.Instance.buffDataDictionary;
        }

        public virtual Character Character
        {
            get { return character; }
        }

        /// <summary>
        /// Damage from DamageBox.
        /// </summary>
        /// <param name="info">DamageInfo.</param>
        public virtual void Damage(DamageInfo info)
        {
            damageInfo = info;
            damageCauser = info.DamageBox.Character;
            damageBoxData = info.DamageBox.DamageBoxData;

            damageBoxPosition = info.DamageBox.transform.position;
            basePosition = character.transform.position;

            // Push-back happens only when the damage box has a positive shift and the target lacks
            // the super-armor buff; damage is dealt either way.
            if (damageBoxData.targetShift > 0 && !character.ContainsBuff(BuffType.Buff_SuperArmor))
            {
                //push the damaged character
                if (info.DamageBox.transform.position.x >
                    character.ColliderController.transform.position.x)
                {
                    // The box is right of the collider, so the push goes toward negative x, away
                    // from it. Example: box x 3 and collider x 1 give direction -1.
                    pushDirection = -1;
                }
                else
                {
                    pushDirection = 1;
                }

                character.PushCharacter(
                    damageBoxData.targetShift, 
                    damageBoxData.targetShiftTime,
                    pushDirection);

                // A resource path of "-1" plays no hit effect. Otherwise the effect is parented to
                // the character and follows its facing.
                if (!damageBoxData.targetEffectResourcePath.Equals("-1"))
                {
                    Singleton<ParticleManager>.Instance.PlayEffectWithRotation(
                        damageBoxData.targetEffectResourcePath,
                        damageBoxPosition,
                        Quaternion.identity,
                        character.transform,
                        character.FacingDirection);
                }
            }
            // Base damage is attack plus AddedAttack minus the sum of defence and AddedDefence,
            // floored at zero. Both the causer and this character must be Monster instances or the
            // casts throw. Example: 30 + 5 - (20 + 2) = 13, while a defence of 40 gives 0.
            float changeValue = System.Math.Max(0f, damageCauser.AttackValue + ((Monster)damageCauser).AddedAttack - (character.DefenceValue + ((Monster)character).AddedDefence));
            // A crit chance of 0 skips the random roll. Every branch rounds the base with
            // Mathf.Round, which takes halves to the even integer, then multiplies by damageRate:
            // 13 * 1.5 = 19.5.
            if (damageCauser.CharacterData.monsterData.Crit == 0)
            {
                changeValue = Mathf.Round(changeValue) * damageBoxData.damageRate;
            }
            else
            {
                float crit = Random.Range(0f, 1f);
                // The float Random.Range includes both ends, so a crit chance of 0.25 succeeds for
                // rolls from 0 to 0.25. A success also multiplies by a factor read from global
                // data.
                if (crit <= damageCauser.CharacterData.monsterData.Crit)
                {
                    changeValue = Mathf.Round(changeValue) * damageBoxData.damageRate * GameData.Instance.globalDataDictionary["16"].value[0];
                    isCrit = true;
                }
                else
                {
                    changeValue = Mathf.Round(changeValue) * damageBoxData.damageRate;
                }
            }

            // When the attack-team flags include ToSelf, HP is left unchanged, but push-back, the
            // death check and buffs still run. Otherwise HP is clamped between 0 and MaxBlood.
            if ((info.DamageBox.DamageBoxData.attackTeamType & AttackTeamType.ToSelf) == 0)
            {
                character.SetBlood(Mathf.Clamp(character.Blood - changeValue, 0, character.MaxBlood), true, isCrit);
            }
            isCrit = false;

            if (character.Blood <= 0)
            {
                // Only an attacking character has its attack finished and its next movement set to
                // death here. WANT_DIE is posted in both cases, with the character as sender.
                if (character.Attacks.IsAttacking)
                {
                    character.Attacks.FinishAttack();
                    character.NextMovement = character.DeathMovement;
                }

                Singleton<XJEventManager>.Instance.PostNotification("WANT_DIE", character, System.EventArgs.Empty);
            }
            else
            {
                // Buffs are applied only to characters that survive the hit.
                DealWithBuffIfExist(info);
            }

        }

        /// <summary>
        /// Chooses the next movement from HP alone. At 0 or below it finishes the attack and
        /// switches to death; otherwise it switches to the damage movement with no DamageInfo.
        /// </summary>
        public void Damage()
        {
            if (character.Blood <= 0)
            {
                character.Attacks.FinishAttack();
                character.NextMovement = character.DeathMovement;
            }
            else
            {
                character.NextMovement = character.DamageMovement;
                character.DamageMovement.DamageInfo = null;
            }
        }

        /// <summary>
        /// Deal with buff.
        /// </summary>
        /// <param name="info">Info.</param>
        protected void DealWithBuffIfExist(
            DamageInfo info,
            bool overrideValue = false, 
            float value = 0)
        {
            // Buff ids are separated by '|', and ids missing from the buff table are skipped.
            // Example: "a|b" with only a known applies just a.
            buffIds = info.DamageBox.DamageBoxData.buffId.Split('|');

            for (int i = 0; i < buffIds.Length; i++)
            {
                if (buffDataDictionary.ContainsKey(buffIds[i]))
                {
                    BuffData buffData = buffDataDictionary[buffIds[i]];

                    // Freeze is blocked by either anti-freeze buff and dizzy by anti-dizzy; every
                    // other type is added as-is. The causer is the damage box's character and the
                    // target is this one.
                    switch (buffData.buffType)
                    {
                        case BuffType.Buff_Freeze:

                            if (!character.ContainsBuff(BuffType.Buff_AntiFreeze) && !character.ContainsBuff(BuffType.Buff_AntiFreeze_Temp))
                            {
                                // overrideValue selects the BuffInfo constructor that takes value.
                                // Damage passes the defaults, so hits use the plain form.
                                if (!overrideValue)
                                {
                                    BuffSystem.GetInstance().AddSingleBuff(
                                        new BuffInfo(buffData),
                                        info.DamageBox.Character,
                                        character);
                                }
                                else
                                {
                                    BuffSystem.GetInstance().AddSingleBuff(
                                        new BuffInfo(buffData, value),
                                        info.DamageBox.Character,
                                        character);
                                }
                            }
                        
                            break;

                        case BuffType.Buff_Dizzy:
                        
                            if (!character.ContainsBuff(BuffType.Buff_AntiDizzy))
                            {
                                if (!overrideValue)
                                {
                                    BuffSystem.GetInstance().AddSingleBuff(
                                        new BuffInfo(buffData),
                                        info.DamageBox.Character,
                                        character);
                                }
                                else
                                {
                                    BuffSystem.GetInstance().AddSingleBuff(
                                        new BuffInfo(buffData, value),
                                        info.DamageBox.Character,
                                        character);
                                }
                            }

                            break;

                        default:

                            if (!overrideValue)
                            {
                                BuffSystem.GetInstance().AddSingleBuff(
                                    new BuffInfo(buffData),
                                    info.DamageBox.Character,
                                    character);
                            }
                            else
                            {
                                BuffSystem.GetInstance().AddSingleBuff(
                                    new BuffInfo(buffData, value),
                                    info.DamageBox.Character,
                                    character);
                            }

                            break;
                    }

                }

            }

        }

        private void OnHPChanged(float value)
        {
            if (ChangeHPEvent != null)
            {
                changeHPEventArgs.changeValue = value;
                changeHPEventArgs.damageInfo = damageInfo;
                ChangeHPEvent(this.character, changeHPEventArgs);
            }
        }

        /// <summary>
        /// Any 2D trigger contact marks the owner as in battle; character must be a Monster, since
        /// the as-cast yields null otherwise.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D collision)
        {
            (character as Monster).IsEnterBattle = true;
        }
    }
}
