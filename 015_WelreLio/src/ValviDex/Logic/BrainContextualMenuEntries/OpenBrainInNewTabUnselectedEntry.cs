/*
 * Works like the new-tab entry but passes false to OpenBrainInNewTab. Its visibility matches the
 * other open commands, but IsEnabled always returns false, so the entry can be shown yet never
 * enabled.
 */
namespace ValviDex.Logic.BrainContextualMenuEntries
{
    [BrainContextualMenuEntryMetadata("Brain.OpenBrainInNewTabUnselected")]
    public class OpenBrainInNewTabUnselectedEntry : BrainContextualMenuEntry
    {
        public override bool IsVisible(MenuEntryContext context)
        {
            return HasBrain && !ContextualMenuEntry.IsBrainOpen && !Brain.IsNewBrainPlaceholder;
        }

        public override bool IsEnabled(MenuEntryContext context)
        {
            return false;
        }

        protected override void Execute(MenuEntryContext context)
        {
            // Opening still requires EnsureBrainAvailable to return true for this brain.
            if (DesktopApp.EnsureBrainAvailable(Brain.AccessorId, Brain.BrainId, false))
            {
                DesktopApp.Tabs.OpenBrainInNewTab(Brain, false);
            }
        }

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
