/*
 * Fires and runs a pooled 2D projectile for a character's attack. The static CreateProjectile
 * builds the prefab path from the data id and fetches a pooled object whose component type depends
 * on the pass-through type. It places the object at the base position, with the offset mirrored
 * when the owner faces left, then calls Init. Init resets per-flight state and runs one-time setup
 * on first use. It sets velocity by path type and the physics layer by team flags, then either
 * schedules Remove after the flight time or, for a ray, casts once and feeds the hits through the
 * trigger handler one per frame. Accepted hits reach ReadyLaunchDamageBox, whose coroutine creates
 * damage boxes from a '|'-separated id list; the owner's time-scale events rescale the stored
 * launch velocity until Remove unsubscribes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// Base for the three pooled variants chosen in CreateProjectile; Init, OnTriggerEnter2D,
	/// ReadyLaunchDamageBox, LaunchDamageBox and Remove are virtual so they can be overridden.
	/// </summary>
	public class Projectile_Evo : PoolObject
	{
		#region Projectile character

		/// <summary>
		/// 飞行器初始速度，主要为了中途减速变加速暂存用
		/// </summary>
		Vector2 speed;

		#endregion

		#region AttackDataId
		/// <summary>
		/// Attack id copied from ProjectileInfo in Init and passed on to the attack event and every
		/// damage box.
		/// </summary>
		public string AttackDataId;

		#endregion

		/// <summary>
		/// 已经伤害过飞行器的列表
		/// </summary>
		public List<int> TargetDamagedList;
		#region 大部分变量
		/// <summary>
		/// Character aimed at; it may be null, in which case the aiming branches in Init fall back
		/// to targetPosition.
		/// </summary>
		[SerializeField]
		protected Character target;

		[SerializeField]
		protected ProjectileData projectileData;

		/// <summary>
		/// Set by the first accepted hit; after that, only DamagePass projectiles accept more hits.
		/// </summary>
		[SerializeField]
		protected bool isUsed;

		// ProjectileInfo.orderInTeam
		[SerializeField]
		protected int2 currentSegment;

		/// <summary>
		/// Seconds until Remove is invoked: distance / speed for straight paths, or the fixed
		/// parabola value for arcs.
		/// </summary>
		protected float duration;
		protected AttackEventArgs attackEventArgs;
		/// <summary>
		/// Instance ids of characters already processed this flight, used to ignore repeat trigger
		/// contacts.
		/// </summary>
		protected HashSet<int> targetHashSet;
		protected Vector3 targetPosition;
		protected const float recycleDurationForParabola = 4;
		protected Rigidbody2D rigidbody2D;
		protected Character character;
		protected bool touchGround;
		protected Vector3 characterPosition;
		/// <summary>
		/// Size of the preallocated ray hit buffer, so a ray reports at most this many colliders.
		/// </summary>
		protected const int MAX_HIT = 31;
		protected RaycastHit2D[] raycastHit2DArray;
		/// <summary>
		/// Hit point of the ray hit being processed, read by ReadyLaunchDamageBox as the damage
		/// position for ray projectiles.
		/// </summary>
		protected Vector2 collisionPosition;
		protected float liveTime;
		/// <summary>
		/// Guards InitOnlyOnce so pooled reuse skips component creation and effect loading.
		/// </summary>
		protected bool hasInitOnce;

		/// <summary>
		/// Bounds of the linear mapping used by ChangeSortingOrder for non-negative layer factors.
		/// </summary>
		protected int groundSortingOrderMax;
		protected int groundSortingOrderMin;

		protected bool hasSpecialEffect;
		protected DamageBoxInfo damageBoxInfo;
		protected Sprite[] sprites;
		protected Collider2D groundCollider2D;
		protected bool hasTrailRender;
		protected Collider2D collider2D;
		private ParticleSystemRenderer[] particleSystemRenderer;
		private int[] particleSystemRendererInitSortingOrder;
		private SpriteRenderer[] spriteRenderer;
		private int[] spriteRendererInitSortingOrder;
		private int minSortingOrder;
		#endregion

		#region 池化对象，按需添加成员
		/// <summary>
		/// Shared path builder whose first 18 characters always hold the "Prefab/Projectile/"
		/// prefix.
		/// </summary>
		private static System.Text.StringBuilder sb;
		/// <summary>
		/// Object last fetched by CreateProjectile; Init sets the collision layer on this static
		/// rather than on its own gameObject.
		/// </summary>
		private static GameObject projectileObject;
		private static Projectile_Evo projectile;
		#endregion

		#region 缓存的成员
		Character colliderCharacter;
		Vector2 aimVector;
		Vector2 direction;
		int hitCount;
		/// <summary>
		/// Ray hits kept in cast order with at most one entry per character, filled in Init and
		/// drained by RayOnTriggerEnter.
		/// </summary>
		List<RaycastHit2D> sortHitArray;
		/// <summary>
		/// Characters already placed in sortHitArray during one ray cast.
		/// </summary>
		HashSet<Character> hitCharacter;
		Character hitCharacterCache;
		private int targetLayer;
		SpriteRendererConfig[] spriteRendererConfig;
		ParticleSystemRendererConfig[] particleSystemRendererConfig;
		private string[] damageBoxArray;
		private string damageBoxId;
		private Dictionary<string, DamageBoxData> damageBoxDataDictionary;
		private int damageBoxArrayLength;

		/// <summary>
		/// Pairs a renderer with the sorting order it had at setup, so later offsets are added to
		/// the original value instead of piling up.
		/// </summary>
		class SpriteRendererConfig
		{
			public SpriteRenderer SpriteRenderer;
			public int InitSortingOrder;
		}
		class ParticleSystemRendererConfig
		{
			public ParticleSystemRenderer ParticleSystemRenderer;
			public int InitSortingOrder;
		}
		#endregion

		public Rigidbody2D Rigidbody2D => rigidbody2D;

		public Character Character => character;

		public ProjectileData ProjectileData => projectileData;

		/// <summary>
		/// 只初始化一次的
		/// </summary>
		private void InitOnlyOnce()
		{
			// Reuses an existing Rigidbody2D if the prefab has one and adds one otherwise; the
			// same pattern is used for the colliders below.
			rigidbody2D = GetComponent<Rigidbody2D>();
			damageBoxInfo = new DamageBoxInfo();
			if (rigidbody2D == null)
			{
				rigidbody2D = gameObject.AddComponent<Rigidbody2D>();
			}
			targetHashSet = new HashSet<int>();
			TargetDamagedList = new List<int>();
			attackEventArgs = new AttackEventArgs();
			raycastHit2DArray = new RaycastHit2D[MAX_HIT];
			sortHitArray = new List<RaycastHit2D>(7);
			hitCharacter = new HashSet<Character>();

			#region 飞行器特效

			// A resource path of "-1" means the data has no effect prefab.
			if (projectileData.resourcePath.Equals("-1"))
			{
				hasSpecialEffect = false;
			}
			else
			{
				hasSpecialEffect = true;
			}

			if (hasSpecialEffect)
			{
				// Effect prefabs load from Resources under Particle/Prefab; a failed load or
				// instantiate is only logged, and the projectile still works without the effect.
				GameObject res = Resources.Load("Particle/Prefab/" + projectileData.resourcePath) as GameObject;
				try
				{
					Instantiate(res, this.transform);
				}
				catch (Exception e)
				{
					Debugx.LogWarning($"飞行器特效填了但是找不到      --   {projectileData.resourcePath}        Message" + e.Message);
				}

				// Child offsets come from the owner's facing at the first Init only, and later
				// reuses keep these positions.
				for (int j = 0; j < this.transform.childCount; j++)
				{
					if (character.FacingDirection == -1)
					{
						this.transform.GetChild(j).localPosition = projectileData.particleOffset.ToVector3().OverturnAxis(Axis.Y);
					}
					else
					{
						this.transform.GetChild(j).localPosition = projectileData.particleOffset.ToVector3();
					}
				}
			}
			#endregion
			// Recorded once and used by Remove and ReadyLaunchDamageBox to choose the second
			// argument of ReturnObjectToPool.
			hasTrailRender = this.GetComponentsInChildren<TrailRenderer>().Length == 0 ? false : true;
			GetAllSpriteRendererAndParticleRenderer();
			SetAllSpriteRendererAndParticleRendererSortingLayer();
			#region 设置碰撞盒
			// Square uses the full box size and Circle uses its x as the radius; both are
			// triggers, so hits arrive through OnTriggerEnter2D. The Ray type adds no collider
			// here, which leaves collider2D null.
			switch (projectileData.boxType)
			{
				case BoxType.Square:
					BoxCollider2D box;
					box = gameObject.GetComponent<BoxCollider2D>();
					if (box == null)
					{
						box = gameObject.AddComponent<BoxCollider2D>();
					}
					box.size = projectileData.projectileBoxSize;
					box.isTrigger = true;
					rigidbody2D.mass = 1f;
					box.offset = Vector2.zero;
					collider2D = box;
					break;
				case BoxType.Circle:
					CircleCollider2D circle;
					circle = gameObject.GetComponent<CircleCollider2D>();
					if (circle == null)
					{
						circle = gameObject.AddComponent<CircleCollider2D>();
					}
					circle.radius = projectileData.projectileBoxSize.x;
					circle.isTrigger = true;
					rigidbody2D.mass = 1f;
					circle.offset = Vector2.zero;
					collider2D = circle;
					break;
			}
			#endregion
			sprites = MonsterCraftGameData.Instance.BloodBarSprite;
			// When the info has an effect object, its renderers' initial orders and their minimum
			// are cached for the re-sorting done in Init.
			if (damageBoxInfo.DamageBoxEffectGameObject != null)
			{
				particleSystemRenderer = damageBoxInfo.DamageBoxEffectGameObject.GetComponentsInChildren<ParticleSystemRenderer>();
				particleSystemRendererInitSortingOrder = new int[particleSystemRenderer.Length];
				int i = 0;
				foreach (var s in particleSystemRenderer)
				{
					particleSystemRendererInitSortingOrder[i++] = s.sortingOrder;
				}

				spriteRenderer = damageBoxInfo.DamageBoxEffectGameObject.GetComponentsInChildren<SpriteRenderer>();
				spriteRendererInitSortingOrder = new int[spriteRenderer.Length];
				i = 0;
				foreach (var s in spriteRenderer)
				{
					spriteRendererInitSortingOrder[i++] = s.sortingOrder;
				}

				// Starts at int.MaxValue so the first order read replaces it; with orders 5, 7 and
				// 6 it ends as 5.
				minSortingOrder = int.MaxValue;
				for (int j = 0; j < particleSystemRendererInitSortingOrder.Length; j++)
				{
					if (particleSystemRendererInitSortingOrder[j] < minSortingOrder)
					{
						minSortingOrder = particleSystemRendererInitSortingOrder[j];
					}
				}

				for (int j = 0; j < spriteRendererInitSortingOrder.Length; j++)
				{
					if (spriteRendererInitSortingOrder[j] < minSortingOrder)
					{
						minSortingOrder = spriteRendererInitSortingOrder[j];
					}
				}
			}
		}

		/// <summary>
		/// 定义初始化出生时的状态，后面通过改变成员变量的值改变飞行器的路径
		/// </summary>
		/// <param name="projectileData"></param>
		/// <param name="parent"></param>
		/// <param name="projectileInfo"></param>
		/// <param name="AttackEvent"></param>
		public virtual void Init (ProjectileData projectileData, Character parent, ProjectileInfo projectileInfo, EventHandler<AttackEventArgs> AttackEvent)
		{
			// A pooled projectile stops listening to its previous owner.
			if (character != null)
				character.ChangeTimeScale -= OnTimeScaleChange;
			// Every later step reads the new owner, so it is assigned before anything else; the
			// subscription below relies on it.
			character = parent;
			this.projectileData = projectileData;

			targetPosition = projectileInfo.targetPosition;
			target = projectileInfo.target;
            // Owner position is taken at launch and is not followed afterwards.
            characterPosition = parent.transform.position;
			AttackDataId = projectileInfo.AttackId;

			// 动态绑定变速监听
			character.ChangeTimeScale += OnTimeScaleChange;

			currentSegment = projectileInfo.orderInTeam;
			liveTime = 0;

			isUsed = false;

			// One-time setup must run before the collider, rigidbody and renderer caches are used
			// in the rest of Init.
			if (!hasInitOnce)
			{
				InitOnlyOnce();
				hasInitOnce = true;
			}

			// Null for Ray projectiles, which get no collider in InitOnlyOnce.
			if (collider2D != null)
			{
				collider2D.enabled = true;
			}

            // Reset every launch because a previous Ray use may have left the pooled body Static;
            // gravity stays 0, so arcs follow whatever velocity is set.
            rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
            rigidbody2D.gravityScale = 0;
			ChangeSortingOrder(parent, projectileData.particleLayerFactor);

			float radian;
			Vector3 aimPosition;
			switch (projectileData.pathType)
			{
				#region StraightAimTarget
				case PathType.StraightLine_AimTarget:
					// For example, a distance of 12 and a speed of 6 give a 2 second flight.
					duration = projectileData.distance / projectileData.speed;
					aimVector = Vector2.zero;
					// NoDamagePass shots lead a walking target: facing 1 with a velocity x of 5
					// moves aimX by +1 (5 × 0.2). With no target, the aim point drops one unit.
					if (projectileData.passThroughType == PassThroughType.NoDamagePass)
					{
						if (target != null)
						{
							float aimX = targetPosition.x;
							if (target.CurrentMovement is GroundMovement)
							{
								if (target.FacingDirection == -1)
								{
									aimX -= target.CurrentVelocity.x * 0.2f;
								}
								else if (target.FacingDirection == 1)
								{
									aimX += target.CurrentVelocity.x * 0.2f;
								}
							}
							if (target.FacingDirection == -1 || target.FacingDirection == 1)
							{
								targetPosition = new Vector3(aimX, target.transform.position.y, 0);
							}
						}
						else
						{
							targetPosition = new Vector3(targetPosition.x, targetPosition.y - 1, 0);
						}
					}

					// A missing or dead target means aiming at targetPosition; otherwise it aims
					// at the target's AimPoint, or at the adjusted position for NoDamagePass. If
					// the owner's facing is neither -1 nor 1, aimVector stays zero and the
					// projectile does not move.
					if (target == null || target.Blood == 0)
					{
						if (parent.FacingDirection == -1 || parent.FacingDirection == 1)
						{
							GameDataUtil.ChangeDegreeAndRotation(transform.position, targetPosition, ref projectileData);
							aimVector = (targetPosition - transform.position).ToVector2();
						}
					}
					else if (parent.FacingDirection == -1 || parent.FacingDirection == 1)
					{
						if (projectileData.passThroughType == PassThroughType.NoDamagePass)
						{
							aimPosition = targetPosition;
						}
						else
						{
							aimPosition = target.PointController.GetPoint("AimPoint", true).position;
						}
						GameDataUtil.ChangeDegreeAndRotation(transform.position, aimPosition, ref projectileData);
						aimVector = (aimPosition - transform.position).ToVector2();
					}

					transform.localRotation = Quaternion.Euler(new Vector3(0, 0, projectileData.degree));
					// The same launch velocity goes into speed so OnTimeScaleChange can rescale it
					// later.
					rigidbody2D.velocity = aimVector.normalized * projectileData.speed;
					speed = aimVector.normalized * projectileData.speed;
					break;

				#endregion


				#region Parabola_AimTarget
				case PathType.Parabola_AimTarget:
					// Arcs always live for recycleDurationForParabola seconds, whatever their
					// range.
					duration = recycleDurationForParabola;
					if (projectileData.passThroughType == PassThroughType.NoDamagePass)
					{
						if (target != null)
						{
							targetPosition = new Vector3(targetPosition.x, target.transform.position.y, 0);
						}
						else
						{
							targetPosition = new Vector3(targetPosition.x, targetPosition.y - 1, 0);
						}
					}

					// ChangeSpeedAndDegree writes new speed and degree into projectileData by ref;
					// the lines after it rebuild the velocity from those values.
					if (parent.FacingDirection == -1 || parent.FacingDirection == 1)
					{
						if (target == null)
						{
							GameDataUtil.ChangeSpeedAndDegree(transform.position, targetPosition, ref projectileData, 0.2f);
							aimVector = (targetPosition - transform.position).ToVector2();
						}
						else if (projectileData.passThroughType == PassThroughType.NoDamagePass)
						{
							GameDataUtil.ChangeSpeedAndDegree(transform.position, target.transform.position, ref projectileData, 0.2f);
						}
						else
						{
							GameDataUtil.ChangeSpeedAndDegree(character.PointController.GetPoint("AttackBasePoint", true).position, target.PointController.GetPoint("AimPoint", true).position, ref projectileData, 0.2f);
						}
					}

					// Degree to velocity, for example 60° at speed 10 gives (5, 8.66).
					radian = projectileData.degree * Mathf.PI / 180f;
					speed = new Vector2(projectileData.speed * Mathf.Cos(radian), projectileData.speed * Mathf.Sin(radian));
					// Here the whole vector is negated for a left-facing owner, whereas the two
					// NoTarget paths flip only x.
					if (character.FacingDirection == -1)
					{
						speed = -speed;
					}
					rigidbody2D.velocity = speed;
					break;
				#endregion


				#region StraightLine_NoTarget
				case PathType.StraightLine_NoTarget:
					duration = projectileData.distance / projectileData.speed;
					// The sprite rotation is mirrored by the facing sign so it matches the
					// mirrored x velocity below.
					transform.localRotation = Quaternion.Euler(new Vector3(0, 0, projectileData.degree * character.FacingDirection));
					radian = projectileData.degree * Mathf.PI / 180f;
					speed = new Vector2(projectileData.speed * Mathf.Cos(radian), projectileData.speed * Mathf.Sin(radian));
					if (parent.FacingDirection == -1)
					{
						speed.x = -speed.x;
					}
					rigidbody2D.velocity = speed;
					break;
				#endregion


				#region Parabola_NoTarget
				case PathType.Parabola_NoTarget:
					duration = recycleDurationForParabola;
					radian = projectileData.degree * Mathf.PI / 180f;
					speed = new Vector2(projectileData.speed * Mathf.Cos(radian), projectileData.speed * Mathf.Sin(radian));
					if (character.FacingDirection == -1)
					{
						speed.x = -speed.x;
					}
					rigidbody2D.velocity = speed;
					break;
				#endregion

			}

			// A ray does not fly; it is handled by the single cast further down.
			if (projectileData.boxType == BoxType.Ray)
			{
				rigidbody2D.bodyType = RigidbodyType2D.Static;
			}

			//碰撞层
			if (character.TeamType == TeamType.Player)
			{

				// Player team layer: opponents only gives PlayerProjectile, teammates only or
				// ToSelf gives OpponentProjectile. Both flags give AllProjectile, and that check
				// runs last so it overrides ToSelf.
				if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) == 0)
				{
					projectileObject.layer = Layer.PlayerProjectile;
				}
				if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) == 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
				{
					projectileObject.layer = Layer.OpponentProjectile;
				}
				if ((projectileData.attackTeamType & AttackTeamType.ToSelf) != 0)
				{
					projectileObject.layer = Layer.OpponentProjectile;
				}

				if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
				{
					projectileObject.layer = Layer.AllProjectile;
				}
			}

			else if (character.TeamType == TeamType.Opponent)
			{
				// Mirror of the player branch, with PlayerProjectile and OpponentProjectile
				// swapped.
				if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) == 0)
				{
					projectileObject.layer = Layer.OpponentProjectile;
				}
				if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) == 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
				{
					projectileObject.layer = Layer.PlayerProjectile;
				}
				if ((projectileData.attackTeamType & AttackTeamType.ToSelf) != 0)
				{
					projectileObject.layer = Layer.PlayerProjectile;
				}

				if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
				{
					projectileObject.layer = Layer.AllProjectile;
				}
			}

			if (projectileData.rotateType == RotateType.WithVelocity)
			{
				this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, rigidbody2D.velocity.ChangeToDegree()));
			}

			// Cleared each launch so random rotation in LateUpdate runs again until ground is
			// touched.
			touchGround = false;

			#region 显示所有粒子
			if (projectileData.groundRemain)
			{
				switch (projectileData.Id)
				{
					case "10111":
						GetComponentInChildren<SpriteRenderer>().sprite = sprites[2];//npc光球
						break;
					case "10411":
						GetComponentInChildren<SpriteRenderer>().sprite = sprites[3];//npc老二
						break;

				}
				ShowAllParticle();
			}
			#endregion

			#region AudioManager  launchToneArray     
			// A tone id of "-1" means silent.
			if (!projectileData.toneId.Equals("-1"))
			{
				AudioManager.Instance.PlayTone(projectileData.toneId);
			}

			#endregion

			#region 设置层级
			// Puts the lowest cached renderer one above the owner's skeleton and keeps the gaps:
			// orders 5 and 7 with owner order 100 become 101 and 103.
			if (parent != null)
			{
				if (particleSystemRenderer != null)
				{
					for (int j = 0; j < particleSystemRenderer.Length; j++)
					{
						particleSystemRenderer[j].sortingOrder = character.SkeletonController.SortingOrder + 1 + (particleSystemRendererInitSortingOrder[j] - minSortingOrder);
					}
				}
				if (spriteRenderer != null)
				{
					for (int j = 0; j < spriteRenderer.Length; j++)
					{
						spriteRenderer[j].sortingOrder = character.SkeletonController.SortingOrder + 1 + (spriteRendererInitSortingOrder[j] - minSortingOrder);
					}
				}
			}
			#endregion
			/*射线的特殊处理*/
			if (projectileData.boxType == BoxType.Ray)
			{
				// The ray direction is mirrored on x for a left-facing owner, and the transform is
				// turned to match so damage boxes read the right angle.
				direction = GameDataUtil.DegreeToDirection(projectileData.degree);
				if (character.FacingDirection == -1)
				{
					direction = direction.OverturnAxis(Axis.X);
				}
				this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, direction.ChangeToDegree()));


				/*
				射线判断,所有判定后设置好hitcharacter不为null，再循环伤害
				*/
				hitCount = Physics2D.RaycastNonAlloc(new Vector2(this.transform.position.x, this.transform.position.y), direction, raycastHit2DArray, projectileData.projectileBoxSize.x/*射线长度*/);
				sortHitArray.Clear();
				hitCharacter.Clear();

				/*通过游戏对象给出hitcharacter,使用sortHitArray保证与线状射线的特性相吻合*/
				for (int i = 0; i < hitCount; i++)
				{
					hitCharacterCache = raycastHit2DArray[i].GetCharacter();
					if (hitCharacterCache != null && !hitCharacter.Contains(hitCharacterCache))
					{
						hitCharacter.Add(hitCharacterCache);
						sortHitArray.Add(raycastHit2DArray[i]);
					}
				}

				// The coroutine ends in Remove, so a ray removes itself after its last hit instead
				// of through Invoke.
				StartCoroutine(RayOnTriggerEnter());
			}
			/*射线的特殊处理*/

			if (AttackEvent != null)
			{
				// The args object is reused across launches, so it is cleared before the new
				// values are filled in.
				attackEventArgs.Clear();
				attackEventArgs.attackId = AttackDataId;
				attackEventArgs.currentSegment = currentSegment;
				attackEventArgs.projectile = this;
				AttackEvent.Invoke(this, attackEventArgs);
			}
			/*射线的特殊处理*/
			if (projectileData.boxType != BoxType.Ray)
			{
				// Cancels a Remove still pending from this pooled object's previous flight before
				// scheduling the new one.
				CancelInvoke("Remove");
				// A flying projectile is removed when its flight time is over.
				Invoke("Remove", duration);
			}
			/*射线的特殊处理*/
			ClearTargetDamagedList();
		}
		/// <summary>
		/// Sends one ray hit per frame through the normal hit filter, setting collisionPosition
		/// first so the damage box spawns at the hit point.
		/// </summary>
		private IEnumerator RayOnTriggerEnter()
		{
			for (int i = 0; i < sortHitArray.Count; i++)
			{
				collisionPosition = sortHitArray[i].point;
				//调用OnTriggerEnter2D，
				OnTriggerEnter2D((sortHitArray[i].collider));
				yield return null;
			}
			Remove();
		}

		protected void HideAllParticle()
		{
			// Effects are expected under the first child's first child; the loop toggles every
			// object directly under it.
			for (int i = 0; i < this.transform.GetChild(0).GetChild(0).childCount; i++)
			{
				this.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
			}
		}

		protected void ShowAllParticle()
		{
			for (int i = 0; i < this.transform.GetChild(0).GetChild(0).childCount; i++)
			{
				this.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(true);
			}
		}

		protected virtual void Update()
		{
			// Pooled objects skip the timer; liveTime counts seconds since Init reset it.
			if (isPooled)
			{
				return;
			}


			liveTime += Time.deltaTime;
		}

		protected virtual void OnTriggerEnter2D(Collider2D collider)
		{
			// Stops accepting hits once TargetDamagedList holds passnumber entries.
			if (TargetDamagedList.Count >= projectileData.passnumber)
				return;
			if (collider.gameObject.layer == Layer.Ground)
            {
                // Ground contact only stops random spinning; the method then goes on, and a ground
                // collider with no character returns at the next check.
                touchGround = true;
            }

			colliderCharacter = collider.GetCharacter();
			/*不是角色跳过*/
			if (colliderCharacter == null)
			{
				return;
			}

			/*碰到尸体跳过*/
			if (colliderCharacter.CurrentMovement is DeathMovement)
			{
				return;
			}

			//不穿透，且打中过，跳过
			if (isUsed && projectileData.passThroughType != PassThroughType.DamagePass)
			{
				return;
			}

			int colliderInstanceId = collider.GetCharacter().InstanceId;

			// 去重
			if (targetHashSet.Contains(colliderInstanceId))
			{
				return;
			}
			// The id is recorded before the target test, so a non-target character is also skipped
			// on later contacts during this flight.
			targetHashSet.Add(colliderInstanceId);

			// 目标类型判断
			if (!IsTarget(projectileData.attackTeamType, projectileData.attackTargetType, character, colliderCharacter))
			{
				return;
			}

			// Marked before launching damage so later contacts see it, which stops non-DamagePass
			// projectiles from hitting twice.
			isUsed = true;

			ReadyLaunchDamageBox(collider);
		}

		/// <summary>
		/// Whether an attack of these team and target types, made by character, may hit colliderCharacter.
		/// </summary>
		public static bool IsTarget(AttackTeamType attackTeamType, AttackTargetType attackTargetType, Character character, Character colliderCharacter)
		{
			// Each flag is checked on its own. The caster shares its own team, so a ToSelf hit
			// also needs ToAllTeammate to pass the check below.
			if ((attackTeamType & AttackTeamType.ToSelf) != 0 && colliderCharacter != character)
			{
				return false;
			}

			if ((attackTeamType & AttackTeamType.ToAllOpponent) == 0 && colliderCharacter.TeamType != character.TeamType)
			{
				return false;
			}
			if ((attackTeamType & AttackTeamType.ToAllTeammate) == 0 && colliderCharacter.TeamType == character.TeamType)
			{
				return false;
			}

			// Characters whose type is Ground need the ToGround flag; other types pass.
			if ((attackTargetType & AttackTargetType.ToGround) == 0 && colliderCharacter.CharacterData.monsterData.selfType == CharacterType.Ground)
			{
				return false;
			}
			return true;
		}

		private void GetAllSpriteRendererAndParticleRenderer()
		{
			// Caches every child sprite and particle renderer with its current order, including
			// the effect prefab instantiated just before.
			var spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
			spriteRendererConfig = new SpriteRendererConfig[spriteRenderers.Length];

			var particleSystemRenderers = GetComponentsInChildren<ParticleSystemRenderer>();
			particleSystemRendererConfig = new ParticleSystemRendererConfig[particleSystemRenderers.Length];

			for (int i = 0; i < spriteRendererConfig.Length; i++)
			{
				spriteRendererConfig[i] = new SpriteRendererConfig();
				spriteRendererConfig[i].SpriteRenderer = spriteRenderers[i];
				spriteRendererConfig[i].InitSortingOrder = spriteRenderers[i].sortingOrder;
			}

			for (int i = 0; i < particleSystemRendererConfig.Length; i++)
			{
				particleSystemRendererConfig[i] = new ParticleSystemRendererConfig();
				particleSystemRendererConfig[i].ParticleSystemRenderer = particleSystemRenderers[i];
				particleSystemRendererConfig[i].InitSortingOrder = particleSystemRenderers[i].sortingOrder;
			}
		}

		private void SetAllSpriteRendererAndParticleRendererSortingLayer()
		{
			for (int i = 0; i < spriteRendererConfig.Length; i++)
			{
				// Every cached renderer is moved to the "Monster" sorting layer.
				spriteRendererConfig[i].SpriteRenderer.sortingLayerName = "Monster";
			}

			for (int i = 0; i < particleSystemRendererConfig.Length; i++)
			{
				particleSystemRendererConfig[i].ParticleSystemRenderer.sortingLayerName = "Monster";
			}
		}

		private void ChangeSortingOrder(Character character, float sortingFactor)
		{
			int sortLayerFactor;
			// A negative factor puts the projectile one above the owner. Otherwise the factor maps
			// linearly from 0.9..4.1 onto min..max: factor 2.5 with min 0 and max 320 gives 0 +
			// 0.5 × 320 = 160, added to each initial order.
			if (sortingFactor < 0)
			{
				sortLayerFactor = character.SkeletonController.SortingOrder + 1;
			}
			else
			{
				sortLayerFactor = (int)((groundSortingOrderMin + ((sortingFactor - 0.9f) / (4.1f - 0.9f)) * (groundSortingOrderMax - groundSortingOrderMin)));
			}
			for (int i = 0; i < spriteRendererConfig.Length; i++)
			{
				spriteRendererConfig[i].SpriteRenderer.sortingOrder = spriteRendererConfig[i].InitSortingOrder + sortLayerFactor;
			}
			for (int i = 0; i < particleSystemRendererConfig.Length; i++)
			{
				particleSystemRendererConfig[i].ParticleSystemRenderer.sortingOrder = particleSystemRendererConfig[i].InitSortingOrder + sortLayerFactor;
			}
		}

		protected virtual void ReadyLaunchDamageBox(Collider2D collider)
		{
			// Damage box ids come from one '|'-separated string, for example "101|-1|102".
			damageBoxArray = projectileData.damageBoxs.Split('|');

			switch (projectileData.passThroughType)
			{
				// NotPass starts the damage coroutine and then goes straight back to the pool,
				// clearing its hit records for the next use.
				case PassThroughType.NotPass:
					if (projectileData.boxType == BoxType.Ray)
					{
						StartCoroutine(LaunchDamageBox(damageBoxArray, AttackDataId, collider, collisionPosition));
					}
					else
					{
						StartCoroutine(LaunchDamageBox(damageBoxArray, AttackDataId, collider, transform.position));
					}

					if (hasTrailRender)
					{
						ResourceManager.Instance.ReturnObjectToPool(gameObject, false);
					}
					else
					{
						ResourceManager.Instance.ReturnObjectToPool(gameObject, true);
					}
					targetHashSet.Clear();
					TargetDamagedList.Clear();
					break;

				// DamagePass keeps flying and may hit again; other pass types launch no damage box
				// here.
				case PassThroughType.DamagePass:
					if (projectileData.boxType == BoxType.Ray)
					{
						StartCoroutine(LaunchDamageBox(damageBoxArray, AttackDataId, collider, collisionPosition));
					}
					else
					{
						StartCoroutine(LaunchDamageBox(damageBoxArray, AttackDataId, collider, transform.position));
					}
					break;

				default:
					break;
			}
		}


		private void LateUpdate()
		{
			#region 世界坐标系旋转
			// Random rotation turns one degree per second clockwise around world z until ground is
			// touched.
			if (!touchGround)//碰到地面时不转向
			{
				if (projectileData.rotateType == RotateType.Random)
				{
					transform.Rotate(-Vector3.forward * Time.deltaTime, Space.World);
				}
			}
			#endregion
		}

		protected virtual void Remove()
		{
			// Skips the pool return if the object is already pooled. This happens when a NotPass
			// hit has returned it before a scheduled or ray Remove runs.
			if (!isPooled)
			{
				if (hasTrailRender)
				{
					ResourceManager.Instance.ReturnObjectToPool(gameObject, false);
				}
				else
				{
					ResourceManager.Instance.ReturnObjectToPool(gameObject, true);
				}
			}
			targetHashSet.Clear();
			TargetDamagedList.Clear();

			// Stops the ray coroutine and any pending damage box coroutines, then unsubscribes so
			// the owner's time-scale events no longer reach this object.
			StopAllCoroutines();
			character.ChangeTimeScale -= OnTimeScaleChange;
		}

		private void ClearTargetDamagedList()
		{
			TargetDamagedList.Clear();
		}

		public static void CreateProjectile(ProjectileData projectileData, Character character,
			ProjectileInfo projectileInfo, EventHandler<AttackEventArgs> AttackEvent)
		{
			#region 根据穿透属性，创造不同类型的Prefab

			if (sb == null)
			{
				sb = new System.Text.StringBuilder();
				sb.Append("Prefab/Projectile/");
			}

			// Cuts the string back to the 18-character prefix, so only the new id follows it.
			sb.Remove(18, sb.Length - 18);

			sb.Append(projectileData.Id);

			// The pass-through type picks the component type requested from the pool; unknown
			// types fall back to single damage.
			switch (projectileData.passThroughType)
			{
				case PassThroughType.DamagePass:
					projectileObject = ResourceManager.Instance.GetObjectFromPool(sb.ToString(), true, 4, typeof(Projectile_DamagePass), true);
					break;

				case PassThroughType.NoDamagePass:
					projectileObject = ResourceManager.Instance.GetObjectFromPool(sb.ToString(), true, 4, typeof(Projectile_NoDamagePass), true);
					break;

				case PassThroughType.NotPass:
					projectileObject = ResourceManager.Instance.GetObjectFromPool(sb.ToString(), true, 4, typeof(Projectile_SingleDamage), true);
					break;

				default:
					projectileObject = ResourceManager.Instance.GetObjectFromPool(sb.ToString(), true, 4, typeof(Projectile_SingleDamage), true);
					break;
			}
			#endregion

			#region 设置位置和方向
			// Mirrors the spawn offset on x for a left-facing owner. A facing of neither -1 nor 1
			// leaves the pooled object at its previous position.
			if (character.FacingDirection == -1)
			{
				projectileObject.transform.position = projectileInfo.basePosition + projectileData.projectileOffset.OverturnAxis(Axis.X).ToVector3();
			}
			if (character.FacingDirection == 1)
			{
				projectileObject.transform.position = projectileInfo.basePosition + projectileData.projectileOffset.ToVector3();
			}
			#endregion

			// 飞行器角度发生偏移
			GameDataUtil.ChangeDegreeAndRotation(Vector3.zero, projectileInfo.direction.ToVector3(), ref projectileData);

			// Init is called on the fetched instance, so Init's use of projectileObject refers to
			// this same object.
			projectile = projectileObject.GetComponent<Projectile_Evo>();
			projectile.Init(projectileData, character, projectileInfo, AttackEvent);
        }




		/// <summary>
		/// 按顺序释放伤害盒，第一个参数为伤害盒id数组，第二个为技能id，第三个为击中物，第四个为伤害区域的中点
		/// </summary>
		/// <param name="damageBoxArray"></param>
		/// <param name="attackDataId"></param>
		/// <param name="collider"></param>
		/// <param name="collisionPosition"></param>
		/// <returns></returns>
		protected virtual IEnumerator LaunchDamageBox(string[] damageBoxArray, string attackDataId, Collider2D collider, Vector3 collisionPosition)
		{
            // Stored in a field but read only within this call; skipped "-1" entries still count,
            // so "101|-1|102" gives boxes numbered 1 of 3 and 3 of 3.
            damageBoxArrayLength = damageBoxArray.Length;




            for (int i = 0; i < damageBoxArrayLength; i++)
			{
				if (damageBoxArray[i].Equals("-1"))
				{
					continue;
				}

				damageBoxId = damageBoxArray[i];
				damageBoxDataDictionary = GameData.Instance.damageBoxDataDictionary;
				// Throws if an id is not in the dictionary, which ends the coroutine. A local, since
				// the coroutines of several hits may wait at once.
				DamageBoxData damageBoxData = damageBoxDataDictionary[damageBoxId];

				// Boxes fire in list order, each after its own delay, so later boxes wait for
				// earlier delays.
				if (damageBoxData.delayTime > 0)
				{
					yield return Yielders.GetWaitForSeconds(damageBoxData.delayTime);
				}

                /*尸体有限制*/
                if (character.CurrentMovement is DeathMovement)
				{
					// A dead owner stops every coroutine on this object, so this box and the rest
					// are never created.
					StopAllCoroutines();
					yield return null;
				}

				// damageBoxInfo is shared, so it is reset and filled right before each synchronous
				// CreateDamageBox call.
				damageBoxInfo.Clear();
				damageBoxInfo.ParentProjectile = this;
				damageBoxInfo.AttackId = attackDataId;
				damageBoxInfo.Collider2D = collider;
				damageBoxInfo.angle = transform.rotation.eulerAngles.z;
				damageBoxInfo.orderInTeam = new int2(i + 1, damageBoxArrayLength);
				damageBoxInfo.CollisionPosition = collisionPosition;

				DamageBox_Warrior.CreateDamageBox(damageBoxData, character, damageBoxInfo);
			}
		}

		/// <summary>
		/// Scales the stored launch velocity, not the current one: speed (6, 0) at time scale 0.5
		/// gives (3, 0), and a later 1 restores (6, 0).
		/// </summary>
		void OnTimeScaleChange(object sender, EventArgs args)
		{
			var timeScale = ((TimeScaleEventArgs)args).timeScale;
			rigidbody2D.velocity = speed * timeScale;
		}
	}
}
