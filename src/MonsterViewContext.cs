/*
 * Context that opens the monster view from View/HomeScene/MonsterView.
 */
using UnityEngine;

using UnityEngine.UI;
using ZendaRa;
using DG.Tweening;

public class MonsterViewContext : BaseContext
{

    
    public MonsterViewContext() : base(new UIType("View/HomeScene/MonsterView")) { }
}
