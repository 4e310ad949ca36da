/// <summary>
/// Flags read with &amp;: who a projectile or damage box may hit.
/// </summary>
[System.Flags]
public enum AttackTeamType
{
    ToSelf = 1,
    ToAllTeammate = 2,
    ToAllOpponent = 4
}
