/*
 * Shows the chapter and stage map. One chapter button is cloned per chapter data entry, and a
 * fixed set of dungeon buttons is relabelled, unlocked and moved for whichever chapter is
 * selected. InitOnce runs GetUIComponents, GetGameData and InitUIComponents in that order, because
 * the chapter buttons and highestChapter must exist before the first page opens. Setting
 * CurrentPage clears the old highlight and calls ChangePage, which compares stage IDs with the
 * first profile's GameLevel. A stage click saves its ID and pushes a DungeonInfoContext.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class MapView : BaseView
{
    public List<Transform> maps;
    public static MapView Instance;
    public Image backGround;
    public GameObject chapterPrefab;
    public Button quitButton;

    private int currentPage;
    public int highestChapter;
    private int chapterCount;
    public List<Button> dungeonList = new List<Button>();
    public List<Button> chapterList = new List<Button>();
    private string currentDungeonID;
    private int currentDungeonIndex;
    private int currentHighChapter;
    private string currentStageId;

    public string fightStageId;




    public int CurrentPage
    {
        get
        {
            return currentPage;
        }
        // The old page's highlight is turned off before currentPage changes, which means
        // chapterList must not be empty even on the first set. The click handlers make the old
        // button interactable again, since ChangePage disables the selected one.
        set
        {
            chapterList[currentPage].transform.Find("HighLight").gameObject.SetActive(false);
            currentPage = value;
            ChangePage(currentPage);


        }
    }

    private void Awake()
    {
        Instance = this;
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        GetUIComponents();
        GetGameData();
        InitUIComponents();
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Destroy(gameObject);
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    private void ChangePage(int page)
    {
        chapterList[page].interactable = false;
        chapterList[page].transform.Find("HighLight").gameObject.SetActive(true);
        // Chapters before the one that holds the current level have every stage shown as cleared
        // and open.
        if (page < highestChapter)
        {
            for (int i = 0; i < dungeonList.Count; i++)
            {
                // Each chapter needs at least as many stage IDs as there are dungeon buttons.
                // tempID is declared inside the loop so that each listener captures its own ID.
                string tempID = GameData.Instance.chapterDataList[page].chapterList[i];
                dungeonList[i].GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[5].spriteList[0];
                dungeonList[i].interactable = true;
                dungeonList[i].transform.Find("Text").GetComponent<Text>().text = (i + 1).ToString();
                dungeonList[i].transform.Find("Text").GetComponent<Text>().font = ZendaRaData.Instance.fontConfig.fontObjectDictionary["Blue"].font;
                // Old listeners are removed first because the same buttons are reused for every
                // chapter.
                dungeonList[i].onClick.RemoveAllListeners();
                dungeonList[i].onClick.AddListener(() => { GoToDungeon(tempID); });
            }
        }
        else
        {
            // In the current chapter, stages are walked in order. IDs below GameLevel are cleared,
            // the one equal to it gets the second sprite and a purple font, and every button after
            // it is disabled with no label. With GameLevel "1003" and IDs "1001", "1002", "1003",
            // "1004", the result is two cleared, one current and one locked.
            bool changeNumber = false;
            for (int i = 0; i < dungeonList.Count; i++)
            {
                if (changeNumber)
                {
                    dungeonList[i].interactable = false;
                    dungeonList[i].transform.Find("Text").GetComponent<Text>().text = string.Empty;
                }
                else
                {
                    string tempID = GameData.Instance.chapterDataList[page].chapterList[i];
                    // This is a string comparison, so it matches numeric order only when the IDs
                    // have the same length. An ID above GameLevel that comes before the match
                    // leaves that button's state untouched.
                    int compareResult = tempID.CompareTo(GameData.Instance.profileList[0].GameLevel.ToString());
                    if (compareResult < 0)
                    {
                        dungeonList[i].interactable = true;
                        dungeonList[i].GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[5].spriteList[0];
                        dungeonList[i].onClick.RemoveAllListeners();
                        dungeonList[i].transform.Find("Text").GetComponent<Text>().text = (i + 1).ToString();
                        dungeonList[i].transform.Find("Text").GetComponent<Text>().font = ZendaRaData.Instance.fontConfig.fontObjectDictionary["Blue"].font;
                        dungeonList[i].onClick.AddListener(() => { GoToDungeon(tempID); });
                    }
                    else if (compareResult == 0)
                    {
                        dungeonList[i].interactable = true;
                        dungeonList[i].onClick.RemoveAllListeners();
                        dungeonList[i].GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[5].spriteList[1];
                        dungeonList[i].transform.Find("Text").GetComponent<Text>().text = (i + 1).ToString();
                        dungeonList[i].transform.Find("Text").GetComponent<Text>().font = ZendaRaData.Instance.fontConfig.fontObjectDictionary["Purple"].font;
                        dungeonList[i].onClick.AddListener(() => { GoToDungeon(tempID); });
                        changeNumber = true;
                    }
                }
            }
        }
        int Index;
        // A map value that fails to parse leaves Index at 0. The chosen map's children give the
        // button positions, and the same index picks the background sprite.
        int.TryParse(GameData.Instance.chapterDataList[page].map, out Index);
        for (int i = 0; i < maps[Index].childCount; ++i)
        {
            dungeonList[i].transform.position = maps[Index].GetChild(i).position;
        }

        backGround.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[6].spriteList[Index];
    }



    private void GetGameData()
    {
        // highestChapter ends as the last chapter whose list contains GameLevel, because break
        // leaves only the inner loop. If no chapter contains it, the field keeps its previous
        // value.
        chapterCount = GameData.Instance.chapterDataList.Count;
        currentDungeonID = GameData.Instance.profileList[0].GameLevel;
        for (int i = 0; i < chapterCount; i++)
        {
            for (int j = 0; j < GameData.Instance.chapterDataList[i].chapterList.Length; j++)
            {
                if (currentDungeonID == GameData.Instance.chapterDataList[i].chapterList[j])
                {
                    highestChapter = i;
                    break;
                }
            }
        }
    }

    private void GetUIComponents()
    {
        backGround = transform.findComponentInChildren<Image>("BackGround");

        for (int i = 0; i < transform.Find("MapList").childCount; i++)
        {
            maps.Add(transform.Find("MapList").GetChild(i));
        }


        quitButton = transform.findComponentInChildren<Button>("Button_close");
        for (int i = 0; i < transform.Find("DungeonsList").childCount; i++)
        {
            dungeonList.Add(transform.Find("DungeonsList").GetChild(i).findComponentInChildren<Button>("ActiveButton"));
        }
        chapterPrefab = transform.Find("CharacterListRect/mask/Content/ChapterPrefab").gameObject;
        // One clone is made per chapter data entry before the template is hidden, so the clones
        // keep the template's active state.
        for (int i = 0; i < GameData.Instance.chapterDataList.Count; i++)
        {
            GameObject chapter = Instantiate(chapterPrefab, transform.Find("CharacterListRect/mask/Content"));
            chapter.name = "Chapter" + i;
            chapterList.Add(chapter.GetComponent<Button>());
        }
        chapterPrefab.SetActive(false);
    }

    private void InitUIComponents()
    {
        Debugx.Log("highest character equals" + highestChapter);
        for (int i = 0; i < chapterList.Count; i++)
        {
            chapterList[i].transform.Find("Text").GetComponent<Text>().text = "CHAPTER" + (i + 1).ToString();
            // Chapters up to and including highestChapter are clickable and later ones are
            // disabled; both branches attach the same handler. tempCharpter gives each closure its
            // own index.
            if (i < highestChapter)
            {
                int tempCharpter = i;
                chapterList[i].interactable = true;
                chapterList[i].onClick.RemoveAllListeners();
                chapterList[i].onClick.AddListener(() =>
                {
                    chapterList[CurrentPage].interactable = true;
                    CurrentPage = tempCharpter;
                });
            }
            else if (i == highestChapter)
            {
                int tempCharpter = i;
                chapterList[i].interactable = true;
                chapterList[i].onClick.RemoveAllListeners();
                chapterList[i].onClick.AddListener(() =>
                {
                    chapterList[CurrentPage].interactable = true;
                    CurrentPage = tempCharpter;
                });
            }
            else
            {
                chapterList[i].interactable = false;
            }
        }
        // Opens the page of the player's current chapter through the setter, which reads
        // chapterList[0] at this point.
        CurrentPage = highestChapter;

        quitButton.onClick.AddListener(OnClickButtonReturn);
    }

    //直接跳转到关卡界面
    void GoToDungeon(string id)
    {
        Debugx.Log("Go to =======>" + id);
        // int.Parse throws on a non-numeric ID. The ID is saved before the dungeon info view is
        // pushed.
        PlayerPrefs.SetInt("CurrentFightStageID", int.Parse(id));
        Singleton<ContextManager>.Instance.Push(new DungeonInfoContext(id));
    }

    void OnClickButtonReturn()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Pop();
    }
    
}
