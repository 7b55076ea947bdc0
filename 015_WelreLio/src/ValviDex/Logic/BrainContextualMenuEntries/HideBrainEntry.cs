/*
 * Checkable menu command that toggles a brain's hidden flag in the preferences. It then updates
 * the brain list and refreshes the brains panel so the change shows at once.
 */
namespace ValviDex.Logic.BrainContextualMenuEntries
{
    [BrainContextualMenuEntryMetadata("Brain.HideBrain")]
    public class HideBrainEntry : BrainContextualMenuEntry
    {
        public override bool IsVisible(MenuEntryContext context)
        {
            return HasBrain;
        }

        public override bool IsEnabled(MenuEntryContext context)
        {
            return HasBrain;
        }

        public override bool IsChecked(MenuEntryContext context)
        {
            // The check reads hidden state from the whole brain object, while the toggle below
            // writes it by brain id and accessor id.
            return DesktopApp.Current.IsHiddenBrain(Brain);
        }

        protected override void Execute(MenuEntryContext context)
        {
            Services.Preferences.ToggleHiddenBrain(Brain.BrainId, Brain.AccessorId);
            DesktopApp.Current.UpdateBrainList();
            DesktopApp.Current.BrainsPanel.Refresh();
        }
    }
}
