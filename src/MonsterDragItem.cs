/*
 * A monster icon that follows the pointer after it is lifted out of a bag slot. The static
 * Instance marks the item being dragged. While this item is that Instance, Update moves it to the
 * mouse each frame the button is held. On release, Update asks BagItem.Instance to handle the
 * drop, clears the highlights and calls ReturnBag. ReturnBag writes the ID back to its slot,
 * clears Instance, glides the item back to the slot and then gives it to DragMonsterPool. The drag
 * interface handlers are empty, and movement comes from polling Input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZendaRa;

public class MonsterDragItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public GameObject monsterDragPrefab;

    private bool followFinger = false;

    public static MonsterDragItem Instance;

    public Camera mainCamera;

    private int id;

    public int positionInBag;

    public Image icon;

    // Use this for initialization
    void Start ()
    {
        // The camera is found by the "MainCamera" tag. The polling version of SetDraggedPosition
        // uses it to convert the mouse position.
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    /// <summary>
    /// Setting ID also swaps both sprites, so the value must be valid for ChangePic.
    /// </summary>
    public int ID
    {
        set
        {
            id = value;
            ChangePic(id);
        }

        get
        {
            return id;
        }
    }

    #region Move
    /// <summary>
    /// 开始拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
    }
    /// <summary>
    /// 拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
    }
    /// <summary>
    /// 拖拽结束
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        
    }
    #endregion


    /// <summary>
    /// 更新图片
    /// </summary>
    /// <param name="id"></param>
    public void ChangePic(int id)
    {
        // The icon comes from the second UI collection at index id − 100, so id 103 gives
        // spriteList[3]. The quality frame comes from the fifth collection at the monster's
        // quality value, so the id must also be a key in monsterDataDictionary.
        transform.Find("Icon").GetComponent<Image>().sprite =  ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[id-100];
        transform.Find("Icon").GetComponent<Image>().SetNativeSize();
        transform.Find("Quality").GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[4].spriteList[GameData.Instance.monsterDataDictionary[id.ToString()].quality];
    }

    private void SetDraggedPosition(PointerEventData eventData)
    {
        var pointerDragRT = this.gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // Projects the screen point onto the item's own plane. If the conversion fails, the item
        // stays where it is.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(pointerDragRT, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            pointerDragRT.position = globalMousePos;
        }
    }

    private void SetDraggedPosition()
    {

        var pointerDragRT = this.gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // Uses Input.mousePosition and mainCamera so the drag works from Update without any drag
        // events.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(pointerDragRT, Input.mousePosition, mainCamera, out globalMousePos))
        {
            pointerDragRT.position = globalMousePos;
        }
    }

    private void Update()
    {
        /////////是当前MonsterDragItem/////////
        if (Instance == this)
        {
            //////////Down的时候，呈现跟随拖拽在鼠标移动////////
            if (Input.GetMouseButton(0))
            {
                SetDraggedPosition();
            }
            //////////抬起鼠标//////////
            if (Input.GetMouseButtonUp(0))
            {
                //////////判断BagItem.Instance是否为空，如果不为空，（先判断在BagItem是否有时空以及是否有物体）///////////

                if (BagItem.Instance != null)
                {
                    //////////实现前置判断////////////
                    BagItem.Instance.DropDetective();
                }
                DragBagItemPool.Instance.LightDown();

                ReturnBag();
            }
        }
    }

    /// <summary>
    /// 返回背包
    /// </summary>
    public void ReturnBag()
    {
        // Writing -1 to CurrentDragID marks in PlayerPrefs that no drag is in progress.
        PlayerPrefs.SetFloat("CurrentDragID", -1);

        // Setting the slot's ID puts the monster back into the slot it was lifted from.
        DragBagItemPool.Instance[positionInBag].ID = ID;

        // Clearing Instance before the glide stops Update from handling this item again and lets
        // GetADragItem create or reuse a different item.
        Instance = null;

        StartCoroutine(smoothReturn(DragBagItemPool.Instance.bagItems[positionInBag].transform));
    }

    /// <summary>
    /// 初始化拖拽
    /// </summary>
    /// <param name="id"></param>
    public void InitDragItem(int id, int index)
    {
        ID = id;
        positionInBag = index;
    }
    public void DropDown(int id)
    {

    }

    IEnumerator smoothReturn(Transform target)
    {
        float tempDistance = Vector2.Distance(this.transform.position, target.position);
        // Each frame moves 20 × deltaTime of the remaining distance, which is about a third at 60
        // fps. The loop stops within 0.4 world units in x and y, then waits one more frame before
        // returning the item to the pool.
        while (tempDistance > .4f )
        {
            this.transform.position = Vector3.Lerp(this.transform.position, target.position, 20 * Time.deltaTime);
            tempDistance = Vector2.Distance(this.transform.position, target.position);
            yield return null;
        }
        yield return null;
        DragMonsterPool.Instance.ReturnToDragPool(this);
    }
}
