// Join: this folder's colour class _x__xx__xx__xxxx_xx__x_ (36 files, declared nowhere) is the theme colours class
// ThemeColors: its users' readable twins pair the class with ThemeColors (44 places)
// and its members with ThemeColors' colours: _x__xx_x____x___x____xx_ with Foreground (5), _x__x_x_x_xxx___xx_x___ with
// SecondaryText (3), Separator with Separator (3), PanelBackground with PanelBackground (2),
// ___xx___xxxxx_xx__x____ with ToolbarBackground (2) and _xxx_xxxx_x__x_xx_x__ with ContrastFallback (2). Its other
// members have no clear readable twin and stay unwritten, but for the two fills of RoundedPopupWindow.cs's background
// when it is given none (the macOS one WindowBackground, the other platforms' PopupBackground, also the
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
        public static Color Separator => ThemeColors.Separator;
        public static Color PanelBackground => ThemeColors.PanelBackground;
        public static Color WindowBackground => ThemeColors.WindowBackground;
        public static Color PopupBackground => ThemeColors.PopupBackground;
        public static Color Text => ThemeColors.Text;
        public static Color DisabledText => ThemeColors.DisabledText;
        public static Color _x___x__x_xxxxx___x_x_xx => ThemeColors.SecondaryText;
        public static Color _x_xxxxxx_xxxx_x____x_x_ => ThemeColors.Accent;
        public static Color Background => ThemeColors.Background;
        public static Color _______x___x___xxx_xxx_ => ThemeColors.Accent;
    }
}
