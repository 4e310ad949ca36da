namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// AI input, which contains information of the 
    /// button values, axis values and move direction.
    /// </summary>
    public class AIBasicInput : BaseInput
    {

        /// <summary>
        /// Adds no members, so every axis, button and event comes from BaseInput.
        /// </summary>
        public AIBasicInput()
        {

        }
    }
}
