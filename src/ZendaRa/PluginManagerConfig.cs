namespace ZendaRa
{
	[System.Serializable]
	public class PluginManagerConfig
	{
		/// <summary>
		/// Where the settings panel's feedback button sends mail.
		/// </summary>
		public string developerEmail;
	}
}
