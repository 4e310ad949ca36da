using ZendaRa;

/// <summary>
/// Context for the first-purchase offer.
/// </summary>
public class FirstPurchaseContext : BaseContext
{
    public FirstPurchaseContext() : base(new UIType("View/HomeScene/FirstPurchaseView")) { }
}
