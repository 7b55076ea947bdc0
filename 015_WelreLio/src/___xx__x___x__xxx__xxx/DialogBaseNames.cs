// Join: this folder's dialog base, declared nowhere. Token alignment of its dialogs with the readable twins pairs
// _x____xx_xx_xxx__xxxx_x_ with DialogBase (ReportOptionsDialog.cs against Dialogs/ErrorReportDialog.cs 90%: its button
// call is SetButtons). It derives from that class and hands the calls on. (The folder's button dialog base, joined
// here to DialogWindow as well, went in session 21: every dialog on it is listed as a copy.)
namespace WelreLio.___xx__x___x__xxx__xxx
{
    public class _x____xx_xx_xxx__xxxx_x_ : WelreLio.Dialogs.DialogBase
    {
        public void _x__x__x_x__xxx______x_x(string defaultLabel, params string[] otherLabels) => SetButtons(defaultLabel, otherLabels);
    }
}
