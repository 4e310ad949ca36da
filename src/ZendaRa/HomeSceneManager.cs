/*
 * Starts the home scene once the framework has loaded. Awake creates the framework from
 * "Prefab/Framework" and hooks LoadEventSuccess. On SUCCESS, Init sets up the UI manager, empties
 * the resource pool, pushes the main menu context and posts RESOURCES_LOAD_OVER.
 */
using System;
using UnityEngine;

namespace ZendaRa
{
    public class HomeSceneManager : MonoBehaviour
    {
        public static HomeSceneManager Instance;
        public static EnterHomeSceneMode enterHomeSceneMode;

        private void Awake()
        {
            // The callback is set before Instance; Init runs only on SUCCESS, and a network
            // timeout builds the framework again.
            ZendaRaFramework.Create("Prefab/Framework").loadEvent = LoadEventSuccess;
            Instance = this;
        }

        /// <summary>
        /// Load results other than SUCCESS and NETWORK_TIMEOUT do nothing, so the main menu is not
        /// pushed for them.
        /// </summary>
        private void LoadEventSuccess(LoadEventType obj)
        {
            if (obj == LoadEventType.SUCCESS)
            {
                Init();
            }
            else if (obj == LoadEventType.NETWORK_TIMEOUT)
            {
                ZendaRaFramework.Create("Prefab/Framework").loadEvent = LoadEventSuccess;
            }
        }

        void OnDestroy()
        {
            Instance = null;
        }

        private void Start()
        {
        }

        public void Init()
        {
            Singleton<UIManager>.Instance.Init();
            ResourceManager.Instance.ClearPool();
            Singleton<ContextManager>.Instance.Push(new global::HomeSceneMainMenuContext());
            Singleton<XJEventManager>.Instance.PostNotification("RESOURCES_LOAD_OVER", this, System.EventArgs.Empty);
        }

        void OnEnable()
        {
           
        }

        void OnDisable()
        {
            
        }
    }
}
