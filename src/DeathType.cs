/// <summary>
/// MonsterData column 17.
/// </summary>
public enum DeathType
{
    None
}
