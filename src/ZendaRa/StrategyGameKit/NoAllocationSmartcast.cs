using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// One ray cast from the mob's transform into a reused buffer: straight down for FOOT (length
    /// Extent.y), sideways by the sign of Extent.x for the sides (length |Extent.x|), reaching
    /// LookAhead further.
    /// </summary>
    public class NoAllocationSmartcast : IRaycastColliderWithIMob
    {
        private RaycastHit2D[] hits = new RaycastHit2D[1];

        public IMob Mob { get; set; }

        public MyRaycastType RaycastType { get; set; }

        public Vector3 Extent { get; set; }

        public Transform Transform { get; set; }

        public int LayerMask { get; set; }

        public float LookAhead { get; set; }

        public float Length
        {
            get
            {
                return RaycastType == MyRaycastType.FOOT ? Extent.y : Mathf.Abs(Extent.x);
            }
        }

        /// <summary>
        /// The nearest hit, or an empty hit (collider null).
        /// </summary>
        public RaycastHit2D GetRaycastHit()
        {
            Vector2 direction = RaycastType == MyRaycastType.FOOT ? Vector2.down : new Vector2(Mathf.Sign(Extent.x), 0);
            if (Physics2D.RaycastNonAlloc(Transform.position, direction, hits, Length + LookAhead, LayerMask) > 0)
            {
                return hits[0];
            }
            return new RaycastHit2D();
        }
    }
}
