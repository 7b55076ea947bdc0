/*
 * Opens a theme menu popup for the active view. The command is enabled only when a brain view is
 * present and online. The popup is kept in a field that each run replaces.
 */
using WelreLio.Model;

namespace WelreLio.Commands
{
    [Handle("Brain.Theme")]
    public class Theme : AbstractCommand
    {
        private MenuPopup _menuCommand;

        public override bool CanExecute(CommandContext commandContext)
        {
            return HasBrainView && ((BrainView)ActiveView).IsOnline();
        }

        protected override void DoExecute(CommandContext context)
        {
            _menuCommand = new MenuPopup(ActiveView, MenuPopup.MenuType.Theme, null);
            _menuCommand.Execute(ParentWindow);
        }
    }
}
