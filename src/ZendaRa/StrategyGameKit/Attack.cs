namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// One attack a character can perform, with its cooldown counting down; ready when below 0.
    /// </summary>
    public class Attack
    {
        public AttackData attackData;

        public float CurrentCD { get; set; }

        /// <summary>
        /// An attack with CdBeforeUsed starts on cooldown; any other starts ready.
        /// </summary>
        public Attack(AttackData attackData)
        {
            this.attackData = attackData;
            CurrentCD = attackData.CdBeforeUsed ? attackData.Cd : -1;
        }
    }
}
