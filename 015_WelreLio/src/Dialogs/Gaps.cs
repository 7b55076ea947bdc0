// Gap: the settings the dialogs of WelreLio.Dialogs read as AppSettings (ErrorReportDialog: whether sending error
// reports is turned off) and CloudSettings (CloudAccessDialog: whether cloud access is turned off), declared nowhere;
// inside WelreLio.Dialogs the name AppSettings would otherwise fall on the namespace WelreLio.AppSettings. No stored
// value stands in the tree: they stay false until the program sets them.
namespace WelreLio.Dialogs
{
    public static class AppSettings
    {
        public static bool ReportingDisabled { get; set; }
    }

    public static class CloudSettings
    {
        public static bool IsDisabled { get; set; }
    }
}
