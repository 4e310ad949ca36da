/*
 * Home-scene entry modes; lowercase none is last, valued 5, not the default.
 */
namespace ZendaRa
{
	public enum EnterHomeSceneMode
	{
		HomeView_character,
		ChooseModeView,
		HomeView_gun,
		HomeView_helmet,
		HomeView_Map,
		none
	}
}
