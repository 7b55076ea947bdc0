// Join: this folder names its main window _x__x__x___x_x__xxxx_x: AppCommandController presents the one in front or opens
// a new one (its twin Desktop/ExternalCommandHandler.cs calls them App.MainWindow / App.CreateMainWindow). Declared nowhere
// under this name; the main window of _xxxxx_xx____x___x_____ (whose built CommandHandler has the same branches) holds
// both: hand on to it. The folder's files take it as a window (ParentWindow as ...), so it is one. Declared in this
// namespace, it comes before the tree-wide alias of this name to WelreLioContext.
using System;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class _x__x__x___x_x__xxxx_x : Xwt.Window
    {
        /// <summary>The main window in front; null while none is open.</summary>
        public static Xwt.Window MainWindow => _xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.Current;

        /// <summary>Opens a new main window.</summary>
        public static Xwt.Window CreateMainWindow(Guid? userId) => _xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.CreateForUser(userId);
    }
}
