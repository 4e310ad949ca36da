using UnityEngine;

namespace ZendaRa
{
	/// <summary>
	/// Requests to the game server.
	/// </summary>
	public class WebServerConnecter : Singleton<WebServerConnecter>
	{
		/// <summary>
		/// The answer is a WebDataModel.TimestampModel as JSON.
		/// </summary>
		public WWW GetTimeStamp()
		{
			return new WWW(ZendaRaData.Instance.networkConfig.timeStampUrl);
		}
	}
}
