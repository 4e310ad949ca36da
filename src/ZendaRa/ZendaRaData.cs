/*
 * Root configuration asset that ZendaRaFramework loads from "GameData/ZendaRaData". Init publishes
 * the asset through the static Instance and then initialises its nested configs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZendaRa
{
	public class ZendaRaData : ScriptableObject
	{
		static public ZendaRaData Instance;
		
		public NetworkConfig networkConfig;
		public ClaimTimerObject[] claimTimerArray;
		public SceneTransitionConfig sceneTransitionConfig;
		public PluginManagerConfig pluginManagerConfig;
		
		public FontConfig fontConfig;
		
		public List<string> toneNameList;
		public List<string> musicNameList;
		
		public SpriteCollectionConfig spriteCollectionConfig;
		
		public List<string> eventKeyList;
		
		public XJScriptableObject gameConfig;
		public MonsterModelCollectionConfig monsterModelConfig;
		
		/// <summary>
		/// Init this instance.
		/// </summary>
		public void Init()
		{
			// Instance is set before the nested Init calls run. If any sub-config is null, its
			// call throws NullReferenceException and the remaining ones are skipped.
			Instance = this;
			
			sceneTransitionConfig.Init();
			fontConfig.Init();
			spriteCollectionConfig.Init();
			monsterModelConfig.Init();
			gameConfig.Init();
		}
	}
}
