/*
 * Four edges and four corners, with Null at 0 as default.
 */
namespace ZendaRa
{
	public enum Side
	{
		Null,
		Top,
		Bottom,
		Right,
		Left,
		TopRight,
		TopLeft,
		BottomRight,
		BottomLeft
	}
}
