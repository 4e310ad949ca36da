/*
 * Follows a player from the home menu to the map's first stage: the info panel shows stage 1001's
 * id and its coin reward with a plus sign, and its close button returns to the map and takes the
 * panel away. Opening it again and pressing start loads FightScene with that stage in main-mission
 * mode, the fight view on top and the wave label at one over the stage's wave count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZendaRa;

/// <summary>
/// A stage picked on the map: its info panel, and the start of its fight.
/// </summary>
[Collection("Engine")]
public class FightViewTests
{
    [Fact]
    public void TheMapsFirstStageShowsItsRewardAndStartsItsFight()
    {
        HomeStartTests.StartHomeScene(2f);
        StandIn.Click(Program.FindPath("UIRoot/HomeSceneMainMenuView/OrdinaryBtn"));
        StandIn.Click(Program.FindPath("UIRoot/MapView/DungeonsList/0/ActiveButton"));

        StageData stage = GameData.Instance.stageDataDictionary["1001"];
        Assert.Equal(stage.Id, Program.FindPath("UIRoot/DungeonInfoView/bg/stage").GetComponent<Text>().text);
        Assert.Equal("+" + stage.CoinReward, Program.FindPath("UIRoot/DungeonInfoView/bg/reward").GetComponent<Text>().text);

        StandIn.Click(Program.FindPath("UIRoot/DungeonInfoView/bg/Button_close"));
        // One frame passes before UIRoot is searched, so the closed panel is already gone.
        StandIn.Step();
        Assert.IsType<MapViewContext>(Singleton<ContextManager>.Instance.PeekOrNull());
        Assert.Null(GameObject.Find("UIRoot").transform.Find("DungeonInfoView"));

        StandIn.Click(Program.FindPath("UIRoot/MapView/DungeonsList/0/ActiveButton"));
        StandIn.Click(Program.FindPath("UIRoot/DungeonInfoView/bg/Button_start"));
        // The scene load completes within this second of play, so the active scene and fight view
        // can be read.
        StandIn.Run(1f);
        Assert.Equal("FightScene", SceneManager.GetActiveScene().name);
        Assert.Equal("1001", MonsterCraftGameData.Instance.currentStageId);
        Assert.Equal(GameMode.MainMission, MonsterCraftGameData.Instance.currentGameMode);
        Assert.IsType<FightViewContext>(Singleton<ContextManager>.Instance.PeekOrNull());
        Assert.Equal("1/" + stage.WaveCount, Program.FindPath("UIRoot/FightSceneView/MainMissionWavePanel/monsterWaveNumMainMission").GetComponent<Text>().text);
    }
}
