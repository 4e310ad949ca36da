/// <summary>
/// How a projectile turns while it flies.
/// </summary>
public enum RotateType
{
    WithVelocity,
    Random
}
