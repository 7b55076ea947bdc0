/*
 * Reloads the brains list window's contents. It is always enabled, and does nothing when no brains
 * list window exists.
 */
using WelreLio.Core;

namespace WelreLio.Desktop.Commands
{
    [Command("View.RefreshBrainsList")]
    public class RefreshBrainsListCommand : BrainCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return true;
        }

        protected override void Execute(CommandContext context)
        {
            if (AppWindows.BrainsList != null)
                AppWindows.BrainsList.RefreshList(false);
        }
    }
}
