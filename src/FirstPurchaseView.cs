using System;
using ZendaRa;
using UnityEngine;
using UnityEngine.UI;
using ZendaRaTool;

/// <summary>
/// First-purchase pack: shows the pack's gold and price and buys it through the store, as the coin shop does.
/// </summary>
public class FirstPurchaseView : BaseView
{
    private FirstPurchaseData pack;

    private Button close;

    private void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener("iap_event", ProcessIapResult);
    }

    private void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener("iap_event", ProcessIapResult);
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);

        pack = GameData.Instance.firstPurchaseDataList[0];

        transform.findComponentInChildren<Text>("bg/Gold").text = "x" + pack.gold;
        transform.findComponentInChildren<Text>("bg/Price").text = pack.price;
        // The pack's Id is the Id of its IapProduct row.
        transform.findComponentInChildren<ButtonIap>("bg/Button_buy").Init(GameData.Instance.iapProductDictionary[pack.Id]);

        close = transform.Find("bg/Button_close").GetComponent<Button>();
        close.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            Singleton<ContextManager>.Instance.Pop();
        });
    }

    /// <summary>
    /// Only a successful purchase of the pack grants its gold. The saved key hides the menu's first-buy button.
    /// </summary>
    private void ProcessIapResult(object sender, EventArgs args)
    {
        IapEventArgs iapResult = (IapEventArgs)args;
        if (iapResult.Success && iapResult.iapProductId == pack.Id)
        {
            GameData.Instance.profileList[0].Coins += pack.gold;
            PlayerPrefs.SetInt(KeyCenter.FIRST_PURCHASE_IS_OVER, 1);
            Singleton<ContextManager>.Instance.Pop();
        }
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Destroy(gameObject);
    }
}
