// Gap: this folder's main window as its command handler (___x_x_x____x___xxx_x_, twin of _xxxxx_xx____x___x_____/CommandHandler.cs)
// uses it (the window in front, and a new one); declared nowhere under this name, as the main windows of the other scrambled folders (their
// MainWindowGap.cs files); its fullest copy (_xxxx__x_xxx_x_x_x___x__/DesktopMainWindow.cs) is not built. Only the
// members this folder's built files call.
using System;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    public partial class _x___x__x_xxx_xxx__x__xx : Xwt.Window
    {
        /// <summary>The main window in front; null while none is open.</summary>
        public static _x___x__x_xxx_xxx__x__xx Current { get; private set; }

        /// <summary>Opens a new main window; it becomes the one in front until it closes.</summary>
        public static _x___x__x_xxx_xxx__x__xx CreateForUser(Guid? userId)
        {
            var window = new _x___x__x_xxx_xxx__x__xx();
            window.Closed += (sender, e) =>
            {
                if (Current == window)
                    Current = null;
            };
            Current = window;
            return window;
        }
    }
}
