/// <summary>
/// MonsterData column 6.
/// </summary>
public enum CharacterType
{
    Ground
}
