/*
 * Single-method contract for anything that takes a DamageInfo through Damage.
 */
namespace ZendaRa.StrategyGameKit
{
	public interface IHurtable
	{
		void Damage(DamageInfo info);
	}
}
