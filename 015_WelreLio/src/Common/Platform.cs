// Gap: the dialogs and widgets ask Platform.IsMac, IsMacOS, IsWindows, IsLinux which system they run on; declared
// nowhere. It answers as WelreLio.Common.PlatformInfo does for the styled widgets.
using WelreLio.Common;

namespace WelreLio
{
    public static class Platform
    {
        public static bool IsMac => PlatformInfo.IsMac;
        public static bool IsMacOS => PlatformInfo.IsMac;
        public static bool IsWindows => PlatformInfo.IsWindows;
        public static bool IsLinux => PlatformInfo.IsGtk;
    }
}
