/*
 * Puts the PDF viewer into fit-page mode and saves FitPage as the zoom setting, so the choice is
 * kept in settings.
 */
using WelreLio.Core;

namespace WelreLio.Actions.Applications
{
    [BrainActionInfo("Pdf.FitPage")]
    public class FitPageToWindow : PdfAction
    {
        protected override void OnExecute(BrainActionContext context)
        {
            PdfViewer.FitToPage = true;
            DesktopApp.Settings.PdfZoom = PdfZoomMode.FitPage;
        }

        public override bool IsChecked(BrainActionContext context)
        {
            return PdfViewer != null && PdfViewer.FitToPage;
        }

        /// <summary>
        /// The action, its toolbar icon and its toolbar label appear only while a PDF is shown.
        /// </summary>
        public override bool IsVisible(BrainActionContext context)
        {
            return ApplicationViewState.IsPdfShown;
        }

        public override bool ShowToolbarItemIcon => ApplicationViewState.IsPdfShown;

        public override bool ShowToolbarItemText => ApplicationViewState.IsPdfShown;
    }
}
