/*
 * Switches the single NotesLayout setting between Side and Below. It then calls UpdateLayout on
 * each notes panel returned by WindowManager, so those panels follow the new value.
 */
using System;

namespace WelreLio.Desktop.Commands
{
    using Ixlerio;

    [ Command ("Notes.ToggleNotesLayout") ]
    public class ToggleNotesLayoutCommand : AppCommand
    {
        public override bool CanExecute ( CommandContext context )
        {
            return  AppCommand.ActiveNotesPanel != null;
        }

        protected override void OnExecute ( CommandContext context )
        {
            App .Settings.NotesLayout = App .Settings.NotesLayout == PanelLayout.Side ? PanelLayout.Below : PanelLayout.Side;

            foreach ( NotesPanel notesPanel in WindowManager .GetNotesPanels (  Guid.Empty  ) )
            {
                notesPanel .UpdateLayout();
            }
        }
    }
}
