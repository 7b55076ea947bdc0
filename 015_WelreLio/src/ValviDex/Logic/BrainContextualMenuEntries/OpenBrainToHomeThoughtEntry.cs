/*
 * Opens the selected brain in the current tab after resetting its active thoughts. The entry is
 * shown and enabled only when a brain is selected, no brain is open, and the brain is not the
 * placeholder. Nothing happens unless EnsureBrainAvailable returns true.
 */
using System.Collections.Generic;

namespace ValviDex.Logic.BrainContextualMenuEntries
{
    [BrainContextualMenuEntryMetadata("Brain.OpenBrainToHomeThought")]
    public class OpenBrainToHomeThoughtEntry : BrainContextualMenuEntry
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
                // The reset runs before OpenBrain, so the brain opens with its active thoughts
                // already reset. The cast gives the null argument the List<Guid> parameter type.
                Services.BrainServices.ResetActiveThoughts(Brain.BrainId, Brain.AccessorId, (List<System.Guid>)null);
                DesktopApp.Tabs.OpenBrain(Brain);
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
