// Gap: the kinds a saved report's settings (ReportSettings) keep, declared nowhere: its report type, thought access
// type, sort order, time filter and attachment filter, with only the members ReportSettings names (the sort order and
// access type a new report starts with). The readable reports panel (015 Reports/ReportsPanel.cs) calls them
// ReportType, AttachmentFilter and TimeFilterType.
namespace WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_
{
    public enum ReportType
    {
    }

    public enum ThoughtAccessType
    {
        _x_xx__xxxxxxxx__x_xx_x,
    }

    public enum _xx_xxx_xxxx______x_xxx
    {
        _x_____x__xx___xx_xx___,
    }

    public enum TimeFilterType
    {
    }

    public enum AttachmentFilter
    {
    }
}
