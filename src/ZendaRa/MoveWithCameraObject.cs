/*
 * Holds the transforms whose world x is pinned to the camera x.
 */
using UnityEngine;

namespace ZendaRa
{
    [System.Serializable]
    public class MoveWithCameraObject
    {
        public Transform[] transformArray;
    }
}
