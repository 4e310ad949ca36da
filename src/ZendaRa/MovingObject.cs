/*
 * Spawns a row or column of randomly chosen prefabs under parent and scrolls them endlessly in one
 * direction, recycling each one that passes the far end. Init computes the bounds from count and
 * distance, instantiates and places the objects, and picks moveVector3 from moveDirection. Update,
 * called by BackGroundManager every frame, first translates every object and then wraps any object
 * past minShift or maxShift to sit behind its ring neighbour.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Pool of count instances spaced distance apart along one axis; Init must run before Update.
    /// </summary>
    [System.Serializable]
    public class MovingObject
    {
        private List<Transform> transformList;
        private float maxShift;
        private float minShift;

        public GameObject[] prefabArray;
        public bool flip;//是否左右镜像

        public float distance = 0;
        public float moveVelocityFactor = 1;

        public Direction moveDirection;
        private Vector3 moveVector3;

        public int count;

        public Transform parent;

        /// <summary>
        /// 是否开启位置随机偏移
        /// </summary>
        public bool randomShow;

        public List<Transform> TransformList   //只读属性
        {
            get { return transformList; }
        }

        public void Init()
        {
            transformList = new List<Transform>();
            // The bounds equal the first and last starting slots, using integer division. Count 4
            // with distance 1 gives minShift -2 (since -4/2 = -2) and maxShift 1, matching slots
            // -2, -1, 0 and 1; count 5 gives -2 and 2.
            minShift = -count / 2 * distance;
            maxShift = (count - 1 - count / 2) * distance;

            for (int i = 0; i < count; i++)
            {
                // Random.Range with int arguments excludes the upper bound, so every prefab in the
                // array can be chosen.
                GameObject prefab = prefabArray[Random.Range(0,prefabArray.Length)];
                // A null prefab leaves the slot empty; count becomes the objects actually created.
                if(prefab == null)
                {
                    continue;
                }

                GameObject gameObject = GameObject.Instantiate(prefab);
                if (flip)
                {
                    // Mirrors through the first child's scale, which also sets that child's y and
                    // z scale to 1, so the prefab needs a child.
                    gameObject.transform.GetChild(0).localScale = new Vector3(-1, 1, 1);
                }

                Animator animator = gameObject.GetComponent<Animator>();
                if (animator != null)
                {
                    AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;
                    for (int j = 0; j < clips.Length; j++)
                    {
                        // Starts the clip at a random normalized time so the copies do not animate
                        // in step.
                        if (clips[j].name == "default")
                        {
                            animator.Play("default", 0, UnityEngine.Random.Range(0f, 1f));
                        }
                    }
                }

                // worldPositionStays false keeps the prefab's local values relative to parent
                // before localPosition is overwritten below.
                gameObject.transform.SetParent(parent, false);

                switch (moveDirection)
                {
                    case Direction.Left:
                    case Direction.Right:
                        gameObject.transform.localPosition = new Vector3((i - count / 2) * distance, 0, 0);
                        break;
                    case Direction.Up:
                    case Direction.Down:
                        gameObject.transform.localPosition = new Vector3(0, (i - count / 2) * distance, 0);
                        break;
                }

                transformList.Add(gameObject.transform);
            }
            count = transformList.Count;

            // Any other direction leaves moveVector3 at zero, and Update has no wrapping case for
            // it either, so the objects stay still.
            switch (moveDirection)
            {
                case Direction.Up:
                    moveVector3 = Vector3.up;
                    break;
                case Direction.Down:
                    moveVector3 = Vector3.down;
                    break;
                case Direction.Left:
                    moveVector3 = Vector3.left;
                    break;
                case Direction.Right:
                    moveVector3 = Vector3.right;
                    break;
            }
        }

        public void Update()
        {
            for (int i = 0; i < count; i++)
            {
                // Translate is in local space of each object, so speed is moveVelocityFactor
                // units per second.
                transformList[i].Translate(moveVector3 * Time.deltaTime * moveVelocityFactor);
            }

            for (int i = 0; i < count; i++)
            {
                int index;
                // randomShow scales each recycled gap by a random factor from 0.5 to 1.5, so the
                // spacing drifts away from distance over time.
                float distanceValue = randomShow ? UnityEngine.Random.Range(0.5f, 1.5f) * distance : distance;

                switch (moveDirection)
                {
                    case Direction.Left:
                        if (transformList[i].localPosition.x < minShift)
                        {
                            // Starting positions rise with the index, so an object leaving at
                            // minShift goes one gap past object i-1, wrapping 0 to the last. With
                            // count 4 and distance 1, object 0 passing -2 lands at object 3's x
                            // plus 1.
                            index = i == 0 ? (count - 1) : (i - 1);
                            transformList[i].localPosition = new Vector3(transformList[index].localPosition.x + distanceValue, 0, 0);
                            transformList[i].gameObject.SetActive(true);
                        }
                        break;
                    case Direction.Right:
                        if (transformList[i].localPosition.x > maxShift)
                        {
                            // The opposite direction uses i+1 instead, wrapping the last object to
                            // 0, and the vertical cases repeat both on y. Recycling zeroes the
                            // other two coordinates and reactivates the object.
                            index = i == count - 1 ? 0 : (i + 1);
                            transformList[i].localPosition = new Vector3(transformList[index].localPosition.x - distanceValue, 0, 0);
                            transformList[i].gameObject.SetActive(true);
                        }
                        break;
                    case Direction.Down:
                        if (transformList[i].localPosition.y < minShift)
                        {
                            index = i == 0 ? (count - 1) : (i - 1);
                            transformList[i].localPosition = new Vector3(0, transformList[index].localPosition.y + distanceValue, 0);
                            transformList[i].gameObject.SetActive(true);
                        }
                        break;
                    case Direction.Up:
                        if (transformList[i].localPosition.y > maxShift)
                        {
                            index = i == count - 1 ? 0 : (i + 1);
                            transformList[i].localPosition = new Vector3(0, transformList[index].localPosition.y - distanceValue, 0);
                            transformList[i].gameObject.SetActive(true);
                        }
                        break;
                }
            }
        }
    }
}
