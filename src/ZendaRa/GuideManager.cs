using System;
using UnityEngine;

namespace ZendaRa
{
	/// <summary>
	/// Runs the guide steps: a started step opens the guide overlay, an ended one is saved as done
	/// (its id as a PlayerPrefs key) and starts its NextID.
	/// </summary>
	public class GuideManager : MonoBehaviour
	{
		private const string GUIDE_VIEW_PATH = "View/Guide/GuideView";

		/// <summary>
		/// Set when a step starts; the home menu reads and resets it.
		/// </summary>
		public static bool GuideStarts { get; set; }

		void OnEnable()
		{
			Singleton<XJEventManager>.Instance.AddListener("GUIDE_EVENT_START", OnGuideStart);
			Singleton<XJEventManager>.Instance.AddListener("GUIDE_EVENT_END", OnGuideEnd);
		}

		void OnDisable()
		{
			Singleton<XJEventManager>.Instance.RemoveListener("GUIDE_EVENT_START", OnGuideStart);
			Singleton<XJEventManager>.Instance.RemoveListener("GUIDE_EVENT_END", OnGuideEnd);
		}

		private void OnGuideStart(object sender, EventArgs args)
		{
			StartGuide(((GuideEvent)args).id);
		}

		private void OnGuideEnd(object sender, EventArgs args)
		{
			GuideData guideData = ((GuideEvent)args).guideData;
			PlayerPrefs.SetFloat(guideData.Id, 0);
			if(!string.IsNullOrEmpty(guideData.NextID) && guideData.NextID != "-1")
			{
				StartGuide(guideData.NextID);
			}
		}

		/// <summary>
		/// A step that is done does not start again.
		/// </summary>
		private void StartGuide(string id)
		{
			if(PlayerPrefs.HasKey(id))
			{
				return;
			}
			// The overlay puts itself under the UI root in its Awake; its Start reads guideData.
			GameObject guideView = GameObject.Instantiate(Resources.Load<GameObject>(GUIDE_VIEW_PATH));
			guideView.GetComponent<GuideView_>().guideData = GameData.Instance.guideDataDictionary[id];
			GuideStarts = true;
		}
	}
}
