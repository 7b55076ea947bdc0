/*
 * Opens the access-editing dialog for the selected brain, modal to the main window. The entry is
 * shown for any brain that is not local and is enabled whenever a brain is present.
 */
using WelreLio.BrainModel;
using ValviDex.Brains;
using ValviDex.WelreLioWindows.EditBrainAccessesActivity;

namespace ValviDex.Logic.BrainContextualMenuEntries
{
    [BrainContextualMenuEntryMetadata("Brain.EditBrainAccess")]
    public class EditBrainAccessEntry : BrainContextualMenuEntry
    {
        protected override void Execute(MenuEntryContext context)
        {
            var dialog = new EditBrainAccessesDialog(Brain);
            dialog.Run(ContextualMenuEntry.MainWindow);
        }

        public override bool IsVisible(MenuEntryContext context)
        {
            return HasBrain && Brain.Location != BrainLocation.Local;
        }

        public override bool IsEnabled(MenuEntryContext context)
        {
            return HasBrain;
        }
    }
}
