// Join: the platform flags that the main window (015 _xxxx__x_xxx_x_x_x___x__/DesktopMainWindow.cs) and 21 other files
// read as ____x__xxxxxxx__xxxx_.IsMac and .IsWindows of this namespace: they are
// PlatformInfo/OS .IsMac and .IsWindows in the main window's readable twins (Desktop/WindowManager.cs, Desktop/MainWindow.cs).
// Declared nowhere under this name, it hands on to the core's built client info: its scrambled version
// ____x___xxxxx_x_xx_xxxx.ApplicationInfo holds the same two flags (the readable WelreLio.Core.ClientInfo holds them
// too, but its type initializer stops on a hidden Guid literal, so no flag of it can be read).
namespace WelreLio._____x__x__x__xxx_______
{
    public static class ____x__xxxxxxx__xxxx_
    {
        public static bool IsMac => global::WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs;

        public static bool IsWindows => global::WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows;
    }
}
