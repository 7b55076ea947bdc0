/*
 * Opens the export dialog with either the app's current brain selection or a selection rented from
 * the pool that holds only this brain. A rented selection is released when the dialog closes,
 * while the app's own selection is left alone.
 */
using WelreLio;
using WelreLio.BrainModel;
using ValviDex.Brains;
using ValviDex.WelreLioWindows.ExportActivity;
using Xwt;

namespace ValviDex.Logic.BrainContextualMenuEntries
{
    [BrainContextualMenuEntryMetadata("Brain.Export")]
    public class ExportBrainEntry : BrainContextualMenuEntry
    {
        public override bool IsVisible(MenuEntryContext context)
        {
            // Hidden for the new-brain placeholder and for brains the user cannot edit.
            return HasBrain && !Brain.IsNewBrainPlaceholder && CanEdit;
        }

        protected override void Execute(MenuEntryContext context)
        {
            // Records whether this entry rented the selection, so that the Closed handler releases
            // only a selection this entry owns.
            bool setSelectionOnClose;
            Selection selection;

            var brainItem = Brain;
            if (DesktopApp.SelectedBrains != null)
            {
                setSelectionOnClose = false;
                selection = DesktopApp.SelectedBrains;
            }
            else
            {
                setSelectionOnClose = true;
                // Rented from the shared pool and filled with just the clicked brain. It must go
                // back to the pool through Release in the Closed handler.
                selection = Services.Pools.Rent<Selection>();
                selection.Add(brainItem, null);
            }

            var dialog = new ExportDialog(selection);
            dialog.Closed += (object sender, System.EventArgs e) =>
            {
                if (setSelectionOnClose)
                    selection.Release(false);
            };

            dialog.Run(ContextualMenuEntry.MainWindow);
        }
    }
}
