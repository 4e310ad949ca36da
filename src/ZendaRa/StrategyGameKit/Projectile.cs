/*
 * Base pooled projectile. InitOnce caches the rigidbody, sprite renderer and collider and opens
 * the layer mask to all layers. Init, SetLayerMask and LaunchDamageBox are virtual hooks; here
 * they have empty bodies, and LaunchDamageBox only yields one frame. Each hit method (ground,
 * opponent, defence) just disables the component. DestroySelf returns the object to the pool after
 * a delay rather than destroying it.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit
{
    public class Projectile : PoolObject
    {
        private const int MAX_HIT = 10;

        protected int targetGroundLayer;

        protected HashSet<int> targetHashSet;
        protected float duration;
        protected Rigidbody2D rgdbody2D;

        protected SpriteRenderer spriteRenderer;

        /// <summary>
        /// launcher
        /// </summary>
        protected Character character;

        protected Collider2D collider2D;

        protected ProjectileData projectileData;
        protected RaycastHit2D[] raycastHit2DArray;
        protected string[] damageBoxArray;

        protected int layerMask;

        private int groundLayerId,
            defenceLayerId;

        private int currPassiveNum;

        public Rigidbody2D Rigidbody2D
        {
            get{
                return rgdbody2D;
            }
        }

        public SpriteRenderer SpriteRenderer
        {
            get
            {
                return spriteRenderer;
            }
        }

        public Character Character
        {
            get
            {
                return character;
            }
        }

        public Collider2D Collider2D
        {
            get
            {
                return collider2D;
            }
        }

        public ProjectileData ProjectileData
        {
            get
            {
                return projectileData;
            }
        }

        /// <summary>
        /// The null checks mean a pooled projectile fetches its components only the first time,
        /// even when InitOnce runs again.
        /// </summary>
        public override void InitOnce()
        {
            base.InitOnce();

            if (rgdbody2D == null)
            {
                rgdbody2D = GetComponent<Rigidbody2D>();
            }

            if (spriteRenderer == null)
            {
                spriteRenderer = GetComponentInChildren<SpriteRenderer>();
            }

            if (collider2D == null)
            {
                collider2D = GetComponentInChildren<Collider2D>();
            }
            // -1 sets every bit, so any layer matches until SetLayerMask changes it.
            layerMask = -1;
        }

        /// <summary>
        /// This is virtual with an empty body, so as written the base class stores none of its
        /// arguments.
        /// </summary>
        public virtual void Init(ProjectileData projectileData, Character parent, Vector2 shootVector)
        {
        }

        /// <summary>
        /// The object goes back to the pool instead of being destroyed, so the same instance can be
        /// reused.
        /// </summary>
        private IEnumerator DestroySelf(float time)
        {
            yield return Yielders.GetWaitForSeconds(time);
            ResourceManager.Instance.ReturnObjectToPool(gameObject, true);
        }

        protected virtual void SetLayerMask()
        {
        }

        /// <summary>
        /// The base version only waits one frame and ignores both arguments.
        /// </summary>
        protected virtual IEnumerator LaunchDamageBox(string[] damageBoxArray, Character target = null)
        {
            yield return null;
        }

        /// <summary>
        /// Disabling the component stops Unity from calling its Update methods; the GameObject
        /// itself stays active.
        /// </summary>
        public virtual void HitGround()
        {
            enabled = false;
        }

        public virtual void HitOpponent(Transform parent)
        {
            enabled = false;           
        }

        protected virtual void HitDefence(GameObject target)
        {
            enabled = false;
        }
    }
}
