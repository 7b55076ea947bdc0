/*
 * Puts the PDF viewer into fit-width mode and saves FitWidth as the zoom setting; the action shows
 * as checked while the viewer reports fit-width.
 */
using WelreLio.Core;

namespace WelreLio.Actions.Applications
{
    [BrainActionInfo("Pdf.FitWidth")]
    public class FitWidthToWindow : PdfAction
    {
        protected override void OnExecute(BrainActionContext context)
        {
            PdfViewer.FitToWidth = true;
            DesktopApp.Settings.PdfZoom = PdfZoomMode.FitWidth;
        }

        public override bool IsChecked(BrainActionContext context)
        {
            return PdfViewer != null && PdfViewer.FitToWidth;
        }
    }
}
