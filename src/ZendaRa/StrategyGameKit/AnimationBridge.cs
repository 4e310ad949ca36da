/*
 * Connects a Character's animation-state changes to the Spine SkeletonAnimation components beneath
 * it. Start finds the Character on this object or a parent, subscribes to its ChangeAnimationState
 * event and registers itself as that character's AnimationBridge; OnDestroy unsubscribes. Each
 * state change sets the animation name and loop flag on every skeleton, and attack or skill states
 * start a wait that finishes the attack after the clip's length. Time scale changes and a stutter
 * effect are applied to all of the skeletons.
 */
using System;
using Spine.Unity;
using System.Collections;
using Spine;
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
	public class AnimationBridge : MonoBehaviour
	{
		protected SkeletonAnimation[] skeletonAnimation;
        protected Character character;

        public float TimeScale;

		public virtual SkeletonAnimation[] SkeletonAnimation
		{
			get
			{
				return skeletonAnimation;
			}
		}
		
		public event EventHandler<SkinChangeEventArgs> SkinChangeEvent;
		
		public virtual void AnimationStuck(int stuckCount)
		{
			StartCoroutine(Stuck(stuckCount));
		}
		
		/// <summary>
		/// In each of count rounds, each skeleton in turn is nearly frozen at 0.01 speed for 0.06 s
		/// times the character's time scale, then restored for 0.02 s. With two skeletons and count
		/// 3, that makes six pauses and 0.48 s in total at time scale 1.
		/// </summary>
		private IEnumerator Stuck(int count)
		{
			for (int i = 0; i < count; i++)
			{
				for (int j = 0; j < skeletonAnimation.Length; j++)
				{
					skeletonAnimation[j].timeScale = 0.01f;
					yield return Yielders.GetWaitForSeconds(0.06f*character.TimeScale);
					skeletonAnimation[j].timeScale = character.TimeScale;
					yield return Yielders.GetWaitForSeconds(0.02f*character.TimeScale);
				}
			}
		}

        public virtual void StopAllCoroutine() {
            

            StopAllCoroutines();
        }

        public virtual void SetAnimationTimeScale(float timeScale) {
            TimeScale = timeScale;

            for (int i = 0; i < skeletonAnimation.Length; i++) {
                skeletonAnimation[i].timeScale = timeScale;
            }
        }
		
		// Use this for initialization
		protected virtual void Start ()
		{
			// Looks on this object first, then in parents; a Character must exist in one of them
			// for the subscription below to work.
			character = GetComponent<Character> ();
            
            if(character == null){
                character = GetComponentInParent<Character>();
            }
			
			character.ChangeAnimationState += AnimationStateChanged;
			
			// Children are searched only when the array is still null, so an array that is already
			// set is kept.
			if (skeletonAnimation == null)
			{
				skeletonAnimation = GetComponentsInChildren<SkeletonAnimation> ();
			}
            // This registration is what lets Character.TimeScale reach the skeletons.
            character.AnimationBridge = this;
        }
		
		private void OnDestroy ()
		{
			if (character != null)
			{
				character.ChangeAnimationState -= AnimationStateChanged;
			}
		}
		
		protected virtual void AnimationStateChanged (object sender, AnimationEventArgs args)
		{
			var animation = args.State.ToString ();
			for(int i = 0; i < skeletonAnimation.Length; i++)
			{
				skeletonAnimation [i].loop = args.Loop;
				skeletonAnimation [i].AnimationName = animation;
			}

			switch (args.State)
			{
				case AnimationState.Attack:
				case AnimationState.Skill:

					// Stopping first restarts the wait, so a new attack or skill resets the timer
					// instead of running two waits.
					StopCoroutine ("WaitAttackOver"); 
					StartCoroutine ("WaitAttackOver"); 
					break;
				// Dizzy cancels a pending wait, so FinishAttack is not called for the interrupted
				// attack.
				case AnimationState.Dizzy:
					StopCoroutine ("WaitAttackOver"); 
					break;
			}
		}
		
		protected virtual IEnumerator WaitBlastUpOver (float time)
		{
			yield return Yielders.GetWaitForSeconds (time);
			character.BlastUpMovement.forceControl = false;
			character.NextMovement = character.IdleMovement;
		}
		
		/// <summary>
		/// 等待攻击动画结束
		/// </summary>
		public virtual IEnumerator WaitAttackOver ()
		{
			// Waits for the length of track 0's current clip on the first skeleton, times the
			// character's time scale, plus 0.5 s; a 1 s clip at time scale 1 waits 1.5 s.
			yield return Yielders.GetWaitForSeconds (skeletonAnimation[0].state.GetCurrent(0).animation.duration*character.TimeScale+0.5f); 
			character.Attacks.FinishAttack(); 
		}
		
		/// <summary>
		/// 触发换装事件
		/// </summary>
		public virtual void OnSkinChanged(string eventName)
		{
			
			if(SkinChangeEvent != null)
			{
				SkinChangeEvent(this, new SkinChangeEventArgs(eventName));
			}
		}
	}
}
