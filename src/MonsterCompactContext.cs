/*
 * Context for the monster button; it loads the View/HomeScene/MonsterLabView path.
 */
using UnityEngine;
using ZendaRa;

public class MonsterCompactContext : BaseContext
{
    public MonsterCompactContext() : base(new UIType("View/HomeScene/MonsterLabView")) { }
}
