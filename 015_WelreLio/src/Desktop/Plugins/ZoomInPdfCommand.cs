/*
 * Zooms the PDF viewer in and saves the resulting scale as a custom zoom setting.
 */
namespace WelreLio.Desktop.Plugins;

[KeyCommand("Pdf.ZoomIn")]
public class ZoomInPdfCommand : PdfCommand {
	protected override void CallPdf(CommandContext context) {
        PdfViewer.ZoomIn();
        Services.Settings.PdfZoomMode = PdfZoomMode.Custom;
        Services.Settings.PdfZoom = PdfViewer.CurrentScale;
    }
}
