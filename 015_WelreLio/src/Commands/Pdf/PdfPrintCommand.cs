/*
 * Sends the document in the current PDF viewer to print.
 */
using WelreLio.Controls;
using WelreLio.Interfaces;

namespace WelreLio.Commands.Pdf;

[Command("Pdf.Print")]
public class PdfPrintCommand : PdfCommand
{
    protected override void ExecutePdfCommand(CommandArgs args)
    {
        _PdfViewer!.Print();
    }
}
