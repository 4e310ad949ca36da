namespace ZendaRa.StrategyGameKit
{
	public interface IStrategy
	{
		float MaxBlood
		{
			get;
			set;
		}

		/// <summary>
		/// Read-only here, unlike MaxBlood, which callers may set.
		/// </summary>
		float Blood
		{
			get;
		}

		/// <summary>
		/// The global:: prefix selects the global-namespace TeamType over any ZendaRa-scoped name.
		/// </summary>
		global::TeamType TeamType
		{
			get;
			set;
		}

		float DefenceValue
		{
			get;
			set;
		}

		float AttackValue
		{
			get;
			set;
		}
	}
}
