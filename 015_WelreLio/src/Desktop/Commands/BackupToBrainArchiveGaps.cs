// Gap: what the brain commands call and no file declares.
// - AppCommand.MainWindow: the window a command's dialog runs over, the main window (DesktopApp.MainWindow); the brain
//   menu's commands (BrainCommands/BackupBrainCommand.cs, CreateBrainCommand.cs, AssignGuidCommand.cs) read it as
//   ABrainMenuCommand.MainWindow.
namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        public static Xwt.Window MainWindow => WelreLio.Desktop.DesktopApp.MainWindow;
    }
}
