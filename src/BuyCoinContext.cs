using ZendaRa;

/// <summary>
/// Context for the coin shop (BuyCoinView).
/// </summary>
public class BuyCoinContext : BaseContext
{
    public BuyCoinContext() : base(new UIType("View/HomeScene/BuyCoinView")) { }
}
