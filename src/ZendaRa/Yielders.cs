/*
 * Caches one WaitForSeconds per duration, so coroutines reuse it instead of allocating a new one
 * on each yield.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
	/// <summary>
	/// Shared yield instructions, one per duration.
	/// </summary>
	public static class Yielders
	{
		private static Dictionary<float, WaitForSeconds> waitForSecondsDictionary = new Dictionary<float, WaitForSeconds>();

		public static WaitForSeconds GetWaitForSeconds(float seconds)
		{
			WaitForSeconds waitForSeconds;
			// Keys compare as exact floats, so 0.1f and 0.10001f make two entries.
			if(!waitForSecondsDictionary.TryGetValue(seconds, out waitForSeconds))
			{
				waitForSeconds = new WaitForSeconds(seconds);
				waitForSecondsDictionary[seconds] = waitForSeconds;
			}
			return waitForSeconds;
		}
	}
}
