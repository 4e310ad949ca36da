/// <summary>
/// DamageBoxData column 10.
/// </summary>
public enum OffsetType
{
    None
}
