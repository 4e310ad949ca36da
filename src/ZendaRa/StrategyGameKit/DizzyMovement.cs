namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Stunned in place until Buff_Dizzy is removed and queues the next movement.
    /// </summary>
    public class DizzyMovement : Movement
    {
        public override AnimationState AnimationState
        {
            get
            {
                return AnimationState.Dizzy;
            }
        }
    }
}
