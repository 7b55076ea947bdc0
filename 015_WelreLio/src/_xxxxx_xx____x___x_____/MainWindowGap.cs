// Gap: this folder's main window as CommandHandler use it (the window in front, and a new one); declared nowhere under
// this name. It is the UI's main window, built as _xxxx__x_xxx_x_x_x___x__/DesktopMainWindow.cs (the window manager
// of Desktop/WindowManager.cs): this folder's unbuilt users call on it what the built window holds (the window in front,
// the open windows, a new window for a user, the brain in front, closing them all), the conditions take it as the window
// they read, and the macOS start (005 AppDelegate.2.cs, its readable older twin 004 Main.ki.cs AppController.MainWindow)
// asks it for what the main window's versions hold (Desktop/MainWindow.cs, GUI/MainWindow.cs: OpenFiles and OpenUrl stand
// there as WindowManager.OpenFiles and HandleLink do in the built one's twin). So the name is that window's (the alias
// below), and its members of this folder hand on to the built window's:
// - the window in front and a new one (Current, CreateWithBrain); the files handed to the app (OpenFiles: a brain file or
//   archive to its import, the rest added for the user in front, whose brains sync two seconds after the last) and a link
//   to the app (OpenUrl: HandleLink, a link to a thought opening it in the window that shows its brain);
// - whether the window is hidden (IsHidden, GUI/MainWindow.cs: not shown), the brain view it shows (BrainView) with the canvas
//   the brain is drawn on (Canvas), and, when the application is deactivated, the edits pending in the brain view in front
//   are committed (OnApplicationDeactivated: Desktop/MainWindow.cs CommitEdits, GUI/MainWindow.cs DeactivateCurrent);
// - its active panel (ActivePanel: the brain the conditions read, with the widget that takes the keyboard in it,
//   FocusTarget, and whether that has it, HasFocus; FocusTarget is the panel's text entry, as the start reads it): the
//   built window's tabs hold no such panel (the dialog and search panels its twin hangs on a tab are not built), so none.
global using _xx_x___xxx__x_x_x_xx_x_ = WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow;
using System;

namespace WelreLio._xxxxx_xx____x___x_____
{
    using MainWindow = WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow;

    public static class MainWindowNames
    {
        extension(MainWindow)
        {
            /// <summary>The main window in front; null while none is open.</summary>
            public static MainWindow Current => MainWindow.Current;

            /// <summary>Opens a new main window for the user (the one signed in when none is given).</summary>
            public static MainWindow __xxx_xx_________x_x_xx_(Guid? userId) => MainWindow.CreateForUser(userId);

            /// <summary>Files handed to the app (opened with it, dropped on its icon).</summary>
            public static void OpenFiles(string[] files) => MainWindow.OpenFiles(files);

            /// <summary>A link handed to the app.</summary>
            public static bool OpenUrl(string url) => MainWindow.HandleLink(url);

            /// <summary>The application was deactivated: the edits pending in the window in front are committed.</summary>
            public static void OnApplicationDeactivated() => MainWindow.Current?.BrainView?.CommitEdits();
        }

        extension(MainWindow window)
        {
            /// <summary>The window is hidden.</summary>
            public bool IsHidden => !window.Visible;

            /// <summary>The brain view the window shows; null while none is open.</summary>
            public WelreLio.BrainView BrainView => window.BrainView;

            /// <summary>The window's active panel: none (see above).</summary>
            public MainWindowPanel ActivePanel => null;
        }
    }

    /// <summary>The window's active panel: the brain it shows, as the conditions read it, and the text entry that takes the
    /// keyboard in it.</summary>
    public class MainWindowPanel : WelreLio.WelreLioContext.BrainContext
    {
        /// <summary>The panel has the keyboard (its focus target has it).</summary>
        public bool HasFocus => FocusTarget.HasFocus;

        /// <summary>The widget that takes the keyboard in the panel.</summary>
        public _xxx_x____xxxxxx_x_x_x_x.SearchTextEntry FocusTarget { get; set; }
    }

    public static class MainWindowBrainViewNames
    {
        extension(WelreLio.BrainView view)
        {
            /// <summary>The canvas the brain is drawn on.</summary>
            public Xwt.Canvas Canvas => view.Canvas;
        }
    }
}

namespace WelreLio._xxxxx_xx____x___x_____._xxx_x____xxxxxx_x_x_x_x
{
    /// <summary>The single-line text entry of this folder's panels and toolbars (its search and replace fields, created as
    /// (mode, ...) in the unbuilt NotesToolbar.cs and _x___xx_xxxx__xx_xxxxxx_.cs; readable twin: SearchTextEntry of
    /// Desktop/Xwt/Notes/NoteHtmlViewer.cs), declared nowhere; the start focuses it as a panel's focus target.</summary>
    public class SearchTextEntry : Xwt.TextEntry
    {
    }
}
