// Join: this folder's button dialog base _x___x___xx__xx__x_x__xx, declared nowhere. Its dialogs, set against
// their readable twins, pair it with the button dialog (_x____x____xxxx__xx_x_.cs against Dialogs/SelectUserDialog.cs,
// ______x__x__x_xxx____xxx.cs against Dialogs/ChangeBrainKindDialog.cs: ButtonDialog, the DialogWindow of
// Dialogs/), and its calls with that class's: the default button's label/action, the cancel button, a labelled button
// with its action. It derives from DialogWindow and hands them on.
namespace WelreLio.____x_xxx__xxx___x_x_
{
    public class _x___x___xx__xx__x_x__xx : WelreLio.Dialogs.DialogWindow
    {
        public void _xxx__xxx_x__x_x_(System.Action action) => SetDefaultButton(action);
        public void _xxx__xxx_x__x_x_(string text, System.Action action) => SetDefaultButton(text, action);
        public void _xx_xxxxx_x__x_xxxxxxxxx(string text, System.Action action) => AddButton(text, action);
    }
}
