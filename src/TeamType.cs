/// <summary>
/// Side of a fighter. None is the default of an unset value.
/// </summary>
public enum TeamType
{
    None,
    Player,
    Opponent
}
