/*
 * Context that opens the unlock-place view from HomeScene resources.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockPlaceContext : ZendaRa.BaseContext
{
    public UnlockPlaceContext() : base(new ZendaRa.UIType("View/HomeScene/UnlockPlaceView"))
    {

    }
}
