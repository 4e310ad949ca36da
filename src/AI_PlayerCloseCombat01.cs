/// <summary>
/// Player AI.
/// </summary>
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Init binds attack1, attack2 and skill by matching the monster data's ids against
/// monster.Attacks.AttackList. Sense, Decide and Reset only call BaseAI.
/// </summary>
public class AI_PlayerCloseCombat01 : BaseAI
{
	public Monster monster;
	public TeamType teamType;
	public LayerMask layerMask;
	/// <summary>
	/// Each Init call replaces these lists with new empty ones.
	/// </summary>
	List<Character> myTargetList_Attack1;
	List<Character> myTargetList_Attack2;
	List<Character> myTargetList_Skill;
	List<Character> myTargetList_Warning;
	List<Character> myTargetListOtherLine_Attack1;
	List<Character> myTargetListOtherLine_Attack2;
	List<Character> myTargetListOtherLine_Warning;
	/// <summary>
	/// Each Init call allocates a fresh 100-entry hit array for each of these four fields.
	/// </summary>
	RaycastHit2D[] rayCastHit2DArray_Attack1;
	RaycastHit2D[] rayCastHit2DArray_Attack2;
	RaycastHit2D[] rayCastHit2DArray_Skill;
	RaycastHit2D[] rayCastHit2DArray_Warning;
	Dictionary<string,AttackData> attackDataDictionary;
	Attack attack1;
	Attack attack2;
	Attack skill;
	Attacks_Customized attack_CloseCombat;

	void OnEnable() { 
		
	}

	void OnDisable() {
		
	}

	void OnDestroy() {
			
	}
	public override void Init ( Character character )
	{
		base.Init ( character );
		// The cast throws InvalidCastException if the character is not a Monster.
		monster = (Monster) character;
		teamType = character.TeamType;
		layerMask = character.currLayerMask;
		myTargetList_Attack1 = new List<Character>();
		myTargetList_Attack2 = new List<Character>();
		myTargetList_Skill = new List<Character>();
		myTargetList_Warning = new List<Character>();
		myTargetListOtherLine_Attack1 = new List<Character>();
		myTargetListOtherLine_Attack2 = new List<Character>();
		myTargetListOtherLine_Warning = new List<Character>();
		rayCastHit2DArray_Attack1 = new RaycastHit2D[100];
		rayCastHit2DArray_Attack2 = new RaycastHit2D[100];
		rayCastHit2DArray_Skill = new RaycastHit2D[100];
		rayCastHit2DArray_Warning = new RaycastHit2D[100];
		// Any id other than "-1" that has no entry in this dictionary makes the indexer below
		// throw KeyNotFoundException.
		attackDataDictionary = GameData.Instance.attackDataDictionary;

		// An id of "-1" sets the slot to null.
		if (!monster.CharacterData.monsterData.attackId1.Equals("-1")) {
			// A passive attack is not bound, and attack1 keeps whatever value it held before this
			// call.
			if (attackDataDictionary[monster.CharacterData.monsterData.attackId1].AttackType != AttackType.PassiveAttack) {
				// Linear scan: if several attacks share the id, the last one in the list wins. If
				// none matches, attack1 keeps its earlier value.
				for(int i=0;i<monster.Attacks.AttackList.Count;i++)
				if (monster.Attacks.AttackList [i].attackData.id == monster.CharacterData.monsterData.attackId1) {
					attack1 = monster.Attacks.AttackList [i];
				}
			}
		}else{
			attack1 = null;
		}

		if (!monster.CharacterData.monsterData.attackId2.Equals("-1")) {
			if (attackDataDictionary[ monster.CharacterData.monsterData.attackId2 ].AttackType!=AttackType.PassiveAttack) {
				for(int i=0;i<monster.Attacks.AttackList.Count;i++)
				if (monster.Attacks.AttackList [i].attackData.id == monster.CharacterData.monsterData.attackId2) {
					attack2 = monster.Attacks.AttackList [i];
				}
			} 
		}else{
			attack2 = null;
		}

		if (!monster.CharacterData.monsterData.Skill.Equals("-1")) {
			if (attackDataDictionary[ monster.CharacterData.monsterData.Skill ].AttackType!=AttackType.PassiveAttack) {
				for (int i = 0; i < monster.Attacks.AttackList.Count; i++) {
					if (monster.Attacks.AttackList [i].attackData.id == monster.CharacterData.monsterData.Skill) {
						skill = monster.Attacks.AttackList [i];
					}
				}
			}
		}else{
			skill = null;
		}
		// This is the same component the three slots above were taken from.
		attack_CloseCombat = monster.Attacks;
	}

	public override void Reset ()
	{
		base.Reset ();
	}

	public override bool Sense ()
	{
		return base.Sense ();
	} 

	public override Movement Decide ()
	{
		return base.Decide ();
	}
}
