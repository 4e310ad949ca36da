/// <summary>
/// Movement a monster starts in (Monster.Init); any state without its own case starts idle.
/// </summary>
public enum CharacterState
{
    IDLE,
    GROUND,
    DAMAGE,
    DEAD
}
