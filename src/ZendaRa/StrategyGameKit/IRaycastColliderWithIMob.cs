/*
 * Gives a raycast collider an IMob reference that can be read and set.
 */
namespace ZendaRa.StrategyGameKit
{
	public interface IRaycastColliderWithIMob
	{
		IMob Mob
		{
			get;
			set;
		}
	}
}
