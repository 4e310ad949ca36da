/*
 * Runs the home-scene main menu. It finds its buttons under its own transform and wires each one
 * to push a view context onto the ContextManager or to start a scene. It also rebuilds the team's
 * monster models from the first profile's BattleMonster list. BaseView's lifecycle drives it:
 * InitOnce finds objects, registers listeners and places models; OnEnter and OnResume refresh
 * coins, the ads button and the sign-in and first-purchase buttons; OnPause hides the models.
 * Start routes the player back to a view after a fight and posts guide events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ZendaRa;

public class HomeSceneMainMenuView : BaseView
{
    /// <summary>
    /// Set in OnEnable and cleared only in OnDestroy, so it can still point at a menu that is
    /// disabled.
    /// </summary>
    public static HomeSceneMainMenuView Instance;
    //门口怪物模型
    public GameObject monsterModel;
    /// <summary>
    /// Its children, in order, give the world position of each team slot. DeployMonster reads child
    /// i for the i-th battle monster, so this needs at least as many children as the team has
    /// members.
    /// </summary>
    public GameObject monsterModelPositions;
    //设置按钮
    private Button setupButton;
    //排行榜按钮
    private Button rankButton;
    //每日签到
    private Button dailySignButton;

    private Button ordinaryButton;
    private Button endlessButton;
    private Button adsGoldBtn;
    //商店按钮
    private Button shopBtn;
    //精灵按钮
    private Button monsterBtn;
    //图鉴按钮
    private Button libraryBtn;
    //首冲按钮
    private Button firstBuyBtn;
    //设置编队按钮
    private Button embattleBtn;
    //箱子位置警告
    public GameObject warning;
    /// <summary>
    /// Holds the CoinDisplay that OnEnter and OnResume refresh.
    /// </summary>
    private GameObject goldPanel;

    void OnEnable()
    {
        Instance = this;
        // Paired with RemoveListener in OnDisable, so a disabled menu gets no DAILYGIFT_END calls.
        Singleton<XJEventManager>.Instance.AddListener("DAILYGIFT_END", OnDaliyGiftEnd);

        AudioManager.Instance.StopMusic();
        AudioManager.Instance.PlayMusic("Music_HomeScene");
    }

    void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener("DAILYGIFT_END", OnDaliyGiftEnd);
    }

    void OnDestroy()
    {
        if(Instance!=null)
        {
            Instance = null;
        }

        AudioManager.Instance.StopMusic();
    }

    void Start()
    {
        // Only a return from FightScene routes to a view, and the saved "ReturnType" string picks
        // which one. A missing or unlisted value falls to default and pushes nothing, which leaves
        // the main menu on top.
        if (Singleton<SMSceneManager>.Instance.LastScene == "FightScene")
        {
            switch (PlayerPrefs.GetString("ReturnType"))
            {
                case "FabricReturn":
                    Singleton<ContextManager>.Instance.Push(new DeployViewContext());
                    break;

                case "LabReturn":
                    Singleton<ContextManager>.Instance.Push(new MonsterLabContext());
                    break;

                case "Normal":
                    Singleton<ContextManager>.Instance.Push(new MapViewContext());
                    break;

                default:
                    break;
            }
            // Which guide event is posted after a fight depends on whether the "17001" key has
            // been saved; when it is present, nothing is posted.
            if (!PlayerPrefs.HasKey("17001"))
            {
                Singleton<XJEventManager>.Instance.PostNotification("GUIDE_EVENT_START", null, new GuideEvent("16001"));
            }
            else
            {

            }
        }
        else
        {
            // Any other previous scene posts the "11001" guide event instead.
            Singleton<XJEventManager>.Instance.PostNotification("GUIDE_EVENT_START", null, new GuideEvent("11001"));
        }

        if(GuideManager.GuideStarts == true)
        {
            // The static flag is cleared before the coroutine starts, so a later Start runs it
            // again only if other code sets the flag anew.
            GuideManager.GuideStarts = false;
            StartCoroutine(GuideStart());
        }
    }

    IEnumerator GuideStart()
    {
        yield return null;
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);

        // GameObject.Find searches the whole scene by name and finds only active objects, so both
        // model roots must be active when InitOnce runs. DeployMonster below needs monsterModel to
        // be found here.
        monsterModel = GameObject.Find("MonstersModels");
        monsterModelPositions = GameObject.Find("MonstersModelsPositions");

        // Paths are relative to this view. A missing child makes Find return null, and the
        // GetComponent call after it then throws.
        setupButton = transform.Find("UpperButtons/setup_button").GetComponent<Button>();
        rankButton = transform.Find("rank_Button").GetComponent<Button>();
        dailySignButton = transform.Find("UpperButtons/signin").GetComponent<Button>();
        ordinaryButton = transform.Find("OrdinaryBtn").GetComponent<Button>();
        endlessButton = transform.Find("EndlessBtn").GetComponent<Button>();
        adsGoldBtn = transform.Find("UpperButtons/freeGold").GetComponent<Button>();
        shopBtn = transform.Find("shop").GetComponent<Button>();
        monsterBtn = transform.Find("UpperButtons/monster").GetComponent<Button>();
        libraryBtn = transform.Find("library").GetComponent<Button>();
        firstBuyBtn = transform.Find("UpperButtons/firstBuy").GetComponent<Button>();
        embattleBtn = transform.Find("embattle").GetComponent<Button>();
        goldPanel = transform.Find("gold").gameObject;

        // The sign button hides only when the saved flag equals 1, while the first-purchase button
        // hides once its key exists with any value. OnResume repeats both checks.
        if(PlayerPrefs.HasKey("dailygiftend") && PlayerPrefs.GetInt("dailygiftend") == 1)
        {
            dailySignButton.gameObject.SetActive(false);
        }
        if (PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER))
        {
            firstBuyBtn.gameObject.SetActive(false);
        }

        // Register runs only here in InitOnce, so each button gets a single listener.
        // DeployMonster needs the two model roots found above.
        Register();  
        DeployMonster();
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);

        // Refresh is called with a null sender and null args, the same shape as an event handler
        // call.
        goldPanel.GetComponent<CoinDisplay>().Refresh(null,null);
        AdsReward();

        // Each Push is followed at once by a Pop, so these calls add no entries to the context
        // stack when OnEnter returns.
        ContextManager cm = Singleton<ContextManager>.Instance;
        cm.Push(new MonsterLabContext());
        cm.Pop();
        cm.Push(new DeployViewContext());
        cm.Pop();
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        // The models are found by scene name, not under this view, so they have to be hidden by
        // hand while another view covers the menu.
        monsterModel.SetActive(false);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);

        AudioManager.Instance.StopMusic();
        AudioManager.Instance.PlayMusic("Music_HomeScene");

        goldPanel.GetComponent<CoinDisplay>().Refresh(null, null);
        monsterModel.SetActive(true);
        // The team may have changed while the menu was paused, so the models are rebuilt rather
        // than just shown again.
        DeployMonster();
        AdsReward();
        if (PlayerPrefs.HasKey("dailygiftend") && PlayerPrefs.GetInt("dailygiftend") == 1)
        {
            dailySignButton.gameObject.SetActive(false);
        }
        if (PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER))
        {
            firstBuyBtn.gameObject.SetActive(false);
        }
    }

    private void Awake()
    {
    }

    //广告奖励倒计时
    private void AdsReward()
    {
        // With a stored stamp of 1000 and coldTime 600, the button shows from timestamp 1600 on
        // and stays hidden at 1599. With no "stampKey" saved, the button keeps whatever active
        // state it already had.
        int timeStamp = TimeManager.Instance.TimeStamp;
        int coldTime = (int)GameData.Instance.globalDataDictionary["19"].value[0];
        if (PlayerPrefs.HasKey("stampKey"))
        {
            if (timeStamp - PlayerPrefs.GetInt("stampKey") >= coldTime)
            {
                adsGoldBtn.transform.gameObject.SetActive(true);
            }
            else
            {
                adsGoldBtn.transform.gameObject.SetActive(false);
            }
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            QuitGame();
        }
    }

    private void QuitGame()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        // A null QuitGameView.Instance pushes the quit dialog and requests an interstitial for
        // AdsPosition.GameEnd; otherwise the top context is popped, so Escape toggles the dialog.
        if (QuitGameView.Instance == null)
        {
            Singleton<ContextManager>.Instance.Push(new QuitGameContext());
            PluginManager.Instance.RequestInterstitial(AdsPosition.GameEnd);
        }
        else
        {
            Singleton<ContextManager>.Instance.Pop();
        }
    }

    private void Register()
    {
        setupButton.onClick.AddListener(Setup);
        dailySignButton.onClick.AddListener(DailySign);
        shopBtn.onClick.AddListener(BuyCoin);
        adsGoldBtn.onClick.AddListener(AdsGold);
        libraryBtn.onClick.AddListener(EnterLibrary);
        monsterBtn.onClick.AddListener(MonsterBag);
        ordinaryButton.onClick.AddListener(EnterOrdinary);
        endlessButton.onClick.AddListener(EnterEndless);
        firstBuyBtn.onClick.AddListener(FirstBuy);
        embattleBtn.onClick.AddListener(Embattle);
        rankButton.onClick.AddListener(ShowRankEvent);
    }
    //进入图鉴
    private void EnterLibrary()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new MonsterLabContext());
    }
    //进入精灵配袋
    private void MonsterBag()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new MonsterCompactContext());
    }
    //进入普通关卡
    void EnterOrdinary()
    {
        // An empty team shows the warning instead of opening the map. DeployMonster has already
        // turned a single empty-string entry into an empty array, so that case also counts as
        // empty.
        if (GameData.Instance.profileList[0].BattleMonster.Length <= 0)
        {
            StopCoroutine(Warning());
            warning.SetActive(true);
            StartCoroutine(Warning());
        }
        else
        {
            AudioManager.Instance.PlayTone("UI_Click");
            Singleton<ContextManager>.Instance.Push(new MapViewContext());
        }
    }
    //进入无尽模式
    void EnterEndless()
    {
        if (GameData.Instance.profileList[0].BattleMonster.Length <= 0)
        {
            StopCoroutine(Warning());
            warning.SetActive(true);
            StartCoroutine(Warning());
        } else
        {
            AudioManager.Instance.PlayTone("UI_Click");
            // Stage id and game mode are written to the shared game data before LoadScreen starts
            // the fight scene.
            MonsterCraftGameData.Instance.currentStageId = "2000";
            MonsterCraftGameData.Instance.currentGameMode = GameMode.Endless;
            Singleton<SMSceneManager>.Instance.LoadScreen("FightScene");
        }
    }
    //进入第一次购买
    private void FirstBuy()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new FirstPurchaseContext());
    }
    //进入编队
    private void Embattle()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new DeployViewContext());
    }
	//进入购买界面
	private void BuyCoin()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
    }

    //广告奖励
    void AdsGold()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new AdsRewardViewContext());
    }

    //进入设置
    private void Setup()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new SettingContext());
    }
    //进入每日签到
    private void DailySign()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new SignContext());
    }

    //布置主界面怪物
    private void DeployMonster()
    {
        // A list that holds one empty string is replaced with an empty array, so the loop below
        // and the Length checks in EnterOrdinary and EnterEndless see no members.
        if (GameData.Instance.profileList[0].BattleMonster.Length == 1 && GameData.Instance.profileList[0].BattleMonster[0] == string.Empty)
        {
            GameData.Instance.profileList[0].BattleMonster = new string[0];
        }
        if (GameData.Instance.profileList[0].AlreadyOwnedMonster.Length == 1 && GameData.Instance.profileList[0].AlreadyOwnedMonster[0] == string.Empty)
        {
            GameData.Instance.profileList[0].AlreadyOwnedMonster = new string[0];
        }
        // Element 0 of GetComponentsInChildren is the root, so the loop starts at 1 and removes
        // only the old models. DestroyImmediate makes sure they are gone before the new ones are
        // made; a model's own children go with it and are skipped.
        Transform[] monsterModels = monsterModel.GetComponentsInChildren<Transform>();
        for (int i = 1; i < monsterModels.Length; i++)
        {
            if (monsterModels[i] != null && monsterModels[i].gameObject != monsterModel)
            {
                GameObject.DestroyImmediate(monsterModels[i].gameObject);
            }
        }

        // Activated before spawning, since OnPause may have hidden the root.
        monsterModel.SetActive(true);
        for (int i = 0; i < GameData.Instance.profileList[0].BattleMonster.Length; i++)
        {
            // The id's first three characters, parsed and reduced by 100, give one index into both
            // the model list and monsterDataList; an id starting "105" gives index 5. An id
            // shorter than three characters makes Remove throw.
            int index = int.Parse(GameData.Instance.profileList[0].BattleMonster[i].Remove(3)) - 100;
            GameObject model = Instantiate<GameObject>(ZendaRaData.Instance.monsterModelConfig.monsterModelCollectionList[0].modelList[index], monsterModel.transform);
            // Size is the monster's own Scale times 1.2, and the next line negates x to mirror the
            // model horizontally.
            model.transform.localScale = GameData.Instance.monsterDataList[index].Scale * Vector3.one * 1.2f;
            model.transform.localScale = new Vector3(model.transform.localScale.x * -1, model.transform.localScale.y, model.transform.localScale.z);
            model.transform.position = monsterModelPositions.transform.GetChild(i).position;
            // The slot sets draw order: slots 0 to 3 get 11, even slots 4 to 10 get 12 and odd
            // slots 5 to 11 get 10. Slots past 11 keep the prefab's own order.
            switch (i)
            {
                case 4:
                case 6:
                case 8:
                case 10:
                    model.GetComponent<MeshRenderer>().sortingOrder = 12;
                    break;
                case 0:
                case 1:
                case 2:
                case 3:
                    model.GetComponent<MeshRenderer>().sortingOrder = 11;
                    break;
                case 5:
                case 7:
                case 9:
                case 11:
                    model.GetComponent<MeshRenderer>().sortingOrder = 10;
                    break;
                default:
                    break;
            }
        }
    }

    //显示排行榜
    private void ShowRankEvent()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        PluginManager.Instance.ShowLeaderBoard();
    }

    /// <summary>
    /// Registered in OnEnable; it hides the sign button at once instead of waiting for the next
    /// OnResume check.
    /// </summary>
    public void OnDaliyGiftEnd(object sender, EventArgs args)
    {
        dailySignButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits a frame before the first check so that the click which showed the warning does not
    /// close it in the same frame. The next left mouse press hides the warning and ends the
    /// coroutine.
    /// </summary>
    IEnumerator Warning()
    {
        while (true)
        {
            yield return null;
            if (Input.GetMouseButtonDown(0))
            {
                warning.SetActive(false);
                yield break;
            }
        }
    }
}
