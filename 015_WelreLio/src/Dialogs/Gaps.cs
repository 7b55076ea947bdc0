// Gap: the settings the dialogs of WelreLio.Dialogs read as AppSettings (ErrorReportDialog: whether sending error
// reports is turned off), declared nowhere; inside WelreLio.Dialogs the name would otherwise fall on the namespace
// WelreLio.AppSettings. No stored value stands in the tree: it stays false until the program sets it.
namespace WelreLio.Dialogs
{
    public static class AppSettings
    {
        public static bool ReportingDisabled { get; set; }
    }
}
