using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Base class for attacking movement.
    /// </summary>
    public class Attacks_Customized : Attacks
    {
        #region new variable

        /// <summary>
        /// Raised only through SendAttackEvent.
        /// </summary>
        public event EventHandler<AttackEventArgs> AttackEvent;

        private AttackEventArgs attackEventArgs;

        /// <summary>
        /// How many attacks a character can perform.
        /// </summary>
        public int AttackCount;

        /// <summary>
        /// 玩家当前的攻击方式
        /// 0表示播放基础攻击播放区
        /// </summary>
        public int CurrentAttack;

        /// <summary>
        /// DoAttack sets this true. FinishAttack, FinishAttackWithoutResetCD, Reset and Init clear
        /// it.
        /// </summary>
        private bool isAttacking = false;

        public bool IsAttacking
        {
            get { return isAttacking; }
        }

        /// <summary>
        /// 包含一个角色能发起的所有攻击方式
        /// </summary>
        public List<Attack> AttackList;

        /// <summary>
        /// The damaged character in this attack movement
        /// </summary>
        public List<Character> ThisAttackDamagedCharacterList;

        protected AttackReturnEventArgs AttackReturnEventArgs;

        #endregion

        /// <summary>
        /// Gets movement animation state.
        /// </summary>
        /// <value>The state of the animation.</value>
        public override AnimationState AnimationState
        {
            get
            {
                // Only indices 0 and 1 map to an animation, and AttackList must hold that index.
                // AnimationName must match an AnimationState member exactly, or Enum.Parse throws
                // ArgumentException.
                if (CurrentAttack == 0 || CurrentAttack == 1)
                {
                    return (AnimationState)Enum.Parse(typeof(AnimationState), AttackList[CurrentAttack].attackData.AnimationName);
                }
                else
                {
                    // Any other CurrentAttack, including negative values, reports Idle.
                    return AnimationState.Idle;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating roll state,  
        /// 0 indicates that the character will not roll after the movement has been finished.  
        /// 1 indicates that the character will roll after the movement has been finished.
        /// </summary>
        /// <value>The roll state.</value>
        public int RollState { get; protected set; }

        public virtual void PrepareAttackData(Character target, int attackIndex)
        {
        }

        public virtual void PrepareAttackData(Vector3 targetPosition, int attackIndex)
        {
        }

        public override void Reset()
        {
            base.Reset();

            isAttacking = false;
        }

        public override void GainingControl()
        {
            base.GainingControl();
        }

        public override bool LosingControl()
        {
            // Always false here, whatever the attack state.
            return false;
        }

        /// <summary>
        /// Allocates the damaged list and both args objects once. Later attacks clear and reuse
        /// them instead of allocating new ones.
        /// </summary>
        public override Movement Init(Character character)
        {
            isAttacking = false;
            
            this.ThisAttackDamagedCharacterList = new List<Character>();
            this.AttackReturnEventArgs = new AttackReturnEventArgs();

            attackEventArgs = new AttackEventArgs();
        
            return base.Init(character);
        }

        public override bool DoMove()
        {
            return base.DoMove();
        }

        /// <summary>
        /// 需根据character锁定的目标攻击，禁止别人值行此方法
        /// （特指自己手动控制的角色）
        /// </summary>
        public override void Attack()
        {
            //to be overrided
        }
 
        protected virtual void SendAttackEvent(object sender, AttackEventArgs e)
        {
            // Raising an event with no subscribers would throw NullReferenceException.
            if (AttackEvent != null)
            {
                AttackEvent(sender, e);
            }
        }

        /// <summary>
        /// 增加CD时间
        /// </summary>
        /// <param name="addTime">以秒为单位</param>
        public virtual void AddCD(float addTime)
        {
            // Adds addTime to every attack's CurrentCD, and a negative addTime subtracts.
            // AttackList must be assigned before this is called.
            for(int i = 0; i < AttackList.Count; ++i)
            {
                AttackList[i].CurrentCD += addTime;
            }
        }

        public override bool WantsAttack()
        {
            return false;
        }

        #region attack

        public override void FinishAttack()
        {
            isAttacking = false;
        }

        /// <summary>
        /// 有必要的时候，可以在外部强制完成一个攻击
        /// 此方法使角色完成一次攻击。但不会让冷却时间归零
        /// </summary>
        public virtual void FinishAttackWithoutResetCD()
        {
            // Here this is identical to FinishAttack: only the attacking flag is cleared.
            isAttacking = false;
        }

        /// <summary>
        /// Do real attack.
        /// </summary>
        /// <param name="attackData">Attack data.</param>
        protected override void DoAttack(AttackData attackData)
        {
            isAttacking = true;
            // Each attack starts with an empty hit list. Init must have run first, or this throws
            // NullReferenceException.
            this.ThisAttackDamagedCharacterList.Clear();
        }


        #endregion

        #region Attack Roll

        /// <summary>
        /// Raises the before attack roll event.
        /// </summary>
        protected virtual void OnBeforeAttackRoll()
        {
        }

        /// <summary>
        /// Raises the after attack roll event.
        /// </summary>
        protected virtual void OnAfterAttackRoll()
        {

        }

        #endregion

        public virtual void RunCD()
        {
 
        }

        public virtual void AttackOver()
        {
        }

        #region Launch Damagebox

        protected virtual IEnumerator LaunchProjectile(string[] segmentArray, Character target, Vector3 targetPosition, string attackDataId)
        {
            yield break;
        }

        protected virtual IEnumerator LaunchDamageBox(string[] segmentArray, string attackDataId)
        {
            yield break;
        }

        protected virtual IEnumerator LaunchDamageBox(string[] segmentArray, Vector3 targetPosition, string attackDataId)
        {
            yield break;
        }

        #endregion

        #region yield

        protected virtual IEnumerator PushCharacterDelay(float time, float parentShift, float parentShiftTime)
        {
            yield return Yielders.GetWaitForSeconds(time);

           // Uses the facing direction at the end of the wait, not the one when the coroutine
           // started.
           character.PushCharacter(parentShift, parentShiftTime, character.FacingDirection);
        }

        #endregion
    }
}
