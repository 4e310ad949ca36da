/*
 * Eight damage categories; NONE is 0, the default, and DEFENCE is 7.
 */
namespace ZendaRa.StrategyGameKit
{
	public enum DamageType
	{
		NONE,
		BLOOD,
		ENERGY_MAX,
		ENERGY_TIME,
		MANUAL_TIME,
		NORMAL_TIME,
		ATTACK,
		DEFENCE
	}
}
