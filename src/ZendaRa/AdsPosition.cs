/*
 * Three ad placements valued 0 to 2; GameStart is the default.
 */
namespace ZendaRa
{
	public enum AdsPosition
	{
		GameStart,
		GameMiddle,
		GameEnd
	}
}
