using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Dying: on its first frame the character loses its hurt box, HP bar and buffs, is killed once,
    /// and goes back to the pool after the death animation.
    /// </summary>
    public class DeathMovement : Movement
    {
        /// <summary>
        /// Seconds between the kill and the return to the pool.
        /// </summary>
        private const float ReturnToPoolDelay = 1f;

        private bool hasKilled;

        public override AnimationState AnimationState
        {
            get
            {
                return AnimationState.Die;
            }
        }

        public override Movement Init(Character character)
        {
            hasKilled = false;
            return base.Init(character);
        }

        public override bool ForceMaintainControl()
        {
            return true;
        }

        public override bool DoMove()
        {
            if (!hasKilled)
            {
                hasKilled = true;

                character.CharacterHurtBox.GetComponent<Collider2D>().enabled = false;
                character.CharacterUIController.EnableHpBar(false);

                MonsterData monsterData = character.CharacterData.monsterData;
                if (!monsterData.DeathSpecialEffect.Equals("-1"))
                {
                    Singleton<ParticleManager>.Instance.PlayEffectWithRotation(monsterData.DeathSpecialEffect, character.transform.position, Quaternion.identity, null, character.FacingDirection);
                }
                if (!monsterData.deathTone.Equals("-1"))
                {
                    AudioManager.Instance.PlayTone(monsterData.deathTone);
                }

                BuffSystem.GetInstance().ForceRemoveAllBuff(character);
                character.Kill();
                character.Invoke("ReturnToPool", ReturnToPoolDelay);
            }
            return true;
        }
    }
}
