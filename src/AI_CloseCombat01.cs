/*
 * Chooses each tick how a melee monster moves and which of its attacks it readies. Sense decides
 * whether the AI acts at all: not while the monster is newly born, not during a short random
 * pause, and only in ground, idle or damage movement. Decide first runs FindTarget, which does
 * circle tests for the warning, skill, first and second attack ranges. It picks the nearest enemy
 * in each, may prepare an attack, and leaves flags that Decide then turns into a Movement and an
 * input axis. Init must run before FindTarget, because it allocates the lists and hit buffers. For
 * player-team monsters, a skill is fired only after the Skill_Release event has marked this
 * monster's npc id.
 */
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using ZendaRa;
using DG.Tweening;

public class AI_CloseCombat01 : ZendaRa.StrategyGameKit.BaseAI
{
    /// <summary>
    /// The same object as the base character, cast to Monster in Init so that Monster members such
    /// as FrontPoint, GroundMovement and JustBorn can be read.
    /// </summary>
    public Monster monster;

    /// <summary>
    /// Decide keeps this value between calls, so a branch that sets nothing returns the previous
    /// tick's choice.
    /// </summary>
    [SerializeField, Header("决策结果")]
    Movement decideResult;

    /// <summary>
    /// Bounds, in seconds, for Random.Range when Sense schedules the pause that starts once a
    /// target is inside attack range.
    /// </summary>
    public float StupidTimeMin;
    public float StupidTimeMax;
    /// <summary>
    /// When false, a pause has been requested but not yet scheduled. FindTarget clears it, and
    /// Sense sets it again when it calls Invoke, so each request schedules one timer.
    /// </summary>
    [SerializeField]
    bool stupidWaitInvoked = false;

    //攻击1引用
    Attack attack1;
    Attack attack2;
    Attack skill;

    /// <summary>
    /// Indices into monster.Attacks.AttackList found in Init. PrepareAttackData is given them
    /// together with the chosen target.
    /// </summary>
    int attackIndex1;
    int attackIndex2;
    int skillIndex;

    /// <summary>
    /// Attack data from GameData, looked up by attack id. Init uses it to reject passive attacks.
    /// </summary>
    Dictionary<string, AttackData> attackDataDictionary;
    //攻击组件引用
    Attacks_Customized attacks;

    GameObject skeleton;

    private Transform aimPoint;

    /// <summary>
    /// Together these send one SkillCanbeUsed notice per change: true when skill targets appear and
    /// false when they all leave. Because Init leaves isReadyUseSkill false, the true notice is
    /// sent only after a tick with no skill targets has set it.
    /// </summary>
    bool isReadyUseSkill;
    bool isCanUseSkill;
    string npcId;

    TeamType teamType;
    /// <summary>
    /// Required before a skill can fire. Decide sets it once the monster is roughly level with its
    /// target, and firing the skill or readying the second attack clears it.
    /// </summary>
    bool isInPosition;

    /// <summary>
    /// The handler is attached while the component is enabled. Killed disables the component, so
    /// Unity's OnDisable detaches it again.
    /// </summary>
    private void OnEnable()
    {
        XJEventManager.Instance.AddListener("Skill_Release", CurrentReleaseCharacter);
    }

    private void OnDisable()
    {
        XJEventManager.Instance.RemoveListener("Skill_Release", CurrentReleaseCharacter);
    }
    /// <summary>
    /// Only player-team monsters react. When the released npc id equals this monster's id, the
    /// current attack is ended and the skill flag is raised, and FindTarget consumes that flag on a
    /// later tick.
    /// </summary>
    void CurrentReleaseCharacter(object sender, System.EventArgs args)
    {
        if (teamType != TeamType.Player)
            return;
        // The cast throws InvalidCastException if the event carries any other EventArgs type.
        ReleaseSkillEventArgs agrs = (ReleaseSkillEventArgs)args;
        npcId = agrs.NpcId;
        if(npcId == character.CharacterData.npcData.Id)
        {
            // The running attack is finished first, so that IsAttacking does not block the skill
            // check in FindTarget.
            character.Attacks.FinishAttack();
            IsUseSkill = true;
            // This restores normal speed for the character that is about to use its skill.
            character.TimeScale = 1;
        }
    }

    #region 攻击目标相关
    //当前状态没有攻击目标时，转身的敌人信息
    [SerializeField, Header("攻击目标")]
    Character minDistanceCharacter_attack1;

    /// <summary>
    /// The nearest enemy for each range, or null when none is found. FindTarget resets these on
    /// every call.
    /// </summary>
    Character minDistanceCharacter_attack2;
    Character minDistanceCharacter_skill;
    [SerializeField]
    Character minDistanceCharacter_warning;
    /// <summary>
    /// These stay at float.MaxValue when there is no target, so the range test at the end of
    /// FindTarget can never pass on them.
    /// </summary>
    float minDistance_attack1;
    float minDistance_attack2;
    float minDistance_skill;
    float minDistance_warning;
    /// <summary>
    /// Holds 1 when the nearest warning target lies to the right, -1 when it lies to the left, and
    /// 0 when enemy-free hits leave no side. Decide uses it as the horizontal direction of
    /// movement.
    /// </summary>
    int minDistanceCharacterIsInMyLeftOrRight;
    float distanceCache;

    public override string DamagePart { get => base.DamagePart; set => base.DamagePart = value; }
    #endregion

    Character hitCharacter;
    AttackTargetType targetType;
    /// <summary>
    /// The number of hits each CircleCastNonAlloc wrote into its buffer, capped at the buffer
    /// length of 100.
    /// </summary>
    int hitCount_warning;
    int hitCount_attack1;
    int hitCount_attack2;
    int hitCount_skill;

    bool warning;
    public bool IsWarning { get => warning; }
    /// <summary>
    /// True when the nearest first-attack target is inside attack range. Decide then lines up
    /// vertically with that target instead of advancing.
    /// </summary>
    bool hasFindOpponentButCDisNotOver;

    /// <summary>
    /// A horizontal gap in world units. A same-layer warning target closer than this on x makes the
    /// monster stop.
    /// </summary>
    float mininumDistance = 0.3f;
    /// <summary>
    /// Reset to false on every FindTarget, and set only on a tick where PrepareAttackData was
    /// called.
    /// </summary>
    public bool PrepareAttack;

    /// <summary>
    /// Checked first in Decide, before all other steering, and forces idle with a zero axis.
    /// </summary>
    bool lessThanMinimumDistance;


    /// <summary>
    /// Setting stupidWaitInvoked to true and cancelling the pending Invoke stops any leftover pause
    /// timer from a previous life from running after reuse; clearing justStopRun ends that pause.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        // Setting stupidWaitInvoked to true makes Sense schedule nothing until FindTarget asks for
        // a new pause.
        stupidWaitInvoked = true;
        justStopRun = false;
        minDistanceCharacterIsInMyLeftOrRight = 0;
        // The lists stay null until Init has run, so Reset can be called before Init without
        // throwing.
        if (myTargetList_attack1 != null)
        {
            myTargetList_attack1.Clear();
        }
        if (myTargetList_attack1otherline != null)
        {
            myTargetList_attack1otherline.Clear();
        }
        if (myTargetList_attack2 != null)
        {
            myTargetList_attack2.Clear();
        }
        if (myTargetList_attack2otherline != null)
        {
            myTargetList_attack2otherline.Clear();
        }
        if (myTargetList_skill != null)
        {
            myTargetList_skill.Clear();
        }
        if (myTargetList_warning != null)
        {
            myTargetList_warning.Clear();
        }
        if (myTargetList_warningotherline != null)
        {
            myTargetList_warningotherline.Clear();
        }
        // Invoke and CancelInvoke match by method name, so this string must stay equal to the
        // method's name.
        CancelInvoke("WaitStupidTimeOver");
    }

    public override void Init(Character monster)
    {
        base.Init(monster);
        // The cast throws if the character passed in is not a Monster.
        this.monster = (Monster)monster;
        teamType = monster.TeamType;
        // FindTarget compares a target's currLayerMask with this value to separate targets on the
        // same line from those on other lines.
        LayerMask = monster.currLayerMask;
        myTargetList_attack1 = new List<Character>();
        myTargetList_attack2 = new List<Character>();
        myTargetList_skill = new List<Character>();
        myTargetList_warning = new List<Character>();
        myTargetList_attack1otherline = new List<Character>();
        myTargetList_attack2otherline = new List<Character>();
        myTargetList_warningotherline = new List<Character>();
        // These are fixed-size buffers reused by every CircleCastNonAlloc. Hits beyond 100 are
        // dropped.
        raycastHit2DArray_attack1 = new RaycastHit2D[100];
        raycastHit2DArray_attack2 = new RaycastHit2D[100];
        raycastHit2DArray_skill = new RaycastHit2D[100];
        raycastHit2DArray_warning = new RaycastHit2D[100];
        attackDataDictionary = GameData.Instance.attackDataDictionary;

        skeleton = transform.Find("Skeleton").gameObject;
        aimPoint = transform.FindDeepChild("AimPoint");
        isReadyUseSkill = false;
        isCanUseSkill = true;

        // The id "-1" means no attack is configured. A missing id throws KeyNotFoundException on
        // the dictionary lookup.
        if (!this.monster.CharacterData.monsterData.attackId1.Equals("-1"))
        {
            // A passive attack is never assigned, so attack1 then keeps its earlier value, which
            // is null on a fresh component.
            if (attackDataDictionary[this.monster.CharacterData.monsterData.attackId1].AttackType != AttackType.PassiveAttack)
            {
                // If several entries have the same id, the last one wins.
                for (int i = 0; i < this.monster.Attacks.AttackList.Count; i++)
                {
                    if (this.monster.Attacks.AttackList[i].attackData.id == character.CharacterData.monsterData.attackId1)
                    {
                        attack1 = this.monster.Attacks.AttackList[i];
                        attackIndex1 = i;
                    }
                }

            }
        }
        else
        {
            attack1 = null;
        }

        // The second attack is resolved the same way as the first: "-1" or a passive attack leaves
        // it unassigned.
        if (!character.CharacterData.monsterData.attackId2.Equals("-1"))
        {
            if (attackDataDictionary[character.CharacterData.monsterData.attackId2].AttackType != AttackType.PassiveAttack)
            {
                for (int i = 0; i < this.monster.Attacks.AttackList.Count; i++)
                {
                    if (this.monster.Attacks.AttackList[i].attackData.id == character.CharacterData.monsterData.attackId2)
                    {
                        attack2 = this.monster.Attacks.AttackList[i];
                        attackIndex2 = i;
                    }
                }

            }
        }
        else
        {
            attack2 = null;
        }
        // The skill is not checked for a passive type, unlike the two attacks.
        if (!character.CharacterData.monsterData.Skill.Equals("-1"))
        {
            for (int i = 0; i < this.monster.Attacks.AttackList.Count; i++)
            {
                if (this.monster.Attacks.AttackList[i].attackData.id == character.CharacterData.monsterData.Skill)
                {
                    skill = this.monster.Attacks.AttackList[i];
                    skillIndex = i;
                }
            }

        }
        else
        {
            skill = null;
        }

        attacks = this.monster.Attacks;

        // No pause is pending at start. The first one is requested by FindTarget once a target
        // comes into range.
        stupidWaitInvoked = true;
    }

    /// <summary>
    /// True while the post-contact pause lasts. Sense returns false for its whole duration.
    /// </summary>
    bool justStopRun;
    /// <summary>
    /// Called through Invoke by name after the random delay, and it ends the pause.
    /// </summary>
    private void WaitStupidTimeOver()
    {
        justStopRun = false;
    }

    public override bool Sense()
    {
        // A newly born monster does nothing, and no pause is scheduled yet.
        if (monster.JustBorn)
        {
            return false;
        }

        // This schedules the single timer for a pause that FindTarget requested. With
        // StupidTimeMin 0.5 and StupidTimeMax 1.5, the AI stays silent for between 0.5 and 1.5
        // seconds.
        if (!stupidWaitInvoked)
        {
            stupidWaitInvoked = true;
            Invoke("WaitStupidTimeOver", UnityEngine.Random.Range(StupidTimeMin, StupidTimeMax));
        }

        // While paused the AI does not act, so FindTarget is not run and the targets are not
        // updated.
        if (justStopRun)
        {
            return false;
        }

        // In any other movement, such as attacking or dying, the AI leaves the current movement
        // alone.
        if (character.CurrentMovement == monster.GroundMovement || character.CurrentMovement == monster.IdleMovement || character.CurrentMovement == monster.DamageMovement)
        {
            return true;
        }

        return false;
    }

    public override bool UpdateTimer()
    {

        return base.UpdateTimer();
    }

    //决策：怎么移动和动作
    public override Movement Decide()
    {
        // Death is checked before the game-over check and before any target search.
        if (monster.Blood <= 0)
        {
            return character.DeathMovement;
        }

        // After the game ends, the monster only idles.
        if (GameOver)
        {
            return character.IdleMovement;
        }

        // FindTarget must run first, because every flag read below is reset and filled by it on
        // this same call.
        FindTarget();


        // A same-layer enemy is within 0.3 on x, so the monster stands still rather than walking
        // into it.
        if (lessThanMinimumDistance == true)
        {
            //不移动
            monster.Input.AxisState = ButtonState.NONE;
            monster.Input.Axis = Vector2.zero;

            return character.IdleMovement;
        }

        // The target is in range, so the monster keeps its x and only matches its row with the
        // first-attack target.
        if (hasFindOpponentButCDisNotOver == true)
        {
            // A vertical gap over 0.4 means walking. Exactly 0.4 matches neither branch, so
            // decideResult keeps its last value.
            if (Mathf.Abs(minDistanceCharacter_attack1.transform.position.y - monster.transform.position.y) > 0.4f)
            {
                decideResult = character.GroundMovement;

                // With no same-layer warning target, the axis is the normalized vertical offset,
                // for example (0, 1) when the target is higher.
                if (myTargetList_warning.Count == 0)

                    monster.Input.Axis = new Vector3(0, minDistanceCharacter_attack1.transform.position.y - monster.transform.position.y, 0).ToVector2().normalized;
                else
                {
                    // When a same-layer warning target exists, the monster moves horizontally
                    // toward it instead.
                    monster.Input.Axis = new Vector2(minDistanceCharacterIsInMyLeftOrRight, 0);
                }
            }
            else if (Mathf.Abs(minDistanceCharacter_attack1.transform.position.y - monster.transform.position.y) < 0.4f)
            {
                // Being level counts as in position, which lets a skill fire on the next
                // FindTarget.
                decideResult = character.IdleMovement;
                isInPosition = true;
            }

            // The monster turns to face the target even while it stands still.
            if (minDistanceCharacterIsInMyLeftOrRight == -1)
            {
                monster.SwitchDirection(-1);
            }
            else if (minDistanceCharacterIsInMyLeftOrRight == 1)
            {
                monster.SwitchDirection(1);
            }
        }
        else
        {
            // While an attack movement is active, the AI only chooses idle, so the attack is not
            // replaced by walking.
            if (monster.activeMovement is Attacks)
            {
                decideResult = character.IdleMovement;
            }
            else
            {
                decideResult = character.GroundMovement;
                monster.Input.AxisState = ButtonState.DOWN_OR_HELD;
            }

            // The target is on the left. When warned, the monster heads straight at the warning
            // target. Otherwise it walks due left.
            if (minDistanceCharacterIsInMyLeftOrRight == -1)
            {
                if (warning == true)
                {
                    // A vertical gap under 0.1 from the warning target counts as in position for
                    // the skill.
                    monster.Input.Axis = (minDistanceCharacter_warning.transform.position - monster.transform.position).ToVector2().normalized;
                    if (Mathf.Abs(minDistanceCharacter_warning.transform.position.y - monster.transform.position.y) < 0.1f)
                    {

                        isInPosition = true;
                    }
                }
                else
                    monster.Input.Axis = Vector2.left;
            }
            else if (minDistanceCharacterIsInMyLeftOrRight == 1)
            {
                if (warning == true)
                {
                    monster.Input.Axis = (minDistanceCharacter_warning.transform.position - monster.transform.position).ToVector2().normalized;
                    if (Mathf.Abs(minDistanceCharacter_warning.transform.position.y - monster.transform.position.y) < 0.1f)
                    {
                        isInPosition = true;
                    }
                }
                else
                    monster.Input.Axis = Vector2.right;
            }
            else
            {
                // With no side known, the monster walks toward the opposing base's x: opponents
                // compare with PlayerBase, and every other team compares with EnemyBase.
                if (monster.TeamType == TeamType.Opponent)
                    if (transform.position.x > FightSceneManager.Instance.PlayerBase.transform.position.x)
                    {
                        if (warning == true)
                        {
                            monster.Input.Axis = (minDistanceCharacter_warning.transform.position - monster.transform.position).ToVector2().normalized;
                        }
                        else
                            monster.Input.Axis = Vector2.left;
                    }
                    else
                    {
                        if (warning == true)
                        {
                            monster.Input.Axis = (minDistanceCharacter_warning.transform.position - monster.transform.position).ToVector2().normalized;
                        }
                        else
                            monster.Input.Axis = Vector2.right;
                    }
                else
                {
                    if (transform.position.x > FightSceneManager.Instance.EnemyBase.transform.position.x)
                    {
                        if (warning == true)
                        {
                            monster.Input.Axis = (minDistanceCharacter_warning.transform.position - monster.transform.position).ToVector2().normalized;
                        }
                        else
                            monster.Input.Axis = Vector2.left;
                    }
                    else
                    {
                        if (warning == true)
                        {
                            monster.Input.Axis = (minDistanceCharacter_warning.transform.position - monster.transform.position).ToVector2().normalized;
                        }
                        else
                            monster.Input.Axis = Vector2.right;
                    }
                }

            }


        }



        // The axis was written into monster.Input directly, and only the movement choice is
        // returned.
        return decideResult;
    }

    public override void Damaged(DamageInfo info)
    {
        base.Damaged(info);
    }

    public override void Killed(DamageInfo info)
    {
        base.Killed(info);
        // Disabling the component stops further ticks and triggers OnDisable, which removes the
        // skill listener.
        base.enabled = false;
    }

    /// <summary>
    /// Reused hit buffers, allocated once in Init so the casts create no new arrays.
    /// </summary>
    RaycastHit2D[] raycastHit2DArray_attack1;
    RaycastHit2D[] raycastHit2DArray_attack2;
    RaycastHit2D[] raycastHit2DArray_skill;
    RaycastHit2D[] raycastHit2DArray_warning;
    RaycastHit[] raycastHitArray_attack1;
    RaycastHit[] raycastHitArray_attack2;
    RaycastHit[] raycastHitArray_warning;

    /// <summary>
    /// Enemies found on the same line as this monster. The otherline lists hold enemies on a
    /// different layer mask and are used only when the same-line list is empty.
    /// </summary>
    List<Character> myTargetList_attack1;
    List<Character> myTargetList_attack2;
    List<Character> myTargetList_skill;
    List<Character> myTargetList_warning;

    List<Character> myTargetList_attack1otherline;
    List<Character> myTargetList_attack2otherline;
    List<Character> myTargetList_warningotherline;

    /// <summary>
    /// Sorts enemies by range: warning first, then skill, first attack and second attack. It may
    /// prepare the skill or an attack, and it may request a pause. Two paths return early: warning
    /// hits with no enemy among them, and a skill that has just fired.
    /// </summary>
    private void FindTarget()
    {
        //重置状态=============================
        minDistanceCharacter_attack1 = null;
        minDistanceCharacter_attack2 = null;
        minDistanceCharacter_skill = null;
        minDistanceCharacter_warning = null;

        minDistance_attack1 = float.MaxValue;
        minDistance_attack2 = float.MaxValue;
        minDistance_skill = float.MaxValue;
        minDistance_warning = float.MaxValue;

        hitCharacter = null;

        hitCount_warning = 0;
        hitCount_skill = 0;
        hitCount_attack1 = 0;
        hitCount_attack2 = 0;

        warning = false;
        hasFindOpponentButCDisNotOver = false;
        PrepareAttack = false;

        lessThanMinimumDistance = false;
        //==============================

        myTargetList_attack1.Clear();
        myTargetList_attack2.Clear();
        myTargetList_skill.Clear();
        myTargetList_warning.Clear();

        myTargetList_attack1otherline.Clear();
        myTargetList_attack2otherline.Clear();
        myTargetList_warningotherline.Clear();

        // A zero direction and zero distance make the cast an overlap test of a circle with radius
        // warningDistance around the monster.
        hitCount_warning = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.monsterData.warningDistance, Vector2.zero, raycastHit2DArray_warning, 0);
        if (hitCount_warning > 0)
        {
            for (int i = 0; i < hitCount_warning; i++)
            {
                // Hits without a Character, this monster itself, and allies are skipped.
                hitCharacter = raycastHit2DArray_warning[i].GetCharacter();
                if (hitCharacter == null)
                    continue;

                if (hitCharacter == character)
                    continue;

                //目标是我方
                if (hitCharacter.TeamType == character.TeamType)
                    continue;

                // The layer match decides whether a target lands in the same-line list or the
                // other-line list.
                if (hitCharacter.currLayerMask == LayerMask)
                {
                    myTargetList_warning.Add(raycastHit2DArray_warning[i].GetCharacter());
                }
                else
                {
                    myTargetList_warningotherline.Add(raycastHit2DArray_warning[i].GetCharacter());
                }
            }

            if (myTargetList_warning.Count > 0)
            {
                warning = true;
                minDistanceCharacter_warning = myTargetList_warning[0];
                //求距离缓存
                minDistance_warning = Mathf.Min((monster.FrontPoint - ((Monster)myTargetList_warning[0]).FrontPoint).magnitude,
                    (monster.FrontPoint - ((Monster)myTargetList_warning[0]).BackPoint).magnitude);
                // The distance is measured from this monster's FrontPoint to the nearer of the
                // target's FrontPoint and BackPoint. With my front at (0,0), the target's front at
                // (1.5,0) and its back at (2,0), the distance is 1.5. The loop starts again at
                // index 0, which leaves the result unchanged.
                for (int i = 0; i < myTargetList_warning.Count; i++)
                {
                    distanceCache = Mathf.Min((monster.FrontPoint - ((Monster)myTargetList_warning[i]).FrontPoint).magnitude,
                        (monster.FrontPoint - ((Monster)myTargetList_warning[i]).BackPoint).magnitude);
                    if (distanceCache < minDistance_warning)
                    {
                        minDistance_warning = distanceCache;
                        minDistanceCharacter_warning = myTargetList_warning[i];
                    }
                }
            }
            else if (myTargetList_warningotherline.Count > 0)
            {
                // This fallback is used only when no warning target shares this monster's line.
                warning = true;
                minDistanceCharacter_warning = myTargetList_warningotherline[0];
                //求距离缓存
                minDistance_warning = Mathf.Min((monster.FrontPoint - ((Monster)myTargetList_warningotherline[0]).FrontPoint).magnitude,
                    (monster.FrontPoint - ((Monster)myTargetList_warningotherline[0]).BackPoint).magnitude);
                for (int i = 0; i < myTargetList_warningotherline.Count; i++)
                {
                    distanceCache = Mathf.Min((monster.FrontPoint - ((Monster)myTargetList_warningotherline[i]).FrontPoint).magnitude,
                        (monster.FrontPoint - ((Monster)myTargetList_warningotherline[i]).BackPoint).magnitude);
                    if (distanceCache < minDistance_warning)
                    {
                        minDistance_warning = distanceCache;
                        minDistanceCharacter_warning = myTargetList_warningotherline[i];
                    }
                }

            }
            else
            {
                // There were hits but no enemies, so the side is cleared and all the skill and
                // attack checks are skipped on this tick.
                minDistanceCharacterIsInMyLeftOrRight = 0;
                return;
            }

            // The side comes from the x positions alone. An equal x counts as left.
            if (minDistanceCharacter_warning.transform.position.x > character.transform.position.x)
            {
                minDistanceCharacterIsInMyLeftOrRight = 1;
            }
            else
            {
                minDistanceCharacterIsInMyLeftOrRight = -1;
            }

            // Only same-line targets can trigger the stop within the minimum distance.
            for (int i = 0; i < myTargetList_warning.Count; i++)
            {
                if (Mathf.Abs(myTargetList_warning[i].transform.position.x - character.transform.position.x) < mininumDistance)
                {
                    lessThanMinimumDistance = true;
                }
            }

        }
        else
        {
            // With nothing at all in warning range, a player-team monster faces right and an
            // opponent faces left. Other team types keep their previous side.
            if (character.TeamType == TeamType.Player)
            {
                minDistanceCharacterIsInMyLeftOrRight = 1;
            }
            if (character.TeamType == TeamType.Opponent)
            {
                minDistanceCharacterIsInMyLeftOrRight = -1;
            }
        }

        //技能对象---------------------

        if (!character.CharacterData.monsterData.Skill.Equals("-1"))
        {
            // The skill range is the first value of attackDistance1, and targets are taken from
            // every layer.
            hitCount_skill = Physics2D.CircleCastNonAlloc(transform.position, character.CharacterData.monsterData.attackDistance1[0], Vector2.zero, raycastHit2DArray_skill, 0);
            if (hitCount_skill > 0)
            {
                for (int i = 0; i < hitCount_skill; i++)
                {
                    hitCharacter = raycastHit2DArray_skill[i].GetCharacter();
                    if (hitCharacter == null)
                        continue;

                    //目标是我方
                    if (hitCharacter.TeamType == character.TeamType)
                        continue;

                    //不管层
                    myTargetList_skill.Add(hitCharacter);
                }
            }
        }
        //-----------------------

        //3、查找进入攻击范围的目标，找出最近的目标。
        //判断目标方向在自己的左侧朝左攻击，在右侧朝右攻击
        if (myTargetList_skill.Count > 0)
        {
            if (isReadyUseSkill == true)
            {
                isReadyUseSkill = false;
                // The UI notice needs a player-team monster, a skill that is not already flagged,
                // and at least one opponent left.
                if (teamType == TeamType.Player && isCanUseSkill && MonsterLoader.Instance.OpponentTeamList.Count != 0)
                {
                    isCanUseSkill = false;
                    FightSceneView.Instance.SkillCanbeUsed(monster.CharacterData.npcData.Id, true);
                }
            }

            // The nearest skill target is found with the same front-point distance rule as the
            // warning search.
            minDistanceCharacter_skill = myTargetList_skill[0];
            //求距离缓存
            minDistance_skill = Mathf.Min((monster.PointController.GetPoint("FrontPoint").position - myTargetList_skill[0].PointController.GetPoint("FrontPoint").position).magnitude,
                (monster.PointController.GetPoint("FrontPoint").position - myTargetList_skill[0].PointController.GetPoint("BackPoint").position).magnitude);
            for (int i = 0; i < myTargetList_skill.Count; i++)
            {
                distanceCache = Mathf.Min((monster.PointController.GetPoint("FrontPoint").position - myTargetList_skill[i].PointController.GetPoint("FrontPoint").position).magnitude,
                    (monster.PointController.GetPoint("FrontPoint").position - myTargetList_skill[i].PointController.GetPoint("BackPoint").position).magnitude);
                if (distanceCache < minDistance_skill)
                {
                    minDistanceCharacter_skill = myTargetList_skill[i];
                    minDistance_skill = distanceCache;
                }
            }
        }
        else
        {
            // With no skill targets, the monster is armed for the next true notice, and a
            // player-team monster retracts a notice it had sent.
            if (isReadyUseSkill == false)
            {
                isReadyUseSkill = true;
            }
            if (teamType == TeamType.Player && isCanUseSkill == false)
            {
                isCanUseSkill = true;
                FightSceneView.Instance.SkillCanbeUsed(monster.CharacterData.npcData.Id, false);
            }
        }
        //杀手锏技能
        if (skill != null && minDistanceCharacter_skill != null)
        {
            if (character.TeamType == TeamType.Opponent)
            {
                // An opponent fires on its own once the cooldown is below zero, it is not
                // attacking, and it is in position.
                if (skill.CurrentCD < 0 && !character.Attacks.IsAttacking && isInPosition)
                {
                    // The world pauses for the skill's Pausetime, with this character given to
                    // PauseWorld.
                    TimeController.Instance.PauseWorld(skill.attackData.Pausetime, character);
                    isInPosition = false;
                    character.IsUsingSkill = true;
                    attacks.PrepareAttackData(minDistanceCharacter_skill, skillIndex);
                    PrepareAttack = true;
                    SwitchDirection(minDistanceCharacter_skill);
                    // The return skips the attack checks and the pause request for this tick.
                    return;
                }
            }
            else
            {
                // A player-team monster fires only after CurrentReleaseCharacter raised the flag.
                if (isUseSkill == true)
                {
                    // The flag is used up here even when the position or attacking checks fail, so
                    // a failed attempt needs a new release event.
                    isUseSkill = false;
                    if (!character.Attacks.IsAttacking && isInPosition)
                    {
                        TimeController.Instance.PauseWorld(skill.attackData.Pausetime, character);
                        isInPosition = false;
                        character.IsUsingSkill = true;
                        attacks.PrepareAttackData(minDistanceCharacter_skill, skillIndex);
                        PrepareAttack = true;
                        SwitchDirection(minDistanceCharacter_skill);
                        return;
                    }
                }
            }
        }

        if (!character.CharacterData.monsterData.attackId1.Equals("-1"))
        {
            // The first attack's range is the first value of attackDistance1, cast as an overlap
            // circle around the monster.
            hitCount_attack1 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.monsterData.attackDistance1[0], Vector2.zero, raycastHit2DArray_attack1, 0);
            if (hitCount_attack1 > 0)
            {

                for (int i = 0; i < hitCount_attack1; i++)
                {
                    hitCharacter = raycastHit2DArray_attack1[i].GetCharacter();
                    if (hitCharacter == null)
                        continue;

                    //目标是我方
                    if (hitCharacter.TeamType == character.TeamType)
                        continue;

                    // Dead characters are dropped from the first attack's candidates.
                    if (hitCharacter.Blood <= 0)
                        continue;

                    if (hitCharacter.currLayerMask == LayerMask)
                    {
                        myTargetList_attack1.Add(hitCharacter);
                    }
                    else
                    {
                        myTargetList_attack1otherline.Add(hitCharacter);
                    }
                }
            }
        }

        if (!character.CharacterData.monsterData.attackId2.Equals("-1"))
        {
            // The second attack's candidates use the same radius as the first attack.
            hitCount_attack2 = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), character.CharacterData.monsterData.attackDistance1[0], Vector2.zero, raycastHit2DArray_attack2, 0);
            if (hitCount_attack2 > 0)
            {

                for (int i = 0; i < hitCount_attack2; i++)
                {
                    hitCharacter = raycastHit2DArray_attack2[i].GetCharacter();
                    if (hitCharacter == null)
                        continue;

                    //目标是我方
                    if (hitCharacter.TeamType == character.TeamType)
                        continue;

                    if (hitCharacter.currLayerMask == LayerMask)
                    {
                        myTargetList_attack2.Add(hitCharacter);
                    }
                    else
                    {
                        myTargetList_attack2otherline.Add(hitCharacter);
                    }
                }
            }
        }

        //3、查找进入攻击范围的目标，找出最近的目标。
        //判断目标方向在自己的左侧朝左攻击，在右侧朝右攻击
        if (myTargetList_attack1.Count > 0)
        {
            // The nearest target is found on the same line first, and on other lines only when the
            // same line is empty.
            minDistanceCharacter_attack1 = myTargetList_attack1[0];
            //求距离缓存
            minDistance_attack1 = Mathf.Min((monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack1[0].PointController.GetPoint("FrontPoint").position).magnitude,
                (monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack1[0].PointController.GetPoint("BackPoint").position).magnitude);
            for (int i = 0; i < myTargetList_attack1.Count; i++)
            {
                distanceCache = Mathf.Min((monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack1[i].PointController.GetPoint("FrontPoint").position).magnitude,
                    (monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack1[i].PointController.GetPoint("BackPoint").position).magnitude);
                if (distanceCache < minDistance_attack1)
                {
                    minDistanceCharacter_attack1 = myTargetList_attack1[i];
                    minDistance_attack1 = distanceCache;
                }
            }

        }
        else if (myTargetList_attack1otherline.Count > 0)
        {
            minDistanceCharacter_attack1 = myTargetList_attack1otherline[0];
            //求距离缓存
            minDistance_attack1 = Mathf.Min((monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack1otherline[0].PointController.GetPoint("FrontPoint").position).magnitude,
                (monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack1otherline[0].PointController.GetPoint("BackPoint").position).magnitude);
            for (int i = 0; i < myTargetList_attack1otherline.Count; i++)
            {
                distanceCache = Mathf.Min((monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack1otherline[i].PointController.GetPoint("FrontPoint").position).magnitude,
                    (monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack1otherline[i].PointController.GetPoint("BackPoint").position).magnitude);

                if (distanceCache < minDistance_attack1)
                {
                    minDistanceCharacter_attack1 = myTargetList_attack1otherline[i];
                    minDistance_attack1 = distanceCache;
                }
            }

        }

        if (myTargetList_attack2.Count > 0)
        {
            minDistanceCharacter_attack2 = myTargetList_attack2[0];
            //求距离缓存
            minDistance_attack2 = Mathf.Min((monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack2[0].PointController.GetPoint("FrontPoint").position).magnitude,
                (monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack2[0].PointController.GetPoint("BackPoint").position).magnitude);
            for (int i = 0; i < myTargetList_attack2.Count; i++)
            {
                distanceCache = Mathf.Min((monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack2[i].PointController.GetPoint("FrontPoint").position).magnitude,
                    (monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack2[i].PointController.GetPoint("BackPoint").position).magnitude);
                if (distanceCache < minDistance_attack2)
                {
                    minDistanceCharacter_attack2 = myTargetList_attack2[i];
                    minDistance_attack2 = distanceCache;
                }
            }
        }
        else if (myTargetList_attack2otherline.Count > 0)
        {
            minDistanceCharacter_attack2 = myTargetList_attack2otherline[0];
            //求距离缓存
            minDistance_attack2 = Mathf.Min((monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack2otherline[0].PointController.GetPoint("FrontPoint").position).magnitude,
                (monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack2otherline[0].PointController.GetPoint("BackPoint").position).magnitude);
            for (int i = 0; i < myTargetList_attack2otherline.Count; i++)
            {
                distanceCache = Mathf.Min((monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack2otherline[i].PointController.GetPoint("FrontPoint").position).magnitude,
                    (monster.PointController.GetPoint("FrontPoint").position - myTargetList_attack2otherline[i].PointController.GetPoint("BackPoint").position).magnitude);
                if (distanceCache < minDistance_attack2)
                {
                    minDistanceCharacter_attack2 = myTargetList_attack2otherline[i];
                    minDistance_attack2 = distanceCache;
                }
            }
        }

        // The first attack is readied only when its type is DefaultAttack.
        if (attack1 != null && attack1.attackData.AttackType == AttackType.DefaultAttack)
        {
            if (minDistanceCharacter_attack1 != null)
            {
                if (attack1.CurrentCD < 0 && !character.Attacks.IsAttacking)
                {
                    //先判断攻击之所以还不可用是否是因为自己在播动画，否则主动打起
                    if (Mathf.Abs(minDistanceCharacter_attack1.transform.position.y - monster.transform.position.y) < 0.4f)
                    {
                        // Readying it does not return, so the second attack is still checked on
                        // the same tick.
                        attacks.PrepareAttackData(minDistanceCharacter_attack1, attackIndex1);
                        PrepareAttack = true;
                        SwitchDirection(minDistanceCharacter_attack1);
                    }
                }
            }
        }

        // The second attack is readied only when its type is Skill, and it needs the same level
        // check of under 0.4.
        if (attack2 != null && attack2.attackData.AttackType == AttackType.Skill)
        {
            if (minDistanceCharacter_attack2 != null)
            {
                if (attack2.CurrentCD < 0 && !character.Attacks.IsAttacking)
                {
                    //先判断攻击之所以还不可用是否是因为自己在播动画，否则主动打起
                    if (Mathf.Abs(minDistanceCharacter_attack2.transform.position.y - monster.transform.position.y) < 0.4f)
                    {
                        // Readying this attack also clears the position flag that the skill needs.
                        isInPosition = false;
                        attacks.PrepareAttackData(minDistanceCharacter_attack2, attackIndex2);
                        PrepareAttack = true;
                        SwitchDirection(minDistanceCharacter_attack2);
                    }
                }
            }
        }

        //判断警戒距离，如果在警戒距离上，则优先靠近警戒最近目标，否则，靠近左右
        //找到行动半径上最近的敌人对象，如果比警告半径上最近的敌人对象近，则靠近最近的敌人，否则靠近警告距离内最近的敌人对象，如果半径内没有，则靠近左右。
        float attackRange = -1;
        // A first range value of zero or less skips the stop check, so the monster keeps moving.
        if (character.CharacterData.monsterData.attackDistance1[0] > 0)
        {
            attackRange = character.CharacterData.monsterData.attackDistance1[0];
            // For example, with a range of 1.2 and a nearest first-attack distance of 0.9, the
            // condition holds and the monster stops to wait for its target.
            if (attackRange > minDistance_attack1 || attackRange > minDistance_attack2)
            {
                //让其向目标方向移动或停下来。
                if (minDistanceCharacter_attack1 != null)
                {
                    // Vertical alignment in Decide only happens when there is a first-attack
                    // target. A stop caused by the second attack alone leaves this false.
                    hasFindOpponentButCDisNotOver = true;
                }
                else
                {
                    hasFindOpponentButCDisNotOver = false;
                }
                // This requests the pause: Sense will now return false and schedule
                // WaitStupidTimeOver on its next call.
                justStopRun = true;
                stupidWaitInvoked = false;
                return;
            }
        }
    }

    /// <summary>
    /// Updates the stored side as well as the monster's facing, so Decide walks toward the same
    /// target it attacks. An equal x faces left.
    /// </summary>
    void SwitchDirection(Character target)
    {
        if (target.transform.position.x > character.transform.position.x)
        {
            minDistanceCharacterIsInMyLeftOrRight = 1;
            monster.SwitchDirection(1);
        }
        else
        {
            minDistanceCharacterIsInMyLeftOrRight = -1;
            monster.SwitchDirection(-1);
        }
    }
}
