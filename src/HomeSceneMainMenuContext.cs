/*
 * A BaseContext whose UIType names the home scene main menu view path.
 */
using ZendaRa;

public class HomeSceneMainMenuContext : BaseContext
{

    public HomeSceneMainMenuContext() :
        base(new UIType("View/HomeScene/HomeSceneMainMenuView"))
    {
    }


}
