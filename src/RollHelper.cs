/*
 * Snaps horizontal scroll content to the nearest item. Init divides the content width by
 * containsItem to get itemSpacing. Each frame, Update rounds the negated x position to an item
 * index, clamps it at 0, and eases x toward index × −itemSpacing + shift.
 */
using UnityEngine;
using UnityEngine.UI;

public class RollHelper : MonoBehaviour
{
    public bool isWidth = true;
    public float rate;
    public int shift;
    public float oneDec;

    private float oneDecLineSpacing;

    public int containsItem;

    private RectTransform rectTrans;//Scroll View 

    public int index;

    private Vector2 anchoredPosition = new Vector2();

    public float containerWidth;

    public float itemSpacing;

    private void Start()
    {
        Init();
    }

    private void Update()
    {
        ChangeStatus();
    }

    private void ChangeStatus()
    {
        anchoredPosition.x = rectTrans.anchoredPosition.x;
        // For example, a width of 1000 with 4 items gives a spacing of 250. An x of −380 gives
        // 1.52, which rounds to index 2, so the target is −500 + shift.
        index = Mathf.RoundToInt(-(anchoredPosition.x / itemSpacing));
        if(index < 0)
        {
            index = 0;
        }
        

        // The lerp factor is deltaTime, so each frame closes that fraction of the gap. At 60 fps
        // that is about 1.7%.
        anchoredPosition.x = Mathf.Lerp(anchoredPosition.x, index * -1 * itemSpacing + shift, Time.deltaTime);
        rectTrans.anchoredPosition = anchoredPosition;


    }

    private void Init()
    {
        rectTrans = GetComponent<RectTransform>();
        anchoredPosition = rectTrans.anchoredPosition;
        anchoredPosition.y = rectTrans.anchoredPosition.y;

        containerWidth = rectTrans.sizeDelta.x;
        itemSpacing = containerWidth / containsItem;
        oneDecLineSpacing = containsItem / containerWidth;
    }
}
