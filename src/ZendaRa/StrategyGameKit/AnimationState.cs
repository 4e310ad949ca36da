/*
 * States read through IMob.AnimationState; NONE is 0, therefore the default.
 */
namespace ZendaRa.StrategyGameKit
{
	public enum AnimationState
	{
		NONE,
		Idle,
		Attack,
		Back,
		Die,
		Hit,
		Run,
		Walk,
		Fly,
		Skill,
		Dizzy
	}
}
