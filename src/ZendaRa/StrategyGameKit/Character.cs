/*
 * Base class for pooled game characters that drives per-frame movement, animation state, gravity
 * and collisions. Update skips paused, pooled or zero-time-scale characters and otherwise calls
 * DoUpdate. DoUpdate lets the transition hook run, runs the active Movement, copies its animation
 * state into the AnimationState property (raising ChangeAnimationState only when it differs) and
 * applies any pending push. InitMovement gathers child Movement components, caches typed
 * references to them and builds the feet and side raycasters. Velocity, gravity and collision
 * results all end in Translate, which is empty here so subclasses can move the character. Death is
 * requested or cancelled through the global WANT_DIE and FORBID_DIE events.
 */
using System;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using System.Linq;

namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// 角色类（玩家，怪物，NPC）
	/// </summary>
	public class Character : PoolObject, IMob, IStrategy
	{
        protected BaseInput input;

        #region 属性
        
		/// <summary>
		/// Speed multiplier for this character; Update skips the whole frame while it is 0, and the
		/// TimeScale setter passes changes on to the animation bridge.
		/// </summary>
		[SerializeField]
        protected float timeScale = 1;

		
		/// <summary>
		/// While true, the TimeScale setter ignores new values for player-team characters.
		/// </summary>
		[SerializeField]
        protected bool isUsingSkill = false;
		
		/// <summary>
		/// The inspector limits this to -1, 0 or 1.
		/// </summary>
		[Range(-1, 1)]
		public int startFacingDirection = 1;
		
		#endregion

		#region Interactions

		[Header("Interactions")]
		public bool continueMovementOnFall = false;
		/// <summary>
		/// When set at InitMovement time, the transforms of all child 2D colliders are collected so
		/// that SwitchColliders can mirror them.
		/// </summary>
		public bool switchCollidersOnDirectionChange = false;
		/// <summary>
		/// ApplySideCollisions reads this sign: 0 checks both sides, a negative value checks only
		/// the left and a positive value checks only the right, unless Velocity.x points the other
		/// way.
		/// </summary>
		[SerializeField]
        protected int facingDirection = 0;
		#endregion
		
		#region Collisions

		[Header("Collisions")]
		[Space(10f)]
		public LayerMask geometryLayerMask;
		public LayerMask sideLayerMask;
		public LayerMask currLayerMask;
		/// <summary>
		/// Lowest allowed vertical speed; AddVelocity and SetVelocityY raise Velocity.y up to it,
		/// so -20 becomes -15.
		/// </summary>
		[HideInInspector]
		public float terminalVelocity = -15.0f;
		/// <summary>
		/// Per-second vertical acceleration that ApplyGravity adds and the Gravity property
		/// returns.
		/// </summary>
		[HideInInspector]
		public float customGravity = -15.0f;
		/// <summary>
		/// Enables both the foot raycaster and the feet-collision and gravity step in
		/// DoFeetCollisions.
		/// </summary>
		[HideInInspector]
		public bool characterCanFall;
		[HideInInspector]
		public float feetHeight;
		/// <summary>
		/// Also the largest distance to the ground that still counts as grounded in
		/// ApplyFeetCollisions.
		/// </summary>
		[HideInInspector]
		public float groundedLookAhead;
		[HideInInspector]
		public float feetWidth;
		/// <summary>
		/// Creates the left and right raycasters that ApplySideCollisions reads, so that method
		/// needs this set at InitMovement time.
		/// </summary>
		[HideInInspector]
		public bool detectSideCollisions;
		[HideInInspector]
		public float sideHeight;
		[HideInInspector]
		public float sideWidth;

		// Used to change collider
		protected Transform[] collidersForSwitching;
		protected NoAllocationSmartcast footCollider;
		protected NoAllocationSmartcast rightSideCollider;
		protected NoAllocationSmartcast leftSideCollider;
		
		protected bool grounded;
		/// <summary>
		/// Look-ahead used by both side raycasters.
		/// </summary>
		protected const float DefaultSideLookAhead = 0.05f;
		#endregion
		
		#region Movements
		
		/// <summary>
		/// DoUpdate calls DoMove on this without a null check, so it must be assigned before a
		/// frame is processed.
		/// </summary>
		[Header("当前Movement")]
		[SerializeField]
        public Movement activeMovement;
		
		/// <summary>
		/// A requested movement; this class only stores it (GoDie sets it to DeathMovement), and
		/// TransitionMovementControl is the hook where it can be acted on.
		/// </summary>
		[SerializeField]
	    [Header("下个Movement")]
        protected Movement nextMovement;

        /// <summary>
        /// Filled by InitMovement with every Movement component on this object and its children.
        /// </summary>
        public Movement[] movements;
        public BlastUpMovement BlastUpMovement;
        public GroundMovement GroundMovement;
        public IdleMovement IdleMovement;
        public DamageMovement DamageMovement;
        public DeathMovement DeathMovement;
        public DodgeMovement DodgeMovement;
        public Attacks_Customized Attacks;
        public DizzyMovement DizzyMovement;
        
		#endregion
		
		#region AI Field

        public float MoveSpeedRate;
        /// <summary>
        /// Optional; Damage and Kill forward to it only when it is set.
        /// </summary>
        [HideInInspector]
        public BaseAI ai;
		
		#endregion
		
		protected Transform myTransform;
		
		protected AnimationState animationState;
		/// <summary>
		/// A single instance reused for every ChangeAnimationState raise, so handlers see its
		/// contents change on later raises.
		/// </summary>
		protected AnimationEventArgs animationEventArgs;
		/// <summary>
		/// Reused the same way for every ChangeTimeScale raise.
		/// </summary>
		protected TimeScaleEventArgs timeScaleEventArgs;

		public int InstanceId;

		#region Character Properties

		public CharacterData CharacterData { get; set; }
		public BaseInput Input{ get{ return input; } }

		public bool IsUsingSkill { set { isUsingSkill = value; } }

	    /// <summary>
	    /// Setting is ignored for a player-team character that is using a skill; otherwise the
	    /// value is stored, applied to every skeleton through AnimationBridge and announced through
	    /// ChangeTimeScale. AnimationBridge must already be set, which AnimationBridge.Start does.
	    /// </summary>
	    public float TimeScale { get {
                return timeScale;
            }
		    set {
                if (isUsingSkill && this.TeamType == TeamType.Player) {
                    return ;
                }

                timeScale = value;
				this.AnimationBridge.SetAnimationTimeScale (value);
				OnChangeTimeScale (value);
		    }
	    }

        public int FacingDirection { get { return facingDirection; } set { facingDirection = value; } }
		public virtual SkeletonAnimation [] SkeletonAnimation { get; set; }
		public virtual Vector2 CurrentVelocity { get; set; }
		#endregion

		#region EventHandler

		public event EventHandler<AnimationEventArgs> ChangeAnimationState;
		public event EventHandler<EventArgs> ChangeMovement;
		public event EventHandler<EventArgs> SwitchFaceDirection;
		public event EventHandler<EventArgs> DamagedEvent;
		public event EventHandler<EventArgs> DeadEvent;
        public event EventHandler<EventArgs> MoveDistanceEvent;
		public event EventHandler<EventArgs> FinishAttackEvent;
		public event EventHandler<EventArgs> ChangeTimeScale;
		public event EventHandler<EventArgs> BornEvent;

		#endregion

		#region 相应事件方法

		public virtual void OnBorn(){
			if (BornEvent != null) {
				BornEvent (this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Relies on timeScaleEventArgs, which InitMovement creates, whenever anyone is subscribed.
		/// </summary>
		public virtual void OnChangeTimeScale(float timeScale){
			if (ChangeTimeScale != null) {
				timeScaleEventArgs.timeScale = timeScale;
                ChangeTimeScale(this, timeScaleEventArgs);
			}
		}

		/// <summary>
		/// Re-raises whatever state the shared args last held, without updating them.
		/// </summary>
		public virtual void OnChangeAnimationState()
		{
            if (ChangeAnimationState != null) {
                ChangeAnimationState(this, animationEventArgs);
			}
		}
		
		public virtual void OnSwitchDirection()
		{
            if (SwitchFaceDirection != null)
			{
				// Handlers receive null rather than EventArgs.Empty.
				SwitchFaceDirection(this, null);
			}
		}
		
		public virtual void OnMovementChanged()
		{
            if (ChangeMovement != null)
			{
				ChangeMovement(this, null);
			}
		}
		
		/// <summary>
		/// The shared args are updated only when someone is listening. The AnimationState setter
		/// calls this before storing the new value, so the old value arrives as PreviousState.
		/// </summary>
		protected virtual void OnChangeAnimationState(AnimationState state, AnimationState previousState)
		{
            if (ChangeAnimationState != null) {
                animationEventArgs.UpdateAnimationEventArgs(state, previousState);
                ChangeAnimationState(this, animationEventArgs);
			}
		}
		
		#endregion
		
		#region Character Shared Methods

        /// <summary>
        /// The error flag makes any call to this a compile error.
        /// </summary>
        [Obsolete("Character的Init方法下沉到子类中实现", true)]
        public virtual void Init() {
			
		}
        /// <summary>
        /// Each Movement is tested against every type, so one that matches several types through
        /// inheritance fills several fields, and a later component of the same type replaces an
        /// earlier one. Every Movement gets Init(this) in the order in which it was found.
        /// </summary>
        protected virtual void InitMovement()
		{
            movements = GetComponentsInChildren<Movement>();

            for (int i = 0; i < movements.Length; i++) {

                if(movements[i] is Attacks_Customized){
                    Attacks = (Attacks_Customized)movements[i];
                }
                if(movements[i] is DeathMovement){
                    DeathMovement = (DeathMovement)movements[i];
                }
                if(movements[i] is GroundMovement){
                    GroundMovement = (GroundMovement)movements[i];
                }
                if(movements[i] is DamageMovement){
                    DamageMovement = (DamageMovement)movements[i];
                }
                if(movements[i] is IdleMovement){
                    IdleMovement = (IdleMovement)movements[i];
                }
                if(movements[i] is BlastUpMovement){
                    BlastUpMovement = (BlastUpMovement)movements[i];
                }
                if(movements[i] is DodgeMovement){
                    DodgeMovement = (DodgeMovement)movements[i];
                }
                if(movements[i] is DizzyMovement){
                    DizzyMovement = (DizzyMovement)movements[i];
                }

                movements[i].Init(this);
            }

			// Creates the shared event args reused by OnChangeAnimationState and
			// OnChangeTimeScale.
			animationEventArgs = new AnimationEventArgs(AnimationState.NONE, AnimationState.NONE);
			timeScaleEventArgs = new TimeScaleEventArgs(1);
			// Check for colliders on the mob
            if (switchCollidersOnDirectionChange)
			{
                // Transforms are stored rather than colliders because SwitchColliders mirrors them
                // by flipping localScale.x.
                collidersForSwitching = GetComponentsInChildren<Collider2D>().Select(c => c.transform).ToArray();
			}
			
			// Set up feet collider
            if (characterCanFall)
			{
                // The foot raycaster uses the feet size, the geometry layers and groundedLookAhead
                // as its look-ahead.
                footCollider = new NoAllocationSmartcast();
                footCollider.Mob = this;
				footCollider.RaycastType = MyRaycastType.FOOT;
                footCollider.Extent = new Vector3(feetWidth, feetHeight);
				footCollider.Transform = transform;
				footCollider.LayerMask = (int)geometryLayerMask;
                footCollider.LookAhead = groundedLookAhead;
			}
			
			// Set up side colliders
            if (detectSideCollisions)
			{
                rightSideCollider = new NoAllocationSmartcast();
                rightSideCollider.Mob = this;
				rightSideCollider.RaycastType= MyRaycastType.SIDE_RIGHT;
                rightSideCollider.Extent = new Vector3(sideWidth, 0);
				rightSideCollider.Transform = transform;
				rightSideCollider.LayerMask = (int)sideLayerMask;
                rightSideCollider.LookAhead = DefaultSideLookAhead;

                // The left raycaster mirrors the right one with a negated width.
                leftSideCollider = new NoAllocationSmartcast();
                leftSideCollider.Mob = this;
				leftSideCollider.RaycastType= MyRaycastType.SIDE_LEFT;
                leftSideCollider.Extent = new Vector3(-sideWidth, 0);
				leftSideCollider.Transform = transform;
				leftSideCollider.LayerMask = (int)sideLayerMask;
                leftSideCollider.LookAhead = DefaultSideLookAhead;
			}
		}
		
		/// <summary>
		/// The order matters: the transition hook runs first, then the active movement moves, and
		/// only then is its animation state read, so the state matches this frame's movement. A
		/// pending push is applied last.
		/// </summary>
		protected virtual void DoUpdate() {
            TransitionMovementControl();
			activeMovement.DoMove();

            this.AnimationState = activeMovement.AnimationState;
            if(pushDistance > 0){
                DoPush();
            }
		}
		
		protected virtual void TransitionMovementControl(){
			
		}
		
		/// <summary>
		/// Each call negates localScale.x on every stored transform, so two calls restore the
		/// original. collidersForSwitching exists only when switchCollidersOnDirectionChange was
		/// set at InitMovement.
		/// </summary>
		protected virtual void SwitchColliders()
		{
			for (int i = 0; i < collidersForSwitching.Length; i++)
			{
				collidersForSwitching[i].localScale = new Vector3(-collidersForSwitching[i].localScale.x, collidersForSwitching[i].localScale.y, collidersForSwitching[i].localScale.z);
			}
		}
		
		/// <summary>
		/// Gravity is applied only after ApplyFeetCollisions has recomputed grounded for this
		/// frame.
		/// </summary>
		protected virtual void DoFeetCollisions()
		{
			// If the mob can fall (isn't forced to stay on the ground), then apply the feet collisions
			if (characterCanFall)
			{
				ApplyFeetCollisions();
	
				// The mob is falling, then apply gravity
				if (!grounded)
				{
					ApplyGravity();
				}
			}
		}
		
		public virtual void SwitchDirection(int direction) {
			
		}
		
		/// <summary>
		/// Clears both movements and the velocity, and re-enables the hurt box collider when one
		/// exists.
		/// </summary>
		public virtual void Reset() {

            activeMovement = null;
			NextMovement = null;


			SetVelocityX (0);
			SetVelocityY (0);

            CharacterHurtBox hurtBox = gameObject.GetComponentInChildren<CharacterHurtBox>();
            if(hurtBox != null && hurtBox.GetComponent<Collider2D>() != null){
                hurtBox.GetComponent<Collider2D>().enabled = true;
            }
		}

		
		public virtual void FinishAttack()
		{
			if (FinishAttackEvent != null)
			{
				FinishAttackEvent(this, null);
			}
		}
	    
        /// <summary>
        /// Only informs the AI; damageAmount is not used here.
        /// </summary>
        public virtual void Damage(DamageInfo info, float damageAmount){
            if (ai != null) {
                ai.Damaged(info);
            }
        }
	    
        public virtual void Kill(DamageInfo info = null){
			if (ai != null) {
				ai.Killed (info);
			}

			// DeadEvent is raised only for opponent-team characters.
			if(DeadEvent!= null&& this.TeamType == TeamType.Opponent){
                DeadEvent(this, null);
			}
		}

        /// <summary>
        /// Character回到对象池
        /// </summary>
        public virtual void ReturnToPool() {
            // Does nothing if the character is already pooled. Otherwise it resets every skeleton
            // to its setup pose and flags it as pooled before handing the GameObject to the
            // resource manager.
            if (!isPooled) {
                for (int i = 0; i < SkeletonAnimation.Length; i++) {
                    SkeletonAnimation[i].Skeleton.SetToSetupPose();
                }
                
                for(int i = 0; i < SkeletonAnimation.Length; i++){
                    SkeletonAnimation[i].CharacterIsPooled = true;
                }

                ResourceManager.Instance.ReturnObjectToPool(gameObject, true);
            }
        }

        /// <summary>
        /// Guards run in order: global pause, pooled state, then zero time scale. Any one of them
        /// skips the whole frame, including pushes.
        /// </summary>
        private void Update() {

            if(TimeManager.Instance.IsPaused){
                return ;
            }
            if (isPooled) {
                return;
            }
            
            if(timeScale == 0){
                return;
            }

            DoUpdate();
        }

        /// <summary>
        /// Listeners exist only while the object is enabled, so a disabled character ignores
        /// WANT_DIE and FORBID_DIE.
        /// </summary>
        void OnEnable() {
            XJEventManager.Instance.AddListener("WANT_DIE", WantDie);
            XJEventManager.Instance.AddListener("FORBID_DIE", ForbidDie);
        }
        void OnDisable() {
            XJEventManager.Instance.RemoveListener("WANT_DIE", WantDie);
            XJEventManager.Instance.RemoveListener("FORBID_DIE", ForbidDie);
        }

        /// <summary>
        /// showUI and isCrit are unused here; only the value is stored, and GoDie later checks it.
        /// </summary>
        public virtual void SetBlood(float blood, bool showUI, bool isCrit) {
            this.blood = blood;
        }
		#endregion
		
		#region IStrategy Properties
		
		public virtual Transform Transform 
		{ 
			get 
			{ 
				return myTransform; 
			} 
		}
		
		/// <summary>
		/// Setting the same state again does nothing, so DoUpdate does not re-raise a looping state
		/// every frame.
		/// </summary>
		public virtual AnimationState AnimationState 
		{ 
			get 
			{ 
				return animationState; 
			} 
			set 
			{ 
				if(value != animationState)
				{
					OnChangeAnimationState(value, animationState);
					animationState = value;
				}
			} 
		}

		public virtual Vector2 Velocity { get; set; }
		
		public virtual bool Grounded 
		{ 
			get 
			{ 
				return grounded; 
			} 
			set
			{
				grounded = value; 
			}
		}

        public virtual Vector3 BornPosition { get; set; }
		
		public virtual int GroundLayer { get; protected set; }
		
		public virtual float Gravity 
		{ 				
			get 
			{ 
				return customGravity; 
			} 
		}

		public virtual Movement CurrentMovement { get { return activeMovement; } }
		public virtual Movement NextMovement { get { return nextMovement; } set { nextMovement = value; } }

		#endregion

		#region IMob Properties
		
		public virtual TeamType TeamType { get; set; }
		public virtual AnimationBridge AnimationBridge { get; set; }

		public virtual float MaxBlood { get; set; }
		[SerializeField]
		protected float blood;
        public virtual float Blood { get { return blood; } }
		public virtual float DefenceValue { get; set; }
		public virtual float AttackValue { get; set; }
		public virtual List<Buff> BuffList { get; set; }

		/// <summary>
		/// Linear scan; a null or empty list gives false.
		/// </summary>
		public bool ContainsBuff(BuffType buffType)
		{
			if (BuffList == null || BuffList.Count == 0)
				return false;
			
			for (int i = 0; i < BuffList.Count; i++)
			{
				if (BuffList[i].buffData.buffType == buffType)
				{
					return true;
				}
			}

			return false;
		}
		public virtual CharacterHurtBox CharacterHurtBox { get; set; }
		public virtual SkeletonController SkeletonController { get; set; }
		public virtual ColliderController ColliderController { get; set; }
		public virtual CharacterUIController CharacterUIController { get; set; }
        public virtual PointController PointController { get; set; }
        #endregion
        
		public virtual void Translate(float x, float y){

		}
		
		/// <summary>
		/// Only the falling speed is clamped: a y speed of -12 plus -5 gives -17, which is stored
		/// as -15 with the default terminalVelocity. Horizontal speed has no limit.
		/// </summary>
		public virtual void AddVelocity (float x, float y)
		{
            Velocity = new Vector2 (Velocity.x + x, Velocity.y + y);
            if (Velocity.y < terminalVelocity) {
                Velocity = new Vector2(Velocity.x, terminalVelocity);
            }
		}
		
		public virtual void SetVelocityX (float x){
            Velocity = new Vector2 (x, Velocity.y);
		}
		
		public virtual void SetVelocityY (float y)
		{
			Velocity = new Vector2 (Velocity.x, y);
			if (Velocity.y < terminalVelocity) {
                Velocity = new Vector2(Velocity.x, terminalVelocity);
			}
		}
		
		public virtual void AddAnimationState(AnimationState state)
		{
			AnimationState = state;
		}
		
		/// <summary>
		/// Speed first gains customGravity times frame time, then position moves by the new speed.
		/// At -15 gravity and 0.02 s per frame, the y speed drops by 0.3 each frame.
		/// </summary>
		public virtual void ApplyGravity()
		{
			AddVelocity(0, TimeManager.FrameTime * customGravity);
			if (Velocity.y < terminalVelocity)
			{
				SetVelocityY(terminalVelocity);
			}
			Translate(0, Velocity.y * TimeManager.FrameTime);
		}
		
		public virtual void ApplyFeetCollisions()
		{
			// Stays 0 unless the ground lies above the feet (a negative distance), in which case
			// the character is lifted out.
			float lowestPoint = 0;
			// This will be used to snap the mob to the ground
			float shortestFraction = float.MaxValue;
							
			GroundLayer = -1;
			grounded = false;
			RaycastHit2D hit = footCollider.GetRaycastHit();
			
			if (hit.collider != null)
			{
				// The hit fraction runs along Length plus LookAhead, so subtracting Length gives
				// the gap below the feet. With Length 1, LookAhead 0.1 and fraction 0.5, the
				// result is 0.55 - 1 = -0.45, meaning the feet are 0.45 inside the ground.
				float distanceToGround = (hit.fraction * (footCollider.Length + footCollider.LookAhead)) - footCollider.Length;
				if(distanceToGround < lowestPoint)
				{
						lowestPoint = distanceToGround;
				}
					
				// Any gap up to groundedLookAhead, negative gaps included, counts as grounded and
				// records the ground's layer.
				if (distanceToGround <= groundedLookAhead)
				{
					grounded = true;
					if (distanceToGround < shortestFraction) {
						shortestFraction = distanceToGround;
					}
					GroundLayer = hit.collider.gameObject.layer;
				}
			}
			
			if (grounded) {
				// We only want to set the Velocity to 0 if it's going down, but not completely to the ground yet
				// Otherwise, the mob may stop as soon as he reaches a slope
				if (Velocity.y <= 0)
				{
					SetVelocityY(0);
				}
			}
				
			// Sunken feet are lifted by the overlap. Otherwise a grounded movement that asks for
			// snapping is moved down by the remaining gap.
			if (lowestPoint < 0)
			{
				Translate(0, -lowestPoint);
			}
			else if (grounded && activeMovement.ShouldSnapToGround)
			{
				Translate(0, -shortestFraction);
			}
		}
		
		/// <summary>
		/// The left side is checked when facing left or moving left, and the right side when facing
		/// right or moving right. Any hit cancels a pending push. The deeper overlap wins: the
		/// character is moved back out by that amount, and velocity into that wall is zeroed.
		/// </summary>
		public virtual void ApplySideCollisions()
		{
			float largestLength = 0;
			int direction = 0;
			
			RaycastHit2D leftHit = leftSideCollider.GetRaycastHit();
			RaycastHit2D rightHit = rightSideCollider.GetRaycastHit();
				
			if (FacingDirection <= 0 || Velocity.x < 0)
			{
				if (leftHit.collider != null)
				{
                    pushDistance = 0;
					// The overlap is Length minus the distance to the hit. With Length 0.5,
					// LookAhead 0.05 and fraction 0.5, dist is 0.5 - 0.275 = 0.225. A hit that
					// lies only inside the look-ahead gives a negative value and is ignored.
					float dist = leftSideCollider.Length - (leftHit.fraction * (leftSideCollider.Length + leftSideCollider.LookAhead));
					if (dist > largestLength)
					{
						largestLength = dist;
						direction = -1;
					}
				}
			}
				
			if (FacingDirection >= 0 || Velocity.x > 0)
			{
				if (rightHit.collider != null)
				{
                    pushDistance = 0;
					float dist = rightSideCollider.Length - (rightHit.fraction * (rightSideCollider.Length + rightSideCollider.LookAhead));
					if (dist > largestLength)
					{
						largestLength = dist;
						direction = 1;
					}
				}
			}
				
			if (largestLength > 0)
			{
				// Moves away from the wall, so a right-side hit (direction 1) moves the character
				// left.
				Translate(-direction * largestLength, 0);
				
				if (direction > 0)
				{
					if (Velocity.x > 0)
					{
						SetVelocityX(0);
					}
				}
				
				if (direction < 0)
				{
					if (Velocity.x < 0)
					{
						SetVelocityX(0);
					}
				}
			}
		}
        
        #region push


        /// <summary>
        /// Remaining push distance; DoUpdate applies the push only while this is above 0.
        /// </summary>
        private float pushDistance;
        private float pushSpeed;
        
        /// <summary>
        /// The speed is signed distance over time, so 2 units in 0.5 s with direction -1 gives -4
        /// per second.
        /// </summary>
        public void PushCharacter(float distance, float time, int direction) {
            pushDistance = distance;
            pushSpeed = direction * distance / time;
        }

        /// <summary>
        /// With 1 unit left and a 1.2-unit step, the character moves 1 and the remainder drops to
        /// -0.2, which ends the push.
        /// </summary>
        private void DoPush() {
            float distance = pushSpeed * TimeManager.FrameTime;

            // Steps either way are capped at the remaining distance.
            Translate(Mathf.Sign(distance) * Mathf.Min(pushDistance, Mathf.Abs(distance)), 0);

            pushDistance -= Mathf.Abs(distance);
        }

        #endregion

        #region die
        void WantDie(object sender, EventArgs eventArgs) {
            // Started by name so that ForbidDie can stop it with StopCoroutine(string).
            StartCoroutine("GoDie");
        }

        IEnumerator GoDie() {
            //先等一帧再死,以防死亡移动被取消
            yield return null;

            // After the wait, DeathMovement is requested only if blood is at or below 0.
            if(blood <= 0){
                nextMovement = DeathMovement;
            }
        }

        /// <summary>
        /// Cancels a pending GoDie if this arrives before its one-frame wait ends.
        /// </summary>
        void ForbidDie(object sender, EventArgs eventArgs) {
            StopCoroutine("GoDie");
        }
        #endregion
    }
}
