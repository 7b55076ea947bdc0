/*
 * Opens the find-and-replace dialog on the active brain. The entry is offered only when a brain is
 * open and can be edited.
 */
using WelreLio;
using WelreLio.BrainModel;
using ValviDex.Brains;
using ValviDex.WelreLioWindows.FindAndReplaceActivity;

namespace ValviDex.Logic.BrainContextualMenuEntries
{
    [BrainContextualMenuEntryMetadata("Brain.FindAndReplace")]
    public class FindAndReplaceEntry : BrainContextualMenuEntry
    {
        protected override void Execute(MenuEntryContext context)
        {
            // Uses ActiveBrain rather than Brain, so it acts on the brain that is open, not on a
            // selected list item.
            var dialog = new FindAndReplaceDialog(ContextualMenuEntry.ActiveBrain);
            dialog.Run(ContextualMenuEntry.MainWindow);
        }

        public override bool IsVisible(MenuEntryContext context)
        {
            return ContextualMenuEntry.IsBrainOpen && CanEdit;
        }
    }
}
