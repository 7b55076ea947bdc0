// Join: this folder's colour class _x__xx__xx__xxxx_xx__x_ (36 files, declared nowhere) is the theme colours class
// ThemeColors: its users' readable twins pair the class with ThemeColors (44 places)
// and its members with ThemeColors' colours: _x__xx_x____x___x____xx_ with Foreground (5), _x__x_x_x_xxx___xx_x___ with
// SecondaryText (3), _x__xxxxxx_xx__x_x___xx_ with Separator (3), _x_x___x_xxxxx__x_x_x_xx with PanelBackground (2),
// ___xx___xxxxx_xx__x____ with ToolbarBackground (2) and _xxx_xxxx_x__x_xx_x__ with ContrastFallback (2). Its other
// members have no clear readable twin and stay unwritten, but for the two fills of RoundedPopupWindow.cs's background
// when it is given none (the macOS one _xx_xxxx_x_x_xxx______xx, the other platforms' _x_x_____xx__xxxxxx__xx, also the
// fill of the rounded box of ___x_xx___x___xxxxxx_xx.cs): no file names them readably, so chosen here: the window
// background on macOS (Desktop/Colors.cs gives the window background its own macOS value), the popup background elsewhere.
// The month calendar CalendarCanvas.cs draws with six more (no version of it is readable, so chosen here from its use):
// its text (header, arrows, weekdays) the theme's text, day names and other months' days the disabled text, weekends the
// secondary text, the selected day filled with the accent and its number on the background colour, today outlined in the accent.
using Xwt.Drawing;
using WelreLio.Widgets;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public static class _x__xx__xx__xxxx_xx__x_
    {
        public static Color _x__x_x_x_xxx___xx_x___ => ThemeColors.SecondaryText;
        public static Color _x__xxxxxx_xx__x_x___xx_ => ThemeColors.Separator;
        public static Color _x_x___x_xxxxx__x_x_x_xx => ThemeColors.PanelBackground;
        public static Color _xx_xxxx_x_x_xxx______xx => ThemeColors.WindowBackground;
        public static Color _x_x_____xx__xxxxxx__xx => ThemeColors.PopupBackground;
        public static Color _xx___x___x__x___xx_xx_ => ThemeColors.Text;
        public static Color ___xxx_xx__x__x_x_xxx_ => ThemeColors.DisabledText;
        public static Color _x___x__x_xxxxx___x_x_xx => ThemeColors.SecondaryText;
        public static Color _x_xxxxxx_xxxx_x____x_x_ => ThemeColors.Accent;
        public static Color _xxxxx_x_x_x_xx_xx__x__x => ThemeColors.Background;
        public static Color _______x___x___xxx_xxx_ => ThemeColors.Accent;
    }
}
