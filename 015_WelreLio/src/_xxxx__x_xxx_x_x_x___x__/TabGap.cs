// Gap: the tab of this folder's tab bar (MainWindowTabBar.cs) and main window (DesktopMainWindow.cs), which
// ViewHost and the tab event arguments hold; declared nowhere under any name (the readable copies of the main window
// call it TabItem / Tab, src/Tab.cs is a Canvas). Only what the built callers use: the type.
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public partial class TabItem : Xwt.Canvas
    {
    }
}
