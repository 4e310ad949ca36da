/*
 * Keeps amount independent countdown timers, each started at a random value between minInterval
 * and maxInterval. When one expires, Update restarts it with a new random interval and plays
 * effectType through the ParticleManager singleton at a random point inside the min/max box. Init
 * must run first because it sizes the timer array.
 */
using UnityEngine;

namespace ZendaRa
{
    [System.Serializable]
    public class RandomParticleObject
    {
        public Transform parent;

        public string effectType;

        private float[] currentTimeArray;

        public Vector3 minPosition, maxPosition;

        public float minInterval, maxInterval;

        public int amount;

        public void Init()
        {
            currentTimeArray = new float[amount];
            for (int i = 0; i < amount; i++)
            {
                currentTimeArray[i] = Random.Range(minInterval, maxInterval);
            }
        }

        public void Update()
        {
            for (int i = 0; i < amount; i++)
            {
                currentTimeArray[i] -= Time.deltaTime;
                if (currentTimeArray[i] <= 0)
                {
                    currentTimeArray[i] = UnityEngine.Random.Range(minInterval, maxInterval);
                    // Only x and y are randomised; z is always minPosition.z, and TransformPoint
                    // turns this parent-local point into the world position that is played.
                    Vector3 localDestinyPosition = new Vector3(UnityEngine.Random.Range(minPosition.x, maxPosition.x), 
                        UnityEngine.Random.Range(minPosition.y, maxPosition.y), minPosition.z);
                    Singleton<ParticleManager>.Instance.PlayEffect(effectType, parent.TransformPoint(localDestinyPosition), parent);
                }
            }
        }
    }
}
