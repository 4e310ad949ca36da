/*
 * Mob contract: reads animation state, velocity and grounding, sets velocity per axis or
 * translates, and raises ChangeAnimationState with AnimationEventArgs.
 */
using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	public interface IMob
	{
		AnimationState AnimationState
		{
			get;
		}

		int FacingDirection
		{
			get;
			set;
		}

		Vector2 Velocity
		{
			get;
		}

		bool Grounded
		{
			get;
		}

		void SetVelocityX(float x);

		void SetVelocityY(float y);

		void Translate(float x, float y);

		event EventHandler<AnimationEventArgs> ChangeAnimationState;
	}
}
