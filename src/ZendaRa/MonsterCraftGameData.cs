using UnityEngine;

namespace ZendaRa
{
	/// <summary>
	/// The game's own settings (the settings asset's gameConfig) and the fight chosen on the home screen,
	/// kept for the whole run.
	/// </summary>
	public class MonsterCraftGameData : XJScriptableObject
	{
		public static MonsterCraftGameData Instance;

		[HideInInspector] public string currentStageId;
		[HideInInspector] public GameMode currentGameMode;
		[HideInInspector] public int EndlessTotalKill;

		public Sprite[] BloodBarSprite;

		public override void Init()
		{
			Instance = this;
		}
	}
}
