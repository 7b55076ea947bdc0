/*
 * Tagged "NotesTheme.Paste", the action applies a previously copied notes theme through Notes.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [WelreLio.CommandName("NotesTheme.Paste")]
    public class PasteNotesThemeCommand : WelreLio.Desktop.Options.NotesThemeCommand
    {
        public override bool CanExecute(CommandParameter context)
        {
            // A null Notes or no copied theme both disable the command, and the null-conditional
            // prevents an exception.
            return null != Notes?.GetCopiedTheme();
        }

        public override void ExecuteNotesAction()
        {
            Notes.PasteTheme();
        }
    }
}
