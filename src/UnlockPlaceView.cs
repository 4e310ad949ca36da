using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// Unlock dialog of the next locked deploy slot: shows its coin price and, on confirm, charges it and opens the slot.
/// </summary>
public class UnlockPlaceView : BaseView
{
    private Button confirmBtn, closeBtn;
    private Text priceText;
    private int price;

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        confirmBtn = transform.Find("bg/Button_confirm").GetComponent<Button>();
        closeBtn = transform.Find("bg/Button_close").GetComponent<Button>();
        priceText = transform.Find("bg/price").GetComponent<Text>();
        confirmBtn.onClick.AddListener(OnClickConfirm);
        closeBtn.onClick.AddListener(OnClickClose);
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // Slot i (0-based) is the table row i+1; the next locked slot is the unlocked count.
        price = GameData.Instance.battleFieldDataDictionary[(DeployView.Instance.UnlockDeployPositionNum + 1).ToString()].GoldNeed;
        priceText.text = price.ToString();
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // Destroyed on exit, so each unlock reads the price of the slot it opens.
        Destroy(gameObject);
    }

    private void OnClickConfirm()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Profile profile = GameData.Instance.profileList[0];
        if (profile.Coins < price)
        {
            Singleton<ContextManager>.Instance.Push(new CommonTipContext("121", false, false, true));
            return;
        }
        profile.Coins -= price;
        // Raises the slot count, redraws the slots and pops this view.
        DeployView.Instance.UnlockBattlePlaceSuccess();
    }

    private void OnClickClose()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Pop();
    }
}
