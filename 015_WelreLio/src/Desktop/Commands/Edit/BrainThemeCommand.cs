/*
 * Opens a brain theme popup in Add mode for the active view, and is enabled only when that view
 * reports a logged-in user.
 */
using WelreLio.Infrastructure;
using WelreLio.Infrastructure.Sys;

namespace WelreLio.Desktop.Commands.Edit
{
    [CommandId("Brain.Theme")]
    public class BrainThemeCommand : CommandHandler
    {
        /// <summary>
        /// Each run replaces this field with a new popup.
        /// </summary>
        BrainThemePopup _popup;

        public override bool IsEnabled(CommandInfo info)
        {
            return IsAvailable && ((BrainView)ActiveView).IsLoggedInUser();
        }

        protected override void Run(CommandInfo info)
        {
            _popup = new BrainThemePopup(ActiveView, BrainThemePopup.Mode.Add, null);
            _popup.Show(OwnerWindow);
        }
    }
}
