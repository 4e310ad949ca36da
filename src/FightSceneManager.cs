/*
 * Boots the fight scene. PointConfig is an inspector-editable record of spawn X positions, base
 * positions, movement bounds and a spawn Y offset. FightSceneManager's Awake publishes the static
 * Instance, clears the resource pool and initializes UIManager. Start either waits for the
 * framework's load callback when the active scene is "FightScene_Test", or pushes the fight view
 * and runs Init straight away. Init starts a five-second real-time countdown to "FightStart",
 * loads the current stage's monsters and posts "RESOURCES_LOAD_OVER". OnDestroy stops music,
 * requests an interstitial ad and clears Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using ZendaRa;

/// <summary>
/// Serializable so Unity can show and save the array of these on FightSceneManager in the
/// inspector.
/// </summary>
[System.Serializable]
public class PointConfig {

    /// <summary>
    /// 配置文件备注，根据关卡自动生获得名称，用于确认配置文件是否在地图上正确生效
    /// </summary>
    [Header ("配置备注")]
    public string ConfigName;

    /// <summary>
    /// 友军的出生位置
    /// </summary>
    [Header("友军出生点X")]
    public float PlayerBornPointX;

    /// <summary>
    /// 敌军的出生位置
    /// </summary>
    [Header("敌军出生点X")]
    public float EnemyBornPointX;

    /// <summary>
    /// 友军老家位置
    /// </summary>
    [Header("友军老家位置")]
    public Vector3 PlayerBasePosition;

    /// <summary>
    /// 敌军老家位置
    /// </summary>
    [Header("敌军老家位置")]
    public Vector3 EnemyBasePosition;

    /// <summary>
    /// 移动范围X最小值
    /// </summary>
    [Header ("移动范围 X最小值")]
    public float MoveRange_X_Min;

    /// <summary>
    /// 移动范围 X最大值
    /// </summary>
    [Header ("移动范围 X最大值")]
    public float MoveRange_X_Max;

    /// <summary>
    /// 击飞范围 Y最大值
    /// </summary>
    [Header ("击飞范围 Y最大值")]
    public float FlyRange_Y_Max;

    /// <summary>
    /// 角色出生Y值起始偏移量
    /// </summary>
    [Header ("角色出生Y值起始偏移量")]
    public float CharacterBornOffsetY;
}

public class FightSceneManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake and reset to null in OnDestroy, so it is null before Awake runs and after the
    /// scene object is destroyed.
    /// </summary>
    public static FightSceneManager Instance;

    /// <summary>
    /// Reset to false at the end of Init.
    /// </summary>
    public bool GameEnd { get; set; }

    /// <summary>
    /// 关卡点配置文件列表，这些文件需要在NPCData表里提前配置好
    /// </summary>
    public PointConfig[] PointConfig;

    public GameObject PlayerBase;
    public GameObject EnemyBase;

    Profile profile;
    int killCount;


    GameObject currentBG;

    CameraMove cameraMove;

    private void Awake () {
        Instance = this;
        ResourceManager.Instance.ClearPool ();
        Singleton<UIManager>.Instance.Init ();
    }

    void Start () {
        // In the test scene the framework prefab has to load first, so the view push and Init are
        // deferred to LoadEventSuccess.
        if (SceneManager.GetActiveScene ().name.Equals ("FightScene_Test")) {
            ZendaRaFramework.Create ("Prefab/Framework").loadEvent = LoadEventSuccess;
        } else {
            Singleton<ContextManager>.Instance.Push (new FightViewContext ());
            Init ();
        }
    }

    void LoadEventSuccess (LoadEventType obj) {
        switch (obj) {
            case LoadEventType.SUCCESS:
                Singleton<ContextManager>.Instance.Push (new FightViewContext ());
                Init ();
                break;
            // On a network timeout a new framework is created with the same callback, so loading
            // retries until another event type arrives; all other event types are ignored.
            case LoadEventType.NETWORK_TIMEOUT:
                ZendaRaFramework.Create ("Prefab/Framework").loadEvent = LoadEventSuccess;
                break;
            default:
                break;
        }
    }

    private void OnEnable () {

    }

    private void OnDisable () {

    }

    /// <summary>
    /// Stops at the first player-team member whose npc Id matches. That member is allowed to use
    /// its skill, its time scale is restored to 1, and the world pauses for that skill's Pausetime
    /// with the member passed in. If nothing matches, nothing happens.
    /// </summary>
    private void CurrentReleaseCharacter (string NPCID) {
        for (int i = 0; i < MonsterLoader.Instance.PlayerTeamList.Count; i++) {
            if (NPCID == MonsterLoader.Instance.PlayerTeamList[i].CharacterData.npcData.Id) {
                MonsterLoader.Instance.PlayerTeamList[i].ai.IsUseSkill = true;
                MonsterLoader.Instance.PlayerTeamList[i].TimeScale = 1f;
                string skillID = MonsterLoader.Instance.PlayerTeamList[i].CharacterData.monsterData.Skill;

                // The skill id must be a key in attackDataDictionary, or the lookup throws before
                // the return.
                TimeController.Instance.PauseWorld(GameData.Instance.attackDataDictionary[skillID].Pausetime, MonsterLoader.Instance.PlayerTeamList[i]);

                return;
            }
        }
    }


    private void OnDestroy () {
        // A failure to stop music is only logged, so the ad request and the Instance reset below
        // still run.
        try
        {
            ZendaRa.AudioManager.Instance.StopMusic();
        }
        catch (System.Exception ex)
        {
            ZendaRa.Debugx.Log(ex.Message);
        }
        ZendaRa.PluginManager.Instance.RequestInterstitial(AdsPosition.GameMiddle);
        Instance = null;
    }

    void Init () {
        // The coroutine runs on its own five-second clock, so the rest of Init always finishes
        // before "FightStart" is posted.
        StartCoroutine (FightStart ());
        // The profile is always read from key "0".
        profile = GameData.Instance.profileDictionary["0"];

        Transform BGRoot = GameObject.FindWithTag ("BGRoot").transform;

        MonsterLoader loader = GetComponent<MonsterLoader> ();
        loader.Init (MonsterCraftGameData.Instance.currentStageId);
        // Posted only after loader.Init has returned for the current stage.
        Singleton<XJEventManager>.Instance.PostNotification ("RESOURCES_LOAD_OVER", this, System.EventArgs.Empty);
        cameraMove = Camera.main.GetComponent<CameraMove> ();
        GameEnd = false;
    }

    IEnumerator FightStart () {
        // Realtime waiting ignores Time.timeScale, so a paused or slowed world does not delay the
        // start signal.
        yield return new WaitForSecondsRealtime (5f);
        Singleton<XJEventManager>.Instance.PostNotification ("FightStart", this, null);
    }
}
