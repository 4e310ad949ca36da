namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Walking on the ground. Subclasses do the moving in DoMove.
    /// </summary>
    public class GroundMovement : Movement
    {
        public override AnimationState AnimationState
        {
            get
            {
                return AnimationState.Walk;
            }
        }
    }
}
