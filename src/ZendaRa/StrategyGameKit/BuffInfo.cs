namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// What a buff is made from: its table row, or a copy of the row with another value.
    /// </summary>
    public class BuffInfo
    {
        public BuffInfo(BuffData buffData)
        {
            BuffData = buffData;
        }

        /// <summary>
        /// The table row is shared, so the value goes into a copy.
        /// </summary>
        public BuffInfo(BuffData buffData, float value)
        {
            BuffData = new BuffData();
            BuffData.Id = buffData.Id;
            BuffData.buffType = buffData.buffType;
            BuffData.value = value;
            BuffData.duration = buffData.duration;
            BuffData.interval = buffData.interval;
            BuffData.effectResourcePath = buffData.effectResourcePath;
        }

        public BuffData BuffData { get; private set; }
    }
}
