/*
 * Pushes one sorting order and one sorting layer onto every MeshRenderer under this object, so the
 * skeleton's pieces draw as one unit. Init must run first: it fills the renderer cache that both
 * setters loop over.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Sorting of the skeleton's mesh renderers (the "Skeleton" child of a character).
    /// </summary>
    public class SkeletonController : MonoBehaviour
    {
        private MeshRenderer[] meshRenderers;
        private int sortingOrder;

        public void Init(Character character)
        {
            // Inactive children are skipped because includeInactive is false, and renderers added
            // after Init are not cached, so they keep their own sorting.
            meshRenderers = GetComponentsInChildren<MeshRenderer>();
        }

        public int SortingOrder
        {
            get
            {
                return sortingOrder;
            }
            set
            {
                sortingOrder = value;
                for (int i = 0; i < meshRenderers.Length; i++)
                {
                    meshRenderers[i].sortingOrder = value;
                }
            }
        }

        public string SortingLayerName
        {
            set
            {
                for (int i = 0; i < meshRenderers.Length; i++)
                {
                    meshRenderers[i].sortingLayerName = value;
                }
            }
        }
    }
}
