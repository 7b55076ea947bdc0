/*
 * Checkable menu command that toggles whether the selected brain is a favorite in the preferences,
 * then refreshes the brain list. The check mark reads the favorite state by brain id.
 */
using ValviDex.Brains.Accessors;

namespace ValviDex.Logic.BrainContextualMenuEntries
{
    [BrainContextualMenuEntryMetadata("Brain.FavoriteBrain")]
    public class FavoriteBrainEntry : BrainContextualMenuEntry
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
            return DesktopApp.Current.IsFavoriteBrain(Brain.BrainId);
        }

        protected override void Execute(MenuEntryContext context)
        {
            // Preferences are changed first so that the list update below sees the new favorite
            // state.
            Services.Preferences.ToggleFavoriteBrain(Brain.BrainId, Brain.AccessorId);
            DesktopApp.Current.UpdateBrainList();
        }
    }
}
