using UnityEngine;

namespace ZendaRa
{
	/// <summary>
	/// Ads and the leaderboard. Their network is not part of this build: a rewarded ad counts as watched
	/// at once, and the other calls are logged.
	/// </summary>
	public class PluginManager : MonoBehaviour
	{
		private const string KEY_DONT_SHOW_ADS = "dont_show_ads";

		public static PluginManager Instance;

		void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// No interstitials once SetDontShowAds was called.
		/// </summary>
		public void RequestInterstitial(AdsPosition position)
		{
			if(PlayerPrefs.HasKey(KEY_DONT_SHOW_ADS))
			{
				return;
			}
			Debugx.Log("Interstitial ad: " + position);
		}

		public void ShowRewardAds(System.Action onRewarded)
		{
			Debugx.Log("Rewarded ad watched");
			onRewarded();
		}

		public void ShowLeaderBoard()
		{
			Debugx.Log("Leaderboard");
		}

		public void SubmitScore(int score)
		{
			Debugx.Log("Leaderboard score: " + score);
		}

		public void SetDontShowAds()
		{
			PlayerPrefs.SetInt(KEY_DONT_SHOW_ADS, 1);
		}
	}
}
