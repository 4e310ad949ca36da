/*
 * Tests the fight's pause menu, its time keys, the win and fail screens and the guide steps after
 * a first win, each reaching a fight from the home scene through the menu's map. Every test starts
 * through StartFirstStage, which either skips the tutorial or keeps it, and most end the fight
 * with EndFight, which presses a debug key and then plays a second so the next screen is on top of
 * the ContextManager's stack. The assertions read the profile's coins and GameLevel, the active
 * scene and the top context to check what each button left behind.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZendaRa;

/// <summary>
/// The fight's pause screen, its result screens and the way back to the menu.
/// </summary>
[Collection("Engine")]
public class FightRewardTests
{
    /// <summary>
    /// Starts the first stage from the menu's map, as a player does; skipping the tutorial saves
    /// every guide step as done.
    /// </summary>
    static void StartFirstStage(bool skipGuide)
    {
        // The guide test calls this twice, and the second call begins again from the home scene
        // with a fight of its own.
        HomeStartTests.StartHomeScene(2f);
        if (skipGuide)
        {
            // Cancels the guide view before the map path, which is why a later win in this mode
            // shows no guide step.
            FightTests.SkipGuideAndStartFirstStage();
        }
        else
        {
            // Keeps the tutorial running, so the first win of the fight brings up a guide step.
            FightTests.StartFirstStage();
        }
    }

    /// <summary>
    /// The fight's debug key Q wins the stage at once, K loses it.
    /// </summary>
    static void EndFight(KeyCode key)
    {
        // Also used for UpArrow and Space, which end nothing; the second of play after any key
        // lets the fight react before the caller asserts.
        StandIn.PressKey(key);
        StandIn.Run(1f);
    }

    [Fact]
    public void PauseStopsTheFightTogglesMusicAndSoundAndQuitsToTheMap()
    {
        StartFirstStage(true);
        StandIn.Click(Program.FindPath("UIRoot/FightSceneView/PauseButton"));
        Assert.IsType<PauseContext>(Singleton<ContextManager>.Instance.PeekOrNull());
        // A paused fight runs at a time scale of zero, which is why the minute of play below
        // reaches no result.
        Assert.Equal(0f, Time.timeScale);

        // Each click turns one switch off: music then shows its off icon and sound hides its on
        // icon.
        StandIn.Click(Program.FindPath("UIRoot/Pause/box_2/Button_music"));
        StandIn.Click(Program.FindPath("UIRoot/Pause/box_2/Button_sound"));
        Assert.False(AudioManager.Instance.MusicStatus);
        Assert.False(AudioManager.Instance.SoundStatus);
        Assert.True(Program.FindPath("UIRoot/Pause/box_2/Button_music/musicOff").activeSelf);
        Assert.False(Program.FindPath("UIRoot/Pause/box_2/Button_sound/soundOn").activeSelf);

        // The default team wins the first stage within a minute of play, but not while paused.
        StandIn.Run(60f);
        Assert.IsType<PauseContext>(Singleton<ContextManager>.Instance.PeekOrNull());
        StandIn.Click(Program.FindPath("UIRoot/Pause/box_2/Button_continue"));
        Assert.IsType<FightViewContext>(Singleton<ContextManager>.Instance.PeekOrNull());
        Assert.Equal(1f, Time.timeScale);

        StandIn.Click(Program.FindPath("UIRoot/FightSceneView/PauseButton"));
        // The suggestion button leaves the fight: a second later the home scene's map is on top,
        // time runs at 1 again and GameLevel still names the first stage, since quitting wins
        // nothing.
        StandIn.Click(Program.FindPath("UIRoot/Pause/box_2/Button_suggestion"));
        StandIn.Run(1f);
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        Assert.IsType<MapViewContext>(Singleton<ContextManager>.Instance.PeekOrNull());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("1001", GameData.Instance.profileList[0].GameLevel);
    }

    [Fact]
    public void TheTimeKeysStepTheSpeedAndSpaceHoldsTheFightUntilPressedAgain()
    {
        StartFirstStage(true);
        // UpArrow steps the speed up from 1 to 1.2.
        EndFight(KeyCode.UpArrow);
        Assert.Equal(1.2f, Time.timeScale, 3);

        // Space holds the fight: after a further minute the fight view is still on top, where a
        // running fight would have reached a result.
        EndFight(KeyCode.Space);
        StandIn.Run(60f);
        Assert.IsType<FightViewContext>(Singleton<ContextManager>.Instance.PeekOrNull());

        // A second Space releases the hold at speed 1, not the 1.2 set before, and the fight then
        // ends within the next minute.
        EndFight(KeyCode.Space);
        Assert.Equal(1f, Time.timeScale);
        StandIn.Run(60f);
        Assert.IsNotType<FightViewContext>(Singleton<ContextManager>.Instance.PeekOrNull());
    }

    [Fact]
    public void AWonStageUnlocksTheNextAndItsClosePaysTheRewardAndOpensTheMap()
    {
        StartFirstStage(true);
        // Q wins at once; GameLevel already names the next stage while the win screen shows, and
        // its gold label is the stage's CoinReward with a plus sign.
        EndFight(KeyCode.Q);
        Assert.IsType<WinViewContext>(Singleton<ContextManager>.Instance.PeekOrNull());
        Assert.Equal("1002", GameData.Instance.profileList[0].GameLevel);
        int reward = GameData.Instance.stageDataDictionary["1001"].CoinReward;
        Assert.Equal("+" + reward, Program.FindPath("UIRoot/WinView/BG/BG/BG/MainMissionPanel/gold").GetComponent<Text>().text);

        int coins = GameData.Instance.profileList[0].Coins;
        // Closing pays CoinReward once, e.g. 100 coins and a reward of 20 leave 120, then opens
        // the map with the second stage's button clickable.
        StandIn.Click(Program.FindPath("UIRoot/WinView/BG/BG/BG/Close"));
        StandIn.Run(1f);
        Assert.Equal(coins + reward, GameData.Instance.profileList[0].Coins);
        Assert.IsType<MapViewContext>(Singleton<ContextManager>.Instance.PeekOrNull());
        Assert.True(Program.FindPath("UIRoot/MapView/DungeonsList/1/ActiveButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void TheDoubleRewardAfterTheAdPaysTwiceAndOpensTheMapWhateverTheLastFailChose()
    {
        StartFirstStage(true);
        // An earlier fail's lab button left its choice behind.
        PlayerPrefs.SetString("ReturnType", FailView.LabKey);
        EndFight(KeyCode.Q);

        int coins = GameData.Instance.profileList[0].Coins;
        // The double button pays CoinReward twice, e.g. 100 coins and a reward of 20 leave 140,
        // and the map opens despite the saved lab choice.
        StandIn.Click(Program.FindPath("UIRoot/WinView/BG/BG/BG/MainMissionPanel/Button_double"));
        StandIn.Run(1f);
        Assert.Equal(coins + 2 * GameData.Instance.stageDataDictionary["1001"].CoinReward, GameData.Instance.profileList[0].Coins);
        Assert.IsType<MapViewContext>(Singleton<ContextManager>.Instance.PeekOrNull());
    }

    [Fact]
    public void TheFailViewsButtonsRefightOrOpenTheMapTheDeployViewOrTheLab()
    {
        // Buttons and the contexts they open line up by index: refight stays in FightScene, while
        // the other three return to the home scene.
        string[] buttons = { "BG/button_refight", "BG/button_confirm", "BG/BG/FabricButton", "BG/BG/LabButton" };
        System.Type[] opened = { typeof(FightViewContext), typeof(MapViewContext), typeof(DeployViewContext), typeof(MonsterLabContext) };
        for (int i = 0; i < buttons.Length; i++)
        {
            // Each round starts and loses a new fight, so every button is tried on a fresh fail
            // view.
            StartFirstStage(true);
            EndFight(KeyCode.K);
            Assert.IsType<FailViewContext>(Singleton<ContextManager>.Instance.PeekOrNull());
            int coins = GameData.Instance.profileList[0].Coins;

            StandIn.Click(Program.FindPath("UIRoot/FailView/" + buttons[i]));
            StandIn.Run(1f);
            Assert.Equal(i == 0 ? "FightScene" : "HomeScene", SceneManager.GetActiveScene().name);
            Assert.IsType(opened[i], Singleton<ContextManager>.Instance.PeekOrNull());
            // A loss leaves GameLevel and the coins as they were, whichever button follows it.
            Assert.Equal("1001", GameData.Instance.profileList[0].GameLevel);
            Assert.Equal(coins, GameData.Instance.profileList[0].Coins);
        }
        Assert.Equal("1001", MonsterCraftGameData.Instance.currentStageId);
    }

    [Fact]
    public void TheFirstWinShowsGuideStep15001AndTheReturnStep16001UntilTheGuideIsDone()
    {
        // With the guide kept, the first win shows step 15001; quitting the win view saves that
        // step's id in PlayerPrefs and brings up step 16001.
        StartFirstStage(false);
        EndFight(KeyCode.Q);
        Assert.Equal("15001", Program.FindPath("UIRoot/GuideView(Clone)").GetComponent<GuideView_>().guideData.Id);

        StandIn.Click(Program.FindPath("UIRoot/WinView/BG/BG/BG/MainMissionPanel/Button_quit"));
        StandIn.Run(1f);
        Assert.True(PlayerPrefs.HasKey("15001"));
        Assert.Equal("16001", Program.FindPath("UIRoot/GuideView(Clone)").GetComponent<GuideView_>().guideData.Id);

        // A skipped tutorial shows neither.
        StartFirstStage(true);
        EndFight(KeyCode.Q);
        // With the guide skipped, no guide view is found under UIRoot either on the win screen or
        // after quitting it.
        Assert.Null(GameObject.Find("UIRoot").transform.Find("GuideView(Clone)"));
        StandIn.Click(Program.FindPath("UIRoot/WinView/BG/BG/BG/MainMissionPanel/Button_quit"));
        StandIn.Run(1f);
        Assert.Null(GameObject.Find("UIRoot").transform.Find("GuideView(Clone)"));
    }
}
