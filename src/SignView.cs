/*
 * Seven-slot daily sign-in panel driven by the "DailyGift" claim timer. InitOnce first runs
 * GetElements, which binds the day buttons, masks and yellow markers from the inspector arrays and
 * fills each slot's reward icon and count from GameData's sign-in list. It then runs SetActive,
 * which wires one claim handler per slot. Each OnEnter calls ButtonRefs to draw every slot as
 * claimed, claimable or locked from the timer's ContinuePeriods and IsReady. A claim grants the
 * reward at index (ContinuePeriods + 1) % 7 to the first profile and then calls Claim on the
 * timer. OnExit destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using System.Collections.Generic;

public class SignView : BaseView
{
    Transform m_transform;
    private Text title;
    private GameObject titleImg;
    private Button btn_close;
    /// <summary>
    /// Taken from GameData.Instance.signInDataList; entry i describes slot i, so the list needs an
    /// entry for every day button.
    /// </summary>
    private List<SignInData> signInDataList;

    //列表引用
    public Button[] btns_daies;
    public Transform[] masks;
    public Transform[] yellows;
    public Sprite blue;

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        // GetElements must run first, because it assigns day1 to day7, which SetActive
        // dereferences to attach its listeners.
        GetElements();
        SetActive();
    }

    /// <summary>
    /// Aliases for btns_daies[0] to btns_daies[6], assigned in GetElements, so each claim handler
    /// can reach its own slot by name.
    /// </summary>
    private Button day1,
                   day2,
                   day3,
                   day4,
                   day5,
                   day6,
                   day7;

    /// <summary>
    /// Aliases for masks[0] to masks[6]; a handler scales its own mask to one when its slot is
    /// claimed.
    /// </summary>
    private Transform mask1,
                      mask2,
                      mask3,
                      mask4,
                      mask5,
                      mask6,
                      mask7;

    /// <summary>
    /// Aliases for yellows[0] to yellows[6], scaled the same way as the masks.
    /// </summary>
    private Transform yellow1,
                      yellow2,
                      yellow3,
                      yellow4,
                      yellow5,
                      yellow6,
                      yellow7;

    private void SetActive()
    {
        Debugx.Log("SetActive");
        // Existing listeners are cleared first, so running SetActive again does not stack a second
        // claim handler on any button.
        day1.onClick.RemoveAllListeners();
        day2.onClick.RemoveAllListeners();
        day3.onClick.RemoveAllListeners();
        day4.onClick.RemoveAllListeners();
        day5.onClick.RemoveAllListeners();
        day6.onClick.RemoveAllListeners();
        day7.onClick.RemoveAllListeners();
        day1.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");


            // The clicked slot is made non-interactable, and its mask and yellow marker are shown
            // at full scale before any reward is applied.
            day1.interactable = false;
            mask1.transform.localScale = Vector3.one;
            yellow1.transform.localScale = Vector3.one;
            ClaimTimerObject cto = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
            // The reward slot comes from the timer, not from the clicked button: ContinuePeriods 2
            // gives day (2 + 1) % 7 = 3, the fourth entry, and 6 wraps to 0.
            int continueDayNumber = cto.ContinuePeriods;
            int day = (continueDayNumber + 1) % 7;
            // A goldCount other than -1 adds that many coins to the first profile; otherwise the
            // diamondCount value, as a string, is passed to Add on AlreadyOwnedMonster and the
            // returned value replaces the old one.
            if (signInDataList[day].goldCount != -1) //金币
            {
                GameData.Instance.profileList[0].Coins += signInDataList[day].goldCount;
            }
            else
            {
                GameData.Instance.profileList[0].AlreadyOwnedMonster = GameData.Instance.profileList[0].AlreadyOwnedMonster.Add(signInDataList[day].diamondCount.ToString());
            }
            // The outline recolour targets btns_daies[day], the computed reward slot, and uses the
            // same colour that ButtonRefs gives claimed slots.
            btns_daies[day].transform.Find("Text_day").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
            btns_daies[day].transform.Find("Text_coin").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
            // Claim runs last, after day has been read from ContinuePeriods, so the reward index
            // reflects the count before this claim.
            cto.Claim();
        });

        // Same steps as the first handler, but the second slot (index 1) is locked and marked; the
        // reward index still comes from ContinuePeriods.
        day2.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");


            day2.interactable = false;
            mask2.transform.localScale = Vector3.one;
            yellow2.transform.localScale = Vector3.one;
            ClaimTimerObject cto = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
            int continueDayNumber = cto.ContinuePeriods;
            int day = (continueDayNumber + 1) % 7;
            if (signInDataList[day].goldCount != -1) //金币
            {
                GameData.Instance.profileList[0].Coins += signInDataList[day].goldCount;
            }
            else
            {
                GameData.Instance.profileList[0].AlreadyOwnedMonster = GameData.Instance.profileList[0].AlreadyOwnedMonster.Add(signInDataList[day].diamondCount.ToString());
            }
            btns_daies[day].transform.Find("Text_day").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
            btns_daies[day].transform.Find("Text_coin").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
            cto.Claim();
        });
        // Same steps for the third slot (index 2).
        day3.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");


            day3.interactable = false;
            mask3.transform.localScale = Vector3.one;
            yellow3.transform.localScale = Vector3.one;
            ClaimTimerObject cto = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
            int continueDayNumber = cto.ContinuePeriods;
            int day = (continueDayNumber + 1) % 7;
            if (signInDataList[day].goldCount != -1) //金币
            {
                GameData.Instance.profileList[0].Coins += signInDataList[day].goldCount;
            }
            else
            {
                GameData.Instance.profileList[0].AlreadyOwnedMonster = GameData.Instance.profileList[0].AlreadyOwnedMonster.Add(signInDataList[day].diamondCount.ToString());
            }
            btns_daies[day].transform.Find("Text_day").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
            btns_daies[day].transform.Find("Text_coin").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
            cto.Claim();
        });
        // Same steps for the fourth slot (index 3).
        day4.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");


            day4.interactable = false;
            mask4.transform.localScale = Vector3.one;
            yellow4.transform.localScale = Vector3.one;
            ClaimTimerObject cto = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
            int continueDayNumber = cto.ContinuePeriods;
            int day = (continueDayNumber + 1) % 7;
            if (signInDataList[day].goldCount != -1) //金币
            {
                GameData.Instance.profileList[0].Coins += signInDataList[day].goldCount;
            }
            else
            {
                GameData.Instance.profileList[0].AlreadyOwnedMonster = GameData.Instance.profileList[0].AlreadyOwnedMonster.Add(signInDataList[day].diamondCount.ToString());
            }
            btns_daies[day].transform.Find("Text_day").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
            btns_daies[day].transform.Find("Text_coin").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
            cto.Claim();
        });
        // Same steps for the fifth slot (index 4).
        day5.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");


            day5.interactable = false;
            mask5.transform.localScale = Vector3.one;
            yellow5.transform.localScale = Vector3.one;
            ClaimTimerObject cto = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
            int continueDayNumber = cto.ContinuePeriods;
            int day = (continueDayNumber + 1) % 7;
            if (signInDataList[day].goldCount != -1) //金币
            {
                GameData.Instance.profileList[0].Coins += signInDataList[day].goldCount;
            }
            else
            {
                GameData.Instance.profileList[0].AlreadyOwnedMonster = GameData.Instance.profileList[0].AlreadyOwnedMonster.Add(signInDataList[day].diamondCount.ToString());
            }
            btns_daies[day].transform.Find("Text_day").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
            btns_daies[day].transform.Find("Text_coin").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
            cto.Claim();
        });
        // Same steps for the sixth slot (index 5).
        day6.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");


            day6.interactable = false;
            mask6.transform.localScale = Vector3.one;
            yellow6.transform.localScale = Vector3.one;
            ClaimTimerObject cto = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
            int continueDayNumber = cto.ContinuePeriods;
            int day = (continueDayNumber + 1) % 7;
            if (signInDataList[day].goldCount != -1) //金币
            {
                GameData.Instance.profileList[0].Coins += signInDataList[day].goldCount;
            }
            else
            {
                GameData.Instance.profileList[0].AlreadyOwnedMonster = GameData.Instance.profileList[0].AlreadyOwnedMonster.Add(signInDataList[day].diamondCount.ToString());
            }
            btns_daies[day].transform.Find("Text_day").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
            btns_daies[day].transform.Find("Text_coin").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
            cto.Claim();
        });
        // The seventh slot repeats the same steps. Before Claim, it also stores 1 under the
        // "dailygiftend" PlayerPrefs key and posts the DAILYGIFT_END notification with this view
        // as the sender.
        day7.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");


            day7.interactable = false;
            mask7.transform.localScale = Vector3.one;
            yellow7.transform.localScale = Vector3.one;
            ClaimTimerObject cto = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
            int continueDayNumber = cto.ContinuePeriods;
            int day = (continueDayNumber + 1) % 7;
            if (signInDataList[day].goldCount != -1) //金币
            {
                GameData.Instance.profileList[0].Coins += signInDataList[day].goldCount;
            }
            else
            {
                GameData.Instance.profileList[0].AlreadyOwnedMonster = GameData.Instance.profileList[0].AlreadyOwnedMonster.Add(signInDataList[day].diamondCount.ToString());
            }
            btns_daies[day].transform.Find("Text_day").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
            btns_daies[day].transform.Find("Text_coin").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
            PlayerPrefs.SetInt("dailygiftend", 1);
            Singleton<XJEventManager>.Instance.PostNotification("DAILYGIFT_END", this, System.EventArgs.Empty);
            cto.Claim();
        });
    }

    //根据天数刷新按钮状态。
    public void ButtonRefs()
    {
        Debugx.Log("ButtonRefs");
        // Refresh is called before ContinuePeriods and IsReady are read, so the slots are drawn
        // from the timer's refreshed state.
        ClaimTimerObject cto = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
        cto.Refresh();
        int continueDays = cto.ContinuePeriods;

        //显示过去以及当前
        continueDays %= 7;
        // A whole week claimed and the next period ready starts again at day one, the day the
        // claim handlers grant for (6+1)%7.
        if (continueDays == 6 && cto.IsReady)
        {
            continueDays = -1;
        }
        // Each slot falls into one of three cases. With continueDays 2 and the timer ready, slots
        // 0 to 2 are claimed (mask shown, Button disabled), slot 3 is claimable and slots 4 to 6
        // stay locked. After the weekly reset to -1, no slot is claimed and slot 0 is the
        // claimable one.
        for (int i = 0; i < btns_daies.Length; i++)
        {
            if (i <= continueDays)
            {
                masks[i].localScale = Vector3.one;
                // enabled switches off the Button component itself, which is separate from the
                // interactable flag that the claim handlers and the final loop set.
                btns_daies[i].enabled = false;
                yellows[i].localScale = Vector3.one;
                btns_daies[i].transform.Find("Text_day").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
                btns_daies[i].transform.Find("Text_coin").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
            }
            else if (i == (continueDays + 1))
            {
                masks[i].localScale = Vector3.zero;
                btns_daies[i].enabled = true;
                yellows[i].localScale = Vector3.zero;
                btns_daies[i].transform.Find("Text_day").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(30, 90, 184);
                btns_daies[i].transform.Find("Text_coin").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(30, 90, 184);

                // When the timer is not ready, the slot after the last claimed one is drawn as
                // locked. With continueDays 2 and IsReady false, slot 3 gets the claimed outline
                // colour, a disabled Button and a visible yellow marker.
                if (!cto.IsReady && continueDays != -1)
                {
                    btns_daies[i].transform.Find("Text_day").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
                    btns_daies[i].transform.Find("Text_coin").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);

                    btns_daies[i].enabled = false;

                    yellows[i].localScale = Vector3.one;
                }
            }
            else
            {
                // Slots beyond the claimable one show no mask but do show the yellow marker and
                // the claimed outline colour, with the Button disabled.
                btns_daies[i].enabled = false;
                masks[i].localScale = Vector3.zero;
                yellows[i].localScale = Vector3.one;
                btns_daies[i].transform.Find("Text_day").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);
                btns_daies[i].transform.Find("Text_coin").GetComponent<Outline>().effectColor = ExtensionMethods.newColor(197, 102, 12);


            }
        }

        // While the timer is not ready, every slot from index 1 on is also made non-interactable
        // with its yellow marker shown; slot 0 keeps what the cases above set.
        if (!cto.IsReady)
        {
            for (int i = 1; i < btns_daies.Length; i++)
            {
                yellows[i].localScale = Vector3.one;
                btns_daies[i].interactable = false;
            }
            return;
        }
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
        // ButtonRefs runs on each entry, after the object is activated, so the slots reflect the
        // timer at the moment the panel opens.
        ButtonRefs();
    }
    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // The object is destroyed rather than hidden, so this instance and the listeners added in
        // InitOnce end with the exit.
        Destroy(gameObject);
    }
    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    private void GetElements()
    {

        m_transform = transform;
        title = m_transform.Find("box/box_title/Text").GetComponent<Text>();
        titleImg = m_transform.Find("box/box_title/Image").gameObject;
        btn_close = m_transform.Find("box/Button_close").GetComponent<Button>();
        // The list is read by reference from GameData, and its order must match the button order
        // because entry i fills btns_daies[i].
        signInDataList = GameData.Instance.signInDataList;
        // The fixed indices 0 to 6 require all three inspector arrays to hold at least seven
        // elements.
        day1 = btns_daies[0];
        day2 = btns_daies[1];
        day3 = btns_daies[2];
        day4 = btns_daies[3];
        day5 = btns_daies[4];
        day6 = btns_daies[5];
        day7 = btns_daies[6];
        mask1 = masks[0];
        mask2 = masks[1];
        mask3 = masks[2];
        mask4 = masks[3];
        mask5 = masks[4];
        mask6 = masks[5];
        mask7 = masks[6];
        yellow1 = yellows[0];
        yellow2 = yellows[1];
        yellow3 = yellows[2];
        yellow4 = yellows[3];
        yellow5 = yellows[4];
        yellow6 = yellows[5];
        yellow7 = yellows[6];

        for (int i = 0; i < btns_daies.Length; i++)
        {
            // A diamondCount of -1 marks a coin reward: the label shows "x" plus goldCount, and
            // the icon comes from sprite collection 0 at the index parsed from icon. Other rewards
            // always show "x1" and use collection 1 at the parsed icon minus 100, so an icon of
            // "103" selects sprite 3.
            if (signInDataList[i].diamondCount == -1)       //金币
            {
                btns_daies[i].transform.Find("Text_coin").GetComponent<Text>().text = "x" + signInDataList[i].goldCount.ToString();
                // int.Parse throws a FormatException if icon is not a plain integer, which would
                // end GetElements before the close button is wired.
                btns_daies[i].transform.Find("diamonds").GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[0].spriteList[int.Parse(signInDataList[i].icon)];
                btns_daies[i].transform.Find("diamonds").GetComponent<Image>().SetNativeSize();
            }
            else
            {
                btns_daies[i].transform.Find("Text_coin").GetComponent<Text>().text = "x" + 1;
                btns_daies[i].transform.Find("diamonds").GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[int.Parse(signInDataList[i].icon) - 100];

                btns_daies[i].transform.Find("diamonds").GetComponent<Image>().SetNativeSize();
            }
        }

        btn_close.onClick.AddListener(() =>
          {
              AudioManager.Instance.PlayTone("UI_Click");
              // Closing plays the click tone and pops this context from the ContextManager stack.
              ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Pop();
          });
    }
}
