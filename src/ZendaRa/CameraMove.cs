using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Sits on the main camera. Instance is set in Awake and cleared on destroy.
    /// </summary>
    public class CameraMove : MonoBehaviour
    {
        public static CameraMove Instance;

        private float lastPositionx;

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

        /// <summary>
        /// Hands the camera x to the background each frame, with the way the camera moved since the last
        /// frame (None when it stayed). The camera does not zoom, so the rate is 1.
        /// </summary>
        void LateUpdate()
        {
            float positionx = transform.position.x;
            Direction moveDirection = positionx > lastPositionx ? Direction.Right : positionx < lastPositionx ? Direction.Left : Direction.None;
            lastPositionx = positionx;
            BackGroundManager.Instance.LayerScaleAndMove(1f, positionx, moveDirection);
        }
    }
}
