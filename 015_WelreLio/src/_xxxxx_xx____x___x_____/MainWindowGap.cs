// Gap: this folder's main window as CommandHandler use it (the window in front, and a new one); declared nowhere under
// this name, its fullest copy (_xxxx__x_xxx_x_x_x___x__/__xx_x__xx____x___x_____.cs) is not built yet. Only the
// members this folder's built files call (and the brain the CursorInTable and ThoughtFocused conditions read).
// Also what the macOS start (005 AppDelegate.2.cs) asks of it, named by its readable older twin (004 Main.ki.cs
// AppController.MainWindow) and written from the main window's readable versions (Desktop/MainWindow.cs, GUI/MainWindow.cs,
// not built): whether the window is hidden (IsHidden), the brain view it shows (BrainView, the built WelreLio.BrainView) with
// the canvas the brain is drawn on (Canvas), its active panel (ActivePanel: the brain the conditions read, with the widget
// that takes the keyboard in it, FocusTarget, and whether that has it, HasFocus; FocusTarget is the panel's text entry,
// as the start reads it), and, when the application is deactivated, the edits pending in the window in front are
// committed (OnApplicationDeactivated: Desktop/MainWindow.cs CommitEdits, GUI/MainWindow.cs DeactivateCurrent).
using System;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class _xx_x___xxx__x_x_x_xx_x_ : Xwt.Window
    {
        /// <summary>The main window in front; null while none is open.</summary>
        public static _xx_x___xxx__x_x_x_xx_x_ _xx_xx__x__x_x_x___xx_x { get; private set; }

        /// <summary>Opens a new main window; it becomes the one in front until it closes.</summary>
        public static _xx_x___xxx__x_x_x_xx_x_ __xxx_xx_________x_x_xx_(Guid? userId)
        {
            var window = new _xx_x___xxx__x_x_x_xx_x_();
            window.Closed += (sender, e) =>
            {
                if (_xx_xx__x__x_x_x___xx_x == window)
                    _xx_xx__x__x_x_x___xx_x = null;
            };
            _xx_xx__x__x_x_x___xx_x = window;
            return window;
        }

        /// <summary>The window's active panel: the brain shown in it, as the conditions read it (CursorInTableCondition; its
        /// twin in ValviDex/Keyboard reads the same chain on WelreLioContext.Brain); null while none is open.</summary>
        public MainWindowPanel __xx_x_xxxx_xx_x_xxx___x { get; set; }

        /// <summary>The window is hidden (GUI/MainWindow.cs IsHidden: the window manager's hidden state of the window).</summary>
        public bool ___x_x_xx__xx_x___x___x_ => !Visible;

        /// <summary>The brain view the window shows; null while none is open.</summary>
        public WelreLio.BrainView _xx_x_x__xxxxxxx { get; set; }

        /// <summary>The application was deactivated: the edits pending in the window in front are committed.</summary>
        public static void ___xxxxxxx_x_xxx_x_()
        {
            _xx_xx__x__x_x_x___xx_x?._xx_x_x__xxxxxxx?.CommitEdits();
        }
    }

    /// <summary>The window's active panel: the brain it shows, as the conditions read it, and the text entry that takes the
    /// keyboard in it.</summary>
    public class MainWindowPanel : WelreLio.WelreLioContext.BrainContext
    {
        /// <summary>The panel has the keyboard (its focus target has it).</summary>
        public bool _x_xx____x_x__xxxxxxx_xx => _x__xxxxx__xxx__xx__x_xx.HasFocus;

        /// <summary>The widget that takes the keyboard in the panel.</summary>
        public _xxx_x____xxxxxx_x_x_x_x.__x_xx_xxxx__x__xx__xxx _x__xxxxx__xxx__xx__x_xx { get; set; }
    }

    public static class MainWindowBrainViewNames
    {
        extension(WelreLio.BrainView view)
        {
            /// <summary>The canvas the brain is drawn on.</summary>
            public Xwt.Canvas _x_xxxxx___x_x_xx___ => view.Canvas;
        }
    }
}

namespace WelreLio._xxxxx_xx____x___x_____._xxx_x____xxxxxx_x_x_x_x
{
    /// <summary>The single-line text entry of this folder's panels and toolbars (its search and replace fields, created as
    /// (mode, ...) in the unbuilt NotesToolbar.cs and _x___xx_xxxx__xx_xxxxxx_.cs; readable twin: SearchTextEntry of
    /// Desktop/Xwt/Notes/NoteHtmlViewer.cs), declared nowhere; the start focuses it as a panel's focus target.</summary>
    public class __x_xx_xxxx__x__xx__xxx : Xwt.TextEntry
    {
    }
}
