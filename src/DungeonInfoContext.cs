using ZendaRa;

/// <summary>
/// Context for the info panel of one stage picked on the map.
/// </summary>
public class DungeonInfoContext : BaseContext
{
    public string stageId;

    public DungeonInfoContext(string stageId) : base(new UIType("View/HomeScene/DungeonInfoView"))
    {
        this.stageId = stageId;
    }
}
