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
        /// Width of the camera's view in world units.
        /// </summary>
        public float ScreenWidthInWorld
        {
            get
            {
                Vector2 limit = Utility.GetScreenWidthLimit();
                return limit.y - limit.x;
            }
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
