// Join: this folder's dialog base, declared nowhere. Its dialogs, set against the readable twins, pair
// _x____xx_xx_xxx__xxxx_x_ with DialogBase (ReportOptionsDialog.cs against Dialogs/ErrorReportDialog.cs: its button
// call is SetButtons). It derives from that class and hands the calls on. (The folder's button dialog base is not
// joined: every dialog on it is listed as a copy.)
namespace WelreLio.___xx__x___x__xxx__xxx
{
    public class _x____xx_xx_xxx__xxxx_x_ : WelreLio.Dialogs.DialogBase
    {
        public void _x__x__x_x__xxx______x_x(string defaultLabel, params string[] otherLabels) => SetButtons(defaultLabel, otherLabels);
    }
}
