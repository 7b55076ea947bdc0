/*
 * Tagged "NotesTheme.Copy", the action copies the current theme through the base class's Notes
 * object.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [WelreLio.CommandName("NotesTheme.Copy")]
    public class CopyNotesThemeCommand : WelreLio.Desktop.Options.NotesThemeCommand
    {
        public override void ExecuteNotesAction()
        {
            Notes.CopyTheme();
        }
    }
}
