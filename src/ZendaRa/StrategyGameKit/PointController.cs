using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Named points of a character ("FrontPoint", "AimPoint", ...), the children of its
    /// "Skeleton/Point" node, so they follow the skeleton's flip and scale.
    /// </summary>
    public class PointController : MonoBehaviour
    {
        private Character character;
        private Dictionary<string, Transform> points;

        public void Init(Character character)
        {
            this.character = character;
            points = new Dictionary<string, Transform>();
            foreach (Transform point in transform)
            {
                points[point.name] = point;
            }
        }

        /// <summary>
        /// With searchCharacter a point that is not under this node is looked for in the whole
        /// character and kept. Null when not found.
        /// </summary>
        public Transform GetPoint(string name, bool searchCharacter = false)
        {
            Transform point;
            if (!points.TryGetValue(name, out point) && searchCharacter)
            {
                point = character.transform.FindDeepChild(name);
                if (point != null)
                {
                    points[name] = point;
                }
            }
            return point;
        }
    }
}
