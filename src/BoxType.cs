/// <summary>
/// Hit shape of a projectile or damage box; a Ray does not fly.
/// </summary>
public enum BoxType
{
    Square,
    Circle,
    Ray
}
