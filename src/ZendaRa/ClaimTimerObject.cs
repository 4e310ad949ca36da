using UnityEngine;

namespace ZendaRa
{
	/// <summary>
	/// A reward that may be claimed once a period (e.g. a daily gift), counting an unbroken streak of claims.
	/// The state is saved in PlayerPrefs under the timer's name.
	/// </summary>
	[System.Serializable]
	public class ClaimTimerObject
	{
		public string name;
		[Tooltip("seconds")]
		public int period;

		private int continuePeriods;
		private int lastClaimTime;

		/// <summary>
		/// The 0-based index of the last claimed period of the streak; -1 when never claimed or the streak broke.
		/// </summary>
		public int ContinuePeriods
		{
			get
			{
				return continuePeriods;
			}
		}

		/// <summary>
		/// A claim is allowed: never claimed, or a whole period has passed since the last claim.
		/// </summary>
		public bool IsReady
		{
			get
			{
				return continuePeriods == -1 || TimeManager.Instance.TimeStamp - lastClaimTime >= period;
			}
		}

		public void Init()
		{
			continuePeriods = PlayerPrefs.GetInt(name + "_continue_periods", -1);
			lastClaimTime = PlayerPrefs.GetInt(name + "_last_claim_time", 0);
			Refresh();
		}

		/// <summary>
		/// Breaks the streak when a whole period went by without a claim.
		/// </summary>
		public void Refresh()
		{
			if(continuePeriods != -1 && TimeManager.Instance.TimeStamp - lastClaimTime >= 2 * period)
			{
				continuePeriods = -1;
			}
		}

		public void Claim()
		{
			continuePeriods++;
			lastClaimTime = TimeManager.Instance.TimeStamp;
			PlayerPrefs.SetInt(name + "_continue_periods", continuePeriods);
			PlayerPrefs.SetInt(name + "_last_claim_time", lastClaimTime);
		}
	}
}
