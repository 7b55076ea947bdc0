/*
 * Switches the PDF viewer to fit-page zoom and stores that choice in the configuration so the zoom
 * mode persists.
 */
using WelreLio.Controls;
using WelreLio.Interfaces;

namespace WelreLio.Commands.Pdf;

[Command("Pdf.FitPage")]
public class PdfFitPageCommand : PdfCommand
{
    protected override void ExecutePdfCommand(CommandArgs args)
    {
        // Setting the viewer first and then the configuration keeps the displayed zoom and the
        // saved zoom in step.
        _PdfViewer!.FitPage = true;
        TheWorld.Configuration.PdfZoom = PdfZoom.FitPage;
    }

    public override bool IsChecked(CommandArgs args)
    {
        return (_PdfViewer != null && _PdfViewer.FitPage);
    }

    public override bool IsVisible(CommandArgs args)
    {
        return WelreLio.Core.Current.PdfHasFocus;
    }

    /// <summary>
    /// The command is shown, checkable and checked only while a PDF has focus.
    /// </summary>
    public override bool Checkable => WelreLio.Core.Current.PdfHasFocus;

    public override bool Checked => WelreLio.Core.Current.PdfHasFocus;
}
