/// <summary>
/// AttackData column 6.
/// </summary>
public enum PropType
{
    None
}
