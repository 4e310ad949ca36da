using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Attack movement of close-combat monsters. The AI queues an attack with PrepareAttackData, the
/// next movement transition starts it, and AnimationBridge finishes it when the clip is over.
/// Each segment id of an attack names a projectile or, failing that, a damage box.
/// </summary>
public class Attacks_CloseCombat01 : Attacks_Customized
{
    private Character target;
    private Vector3 targetPosition;
    private int preparedAttack;
    private ProjectileInfo projectileInfo;
    private DamageBoxInfo damageBoxInfo;

    /// <summary>
    /// AttackList holds the monster's attackId1, attackId2 and Skill in that order, skipping "-1".
    /// AnimationState plays only entries 0 and 1, so a monster with a skill leaves attackId2 "-1".
    /// </summary>
    public override Movement Init(Character character)
    {
        base.Init(character);

        MonsterData monsterData = character.CharacterData.monsterData;
        AttackList = new List<Attack>();
        AddAttack(monsterData.attackId1);
        AddAttack(monsterData.attackId2);
        AddAttack(monsterData.Skill);
        AttackCount = AttackList.Count;
        CurrentAttack = -1;
        attackReady = false;

        projectileInfo = new ProjectileInfo();
        damageBoxInfo = new DamageBoxInfo();
        return this;
    }

    private void AddAttack(string attackId)
    {
        if (!attackId.Equals("-1"))
        {
            AttackList.Add(new Attack(GameData.Instance.attackDataDictionary[attackId]));
        }
    }

    public override void PrepareAttackData(Character target, int attackIndex)
    {
        this.target = target;
        targetPosition = target.transform.position;
        preparedAttack = attackIndex;
        attackReady = true;
    }

    public override void PrepareAttackData(Vector3 targetPosition, int attackIndex)
    {
        target = null;
        this.targetPosition = targetPosition;
        preparedAttack = attackIndex;
        attackReady = true;
    }

    public override bool WantsAttack()
    {
        return attackReady;
    }

    public override bool ForceMaintainControl()
    {
        return IsAttacking;
    }

    /// <summary>
    /// Starts the prepared attack and its cooldown. A player's skill also starts the cooldown of its
    /// button.
    /// </summary>
    public override void Attack()
    {
        attackReady = false;
        CurrentAttack = preparedAttack;
        AttackData attackData = AttackList[CurrentAttack].attackData;
        AttackList[CurrentAttack].CurrentCD = attackData.Cd;
        DoAttack(attackData);

        if (character.TeamType == TeamType.Player && attackData.id == character.CharacterData.monsterData.Skill)
        {
            FightSceneView.Instance.StartCoolDown(attackData.id);
        }

        StartCoroutine(LaunchProjectile(attackData.Segments, target, targetPosition, attackData.id));
        StartCoroutine(LaunchDamageBox(attackData.Segments, attackData.id));
    }

    public override void RunCD()
    {
        for (int i = 0; i < AttackList.Count; i++)
        {
            AttackList[i].CurrentCD -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Fires the projectile segments in order from the attack base point; each waits its delayTime
    /// after the one before. A dead attacker fires no more.
    /// </summary>
    protected override IEnumerator LaunchProjectile(string[] segmentArray, Character target, Vector3 targetPosition, string attackDataId)
    {
        for (int i = 0; i < segmentArray.Length; i++)
        {
            ProjectileData projectileData;
            if (!GameData.Instance.projectileDataDictionary.TryGetValue(segmentArray[i], out projectileData))
            {
                continue;
            }

            if (projectileData.delayTime > 0)
            {
                yield return Yielders.GetWaitForSeconds(projectileData.delayTime);
            }

            if (character.CurrentMovement is DeathMovement)
            {
                yield break;
            }

            if (projectileData.parentShift > 0)
            {
                character.PushCharacter(projectileData.parentShift, projectileData.parentShiftTime, character.FacingDirection);
            }

            projectileInfo.Clear();
            projectileInfo.AttackId = attackDataId;
            projectileInfo.target = target;
            projectileInfo.targetPosition = target != null ? target.transform.position : targetPosition;
            projectileInfo.basePosition = character.PointController.GetPoint("AttackBasePoint", true).position;
            // The table angle, which CreateProjectile turns back into the degree.
            projectileInfo.direction = GameDataUtil.DegreeToDirection(projectileData.degree);
            projectileInfo.orderInTeam = new int2(i + 1, segmentArray.Length);

            Projectile_Evo.CreateProjectile(projectileData, character, projectileInfo, SendAttackEvent);
        }
    }

    /// <summary>
    /// Creates the damage-box segments (ids that are not projectiles) at the attack base point, in
    /// order, each after its delayTime.
    /// </summary>
    protected override IEnumerator LaunchDamageBox(string[] segmentArray, string attakDataId)
    {
        for (int i = 0; i < segmentArray.Length; i++)
        {
            DamageBoxData damageBoxData;
            if (GameData.Instance.projectileDataDictionary.ContainsKey(segmentArray[i]) || !GameData.Instance.damageBoxDataDictionary.TryGetValue(segmentArray[i], out damageBoxData))
            {
                continue;
            }

            if (damageBoxData.delayTime > 0)
            {
                yield return Yielders.GetWaitForSeconds(damageBoxData.delayTime);
            }

            if (character.CurrentMovement is DeathMovement)
            {
                yield break;
            }

            if (damageBoxData.parentShift > 0)
            {
                character.PushCharacter(damageBoxData.parentShift, damageBoxData.parentShiftTime, character.FacingDirection);
            }

            damageBoxInfo.Clear();
            damageBoxInfo.AttackId = attakDataId;
            damageBoxInfo.angle = 0;
            damageBoxInfo.orderInTeam = new int2(i + 1, segmentArray.Length);
            damageBoxInfo.CollisionPosition = character.PointController.GetPoint("AttackBasePoint", true).position;

            DamageBox_Warrior.CreateDamageBox(damageBoxData, character, damageBoxInfo);
        }
    }
}
