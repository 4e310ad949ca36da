/*
 * Builds a two-level lookup for UI sprites: each collection maps its sprites by name, and the
 * config indexes those maps by listName for GetSpriteDictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace ZendaRa
{
	[System.Serializable]
	public class SpriteCollection
	{
		public string listName;
		public List<Sprite> spriteList;
		
		public Dictionary<string, Sprite> spriteDictionary;
		
		public void Init()
		{
			spriteDictionary = spriteList.ToDictionary(dd => dd.name, dd => dd);
		}
	}
	
	[System.Serializable]
	public class SpriteCollectionConfig
	{
		public List<SpriteCollection> uiSpriteCollectionList;
		public Dictionary<string, Dictionary<string, Sprite>> uiSpriteCollectionDictionary;
		
		public void Init()
		{
			for(int i = 0;i < uiSpriteCollectionList.Count;i++)
			{
				uiSpriteCollectionList[i].Init();
			}
			// Two collections with the same listName make ToDictionary throw ArgumentException.
			uiSpriteCollectionDictionary = uiSpriteCollectionList.ToDictionary(dd => dd.listName, dd => dd.spriteDictionary);
		}
		
		/// <summary>
		/// For an unknown name this logs an error and returns null, so callers must check the
		/// result before indexing it.
		/// </summary>
		public Dictionary<string, Sprite> GetSpriteDictionary(string name)
		{
			if(uiSpriteCollectionDictionary.ContainsKey(name))
			{
				return uiSpriteCollectionDictionary[name];
			}
			
			Debugx.LogError("不包含指定名字的ui sprite 字典：" + name);
			return null;
		}
	}
}
