/*
 * Context whose UIType names the pause view by its resource path.
 */
using UnityEngine;
using ZendaRa;

public class PauseContext : BaseContext {

    public PauseContext ()
        : base(new UIType("View/FightScene/Pause"))
    {

    }
}
