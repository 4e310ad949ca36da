/*
 * Keeps its object across scene loads and forwards the app's pause, resume and quit to Umeng
 * analytics, so sessions follow the app lifecycle.
 */
using UnityEngine;

public class UmengManager : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume();
        }
    }

    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }

}
