/*
 * Which kind of fight is chosen; MonsterCraftGameData keeps it in currentGameMode.
 */
namespace ZendaRa
{
	public enum GameMode
	{
		MainMission,
		Endless
	}
}
