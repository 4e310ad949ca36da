using System;
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    /// <summary>
    /// Button that shows a rewarded ad; the callback given to Init runs once the ad has been
    /// watched and grants the reward.
    /// </summary>
    public class ButtonWatchAds : MonoBehaviour
    {
        private Action onWatched;

        /// <summary>
        /// key is the localisation key of the button's label.
        /// </summary>
        public void Init(string key, Action onWatched)
        {
            this.onWatched = onWatched;
            XJText label = GetComponentInChildren<XJText>();
            if (label != null)
            {
                label.ChangeLocalizationText(key);
            }
            GetComponent<Button>().onClick.AddListener(WatchAds);
        }

        private void WatchAds()
        {
            AudioManager.Instance.PlayTone("UI_Click");
            PluginManager.Instance.ShowRewardAds(onWatched);
        }
    }
}
