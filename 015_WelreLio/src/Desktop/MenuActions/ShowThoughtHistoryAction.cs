/*
 * Opens a history window for the plex's active thought, scoped to that thought. Open menus are
 * closed first. The window is placed near the last hit if there is one, otherwise centered, and
 * then kept within the main window's screen.
 */
using WelreLio.Core.Model;
using WelreLio.Desktop.Interface;
using WelreLio.Desktop.Interface.ClassicWindow;
using Xwt;

namespace WelreLio.Desktop.MenuActions
{
    [Register("Thought.ShowThoughtHistory")]
    public class ShowThoughtHistoryAction : MenuAction
    {
        public override bool IsApplicableActionInstance(ActionContext context) =>
            MenuAction.HasSelectedThought;

        protected override void Execute(ActionContext context)
        {
            // Closes any open menus so they do not remain over the new window.
            BrainWorkspace.CloseMenus(false);

            var window =
                new ThoughtHistoryWindow(MenuAction.Owner,
                    MenuAction.Brain, MenuAction.Plex.ActiveThought.Id,
                    HistoryScope.Thought);

            // With no last hit there is nothing to anchor to, so the window falls back to screen
            // center.
            var hit = MenuAction.Plex.LastHit;
            if (hit != null)
                window.PlaceNear(MenuAction.Owner, hit);
            else
                window.CenterOnScreen();
            // Runs after either placement, pulling the window back onto the main window's screen
            // if needed.
            window.KeepOnScreen(MenuAction.MainWindow.Screen);

            window.Show();
        }
    }
}
