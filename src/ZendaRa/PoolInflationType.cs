/*
 * Two pool growth choices; INCREMENT is 0, so it is the default.
 */
namespace ZendaRa
{
	public enum PoolInflationType
	{
		INCREMENT,
		DOUBLE
	}
}
