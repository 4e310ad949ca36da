/*
 * Exposes a touch button's read-only ButtonState, whose values combine as bits.
 */
namespace ZendaRa.StrategyGameKit
{
	public interface ITouchButton
	{
		ButtonState ButtonState
		{
			get;
		}
	}
}
