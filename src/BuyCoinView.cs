/*
 * Builds the diamond purchase screen. In InitOnce it reads the recharge list from GameData, and
 * entry i of that list fills Box_(i+1) in the prefab with a diamond count, an icon and an in-app
 * purchase product. It then wires the close button to pop the context stack. The list needs at
 * least six entries, and each rechargeId needs a matching key in iapProductDictionary. OnEnter
 * shows the object and OnExit destroys it.
 */
using System.Collections.Generic;
using DG.Tweening;
using ZendaRa;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using ZendaRaTool;

/// <summary>
/// 购买钻石界面
/// </summary>
public class BuyCoinView : BaseView
{
    /// <summary>
    /// Refers to the same list object as GameData.Instance.rechargeDataList. InitOnce reads indices
    /// 0 to 5 for the six boxes.
    /// </summary>
    private List<RechargeData> shopData;

    /// <summary>
    /// Buttons for Box_1 through Box_6, in that order. They are public, but InitOnce reassigns them
    /// from the hierarchy, so any values set in the inspector are replaced.
    /// </summary>
    public ButtonIap buttonIap;
    public ButtonIap buttonIap1;
    public ButtonIap buttonIap2;
    public ButtonIap buttonIap3;
    public ButtonIap buttonIap4;
    public ButtonIap buttonIap5;
    // 退出按钮变量
    private Button close;

    // 各项描述文本变量

    private Text goldCount1;
    private Text goldCount2;
    private Text goldCount3;
    private Text goldCount4;
    private Text goldCount5;
    private Text goldCount6;

    // 界面名称
    private Text title;

    /// <summary>
    /// InitOnce appends to this list, so after one call it holds six icons in box order.
    /// </summary>
    public List<Image> coinIcons = new List<Image>();

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// The base handling runs first, then the view's GameObject is made visible.
    /// </summary>
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // 退出时摧毁gameobject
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

    /// <summary>
    /// shopData must be read first, because the count labels and the product lookups below both
    /// index it.
    /// </summary>
    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);

        shopData = GameData.Instance.rechargeDataList;

        goldCount1 = transform.findComponentInChildren<Text>("Items/Mask/ItemPanel/Box_1/Bg_1/ItemDisplay/Count");
        goldCount2 = transform.findComponentInChildren<Text>("Items/Mask/ItemPanel/Box_2/Bg_1/ItemDisplay/Count");
        goldCount3 = transform.findComponentInChildren<Text>("Items/Mask/ItemPanel/Box_3/Bg_1/ItemDisplay/Count");
        goldCount4 = transform.findComponentInChildren<Text>("Items/Mask/ItemPanel/Box_4/Bg_1/ItemDisplay/Count");
        goldCount5 = transform.findComponentInChildren<Text>("Items/Mask/ItemPanel/Box_5/Bg_1/ItemDisplay/Count");
        goldCount6 = transform.findComponentInChildren<Text>("Items/Mask/ItemPanel/Box_6/Bg_1/ItemDisplay/Count");

        // Each path is built from the loop index. For example, i = 2 gives
        // ".../Box_3/Bg_1/ItemDisplay/Icon".
        for (int i = 0; i < 6; i++)
        {
            coinIcons.Add(transform.findComponentInChildren<Image>("Items/Mask/ItemPanel/Box_"+(i+1)+"/Bg_1/ItemDisplay/Icon"));
        }

        // Each label shows "x" followed by the amount. For example, a diamondCount of 120 shows
        // "x120".
        goldCount1.text = "x" + shopData[0].diamondCount;
        goldCount2.text = "x" + shopData[1].diamondCount;
        goldCount3.text = "x" + shopData[2].diamondCount;
        goldCount4.text = "x" + shopData[3].diamondCount;
        goldCount5.text = "x" + shopData[4].diamondCount;
        goldCount6.text = "x" + shopData[5].diamondCount;

        buttonIap = transform.findComponentInChildren<ButtonIap>("Items/Mask/ItemPanel/Box_1/Pay");
        buttonIap1 = transform.findComponentInChildren<ButtonIap>("Items/Mask/ItemPanel/Box_2/Pay");
        buttonIap2 = transform.findComponentInChildren<ButtonIap>("Items/Mask/ItemPanel/Box_3/Pay");
        buttonIap3 = transform.findComponentInChildren<ButtonIap>("Items/Mask/ItemPanel/Box_4/Pay");
        buttonIap4 = transform.findComponentInChildren<ButtonIap>("Items/Mask/ItemPanel/Box_5/Pay");
        buttonIap5 = transform.findComponentInChildren<ButtonIap>("Items/Mask/ItemPanel/Box_6/Pay");

        // Each button gets the product looked up by its entry's rechargeId. A missing key throws
        // KeyNotFoundException, and the rest of InitOnce, including the close button wiring, then
        // never runs.
        buttonIap.Init(GameData.Instance.iapProductDictionary[shopData[0].rechargeId]);
        buttonIap1.Init(GameData.Instance.iapProductDictionary[shopData[1].rechargeId]);
        buttonIap2.Init(GameData.Instance.iapProductDictionary[shopData[2].rechargeId]);
        buttonIap3.Init(GameData.Instance.iapProductDictionary[shopData[3].rechargeId]);
        buttonIap4.Init(GameData.Instance.iapProductDictionary[shopData[4].rechargeId]);
        buttonIap5.Init(GameData.Instance.iapProductDictionary[shopData[5].rechargeId]);


        for (int i = 0; i < coinIcons.Count; i++)
        {
            // Icons come from the first UI sprite collection, with sprite i going to box i, so
            // that collection needs at least as many sprites as coinIcons has entries.
            // SetNativeSize then resizes each Image to match its sprite.
            coinIcons[i].sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[0].spriteList[i];
            coinIcons[i].SetNativeSize();
        }

        // The close button is found by its direct child path. A click plays the click tone and
        // then pops the current context from ContextManager.
        close = transform.Find("Button_Close").GetComponent<Button>();
        close.onClick.AddListener(
            () =>
            {
                AudioManager.Instance.PlayTone("UI_Click");
                // 退出上下文
                Singleton<ContextManager>.Instance.Pop();
                return;
            });
    }

}
