/*
 * DOWN 1, HELD 2 and UP 4 are bits; DOWN_OR_HELD 3 and ANY 7 are their unions.
 */
namespace ZendaRa.StrategyGameKit
{
	public enum ButtonState
	{
		NONE,
		DOWN,
		HELD = 2,
		UP = 4,
		ANY = 7,
		DOWN_OR_HELD = 3
	}
}
