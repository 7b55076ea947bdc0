// Join: this folder's dialog bases, declared nowhere. Token alignment of their dialogs with the readable twins pairs
// ___xxx___x____xxx__xx_x with DialogBase (BrainPropertiesWindow.cs against Dialogs/AboutPage.cs 91%, ButtonDialog.cs
// against Dialogs/ButtonDialog.cs 84%: its default button, accept action, button row and result) and
// _x__xx__xx______x_xx_xxx with the OK/cancel button dialog (OptionsDialog.cs against Dialogs/OptionsDialog.2.cs 89%:
// the default button's label/action, the cancel button, a labelled button with its action; Dialogs/DialogWindow.cs is
// the built button dialog). They derive from DialogWindow (DialogBase with the button calls) and hand them on.
namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class ___xxx___x____xxx__xx_x : WelreLio.Dialogs.DialogWindow
    {
        protected Xwt.Button _x_______xx__x_x__x_xxxx { get => DefaultButton; set => DefaultButton = value; }
        protected System.Action _x__xxxxx____xx_x__xx_ { get => DefaultAction; set => DefaultAction = value; }
        protected System.Collections.Generic.List<Xwt.Button> ____xx__xx____xxxx_x_xxx => Buttons;
        protected string __xxxxxxx_____xx_xx__ { get => result; set => result = value; }
    }
}
