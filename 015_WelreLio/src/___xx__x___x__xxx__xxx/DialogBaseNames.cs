// Join: this folder's dialog bases, declared nowhere. Token alignment of their dialogs with the readable twins pairs
// _x____xx_xx_xxx__xxxx_x_ with DialogBase (ReportOptionsDialog.cs against Dialogs/ErrorReportDialog.cs 90%: its button
// call is SetButtons) and __x_xx_x_xx_x_____x__x with the button dialog DialogWindow (AddManagerDialog.cs against
// Desktop/ExistingCorticesForm.cs 95%, _xxxx___x_xx____x_xxxxx_.cs against Desktop/SearchWebDialog.cs 95%: the default
// button and its label/action, a labelled button with its action). They derive from those classes and hand the calls on.
namespace WelreLio.___xx__x___x__xxx__xxx
{
    public class _x____xx_xx_xxx__xxxx_x_ : WelreLio.Dialogs.DialogBase
    {
        public void _x__x__x_x__xxx______x_x(string defaultLabel, params string[] otherLabels) => SetButtons(defaultLabel, otherLabels);
        protected Xwt.Button ___xx_x___x__xxxxx__x_x_ => OkButton;
    }
}
