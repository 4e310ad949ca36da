/*
 * Runs one pooled battle monster: it sets up its stats, team side and starting movement, then each
 * frame moves it, picks its movement and asks its AI to decide. The first Init call runs
 * InitOnlyOnce, which finds the child objects and controllers that later code needs. Later Init
 * calls on a reused instance call Reset and cancel a pending ReturnToPool instead. DoUpdate
 * spreads sorting and AI work over frames by comparing InstanceId with the frame count, and
 * TransitionMovementControl then applies the attack or the movement the AI chose. A "GameOver"
 * event, which the monster listens for only while enabled, stops the cooldown, sorting and AI
 * work.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class Monster : Character
{
    /// <summary>
    /// Last health value shown in the UI; SetBlood subtracts it from the new value to get the
    /// number it displays.
    /// </summary>
    float previousBlood;



    public float BlastUp_baseY;

    public bool IsEnterBattle;

    /// <summary>
    /// Movement bounds read from PointConfig[0] in InitOnlyOnce; EdgeDetection applies them only
    /// once IsEnterBattle is set.
    /// </summary>
    private float edge_leftX;
    private float edge_rightX;
    private float edge_topY;

    private Transform frontPoint;
    private Transform backPoint;
    private Transform aimPoint;

    bool isGameOver;

    public virtual Vector3 FrontPoint { get; set; }
    public virtual Vector3 BackPoint { get; set; }
    public virtual Vector3 AimPoint { get; set; }

    float YDistance_Total;
    float scaleDelta;
    public SpriteRenderer FrezzeSprite;

    /// <summary>
    /// After the base call, and only when a UI controller exists and showUI is true, health is
    /// capped at MaxBlood and the change is reported. For example, previousBlood 100 and blood 70
    /// show -30. At or above MaxBlood the floating text shows 0, but FightSceneView still gets
    /// MaxBlood minus previousBlood. The bool passed to BloodChanged is true for the player team.
    /// </summary>
    public override void SetBlood(float blood, bool showUI, bool isCrit)
    {
        base.SetBlood(blood, showUI, isCrit);
        if (CharacterUIController != null && showUI)
        {
            if (blood >= MaxBlood)
            {
                this.blood = MaxBlood;
                CharacterUIController.ThrowText(0, isCrit);
                FightSceneView.Instance.BloodChanged((int)(MaxBlood - previousBlood), TeamType == TeamType.Player ? true : false);
                previousBlood = MaxBlood;
            }
            else
            {
                CharacterUIController.ThrowText((int)(blood - previousBlood), isCrit);
                FightSceneView.Instance.BloodChanged((int)(blood - previousBlood), TeamType == TeamType.Player ? true : false);
                previousBlood = blood;
            }
        }
    }
    public float SlowDownRate { get; set; }
    public float AddedAttack { get; set; }
    public float AddedDefence { get; set; }

    public ParticleSystemRenderer AttackParticle;
    public ParticleSystemRenderer DefenceParticle;
    /// <summary>
    /// 死亡
    /// </summary>
    public virtual bool IsDead { get; set; }

    public BaseAI AI { get; set; }
    public virtual string AIID { get; set; }
    public virtual Canvas CharacterCanvas { get; set; }
    public virtual Transform Skeleton { get; set; }
    public virtual Transform Collider2d { get; set; }
    public virtual MeshRenderer[] SkeletonMeshRender { get; set; }
    public FollowRotator FollowRotator { get; set; }
    public bool JustBorn { get; set; }	// 刚出生. 

    /// <summary>
    /// The listener is added on each enable and removed on each disable, so a pooled monster never
    /// holds more than one.
    /// </summary>
    void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener("GameOver", GameOver);
    }

    void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener("GameOver", GameOver);
    }

    /// <summary>
    /// Looks up children by fixed names ("Canvas", "Skeleton", "Collider", "Skeleton/Point", and
    /// deep children such as "FrontPoint"). A missing child throws here. This must run before Init
    /// uses CharacterUIController, SkeletonAnimation or CharacterHurtBox.
    /// </summary>
    private void InitOnlyOnce()
    {
        AI = GetComponent<BaseAI>();
        BlastUpMovement = GetComponent<BlastUpMovement>();
        CharacterCanvas = transform.Find("Canvas").GetComponent<Canvas>();
        Skeleton = transform.Find("Skeleton");
        Collider2d = transform.Find("Collider");
        frontPoint = transform.FindDeepChild("FrontPoint");
        backPoint = transform.FindDeepChild("BackPoint");
        aimPoint = transform.FindDeepChild("AimPoint");

        AttackParticle = transform.FindDeepChild("Buff_GJ_1").GetComponent<ParticleSystemRenderer>();
        DefenceParticle = transform.FindDeepChild("Buff_FY_1").GetComponent<ParticleSystemRenderer>();
        // Both buff effects start hidden.
        AttackParticle.gameObject.SetActive(false);
        DefenceParticle.gameObject.SetActive(false);

        // Snapshots of world positions; DoUpdate refreshes FrontPoint and BackPoint every frame,
        // but AimPoint keeps this first value.
        FrontPoint = frontPoint.position;
        BackPoint = backPoint.position;
        AimPoint = aimPoint.position;

		SkeletonAnimation = Skeleton.GetComponentsInChildren<Spine.Unity.SkeletonAnimation>();

		SkeletonMeshRender = Skeleton.GetComponentsInChildren<MeshRenderer>();
		for (int i = 0; i < SkeletonMeshRender.Length; i++) {
			SkeletonMeshRender[i].sortingLayerName = "Character";
		}

        CharacterHurtBox = transform.Find("Collider").GetComponent<CharacterHurtBox>();

		this.FollowRotator = GetComponentInChildren<FollowRotator>();
		// ai is set here, which is why Init calls ai.Init only after this method has run.
		input = GetComponent<BaseInput>();
		ai = GetComponent<BaseAI>();

		if (this.FollowRotator != null) {
			this.FollowRotator.Init();
		}

		BuffList = new List<Buff>();
        SkeletonController = transform.Find("Skeleton").GetComponent<SkeletonController>();
        SkeletonController.Init(this);

        ColliderController = transform.Find("Collider").GetComponent<ColliderController>();
        ColliderController.Init(this);

        CharacterUIController = transform.Find("Canvas").GetComponent<CharacterUIController>();
        CharacterUIController.Init(this);

        PointController = transform.Find("Skeleton/Point").GetComponent<PointController>();
        PointController.Init(this);

        // Endless and other modes both read the same PointConfig[0] bounds.
        if (MonsterCraftGameData.Instance.currentGameMode == GameMode.Endless)
        {
            edge_leftX = FightSceneManager.Instance.PointConfig[0].MoveRange_X_Min;
            edge_rightX = FightSceneManager.Instance.PointConfig[0].MoveRange_X_Max;
            edge_topY = FightSceneManager.Instance.PointConfig[0].FlyRange_Y_Max;
        }
        else
        {
            edge_leftX = FightSceneManager.Instance.PointConfig[0].MoveRange_X_Min;
            edge_rightX = FightSceneManager.Instance.PointConfig[0].MoveRange_X_Max;
            edge_topY = FightSceneManager.Instance.PointConfig[0].FlyRange_Y_Max;
        }



        InitMovement();
    }

    protected override void InitMovement()
    {
        base.InitMovement();
    }

    public override void Reset()
    {
        base.Reset();
        InitMovement();
        IsEnterBattle = false;
    }

    bool hasInitOnce;

    float groundYMax;
    float groundYMin;
    int GroundSortingOrderMax;
    int GroundSortingOrderMin;
    float calculatedOrder;

    /// <summary>
    /// Order matters. Flags are cleared first, and a reused instance is Reset. JustBornEnd clears
    /// JustBorn 0.1 s later. Components are found, or a leftover ReturnToPool is cancelled, before
    /// ai.Init and the UI calls that need them.
    /// </summary>
    public void Init(TeamType teamType, CharacterData characterData, CharacterState initState)
    {
        TeamType = teamType;
        CharacterData = characterData;
        JustBorn = true;
        IsDead = false;
        IsEnterBattle = false;
        isGameOver = false;
        SlowDownRate = 0;

        if (hasInitOnce)
        {
            Reset();
        }

        Invoke("JustBornEnd", .1f);

        if (ai != null)
        {
            ai.Reset();
        }

        if (!hasInitOnce)
        {
            InitOnlyOnce();
        }
        else
        {
            timeScale = 1;
            // Without this, a ReturnToPool scheduled in the previous life would still fire and
            // pool the freshly spawned monster.
            CancelInvoke("ReturnToPool");
        }

        if (ai != null)
        {
            ai.Init(this);
        }

        Grounded = true;
        CharacterUIController.EnableHpBar(true);
        CharacterUIController.MonsterTeamType(TeamType);
        for (int i = 0; i < SkeletonAnimation.Length; i++)
        {
            SkeletonAnimation[i].CharacterIsPooled = false;
        }
        MoveSpeedRate = 1;
        CharacterHurtBox.Init(this);
        facingDirection = startFacingDirection;
        
        // Opponents go on the "Enemy" physics layer, get a negative canvas x scale and face -1.
        // Players go on "Player" and get a positive canvas scale.
        if (teamType == TeamType.Opponent)
        {
            ColliderController.SetAllLayer(LayerMask.NameToLayer("Enemy"));
            CharacterCanvas.transform.localScale = new Vector3(-Mathf.Abs(CharacterCanvas.transform.localScale.x), CharacterCanvas.transform.localScale.y, CharacterCanvas.transform.localScale.z);
            SwitchDirection(-1);
        }
        else
        {
            ColliderController.SetAllLayer(LayerMask.NameToLayer("Player"));
            CharacterCanvas.transform.localScale = new Vector3(Mathf.Abs(CharacterCanvas.transform.localScale.x), CharacterCanvas.transform.localScale.y, CharacterCanvas.transform.localScale.z);
        }

        // Player stats are read through the CharacterData overload, enemies' through the NPCData
        // overload; both take the AI id from the data.
        if (teamType == TeamType.Player)
        {
            CalculateProperties(characterData);
        }
        else
        {
            CalculateProperties(characterData.npcData);
        }
        SkeletonController.SortingLayerName = "Monster";
        // showUI is false, so no text appears. previousBlood is set afterwards, so the first
        // visible change is measured from full health.
        SetBlood(MaxBlood, false, false);
        previousBlood = blood;

        BuffSystem.GetInstance().ForceRemoveAllBuff(this);

        /***************transion***********************/
        switch (initState)
        {
            case CharacterState.GROUND:
                activeMovement = GroundMovement;
                break;
            case CharacterState.DAMAGE:
                activeMovement = DamageMovement;
                break;
            case CharacterState.DEAD:
                activeMovement = DeathMovement;
                break;
            default:
                activeMovement = IdleMovement;
                break;
        }
        ChangeSortingOrder();

        hasInitOnce = true;
        OnBorn();
    }


    /// <summary>
    /// Vertical motion is applied in world space and horizontal motion in local space, scaled by 1
    /// - SlowDownRate. For example, x = 2 with SlowDownRate 0.25 moves 1.5. CurrentVelocity records
    /// the scaled values, and clamping starts only after IsEnterBattle.
    /// </summary>
    public override void Translate(float x, float y)
    {
        // y first 
        transform.Translate(0, y, 0, Space.World);
        transform.Translate(x * (1 - SlowDownRate), 0, 0, Space.Self);
        CurrentVelocity = new Vector2(x * (1 - SlowDownRate), y);
        if (IsEnterBattle)
        {
            EdgeDetection();
        }
    }

    /// <summary>
    /// Mirrors the skeleton and collider only when the direction really changes, so repeated calls
    /// with the same direction do nothing; z scale is forced to 1.
    /// </summary>
    public override void SwitchDirection(int direction)
    {
        base.SwitchDirection(direction);

        if (FacingDirection != direction)
        {
            FacingDirection = direction;

            Skeleton.localScale = new Vector3(Skeleton.localScale.x * -1, Skeleton.localScale.y, 1);
            Collider2d.localScale = new Vector3(Collider2d.localScale.x * -1, Collider2d.localScale.y, 1);

            OnSwitchDirection();
        }
    }
    private void ChangeSortingOrder()
    {
		// Depth sorting: y is cut to whole tenths, then scaled by 1000, so lower monsters draw in
		// front. For example, y = -1.37 gives 13 tenths and an order near 1300. Scale is then
		// rebuilt from height, FacingDirection and monsterData.Scale, which replaces any earlier
		// scale.
		SkeletonController.SortingOrder = (int)((int)(- transform.position.y * 10) * 1f / 10 * 1000);
        Skeleton.transform.localScale = GameDataUtil.PositionToScale(transform.position.y) * new Vector3(FacingDirection, 1, 1) * CharacterData.monsterData.Scale;
        Collider2d.transform.localScale = GameDataUtil.PositionToScale(transform.position.y) * new Vector3(FacingDirection, 1, 1) * CharacterData.monsterData.Scale;
    }

    private void CalculateProperties(CharacterData characterData)
    {

        AttackValue = characterData.npcData.attack;
        DefenceValue = characterData.npcData.defence;
        MaxBlood = characterData.npcData.hp;
        // Appending string.Empty turns the numeric id into a string.
        AIID = characterData.npcData.aiId + string.Empty;
    }

    private void CalculateProperties(NPCData npcData)
    {
        AttackValue = npcData.attack;
        DefenceValue = npcData.defence;
        MaxBlood = npcData.hp;
        AIID = npcData.aiId + string.Empty;
    }

    /// <summary>
    /// Clamps x between the left and right edges and caps y at the top edge; there is no lower y
    /// bound, and z is reset to 0.
    /// </summary>
    public void EdgeDetection()
    {
        if (transform.position.x < edge_leftX)
        {
            transform.position = new Vector3(edge_leftX, transform.position.y, 0f);
        }
        if (transform.position.x > edge_rightX)
        {
            transform.position = new Vector3(edge_rightX, transform.position.y, 0f);
        }
        if (transform.position.y > edge_topY)
        {
            transform.position = new Vector3(transform.position.x, edge_topY, 0f);
        }
    }

    private void JustBornEnd()
    {
        JustBorn = false;
    }

    /// <summary>
    /// After game over, only the front and back points keep updating. Sorting runs once every 20
    /// frames for each monster, shifted by InstanceId (id 7 runs when frameCount % 20 == 7), and is
    /// skipped during a blast-up. The AI runs every third frame and decides when its timer fires or
    /// when it senses something.
    /// </summary>
    protected override void DoUpdate()
    {
        base.DoUpdate();

        FrontPoint = frontPoint.position;
        BackPoint = backPoint.position;

        if (isGameOver)
        {
            return;
        }

        if (Attacks != null && timeScale != 0)
        {
            Attacks.RunCD();
        }

        if (InstanceId % 20 == Time.frameCount % 20 && activeMovement != BlastUpMovement)
        {
            ChangeSortingOrder();
        }

        if (ai != null && InstanceId % 3 == Time.frameCount % 3)
        {
            if (ai.UpdateTimer())
            {
                nextMovement = ai.Decide();
            }
            else if (ai.Sense())
            {
                nextMovement = ai.Decide();
            }
        }
    }

    /// <summary>
    /// Nothing changes while the monster is dead or frozen by a timeScale of 0.
    /// </summary>
    protected override void TransitionMovementControl()
    {
        if (activeMovement == DeathMovement || timeScale == 0)
        {
            return;
        }

        for (int i = 0; i < movements.Length; i++)
        {
            // Every enabled Attacks entry is cast to Attacks_Customized, so each one must be of
            // that type. The loop stops at the first one that wants to attack, and starts it only
            // if it is not already attacking.
            if (movements[i].enabled && movements[i] is Attacks)
            {
                if (activeMovement == GroundMovement || activeMovement == IdleMovement || activeMovement == Attacks)
                {
                    if (((Attacks_Customized)movements[i]).WantsAttack())
                    {
                        if (!((Attacks_Customized)movements[i]).IsAttacking)
                        {
                            activeMovement = Attacks;
                            ((Attacks_Customized)movements[i]).Attack();
                        }
                        break;
                    }
                }
            }
        }

        // A movement that claims to keep control keeps it, unless the next one is DizzyMovement or
        // the current one is BlastUpMovement.
        if (nextMovement != DizzyMovement && activeMovement != null && activeMovement.enabled && activeMovement.ForceMaintainControl() && activeMovement != BlastUpMovement && activeMovement != DeathMovement)
        {
            return;
        }

        // The LosingControl/GainingControl callbacks fire only when nextMovement is a listed,
        // non-attack movement that is not already active. Any non-null nextMovement then becomes
        // active anyway.
        for (int i = 0; i < movements.Length; i++)
        {
            if (movements[i] == nextMovement && !(movements[i] is Attacks) && activeMovement != movements[i])
            {
                activeMovement.LosingControl();
                nextMovement.GainingControl();
                activeMovement = movements[i];
                OnMovementChanged();
            }
        }
        if (nextMovement != null)
        {
            activeMovement = nextMovement;
        }
    }

    /// <summary>
    /// Records the height where the blast-up started and leaves the ground.
    /// </summary>
    public void StartBlastUp()
    {
        Grounded = false;
        BlastUp_baseY = transform.position.y;
    }

    public void FinishBlastUp()
    {
    }

    /// <summary>
    /// MonsterLoader listens for "CHARACTER_DEAD" to update team lists. In Endless mode each
    /// opponent death also raises the kill total.
    /// </summary>
    public override void Kill(DamageInfo info)
    {
        base.Kill(info);

        IsDead = true;
        Singleton<XJEventManager>.Instance.PostNotification("CHARACTER_DEAD", this, new DeathEventArgs(this, TeamType));

        if (MonsterCraftGameData.Instance.currentGameMode == GameMode.Endless && TeamType == TeamType.Opponent)
        {
            MonsterCraftGameData.Instance.EndlessTotalKill++;
        }
    }

    public override void ReturnToPool()
    {
        base.ReturnToPool();
        Reset();
    }

    private void GameOver(object sender, System.EventArgs args)
    {
        isGameOver = true;
    }

}
