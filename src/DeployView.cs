/*
 * Builds and runs the monster deployment screen. On entry, OnEnter clears the previous build,
 * finds the UI parts and reads owned and battle monsters from the first profile. It then makes a
 * linked pair of MonsterDeployItem buttons for each owned monster: one cloned into the scroll list
 * and one cloned into ShowPanel, which also gets a 3D model under the shared monsterModel root.
 * Each battle entry's slot in monsterInBattleQueue receives the ShowPanel item of a matching owned
 * monster, and Rearrange moves those items and models to DeployPositions by index. Unlock buttons
 * follow the profile's BattlePlacesCount, and the static Instance is set in Awake.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class DeployView : BaseView
{
	/// <summary>
	/// Ids of battle monsters with quality 4 or more. GetGamedata fills it without duplicates,
	/// UpdateHighqualityIDList rebuilds it with duplicates kept, and HighqualityDetective checks
	/// scroll-list items against it.
	/// </summary>
	public List<string> highqualityIDList;

    private GameObject lightCircle;
    private GameObject models;
    private Button closeButton;

    /// <summary>
    /// Static, so the count carries across instances and view entries; only Quit increments it.
    /// </summary>
    public static int quitTime = 0;
    /// <summary>
    /// Set in Awake; IDDetective reads the pools through it rather than through this.
    /// </summary>
    public static DeployView Instance;

    /// <summary>
    /// Both lists are appended to, never replaced, so ClearLists must run before GetGamedata on
    /// each entry.
    /// </summary>
    public List<string> ownedMonster = new List<string>();
    /// <summary>
    /// One entry per BattleMonster slot, in slot order; the same id can appear more than once.
    /// </summary>
    public List<string> currentBattleMonster = new List<string>();

    public GameObject ownenMonstersPanelGameObj; //ScrollView
    public GameObject upLineMonstersPanelGameObj; //ShowPanel

    /// <summary>
    /// Index i of this pool and of alreadyDeployMonsterGameObjPool hold the two linked items built
    /// for ownedMonster[i].
    /// </summary>
    public List<MonsterDeployItem> predeployMonsterGameObjPool; //Instan 放于PanelGameobj里面的
    public List<MonsterDeployItem> alreadyDeployMonsterGameObjPool; //Instan 放于PanelGameobj里面的
    /// <summary>
    /// Index equals the deploy position index used by Rearrange; at build time it holds null for
    /// every battle slot no owned monster filled.
    /// </summary>
    public List<MonsterDeployItem> monsterInBattleQueue; //逻辑对象  放于MonsterDeployPanelGameobj的

    /// <summary>
    /// Filled from the children of monsterModelPositions. It needs at least as many entries as
    /// monsterInBattleQueue and UnlockDeployGrooveButtonTrans, because both index into it.
    /// </summary>
    public List<Transform> DeployPositions;
    public List<Transform> UnlockDeployGrooveButtonTrans;
    public GameObject proMonsterType1; //下行怪UI原型
    public GameObject proMonsterType2; //上行怪UI原型






    bool isInit;





    public int underlineLeftNum; //全类型怪的个数
    public int ContainsMonsters = 0; //已经部署的怪物种类数量

    /// <summary>
    /// Reads and writes the first profile directly, so the increment in UnlockBattlePlaceSuccess
    /// changes the stored count, not a local copy.
    /// </summary>
    public int UnlockDeployPositionNum {
        get
        {
            return GameData.Instance.profileList[0].BattlePlacesCount;
        }
        set
        {
            GameData.Instance.profileList[0].BattlePlacesCount = value;
        }
    }

    void Awake()
    {
        if (Instance != this)
        {
            Instance = this;
        }
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// The light circle is instantiated with no parent, so it would stay on screen after this view
    /// is disabled unless destroyed here.
    /// </summary>
    void OnDisable()
    {
        if (lightCircle != null)
        {
            Destroy(lightCircle);
        }
    }

    void OnDestroy()
    {
    }

    void Start()
	{
	}

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

	void Update()
	{
	}

	public override void InitOnce(BaseContext context)
	{
		base.InitOnce(context);
	}

	/// <summary>
	/// The order matters: lists are emptied before GetGamedata appends to them, and GetUIComponents
	/// finds closeButton and the prototypes that InitUIComponents uses. The high-quality pass runs
	/// last because it needs the built items.
	/// </summary>
	public override void OnEnter(BaseContext context)
	{
        base.OnEnter(context);
        ClearLists();
        GetUIComponents();
        GetGamedata();
        InitUIComponents();

        UpdateHighqualityIDList();
        HighqualityDetective();

		gameObject.SetActive (true);

    }
	public override void OnExit(BaseContext context)
	{
        base.OnExit(context);

		// Destroy is deferred to the end of the frame, so destroying children while enumerating
		// the root's transform does not disturb the loop.
		foreach (Transform i in HomeSceneMainMenuView.Instance.monsterModel.transform) {
			if (i.gameObject != HomeSceneMainMenuView.Instance.monsterModel) {
				Destroy (i.gameObject);
			}
		}

		gameObject.SetActive (false);
	}

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }


    /// <summary>
    /// The lists persist between entries, so the Count checks stop a second entry from appending
    /// the same transforms again. A list that is already long enough is left untouched.
    /// </summary>
    public void GetUIComponents()
    {
        ownenMonstersPanelGameObj = transform.Find("TheArmyYouHave/Scroll").gameObject;
        upLineMonstersPanelGameObj = transform.Find("ShowPanel").gameObject;
        closeButton = transform.findComponentInChildren<Button>("Close");

        if (DeployPositions.Count < HomeSceneMainMenuView.Instance.monsterModelPositions.transform.childCount)
        {

            for (int i = 0; i < HomeSceneMainMenuView.Instance.monsterModelPositions.transform.childCount; i++)
            {
                var trans = HomeSceneMainMenuView.Instance.monsterModelPositions.transform.GetChild(i);
                DeployPositions.Add(trans);
            }
        }


        if (UnlockDeployGrooveButtonTrans.Count < transform.Find("UnlockPanels").childCount)
        {
            for (int i = 0; i < transform.Find("UnlockPanels").childCount; i++)
            {
                var trans = transform.Find("UnlockPanels").GetChild(i);
                UnlockDeployGrooveButtonTrans.Add(trans);
            }
        }


        // Clones are renamed on creation, so Find keeps returning the prototype itself on later
        // entries.
        proMonsterType1 = ownenMonstersPanelGameObj.transform.Find("Mask/RollGrid/MonsterButton").gameObject; 
        proMonsterType2 = upLineMonstersPanelGameObj.transform.Find("MonsterButton").gameObject;
    }

    /// <summary>
    /// Objects in monsterInBattleQueue are the same items held in alreadyDeployMonsterGameObjPool,
    /// so the queue is only cleared and not destroyed separately.
    /// </summary>
    void ClearLists()
    {
        currentBattleMonster.Clear();
        highqualityIDList.Clear();
        for(int i=0;i<alreadyDeployMonsterGameObjPool.Count;i++)
        {
            Destroy(alreadyDeployMonsterGameObjPool[i].gameObject);
        }

        for (int i = 0; i < predeployMonsterGameObjPool.Count; i++)
        {
            Destroy(predeployMonsterGameObjPool[i].gameObject);
        }

        alreadyDeployMonsterGameObjPool.Clear();
        predeployMonsterGameObjPool.Clear();
        monsterInBattleQueue.Clear();
        highqualityIDList.Clear();
        ownedMonster.Clear();
    }

    /// <summary>
    /// The trimmed battle ids are used as keys into monsterDataDictionary, so each one must exist
    /// there or the lookup throws.
    /// </summary>
    public void GetGamedata()
    {



        ownedMonster.AddRange(GameData.Instance.profileList[0].AlreadyOwnedMonster);
        for (int i = 0; i < GameData.Instance.profileList[0].BattleMonster.Length; i++)
        {
            currentBattleMonster.Add(GameData.Instance.profileList[0].BattleMonster[i].RemoveAStringAtButt("01"));
        }

        for(int i = 0; i < currentBattleMonster.Count; i++)
        {
            if(GameData.Instance.monsterDataDictionary[currentBattleMonster[i]].quality >= 4)
            {
                if (highqualityIDList.Contains(currentBattleMonster[i]))
                {
                    continue;
                }
                else
                {
                    highqualityIDList.Add(currentBattleMonster[i]);
                }
            }
        }
    }

    public void InitUIComponents()
    {

        // Every deploy model is created under this root, which OnExit and this method empty again.
        models = HomeSceneMainMenuView.Instance.monsterModel;
        var monsterModelChild = models.GetComponentsInChildren<Transform>();
        // Index 0 is the root itself, since GetComponentsInChildren includes the calling object;
        // starting at 1 keeps the root and destroys only its descendants (a model's own children
        // go with it and are skipped).
        for (int i=1;i<monsterModelChild.Length;i++)
        {
            if (monsterModelChild[i] != null)
            {
                DestroyImmediate(monsterModelChild[i].gameObject);
            }
        }
        models.SetActive(true);

        // The listener of an earlier entry is removed first, so Quit runs once per tap.
        closeButton.onClick.RemoveListener(Quit);
        closeButton.onClick.AddListener(Quit);

        // A null is added for every battle slot so that a matching item can be stored at index j
        // directly below; Rearrange skips entries that stay null.
        monsterInBattleQueue = new List<MonsterDeployItem> ();


        for(int i=0;i<currentBattleMonster.Count;i++)
        {
            monsterInBattleQueue.Add(null);
        }


        // Lets repeated ids fill separate slots. Example: battle ["X","X"] and owned ["X","X"]
        // puts the first owned copy in slot 0 and the second in slot 1. With only one owned "X",
        // slot 1 stays null.
        bool [] slotTaken = new bool [currentBattleMonster.Count];

        // Children are gathered into an array first because DestroyImmediate detaches a child at
        // once, which would shift GetChild indices inside a single loop. Every sibling except the
        // prototype, meaning the clones of the last entry, is then removed.
        Transform[] proMonsterType1Child = new Transform[proMonsterType1.transform.parent.childCount];

        for (int i = 0; i < proMonsterType1Child.Length; i++)
        {
            proMonsterType1Child[i] = proMonsterType1.transform.parent.GetChild(i);
        }
        for(int i = 0; i < proMonsterType1Child.Length; i++)
        {
            if (proMonsterType1Child[i] != proMonsterType1.transform && proMonsterType1Child[i] != null)
            {
                DestroyImmediate(proMonsterType1Child[i].gameObject);
            }
        }

        Transform[] proMonsterType2Child = new Transform[proMonsterType2.transform.parent.childCount];

        for (int i = 0; i < proMonsterType2Child.Length; i++)
        {
            proMonsterType2Child[i] = proMonsterType2.transform.parent.GetChild(i);
        }
        for (int i = 0; i < proMonsterType2Child.Length; i++)
        {
            if (proMonsterType2Child[i] != proMonsterType2.transform && proMonsterType2Child[i] != null)
            {
                DestroyImmediate(proMonsterType2Child[i].gameObject);
            }
        }

        // Each owned monster gets one scroll-list clone (proMonsterType1) and one ShowPanel clone
        // (proMonsterType2).
        for (int i = 0; i < ownedMonster.Count; i++)
        {
            GameObject addedMonsterButtonT1 = Instantiate(proMonsterType1, proMonsterType1.transform.parent);
            GameObject addedMonsterButtonT2 = Instantiate(proMonsterType2, proMonsterType2.transform.parent);

            addedMonsterButtonT1.name = "MonsterUnderLine" + i;
            addedMonsterButtonT1.SetActive(true);

            addedMonsterButtonT2.name = "MonsterUpLine" + i;
            addedMonsterButtonT2.SetActive(true);

            // monsterT1 sits on the ShowPanel clone and owns the model, while monsterT2 sits on
            // the scroll-list clone and shows the icon. Each item points to the other through
            // connectedMonsterDeployItem.
            MonsterDeployItem monsterT1 = addedMonsterButtonT2.AddComponent<MonsterDeployItem>();
            MonsterDeployItem monsterT2 = addedMonsterButtonT1.AddComponent<MonsterDeployItem>();

            monsterT2.connectedMonsterDeployItem = monsterT1;
            monsterT1.connectedMonsterDeployItem = monsterT2;


            monsterT1.privateMonsterData = GameData.Instance.monsterDataDictionary[ownedMonster[i]];
            monsterT2.privateMonsterData = GameData.Instance.monsterDataDictionary[ownedMonster[i]];

            // The index is the numeric Id minus 100; for example, Id "105" selects modelList[5].
            // The same offset indexes monsterDataList and the icon sprites, so each Id must parse
            // to at least 100.
            var modelPrefab = ZendaRaData.Instance.monsterModelConfig.monsterModelCollectionList[0].modelList[int.Parse(monsterT1.privateMonsterData.Id) - 100];

            monsterT1.modelMonster = Instantiate(modelPrefab, models.transform);
            // The scale is 1.2 times the data Scale on every axis, and the next line negates x to
            // mirror the model. For example, Scale 0.5 gives (-0.6, 0.6, 0.6).
            monsterT1.modelMonster.transform.localScale = 1.2f * Vector3.one * GameData.Instance.monsterDataList[int.Parse(monsterT1.privateMonsterData.Id) - 100].Scale;
            monsterT1.modelMonster.transform.localScale = new Vector3 (monsterT1.modelMonster.transform.localScale.x * -1, monsterT1.modelMonster.transform.localScale.y, monsterT1.modelMonster.transform.localScale.z);

            // Uses the same quality threshold of 4 as GetGamedata, IDDetective and
            // HighqualityDetective.
            monsterT2.isSpecialMonster = (monsterT2.privateMonsterData.quality >= 4);
            monsterT1.isSpecialMonster = (monsterT1.privateMonsterData.quality >= 4);

            monsterT2.transform.findComponentInChildren<Image>("MonsterIcon").sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[int.Parse(monsterT2.privateMonsterData.Id) - 100];
            monsterT2.transform.findComponentInChildren<Image>("MonsterIcon").SetNativeSize();

            // The quality value itself is the sprite index, so it must be within that sprite list.
            monsterT2.transform.findComponentInChildren<Image>("MonsterQuality").sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[monsterT2.privateMonsterData.quality];

            bool findFirst = false;

            for (int j = 0; j < currentBattleMonster.Count; j++)
            {
                if (currentBattleMonster[j] == ownedMonster[i])
                {
                    if (slotTaken[j])
                    {
                        continue;
                    }
                    // Marks the scroll-list icon of a monster that occupies a battle slot.
                    monsterT2.transform.Find("MonsterIcon/Mask").gameObject.SetActive(true);
                    monsterInBattleQueue[j] = monsterT1;
                    slotTaken[j] = true;
                    findFirst = true;
                    break;

                }
            }

            // A monster placed in a slot gets a visible model and the Deploy/Selected pair of
            // statuses; any other monster gets a hidden model and Disable/Standby.
            if (findFirst)
            {
                monsterT1.status = MonsterDeployItem.DeployMonsterSelectStatus.Deploy;
                // This position is temporary; Rearrange moves queued items and their models to
                // their deploy positions.
                monsterT1.modelMonster.transform.position = monsterT1.transform.position;
                monsterT1.modelMonster.SetActive(true);


                monsterT2.status = MonsterDeployItem.DeployMonsterSelectStatus.Selected;
                monsterT2.underLineDeployMonster();

            }
            else
            {
                monsterT1.status = MonsterDeployItem.DeployMonsterSelectStatus.Disable;
                monsterT1.modelMonster.transform.position = monsterT1.transform.position;
                monsterT1.modelMonster.SetActive(false);

                monsterT2.status = MonsterDeployItem.DeployMonsterSelectStatus.Standby;
                monsterT2.underLineAntiDeployMonster();
            }

            monsterT1.GetComponent<Button>().onClick.AddListener(monsterT1.RadiatorChangeStatus);
            monsterT2.GetComponent<Button>().onClick.AddListener(monsterT2.RadiatorChangeStatus);

            predeployMonsterGameObjPool.Add(monsterT2);
            alreadyDeployMonsterGameObjPool.Add(monsterT1);

        }


        // Every ShowPanel item is hidden and moved far off screen; Rearrange then activates only
        // the items held in the queue.
        foreach (var i in alreadyDeployMonsterGameObjPool)
        {
            i.gameObject.SetActive(false);
            i.transform.position = 10000 * Vector3.one;
        }



        // Unlock button i sits on deploy position i.
        for (int i = 0; i < UnlockDeployGrooveButtonTrans.Count; i++)
        {
            UnlockDeployGrooveButtonTrans[i].position = DeployPositions[i].position;
        }


        Rearrange();
        UpdateDeployUnlockButtons();


        // The prototypes are hidden after cloning; the clones were activated explicitly above.
        proMonsterType1.SetActive(false);
        proMonsterType2.SetActive(false);
    }

    public void AssignQueue()
    {
    }

    /// <summary>
    /// Example with six buttons and BattlePlacesCount 3: buttons 0–2 show their Image and hide
    /// Button_, button 3 shows an interactable Button_ plus the light circle, and buttons 4–5 get a
    /// non-interactable button. If the count is at least the button count, no circle appears.
    /// </summary>
    public void UpdateDeployUnlockButtons()
    {
        // At most one index equals the unlocked count, so removing the old circle first keeps at
        // most one on screen.
        if (lightCircle != null)
        {
            Destroy(lightCircle);
        }

        for (int i=0;i<UnlockDeployGrooveButtonTrans.Count;i++)
        {
            if (i<UnlockDeployPositionNum)
            {
                UnlockDeployGrooveButtonTrans[i].GetComponent<Image>().enabled = true;
                UnlockDeployGrooveButtonTrans[i].Find("Button_").gameObject.SetActive(false);
            }
            else if (i == UnlockDeployPositionNum)
            {
                UnlockDeployGrooveButtonTrans[i].GetComponent<Image>().enabled = false;
                UnlockDeployGrooveButtonTrans[i].Find("Button_").gameObject.SetActive(true);
                UnlockDeployGrooveButtonTrans[i].Find("Button_").GetComponent<Button>().interactable = true;
                // Listeners are cleared before adding, so repeated refreshes do not make one tap
                // call UnlockBattlePlace several times.
                UnlockDeployGrooveButtonTrans[i].Find("Button_").GetComponent<Button>().onClick.RemoveAllListeners();
                UnlockDeployGrooveButtonTrans[i].Find("Button_").GetComponent<Button>().onClick.AddListener(UnlockBattlePlace);

                GameObject circleL = Resources.Load<GameObject>("Prefab/LightCircle");
                lightCircle = Instantiate (circleL);
                lightCircle.transform.position = UnlockDeployGrooveButtonTrans[i].position;
            }
            else
            {
                UnlockDeployGrooveButtonTrans[i].GetComponent<Image>().enabled = false;
                UnlockDeployGrooveButtonTrans[i].Find("Button_").GetComponent<Button>().onClick.RemoveAllListeners();
                UnlockDeployGrooveButtonTrans[i].Find("Button_").GetComponent<Button>().onClick.AddListener(UnlockBattlePlace);
                UnlockDeployGrooveButtonTrans[i].Find("Button_").GetComponent<Button>().interactable = false;
            }
        }
    }

    public void UnlockBattlePlace()
    {
        Singleton<ContextManager>.Instance.Push (new UnlockPlaceContext());
    }

    /// <summary>
    /// The increment is written into the profile through UnlockDeployPositionNum; the buttons are
    /// then rebuilt from the new count and the top context is popped.
    /// </summary>
    public void UnlockBattlePlaceSuccess()
    {
        UnlockDeployPositionNum++;
        UpdateDeployUnlockButtons();
        Singleton < ContextManager>.Instance.Pop();
    }

    /// <summary>
    /// Returns true only for a quality-4-or-higher item with this id in Deploy status. A
    /// low-quality match stops the search with false, while a high-quality match in another status
    /// lets the search continue to later items with the same id.
    /// </summary>
    public bool IDDetective(string id)
    {
        bool deployed = false;
        for(int i =0;i < DeployView.Instance.alreadyDeployMonsterGameObjPool.Count;i++)
        {
            var item = DeployView.Instance.alreadyDeployMonsterGameObjPool[i];
            if(item.privateMonsterData.Id == id)
            {
                if(item.privateMonsterData.quality < 4)
                {
                    break;
                }
                else if(item.status == MonsterDeployItem.DeployMonsterSelectStatus.Deploy)
                {
                    deployed = true;
                    break;
                } 
            }
        }
        return deployed;
    }

    /// <summary>
    /// Unlike GetGamedata, this keeps duplicates; two battle slots holding the same quality-4 id
    /// add it twice.
    /// </summary>
    public void UpdateHighqualityIDList()
    {
        highqualityIDList.Clear();
        for (int i = 0; i < GameData.Instance.profileList[0].BattleMonster.Length; i++)
        {
            if (GameData.Instance.monsterDataDictionary[GameData.Instance.profileList[0].BattleMonster[i].RemoveAStringAtButt("01")].quality >= 4)
            {
                highqualityIDList.Add(GameData.Instance.profileList[0].BattleMonster[i].RemoveAStringAtButt("01"));
            }
        }
    }

    /// <summary>
    /// Only special (quality 4 or more) scroll-list items are checked. A Disable item whose id is
    /// listed is toggled, and a Selected item whose id is not listed is toggled along with its
    /// linked ShowPanel item if that item is in Deploy.
    /// </summary>
    public void HighqualityDetective()
    {
        for (int i = 0; i < predeployMonsterGameObjPool.Count; i++) //从池中判断是否有可禁用的
        {
            MonsterDeployItem m = predeployMonsterGameObjPool[i];
            if (!m.isSpecialMonster)
            {
                continue;
            }
            else
            {
                if (highqualityIDList.Contains(m.privateMonsterData.Id)) //部署的要和BattleMonster的匹配
                {
                    if (m.status == MonsterDeployItem.DeployMonsterSelectStatus.Disable)
                    {
                        m.privateChangeStatus();
                    }
                }
                else
                {
                    if (m.status == MonsterDeployItem.DeployMonsterSelectStatus.Selected)
                    {
                        m.privateChangeStatus();

                        if (m.connectedMonsterDeployItem.status == MonsterDeployItem.DeployMonsterSelectStatus.Deploy)
                        {
                            m.connectedMonsterDeployItem.privateChangeStatus();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// RemoveAt shifts every later entry down one index, and nothing here calls Rearrange. Moved
    /// items keep their old positions until Rearrange runs. An item not found in the queue is left
    /// as it is.
    /// </summary>
    public void RemoveAMonsterFromQueue (MonsterDeployItem monsterDeployItem)
    {
        int delIndex = -1;
        for (int i = 0; i < monsterInBattleQueue.Count; i++)
        {
            if (monsterInBattleQueue[i] == monsterDeployItem)
            {
                delIndex = i;
                break;
            }
        }

        if (delIndex >= 0)
        {
            monsterInBattleQueue.RemoveAt(delIndex);

            monsterDeployItem.transform.position = 10000 * Vector3.one;
            monsterDeployItem.gameObject.SetActive(false);

        }

    }

    /// <summary>
    /// Appends after any null padding. For example, a queue [A, null] plus B puts B at index 2, so
    /// it goes to DeployPositions[2].
    /// </summary>
    public void AddAMonsterIntoQueue (MonsterDeployItem monsterDeployItem)
    {

        monsterInBattleQueue.Add(monsterDeployItem);
        Rearrange();
    }

    /// <summary>
    /// The index must be between 0 and Count, and this overload does not call Rearrange.
    /// </summary>
    public void AddAMonsterIntoQueue(MonsterDeployItem monsterDeployItem, int index)
    {

        monsterInBattleQueue.Insert(index, monsterDeployItem);
    }

    /// <summary>
    /// Each queued item and its model move to the deploy position with the same index. Sorting
    /// order follows the index: 0–3 get 7, even 4–10 get 8, odd 5–11 get 6, and 12 or more keep
    /// their order. Each model needs a MeshRenderer.
    /// </summary>
    public void Rearrange()
    {
        for (int i = 0; i < monsterInBattleQueue.Count; i++)
        {
            Transform monsterT;
            if (monsterInBattleQueue[i] != null)
            {
                monsterT = monsterInBattleQueue[i].transform;
            }
            else
            {
                continue;
            }

            if (monsterT != null)
            {
                monsterT.position = DeployPositions[i].position;
                monsterT.GetComponent<MonsterDeployItem>().modelMonster.transform.position = DeployPositions[i].position;
                switch (i)
                {
                    case 4:
                    case 6:
                    case 8:
                    case 10:
                        monsterT.GetComponent<MonsterDeployItem>().modelMonster.GetComponent<MeshRenderer>().sortingOrder = 8;
                        break;
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        monsterT.GetComponent<MonsterDeployItem>().modelMonster.GetComponent<MeshRenderer>().sortingOrder = 7;
                        break;
                    case 5:
                    case 7:
                    case 9:
                    case 11:
                        monsterT.GetComponent<MonsterDeployItem>().modelMonster.GetComponent<MeshRenderer>().sortingOrder = 6;
                        break;
                    default:
                        break;
                }

                monsterT.gameObject.SetActive(true);
            }
        }
    }


    /// <summary>
    /// The pop happens only when a DeployViewContext is on top, so a tap while another context is
    /// on top leaves the stack as it is.
    /// </summary>
    public void Quit()
    {
        quitTime++;
		DeployViewContext deployViewContext = Singleton<ContextManager>.Instance.PeekOrNull () as DeployViewContext;
		if (deployViewContext != null) {
			Singleton<ContextManager>.Instance.Pop ();
		}
    }
}
