/// <summary>
/// BuffData column 1. Each member names the Buff_ class in ZendaRa.StrategyGameKit that carries it out.
/// </summary>
public enum BuffType
{
    Buff_SuperArmor,
    Buff_Freeze,
    Buff_AntiFreeze,
    Buff_AntiFreeze_Temp,
    Buff_Dizzy,
    Buff_AntiDizzy,
    Buff_Attack,
    Buff_Defence,
    Buff_Recover,
    Buff_SlowDown
}
