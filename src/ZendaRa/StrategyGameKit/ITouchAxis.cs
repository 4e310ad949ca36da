/*
 * Exposes one read-only float Value for a touch axis to report.
 */
namespace ZendaRa.StrategyGameKit
{
	public interface ITouchAxis
	{
		float Value
		{
			get;
		}
	}
}
