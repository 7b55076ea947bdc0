// Join: the platform test this folder's files call as ____xx__xxxx_xx__x____xx (30 files, declared nowhere) is PlatformInfo:
// the readable twins write "PlatformInfo.IsWindows || PlatformInfo.IsMac && OSVersion.Major >= 14" (Desktop/DialogBase.cs)
// where _x_x_xx__x__x_x___x__x.cs has ____x_xxx_xxxxxx__x_x_x_ || _xx____xx_xxxx__xx__x__x, and "IsMac ? 5 : 10" for the
// popup gaps of ColorPopup.cs; the folder-name limit "____x_xxx_xxxxxx__x_x_x_ ? 50 : 100" of __x_xx___x__xxx____xx_.cs is the
// Windows path limit. It hands on to the built WelreLio.Common.PlatformInfo.
namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    public static class ____xx__xxxx_xx__x____xx
    {
        public static bool ____x_xxx_xxxxxx__x_x_x_ => global::WelreLio.Common.PlatformInfo.IsWindows;

        public static bool _xx____xx_xxxx__xx__x__x => global::WelreLio.Common.PlatformInfo.IsMac;
    }
}
