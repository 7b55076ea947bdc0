// Join: this folder's dialog bases, declared nowhere. Their dialogs, set against the readable twins, pair
// ___xxx___x____xxx__xx_x with DialogBase (BrainPropertiesWindow.cs against Dialogs/AboutPage.cs, ButtonDialog.cs
// against Dialogs/ButtonDialog.cs: its default button, accept action, button row and result) and
// _x__xx__xx______x_xx_xxx with the OK/cancel button dialog (OptionsDialog.cs against Dialogs/OptionsDialog.2.cs:
// the default button's label/action, the cancel button, a labelled button with its action; Dialogs/DialogWindow.cs is
// the built button dialog). They derive from DialogWindow (DialogBase with the button calls) and hand them on.
namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    // (its default button, accept action, button row and result names are those of this folder's ButtonDialog.cs, listed
    // out as a copy of _xx__xxx_x__x__xxx_xx_xx/_x___x_xx_x_xxxxx_xx_xx.cs; no built file here uses them)
    public class ___xxx___x____xxx__xx_x : WelreLio.Dialogs.DialogWindow
    {
    }
}
