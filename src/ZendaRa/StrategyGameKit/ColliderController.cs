/*
 * Collects every Collider2D and Rigidbody2D under the parent object and applies bulk changes to
 * them: enabling, layer, and trigger state (optionally restored after a delay). It also applies
 * forces to a body picked by collider tag, and can pin its own transform to a Spine bone each
 * frame with a coroutine. Init must run first, because every other member reads the arrays or
 * dictionary it builds, and bone following also needs the Character passed to Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Spine;
using Spine.Unity;

namespace ZendaRa.StrategyGameKit
{
    public class ColliderController : MonoBehaviour
    {
        Character character;

        /// <summary>
        /// This array is serialized, but Init overwrites it with the colliders found under the
        /// parent.
        /// </summary>
        [SerializeField]
        Collider2D[] colliderBoxArray;

		/// <summary>
		/// tag-碰撞盒
		/// </summary>
        Dictionary<string, Collider2D> colliderBoxDictionary;

        public Dictionary<string, Collider2D> ColliderBoxDictionary
        {
            get
            {
                return colliderBoxDictionary;
            }
        }


        [UnityEngine.HideInInspector]
        Rigidbody2D[] rigidBody2DArray;

        public Rigidbody2D[] RigidBody2DArray
        {
            get
            {
                return rigidBody2DArray;
            }
        }

        Bone followBone;

        Coroutine followBoneCoroutine;

        public void Init(Character character = null)
        {
            this.character = character;

            // The search covers the parent and all its children, so sibling objects are included;
            // inactive objects are skipped by default.
            colliderBoxArray = transform.parent.GetComponentsInChildren<Collider2D>();
            rigidBody2DArray = transform.parent.GetComponentsInChildren<Rigidbody2D>();
            // At least one rigidbody is required; with none, Init throws and the dictionary is not
            // built.
            if (RigidBody2DArray.Length == 0)
            {
                throw new UnityEngine.UnassignedReferenceException("ColliderController没有找到刚体");
            }
            // Colliders that share a tag (e.g. "Untagged") are indexed by the first of them.
            colliderBoxDictionary = colliderBoxArray.GroupBy(collider => collider.tag).ToDictionary(group => group.Key, group => group.First());
        }

        public bool IsTrigger
        {
            get
            {
                // Only the first collider is read, so its state is taken to stand for all of them;
                // this throws on an empty array.
                return colliderBoxArray[0].isTrigger;
            }
            set
            {
                for (int i = 0; i < colliderBoxArray.Length; i++)
                {
                    colliderBoxArray[i].isTrigger = value;
                }
            }
        }

        public void ShowAllColliders()
        {
            for (int i = 0; i < colliderBoxArray.Length; i++)
            {
                colliderBoxArray[i].enabled = true;
            }
        }

        public void HideAllColliders()
        {
            for (int i = 0; i < colliderBoxArray.Length; i++)
            {
                colliderBoxArray[i].enabled = false;
            }
        }

        public void SetAllLayer(int layer)
        {
            for (int i = 0; i < colliderBoxArray.Length; i++)
            {
                colliderBoxArray[i].gameObject.layer = layer;
            }
        }

        /// <summary>
        /// Colliders tagged with except keep their current trigger state.
        /// </summary>
        public void TriggerAllCollider(bool isTrigger, string except)
        {
            for (int i = 0; i < colliderBoxArray.Length; i++)
            {
                if (!colliderBoxArray[i].CompareTag(except))
                {
                    colliderBoxArray[i].isTrigger = isTrigger;
                }
            }
        }

        public void TriggerAllCollider(bool isTrigger)
        {
            for (int i = 0; i < colliderBoxArray.Length; i++)
            {
                colliderBoxArray[i].isTrigger = isTrigger;
            }
        }

        public void TriggerAllCollider(bool isTrigger, float recoverTime, string except)
        {
            // A delay of zero makes the whole call do nothing, not even the immediate change.
            if (recoverTime == 0)
            {
                return;
            }
            // An empty except applies the change to every collider.
            if (except.Equals(string.Empty))
            {
                this.TriggerAllCollider(isTrigger);
            }
            else
            {
                TriggerAllCollider(isTrigger, except);
            }
            // The restore applies the opposite of isTrigger, not each collider's earlier state.
            // For example, (true, 0.5f, "Body") makes all non-Body colliders triggers, then makes
            // them solid half a second later.
            StartCoroutine(RecoverTrigger(recoverTime, !isTrigger, except));
        }

        public void AddForce(string rootTag, Vector2 force)
        {
            // The tag must be a dictionary key, and the first collider with that tag needs a
            // Rigidbody2D on its own object.
            colliderBoxDictionary[rootTag].GetComponent<Rigidbody2D>().AddForce(force);
        }

        #region 跟踪Bone

        /// <summary>
        /// Follows a bone of the first skeleton animation each frame. Calling this again ends the
        /// earlier following first.
        /// </summary>
        public void FollowBone_Start(string boneName)
        {
            // Any earlier following is stopped first, so only one coroutine moves this transform.
            FollowBone_End();
            // This uses the character passed to Init, which must not be null here.
            followBone = character.AnimationBridge.SkeletonAnimation[0].skeleton.FindBone(boneName);
            if (followBone == null)
            {
                throw new UnityException("Bone : " + boneName + " Not Found in " + character.AnimationBridge.SkeletonAnimation[0].name);
            }
            followBoneCoroutine = StartCoroutine(FollowBone());
        }

        public void FollowBone_End()
        {
            // With no following running, this does nothing.
            if (followBoneCoroutine != null)
            {
                StopCoroutine(followBoneCoroutine);
                followBoneCoroutine = null;
            }
        }

        /// <summary>
        /// Runs until FollowBone_End is called or this component's coroutines are stopped, for
        /// example by disabling the object.
        /// </summary>
        IEnumerator FollowBone()
        {
            while (true)
            {
                // The bone position is turned into world space through the first skeleton
                // animation's transform.
                transform.position = followBone.GetWorldPosition(character.AnimationBridge.SkeletonAnimation[0].transform);
                yield return null;
            }
        }
        #endregion

        #region 协程
        IEnumerator RecoverTrigger(float time, bool isTrigger, string except)
        {
            yield return Yielders.GetWaitForSeconds(time);
            // This repeats the except rule of the call that started the coroutine.
            if (except.Equals(string.Empty))
            {
                this.TriggerAllCollider(isTrigger);
            }
            else
            {
                this.TriggerAllCollider(isTrigger, except);
            }
        }
        #endregion
    }
}
