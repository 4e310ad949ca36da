/*
 * Offers a rewarded ad in a confirm dialog. Confirming plays a click tone and asks the plugin
 * manager to show the ad, with AdsFinshed as its completion callback; cancelling only pops the
 * view. The context class supplies the prefab path that is loaded for this view.
 */
using UnityEngine.Purchasing;
using ZendaRa;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;

public class AdsRewardViewContext : BaseContext
{
    public AdsRewardViewContext() : base(new UIType("View/HomeScene/AdsRewardView"))
    {
    }
}
public class AdsRewardView : BaseView
{
    private Button yes;

    private Button no;

    private static UnityEngine.Events.UnityAction all;


    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        yes = transform.Find("bg/Button_confirm").GetComponent<Button>();
        no = transform.Find("bg/Button_cancel").GetComponent<Button>();

        yes.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            PluginManager.Instance.ShowRewardAds(AdsFinshed);
        });

        no.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            ContextManager.Instance.Pop();
        });
    }

    /// <summary>
    /// Runs once the ad reports completion. It saves the current timestamp under "stampKey", counts
    /// one more ad, adds global entry "18" as whole coins and then closes the dialog.
    /// </summary>
    private void AdsFinshed()
    {
        PlayerPrefs.SetInt("stampKey", TimeManager.Instance.TimeStamp);
        GameData.Instance.profileList[0].Ads += 1;
        GameData.Instance.profileList[0].Coins += (int)GameData.Instance.globalDataDictionary["18"].value[0];
        ContextManager.Instance.Pop();
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        GameObject.Destroy(gameObject);
    }
}
