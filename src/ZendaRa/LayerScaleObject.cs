/*
 * Pairs a layer root with a 0-1 factor scaling its horizontal parallax offset.
 */
using UnityEngine;

namespace ZendaRa
{
    [System.Serializable]
    public class LayerScaleObject
    {
        public Transform layerRoot;
        [Range(0f, 1f)]
        public float virtualDistance;
    }
}
