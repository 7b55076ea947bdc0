// Join: this folder's colour class _x_x_____x____xx___xx_ (25 files, declared nowhere) is the theme colours class
// ThemeColors: its users' readable twins pair the class with ThemeColors (44 places)
// and its members with ThemeColors' colours: Text with Text (17), ____xxx_xx__x__x_x___ with
// DisabledText (12), Border with Border (PasswordPromptCanvas.cs / Desktop/PasswordPanel.cs, TitleBarSeparator),
// __xxxxx_x__x_xx___xx___ with PopupBackgroundColor (3), __xx___x_____x__xxxx_x__ with Background (2) and
// ___x___x_xxxxxx_x__x_x_ with HeaderBackgroundColor (2). Its other members have no clear readable twin and stay unwritten.
using Xwt.Drawing;
using WelreLio.Widgets;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public static class _x_x_____x____xx___xx_
    {
        public static Color Text => ThemeColors.Text;
        public static Color Border => ThemeColors.Border;
    }
}
