/*
 * Runs the common tip dialog. InitOnce finds the text, the buttons and the ad button under "bg"
 * and wires them up. OnEnter ignores the passed context and reads the static
 * CommonTipContext.Instance to choose between the confirm button and the ad button and to pick the
 * message. Cancel, a finished ad and a resume of the dialog each pop the context stack.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRaTool;

public class CommonTipView : BaseView
{
    public XJText textKey;
    private Text cancelText;
    private Text confirmText;
    private Button cancelBtn;
    private Button confirmBtn;
    /// <summary>
    /// This field is serialized, but InitOnce still reassigns it from bg/Button_ads.
    /// </summary>
    [SerializeField]
    private ZendaRa.ButtonWatchAds watchAdsBtn;

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        textKey = transform.Find("bg/bg/decribe").GetComponent<XJText>();
        cancelBtn = transform.Find("bg/Button_cancel").GetComponent<Button>();
        confirmBtn = transform.Find("bg/Button_confirm").GetComponent<Button>();
        cancelText = transform.Find("bg/Button_cancel/Text (1)").GetComponent<Text>();
        confirmText = transform.Find("bg/Button_confirm/Text (1)").GetComponent<Text>();
        watchAdsBtn = transform.Find("bg/Button_ads").GetComponent<ZendaRa.ButtonWatchAds>();
        AddListener();
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
        // When isWatchAds is set, the confirm button is hidden, the ad button is shown and
        // localization text 122 is used. Otherwise the visibility is reversed and text 121 is
        // used.
        if(CommonTipContext.Instance.isWatchAds)
        {
            confirmBtn.gameObject.SetActive(false);
            watchAdsBtn.gameObject.SetActive(true);
            textKey.ChangeLocalizationText(122);
            textKey.enabled = true;
        }
        else
        {
            confirmBtn.gameObject.SetActive(true);
            watchAdsBtn.gameObject.SetActive(false);
            textKey.ChangeLocalizationText(121);
        }
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        gameObject.SetActive(false);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // 退出时摧毁gameobject
        Destroy(gameObject);
    }

    /// <summary>
    /// Because the dialog pops itself as soon as it resumes, it does not reappear after a screen
    /// pushed on top of it closes.
    /// </summary>
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        gameObject.SetActive(true);
        Singleton<ContextManager>.Instance.Pop();
    }

    private void GetElements()
    {
    }

    private void AddListener()
    {
        confirmBtn.onClick.AddListener(OnClickConfirm);
        cancelBtn.onClick.AddListener(OnClickClose);
        // The ad button is set up with the id "1018" and with WatchAdsReturn as its completion
        // callback.
        watchAdsBtn.Init("1018", WatchAdsReturn);
    }

    /// <summary>
    /// 看完广告回调打个关闭
    /// </summary>
    void WatchAdsReturn()
    {
        Singleton<ContextManager>.Instance.Pop();
    }

    /// <summary>
    /// 点击确认按钮
    /// </summary>
    private void OnClickConfirm()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        // Unless isBuyDiamond is set, confirm only plays the click tone. The dialog itself stays
        // on the stack below the buy screen.
        if ( CommonTipContext.Instance.isBuyDiamond)
        {
            Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
        }

    }
    private void OnClickClose()
    {
        AudioManager.Instance.PlayTone("UI_Click");

        Singleton<ContextManager>.Instance.Pop();
    }
}
