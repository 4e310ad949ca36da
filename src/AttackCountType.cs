/// <summary>
/// DamageBoxData column 4.
/// </summary>
public enum AttackCountType
{
    None
}
