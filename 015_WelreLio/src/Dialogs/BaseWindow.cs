// Gap: the windows and dialogs (Dialogs/BaseDialog.cs, Dialogs/DialogBase.cs, Dialogs/ProgressWindow.cs,
// Preferences/PreferencesWindow.2.cs ...) derive from BaseWindow and register with App.Dialogs, which runs a
// window modally (until it is released) or beside its parent; defined nowhere in the tree.
using System.Collections.Generic;
using Xwt;

namespace WelreLio
{
    public class BaseWindow : Window
    {
        /// <summary>What Escape does in this window (the front end's key handling runs it).</summary>
        public System.Action CloseAction { get; set; }

        /// <summary>The window that keeps this one from showing; none unless a subclass says so.</summary>
        protected virtual Window GetBlockingDialog() => null;

        /// <summary>While this window shows, the rest of the program takes no input (a blocking dialog says so).</summary>
        public virtual bool ShouldBlockUI => false;

        /// <summary>The user may resize the window (SplashScreen, PopupWindow say so).</summary>
        public virtual bool AllowResize => Resizable;

        public virtual bool IsResizable => _xx_xxxx_xx__xx__x_;

        /// <summary>IsResizable as the preferences window of _x_x_x_________xx_____x overrides it (Preferences/PreferencesWindow.5.cs
        /// overrides IsResizable at its place).</summary>
        public virtual bool _xx_xxxx_xx__xx__x_ => AllowResize;

        /// <summary>The window's place and size are kept between runs; a popup's are not.</summary>
        public virtual bool PersistsBounds => true;

        /// <summary>The window runs modally (BlockingDialog).</summary>
        public virtual bool IsModalDialog => false;

        protected virtual void OnBeforeShow()
        {
        }

        protected virtual void ReleaseResources()
        {
        }

        public void EnsureOnScreen(Screen screen)
        {
            var area = screen.VisibleBounds;
            var location = Location;
            location.X = System.Math.Max(area.Left, System.Math.Min(location.X, area.Right - Width));
            location.Y = System.Math.Max(area.Top, System.Math.Min(location.Y, area.Bottom - Height));
            Location = location;
        }
    }

    public static partial class App
    {
        public static DialogManager Dialogs { get; } = new DialogManager();
    }

    public class DialogManager
    {
        readonly List<Window> modal = new List<Window>();

        /// <summary>Nothing in the tree asks for the registered dialogs yet, so none are kept.</summary>
        public void Register(Window dialog)
        {
        }

        public void RunModal(Window window, Window parent)
        {
            modal.Add(window);
            if (parent != null)
                parent.Sensitive = false;
            // Headless: the work queued while it shows runs now; a dialog nobody answers is hidden
            // unanswered, as Xwt's own Dialog.Run does.
            window.Show();
            Application.MainLoop();
            if (modal.Contains(window) && window.Visible)
                window.Hide();
            if (parent != null)
                parent.Sensitive = true;
            modal.Remove(window);
        }

        public void ReleaseModal(Window window) => modal.Remove(window);

        /// <summary>An error message with its details (DistribHelpers, when a link or file can't be opened).</summary>
        public void ShowError(string title, string message) => MessageDialog.ShowError(title, message);

        public void Show(Window window, Widget parent) => window.Show();

        public bool IsMinimized(Window window) => window != null && (window.WindowState == WindowState.Minimized || window.WindowState == WindowState.Iconified);

        public void Restore(Window window) => window.WindowState = WindowState.Normal;

        /// <summary>A window flag the desktop settings (__x_xxxxxx__x__xx____x_.cs) hand on as it is set; nothing reads it yet.</summary>
        public bool __x____xx__xx_x_xxx { get; set; }
    }
}
