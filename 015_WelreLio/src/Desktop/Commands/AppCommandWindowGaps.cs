// Gap: AppCommand's members for the window in front, named by the main window's commands (the scrambled
// _____xx_xx_x__x_x__xx/*.cs: TargetWindow, _x___xxxx_x_x_xxx____, ________x_x_xxx_x_x__x_) and by their
// readable twins (_CommandsProvider_.cs: TargetWindow; UndoCommand.cs: IsNotesActive, ActiveNotesPanel).
// Joined to what the main window DesktopMainWindow holds: the window in front and the brain view of its tab in front
// (WelreLio.BrainView, which the window names where its scrambled _x___xxx_xxx_x_xx_x___xx.cs, not built, would stand).
using WelreLio._xxxx__x_xxx_x_x_x___x__;

namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        public static DesktopMainWindow TargetWindow => DesktopMainWindow.Current;

        public static WelreLio.BrainView ActiveNotesPanel => DesktopMainWindow.___x___xxxxxx_x_xxx_xx__;

        public static WelreLio.BrainView ________x_x_xxx_x_x__x_ => ActiveNotesPanel;

        public static bool IsNotesActive => ActiveNotesPanel != null;

        public static bool _x___xxxx_x_x_xxx____ => IsNotesActive;
    }
}
