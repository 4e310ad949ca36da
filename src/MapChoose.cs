/*
 * Stores the map index passed to Initialize for other code to read.
 */
using UnityEngine;

public class MapChoose : MonoBehaviour
{
    [HideInInspector]
    public int mapIndex;

    public void Initialize(int id)
    {
        mapIndex = id;
    }
}
