using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The fight: a stage chosen on the map is fought to its end, and the rules it rests on.
/// </summary>
[Collection("Engine")]
public class FightTests
{
    const string WaveLabel = "UIRoot/FightSceneView/MainMissionWavePanel/monsterWaveNumMainMission";

    internal static void Click(string path)
    {
        StandIn.Click(Program.FindPath(path));
        StandIn.Run(1f);
    }

    /// <summary>
    /// Starts a main-mission stage with that team, as the stage view's start does.
    /// </summary>
    static MonsterLoader StartFight(string stageId, params string[] team)
    {
        HomeStartTests.StartHomeScene(1f);
        GameData.Instance.profileList[0].BattleMonster = team;
        MonsterCraftGameData.Instance.currentStageId = stageId;
        MonsterCraftGameData.Instance.currentGameMode = GameMode.MainMission;
        Singleton<SMSceneManager>.Instance.LoadScreen("FightScene");
        StandIn.Step();
        return MonsterLoader.Instance;
    }

    /// <summary>
    /// Adventure, stage 1 and start, as a player does.
    /// </summary>
    internal static void StartFirstStage()
    {
        Click("UIRoot/HomeSceneMainMenuView/OrdinaryBtn");
        Click("UIRoot/MapView/DungeonsList/0/ActiveButton");
        Click("UIRoot/DungeonInfoView/bg/Button_start");
    }

    /// <summary>
    /// Skips the tutorial, then starts stage 1.
    /// </summary>
    internal static void SkipGuideAndStartFirstStage()
    {
        Click("UIRoot/GuideView(Clone)/CancelGuide");
        StartFirstStage();
    }

    internal static void KillAll(List<Character> team)
    {
        foreach (Character unit in team.ToArray())
        {
            unit.SetBlood(0, true, false);
        }
    }

    static void Hit(Character attacker, Character target)
    {
        DamageBoxInfo info = new DamageBoxInfo();
        info.CollisionPosition = target.transform.position;
        DamageBox_Warrior.CreateDamageBox(GameData.Instance.damageBoxDataDictionary["100111"], attacker, info);
    }

    static Type Top()
    {
        return Singleton<ContextManager>.Instance.PeekOrNull().GetType();
    }

    [Fact]
    public void AStageChosenOnTheMapIsFoughtToTheWinView()
    {
        HomeStartTests.StartHomeScene(2f);
        // Four monsters of quality 1 against the stage's two of quality 0.
        GameData.Instance.profileList[0].BattleMonster = new[] { "10201", "10301", "10401", "10501" };
        SkipGuideAndStartFirstStage();

        Assert.Equal(4, MonsterLoader.Instance.PlayerTeamList.Count);
        Assert.Equal(GameData.Instance.stageDataDictionary["1001"].FirstWave.Length, MonsterLoader.Instance.OpponentTeamList.Count);

        StandIn.Run(60f);
        Assert.Empty(MonsterLoader.Instance.OpponentTeamList);
        Assert.NotEmpty(MonsterLoader.Instance.PlayerTeamList);
        Assert.Equal(typeof(WinViewContext), Top());
    }

    [Fact]
    public void AHitTakesAttackLessDefenceAndACritMultipliesIt()
    {
        MonsterLoader loader = StartFight("1001", "10001");
        Character player = loader.PlayerTeamList[0];
        Character enemy = loader.OpponentTeamList[0];
        float damage = player.AttackValue - enemy.DefenceValue;

        Hit(player, enemy);
        Assert.Equal(enemy.MaxBlood - damage, enemy.Blood);

        player.CharacterData.monsterData.Crit = 1;
        Hit(player, enemy);
        Assert.Equal(enemy.MaxBlood - damage - damage * GameData.Instance.globalDataDictionary["16"].value[0], enemy.Blood);
    }

    [Fact]
    public void ADeadUnitLeavesItsTeamOnceAndGoesBackToThePool()
    {
        MonsterLoader loader = StartFight("1001", "10001");
        Character enemy = loader.OpponentTeamList[0];
        int deaths = 0;
        EventHandler counter = (sender, e) => deaths += sender == enemy ? 1 : 0;
        Singleton<XJEventManager>.Instance.AddListener("CHARACTER_DEAD", counter);
        try
        {
            enemy.SetBlood(0, true, false);
            StandIn.Run(0.5f);
            // A hit on the body changes nothing.
            Hit(loader.PlayerTeamList[0], enemy);
            StandIn.Run(1.5f);

            Assert.Equal(1, deaths);
            Assert.DoesNotContain(enemy, loader.OpponentTeamList);
            Assert.Single(loader.OpponentTeamList);
            Assert.False(enemy.gameObject.activeSelf);
        }
        finally
        {
            Singleton<XJEventManager>.Instance.RemoveListener("CHARACTER_DEAD", counter);
        }
    }

    [Fact]
    public void AClearedWaveBringsTheNextTheLastWinsAndALostTeamFails()
    {
        MonsterLoader loader = StartFight("1002", "10001");
        KillAll(loader.OpponentTeamList);
        StandIn.Run(5f);
        Assert.Equal(GameData.Instance.stageDataDictionary["1002"].SecondWave.Length, loader.OpponentTeamList.Count);
        Assert.Equal("2/2", Program.FindPath(WaveLabel).GetComponent<Text>().text);

        KillAll(loader.OpponentTeamList);
        StandIn.Run(3f);
        Assert.Equal(typeof(WinViewContext), Top());

        loader = StartFight("1001", "10001");
        KillAll(loader.PlayerTeamList);
        StandIn.Run(3f);
        Assert.Empty(loader.PlayerTeamList);
        Assert.Equal(typeof(FailViewContext), Top());
    }
}
