/*
 * Four directions plus None, which is 0 and so the default.
 */
namespace ZendaRa
{
	public enum Direction
	{
		None,
		Up,
		Down,
		Left,
		Right
	}
}
