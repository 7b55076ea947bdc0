/*
 * Defines the NotesTheme.PasteColors command, which applies only the colors of a previously copied
 * notes theme to the active notes.
 */
using WelreLio.Commands;

namespace WelreLio.Desktop.Options
{
    [CommandName("NotesTheme.PasteColors")]
    public class PasteColorsNotesCommand : NotesThemeCommand
    {
        /// <summary>
        /// Replaces the base check. Missing notes give false through the null-conditional, and the
        /// parameter's Source is not examined.
        /// </summary>
        public override bool CanExecute(CommandParameter parameter)
            => Notes?.GetCopiedTheme() != null;

        public override void ExecuteNotesAction()
        {
            Notes.PasteThemeColors();
        }
    }
}
