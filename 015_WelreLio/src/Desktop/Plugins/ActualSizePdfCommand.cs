/*
 * Sets the active PDF viewer to actual size and saves a custom zoom of 1 in the settings.
 */
namespace WelreLio.Desktop.Plugins;

[KeyCommand("Pdf.ActualSize")]
public class ActualSizePdfCommand : PdfCommand {
	protected override void CallPdf(CommandContext context) {
        PdfViewer.IsActualSize = true;
        Services.Settings.PdfZoomMode = PdfZoomMode.Custom;
        Services.Settings.PdfZoom = 1f;
    }

    public override bool IsChecked(CommandContext context) {
        // The menu item is unchecked, with no error, when no viewer is shown.
        return PdfViewer != null && PdfViewer.IsActualSize;
    }
}
