namespace ZendaRa
{
	/// <summary>
	/// Physics layer indices of the fight: the three lanes, projectiles and ground
	/// (8 and 9 are the named layers "Player" and "Enemy").
	/// </summary>
	public static class Layer
	{
		public const int BattleLine1 = 10;
		public const int BattleLine2 = 11;
		public const int BattleLine3 = 12;
		public const int PlayerProjectile = 13;
		public const int OpponentProjectile = 14;
		public const int AllProjectile = 15;
		public const int Ground = 16;
	}
}
