/*
 * Supplies the fight-scene win view prefab path.
 */
using ZendaRa;

/// <summary>
/// FightSceneManager管理的界面
/// </summary>
public class WinViewContext : BaseContext
{
	public WinViewContext()
		: base(new UIType("View/FightScene/WinView"))
	{

	}
}
