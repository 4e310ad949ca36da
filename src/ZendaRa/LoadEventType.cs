namespace ZendaRa
{
	/// <summary>
	/// SUCCESS is 0, so an unset LoadEventType reads as a success.
	/// </summary>
	public enum LoadEventType
	{
		SUCCESS,
		NETWORK_TIMEOUT,
		SERVER_ERROR
	}
}
