namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Projectile that keeps flying through the characters it damages (DamagePass), up to passnumber.
    /// A flying one is removed by the base when its flight time (duration) is over.
    /// </summary>
    public class Projectile_DamagePass : Projectile_Evo
    {
    }
}
