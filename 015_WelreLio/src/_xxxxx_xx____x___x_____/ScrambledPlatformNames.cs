// Join: the app class of this folder, _x_xxx____x___x__x_____x (its own files _x_xxx____x___x__x_____x.cs / .2.cs are not
// built), as this folder's files read it.
// .WindowManager is the app's window manager (App.WindowManager, the dialogs' DialogManager). (The six dialog calls
// the folder's dialog base makes on it are not joined: that base is listed out as a copy of Dialogs/DialogBase.cs.)
// .IsDarkMode is DesktopApp.IsDarkMode.
// The spinner _xxxxx_xxxxxxxxx_x_x_xx.cs is Widgets/BusySpinner.cs under other names (a 20x20 canvas, twelve spokes of
// rising alpha turning once in 3 seconds on the animation clock, white in dark mode): listed out, with its clock calls on
// the window manager; its name is not joined here, as every caller of it is listed out too.

namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class _x_xxx____x___x__x_____x
    {
        internal static global::WelreLio.DialogManager WindowManager => global::WelreLio.App.WindowManager;

        internal static bool IsDarkMode => WelreLio.Widgets.DesktopApp.IsDarkMode;
    }
}
