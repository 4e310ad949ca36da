using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Sits on the main camera. Instance is set in Awake and cleared on destroy.
    /// </summary>
    public class CameraMove : MonoBehaviour
    {
        public static CameraMove Instance;

        /// <summary>
        /// Width of the orthographic view in world units (as in Utility.GetScreenWidthLimit).
        /// </summary>
        public float ScreenWidthInWorld
        {
            get { return GetComponent<Camera>().orthographicSize * 2f * Utility.DeviceAspect; }
        }

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            Instance = null;
        }
    }
}
