/*
 * Toggles the PDF thumbnail strip and saves the new state to the configuration, so later viewers
 * can start with the same setting.
 */
using WelreLio.Controls;
using WelreLio.Interfaces;

namespace WelreLio.Commands.Pdf;

[Command("Pdf.Thumbnails")]
public class PdfThumbnailsCommand : PdfCommand
{
    protected override void ExecutePdfCommand(CommandArgs args)
    {
        _PdfViewer!.ShowThumbnails = !_PdfViewer.ShowThumbnails;
        // The configuration is read back from the viewer after the toggle, which keeps the saved
        // value equal to what is shown.
        TheWorld.Configuration.PdfShowThumbnails = _PdfViewer.ShowThumbnails;
    }

    public override bool IsChecked(CommandArgs args)
    {
        // Checked only while a viewer exists and shows thumbnails.
        return (_PdfViewer != null && _PdfViewer.ShowThumbnails);
    }
}
