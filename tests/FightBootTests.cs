using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZendaRa;

/// <summary>
/// The fight's background, driven by the camera, and the two fight boots of scenes the game does not load:
/// FightSceneMgr (the HUD alone) and FightScene_Test (the fight scene that creates the framework itself).
/// </summary>
[Collection("Engine")]
public class FightBootTests
{
    [Fact]
    public void TheBackgroundFollowsTheCameraAndItsCloudsGroundAndParticlesRun()
    {
        HomeStartTests.StartHomeScene(2f);
        FightTests.StartFirstStage();

        Transform ground = Program.FindPath("BGRoot/Ground").transform;
        Assert.Equal(new[] { -8f, -4f, 0f, 4f, 8f }, ground.Cast<Transform>().Select(t => t.localPosition.x));
        // The clouds start at -10, 0 and 10 and drift left; the first one passed -10 at once and came back in
        // behind the last.
        Transform clouds = Program.FindPath("BGRoot/Clouds").transform;
        Assert.InRange(clouds.GetChild(0).localPosition.x, 19f, 20f);
        Assert.InRange(clouds.GetChild(1).localPosition.x, -1f, -0.4f);
        bool particle = false;
        for (int i = 0; i < 135; i++)
        {
            StandIn.Step();
            particle |= Program.FindPath("BGRoot/Particles").transform.childCount > 0;
        }
        Assert.True(particle);

        // The camera goes right past the first strip: the strip goes behind the second one; the far layer goes
        // half the way, the sky all the way. Back at 0, the strip comes back in front.
        Transform loopLayer = Program.FindPath("BGRoot/LoopLayer").transform;
        Camera.main.transform.position = new Vector3(12f, 0f, 0f);
        StandIn.Step();
        Assert.Equal(40f, loopLayer.GetChild(0).position.x, 3);
        Assert.Equal(20f, loopLayer.GetChild(1).position.x, 3);
        Assert.Equal(6f, Program.FindPath("BGRoot/Layers/FarLayer").transform.position.x, 3);
        Assert.Equal(12f, Program.FindPath("BGRoot/Sky").transform.position.x, 3);
        Camera.main.transform.position = new Vector3(0f, 0f, 0f);
        StandIn.Step();
        Assert.Equal(0f, loopLayer.GetChild(0).position.x, 3);
        Assert.Equal(0f, Program.FindPath("BGRoot/Layers/FarLayer").transform.position.x, 3);
    }

    [Fact]
    public void FightSceneMgrShowsTheFightHudWithoutUnits()
    {
        HomeStartTests.StartHomeScene(2f);
        // FightSceneMgr sits in no scene the game loads: a scene holding it, built as the host builds its scenes.
        StandIn.RegisterScene("FightSceneMgr", () =>
        {
            GameObject uiRoot = new GameObject("UIRoot");
            uiRoot.tag = "UIRoot";
            uiRoot.AddComponent<Canvas>();
            uiRoot.AddComponent<CanvasScaler>();
            new GameObject("FightSceneMgr").AddComponent<FightSceneMgr>();
        });
        SceneManager.LoadScene("FightSceneMgr");
        StandIn.Run(6f);

        Assert.IsType<FightViewContext>(Singleton<ContextManager>.Instance.PeekOrNull());
        Assert.Equal("1/1", Program.FindPath("UIRoot/FightSceneView/MainMissionWavePanel/monsterWaveNumMainMission").GetComponent<Text>().text);
        Assert.Null(MonsterLoader.Instance);
        Assert.DoesNotContain(StandIn.Roots, g => g.name.StartsWith("Player") || g.name.StartsWith("Enemy"));
    }

    [Fact]
    public void FightSceneTestCreatesTheFrameworkAndStartsTheFightOnSuccess()
    {
        StandIn.Reset();
        StandIn.DataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Program.RegisterScenes();
        // FightScene_Test is the fight scene the game does not load; it is built as the host builds FightScene.
        StandIn.RegisterScene("FightScene_Test", Program.BuildFightScene);
        SceneManager.LoadScene("FightScene_Test");
        StandIn.Step();
        Assert.True(ZendaRaFramework.Instance != null);
        Assert.Null(Singleton<ContextManager>.Instance.PeekOrNull());

        StandIn.Run(1f);
        Assert.IsType<FightViewContext>(Singleton<ContextManager>.Instance.PeekOrNull());
        // The stage is the one the settings asset holds.
        Assert.Equal("1001", MonsterCraftGameData.Instance.currentStageId);
        Assert.Equal(GameData.Instance.profileList[0].BattleMonster.Length, MonsterLoader.Instance.PlayerTeamList.Count);
        Assert.NotEmpty(MonsterLoader.Instance.OpponentTeamList);
    }

    [Fact]
    public void ARowMovingUpComesBackInBelowAndAnEmptyRowStopsNoOtherRow()
    {
        HomeStartTests.StartHomeScene(2f);
        FightTests.StartFirstStage();
        // Two more rows in the fight's background: one whose only prefab slot is empty, then three clouds at -10, 0
        // and 10 rising 10 a second. The top one passes the top at once and comes back in below the lowest.
        Transform column = new GameObject("Column").transform;
        var rising = new MovingObject { prefabArray = new[] { Resources.Load<GameObject>("Prefab/BackGround/Cloud") }, distance = 10f, moveVelocityFactor = 10f, moveDirection = Direction.Up, count = 3, parent = column };
        foreach (MovingObject row in new[] { new MovingObject { prefabArray = new GameObject[] { null }, count = 3, parent = column }, rising })
        {
            row.Init();
            BackGroundManager.Instance.movingObjectList.Add(row);
        }
        StandIn.Step();
        Assert.InRange(rising.TransformList[2].localPosition.y, -20f, -19.5f);
    }
}
