// Join: the main window in front and a new one, as UrlCommandHandler.ShowMainWindow finds them on MainWindowManager
// (declared nowhere); its built twin _xxxxx_xx____x___x_____/CommandHandler.cs (PresentApp, same branches) takes them from
// that folder's main window type, which this hands on to.
using System;

namespace WelreLio.UrlHandling
{
    internal static class MainWindowManager
    {
        public static Xwt.Window MainWindow => WelreLio._xxxxx_xx____x___x_____._xx_x___xxx__x_x_x_xx_x_._xx_xx__x__x_x_x___xx_x;

        public static Xwt.Window CreateMainWindow(Guid? userId) => WelreLio._xxxxx_xx____x___x_____._xx_x___xxx__x_x_x_xx_x_.__xxx_xx_________x_x_xx_(userId);
    }
}
