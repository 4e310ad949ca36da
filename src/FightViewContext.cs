/*
 * Context whose UIType names the fight view by its resource path.
 */
using UnityEngine;
using ZendaRa;

public class FightViewContext : BaseContext {

    public FightViewContext ()
        : base(new UIType("View/FightScene/FightSceneView"))
    {

    }
}
