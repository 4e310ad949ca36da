/*
 * Gathers the monster screen's bag slots into one indexed list and manages slot highlights and
 * shop price colours. The layout is fixed: 0 to 11 are owned-monster slots, 12 and 13 are the
 * compose boxes, 14 and 15 are the first two ShopPanel children, and 16 is Recycle. Init must run
 * before the indexer, LightUp, LightDown or ShopItemDisplay, since all of them index bagItems.
 * Compose slots are restored from PlayerPrefs. Shop prices come from global entry "20" and are
 * recoloured on "GoldRefresh" while the component is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// 垫片，因为不能继承多个类，所以独立出来
/// </summary>
public class DragBagItemPool : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. If several instances exist, the last one to wake is the one stored here.
    /// </summary>
    public static DragBagItemPool Instance;
    public List<BagItem> bagItems;

    void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener("GoldRefresh", ShopItemDisplay);
    }

    void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener("GoldRefresh", ShopItemDisplay);
    }

    /// <summary>
    /// 初始化
    /// 由于需要处理断线保存合成数据的问题，可能会有点乱
    /// </summary>
    public void Init()
    {
        bagItems = new List<BagItem>();
        for (int i = 0; i < 12; i++)
        {
            // The slots are the first twelve children of MonsterPanel in sibling order, so that
            // panel needs at least twelve children.
            bagItems.Add(transform.parent.Find("OwnedMonsterPanel/MonsterPanel").GetChild(i).GetComponent<BagItem>());
        }

        bagItems.Add(transform.parent.Find("ComposePanel/Box_1").GetComponent<BagItem>());
        bagItems.Add(transform.parent.Find("ComposePanel/Box_2").GetComponent<BagItem>());

        for (int i = 0;i<2;i++)
        {
            bagItems.Add(transform.parent.Find("ShopPanel").transform.GetChild(i).GetComponent<BagItem>());
        }

        bagItems.Add(transform.parent.Find("Recycle").GetComponent<BagItem>());

        // Each slot's list index becomes both its bagIndex and its GameObject name. For example,
        // the Recycle slot becomes "16".
        for (int i = 0; i < bagItems.Count; i++)
        {
            bagItems[i].bagIndex = i;
            bagItems[i].gameObject.name = i.ToString();
        }

        // Compose IDs are saved as floats. A positive value is cast back to an int, so 105.0
        // becomes 105. Zero, a negative value or a missing key all leave the slot at -1.
        if (PlayerPrefs.HasKey("CurrentLeftComposeID"))
        {
            if(PlayerPrefs.GetFloat("CurrentLeftComposeID") > 0f)
            {
                bagItems[12].ID = (int)PlayerPrefs.GetFloat("CurrentLeftComposeID");
            }
            else
            {
                bagItems[12].ID = -1;
            }
            
        }
        else
        {
            bagItems[12].ID = -1;
        }

        if (PlayerPrefs.HasKey("CurrentRightComposeID"))
        {
            if (PlayerPrefs.GetFloat("CurrentRightComposeID") > 0f)
            {
                bagItems[13].ID = (int)PlayerPrefs.GetFloat("CurrentRightComposeID");
            }
            else
            {
                bagItems[13].ID = -1;
            }

        }
        else
        {
            bagItems[13].ID = -1;
        }

        // The two shop slots get IDs 100 and 101, and both show the first value of global entry
        // "20" as their price.
        bagItems[14].ID = 100;
        bagItems[14].transform.Find("Cost/Cost").ChangeText(GameData.Instance.globalDataDictionary["20"].value[0].ToString());

        bagItems[15].ID = 101;
        bagItems[15].transform.Find("Cost/Cost").ChangeText(GameData.Instance.globalDataDictionary["20"].value[0].ToString());

        // Colours are set immediately so they match the current coins before any event arrives.
        ShopItemDisplay(null, null);
    }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Returns bagItems[index] directly, so an index outside 0 to 16 throws.
    /// </summary>
    public BagItem this[int index]
    {
        get {
            return bagItems[index];
        }

    }

    private void Start()
    {

    }

    /// <summary>
    /// 点亮背包物品
    /// </summary>
    public void LightUp()
    {
        // Only the owned and compose slots (0 to 13) are checked, and a rim lights for each slot
        // whose ID is 0 or below.
        for (int i = 0; i < 14; i++)
        {
            if (bagItems[i].ID <= 0)
            {
                bagItems[i].transform.Find("HighLightRim").gameObject.SetActive(true);
            }
        }
        // The Recycle rim lights when the dragged item came from slot 0 to 13. This reads
        // MonsterDragItem.Instance, so that must be non-null when LightUp is called.
        if (MonsterDragItem.Instance.positionInBag < 14)
        {
            bagItems[16].transform.Find("HighLightRim").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 熄灭高亮
    /// </summary>
    public void LightDown()
    {
        for (int i = 0; i < 14; i++)
        {
            bagItems[i].transform.Find("HighLightRim").gameObject.SetActive(false);
        }
        if (bagItems[16].transform.Find("HighLightRim").gameObject.activeSelf)
        {
            bagItems[16].transform.Find("HighLightRim").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 按金币是否足够刷新商店物品价格的颜色
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public void ShopItemDisplay(object sender, EventArgs args)
    {
        // The price turns white when the first profile's coins reach the price and red otherwise.
        // For example, 50 coins against a price of 80 shows red.
        bagItems[14].transform.Find("Cost/Cost").GetComponent<Text>().color = GameData.Instance.profileList[0].Coins >= GameData.Instance.globalDataDictionary["20"].value[0] ? Color.white : Color.red;
        bagItems[15].transform.Find("Cost/Cost").GetComponent<Text>().color = GameData.Instance.profileList[0].Coins >= GameData.Instance.globalDataDictionary["20"].value[0] ? Color.white : Color.red;
    }
}
