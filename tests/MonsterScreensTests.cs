/*
 * Exercises the lab's collection and monster details, the menu's monster button and buying a
 * deploy slot, each on a new save started inside the test. OpenLab marks the lab tutorials done
 * before opening the lab, so its buttons answer clicks. Click gives every step half a second of
 * run time, and TextAt reads the Text component under a UIRoot path. While details are open the
 * model shown with them adds one scene root, so counting roots shows whether models are added,
 * replaced or removed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZendaRa;

/// <summary>
/// The monster info of the collection, the menu's monster button and the unlock of a deploy slot.
/// </summary>
[Collection("Engine")]
public class MonsterScreensTests
{
    static void Click(string path)
    {
        StandIn.Click(Program.FindPath("UIRoot/" + path));
        StandIn.Run(0.5f);
    }

    static string TextAt(string path)
    {
        return Program.FindPath("UIRoot/" + path).GetComponent<Text>().text;
    }

    /// <summary>
    /// Starts the game with the lab's buy tutorial done, so its buttons are free, and opens the lab.
    /// </summary>
    static void OpenLab()
    {
        HomeStartTests.StartHomeScene(1f);
        PlayerPrefs.SetInt("directover", 1);
        PlayerPrefs.SetInt("CompoundOver", 1);
        Click("HomeSceneMainMenuView/library");
    }

    static BaseContext Top()
    {
        return Singleton<ContextManager>.Instance.PeekOrNull();
    }

    [Fact]
    public void ACollectionSlotShowsThatMonstersDetailsAndCloses()
    {
        OpenLab();
        Click("MonsterLabView/MonsterIllustration");
        // Roots are counted before any details open, as the baseline for the model checks.
        int roots = StandIn.Roots.Length;

        // Slot 20 is monster 120, of quality 4, so it has a skill.
        Click("MonsterView/qualityObj1/quality/Monster1");
        Assert.Equal(LTLocalization.GetText(GameData.Instance.monsterDataDictionary["120"].name), TextAt("MonsterInfoView/UpBox/nameBG/NameText"));
        Assert.Equal(GameData.Instance.nPCDataDictionary["12001"].attack.ToString(), TextAt("MonsterInfoView/UpBox/AtkBox/atkText"));
        Assert.Equal(GameData.Instance.attackDataDictionary["1201"].Cd.ToString(), TextAt("MonsterInfoView/DownPanel/SkillTimePanel/TimeText"));
        // One more root: the monster's model, opened with its details.
        Assert.Equal(roots + 1, StandIn.Roots.Length);

        // Closing goes back to the collection and takes the model along.
        Click("MonsterInfoView/button_close");
        Assert.IsType<MonsterViewContext>(Top());
        // The details view is removed from UIRoot, not only hidden.
        Assert.Null(GameObject.Find("UIRoot").transform.Find("MonsterInfoView"));
        Assert.Equal(roots, StandIn.Roots.Length);
    }

    [Fact]
    public void ASecondSlotTappedUnderOpenDetailsReplacesTheModelAndShowsItsSkill()
    {
        OpenLab();
        Click("MonsterLabView/MonsterIllustration");
        int roots = StandIn.Roots.Length;

        // Monster 100 has no skill, so its icon is cleared; monster 120 has one.
        Click("MonsterView/qualityObj5/quality/Monster1");
        Click("MonsterView/qualityObj1/quality/Monster1");
        // Still only one extra root, so the second slot replaced the first model instead of adding
        // another.
        Assert.Equal(roots + 1, StandIn.Roots.Length);
        // A white skill icon shows that monster 120's skill appears after monster 100's icon was
        // cleared.
        Assert.Equal(Color.white, Program.FindPath("UIRoot/MonsterInfoView/DownPanel/skillImg").GetComponent<Image>().color);
    }

    [Fact]
    public void TheLabKeepsItsPageAndTheSelectedModelWhenThePlayerComesBack()
    {
        OpenLab();
        // Selecting owned slot 0 shows its model, which must still be visible after the collection
        // opens and closes.
        Click("MonsterLabView/OwnedMonsterPanel/MonsterPanel/0");
        Click("MonsterLabView/MonsterIllustration");
        Click("MonsterView/button_close");
        Assert.True(MonsterLabView.Instance.monsterModel.activeSelf);

        // The lab is left on page 2, and after coming back the page text must still read 2 of 5.
        Click("MonsterLabView/OwnedMonsterPanel/Pages/NextPage");
        Click("MonsterLabView/Quit_Button");
        Click("HomeSceneMainMenuView/library");
        Assert.Equal("2 / 5", TextAt("MonsterLabView/OwnedMonsterPanel/PageText"));
    }

    [Fact]
    public void TheMenusMonsterButtonOpensTheLab()
    {
        HomeStartTests.StartHomeScene(1f);

        Click("HomeSceneMainMenuView/UpperButtons/monster");

        // The menu's monster button opens the lab under MonsterCompactContext, using the same
        // MonsterLabView.
        Assert.IsType<MonsterCompactContext>(Top());
        Assert.True(MonsterLabView.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void ASlotIsUnlockedForItsPriceAndStaysOpenAfterARestart()
    {
        HomeStartTests.StartHomeScene(1f);
        Profile profile = GameData.Instance.profileList[0];
        int coins = profile.Coins;
        // The next slot's data sits under the key one above the open count; with slot at 2, for
        // instance, the price is read from entry "3".
        int slot = profile.BattlePlacesCount;
        int price = GameData.Instance.battleFieldDataDictionary[(slot + 1).ToString()].GoldNeed;

        Click("HomeSceneMainMenuView/embattle");
        // UnlockPanels count from zero, so index slot is the first locked panel.
        Click("DeployView/UnlockPanels/" + slot + "/Button_");
        Assert.Equal(price.ToString(), TextAt("UnlockPlaceView/bg/price"));
        Click("UnlockPlaceView/bg/Button_confirm");

        Assert.IsType<DeployViewContext>(Top());
        Assert.False(Program.FindPath("UIRoot/DeployView/UnlockPanels/" + slot + "/Button_").activeSelf);
        // Coins and slot count are checked only after the restart, which shows both were saved.
        HomeStartTests.Restart();
        Assert.Equal(coins - price, GameData.Instance.profileList[0].Coins);
        Assert.Equal(slot + 1, GameData.Instance.profileList[0].BattlePlacesCount);
    }

    [Fact]
    public void WithTooFewCoinsNothingIsUnlockedAndTheTipLeadsToTheShop()
    {
        HomeStartTests.StartHomeScene(1f);
        Profile profile = GameData.Instance.profileList[0];
        int slot = profile.BattlePlacesCount;
        // One coin short of the price, the smallest amount that must still fail.
        profile.Coins = GameData.Instance.battleFieldDataDictionary[(slot + 1).ToString()].GoldNeed - 1;

        Click("HomeSceneMainMenuView/embattle");
        Click("DeployView/UnlockPanels/" + slot + "/Button_");
        Click("UnlockPlaceView/bg/Button_confirm");

        Assert.Equal(GameData.Instance.battleFieldDataDictionary[(slot + 1).ToString()].GoldNeed - 1, profile.Coins);
        Assert.Equal(slot, profile.BattlePlacesCount);
        // The tip shows localisation entry "121", and its confirm button leads to the coin shop.
        Assert.Equal(LTLocalization.GetText("121"), TextAt("CommonTipView/bg/bg/decribe"));
        Click("CommonTipView/bg/Button_confirm");
        Assert.IsType<BuyCoinContext>(Top());
    }
}
