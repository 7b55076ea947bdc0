// Join: this folder's colour class _x_x_xx_x__xx___x_xxx_ (18 files, declared nowhere) is the theme colours class
// ThemeColors: its users' readable twins (of ___xxx_x_x______xx__x_x_.2.cs:
// Windows/PreferencesWindow.cs, of ChangeLogWindow.cs: Desktop/WhatsNewPopup.cs, of __xxxx___x_xxx___xx_____.3.cs:
// FocusInterfaceSelectProperties.cs) name it ThemeColors and its members Text (5), DisabledText (5),
// PopupBackground (2) and SecondaryText (1). Its other members have no clear readable twin and stay unwritten.
using Xwt.Drawing;
using WelreLio.Widgets;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public static class _x_x_xx_x__xx___x_xxx_
    {
        public static Color Text => ThemeColors.Text;
        public static Color PopupBackground => ThemeColors.PopupBackground;
    }
}
