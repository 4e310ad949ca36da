/*
 * Bits 1, 2, 4 and 8 mark left, right, foot and head; SIDES is 3, ALL and ANY are 15.
 */
namespace ZendaRa.StrategyGameKit
{
	public enum MyRaycastType
	{
		NONE,
		SIDE_LEFT,
		SIDE_RIGHT,
		FOOT = 4,
		HEAD = 8,
		SIDES = 3,
		ALL = 15,
		ANY = 15
	}
}
