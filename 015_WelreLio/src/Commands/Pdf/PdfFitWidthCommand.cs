/*
 * Switches the PDF viewer to fit-width zoom and records that choice as the configured zoom mode.
 */
using WelreLio.Controls;
using WelreLio.Interfaces;

namespace WelreLio.Commands.Pdf;

[Command("Pdf.FitWidth")]
public class PdfFitWidthCommand : PdfCommand
{
    protected override void ExecutePdfCommand(CommandArgs args)
    {
        _PdfViewer!.FitWidth = true;
        TheWorld.Configuration.PdfZoom = PdfZoom.FitWidth;
    }

    public override bool IsChecked(CommandArgs args)
    {
        // Checked only when a viewer exists and reports fit-width.
        return (_PdfViewer != null && _PdfViewer.FitWidth == true);
    }
}
