using ZendaRa;

/// <summary>
/// Context for the detail panel of one monster picked in the collection.
/// </summary>
public class MonsterInfoViewContext : BaseContext
{
    public string monsterId;

    public MonsterInfoViewContext(string monsterId) : base(new UIType("View/HomeScene/MonsterInfoView"))
    {
        this.monsterId = monsterId;
    }
}
