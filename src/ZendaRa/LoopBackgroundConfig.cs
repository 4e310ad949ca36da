/*
 * Describes layers whose children are recycled as a ring to form an endless horizontal strip.
 * Init, called once from BackGroundManager.Start, caches the children in hierarchy order with one
 * width each and sets maxOffset to half the screen width plus the shared offset. DoUpdate, called
 * with the camera x and move direction, moves any child that has fallen more than maxOffset behind
 * the camera to the far side of its ring neighbour.
 */
using System.Collections.Generic;

namespace ZendaRa
{
    [System.Serializable]
    public class LoopBackgroundConfig
    {
        public float offset;

        public List<LoopBackgroundLayerObject> loopBackgroundLayerList;
    }

    [System.Serializable]
    public class LoopBackgroundLayerObject
    {
        public UnityEngine.Transform rootLayerTransform;

        private UnityEngine.Transform[] transformArray;
        private float[] transformWidthArray;

        private float maxOffset;
        private int objectCount;

        public void Init(float screenWidth, float offset)
        {
            maxOffset = screenWidth / 2f + offset;

            transformArray = new UnityEngine.Transform[rootLayerTransform.childCount];
            for (int i = 0; i < transformArray.Length; i++)
            {
                transformArray[i] = rootLayerTransform.GetChild(i);
            }

            objectCount = transformArray.Length;
            transformWidthArray = new float[objectCount];

            // With fewer than two children, Init logs and returns with widths left at zero, so
            // DoUpdate leaves positions unchanged.
            if (transformArray.Length <= 1)
            {
                Debugx.LogError("Object count in layer must bigger than 1");
                return;
            }
            
            // A child's width is its distance to the next child, and the last child reuses the gap
            // before it. Distance is measured in 3D, so it equals the spacing only when the
            // children differ in x alone.
            for (int i = 0; i < transformArray.Length; i++)
            {
                if (i == 0)
                {
                    transformWidthArray[i] = UnityEngine.Vector3.Distance(transformArray[i].position, transformArray[i + 1].position);
                }
                else if (i == objectCount - 1)
                {
                    transformWidthArray[i] = UnityEngine.Vector3.Distance(transformArray[i - 1].position, transformArray[i].position);
                }
                else
                {
                    transformWidthArray[i] = UnityEngine.Vector3.Distance(transformArray[i].position, transformArray[i + 1].position);
                }
            }
        }

        public void DoUpdate(float x, Direction moveDirection)
        {
            if (transformArray != null)
            {
                for (int i = 0; i < transformArray.Length; i++)
                {
                    switch (moveDirection)
                    {
                        case Direction.Right:
                            int openIndex;

                            // A child left of x - maxOffset is placed its own width to the right
                            // of child i-1, wrapping from 0 to the last child, which is the
                            // rightmost when children run left to right. With a screen width of 20
                            // and offset 2, maxOffset is 12, so at camera x 30 a child at 17 is
                            // moved.
                            if (x - maxOffset > transformArray[i].position.x)
                            {
                                openIndex = i == 0 ? (objectCount - 1) : (i - 1);
                                transformArray[i].position = new UnityEngine.Vector3(transformArray[openIndex].position.x + transformWidthArray[i], transformArray[i].position.y, transformArray[i].position.z);
                            }

                            break;
                        case Direction.Left:
                            // Mirror case, using i+1 as the neighbour and wrapping the last child
                            // to 0; any other direction moves nothing.
                            if (x + maxOffset < transformArray[i].position.x)
                            {
                                openIndex = i == objectCount - 1 ? 0 : (i + 1);
                                transformArray[i].position = new UnityEngine.Vector3(transformArray[openIndex].position.x - transformWidthArray[i], transformArray[i].position.y, transformArray[i].position.z);
                            }
                            break;
                    }
                }
            }
        }
    }
}
