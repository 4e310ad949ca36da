namespace ZendaRa
{
	/// <summary>
	/// The JSON answers of the game server.
	/// </summary>
	public class WebDataModel
	{
		[System.Serializable]
		public class TimestampModel
		{
			public bool status;
			public int time;
		}
	}
}
