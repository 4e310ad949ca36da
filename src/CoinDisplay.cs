/*
 * Shows the first profile's coin total in a label and opens the buy screen when the coin button is
 * clicked. The label refreshes on Start, on every enable, and on each "GoldRefresh" event while
 * the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using ZendaRa;
using ZendaRaTool;

public class CoinDisplay : MonoBehaviour
{
    public Text coinText;

    public Button coinBtn;

    private void Start()
    {
        Refresh(null,null);

        if (coinBtn!= null)
        {
            // Clears any handlers already on the button, including ones set in the inspector, so a
            // click only runs OnCoinButtonClick.
            coinBtn.onClick.RemoveAllListeners();
            coinBtn.onClick.AddListener(OnCoinButtonClick);
        }
    }

    private void OnCoinButtonClick()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        // The buy screen is pushed only when the top context is not already a BuyCoinContext, so
        // repeated clicks don't stack copies.
        var context = Singleton<ContextManager>.Instance.PeekOrNull() as BuyCoinContext;
        if(context == null)
             Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
    }

    /// <summary>
    /// The signature matches the event callback. Passing null for both arguments is fine because
    /// neither is read.
    /// </summary>
    public void Refresh(object sender,EventArgs args)
    {
        if (coinText != null)
        {
                coinText.text = GameData.Instance.profileList[0].Coins.ToString();
        }
    }

    private void OnEnable()
    {
        Refresh(null,null);
        // Added on every enable and removed on disable, so one listener is registered at a time.
        Singleton<XJEventManager>.Instance.AddListener("GoldRefresh", Refresh);
    }

    private void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener("GoldRefresh", Refresh);
    }
}
