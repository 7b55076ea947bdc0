// Join: this folder's button dialog base __xx__xx___x____x_______, declared nowhere. Its dialogs, set against
// their readable twins, pair it with the button dialog of Dialogs/ (AiQueryMessageBox.cs against Dialogs/SearchFrame.cs:
// DialogWindow; UserPickerDialog.cs against Dialogs/MultipleUsers.cs), and its calls with that class's: the
// default button and its label/action, the cancel button, an extra button, and the result the dialog closes with (the
// names of the folder's own dialog base ___xx_x_x_xxxxx__xxx_x_.cs). It derives from DialogWindow and hands them on.
// The folder's own dialog base ___xx_x_x_xxxxx__xxx_x_.cs is a copy of _xxxxx_xx____x___x_____/_xxx_x_x_xx_xxx__x______.cs
// (the same members under the same names, in another namespace), itself listed as a copy of
// Dialogs/DialogBase.cs; its users are pointed at that one.
global using ___xx_x_x_xxxxx__xxx_x_ = WelreLio.Dialogs.DialogBase;
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class __xx__xx___x____x_______ : WelreLio.Dialogs.DialogWindow
    {
        protected Xwt.Button ___x_xx_x____xx_x_x_xxxx { get => DefaultButton; set => DefaultButton = value; }
        public void _x__xxx___xx_x____x__xxx(System.Action action) => SetDefaultButton(action);
        public void _x__xxx___xx_x____x__xxx(string text, System.Action action) => SetDefaultButton(text, action);
        public void _xxxxx___x_____x__x_x___() => AddCancelButton();
        public void _x_xx___x__xx_xxx_______(string text, System.Action action) => AddButton(text, action);
    }
}
