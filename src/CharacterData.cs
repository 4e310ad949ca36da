/*
 * Groups a monster data record and an NPC data record for one character.
 */
using UnityEngine;

public class CharacterData
{

    public MonsterData monsterData;
    public NPCData npcData;
}
