/// <summary>
/// Whether a projectile stops at its first hit, hits on through, or only passes.
/// </summary>
public enum PassThroughType
{
    NotPass,
    DamagePass,
    NoDamagePass
}
