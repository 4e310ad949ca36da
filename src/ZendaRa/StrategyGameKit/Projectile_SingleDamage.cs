namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Projectile that hits once (NotPass): the base returns it to the pool at its first hit.
    /// A flying one is removed by the base when its flight time (duration) is over.
    /// </summary>
    public class Projectile_SingleDamage : Projectile_Evo
    {
    }
}
