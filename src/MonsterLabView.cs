/*
 * Drives the monster compound lab screen. The player drops two owned monsters into the left and
 * right slots. ShowPossibleMonster checks that both slots are filled, that the two qualities match
 * and that the quality is at most 3, then CreatePossibleMonster lists every monster one quality
 * higher, its coin cost and whether the compose button is enabled. ComposeMonster rolls a random
 * number against each candidate's Chance, adds the winner to the owned list and charges coins,
 * then ComposeSuccess and the monsterResult coroutine fly a copy of the winning icon to the screen
 * centre. Owned monsters are paged twelve at a time over five pages through DragBagItemPool, and
 * the BaseContext lifecycle overrides refresh, hide or tear down the view and its 3D model.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;


public class MonsterLabView : BaseView
{
    public Text pageText;

    /// <summary>
    /// Set in Awake, so it points at the most recently awakened view.
    /// </summary>
    public static MonsterLabView Instance;
    public Button quit_Button;

    /// <summary>
    /// Holds the single 3D model spawned by UpdateMonsterInfo; it is replaced when another monster
    /// is picked, hidden on pause, shown on resume and destroyed on exit.
    /// </summary>
    public GameObject monsterModel;

    /// <summary>
    /// 可能合成的怪兽的icon父级
    /// </summary>
    public GameObject PossibilityMonsters;

    /// <summary>
    /// 当前选中怪兽详情
    /// </summary>
    public GameObject MonsterSkillPanel;

    /// <summary>
    /// Prefab cloned once per successful compose at the winning icon's position, then destroyed
    /// after 0.5 seconds.
    /// </summary>
    public GameObject lightEffect;

    //左侧的合成图标           
    public BagItem leftCompose;
    //右侧的合成图标
    public BagItem rightCompose;
    //上一页
    public Button lastPage;
    //下一页
    public Button nextPage;
    //当前页码
    public int currentPage;
    //合成按钮
    public Button composeButton;
    //合成框的说明文字
    public Transform composeDescription;
    //怪兽图鉴
    public Button illustrationButton;

    /// <summary>
    /// monsterResult moves the result icon to flyPoint first, then to centerPoint.
    /// </summary>
    public Transform flyPoint;
    public Transform centerPoint;

    /// <summary>
    /// 合成需要的钱数
    /// </summary>
    private int moneyCost;

    /// <summary>
    /// 可以合成的怪兽id
    /// </summary>
    List<string> monsterIds = new List<string>();

    /// <summary>
    /// 显示当前可能合成的怪兽
    /// </summary>
    public void ShowPossibleMonster()
    {

        // Disabled up front so that every early exit leaves it off; only CreatePossibleMonster can
        // turn it back on, and only when the player has enough coins.
        composeButton.interactable = false;
        // An ID of zero or below means an empty slot; ChangePages and ComposeMonster use -1 for
        // that.
        if (leftCompose.ID <= 0 || rightCompose.ID <= 0)
        {

            transform.Find("ComposePanel/ResultPanel").gameObject.SetActive(false);
            transform.Find("ComposePanel/BG_Bottle/Effects").gameObject.SetActive(false);
            composeDescription.Find("MoneyIcon").gameObject.SetActive(false);
            composeDescription.Find("Description").ChangeText(string.Empty);
            return;
        }
        // Monster data is keyed by the ID as a string, so each slot's int ID is converted before
        // lookup.
        int leftquality = GameData.Instance.monsterDataDictionary[leftCompose.ID.ToString()].quality;
        int rightquality = GameData.Instance.monsterDataDictionary[rightCompose.ID.ToString()].quality;

        // Monsters of different quality can't be combined, and localization text 115 is shown
        // instead of a result list.
        if (rightquality != leftquality)
        {
            transform.Find("ComposePanel/ResultPanel").gameObject.SetActive(false);
            transform.Find("ComposePanel/BG_Bottle/Effects").gameObject.SetActive(false);
            composeDescription.Find("MoneyIcon").gameObject.SetActive(false);
            composeDescription.Find("MoneyIcon/Text").GetComponent<Text>().text = string.Empty;
            composeDescription.Find("Description").ChangeLocalizationText(115);
        }
        else if (rightquality > 3 || leftquality > 3)
        {
            // Both qualities are equal here, so a quality above 3 in either means there is no
            // higher tier to show; text 116 is shown.
            transform.Find("ComposePanel/ResultPanel").gameObject.SetActive(false);
            transform.Find("ComposePanel/BG_Bottle/Effects").gameObject.SetActive(false);
            composeDescription.Find("MoneyIcon").gameObject.SetActive(false);
            composeDescription.Find("MoneyIcon/Text").GetComponent<Text>().text = string.Empty;
            composeDescription.Find("Description").ChangeLocalizationText(116);
        }
        else
        {
            // For example, two quality-2 monsters list every quality-3 monster as a possible
            // result.
            CreatePossibleMonster(rightquality + 1);


        }
    }
    /// <summary>
    /// 合成后有可能的怪兽
    /// </summary>
    /// <param name="quality"></param>
    public void CreatePossibleMonster(int quality)
    {
        // Resets the cost text and turns the result panel and the bottle effects back on, undoing
        // the hiding done by the early exits in ShowPossibleMonster.
        composeDescription.Find("Description").ChangeText(string.Empty);
        composeDescription.Find("MoneyIcon").gameObject.SetActive(true);
        composeDescription.Find("MoneyIcon/Text").GetComponent<Text>().text = string.Empty;
        transform.Find("ComposePanel/BG_Bottle/Effects").gameObject.SetActive(true);
        transform.Find("ComposePanel/ResultPanel").gameObject.SetActive(true);
        if (!PossibilityMonsters.transform.GetChild(0).gameObject.activeSelf)
        {
            PossibilityMonsters.transform.GetChild(0).gameObject.SetActive(true);
        }
        // Cleared so the list holds only this call's candidates; ComposeMonster and ComposeSuccess
        // later index this same list.
        monsterIds.Clear();

        // Collects ids in monsterDataList order, and that order fixes each candidate's icon slot
        // and its index in ComposeMonster.
        for (int i = 0; i < GameData.Instance.monsterDataDictionary.Count; i++)
        {
            if (GameData.Instance.monsterDataList[i].quality == quality)
            {
                monsterIds.Add(GameData.Instance.monsterDataList[i].Id);
            }
        }

        // The cost comes from the compose entry of the first candidate, so an empty candidate list
        // makes this index throw.
        moneyCost = GameData.Instance.composeDataDictionary[monsterIds[0]].CompoundCost;
        composeDescription.gameObject.SetActive(true);
        composeDescription.Find("MoneyIcon/Text").GetComponent<Text>().text = moneyCost.ToString();
        // Coins are read from the first profile; a cost equal to the balance still counts as
        // affordable.
        if (moneyCost > GameData.Instance.profileList[0].Coins)
        {
            composeDescription.Find("MoneyIcon/Text").GetComponent<Text>().color = Color.red;
            composeButton.interactable = false;
        }
        else
        {
            composeDescription.Find("MoneyIcon/Text").GetComponent<Text>().color = Color.green;
            composeButton.interactable = true;
        }

        // Every slot in both rows is hidden first, so icons left over from a larger earlier list
        // don't stay visible.
        for (int i = 0; i < PossibilityMonsters.transform.GetChild(0).childCount; i++)
        {
            PossibilityMonsters.transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < PossibilityMonsters.transform.GetChild(1).childCount; i++)
        {
            PossibilityMonsters.transform.GetChild(1).GetChild(i).gameObject.SetActive(false);
        }
        // Row 0 holds at most four icons. For example, 6 candidates fill row 0 slots 0–3 and row 1
        // slots 0–1, because row 1 uses index i - 4.
        if(monsterIds.Count > 4)
        {
            PossibilityMonsters.transform.GetChild(1).gameObject.SetActive(true);
            for (int i = 0; i < monsterIds.Count; i++)
            {
                if(i < 4)
                {
                    PossibilityMonsters.transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    PossibilityMonsters.transform.GetChild(1).GetChild(i - 4).gameObject.SetActive(true);
                }
            }
            
            // Child 0 of each slot gets the monster's icon from the "MonsterIcons" collection
            // keyed by id, and the slot's own Image gets a frame sprite chosen by quality from
            // sprite collection 4.
            for(int i = 0;i < 4 ;i++)
            {
                PossibilityMonsters.transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
                PossibilityMonsters.transform.GetChild(0).GetChild(i).GetChild(0).GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["MonsterIcons"][monsterIds[i]];
                PossibilityMonsters.transform.GetChild(0).GetChild(i).GetChild(0).GetComponent<Image>().SetNativeSize();
                PossibilityMonsters.transform.GetChild(0).GetChild(i).GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[GameData.Instance.monsterDataDictionary[monsterIds[i]].quality];
            }
            for (int i = 4; i < monsterIds.Count; i++)
            {
                PossibilityMonsters.transform.GetChild(1).GetChild(i - 4).gameObject.SetActive(true);
                PossibilityMonsters.transform.GetChild(1).GetChild(i - 4).GetChild(0).GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["MonsterIcons"][monsterIds[i]];
                PossibilityMonsters.transform.GetChild(1).GetChild(i - 4).GetChild(0).GetComponent<Image>().SetNativeSize();
                PossibilityMonsters.transform.GetChild(1).GetChild(i - 4).GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[GameData.Instance.monsterDataDictionary[monsterIds[i]].quality];
            }
        }
        else
        {
            // With four or fewer candidates only row 0 is used; these icons keep their existing
            // size because SetNativeSize is not called here.
            PossibilityMonsters.transform.GetChild(1).gameObject.SetActive(false);
            for (int i = 0; i < monsterIds.Count; i++)
            {
                PossibilityMonsters.transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
                PossibilityMonsters.transform.GetChild(0).GetChild(i).GetChild(0).GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["MonsterIcons"][monsterIds[i]];
                PossibilityMonsters.transform.GetChild(0).GetChild(i).GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[GameData.Instance.monsterDataDictionary[monsterIds[i]].quality];
            }
        }
    }
    /// <summary>
    /// Expects GetUIComponents to have filled the button fields already. Each call adds listeners
    /// again, and InitOnce calls it once.
    /// </summary>
    public void InitUIComponents()
    {
        // The pool must be ready before ChangePages writes IDs into its twelve items.
        DragBagItemPool.Instance.Init();

        quit_Button.onClick.AddListener(Quit);
        illustrationButton.onClick.AddListener(
            () =>
            {
                AudioManager.Instance.PlayTone("UI_Click");
                Singleton<ContextManager>.Instance.Push(new MonsterViewContext());
            });
        composeButton.onClick.AddListener(ComposeMonster);
        // Pages run from 0 to 4. Pressing back from page 1 hides this button before moving to page
        // 0; pressing it on page 0 changes nothing.
        lastPage.onClick.AddListener(() =>
        {
            if (!nextPage.gameObject.activeSelf)
            {
                nextPage.gameObject.SetActive(true);
            }

            AudioManager.Instance.PlayTone("UI_Click");

            if (currentPage == 1)
            {
                lastPage.gameObject.SetActive(false);
            }

            if (currentPage > 0)
            {
                currentPage--;
                ChangePages(currentPage);
            }
        });
        // Pressing forward on page 3 hides this button before moving to page 4, the last page.
        nextPage.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");

            if (!lastPage.gameObject.activeSelf)
            {
                lastPage.gameObject.SetActive(true);
            }

            if (currentPage < 4)
            {
                if (currentPage == 3)
                {
                    nextPage.gameObject.SetActive(false);
                }
                currentPage++;
                ChangePages(currentPage);
            }
        });
    }

    /// <summary>
    /// Closing the lab pops its context off the ContextManager stack.
    /// </summary>
    public void Quit()
    {
        Debugx.Log("Quit");
        Singleton<ContextManager>.Instance.Pop();
    }

    /// <summary>
    /// 获取UI组件
    /// </summary>
    public void GetUIComponents()
    {

        //获取合成按钮
        composeButton = transform.findComponentInChildren<Button>("ComposePanel/Compose_Button");
        // 合成后的可能类
        PossibilityMonsters = transform.Find("ComposePanel/ResultPanel").gameObject;

        // 怪兽技能的介绍
        MonsterSkillPanel = transform.Find("SkillsPanel").gameObject;


        //获取怪兽栏的页码文字
        pageText = transform.findComponentInChildren<Text>("OwnedMonsterPanel/PageText");

        // 获得左侧的合成图标
        leftCompose = transform.Find("ComposePanel/Box_1").GetComponent<BagItem>();

        // 获得右侧的合成图标
        rightCompose = transform.Find("ComposePanel/Box_2").GetComponent<BagItem>();

        //获取退出按钮
        quit_Button = transform.findComponentInChildren<Button>("Quit_Button");

        //获取上一页下一页按钮
        lastPage = transform.findComponentInChildren<Button>("OwnedMonsterPanel/Pages/LastPage");
        nextPage = transform.findComponentInChildren<Button>("OwnedMonsterPanel/Pages/NextPage");

        //获取怪兽图鉴
        illustrationButton = transform.findComponentInChildren<Button>("MonsterIllustration");

        // 合成框的说明文字
        composeDescription = transform.Find("ComposePanel/ComposeCost");
        // The two anchors are looked up by name directly under the view.
        flyPoint = transform.Find("FlyPoint");
        centerPoint = transform.Find("CenterPoint");
    }

    /// <summary>
    /// Instance is assigned in Awake so that other code can reach the view before its Start runs.
    /// </summary>
    void Awake()
    {

        Instance = this;

    }

    /// <summary>
    /// The tutorial check runs when the view first starts.
    /// </summary>
    public void Start()
    {
        Showhand();

    }




    /// <summary>
    /// Shows twelve owned monsters per page, with the label reading page + 1 out of 5. The edge
    /// buttons are hidden according to currentPage, not the page argument. For example, page 1 with
    /// 15 owned monsters gives slots 0–2 the IDs at positions 12–14 and clears slots 3–11 to -1.
    /// </summary>
    public void ChangePages(int page)
    {
        pageText.text = page + 1 + " / 5";
        if (currentPage == 0)
        {
            lastPage.gameObject.SetActive(false);
        }
        else if (currentPage == 4)
        {
            nextPage.gameObject.SetActive(false);
        }

        // If the page starts past the end of the owned list, all twelve slots are cleared.
        if (GameData.Instance.profileList[0].AlreadyOwnedMonster.Length <= page * 12)
        {
            for (int i = 0; i < 12; i++)
            {
                DragBagItemPool.Instance[i].ID = -1;

            }
            return;
        }
        // lastindex tracks the last filled slot, and the increment below turns it into the first
        // empty one. With 3 monsters on the page it ends at 2, becomes 3, and slots 3–11 are
        // cleared.
        int lastindex = 0;

        for (int i = 0; i < 12; i++)
        {
            if (GameData.Instance.profileList[0].AlreadyOwnedMonster.Length <= page * 12 + i)
            {
                break;
            }
            // Owned monsters are stored as strings, and each one is parsed into the slot's int ID.
            DragBagItemPool.Instance[i].ID = int.Parse(GameData.Instance.profileList[0].AlreadyOwnedMonster[i + page * 12]);
            lastindex = i;
        }
        lastindex++;

        if (lastindex < 12)
        {
            for (int i = lastindex; i < 12; i++)
            {
                DragBagItemPool.Instance[i].ID = -1;
            }
        }


    }


    /// <summary>
    /// Order matters: the fields are found before listeners are attached, and the detail panel and
    /// page 0 are drawn only after both are done.
    /// </summary>
    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        GetUIComponents();
        InitUIComponents();
        UpdateMonsterInfo(-1);

        ChangePages(0);

    }

    /// <summary>
    /// Runs the first-time tutorial. PlayerPrefs.GetInt returns 0 for a key that was never set, so
    /// the guide shows until "directover" is set to something else. It collects four target
    /// positions and blocks the named buttons and raycast targets so only the guided path can be
    /// used. It then spawns the hand prefab from Resources and tweens it through those positions.
    /// </summary>
    void Showhand()
    {
        //首先判断是否已经使用
        if (PlayerPrefs.GetInt("directover") == 0)
        {
            Vector3 cion = transform.Find("ShopPanel/14").position;
            Vector3 metel = transform.Find("ShopPanel/15").position;
            Vector3 monster = transform.Find("OwnedMonsterPanel/MonsterPanel/0/MonsterIcon").position;
            Vector3 monster1 = transform.Find("OwnedMonsterPanel/MonsterPanel/1/MonsterIcon").position;

            List<Vector3> trans = new List<Vector3>();
            trans.Add(cion);
            trans.Add(metel);
            trans.Add(monster);
            trans.Add(monster1);
            gameObject.BanButton(new string[]{ "Quit_Button" ,"MonsterIllustration" , "OwnedMonsterPanel/Pages/LastPage" ,"OwnedMonsterPanel/Pages/NextPage" },false) ;
            gameObject.BanRayCast(new string[] { "ComposePanel/12", "ComposePanel/13", "16" }, false);
            HomeSceneMainMenuView.Instance.gameObject.BanButton(new string[] { "gold/buycoin", "video/buycoin" } , false);
            GameObject hand = GameObject.Instantiate(Resources.Load("View/HomeScene/shou")) as GameObject;
            hand.GetComponent<ShowHand>().Init(trans);
            hand.GetComponent<ShowHand>().Tweening();



        }

        // The compound guide shows only after the first guide is marked done with 1 and while
        // "CompoundOver" is still 0.
        if (PlayerPrefs.GetInt("CompoundOver") == 0 && PlayerPrefs.GetInt("directover") == 1)
        {
            GameObject hand = GameObject.Instantiate(Resources.Load("View/HomeScene/shou")) as GameObject;

            hand.GetComponent<ShowHand>().ShowCompound();
        }
    }




    /// <summary>
    /// 更新怪兽界面
    /// </summary>
    /// <param name="id">实例ID</param>
    public void UpdateMonsterInfo(int id)
    {
        string ID = id.ToString();
        // A positive id fills the detail panel; any other value clears it and removes the model.
        if (id > 0)
        {
            //先删除上一个怪兽的模型
            if (monsterModel != null)
            {
                // The previous model is destroyed so that only one model exists at a time.
                Destroy(monsterModel);
            }


            Transform MonsterSkillPanelTransform = MonsterSkillPanel.transform.Find("MonsterNameBackGround");

            // Models are indexed by id - 100, so id 105 uses model 5.
            monsterModel = Instantiate(ZendaRaData.Instance.monsterModelConfig.monsterModelCollectionList[0].modelList[id - 100]);
            monsterModel.transform.position = MonsterSkillPanelTransform.Find("MonsterModelPosition").transform.position;
            // Attack and HP come from the NPC entry whose key is the ID followed by "01", so 105
            // reads entry "10501".
            MonsterSkillPanelTransform.Find("AttackPanel/AttackText").GetComponent<Text>().text = GameData.Instance.nPCDataDictionary[ID + "01"].attack.ToString();
            MonsterSkillPanelTransform.Find("BloodPanel/BloodText").GetComponent<Text>().text = GameData.Instance.nPCDataDictionary[ID + "01"].hp.ToString();

            MonsterSkillPanel.transform.Find("MonsterNameBackGround/NameBackGround/NameText").ChangeLocalizationText(GameData.Instance.monsterDataDictionary[ID].name);
            MonsterSkillPanel.transform.Find("MonsterNameBackGround/MonsterDescription").ChangeLocalizationText(GameData.Instance.monsterDataDictionary[ID].describe);

            int quality = GameData.Instance.monsterDataDictionary[ID].quality;

            // Star i is lit when i <= quality, so quality 2 lights the first three of the five
            // stars.
            for (int i = 0; i < 5; i++)
            {
                MonsterSkillPanel.transform.Find("MonsterNameBackGround/Quality").GetChild(i).GetChild(0).gameObject.SetActive(i <= quality);
            }

            // Only monsters of quality 4 or higher show a skill. The frame sprite index is id -
            // 120, and the cooldown, name and description come from the attack entry named by the
            // monster's Skill.
            if (quality >= 4)
            {
                MonsterSkillPanel.transform.Find("SkillFrameIcon").GetComponent<Image>().color = Vector4.one;
                MonsterSkillPanel.transform.Find("SkillFrameIcon").GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[3].spriteList[id - 120];
                MonsterSkillPanel.transform.Find("SkillTimePanel/TimeText").GetComponent<Text>().text = GameData.Instance.attackDataDictionary[GameData.Instance.monsterDataDictionary[ID].Skill].Cd.ToString();

                MonsterSkillPanel.transform.Find("SkillNameBG/SkillNameText").ChangeLocalizationText(GameData.Instance.attackDataDictionary[GameData.Instance.monsterDataDictionary[ID].Skill].Name);

                MonsterSkillPanel.transform.Find("MonsterSkillBackGround/SkillDescription").ChangeLocalizationText(GameData.Instance.attackDataDictionary[GameData.Instance.monsterDataDictionary[ID].Skill].Description);
            }
            else
            {
                // For lower qualities the frame is made fully transparent and the skill texts are
                // blanked.
                MonsterSkillPanel.transform.Find("SkillFrameIcon").GetComponent<Image>().color = Vector4.zero;
                MonsterSkillPanel.transform.Find("SkillTimePanel/TimeText").ChangeText(string.Empty);
                MonsterSkillPanel.transform.Find("SkillNameBG/SkillNameText").ChangeText(string.Empty);
                MonsterSkillPanel.transform.Find("MonsterSkillBackGround/SkillDescription").ChangeText(string.Empty);
            }
        }
        else
        {
            // Clears every field that the branch above fills, so no earlier monster's data stays
            // visible.
            MonsterSkillPanel.transform.Find("MonsterNameBackGround/AttackPanel/AttackText").ChangeText(string.Empty);
            MonsterSkillPanel.transform.Find("MonsterNameBackGround/BloodPanel/BloodText").ChangeText(string.Empty);
            MonsterSkillPanel.transform.Find("MonsterNameBackGround/NameBackGround/NameText").ChangeText(string.Empty);
            MonsterSkillPanel.transform.Find("MonsterNameBackGround/MonsterDescription").ChangeText(string.Empty);
            if (monsterModel != null)
            {
                Destroy(monsterModel);
            }

            for (int i = 0; i < 5; i++)
            {
                MonsterSkillPanel.transform.Find("MonsterNameBackGround/Quality").GetChild(i).GetChild(0).gameObject.SetActive(false);
            }

            MonsterSkillPanel.transform.Find("SkillFrameIcon").GetComponent<Image>().color = Vector4.zero;
            MonsterSkillPanel.transform.Find("SkillTimePanel/TimeText").ChangeText(string.Empty);
            MonsterSkillPanel.transform.Find("SkillNameBG/SkillNameText").ChangeText(string.Empty);
            MonsterSkillPanel.transform.Find("MonsterSkillBackGround/SkillDescription").ChangeText(string.Empty);
        }




    }


    /// <summary>
    /// The model lives outside the UI hierarchy, so it is destroyed here along with hiding the
    /// view.
    /// </summary>
    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        if (monsterModel != null)
        {
            Destroy(monsterModel);
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The model is only hidden here, so OnResume can show it again without rebuilding it.
    /// </summary>
    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        if (monsterModel != null)
        {
            monsterModel.SetActive(false);
        }

        gameObject.SetActive(false);
    }
    new void OnDisable()
    {
    }

    /// <summary>
    /// The slot contents and the player's coins may have changed while paused, so the result list,
    /// cost and button state are recomputed.
    /// </summary>
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        gameObject.SetActive(true);
        if (monsterModel != null)
        {
            monsterModel.SetActive(true);
        }
        ShowPossibleMonster();
    }



    /// <summary>
    /// Both slots are emptied, both in the fields and in PlayerPrefs, before the roll, so they end
    /// up empty whether the compose succeeds or fails.
    /// </summary>
    public void ComposeMonster()
    {
        int index = 0;
        // Gives an int from 0 to 99.
        int random = UnityEngine.Random.Range(0, 100);
        Debugx.Log("probability is" + random + "percent");
        PlayerPrefs.SetFloat("CurrentRightComposeID",-1);
        PlayerPrefs.SetFloat("CurrentLeftComposeID", -1);

        leftCompose.ID = -1;
        rightCompose.ID = -1;
        // The first candidate in monsterIds whose Chance is greater than random wins. For example,
        // with random 57 and chances 30, 60 and 90, index 1 wins. Each step also checks the next
        // candidate ahead.
        for (int i = 0; i < GameData.Instance.composeDataList.Count; i++)
        {
            if (random < GameData.Instance.composeDataDictionary[monsterIds[i]].Chance)
            {
                index = i;
                GameData.Instance.profileList[0].AlreadyOwnedMonster = GameData.Instance.profileList[0].AlreadyOwnedMonster.Add(monsterIds[index]);
                // Coins are deducted only on success; the failure path charges nothing.
                GameData.Instance.profileList[0].Coins -= moneyCost;
                ComposeSuccess(index);
                ChangePages(currentPage);
                break;
            }
            else
            {
                if (i + 1 < monsterIds.Count)
                {
                    if (random < GameData.Instance.composeDataDictionary[monsterIds[i + 1]].Chance)
                    {
                        index = i + 1;
                        GameData.Instance.profileList[0].AlreadyOwnedMonster = GameData.Instance.profileList[0].AlreadyOwnedMonster.Add(monsterIds[index]);
                        GameData.Instance.profileList[0].Coins -= moneyCost;
                        ComposeSuccess(index);
                        ChangePages(currentPage);
                        break;
                    }

                }
                else
                {
                    // Reached when no candidate after i is left to check, which ends the roll as a
                    // failure.
                    Debugx.Log("失败");
                    break;
                }
            }

        }

        // The cost display is hidden after every attempt, whatever the outcome.
        composeDescription.Find("MoneyIcon").gameObject.SetActive(false);
        composeDescription.Find("MoneyIcon/Text").GetComponent<Text>().text = string.Empty;




    }

    /// <summary>
    /// Each time the lab is entered, the detail panel is cleared, the current page is redrawn, the
    /// result list is recomputed, and the lab music replaces whatever was playing.
    /// </summary>
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
        UpdateMonsterInfo(-1);

        ChangePages(currentPage);

        ShowPossibleMonster();
        AudioManager.Instance.StopMusic();
        AudioManager.Instance.PlayMusic("Music_CompoundView");
    }

    /// <summary>
    /// The index matches the candidate order from CreatePossibleMonster, so indices 0–3 refer to
    /// row 0 and index 4 and above refer to row 1 at index - 4.
    /// </summary>
    public void ComposeSuccess(int index)
    {

        Debugx.Log("成功");
        GameObject effect = Instantiate(lightEffect);

        if (index < 4)
        {
            effect.transform.position = PossibilityMonsters.transform.GetChild(0).GetChild(index).position;
            // The icon is cloned under the view's ResultPanel child so it can animate
            // independently of the candidate row, with its bubble hidden and its image made
            // opaque.
            var icon = Instantiate(PossibilityMonsters.transform.GetChild(0).GetChild(index).gameObject, transform.Find("ResultPanel"));
            icon.transform.position = effect.transform.position;
            icon.GetComponent<Image>().color = Vector4.one;
            icon.transform.Find("Bubble").gameObject.SetActive(false);
            icon.transform.localScale = Vector3.one;
            StartCoroutine(monsterResult(icon));
        }
        else
        {
            effect.transform.position = PossibilityMonsters.transform.GetChild(1).GetChild(index - 4).position;
            var icon = Instantiate(PossibilityMonsters.transform.GetChild(1).GetChild(index - 4).gameObject, transform.Find("ResultPanel"));
            icon.transform.position = effect.transform.position;
            icon.transform.localScale = Vector3.one;
            icon.GetComponent<Image>().color = Vector4.one;
            icon.transform.Find("Bubble").gameObject.SetActive(false);

            StartCoroutine(monsterResult(icon));

        }
        Destroy(effect, 0.5f);

    }

    /// <summary>
    /// Runs two 30-frame phases that move and scale the icon toward a target by 5 * deltaTime per
    /// frame, which is about 0.083 of the remaining distance per frame at 60 fps. The icon flies to
    /// flyPoint at 1.5x scale, then to centerPoint at 2x scale. The Confirm button stays disabled
    /// until both phases finish.
    /// </summary>
    IEnumerator monsterResult(GameObject icon)
    {
        GameObject resultPanel = icon.transform.parent.Find("Result").gameObject;
        resultPanel.SetActive(true);
        resultPanel.GetComponent<Image>().color = Vector4.zero;
        icon.GetComponent<Image>().SetNativeSize();
        icon.transform.parent.Find("Result/Confirm").GetComponent<Button>().interactable = false;
        icon.transform.GetChild(0).GetComponent<Image>().SetNativeSize();
        for (int i = 0; i < 30; i++)
        {
            icon.transform.position = Vector3.Lerp(icon.transform.position, flyPoint.position, 5 * Time.deltaTime);
            icon.transform.localScale = Vector3.Lerp(icon.transform.localScale, 1.5f * Vector3.one, 5 * Time.deltaTime);
            yield return null;
        }
        // An override-sorting canvas at order 21 on the UI layer makes the icon draw on top during
        // the second phase.
        Canvas canvas = icon.AddComponent<Canvas>();
        canvas.overrideSorting = true;
        canvas.sortingLayerName = "UI";

        canvas.sortingOrder = 21;
        for (int i = 0; i < 30; i++)
        {
            icon.transform.position = Vector3.Lerp(icon.transform.position, centerPoint.position, 5 * Time.deltaTime);

            icon.transform.localScale = Vector3.Lerp(icon.transform.localScale, 2 * Vector3.one, 5 * Time.deltaTime);
            yield return null;
        }
        icon.transform.parent.Find("Result/Confirm").GetComponent<Button>().interactable = true;
        // Old listeners are removed so that Confirm closes only this result and destroys only this
        // icon.
        icon.transform.parent.Find("Result/Confirm").GetComponent<Button>().onClick.RemoveAllListeners();
        icon.transform.parent.Find("Result/Confirm").GetComponent<Button>().onClick.AddListener(() => { resultPanel.SetActive(false); Destroy(icon); });
        // Once the animation ends, the panel background goes from transparent to opaque black.
        resultPanel.GetComponent<Image>().color = new Vector4(0, 0, 0, 1);
        StopCoroutine(monsterResult(icon));
    }
}
