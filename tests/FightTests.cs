/*
 * Tests a main-mission fight from two starts: the player's click path through the menu, map and
 * stage info, and StartFight, which sets the team, stage and game mode directly and loads
 * FightScene through SMSceneManager. Helpers kill units by setting their blood to zero, strike
 * through a damage box from entry 100111 placed on the target, and read the type on top of the
 * ContextManager's stack, so the tests can check damage, death, waves, projectiles, colliders and
 * the win or fail screen. The other fight test classes reuse Click, StartFirstStage,
 * SkipGuideAndStartFirstStage and KillAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    /// <summary>
    /// The label reads current wave over wave count, e.g. 2/2 once a two-wave stage's second wave
    /// is in.
    /// </summary>
    const string WaveLabel = "UIRoot/FightSceneView/MainMissionWavePanel/monsterWaveNumMainMission";

    /// <summary>
    /// A click followed by one second of play, enough for the screen it opens to appear before the
    /// next click or check.
    /// </summary>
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
        // The team, stage and mode are set without the map, so any team and stage id can be
        // fought.
        HomeStartTests.StartHomeScene(1f);
        GameData.Instance.profileList[0].BattleMonster = team;
        MonsterCraftGameData.Instance.currentStageId = stageId;
        MonsterCraftGameData.Instance.currentGameMode = GameMode.MainMission;
        Singleton<SMSceneManager>.Instance.LoadScreen("FightScene");
        // One frame after the load, the loader is returned and callers read its team lists at
        // once.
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

    /// <summary>
    /// The list is copied first because a dead unit leaves its team list, which would otherwise
    /// change while it is walked.
    /// </summary>
    internal static void KillAll(List<Character> team)
    {
        foreach (Character unit in team.ToArray())
        {
            unit.SetBlood(0, true, false);
        }
    }

    static void Hit(Character attacker, Character target)
    {
        // The box is placed where the target stands, so it strikes that target with the attacker's
        // values.
        DamageBoxInfo info = new DamageBoxInfo();
        info.CollisionPosition = target.transform.position;
        DamageBox_Warrior.CreateDamageBox(GameData.Instance.damageBoxDataDictionary["100111"], attacker, info);
    }

    static Type Top()
    {
        // Calling GetType on a null top throws, so this is used only once a fight or result
        // context is on top.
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

        // A minute is enough for this team: no enemies left, some players alive and the win view
        // on top.
        StandIn.Run(60f);
        Assert.Empty(MonsterLoader.Instance.OpponentTeamList);
        Assert.NotEmpty(MonsterLoader.Instance.PlayerTeamList);
        Assert.Equal(typeof(WinViewContext), Top());
    }

    [Fact]
    public void AHitTakesAttackLessDefenceACritMultipliesItAndADefenceAboveTheAttackTakesNothing()
    {
        MonsterLoader loader = StartFight("1001", "10001");
        Character player = loader.PlayerTeamList[0];
        Character enemy = loader.OpponentTeamList[0];
        // The expected hit is attack less defence, e.g. attack 30 against defence 10 takes 20
        // blood.
        float damage = player.AttackValue - enemy.DefenceValue;

        Hit(player, enemy);
        Assert.Equal(enemy.MaxBlood - damage, enemy.Blood);

        // With Crit at 1 the next hit crits, taking the base damage plus the base damage times the
        // first value of global entry 16.
        player.CharacterData.monsterData.Crit = 1;
        Hit(player, enemy);
        Assert.Equal(enemy.MaxBlood - damage - damage * GameData.Instance.globalDataDictionary["16"].value[0], enemy.Blood);

        // A defence above the attack takes nothing; the hit heals no one.
        float blood = enemy.Blood;
        enemy.DefenceValue = player.AttackValue + 10;
        Hit(player, enemy);
        Assert.Equal(blood, enemy.Blood);
    }

    [Fact]
    public void AUnitReusedWhilePausingBeforeItsTargetFightsOn()
    {
        MonsterLoader loader = StartFight("1001", "10001");
        Monster player = (Monster)loader.PlayerTeamList[0];
        // Closing in, it stops for a short pause and swings; then the pool's next spawn reuses it.
        FightSkillEndlessTests.RunUntil(() => player.CurrentMovement is Attacks, 20f);
        // Init on a unit mid-attack resets it as a new spawn, dropping its Attacks movement; it
        // must find its target and attack again within three seconds.
        player.Init(TeamType.Player, player.CharacterData, CharacterState.GROUND);
        Assert.False(player.CurrentMovement is Attacks);
        FightSkillEndlessTests.RunUntil(() => player.CurrentMovement is Attacks, 3f);
    }

    [Fact]
    public void ALeftFacingParabolaRisesAndEachTargetOfAPassingShotGetsItsOwnDelayedBoxes()
    {
        MonsterLoader loader = StartFight("1001", "10001");
        StandIn.Run(0.5f);
        Character player = loader.PlayerTeamList[0];
        // The first wave holds at least two enemies here, as the second one is placed and checked
        // below.
        Character[] enemies = loader.OpponentTeamList.ToArray();
        Projectile_Evo shot = null;
        EventHandler<AttackEventArgs> launched = (sender, e) => shot = e.projectile;
        ProjectileInfo info = new ProjectileInfo();

        ProjectileData parabola = GameData.Instance.projectileDataDictionary["10011"];
        parabola.pathType = PathType.Parabola_NoTarget;
        info.direction = GameDataUtil.DegreeToDirection(45);
        // Fired by an enemy at 45 degrees, the parabola comes out with x below zero and y above
        // zero.
        Projectile_Evo.CreateProjectile(parabola, enemies[0], info, launched);
        Assert.True(shot.Rigidbody2D.velocity.x < 0 && shot.Rigidbody2D.velocity.y > 0);

        // The first box waits 0.5 s and harms, the second harms nothing; the shot passes both
        // enemies within that wait.
        GameData.Instance.damageBoxDataDictionary["100111"].delayTime = 0.5f;
        GameData.Instance.damageBoxDataDictionary["101111"].damageRate = 0;
        ProjectileData pass = GameData.Instance.projectileDataDictionary["10111"];
        pass.pathType = PathType.StraightLine_NoTarget;
        pass.passThroughType = PassThroughType.DamagePass;
        pass.passnumber = 2;
        pass.distance = 20;
        pass.damageBoxs = "100111|101111";
        // Every unit stands still, so only the shot moves and both enemies stay in its path.
        foreach (Character unit in loader.PlayerTeamList.Concat(enemies))
        {
            unit.TimeScale = 0;
        }
        Vector3 start = player.transform.position;
        // Enemies 2 and 4 to the right and the shot starting 1 to the right, so a 20-long pass of
        // two targets crosses both before the 0.5 s box lands on each.
        enemies[0].transform.position = start + new Vector3(2, 0, 0);
        enemies[1].transform.position = start + new Vector3(4, 0, 0);
        info.basePosition = start + new Vector3(1, 0.5f, 0);
        info.direction = Vector2.right;
        Projectile_Evo.CreateProjectile(pass, player, info, null);
        StandIn.Run(1.5f);
        Assert.All(enemies, enemy => Assert.True(enemy.Blood < enemy.MaxBlood));
    }

    [Fact]
    public void AUnitsCollidersMayShareATagAndItsInputHandlersSeeTheNewButtonState()
    {
        Character unit = StartFight("1001", "10001").PlayerTeamList[0];
        // Untagged keys the body collider; a second untagged collider added under the unit must
        // not replace it when Init runs again.
        Collider2D body = unit.ColliderController.ColliderBoxDictionary["Untagged"];
        new GameObject("Shield", typeof(BoxCollider2D)).transform.SetParent(unit.transform);
        unit.ColliderController.Init(unit);
        Assert.Same(body, unit.ColliderController.ColliderBoxDictionary["Untagged"]);

        ButtonState seen = ButtonState.NONE;
        // The handler reads JumpButton inside the event, so the event must fire after the new
        // state is stored.
        unit.Input.OnJumpButton += (sender, e) => seen = unit.Input.JumpButton;
        unit.Input.JumpButton = ButtonState.DOWN;
        Assert.Equal(ButtonState.DOWN, seen);
    }

    [Fact]
    public void ADeadUnitLeavesItsTeamOnceAndGoesBackToThePool()
    {
        MonsterLoader loader = StartFight("1001", "10001");
        Character enemy = loader.OpponentTeamList[0];
        int deaths = 0;
        // Counts only this enemy's CHARACTER_DEAD events.
        EventHandler counter = (sender, e) => deaths += sender == enemy ? 1 : 0;
        Singleton<XJEventManager>.Instance.AddListener("CHARACTER_DEAD", counter);
        try
        {
            enemy.SetBlood(0, true, false);
            StandIn.Run(0.5f);
            // A hit on the body changes nothing.
            Hit(loader.PlayerTeamList[0], enemy);
            StandIn.Run(1.5f);

            // One death though the body was hit after dying; the enemy left its list, one of the
            // wave's two remains, and its object is inactive for reuse.
            Assert.Equal(1, deaths);
            Assert.DoesNotContain(enemy, loader.OpponentTeamList);
            Assert.Single(loader.OpponentTeamList);
            Assert.False(enemy.gameObject.activeSelf);
        }
        finally
        {
            // Removed in finally, so the counter doesn't stay registered for later tests.
            Singleton<XJEventManager>.Instance.RemoveListener("CHARACTER_DEAD", counter);
        }
    }

    [Fact]
    public void AClearedWaveBringsTheNextTheLastWinsAndALostTeamFails()
    {
        // Stage 1002 has two waves: clearing the first brings the second within five seconds, and
        // clearing that one wins.
        MonsterLoader loader = StartFight("1002", "10001");
        KillAll(loader.OpponentTeamList);
        StandIn.Run(5f);
        Assert.Equal(GameData.Instance.stageDataDictionary["1002"].SecondWave.Length, loader.OpponentTeamList.Count);
        Assert.Equal("2/2", Program.FindPath(WaveLabel).GetComponent<Text>().text);

        KillAll(loader.OpponentTeamList);
        StandIn.Run(3f);
        Assert.Equal(typeof(WinViewContext), Top());

        // A new fight on stage 1001: killing the whole player team empties its list and puts the
        // fail view on top.
        loader = StartFight("1001", "10001");
        KillAll(loader.PlayerTeamList);
        StandIn.Run(3f);
        Assert.Empty(loader.PlayerTeamList);
        Assert.Equal(typeof(FailViewContext), Top());
    }
}
