/*
 * Context that loads the fight scene's fail view prefab.
 */
using ZendaRa;

public class FailViewContext : BaseContext
{
    public FailViewContext() : base(new UIType("View/FightScene/FailView"))
    {
    }
}
