/// <summary>
/// IapProduct column 4.
/// </summary>
public enum IapProductType
{
    None
}
