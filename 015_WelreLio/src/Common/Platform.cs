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

        /// <summary>Spacing in a dialog's box and a top margin on its buttons (ErrorReportDialog): its twins (the ErrorReportDialog
        /// copy of _xxx__xx_x_xx__xx___x_x/ and __x_x__xxx_x_______xxx_/ReportDialog.cs) ask IsWindows and IsMac at those places.</summary>
        public static bool NeedsBoxSpacing => IsWindows;
        public static bool NeedsButtonTopMargin => IsMac;
    }
}
