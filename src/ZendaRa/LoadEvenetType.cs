namespace ZendaRa
{
	/// <summary>
	/// SUCCESS is 0, so an unset LoadEvenetType reads as a success.
	/// </summary>
	public enum LoadEvenetType
	{
		SUCCESS,
		NETWORK_TIMEOUT,
		SERVER_ERROR
	}
}
