// Join: the window base of this folder's DialogWindow.cs, _x___xx__xx_xx____x___x, declared nowhere under this name. Token
// alignment of DialogWindow.cs with its twin Dialogs/BaseDialog.cs (79%) pairs it with BaseWindow and the members reached
// through it with BaseWindow's: _xxx_x_x_x_x_x_xxx_x__xx is CloseAction, __xxxx___xx__xxx___xxx_x() GetBlockingDialog(),
// _x___x__x_xxxx____xxxx__() OnBeforeShow(), _xx_xxx_xx__x_xxxxxxx_x(screen) EnsureOnScreen(screen) and _xxxx_x_xx_x_x___x_()
// ReleaseResources(). The app class's __xx_x___xx_____x___x stands where the twin calls App.Dialogs (seven places): the
// window manager, App.WindowManager, whose calls _x_____xx_x_____x_x_x_xx / __x__xx__x__x_xx____x__x / _x__x_x__x__x_xx_x_xx_x /
// _xxxxx_x___xx__x__xxxx_x / _xx____xxxxx_x_xx__x_xx / __xxxx___xxx_x__xxxx__x are Register / RunModal / Show / IsMinimized /
// Restore / ReleaseModal. Its logger's _x_xxx_xx__xxx______x__(message, line) stands where the twin calls Trace.
namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public class _x___xx__xx_xx____x___x : WelreLio.BaseWindow
    {
        protected System.Action _xxx_x_x_x_x_x_xxx_x__xx { get => CloseAction; set => CloseAction = value; }

        protected Xwt.Window __xxxx___xx__xxx___xxx_x() => GetBlockingDialog();

        protected void _x___x__x_xxxx____xxxx__() => OnBeforeShow();

        protected void _xx_xxx_xx__x_xxxxxxx_x(Xwt.Screen screen) => EnsureOnScreen(screen);

        protected void _xxxx_x_xx_x_x___x_() => ReleaseResources();
    }

    public static class ScrambledWindowManagerNames
    {
        public static void _x_____xx_x_____x_x_x_xx(this global::WelreLio.DialogManager windows, Xwt.Window dialog) => windows.Register(dialog);

        public static void __x__xx__x__x_xx____x__x(this global::WelreLio.DialogManager windows, Xwt.Window dialog, Xwt.Window owner) => windows.RunModal(dialog, owner);

        public static void _x__x_x__x__x_xx_x_xx_x(this global::WelreLio.DialogManager windows, Xwt.Window dialog, Xwt.Widget owner) => windows.Show(dialog, owner);

        public static bool _xxxxx_x___xx__x__xxxx_x(this global::WelreLio.DialogManager windows, Xwt.Window window) => windows.IsMinimized(window);

        public static void _xx____xxxxx_x_xx__x_xx(this global::WelreLio.DialogManager windows, Xwt.Window window) => windows.Restore(window);

        public static void __xxxx___xxx_x__xxxx__x(this global::WelreLio.DialogManager windows, Xwt.Window window) => windows.ReleaseModal(window);

        public static void _x_xxx_xx__xxx______x__(this global::WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger logger, string message, int line = 0) => logger.Trace(message, line);
    }
}
