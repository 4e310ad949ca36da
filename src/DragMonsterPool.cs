/*
 * Pools the floating drag items used when a monster is lifted from the bag. GetADragItem hands out
 * the current drag item, a pooled one, or a new copy of monsterDragPrefab parented here.
 * ReturnToDragPool hides an item and stacks it for reuse. The stack is only created in Start, so
 * calling either method earlier finds it null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;

internal class DragMonsterPool : MonoBehaviour
{
    public GameObject monsterDragPrefab;

    /// <summary>
    /// Set in Awake. The static GetADragItem reads the pool and the prefab through this field.
    /// </summary>
    public static DragMonsterPool Instance;
    public Stack<MonsterDragItem> monsterDragPool;

    
    private void Awake()
    {
        Instance = this;
    }

    void Start ()
    {
        monsterDragPool = new Stack<MonsterDragItem>();
    }

    /// <summary>
    /// 回到拖拽池
    /// </summary>
    /// <param name="dragItem"></param>
    public void ReturnToDragPool(MonsterDragItem dragItem)
    {
        // The Contains check keeps an item from being pushed twice, so it can never be popped
        // twice and handed out to two callers.
        if (monsterDragPool.Contains(dragItem))
        {
            //垫，有需要规避的重复加栈的现象
        }
        else
        {
            Debugx.Log("PushInStack");
            monsterDragPool.Push(dragItem);
        }

        //再隐藏对象
        dragItem.gameObject.SetActive(false);
    }

    /// <summary>
    /// 查找获取一个拖拽的物品
    /// </summary>
    /// <returns></returns>
    public static MonsterDragItem GetADragItem(int id, int index)
    {
        //最后一个拖拽的物品进行判断
        if (MonsterDragItem.Instance != null)
        {
            //////////////1、如果ID与拖拽物品ID相同///////////
            if (MonsterDragItem.Instance.ID == id && MonsterDragItem.Instance.positionInBag == index)
            {
                ///////////2、返回拖拽物品///////////////
                return MonsterDragItem.Instance;
            }
            else
            {
                ///////////3、返回null///////////////
                return null;
            }
        }
        //当拖拽池不为空
        if (Instance.monsterDragPool.Count > 0)
        {
            ////////从池中取出一个拖拽物品///////////
            var item = Instance.monsterDragPool.Pop();
            // A reused item gets the new ID and bag slot, then is reactivated, because
            // ReturnToDragPool left it hidden.
            item.InitDragItem(id, index);
            item.gameObject.SetActive(true);
            return item;
        }
        else
        {
            ////////池为空时生成新的拖拽物品
            var itemObject = GameObject.Instantiate(Instance.monsterDragPrefab, Instance.transform);
            // The prefab must carry a Canvas. Turning on overrideSorting makes it use its own sort
            // order instead of the parent canvas's.
            itemObject.GetComponent<Canvas>().overrideSorting = true;
            var item = itemObject.GetComponent<MonsterDragItem>();
            item.InitDragItem(id, index);
            return item;
        }
    }
}
