using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// One slot of the monster lab (index set by DragBagItemPool): 0-11 show the owned monsters of the
/// current page, 12-13 are the merge slots, 14-15 the shop and 16 the recycle bin. Dragging from a
/// slot that holds a monster takes out a MonsterDragItem, which follows the pointer and, on release,
/// calls DropDetective on the slot under the pointer (Instance). A tap shows the monster's details.
/// </summary>
public class BagItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler, IDragHandler, IPointerClickHandler
{
    public static BagItem Instance;
    public int bagIndex;
    private int id = -1;

    /// <summary>
    /// The monster id in this slot, -1 for empty. Setting it redraws the icon; the merge slots also
    /// save it, so a merge in progress survives a restart, and refresh the merge preview.
    /// </summary>
    public int ID
    {
        get
        {
            return id;
        }
        set
        {
            // The recycle bin sells what it gets and never keeps it.
            if (bagIndex == 16)
            {
                return;
            }
            id = value;
            Image icon = transform.Find("MonsterIcon").GetComponent<Image>();
            icon.enabled = id > 0;
            if (id > 0)
            {
                icon.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[id - 100];
                icon.SetNativeSize();
            }
            if (bagIndex == 12 || bagIndex == 13)
            {
                PlayerPrefs.SetFloat(bagIndex == 12 ? "CurrentLeftComposeID" : "CurrentRightComposeID", id);
                MonsterLabView.Instance.ShowPossibleMonster();
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Instance = this;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (ID <= 0)
        {
            return;
        }
        // GetADragItem gives null while another drag is running.
        MonsterDragItem item = DragMonsterPool.GetADragItem(ID, bagIndex);
        if (item == null)
        {
            return;
        }
        item.transform.position = transform.position;
        MonsterDragItem.Instance = item;
        PlayerPrefs.SetFloat("CurrentDragID", ID);
        DragBagItemPool.Instance.LightUp();
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        MonsterLabView.Instance.UpdateMonsterInfo(ID);
    }

    /// <summary>
    /// Drops the dragged monster here. A shop monster dropped on an empty bag or merge slot is
    /// bought for global value "20" (refused when coins are short). A bag monster moves to an empty
    /// merge slot and back, and either one is sold for its SellingPrice in the recycle bin. Owned
    /// monsters are the profile's AlreadyOwnedMonster; the merge slots keep theirs apart from it.
    /// Any other drop changes nothing and the item flies back to its slot.
    /// </summary>
    public void DropDetective()
    {
        MonsterDragItem item = MonsterDragItem.Instance;
        BagItem from = DragBagItemPool.Instance[item.positionInBag];
        Profile profile = GameData.Instance.profileList[0];
        int page = MonsterLabView.Instance.currentPage;
        bool toBag = bagIndex < 12;
        bool fromBag = from.bagIndex < 12;
        bool fromShop = from.bagIndex >= 14;
        int price = (int)GameData.Instance.globalDataDictionary["20"].value[0];
        // ReturnBag writes the item's ID into slot positionInBag, so a move points it at the slot
        // the monster lands in; a monster put back in the bag lands after the last owned one, which
        // must be on this page.
        if (from == this || bagIndex == 14 || bagIndex == 15 || (bagIndex < 14 && ID > 0) || (toBag && fromBag)
            || (bagIndex == 16 && fromShop) || (fromShop && profile.Coins < price)
            || (toBag && !fromShop && profile.AlreadyOwnedMonster.Length < page * 12))
        {
            return;
        }

        if (fromShop)
        {
            profile.Coins -= price;
        }
        else if (fromBag)
        {
            profile.AlreadyOwnedMonster = profile.AlreadyOwnedMonster.Remove(item.ID.ToString());
        }
        else
        {
            from.ID = -1;
        }

        if (toBag)
        {
            profile.AlreadyOwnedMonster = profile.AlreadyOwnedMonster.Add(item.ID.ToString());
        }
        else if (bagIndex == 16)
        {
            profile.Coins += GameData.Instance.monsterDataDictionary[item.ID.ToString()].SellingPrice;
        }
        else
        {
            ID = item.ID;
        }

        if (toBag || fromBag)
        {
            MonsterLabView.Instance.ChangePages(page);
        }
        if (!fromShop)
        {
            item.positionInBag = toBag ? profile.AlreadyOwnedMonster.Length - 1 - page * 12 : bagIndex;
        }
    }
}
