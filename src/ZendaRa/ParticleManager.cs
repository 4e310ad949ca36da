using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Plays effects from "Particle/Prefab/&lt;name&gt;"; each copy is destroyed after EffectLifeTime.
    /// </summary>
    public class ParticleManager : Singleton<ParticleManager>
    {
        const float EffectLifeTime = 2f;

        public void PlayEffect(string effectName, Vector3 position, Transform parent)
        {
            PlayEffectWithRotation(effectName, position, Quaternion.identity, parent, 1);
        }

        /// <summary>
        /// The effect is mirrored on x when facingDirection is -1.
        /// </summary>
        public void PlayEffectWithRotation(string effectName, Vector3 position, Quaternion rotation, Transform parent, int facingDirection)
        {
            GameObject effect = GameObject.Instantiate(Resources.Load<GameObject>("Particle/Prefab/" + effectName), position, rotation);
            effect.transform.SetParent(parent, true);
            Vector3 scale = effect.transform.localScale;
            effect.transform.localScale = new Vector3(Mathf.Abs(scale.x) * facingDirection, scale.y, scale.z);
            GameObject.Destroy(effect, EffectLifeTime);
        }
    }
}
