namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Hit reaction; the AI picks the next movement.
    /// </summary>
    public class DamageMovement : Movement
    {
        public DamageInfo DamageInfo { get; set; }

        public override AnimationState AnimationState
        {
            get
            {
                return AnimationState.Hit;
            }
        }
    }
}
