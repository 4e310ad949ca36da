/*
 * Builds a two-level prefab lookup: each collection maps its GameObjects by name, and the config
 * then maps each listName to that dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace ZendaRa
{
	[System.Serializable]
	public class MonsterModelCollectionConfig
	{
		public List<MonsterModelCollection> monsterModelCollectionList;
		public Dictionary<string, Dictionary<string, GameObject>> monsterModelCollectionDic;
		
		public void Init()
		{
			// Each inner Init must run before the outer ToDictionary reads modelDictionary.
			for(int i = 0;i < monsterModelCollectionList.Count;i++)
			{
				monsterModelCollectionList[i].Init();
			}
			monsterModelCollectionDic = monsterModelCollectionList.ToDictionary(mc => mc.listName, mc => mc.modelDictionary);
		}
	}
	
	[System.Serializable]
	public class MonsterModelCollection
	{
		public string listName;
		public List<GameObject> modelList;
		
		public Dictionary<string, GameObject> modelDictionary;
		
		public void Init()
		{
			// Two models with the same name, or a null entry, make ToDictionary throw.
			modelDictionary = modelList.ToDictionary(mm => mm.name, mm => mm);
		}
	}

}
