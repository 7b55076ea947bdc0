// Join: this folder's button dialog base __x__xx_x__xxx_x__xxx, declared nowhere. Its dialogs, set against
// their readable twins, pair it with the button dialog of Dialogs/ (WebSearchDialog.cs against Dialogs/SearchFrame.cs:
// DialogWindow; ___xxx__xx_x_xx__x___x__.cs against Desktop/Attachments/AttachmentSearchDialog.cs), and its
// calls with that class's: the default button and its label/action, and a labelled button with its action (Dialogs/
// WebSearchDialog.cs AddCancelButton(label, action) at that place). It derives from DialogWindow and hands them on.
namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class __x__xx_x__xxx_x__xxx : WelreLio.Dialogs.DialogWindow
    {
        protected Xwt.Button __xx__x__xx____xx__xxx { get => DefaultButton; set => DefaultButton = value; }
        public void _x_xx_xx__x_x_____xx_(System.Action action) => SetDefaultButton(action);
        public void _x_xx_xx__x_x_____xx_(string text, System.Action action) => SetDefaultButton(text, action);
        public void _xx_x_x__x_xxx___x__x_x_(string text, System.Action action) => AddButton(text, action);
    }
}
