/*
 * Names the MapView UI resource path for ContextManager to push.
 */
using UnityEngine;
using ZendaRa;

public class MapViewContext : BaseContext
{
    public MapViewContext() : base(new UIType("View/HomeScene/MapView")) { }
}
