/*
 * Shows or hides the PDF find bar on each run, and reports the action as checked only while the
 * bar exists and is visible.
 */
namespace WelreLio.Actions.Applications
{
    [BrainActionInfo("Pdf.Find")]
    public class Find : PdfAction
    {
        protected override void OnExecute(BrainActionContext context)
        {
            FindBar.IsVisible = !FindBar.IsVisible;
        }

        public override bool IsChecked(BrainActionContext context)
        {
            return FindBar != null && FindBar.IsVisible;
        }
    }
}
