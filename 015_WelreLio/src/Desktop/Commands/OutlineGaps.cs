// Gap: BrainCommand.IsOutlineActive and BrainCommand.Outline (View.CollapseAll of CollapseAllCommand.2.cs), declared
// nowhere. Its twin CollapseAllCommand.cs (the same command, token for token) names them DesktopCommand.HasPlex and
// DesktopCommand.Plex: the outline is the plex of the brain in front, the one the actions drive (ActionBase.Brain).
namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        public static bool IsOutlineActive => WelreLio.Desktop.Actions.ActionBase.Brain?.IsPlexActive == true;

        public static WelreLio.Desktop.Actions.IActionPlex Outline => WelreLio.Desktop.Actions.ActionBase.Brain?.Plex;
    }
}
