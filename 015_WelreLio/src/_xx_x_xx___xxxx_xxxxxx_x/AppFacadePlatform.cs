// Gaps: the app facade's platform members, declared nowhere; each joined to what the program already holds.
// App.Platform (19 files: GetScreenBounds(widget) 9 times, Ui/WidgetExtensions.cs ...) is the host platform the widgets
// use (PlatformServices.UiPlatform, Widgets/PlatformIntegration.cs). App.DarkMode / App.IsDarkTheme (Ui/WidgetExtensions.cs,
// DesktopHelpers.cs ...) is the dark theme in force: forced, or the system's. App.WindowManager (Forms/DialogBase.cs:
// Register, RunModal, Show ...) is the window and dialog manager App.Dialogs. App.TempFiles.GetPath(name) (5 files) and
// App.Paths.GetTempFolder() / GetTempFile(name) (9 files) name places in the system's temporary folder.
using System.IO;

namespace WelreLio
{
    public static partial class App
    {
        public static PlatformServices.UiPlatform Platform => PlatformServices.UiPlatform.Instance;

        public static bool DarkMode => ForceDarkTheme || MainWindow.IsDarkTheme();

        public static bool IsDarkTheme => DarkMode;

        public static DialogManager WindowManager => Dialogs;

        public static TempFiles TempFiles { get; } = new TempFiles();

        public static AppFolders Paths => Folders;
    }

    /// <summary>Files the program writes for a moment (an image saved to hand on, a page to show).</summary>
    public class TempFiles
    {
        public string GetPath(string name) => Path.Combine(Path.GetTempPath(), name);
    }
}
