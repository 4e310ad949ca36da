/*
 * Starts Umeng analytics with logging on, then draws two buttons whose clicks report a level start
 * and a level finish.
 */
using UnityEngine;


public class Example : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId("app key", "App Store");
        Umeng.Analytics.SetLogEnabled(true);
    }

    void OnGUI()
    {
      
        // Both buttons pass the same level name, so each finish matches its start.
        if (GUI.Button(new Rect(150, 100, 500, 100), "StartLevel"))
        {
            Umeng.GA.StartLevel("your level name");
        }
        if (GUI.Button(new Rect(150, 300, 500, 100), "FinishLevel"))
        {
            Umeng.GA.FinishLevel("your level name");
        }

      
    }

  

    


}
