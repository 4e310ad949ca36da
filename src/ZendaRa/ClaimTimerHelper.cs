using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa
{
	/// <summary>
	/// The claim timers of the settings asset, by name. They are ready from Awake on.
	/// </summary>
	public class ClaimTimerHelper : MonoBehaviour
	{
		public static ClaimTimerHelper Instance;

		private Dictionary<string, ClaimTimerObject> claimTimerDictionary;

		void Awake()
		{
			Instance = this;
			ClaimTimerObject[] claimTimerArray = ZendaRaData.Instance.claimTimerArray;
			for(int i = 0;i < claimTimerArray.Length;i++)
			{
				claimTimerArray[i].Init();
			}
			claimTimerDictionary = claimTimerArray.ToDictionary(ct => ct.name, ct => ct);
		}

		public ClaimTimerObject GetClaimTimer(string name)
		{
			return claimTimerDictionary[name];
		}
	}
}
