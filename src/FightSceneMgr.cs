/*
 * Alternate fight bootstrap: in Awake it initializes UIManager, pushes the fight view context and
 * posts "RESOURCES_LOAD_OVER" immediately.
 */
using UnityEngine;
using ZendaRa;

public class FightSceneMgr : MonoBehaviour {

    // Use this for initialization
    private void Awake ()
    {
        Singleton<UIManager>.Instance.Init ();
        Singleton<ContextManager>.Instance.Push(new FightViewContext());
        Singleton<XJEventManager>.Instance.PostNotification ("RESOURCES_LOAD_OVER", this, System.EventArgs.Empty);
    }

}
