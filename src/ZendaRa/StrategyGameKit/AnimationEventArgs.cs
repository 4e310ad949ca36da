/*
 * Event data carrying the new and previous animation states and whether the new state should loop.
 */
using System;

namespace ZendaRa.StrategyGameKit
{

	public class AnimationEventArgs : EventArgs
	{
		/// <summary>
		/// The constructor sets only State; PreviousState and Loop keep their defaults until
		/// UpdateAnimationEventArgs runs.
		/// </summary>
		public AnimationEventArgs (AnimationState state, AnimationState previousState)
		{
			State = state;
		}
		
		public AnimationState State { get; protected set; }
		
		public AnimationState PreviousState { get; protected set; }
		
		public bool Loop { get; protected set; }
		
		public virtual void UpdateAnimationEventArgs(AnimationState state, AnimationState previousState)
		{
			State = state;
			PreviousState = previousState;
			
			// Run, Walk, Dizzy and Idle loop; every other state plays once.
			switch(state)
			{
			case AnimationState.Run:
			case AnimationState.Walk:
			case AnimationState.Dizzy:
			case AnimationState.Idle:
				Loop = true;
				break;
				
			default:
				Loop = false;
				break;
			}
		}
	}
}
