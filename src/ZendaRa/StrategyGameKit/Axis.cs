/*
 * Names a coordinate axis; damage boxes mirror their offsets across X when the character faces
 * left.
 */
namespace ZendaRa.StrategyGameKit
{
	public enum Axis
	{
		X,
		Y,
		Z
	}
}
