/*
 * Defines the NotesTheme.Paste command, which pastes a previously copied notes theme into the
 * active notes.
 */
using WelreLio.Commands;

namespace WelreLio.Desktop.Options
{
    [CommandName("NotesTheme.Paste")]
    public class PasteNotesCommand : NotesThemeCommand
    {
        /// <summary>
        /// Enabled only when notes exist and a copied theme is held. The base class's parameter
        /// Source test does not apply here.
        /// </summary>
        public override bool CanExecute(CommandParameter parameter)
            => Notes?.GetCopiedTheme() != null;
        
        public override void ExecuteNotesAction()
        {
          Notes.PasteTheme();
        }
    }
}
