// Gap: this folder's main window, the type _x_x___x_x______x___.cs (the base of the menu conditions) hands its handlers; declared nowhere under this name, its fullest
// copy (_xxxx__x_xxx_x_x_x___x__/DesktopMainWindow.cs) is not built yet. No member of it is called by this
// folder's built files yet.
namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public partial class ___x__xx_x____x___x_xxx_ : Xwt.Window
    {
    }
}
