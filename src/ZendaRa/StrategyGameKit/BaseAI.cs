using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Base of the character AIs. The character asks it every few frames whether to decide
    /// (UpdateTimer, Sense) and then takes the movement Decide returns as its next movement; null
    /// keeps the current one.
    /// </summary>
    public class BaseAI : MonoBehaviour
    {
        protected Character character;

        protected bool isUseSkill;

        /// <summary>
        /// Set by a player's skill release; the AI casts the skill on its next search.
        /// </summary>
        public bool IsUseSkill
        {
            get { return isUseSkill; }
            set { isUseSkill = value; }
        }

        public bool GameOver { get; set; }

        /// <summary>
        /// The lane the character fights in.
        /// </summary>
        public LayerMask LayerMask { get; set; }

        public virtual string DamagePart { get; set; }

        /// <summary>
        /// Killed switches the AI off; Init switches it on again for the next life.
        /// </summary>
        public virtual void Init(Character character)
        {
            this.character = character;
            enabled = true;
        }

        public virtual void Reset()
        {
            isUseSkill = false;
            GameOver = false;
        }

        public virtual bool UpdateTimer()
        {
            return false;
        }

        public virtual bool Sense()
        {
            return false;
        }

        public virtual Movement Decide()
        {
            return null;
        }

        public virtual void Damaged(DamageInfo info)
        {
        }

        public virtual void Killed(DamageInfo info)
        {
        }
    }
}
