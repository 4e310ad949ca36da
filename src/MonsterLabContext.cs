using ZendaRa;

/// <summary>
/// Context for the monster merge screen (MonsterLabView).
/// </summary>
public class MonsterLabContext : BaseContext
{
    public MonsterLabContext() : base(new UIType("View/HomeScene/MonsterLabView")) { }
}
