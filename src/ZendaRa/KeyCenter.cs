namespace ZendaRa
{
	/// <summary>
	/// PlayerPrefs keys shared between files.
	/// </summary>
	public static class KeyCenter
	{
		public const string FIRST_PURCHASE_IS_OVER = "first_purchase_is_over";
	}
}
