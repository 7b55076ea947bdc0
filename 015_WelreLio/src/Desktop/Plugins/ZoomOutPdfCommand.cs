/*
 * Zooms the PDF viewer out and saves the resulting scale as a custom zoom setting.
 */
namespace WelreLio.Desktop.Plugins;

[KeyCommand("Pdf.ZoomOut")]
public class ZoomOutPdfCommand : PdfCommand {
	protected override void CallPdf(CommandContext context) {
        PdfViewer.ZoomOut();
        Services.Settings.PdfZoomMode = PdfZoomMode.Custom;
        Services.Settings.PdfZoom = PdfViewer.CurrentScale;
    }
}
