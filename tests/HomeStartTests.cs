using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZendaRa;

/// <summary>
/// Start the game as the host does: the home scene boots the framework and opens the main menu.
/// </summary>
[Collection("Engine")]
public class HomeStartTests
{
    /// <summary>
    /// Starts the home scene on a new save, as the host does, and runs it for that long.
    /// </summary>
    internal static void StartHomeScene(float seconds)
    {
        StandIn.Reset();
        // A new run of the program has no last scene; this test process keeps the one of the test before.
        typeof(SMSceneManager).GetField("lastScene", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        StandIn.DataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Program.RegisterScenes();
        SceneManager.LoadScene("HomeScene");
        StandIn.Run(seconds);
    }

    /// <summary>
    /// Quits and starts the game again on the same save, as a player would.
    /// </summary>
    internal static void Restart()
    {
        string save = StandIn.DataPath;
        StandIn.Reset();
        StandIn.DataPath = save;
        Program.RegisterScenes();
        SceneManager.LoadScene("HomeScene");
        StandIn.Run(1f);
    }

    [Fact]
    public void HomeSceneOpensTheMainMenuWithTheProfilesCoins()
    {
        StartHomeScene(2f);

        Assert.IsType<HomeSceneMainMenuContext>(Singleton<ContextManager>.Instance.PeekOrNull());
        Text coins = Program.FindPath("UIRoot/HomeSceneMainMenuView/gold/coinText").GetComponent<Text>();
        Assert.Equal(GameData.Instance.profileList[0].Coins.ToString(), coins.text);
        // One model per team member stands on the home screen.
        Assert.Equal(GameData.Instance.profileList[0].BattleMonster.Length, GameObject.Find("MonstersModels").transform.childCount);
    }

    [Fact]
    public void TheNotificationSwitchStartsOnAndKeepsItsSettingOverARestart()
    {
        StartHomeScene(1f);
        Assert.True(ZendaRaFramework.Instance.NotificationSwitch);

        ZendaRaFramework.Instance.NotificationSwitch = false;
        Restart();
        Assert.False(ZendaRaFramework.Instance.NotificationSwitch);
    }
}
