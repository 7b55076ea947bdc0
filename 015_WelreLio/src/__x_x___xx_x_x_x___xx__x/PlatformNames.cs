// Join: the platform test this folder's files call as ____xx__xxxx_xx__x____xx (30 files, declared nowhere) is PlatformInfo:
// the readable twins write "PlatformInfo.IsWindows || PlatformInfo.IsMac && OSVersion.Major >= 14" (Desktop/DialogBase.cs)
// where _x_x_xx__x__x_x___x__x.cs has IsWindows || IsMac, and "IsMac ? 5 : 10" for the
// popup gaps of ColorPopup.cs; the folder-name limit "IsWindows ? 50 : 100" of __x_xx___x__xxx____xx_.cs is the
// Windows path limit. It hands on to the built WelreLio.Common.PlatformInfo.
namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    public static class ____xx__xxxx_xx__x____xx
    {
        public static bool IsWindows => global::WelreLio.Common.PlatformInfo.IsWindows;

        public static bool IsMac => global::WelreLio.Common.PlatformInfo.IsMac;
    }
}
