/*
 * Defines the NotesTheme.Copy command, which copies the active notes theme through the inherited
 * Notes property.
 */
using WelreLio.Commands;

namespace WelreLio.Desktop.Options
{
    [CommandName("NotesTheme.Copy")]
    public class CopyNotesCommand : NotesThemeCommand
    {

        public override void ExecuteNotesAction() {
           Notes.CopyTheme();
        }
    }
}
