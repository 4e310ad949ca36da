/*
 * Checks the paid purchase paths, the first-purchase pack and a coin shop box, with
 * UnityPurchasing.StandInPays deciding whether the store pays. The flag is switched on only inside
 * try/finally, so a failing click cannot leave later tests with a paying store. A refused payment
 * must grant nothing and leave the offer open; a paid one adds the configured gold and returns to
 * the menu, and for the pack the purchase is saved so the button stays hidden after a restart.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using ZendaRa;

/// <summary>
/// The first-purchase pack and the coin shop's paid path, through the stand-in store.
/// </summary>
[Collection("Engine")]
public class PurchaseTests
{
    static void Click(string path)
    {
        StandIn.Click(Program.FindPath(path));
        StandIn.Run(0.5f);
    }

    [Fact]
    public void FirstPurchasePackIsGrantedOnlyByAPaidPurchaseAndStaysOver()
    {
        HomeStartTests.StartHomeScene(2f);
        Profile profile = GameData.Instance.profileList[0];
        FirstPurchaseData pack = GameData.Instance.firstPurchaseDataList[0];
        int coins = profile.Coins;

        Click("UIRoot/HomeSceneMainMenuView/UpperButtons/firstBuy");
        Assert.IsType<FirstPurchaseContext>(Singleton<ContextManager>.Instance.PeekOrNull());

        // The unpaid store refuses: nothing is granted and the pack stays open.
        Click("UIRoot/FirstPurchaseView/bg/Button_buy");
        Assert.Equal(coins, profile.Coins);
        // This PlayerPrefs key is what marks the pack as bought.
        Assert.False(PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER));
        Assert.IsType<FirstPurchaseContext>(Singleton<ContextManager>.Instance.PeekOrNull());

        try
        {
            UnityPurchasing.StandInPays = true;
            Click("UIRoot/FirstPurchaseView/bg/Button_buy");
        }
        finally
        {
            UnityPurchasing.StandInPays = false;
        }
        Assert.Equal(coins + pack.gold, profile.Coins);
        Assert.True(PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER));
        Assert.IsType<HomeSceneMainMenuContext>(Singleton<ContextManager>.Instance.PeekOrNull());
        Assert.False(Program.FindPath("UIRoot/HomeSceneMainMenuView/UpperButtons/firstBuy").activeSelf);

        // After a restart on the same save the button stays hidden.
        HomeStartTests.Restart();
        // One more second after Restart's own run lets the menu settle before the button is
        // checked.
        StandIn.Run(1f);
        Assert.Equal(coins + pack.gold, GameData.Instance.profileList[0].Coins);
        Assert.False(Program.FindPath("UIRoot/HomeSceneMainMenuView/UpperButtons/firstBuy").activeSelf);
    }

    [Fact]
    public void CoinShopBoxPaidByTheStoreAddsItsCoinsOnceAndCloses()
    {
        HomeStartTests.StartHomeScene(2f);
        Profile profile = GameData.Instance.profileList[0];
        int coins = profile.Coins;

        Click("UIRoot/HomeSceneMainMenuView/shop");
        try
        {
            UnityPurchasing.StandInPays = true;
            Click("UIRoot/BuyCoinView/Items/Mask/ItemPanel/Box_2/Pay");
        }
        finally
        {
            UnityPurchasing.StandInPays = false;
        }
        // Box_2 matches entry 1 of the recharge list, and its diamondCount is credited to Coins.
        Assert.Equal(coins + GameData.Instance.rechargeDataList[1].diamondCount, profile.Coins);
        Assert.IsType<HomeSceneMainMenuContext>(Singleton<ContextManager>.Instance.PeekOrNull());
    }
}
