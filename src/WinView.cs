/*
 * Shows the fight result screen. Init hides whichever panel does not match the game mode and fills
 * in its gold text, plus the kill score in endless mode. Register attaches all three quit buttons
 * to one handler and the double button to an ad-backed double reward. OnEnter plays the win tone,
 * swaps TimeManager's pause for TimeController's world pause, and in main mission advances the
 * saved level when the highest reached stage is cleared. Leaving loads the home scene and stores a
 * ReturnType string.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class WinView : BaseView
{
    private GameObject endlessPanel;
    private GameObject mainMissionPanel;
    private Button quitBtn;
    private Button quitBtn_Endless;
    private Button closeButton;
    private ButtonWatchAds doubleBtn;

    private string currChapterId;
    private string currStageId;

    private System.Collections.Generic.List<ChapterData> chapterDataList;
    private System.Collections.Generic.Dictionary<string,ChapterData> chapterDataDictionary;

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        Init();
        Register();
    }

    private void Start()
    {
        // The guide is posted only while the PlayerPrefs key "17001" is absent.
        if (!PlayerPrefs.HasKey("17001"))
        {
            GuideEvent guideEvent = new GuideEvent("15001");
            Singleton<XJEventManager>.Instance.PostNotification("GUIDE_EVENT_START", null, guideEvent);
        }
    }

    private void OnEnable() {}

    private void OnDisable() {}

	public override void OnEnter(BaseContext context)
	{
        base.OnEnter(context);
        AudioManager.Instance.PlayTone ("UI_GameWin");
        // Any TimeManager pause is undone here, because PauseView resumes it before pushing this
        // view, and the fight is then frozen through TimeController.
        TimeManager.Instance.UnPause (true);
        TimeController.Instance.PauseWorld();
        if (MonsterCraftGameData.Instance.currentGameMode == GameMode.MainMission)
        {
            string gameLevel = GameData.Instance.profileList[0].GameLevel;
            // GameLevel must parse as an integer. For example, with GameLevel "5" and a current
            // stage of 5, a NextLevel of "6" becomes the new GameLevel, while "-1" leaves it
            // unchanged. Replaying stage 3 changes nothing.
            int gameLevelMax = int.Parse(gameLevel);
            int currentLevel = PlayerPrefs.GetInt("CurrentFightStageID");
            if (gameLevelMax == currentLevel)
            {
                //如果是最后一关
                if (GameData.Instance.stageDataDictionary[gameLevel].NextLevel == "-1")
                {
                    Debug.Log("打到最后一关");
                }
                else
                {
                    Debugx.Log("最后一关");
                    GameData.Instance.profileList[0].GameLevel = GameData.Instance.stageDataDictionary[gameLevel].NextLevel;
                }
            }
            else
            {
                Debugx.Log("不是最后一关");
            }
        }
	}
	public override void OnExit(BaseContext context)
	{
        base.OnExit(context);
        GameObject.Destroy(gameObject);
	}
	public override void OnPause(BaseContext context)
	{
		base.OnPause(context);
	}
	public override void OnResume(BaseContext context)
	{
		base.OnResume(context);
	}

    private void Init()
    {
        endlessPanel = transform.Find("BG/BG/BG/EndlessPanel").gameObject;
        mainMissionPanel = transform.Find("BG/BG/BG/MainMissionPanel").gameObject;
        quitBtn = mainMissionPanel.transform.Find("Button_quit").GetComponent<Button>();
        quitBtn_Endless = endlessPanel.transform.Find("Button_quit_endless").GetComponent<Button>();
        closeButton = transform.Find("BG/BG/BG/Close").GetComponent<Button>();
        doubleBtn = mainMissionPanel.transform.Find("Button_double").GetComponent<ButtonWatchAds>();

        // The reward lookups below use this stage id, not the PlayerPrefs stage id read in
        // OnEnter.
        currStageId = MonsterCraftGameData.Instance.currentStageId;
        chapterDataDictionary = GameData.Instance.chapterDataDictionary;

        if (MonsterCraftGameData.Instance.currentGameMode == GameMode.MainMission)
        {
            // Main mission shows the stage's fixed CoinReward, while endless mode shows the gold
            // gathered from drop packs and the enemy score.
            mainMissionPanel.transform.findComponentInChildren<Text>("gold").text = "+" + GameData.Instance.stageDataDictionary[currStageId].CoinReward;
            endlessPanel.SetActive(false);
        }
        else
        {
            endlessPanel.transform.findComponentInChildren<Text>("gold").text = "+" + DropPackManager.Instance.TotalGold;
            endlessPanel.transform.findComponentInChildren<Text>("HighKillNum").text = FightSceneView.Instance.currentEndlessEnemyScore + string.Empty;
            mainMissionPanel.SetActive(false);
        }
    }
    private void Register()
    {
        quitBtn.onClick.AddListener(OnClickQuit);
        quitBtn_Endless.onClick.AddListener(OnClickQuit);
        closeButton.onClick.AddListener(OnClickQuit);
        // The ad button receives key "18" and calls GetDoubleReward when it succeeds.
        doubleBtn.Init("18", GetDoubleReward);
    }


    private void OnClickQuit()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        // Only main mission pays out on quit. With a CoinReward of 100 the player gets +100, while
        // endless mode adds nothing here and stores "Default".
        if(MonsterCraftGameData.Instance.currentGameMode == GameMode.MainMission)
        {
            PlayerPrefs.SetString("ReturnType", "Normal");
            GameData.Instance.profileList[0].Coins += GameData.Instance.stageDataDictionary[currStageId].CoinReward;
        }
        else
        {
            PlayerPrefs.SetString("ReturnType", "Default");
        }
        Singleton<SMSceneManager>.Instance.LoadScreen("HomeScene");
    }
    private void GetDoubleReward()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        PlayerPrefs.SetString("ReturnType", "Normal");
        // A CoinReward of 100 pays +200. The home scene loads directly, so the single quit reward
        // is not added on top.
        GameData.Instance.profileList[0].Coins += GameData.Instance.stageDataDictionary[currStageId].CoinReward * 2;
        Singleton<SMSceneManager>.Instance.LoadScreen("HomeScene");
    }
}
