/*
 * Instantiates count copies of the prefab loaded from Resources at groundCellPath, lays them in a
 * row under parent cellWidth apart, and starts each one's "default" animation at a random point.
 */
using UnityEngine;

namespace ZendaRa
{
    [System.Serializable]
    public class TiledGroundObject
    {
        public Transform parent;
        public string groundCellPath;

        public int count;

        public float cellWidth;

        public void Init()
        {
            for (int i = 0; i < count; i++)
            {
                GameObject prefab = Resources.Load(groundCellPath) as GameObject;
                GameObject gameObject = GameObject.Instantiate(prefab);
                
                gameObject.transform.SetParent(parent, false);
                // The row is centred on index count/2 using integer division: count 5 with width 2
                // gives x -4, -2, 0, 2, 4, and count 4 gives -4, -2, 0, 2.
                gameObject.transform.localPosition = new Vector3((i - count / 2) * cellWidth, 0, 0);
                gameObject.transform.localScale = Vector3.one;

                Animator animator = gameObject.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.Play("default", 0, UnityEngine.Random.Range(0f, 1f));
                }
            }
        }
    }
}
