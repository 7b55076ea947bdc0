// Join: the main window in front and a new one, as UrlCommandHandler.ShowMainWindow finds them on MainWindowManager
// (declared nowhere); its built twin _xxxxx_xx____x___x_____/CommandHandler.cs (PresentApp, same branches) takes them from
// that folder's main window type, which this hands on to.
using System;

namespace WelreLio.UrlHandling
{
    internal static class MainWindowManager
    {
        public static Xwt.Window MainWindow => WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.Current;

        public static Xwt.Window CreateMainWindow(Guid? userId) => WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.CreateForUser(userId);
    }
}
