/*
 * Serializable holder for a single network setting, the string timeStampUrl.
 */
namespace ZendaRa
{
	[System.Serializable]
	public class NetworkConfig
	{
		public string timeStampUrl;
	}
}
