/*
 * Supplies the deploy view prefab path, and each construction overwrites the static Instance.
 */
using ZendaRa;
/// <summary>
/// HomeSceneManager管理的界面
/// </summary>
/// <remarks>用于切换上阵阵位置</remarks>
public class DeployViewContext : BaseContext
{
    public static DeployViewContext Instance;
    public DeployViewContext()
		: base(new UIType("View/HomeScene/DeployView"))
	{
        Instance = this;
    }
}
