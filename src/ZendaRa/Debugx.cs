/*
 * Forwards each message unchanged to Unity's Debug log at the matching level: info, warning or
 * error.
 */
using UnityEngine;

namespace ZendaRa
{
	/// <summary>
	/// The game's log calls.
	/// </summary>
	public static class Debugx
	{
		public static void Log(object message)
		{
			Debug.Log(message);
		}

		public static void LogWarning(object message)
		{
			Debug.LogWarning(message);
		}

		public static void LogError(object message)
		{
			Debug.LogError(message);
		}
	}
}
