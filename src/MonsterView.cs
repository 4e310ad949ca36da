/// <summary>
/// Builds a roster screen of 25 monster buttons, each tied to a fixed id, plus a close button, and
/// sends clicks into the shared context stack. InitOnce runs Init first, which caches every button
/// by its path under this transform. It then runs Register, which fills each button's frame and
/// portrait from the shared sprite configuration, sizes them to their sprites and attaches click
/// handlers. Register depends on the fields Init has set. A monster click plays the click tone and
/// pushes a MonsterInfoViewContext carrying a string id, while the close button pops the current
/// context. OnExit destroys the whole GameObject, so this instance is gone once it leaves.
/// </summary>
public class MonsterView : ZendaRa.BaseView
{
    //--------------------------------------------------------------
    // UI组件成员定义
    private UnityEngine.UI.Button closeBtn;
    /// <summary>
    /// buttonMonster0 through buttonMonster24 are numbered across the groups from qualityObj5 down
    /// to qualityObj1, so a field's number is neither its group nor its child name; for example
    /// buttonMonster13 is qualityObj2/quality/Monster1. The same number picks the portrait sprite
    /// and the id passed on click.
    /// </summary>
    private UnityEngine.UI.Button buttonMonster0;
    private UnityEngine.UI.Button buttonMonster1;
    private UnityEngine.UI.Button buttonMonster2;
    private UnityEngine.UI.Button buttonMonster3;
    private UnityEngine.UI.Button buttonMonster4;
    private UnityEngine.UI.Button buttonMonster5;
    private UnityEngine.UI.Button buttonMonster6;
    private UnityEngine.UI.Button buttonMonster7;
    private UnityEngine.UI.Button buttonMonster8;
    private UnityEngine.UI.Button buttonMonster9;
    private UnityEngine.UI.Button buttonMonster10;
    private UnityEngine.UI.Button buttonMonster11;
    private UnityEngine.UI.Button buttonMonster12;
    private UnityEngine.UI.Button buttonMonster13;
    private UnityEngine.UI.Button buttonMonster14;
    private UnityEngine.UI.Button buttonMonster15;
    private UnityEngine.UI.Button buttonMonster16;
    private UnityEngine.UI.Button buttonMonster17;
    private UnityEngine.UI.Button buttonMonster18;
    private UnityEngine.UI.Button buttonMonster19;
    private UnityEngine.UI.Button buttonMonster20;
    private UnityEngine.UI.Button buttonMonster21;
    private UnityEngine.UI.Button buttonMonster22;
    private UnityEngine.UI.Button buttonMonster23;
    private UnityEngine.UI.Button buttonMonster24;

    //--------------------------------------------------------------
    // UI组件窗口和监听部分定义

    public override void InitOnce(ZendaRa.BaseContext context)
    {
        // The base call runs before the lookups and wiring. Init must come before Register,
        // because Register dereferences every field Init assigns and would throw a
        // NullReferenceException on the first one still unset.
        base.InitOnce(context);
        Init();
        Register();
    }

    public override void OnEnter(ZendaRa.BaseContext context)
    {
        // Nothing is refreshed on entry; sprites and listeners are set only in Register, which
        // this class calls only from InitOnce.
        base.OnEnter(context);
    }

    public override void OnExit(ZendaRa.BaseContext context)
    {
        base.OnExit(context);
        // Destroying the GameObject takes the cached buttons and their listeners with it. Unity
        // completes the destroy after the current frame's update, so the object still exists for
        // the rest of this frame.
        UnityEngine.Object.Destroy(gameObject);
    }

    public override void OnPause(ZendaRa.BaseContext context)
    {
        // Pausing only forwards to the base class; this class disables no button, so it changes
        // nothing about their interactivity itself.
        base.OnPause(context);
    }

    public override void OnResume(ZendaRa.BaseContext context)
    {
        // Resuming likewise restores nothing of its own, since pausing changed nothing here.
        base.OnResume(context);
    }

    //--------------------------------------------------------------
    // private function

    private void Init()
    {
        // Each path is relative to this view's transform. Find returns null when a node is renamed
        // or missing, and the chained GetComponent call then throws, so the prefab hierarchy and
        // these strings must change together.
        closeBtn = transform.Find("button_close").GetComponent<UnityEngine.UI.Button>();
        // qualityObj5 holds two slots (buttons 0–1), qualityObj4 four (2–5), qualityObj3 seven
        // (6–12), qualityObj2 seven (13–19) and qualityObj1 five (20–24), 25 in all. Child names
        // restart at Monster1 in each group.
        buttonMonster0 = transform.Find("qualityObj5/quality/Monster1").GetComponent<UnityEngine.UI.Button>();
        buttonMonster1 = transform.Find("qualityObj5/quality/Monster2").GetComponent<UnityEngine.UI.Button>();
        buttonMonster2 = transform.Find("qualityObj4/quality/Monster1").GetComponent<UnityEngine.UI.Button>();
        buttonMonster3 = transform.Find("qualityObj4/quality/Monster2").GetComponent<UnityEngine.UI.Button>();
        buttonMonster4 = transform.Find("qualityObj4/quality/Monster3").GetComponent<UnityEngine.UI.Button>();
        buttonMonster5 = transform.Find("qualityObj4/quality/Monster4").GetComponent<UnityEngine.UI.Button>();
        // The qualityObj3 group begins here with seven children, Monster1 to Monster7. These match
        // the seven frames Register sets to spriteList[2].
        buttonMonster6 = transform.Find("qualityObj3/quality/Monster1").GetComponent<UnityEngine.UI.Button>();
        buttonMonster7 = transform.Find("qualityObj3/quality/Monster2").GetComponent<UnityEngine.UI.Button>();
        buttonMonster8 = transform.Find("qualityObj3/quality/Monster3").GetComponent<UnityEngine.UI.Button>();
        buttonMonster9 = transform.Find("qualityObj3/quality/Monster4").GetComponent<UnityEngine.UI.Button>();
        buttonMonster10 = transform.Find("qualityObj3/quality/Monster5").GetComponent<UnityEngine.UI.Button>();
        buttonMonster11 = transform.Find("qualityObj3/quality/Monster6").GetComponent<UnityEngine.UI.Button>();
        buttonMonster12 = transform.Find("qualityObj3/quality/Monster7").GetComponent<UnityEngine.UI.Button>();
        buttonMonster13 = transform.Find("qualityObj2/quality/Monster1").GetComponent<UnityEngine.UI.Button>();
        buttonMonster14 = transform.Find("qualityObj2/quality/Monster2").GetComponent<UnityEngine.UI.Button>();
        buttonMonster15 = transform.Find("qualityObj2/quality/Monster3").GetComponent<UnityEngine.UI.Button>();
        buttonMonster16 = transform.Find("qualityObj2/quality/Monster4").GetComponent<UnityEngine.UI.Button>();
        buttonMonster17 = transform.Find("qualityObj2/quality/Monster5").GetComponent<UnityEngine.UI.Button>();
        buttonMonster18 = transform.Find("qualityObj2/quality/Monster6").GetComponent<UnityEngine.UI.Button>();
        buttonMonster19 = transform.Find("qualityObj2/quality/Monster7").GetComponent<UnityEngine.UI.Button>();
        // qualityObj1 is looked up last even though its frame index, 4, is the highest, because
        // the lookups run through the group numbers downward.
        buttonMonster20 = transform.Find("qualityObj1/quality/Monster1").GetComponent<UnityEngine.UI.Button>();
        buttonMonster21 = transform.Find("qualityObj1/quality/Monster2").GetComponent<UnityEngine.UI.Button>();
        buttonMonster22 = transform.Find("qualityObj1/quality/Monster3").GetComponent<UnityEngine.UI.Button>();
        buttonMonster23 = transform.Find("qualityObj1/quality/Monster4").GetComponent<UnityEngine.UI.Button>();
        buttonMonster24 = transform.Find("qualityObj1/quality/Monster5").GetComponent<UnityEngine.UI.Button>();
    }

    /// <summary>
    /// Register makes four passes over the 25 buttons, looking up each "box" and "Photo" child
    /// Image again rather than caching it, and only then attaches listeners. It reads
    /// ZendaRaData.Instance.spriteCollectionConfig, so that config must be loaded before InitOnce
    /// runs. A missing child, or a short sprite list, throws before any listener is added, which
    /// leaves every button, the close button included, without a handler.
    /// </summary>
    private void Register()
    {
        //界面背景边框按品质读取
        buttonMonster0.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[0];
        // Frames come from collection 4, indexed by group: the index is 5 minus the qualityObj
        // number, so the two qualityObj5 buttons both take spriteList[0].
        buttonMonster1.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[0];
        // The four qualityObj4 buttons, 2 through 5, share spriteList[1] (5 − 4 = 1).
        buttonMonster2.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[1];
        buttonMonster3.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[1];
        buttonMonster4.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[1];
        buttonMonster5.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[1];
        // The qualityObj3 buttons, 6 through 12, share spriteList[2]. The number of lines here
        // must match the seven children found in Init.
        buttonMonster6.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[2];
        buttonMonster7.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[2];
        buttonMonster8.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[2];
        buttonMonster9.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[2];
        buttonMonster10.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[2];
        buttonMonster11.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[2];
        buttonMonster12.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[2];
        // The qualityObj2 buttons, 13 through 19, take spriteList[3]; for buttonMonster13 at
        // qualityObj2, 5 − 2 = 3.
        buttonMonster13.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[3];
        buttonMonster14.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[3];
        buttonMonster15.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[3];
        buttonMonster16.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[3];
        buttonMonster17.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[3];
        buttonMonster18.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[3];
        buttonMonster19.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[3];
        // The qualityObj1 buttons, 20 through 24, take spriteList[4]. This is the highest index
        // read, so collection 4 needs at least five sprites and uiSpriteCollectionList at least
        // five collections.
        buttonMonster20.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[4];
        buttonMonster21.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[4];
        buttonMonster22.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[4];
        buttonMonster23.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[4];
        buttonMonster24.transform.Find("box").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[4];
        //还原尺寸
        buttonMonster0.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        // SetNativeSize resizes each Image's RectTransform to its sprite's own pixel size, so
        // these calls must follow the sprite assignments above. Run earlier, they would size each
        // frame to whatever sprite the prefab held. Frames of different groups can therefore end
        // up different sizes.
        buttonMonster1.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster2.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster3.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster4.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster5.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster6.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster7.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster8.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster9.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster10.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster11.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster12.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster13.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster14.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster15.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster16.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster17.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster18.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster19.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster20.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster21.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster22.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster23.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster24.transform.Find("box").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        //角色头像初始化
        buttonMonster0.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[0];
        // Portraits come from collection 1 at the button's own number, so buttonMonster i takes
        // spriteList[i]. That list needs at least 25 entries, and its order must follow the button
        // numbering, not the group layout.
        buttonMonster1.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[1];
        buttonMonster2.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[2];
        buttonMonster3.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[3];
        buttonMonster4.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[4];
        buttonMonster5.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[5];
        buttonMonster6.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[6];
        buttonMonster7.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[7];
        buttonMonster8.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[8];
        buttonMonster9.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[9];
        buttonMonster10.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[10];
        buttonMonster11.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[11];
        buttonMonster12.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[12];
        buttonMonster13.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[13];
        buttonMonster14.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[14];
        buttonMonster15.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[15];
        buttonMonster16.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[16];
        buttonMonster17.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[17];
        buttonMonster18.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[18];
        buttonMonster19.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[19];
        buttonMonster20.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[20];
        buttonMonster21.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[21];
        buttonMonster22.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[22];
        buttonMonster23.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[23];
        buttonMonster24.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[24];
        //还原尺寸
        buttonMonster0.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        // Portrait sizing also comes after assignment, for the same reason as the frames: each
        // Image takes the size of the sprite it holds at the moment of the call.
        buttonMonster1.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster2.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster3.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster4.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster5.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster6.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster7.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster8.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster9.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster10.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster11.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster12.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster13.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster14.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster15.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster16.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster17.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster18.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster19.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster20.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster21.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster22.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster23.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        buttonMonster24.transform.Find("Photo").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        // AddListener adds to whatever handlers a button already has rather than replacing them,
        // so each button ends up with one handler only because Register runs once per instance
        // here. A second call would make each click fire twice.
        closeBtn.onClick.AddListener(OnClickClose);
        // Handler i is bound to buttonMonster i by hand, so reordering either list changes which
        // id a button opens.
        buttonMonster0.onClick.AddListener(OnClickMonster0);
        buttonMonster1.onClick.AddListener(OnClickMonster1);
        buttonMonster2.onClick.AddListener(OnClickMonster2);
        buttonMonster3.onClick.AddListener(OnClickMonster3);
        buttonMonster4.onClick.AddListener(OnClickMonster4);
        buttonMonster5.onClick.AddListener(OnClickMonster5);
        buttonMonster6.onClick.AddListener(OnClickMonster6);
        buttonMonster7.onClick.AddListener(OnClickMonster7);
        buttonMonster8.onClick.AddListener(OnClickMonster8);
        buttonMonster9.onClick.AddListener(OnClickMonster9);
        buttonMonster10.onClick.AddListener(OnClickMonster10);
        buttonMonster11.onClick.AddListener(OnClickMonster11);
        buttonMonster12.onClick.AddListener(OnClickMonster12);
        buttonMonster13.onClick.AddListener(OnClickMonster13);
        buttonMonster14.onClick.AddListener(OnClickMonster14);
        buttonMonster15.onClick.AddListener(OnClickMonster15);
        buttonMonster16.onClick.AddListener(OnClickMonster16);
        buttonMonster17.onClick.AddListener(OnClickMonster17);
        buttonMonster18.onClick.AddListener(OnClickMonster18);
        buttonMonster19.onClick.AddListener(OnClickMonster19);
        buttonMonster20.onClick.AddListener(OnClickMonster20);
        buttonMonster21.onClick.AddListener(OnClickMonster21);
        buttonMonster22.onClick.AddListener(OnClickMonster22);
        buttonMonster23.onClick.AddListener(OnClickMonster23);
        buttonMonster24.onClick.AddListener(OnClickMonster24);
    }

    /// <summary>
    /// The tone is requested before the pop, so it is issued before any exit handling the pop sets
    /// off in the context manager.
    /// </summary>
    private void OnClickClose()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Pop();
    }

    /// <summary>
    /// Every monster handler has this shape: tone first, then a new MonsterInfoViewContext pushed
    /// with an id string equal to 100 plus the button number. So buttonMonster0 gives "100" and
    /// buttonMonster24 gives "124". A new context object is built on every click, so two clicks
    /// push two contexts.
    /// </summary>
    private void OnClickMonster0()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("100"));
    }

    private void OnClickMonster1()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("101"));
    }

    private void OnClickMonster2()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        // buttonMonster2 is the first qualityObj4 slot, yet its id is "102": ids follow the button
        // number, not the group or the child name.
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("102"));
    }

    private void OnClickMonster3()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("103"));
    }

    private void OnClickMonster4()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("104"));
    }

    private void OnClickMonster5()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("105"));
    }

    private void OnClickMonster6()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        // buttonMonster6 is the first qualityObj3 slot; 100 + 6 gives "106".
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("106"));
    }

    private void OnClickMonster7()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("107"));
    }

    private void OnClickMonster8()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("108"));
    }

    private void OnClickMonster9()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("109"));
    }

    private void OnClickMonster10()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        // Each id is a literal string rather than computed, so renumbering a button does not
        // update it; here 100 + 10 matches "110".
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("110"));
    }

    private void OnClickMonster11()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("111"));
    }

    private void OnClickMonster12()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("112"));
    }

    private void OnClickMonster13()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        // qualityObj2 starts at buttonMonster13, so that group's Monster1 child opens "113".
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("113"));
    }

    private void OnClickMonster14()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("114"));
    }

    private void OnClickMonster15()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("115"));
    }

    private void OnClickMonster16()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("116"));
    }

    private void OnClickMonster17()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("117"));
    }

    private void OnClickMonster18()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("118"));
    }

    private void OnClickMonster19()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("119"));
    }

    private void OnClickMonster20()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        // qualityObj1 starts at buttonMonster20, which opens "120" and carries the frame from
        // spriteList[4].
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("120"));
    }

    private void OnClickMonster21()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("121"));
    }

    private void OnClickMonster22()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("122"));
    }

    private void OnClickMonster23()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("123"));
    }

    private void OnClickMonster24()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        // Last slot: 100 + 24 gives "124", matching portrait spriteList[24], the highest portrait
        // index Register reads.
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new MonsterInfoViewContext("124"));
    }
}
