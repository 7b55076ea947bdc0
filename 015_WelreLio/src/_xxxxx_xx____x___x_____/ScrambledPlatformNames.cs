// Join: the app class of this folder, _x_xxx____x___x__x_____x (its own files _x_xxx____x___x__x_____x.cs / .2.cs are not
// built yet), as the spinner _xxxxx_xxxxxxxxx_x_x_xx.cs and the dialog base _xxx_x_x_xx_xxx__x______.cs read it.
// ._xxxxxx_x__x_xxxxxxxx_x is the app's window manager (App.WindowManager, the dialogs' DialogManager): token alignment of
// the dialog base with its twin Dialogs/BaseDialog.cs (82%) pairs it with App.Dialogs seven times and its calls
// ___xx__xx_xx_x_xxxx__x__ / __xx__x__x___x_x_x_x_x / _xxx___xxxx__xx_x_xx_x / __xx_xx_xxxxxx__x__xxxx_ / _x_x__x_x__x___xxx__xxxx /
// _x_x_xx__xxx_x__xx_x_xx with Register / RunModal / Show / IsMinimized / Restore / ReleaseModal. On it the spinner
// subscribes to and leaves the animation clock (__x___x___x_xx__xx_x_xx / __xxx___xx_____xx_x___x_), as its twin
// _xxxxxx_x_x_____x______/LoadingSpinner.cs (74%) does on that folder's platform; .__xx_x__xx_x_x_xxxx_x___ is
// DesktopApp.IsDarkMode.
using System;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class _x_xxx____x___x__x_____x
    {
        internal static global::WelreLio.DialogManager _xxxxxx_x__x_xxxxxxxx_x => global::WelreLio.App.WindowManager;

        internal static bool __xx_x__xx_x_x_xxxx_x___ => WelreLio.Widgets.DesktopApp.IsDarkMode;
    }

    public static class ScrambledPlatformNames
    {
        public static void __x___x___x_xx__xx_x_xx(this global::WelreLio.DialogManager windows, EventHandler handler) => WelreLio.Widgets.DesktopApp.AnimationTimer.Subscribe(handler);

        public static void __xxx___xx_____xx_x___x_(this global::WelreLio.DialogManager windows, EventHandler handler) => WelreLio.Widgets.DesktopApp.AnimationTimer.Unsubscribe(handler);

        public static void ___xx__xx_xx_x_xxxx__x__(this global::WelreLio.DialogManager windows, Xwt.Window dialog) => windows.Register(dialog);

        public static void __xx__x__x___x_x_x_x_x(this global::WelreLio.DialogManager windows, Xwt.Window dialog, Xwt.Window owner) => windows.RunModal(dialog, owner);

        public static void _xxx___xxxx__xx_x_xx_x(this global::WelreLio.DialogManager windows, Xwt.Window dialog, Xwt.Widget owner) => windows.Show(dialog, owner);

        public static bool __xx_xx_xxxxxx__x__xxxx_(this global::WelreLio.DialogManager windows, Xwt.Window window) => windows.IsMinimized(window);

        public static void _x_x__x_x__x___xxx__xxxx(this global::WelreLio.DialogManager windows, Xwt.Window window) => windows.Restore(window);

        public static void _x_x_xx__xxx_x__xx_x_xx(this global::WelreLio.DialogManager windows, Xwt.Window window) => windows.ReleaseModal(window);
    }
}
