/// <summary>
/// Flags read with &amp;; a projectile without ToGround passes through Ground units.
/// </summary>
[System.Flags]
public enum AttackTargetType
{
    ToGround = 1
}
