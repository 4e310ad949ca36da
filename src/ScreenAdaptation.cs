/*
 * Sets the CanvasScaler's match mode by comparing the screen's aspect ratio with a 1370×768
 * reference. Screens at least as wide as the reference match height, and narrower screens match
 * width.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRaTool;

public class ScreenAdaptation : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        //提供的宽高数值
        float standardW = 1370f;
        float standardH = 768f;
        //目标设备屏幕宽高
        float width = 0;
        float height = 0;
        float scale = 0;
        width = Screen.width;
        height = Screen.height;

        //提供的宽高比
        float standardScale = standardW / standardH;
        //设备的宽高比
        float deviceScale = width / height;

        // For example, 1024×768 has an aspect of 1.33, which is below 1370/768 ≈ 1.784. Scale
        // becomes about 1.34, so the scaler matches width.
        if (deviceScale < standardScale)
        {
            //设备比标准更窄
            scale = standardScale / deviceScale;
        }

        //scale == 0 匹配高
        CanvasScaler tmpScaler = transform.GetComponent<CanvasScaler>();
        if (scale == 0)
        {
            tmpScaler.matchWidthOrHeight = 1;
        }
        else
        {
            //匹配宽
            tmpScaler.matchWidthOrHeight = 0;
        }
    }
}
