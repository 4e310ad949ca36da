/// <summary>
/// AttackData column 1. The AI fires attack 1 only as DefaultAttack and attack 2 only as Skill, and
/// never caches a PassiveAttack.
/// </summary>
public enum AttackType
{
    DefaultAttack,
    Skill,
    PassiveAttack
}
