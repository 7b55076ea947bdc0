// Join: the app class of this folder, _x_xxx____x___x__x_____x (its own files _x_xxx____x___x__x_____x.cs / .2.cs are not
// built yet), as the spinner _xxxxx_xxxxxxxxx_x_x_xx.cs reads it.
// ._xxxxxx_x__x_xxxxxxxx_x is the app's window manager (App.WindowManager, the dialogs' DialogManager). (The six dialog calls
// the folder's dialog base made on it went in session 21 with that base, a copy of Dialogs/DialogBase.cs.) On it the spinner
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
    }
}
