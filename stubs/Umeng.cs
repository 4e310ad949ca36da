// Stand-in for the Umeng analytics SDK (Umeng): events are only logged.
using UnityEngine;

namespace Umeng
{
	public static class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) => Debug.Log("Umeng.Analytics.StartWithAppKeyAndChannelId " + appKey + " " + channelId);
		public static void SetLogEnabled(bool value) => Debug.Log("Umeng.Analytics.SetLogEnabled " + value);
		public static void onPause() => Debug.Log("Umeng.Analytics.onPause");
		public static void onResume() => Debug.Log("Umeng.Analytics.onResume");
		public static void onKillProcess() => Debug.Log("Umeng.Analytics.onKillProcess");
	}

	public static class GA
	{
		public static void StartLevel(string level) => Debug.Log("Umeng.GA.StartLevel " + level);
		public static void FinishLevel(string level) => Debug.Log("Umeng.GA.FinishLevel " + level);
	}
}
