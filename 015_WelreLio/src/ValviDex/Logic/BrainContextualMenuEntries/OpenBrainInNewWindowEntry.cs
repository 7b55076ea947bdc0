/*
 * Opens the selected brain in a separate window once EnsureBrainAvailable returns true. The entry
 * is shown and enabled under the same conditions as the other open commands: a brain is selected,
 * none is open, and it is not the placeholder.
 */
namespace ValviDex.Logic.BrainContextualMenuEntries
{
    [BrainContextualMenuEntryMetadata("Brain.OpenBrainInNewWindow")]
    public class OpenBrainInNewWindowEntry : BrainContextualMenuEntry
    {
        public override bool IsVisible(MenuEntryContext context)
        {
            return HasBrain && !ContextualMenuEntry.IsBrainOpen && !Brain.IsNewBrainPlaceholder;
        }

        public override bool IsEnabled(MenuEntryContext context)
        {
            return IsVisible(context);
        }

        protected override void Execute(MenuEntryContext context)
        {
            if (DesktopApp.EnsureBrainAvailable(Brain.AccessorId, Brain.BrainId, false))
            {
                DesktopApp.OpenBrainInNewWindow(Brain);
            }
        }

        /// <summary>
        /// Each command opens exactly one brain, so multi-selection is refused and the entry stays
        /// out of the toolbar.
        /// </summary>
        public override bool SupportsMultiSelection
        {
            get
            {
                return false;
            }
        }

        public override bool ShowsInToolbar
        {
            get
            {
                return false;
            }
        }
    }
}
