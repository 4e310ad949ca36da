namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A timed effect on a character (the goal), caused by another (the causer). BuffSystem ticks it:
    /// DoBuff every interval seconds (once at the start when interval is 0), DoLateUpdate every
    /// LateUpdate, and OnRemove when duration is over. Types without their own class only mark the
    /// goal (see Character.ContainsBuff).
    /// </summary>
    public class Buff
    {
        public BuffData buffData;

        protected BuffInfo buffInfo;
        protected Character character_causer;
        protected Character character_goal;

        private float liveTime;
        private float intervalTime;

        public Character Goal
        {
            get { return character_goal; }
        }

        public virtual void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
        {
            this.buffInfo = buffInfo;
            buffData = buffInfo.BuffData;
            this.character_causer = character_causer;
            this.character_goal = character_goal;
            liveTime = 0;
            intervalTime = 0;
            character_goal.BuffList.Add(this);

            if (buffData.interval <= 0)
            {
                DoBuff();
            }
        }

        /// <summary>
        /// Undoes the buff's effect; BuffSystem has already taken it off the goal's list.
        /// </summary>
        public virtual void OnRemove()
        {
        }

        /// <summary>
        /// Starts the duration again (the same type added once more).
        /// </summary>
        public void Refresh()
        {
            liveTime = 0;
        }

        /// <summary>
        /// Returns true once the duration is over.
        /// </summary>
        public bool Tick(float deltaTime)
        {
            liveTime += deltaTime;
            if (buffData.interval > 0)
            {
                intervalTime += deltaTime;
                while (intervalTime >= buffData.interval)
                {
                    intervalTime -= buffData.interval;
                    DoBuff();
                }
            }
            return liveTime >= buffData.duration;
        }

        public void LateTick()
        {
            DoLateUpdate();
        }

        protected virtual void DoBuff()
        {
        }

        protected virtual void DoLateUpdate()
        {
        }
    }
}
