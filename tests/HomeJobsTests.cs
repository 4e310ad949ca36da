/*
 * Drives the home screen's features end to end through simulated clicks, drags and key presses,
 * then checks the profile, the UI objects and the context on top of the ContextManager stack.
 * xUnit builds a new instance for each test, so the constructor gives every test its own new save.
 * HomeStartTests.Restart reloads the scene on the same save to show what persists. Find, Click and
 * Drag resolve paths under UIRoot and let the game run after each action, so its handlers finish
 * before the asserts. Several tests move TimeManager's TimeStamp forward instead of waiting for
 * real time to pass.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZendaRa;

/// <summary>
/// The home screen's jobs, each through the game's own buttons on a new save.
/// </summary>
[Collection("Engine")]
public class HomeJobsTests
{
    /// <summary>
    /// StartHomeScene points the data path at a new random temp folder, so no test sees another's
    /// save.
    /// </summary>
    public HomeJobsTests()
    {
        HomeStartTests.StartHomeScene(1f);
    }

    /// <summary>
    /// Read anew on each use, so after a Restart it gives the reloaded profile rather than the old
    /// save's object.
    /// </summary>
    static Profile Profile => GameData.Instance.profileList[0];

    static GameObject Find(string path)
    {
        return Program.FindPath("UIRoot/" + path);
    }

    /// <summary>
    /// The 0.1 s of run time after each click lets handlers and newly pushed views settle before
    /// the next step or assert.
    /// </summary>
    static void Click(string path)
    {
        StandIn.Click(Find(path));
        StandIn.Run(0.1f);
    }

    /// <summary>
    /// Both ends are paths under MonsterLabView, and a drop gets a longer run than a click.
    /// </summary>
    static void Drag(string from, string to)
    {
        StandIn.Drag(Find("MonsterLabView/" + from), Find("MonsterLabView/" + to));
        StandIn.Run(0.5f);
    }

    /// <summary>
    /// Ends the game and starts it again on the same save.
    /// </summary>

    static GuideView_[] Guides => Program.FindPath("UIRoot").GetComponentsInChildren<GuideView_>();

    /// <summary>
    /// The active screen's context, or null when the stack is empty; tests compare its type to see
    /// which screen is showing.
    /// </summary>
    static BaseContext Top => Singleton<ContextManager>.Instance.PeekOrNull();

    [Fact]
    public void MusicAndSoundSwitchedOffStayOffAfterARestart()
    {
        // Opens the settings, and the next two clicks switch music and sound from on to off.
        Click("HomeSceneMainMenuView/UpperButtons/setup_button");
        Click("Setting/box_2/Button_music");
        Click("Setting/box_2/Button_sound");
        Assert.True(Find("Setting/box_2/Button_music/musicOff").activeSelf);

        // The reload starts from the stored save, so the off icons below can only come from saved
        // settings.
        HomeStartTests.Restart();
        Click("HomeSceneMainMenuView/UpperButtons/setup_button");
        Assert.True(Find("Setting/box_2/Button_music/musicOff").activeSelf);
        Assert.False(Find("Setting/box_2/Button_music/musicOn").activeSelf);
        Assert.True(Find("Setting/box_2/Button_sound/soundOff").activeSelf);
        // Closing the settings must hand control back to the main menu context.
        Click("Setting/box_2/Button_close");
        Assert.IsType<HomeSceneMainMenuContext>(Top);
    }

    [Fact]
    public void EscapeOpensTheQuitDialogAndEscapeOrCancelClosesIt()
    {
        StandIn.PressKey(KeyCode.Escape);
        // One frame is needed for the key handler to see the press.
        StandIn.Step();
        Assert.IsType<QuitGameContext>(Top);
        Assert.True(Find("QuitGameView").activeSelf);

        // A second Escape on the open dialog closes it instead of opening another.
        StandIn.PressKey(KeyCode.Escape);
        StandIn.Step();
        Assert.IsType<HomeSceneMainMenuContext>(Top);
        Assert.False(Find("QuitGameView").activeSelf);

        // The dialog is reopened to check that cancel takes the same way back.
        StandIn.PressKey(KeyCode.Escape);
        StandIn.Step();
        Click("QuitGameView/bg/cancel");
        Assert.IsType<HomeSceneMainMenuContext>(Top);
        Assert.False(Find("QuitGameView").activeSelf);
    }

    [Fact]
    public void AWatchedAdGivesGoldAndHidesTheButtonForTheCooldown()
    {
        int coins = Profile.Coins;
        // Read from global data so the test follows the configured cooldown rather than a fixed
        // number.
        int cooldown = (int)GameData.Instance.globalDataDictionary["19"].value[0];
        Click("HomeSceneMainMenuView/UpperButtons/freeGold");
        Click("AdsRewardView/bg/Button_confirm");
        Assert.Equal(coins + (int)GameData.Instance.globalDataDictionary["18"].value[0], Profile.Coins);
        Assert.IsType<HomeSceneMainMenuContext>(Top);
        GameObject freeGold = Find("HomeSceneMainMenuView/UpperButtons/freeGold");
        Assert.False(freeGold.activeSelf);

        // The menu checks the cooldown whenever it comes back on top.
        TimeManager.Instance.TimeStamp += cooldown - 1;
        // With the clock at one unit short of the cooldown, opening and closing the settings
        // brings the menu back on top, and the button must still be hidden.
        Click("HomeSceneMainMenuView/UpperButtons/setup_button");
        Click("Setting/box_2/Button_close");
        Assert.False(freeGold.activeSelf);
        // One more unit reaches the cooldown exactly, so the boundary counts as over and the
        // button returns.
        TimeManager.Instance.TimeStamp += 1;
        Click("HomeSceneMainMenuView/UpperButtons/setup_button");
        Click("Setting/box_2/Button_close");
        Assert.True(freeGold.activeSelf);
    }

    [Fact]
    public void SignInClaimsOnceADayAndAMissedDayStartsOver()
    {
        int coins = Profile.Coins;
        // Claim returns the total coins gained since the test began, not one claim's amount, so
        // the numbers below are running totals.
        int Claim(int day)
        {
            Click("HomeSceneMainMenuView/UpperButtons/signin");
            Click("Signin/box/days/Day" + day);
            Click("Signin/box/Button_close");
            return Profile.Coins - coins;
        }
        Assert.Equal(100, Claim(1));
        // The same day is refused, the next day claims day 2.
        Assert.Equal(100, Claim(2));
        // 86400 seconds moves the clock one day forward.
        TimeManager.Instance.TimeStamp += 86400;
        // Day 2 adds 200 on top of the first 100, giving 300.
        Assert.Equal(300, Claim(2));
        // A whole day missed breaks the streak: day 3 is refused, day 1 claims.
        TimeManager.Instance.TimeStamp += 2 * 86400;
        Assert.Equal(300, Claim(3));
        // Day 1 adds 100 again, taking the total from 300 to 400, so a broken streak restarts at
        // the first day's reward.
        Assert.Equal(400, Claim(1));
    }

    [Fact]
    public void AfterAFullWeekTheNextDayClaimsDayOneAgain()
    {
        // Claims days 1 to 7 in order, one day apart, to finish a whole week.
        for (int day = 1; day <= 7; day++)
        {
            Click("HomeSceneMainMenuView/UpperButtons/signin");
            Click("Signin/box/days/Day" + day);
            Click("Signin/box/Button_close");
            TimeManager.Instance.TimeStamp += 86400;
        }
        // The menu hides its button after day 7; the panel itself still opens.
        Singleton<ContextManager>.Instance.Push(new SignContext());
        // Coins are read after the panel opens, so only the Day1 claim is measured against the
        // first sign-in entry.
        int coins = Profile.Coins;
        Click("Signin/box/days/Day1");
        Assert.Equal(coins + GameData.Instance.signInDataList[0].goldCount, Profile.Coins);
    }

    [Fact]
    public void TheCoinShopGrantsNothingWhenTheStoreRefusesThePayment()
    {
        int coins = Profile.Coins;
        Click("HomeSceneMainMenuView/shop");
        // With UnityPurchasing.StandInPays false, as PurchaseTests leaves it, the store refuses
        // and the coin shop stays on top.
        Click("BuyCoinView/Items/Mask/ItemPanel/Box_1/Pay");
        Assert.Equal(coins, Profile.Coins);
        Assert.IsType<BuyCoinContext>(Top);
    }

    [Fact]
    public void AMergeChargesItsCostUsesUpBothInputsAndAddsTheResult()
    {
        // These two keys mark the lab tutorials as done, so no tutorial hand blocks the drags.
        PlayerPrefs.SetInt("directover", 1);
        PlayerPrefs.SetInt("CompoundOver", 1);
        Click("HomeSceneMainMenuView/library");
        int coins = Profile.Coins;
        // Slot 0 is dragged twice, filling merge slots 12 and 13; afterwards the owned list is
        // empty, so the merge result becomes its only entry.
        Drag("OwnedMonsterPanel/MonsterPanel/0", "ComposePanel/12");
        Drag("OwnedMonsterPanel/MonsterPanel/0", "ComposePanel/13");
        Assert.Empty(Profile.AlreadyOwnedMonster);

        Click("MonsterLabView/ComposePanel/Compose_Button");
        Assert.Equal(coins - GameData.Instance.composeDataDictionary["102"].CompoundCost, Profile.Coins);
        // An ID of -1 marks an empty pool slot, so both inputs were used up.
        Assert.Equal(-1, DragBagItemPool.Instance[12].ID);
        Assert.Equal(-1, DragBagItemPool.Instance[13].ID);
        // Assert.Single checks that exactly one monster was added and returns its ID for the
        // quality lookup.
        Assert.Equal(1, GameData.Instance.monsterDataDictionary[Assert.Single(Profile.AlreadyOwnedMonster)].quality);
        // The result shows in the owned panel's first slot.
        Assert.Equal(int.Parse(Profile.AlreadyOwnedMonster[0]), DragBagItemPool.Instance[0].ID);
        // Closing the lab returns the stack to the main menu.
        Singleton<ContextManager>.Instance.Pop();
    }

    [Fact]
    public void TheLabsFirstVisitShowsTheBuyHandUntilAMonsterIsBought()
    {
        Click("HomeSceneMainMenuView/library");
        // The tutorial hand is found as the only scene root with a ShowHand, and Quit stays
        // disabled until the purchase.
        Assert.Single(StandIn.Roots, root => root.GetComponent<ShowHand>() != null);
        Assert.False(Find("MonsterLabView/Quit_Button").GetComponent<Button>().interactable);

        // Buying shop item 14 into an owned slot finishes the tutorial step, removing the hand and
        // enabling Quit.
        Drag("ShopPanel/14", "OwnedMonsterPanel/MonsterPanel/2");
        Assert.DoesNotContain(StandIn.Roots, root => root.GetComponent<ShowHand>() != null);
        Assert.True(Find("MonsterLabView/Quit_Button").GetComponent<Button>().interactable);
        Singleton<ContextManager>.Instance.Pop();
    }

    [Fact]
    public void TheMapOpensTheStagesUpToTheProfilesLevel()
    {
        // Opens the map, reads the first three stage buttons as "open " or "locked " plus their
        // sprite name, checks the chapter title and closes the map.
        string[] Stages()
        {
            Click("HomeSceneMainMenuView/OrdinaryBtn");
            // A null sprite gives a null name through ?., so a locked stage reads "locked " with
            // its trailing space.
            string[] shown = Enumerable.Range(0, 3).Select(i => Find("MapView/DungeonsList/" + i + "/ActiveButton"))
                .Select(b => (b.GetComponent<Button>().interactable ? "open " : "locked ") + b.GetComponent<Image>().sprite?.name).ToArray();
            Assert.Equal("CHAPTER1", Find("MapView/CharacterListRect/mask/Content/Chapter0/Text").GetComponent<Text>().text);
            Click("MapView/Button_close");
            return shown;
        }
        Assert.Equal(new[] { "open DungeonPurple", "locked ", "locked " }, Stages());
        // With GameLevel set to "1002" two stages must open, and the first stage's sprite changes
        // from DungeonPurple to DungeonBlue.
        Profile.GameLevel = "1002";
        Assert.Equal(new[] { "open DungeonBlue", "open DungeonPurple", "locked " }, Stages());
    }

    [Fact]
    public void AClickOnTheGuidesTargetEndsItForGood()
    {
        // A new save starts with exactly one guide, whose target is the library button.
        Assert.Single(Guides);
        Click("HomeSceneMainMenuView/library");
        Assert.Empty(Guides);

        // After the restart the guide is still gone, so its end was saved and not only hidden.
        HomeStartTests.Restart();
        Assert.Empty(Guides);
    }

    [Fact]
    public void SkipEndsTheWholeTutorial()
    {
        Click("GuideView(Clone)/CancelGuide");
        Assert.Empty(Guides);

        HomeStartTests.Restart();
        Click("HomeSceneMainMenuView/library");
        Assert.Empty(Guides);
        Assert.DoesNotContain(StandIn.Roots, root => root.GetComponent<ShowHand>() != null);
        Singleton<ContextManager>.Instance.Pop();
    }

    [Fact]
    public void AnEmptyTeamShowsTheWarningInsteadOfTheMapOrTheFight()
    {
        // The team is emptied on the live profile, so the buttons see it at once without a
        // restart.
        Profile.BattleMonster = new string[0];
        GameObject warning = Find("HomeSceneMainMenuView/warning");
        // Both the map and the endless-fight buttons must show the warning and keep the main menu
        // on top.
        foreach (string button in new[] { "OrdinaryBtn", "EndlessBtn" })
        {
            Click("HomeSceneMainMenuView/" + button);
            Assert.True(warning.activeSelf);
            Assert.IsType<HomeSceneMainMenuContext>(Top);
            // The next click anywhere closes it.
            StandIn.SetMouse(true, Vector3.zero);
            StandIn.Step();
            StandIn.SetMouse(false, Vector3.zero);
            StandIn.Step();
            Assert.False(warning.activeSelf);
        }
    }
}
