// Gap: the context a menu is built for (CreateThoughtTypeMenu(MenuContext context) in the menu builders of the
// desktop: AppShell, DesktopShell, Menus, MenuBuilder, ContextMenus ...); declared nowhere. The builders hand it on
// and read nothing from it.
namespace WelreLio
{
    public class MenuContext
    {
    }
}
