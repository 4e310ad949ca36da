using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Turns its object to the direction its character moves in; it keeps the last direction while
    /// the character stands.
    /// </summary>
    public class FollowRotator : MonoBehaviour
    {
        private Character character;

        public void Init()
        {
            character = GetComponentInParent<Character>();
        }

        private void LateUpdate()
        {
            if (character.CurrentVelocity != Vector2.zero)
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, character.CurrentVelocity.ChangeToDegree()));
            }
        }
    }
}
