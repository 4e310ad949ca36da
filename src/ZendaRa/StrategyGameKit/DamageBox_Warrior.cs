using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Damage box of an attack: for its duration it tests its area every frame and damages each
    /// character there once, then goes back to the pool.
    /// </summary>
    public class DamageBox_Warrior : DamageBox
    {
        private const string PoolPath = "Prefab/DamageBox/DamageBox";
        private const int MaxHit = 31;

        /// <summary>
        /// Raised for each character hit, with that character as sender.
        /// </summary>
        public event EventHandler<DamageInfoEventArgs> DamageEvent;

        private Projectile_Evo parentProjectile;
        private float angle;
        private float liveTime;
        private bool hasStuck;
        private DamageInfoEventArgs damageInfoEventArgs;
        private DamageBoxEffect damageBoxEffect;

        public override void InitOnce()
        {
            base.InitOnce();
            targetHashSet = new HashSet<int>();
            raycastHit2DArray = new RaycastHit2D[MaxHit];
            damageInfoEventArgs = new DamageInfoEventArgs();
        }

        /// <summary>
        /// Places a pooled box at the collision position plus the table offset, mirrored by the
        /// owner's facing. The info object is reused by the caller, so its values are copied.
        /// </summary>
        public static void CreateDamageBox(DamageBoxData damageBoxData, Character character, DamageBoxInfo damageBoxInfo)
        {
            GameObject damageBoxObject = ResourceManager.Instance.GetObjectFromPool(PoolPath, true, 4, typeof(DamageBox_Warrior), true);
            DamageBox_Warrior damageBox = damageBoxObject.GetComponent<DamageBox_Warrior>();

            Vector2 offset = character.FacingDirection == -1 ? damageBoxData.offset.OverturnAxis(Axis.X) : damageBoxData.offset;
            damageBoxObject.transform.position = damageBoxInfo.CollisionPosition + offset.ToVector3();
            damageBox.parentProjectile = damageBoxInfo.ParentProjectile;
            damageBox.angle = damageBoxInfo.angle;

            if (damageBox.parentProjectile != null)
            {
                damageBox.Init(damageBoxData, character, damageBox.parentProjectile.Rigidbody2D.velocity, damageBox.parentProjectile.ProjectileData, null);
            }
            else
            {
                damageBox.Init(damageBoxData, character, character.CurrentVelocity, null, null);
            }
        }

        public override void Init(DamageBoxData damageBoxData, Character parent, Vector3 damageCauserVelocity, ProjectileData projectileData, Character target)
        {
            this.damageBoxData = damageBoxData;
            character = parent;
            this.damageCauserVelocity = damageCauserVelocity;
            this.projectileData = projectileData;
            duration = damageBoxData.duration;
            liveTime = 0;
            hasStuck = false;
            targetHashSet.Clear();

            if (!damageBoxData.toneId.Equals("-1"))
            {
                AudioManager.Instance.PlayTone(damageBoxData.toneId);
            }

            // Added on first use rather than in InitOnce: the effect subscribes a frame after its
            // Awake, and the pool deactivates new objects at once.
            if (damageBoxEffect == null)
            {
                damageBoxEffect = gameObject.AddComponent<DamageBoxEffect>();
            }
            damageBoxEffect.Init(this, null);
            if (!damageBoxData.effectResourcePath.Equals("-1"))
            {
                StartCoroutine(PlayEffect());
            }

            HitTest();
        }

        private void Update()
        {
            if (isPooled)
            {
                return;
            }

            liveTime += Time.deltaTime;
            if (liveTime >= duration)
            {
                ResourceManager.Instance.ReturnObjectToPool(gameObject, true);
                return;
            }

            HitTest();
        }

        /// <summary>
        /// The effect stands apart from the box and lives for particleDuration.
        /// </summary>
        private IEnumerator PlayEffect()
        {
            if (damageBoxData.effectDelayTime > 0)
            {
                yield return Yielders.GetWaitForSeconds(damageBoxData.effectDelayTime);
            }

            GameObject res = Resources.Load("Particle/Prefab/" + damageBoxData.effectResourcePath) as GameObject;
            if (res == null)
            {
                Debugx.LogWarning("DamageBox effect not found: " + damageBoxData.effectResourcePath);
                yield break;
            }

            Vector2 particleOffset = character.FacingDirection == -1 ? damageBoxData.particleOffset.OverturnAxis(Axis.X) : damageBoxData.particleOffset;
            GameObject effect = Instantiate(res, transform.position + particleOffset.ToVector3(), Quaternion.identity);
            damageBoxEffect.Init(this, effect);
            Destroy(effect, damageBoxData.particleDuration);
        }

        /// <summary>
        /// Square boxes are turned by angle; Circle uses boxSize.x as radius. Team and target-type
        /// filters are those of Projectile_Evo.
        /// </summary>
        private void HitTest()
        {
            int hitCount;
            if (damageBoxData.boxType == BoxType.Circle)
            {
                hitCount = Physics2D.CircleCastNonAlloc(transform.position, damageBoxData.boxSize.x, Vector2.zero, raycastHit2DArray, 0);
            }
            else
            {
                hitCount = Physics2D.BoxCastNonAlloc(transform.position, damageBoxData.boxSize, angle, Vector2.zero, raycastHit2DArray, 0);
            }

            for (int i = 0; i < hitCount; i++)
            {
                Character target = raycastHit2DArray[i].GetCharacter();
                if (target == null || target.CurrentMovement is DeathMovement)
                {
                    continue;
                }

                if (targetHashSet.Contains(target.InstanceId))
                {
                    continue;
                }
                targetHashSet.Add(target.InstanceId);

                if (Projectile_Evo.IsTarget(damageBoxData.attackTeamType, damageBoxData.attackTargetType, character, target))
                {
                    Damage(target);
                }
            }
        }

        private void Damage(Character target)
        {
            DamageInfo damageInfo = new DamageInfo(this, damageCauserVelocity, projectileData);
            target.CharacterHurtBox.Damage(damageInfo);

            damageInfoEventArgs.UpdateDamageInfoEventArgs(damageInfo);
            if (DamageEvent != null)
            {
                DamageEvent(target, damageInfoEventArgs);
            }

            if (parentProjectile != null)
            {
                parentProjectile.TargetDamagedList.Add(target.InstanceId);
            }
            character.Attacks.ThisAttackDamagedCharacterList.Add(target);

            // Hit-stop of the attacker, once per box.
            if (damageBoxData.isPauseOnce && !hasStuck)
            {
                hasStuck = true;
                character.AnimationBridge.AnimationStuck(1);
            }

            if (damageBoxData.canBlastUp && target.BlastUpMovement != null && target.Blood > 0)
            {
                target.BlastUpMovement.BlastUp(damageBoxData.blastUpHeigh);
            }
        }
    }
}
