using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Analytics: UmengManager (on the framework) reports pause, resume and quit; Example starts the session and
/// reports a level's start and finish from its two GUI buttons.
/// </summary>
[Collection("Engine")]
public class AnalyticsTests
{
    [Fact]
    public void UmengHearsTheExampleButtonsAndThePlayersPauseResumeAndQuit()
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            HomeStartTests.StartHomeScene(2f);
            // Example sits in no scene the game loads: a scene holding it, built as the host builds its scenes.
            StandIn.RegisterScene("ExampleScene", () => new GameObject("Example").AddComponent<Example>());
            SceneManager.LoadScene("ExampleScene");
            StandIn.Step();
            StandIn.PressGuiButton("StartLevel");
            StandIn.Step();
            StandIn.PressGuiButton("FinishLevel");
            StandIn.Step();
            StandIn.Pause(true);
            StandIn.Pause(false);
            StandIn.Quit();
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Equal(new[]
        {
            "Umeng.Analytics.StartWithAppKeyAndChannelId app key App Store",
            "Umeng.Analytics.SetLogEnabled True",
            "Umeng.GA.StartLevel your level name",
            "Umeng.GA.FinishLevel your level name",
            "Umeng.Analytics.onPause",
            "Umeng.Analytics.onResume",
            "Umeng.Analytics.onKillProcess",
        }, log.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith("Umeng.")));
    }
}
