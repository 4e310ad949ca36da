using System;
using System.Collections.Generic;

namespace ZendaRa
{
	/// <summary>
	/// Named events with synchronous, multicast dispatch.
	/// </summary>
	public class XJEventManager : Singleton<XJEventManager>
	{
		private Dictionary<string, EventHandler> eventDictionary = new Dictionary<string, EventHandler>();

		public void AddListener(string eventName, EventHandler handler)
		{
			EventHandler handlers;
			eventDictionary.TryGetValue(eventName, out handlers);
			eventDictionary[eventName] = handlers + handler;
		}

		public void RemoveListener(string eventName, EventHandler handler)
		{
			EventHandler handlers;
			if(eventDictionary.TryGetValue(eventName, out handlers))
			{
				eventDictionary[eventName] = handlers - handler;
			}
		}

		/// <summary>
		/// Calls the listeners registered when the post starts; a handler may add or remove listeners meanwhile.
		/// </summary>
		public void PostNotification(string eventName, object sender, EventArgs args)
		{
			EventHandler handlers;
			if(eventDictionary.TryGetValue(eventName, out handlers) && handlers != null)
			{
				handlers(sender, args);
			}
		}
	}
}
