using System;

namespace ZendaRa
{
	/// <summary>
	/// The result of a purchase ("iap_event").
	/// </summary>
	public class IapEventArgs : EventArgs
	{
		public bool Success;
		public string iapProductId;

		public IapEventArgs(bool success, string iapProductId)
		{
			this.Success = success;
			this.iapProductId = iapProductId;
		}
	}
}
