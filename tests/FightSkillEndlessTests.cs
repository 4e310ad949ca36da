using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// A quality-4 monster's skill from the fight HUD, and the endless run from the menu to its result.
/// </summary>
[Collection("Engine")]
public class FightSkillEndlessTests
{
    const string Hud = "UIRoot/FightSceneView/";

    /// <summary>
    /// Runs frames until the condition holds, for at most that long; returns the time it took.
    /// </summary>
    internal static float RunUntil(Func<bool> condition, float seconds)
    {
        float start = Time.realtimeSinceStartup;
        while (!condition() && Time.realtimeSinceStartup - start < seconds)
        {
            StandIn.Step();
        }
        Assert.True(condition());
        return Time.realtimeSinceStartup - start;
    }

    /// <summary>
    /// True while the world stands still for the caster alone, under the skill mask.
    /// </summary>
    static bool PausedFor(Character caster)
    {
        bool paused = Program.FindPath(Hud + "SkillMask").activeSelf;
        foreach (Character unit in MonsterLoader.Instance.PlayerTeamList.Concat(MonsterLoader.Instance.OpponentTeamList))
        {
            paused &= unit.TimeScale == (unit == caster ? 1f : 0f);
        }
        return paused;
    }

    [Fact]
    public void AQuality4MembersIconLightsInRangeItsClickPausesTheWorldAndCoolsDownAndEnemiesCastAlone()
    {
        HomeStartTests.StartHomeScene(2f);
        // A quality-4 monster (120) and a quality-0 one: only the first gets an icon.
        GameData.Instance.profileList[0].BattleMonster = new[] { "12001", "10001" };
        FightTests.SkipGuideAndStartFirstStage();

        Transform skill = Program.FindPath(Hud + "skillPanel/Skill(Clone)").transform;
        Button icon = skill.Find("Icon").GetComponent<Button>();
        Assert.Equal("120", icon.GetComponent<Image>().sprite.name);
        Assert.Equal(2, skill.parent.childCount);
        Assert.False(icon.interactable);
        RunUntil(() => icon.interactable, 10f);

        Character caster = MonsterLoader.Instance.PlayerTeamList.Find(unit => unit.CharacterData.npcData.Id == "12001");
        AttackData data = GameData.Instance.attackDataDictionary[caster.CharacterData.monsterData.Skill];
        StandIn.Click(icon.gameObject);
        // A basic attack under way finishes first.
        RunUntil(() => PausedFor(caster), 3f);
        StandIn.Step();
        Assert.Equal(data.Cd.ToString("0.0"), skill.Find("Text").GetComponent<Text>().text);
        Assert.Equal(data.Pausetime, RunUntil(() => !Program.FindPath(Hud + "SkillMask").activeSelf, 5f), 1);
        Assert.All(MonsterLoader.Instance.PlayerTeamList, unit => Assert.Equal(1f, unit.TimeScale));
        Assert.False(icon.interactable);
        Assert.True(skill.Find("Mask").gameObject.activeSelf);
        Assert.Equal(data.Cd - data.Pausetime, RunUntil(() => !skill.Find("Mask").gameObject.activeSelf, 10f), 1);

        // An enemy of quality 4 casts its skill by itself; the player's units stand still.
        HomeStartTests.StartHomeScene(2f);
        GameData.Instance.stageDataDictionary["1001"].FirstWave = new[] { "12101" };
        FightTests.SkipGuideAndStartFirstStage();
        RunUntil(() => PausedFor(MonsterLoader.Instance.OpponentTeamList[0]), 20f);
    }

    [Fact]
    public void AnEndlessRunFightsTheNextStagesWavesKeepsTheBestKillCountAndEndsOnTheResultScreen()
    {
        HomeStartTests.StartHomeScene(2f);
        int coins = GameData.Instance.profileList[0].Coins;
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            FightTests.Click("UIRoot/GuideView(Clone)/CancelGuide");
            FightTests.Click("UIRoot/HomeSceneMainMenuView/EndlessBtn");
            MonsterLoader loader = MonsterLoader.Instance;
            int kills = 0;
            foreach (string stage in new[] { "2000", "2001" })
            {
                Assert.Equal(GameData.Instance.stageDataDictionary[stage].FirstWave.Length, loader.OpponentTeamList.Count);
                kills += loader.OpponentTeamList.Count;
                FightTests.KillAll(loader.OpponentTeamList);
                StandIn.Run(5f);
            }
            Assert.Equal(GameData.Instance.stageDataDictionary["2002"].FirstWave.Length, loader.OpponentTeamList.Count);
            Assert.Equal(kills.ToString(), Program.FindPath(Hud + "EndlessKillPanel/monsterKillNumEndless").GetComponent<Text>().text);
            Assert.Equal(kills.ToString(), GameData.Instance.profileList[0].EndlessScore);
            Assert.Contains("Leaderboard score: " + kills, log.ToString());

            // The run ends when the team falls: the result screen shows the kills and the gold dropped.
            FightTests.KillAll(loader.PlayerTeamList);
            StandIn.Run(3f);
            Assert.IsType<WinViewContext>(Singleton<ContextManager>.Instance.PeekOrNull());
            Assert.Equal(kills.ToString(), Program.FindPath("UIRoot/WinView/BG/BG/BG/EndlessPanel/HighKillNum").GetComponent<Text>().text);
            int gold = DropPackManager.Instance.TotalGold;
            Assert.True(gold > 0);
            Assert.Equal("+" + gold, Program.FindPath("UIRoot/WinView/BG/BG/BG/EndlessPanel/gold").GetComponent<Text>().text);
            Assert.Equal(coins + gold, GameData.Instance.profileList[0].Coins);

            // A worse run leaves the saved best as it was and submits nothing.
            FightTests.Click("UIRoot/WinView/BG/BG/BG/EndlessPanel/Button_quit_endless");
            log.GetStringBuilder().Clear();
            FightTests.Click("UIRoot/HomeSceneMainMenuView/EndlessBtn");
            MonsterLoader.Instance.OpponentTeamList[0].SetBlood(0, true, false);
            FightTests.KillAll(MonsterLoader.Instance.PlayerTeamList);
            StandIn.Run(3f);
            Assert.Equal("1", Program.FindPath("UIRoot/WinView/BG/BG/BG/EndlessPanel/HighKillNum").GetComponent<Text>().text);
            Assert.Equal(kills.ToString(), GameData.Instance.profileList[0].EndlessScore);
            Assert.DoesNotContain("Leaderboard score", log.ToString());
        }
        finally
        {
            Console.SetOut(console);
        }
    }
}
