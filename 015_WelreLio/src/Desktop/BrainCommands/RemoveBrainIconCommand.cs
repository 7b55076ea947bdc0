/*
 * Removes the current brain's icon, opening the brain's database before the call and closing it
 * afterwards.
 */
using WelreLio.Model;

namespace WelreLio.Desktop.BrainCommands
{
    [BrainMenuId("Brain.RemoveBrainIcon")]
    public class RemoveBrainIconCommand : ABrainExplorerMenuCommand
    {
        public override bool IsEnabled(BrainMenuCommandContext context)
        {
            return
            HasBrain &&
            !CurrentBrain.IsReadOnly &&
            IsLocalEditableBrain;
        }

        public override bool IsVisible(BrainMenuCommandContext context)
        {
            // Visibility needs the enabled conditions plus a non-empty icon path, so the entry is
            // hidden when the brain has no icon.
            if (!IsEnabled(context))
                return false;

            // Each visibility check opens and closes a freshly resolved database, the same way
            // Execute does.
            var database = App.Services.Resolve<WelreLio.Model.BrainDatabase>();
            database.Open(CurrentBrain);
            bool hasIcon = !string.IsNullOrEmpty(database.GetIconPath());
            database.Close(false);
            return hasIcon;
        }

        protected override void Execute(BrainMenuCommandContext context)
        {
            var database = App.Services.Resolve<WelreLio.Model.BrainDatabase>();
            database.Open(CurrentBrain);
            database.RemoveIcon();
            database.Close(false);
        }
    }
}
