/*
 * Context that opens the quit-game view from its HomeScene resource path.
 */
using UnityEngine;
using ZendaRa;
using UnityEngine.UI;
using DG.Tweening;

public class QuitGameContext : BaseContext
{
    public QuitGameContext() : base(new UIType("View/HomeScene/QuitGameView"))
    {

    }
}
