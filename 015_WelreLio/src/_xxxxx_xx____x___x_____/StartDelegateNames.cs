// Gap: names of this namespace that the macOS start (005 AppDelegate.2.cs) and the files here use and that no file
// declares, written from those callers: the application-wide mouse events that the front end's event monitors raise
// (a popup subscribes to the left-button press, with the screen point), and the context a command is invoked in,
// made from where it is invoked (menu, toolbar, shortcut ...); and the key windows' share of a pressed key.
using System;
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public static class ApplicationMouseEvents
    {
        // the left button went down somewhere in the application's windows
        public static event EventHandler<ApplicationMouseEventArgs> __x_xxxx__x____xx___xx_;

        // the left button came up somewhere in the application's windows
        public static event EventHandler<ApplicationMouseEventArgs> LeftButtonReleased;

        // the left button went down at this screen point (inWindow: the press hit one of the application's windows)
        public static void __x_xx___x__x_____x_xx__(Point location, bool inWindow)
        {
            __x_xxxx__x____xx___xx_?.Invoke(null, new ApplicationMouseEventArgs(location.X, location.Y));
        }

        // the left button came up at this screen point
        public static void __xx_xxx__x_xxx_xxx___xx(Point location, bool inWindow)
        {
            LeftButtonReleased?.Invoke(null, new ApplicationMouseEventArgs(location.X, location.Y));
        }
    }

    // a mouse event's screen point
    public class ApplicationMouseEventArgs : EventArgs
    {
        public ApplicationMouseEventArgs(double x, double y)
        {
            _xxxx_xx_xx___x_x_xxx_xx = x;
            _xx____x__x_x__x____xxxx = y;
        }

        public double _xxxx_xx_xx___x_x_xxx_xx { get; }

        public double _xx____x__x_x__x____xxxx { get; }
    }

    // where a command is invoked from
    public enum __x_x__x_xxxxx__x__xx_
    {
        Windows,
        ___x____x_x_xxxx_xxx_x_x,
        __x_x_x___xx__xxxx______,
        _x____xx_x_x____x_xxxx__,
    }

    // the context a command is invoked in
    public partial class _xx_xx___x_xxxxx_xx__x__
    {
        public _xx_xx___x_xxxxx_xx__x__(__x_x__x_xxxxx__x__xx_ source)
        {
            Source = source;
        }

        public __x_x__x_xxxxx__x__xx_ Source { get; }
    }

    // the key windows' share of a pressed key, which the start's key monitor asks first (004 Main.ki.cs ShortcutBlocker.IsBlocked:
    // a key it takes goes to no shortcut): the key router of the windows of the UI that the start runs (WelreLio.Desktop's
    // DesktopApp; its key windows, Desktop/AppWindow.cs, register with WindowKeyRouter): Escape closes the top popup or
    // cancels the running operation, and the key window in front takes the key
    public static class ShortcutBlocker
    {
        public static bool HandleKey(KeyboardKey key) => WelreLio.Desktop.WindowKeyRouter.HandleKey(key);
    }

    // the desktop's environment, which the UI registration (DesktopServiceRegistrar.cs) registers as a singleton; it stands
    // nowhere, under this name or the names the other copies of the registration give it, and no file reads a member of it
    public class __x_xx____xx_x_xx_xx___x
    {
    }
}

// Namespaces that the UI registration (DesktopServiceRegistrar.cs) imports and that no file declares: declared here,
// empty, so that its imports resolve (no code in WelreLio.Sys or CalsaVia names Xwt or Application by a qualified name).
namespace CalsaVia.Application { }
namespace WelreLio.Sys.Xwt { }
