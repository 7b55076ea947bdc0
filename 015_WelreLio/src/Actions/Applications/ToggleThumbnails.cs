/*
 * Turns the PDF viewer's thumbnail panel on or off and saves the new state to settings. The value
 * is read back from the viewer so the saved setting matches the viewer.
 */
namespace WelreLio.Actions.Applications
{
    [BrainActionInfo("Pdf.Thumbnails")]
    public class ToggleThumbnails : PdfAction
    {
        protected override void OnExecute(BrainActionContext context)
        {
            PdfViewer.ShowThumbnails = !PdfViewer.ShowThumbnails;
            DesktopApp.Settings.PdfShowThumbnails = PdfViewer.ShowThumbnails;
        }

        public override bool IsChecked(BrainActionContext context)
        {
            return PdfViewer != null && PdfViewer.ShowThumbnails;
        }
    }
}
