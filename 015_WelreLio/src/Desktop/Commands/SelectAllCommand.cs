/*
 * Selects all in the focused notes editor when there is one. When no panel is active, its editor
 * is not focused, or TrySelectAll returns false, it selects all in the main window instead.
 */
namespace WelreLio.Desktop.Commands
{
    using Ixlerio;

    [ Command ("Edit.SelectAll") ]
    public class SelectAllCommand : AppCommand
    {
        public override bool CanExecute ( CommandContext context )
        {
            return  AppCommand.ActiveBrain == null || !AppCommand.ActiveBrain .IsEditingText;
        }

        protected override void OnExecute ( CommandContext context )
        {
            NotesPanel notesPanel = AppCommand.ActiveNotesPanel;

            if ( notesPanel != null && notesPanel .IsEditorFocused && notesPanel .Editor .TrySelectAll () )
            {
                return;
            }

            App .MainWindow .SelectAll ();
        }
    }
}
