// Join: this folder's colour class _x__x_xx__xxx_x_xx___ (19 files, declared nowhere) is the theme colours class
// ThemeColors: its users' readable twins pair the class with ThemeColors (38 places)
// and its members with ThemeColors' colours: Separator with Separator (the separator widget
// ToolbarSeparator.cs against ToolbarSeparator / Separator), SecondaryText with SecondaryText (5),
// _x_____xxx__x_x_xx___ with WarningText, _xx___xx_xx__x___x_xxx with ToolbarBackground (5), ___x______xxxxxx_xx_x__ with
// Accent (4) and _x___xxxxxx_xxxx__xxxx_ with Text (5). Its other members have no clear readable twin and stay unwritten.
// (WelreLio._x__x_xx__xxx_x_xx___ stands as an imported namespace, so the class stands in this folder's namespace.)
using Xwt.Drawing;
using WelreLio.Widgets;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public static class _x__x_xx__xxx_x_xx___
    {
        public static Color Separator => ThemeColors.Separator;
        public static Color SecondaryText => ThemeColors.SecondaryText;
    }
}
