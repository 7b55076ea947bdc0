// Join: this folder's dialog window base __x_x_xxxxxxxxx__xxx_x_x, declared nowhere. Its windows, set against
// their readable twins, pair it with the dialog window base (__x____xxx_xx____xxx_x__.cs against Desktop/PreferencesWindow.2.cs:
// DialogWindowBase, whose built twin Preferences/PreferencesWindow.3.cs derives from DialogWindow and sets CloseAction
// where this one sets EscapeAction; _x___x_xx_x_xxxxx_xx_xx.cs against Dialogs/ChoiceDialog.cs: its default button,
// accept action, button row and result). It derives from DialogWindow and hands those names on.
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class __x_x_xxxxxxxxx__xxx_x_x : WelreLio.Dialogs.DialogWindow
    {
        protected Xwt.Button __xx_xxxx__xx__x_xx_xx_x { get => DefaultButton; set => DefaultButton = value; }
        protected System.Action _xxxx_x_xx_xx_x_xx__x { get => DefaultAction; set => DefaultAction = value; }
        protected System.Collections.Generic.List<Xwt.Button> _x__x_xxxxx_x_x_x_x__x => Buttons;
        protected string __x__xx_xxxxx____xxx__x_ { get => result; set => result = value; }
    }
}
