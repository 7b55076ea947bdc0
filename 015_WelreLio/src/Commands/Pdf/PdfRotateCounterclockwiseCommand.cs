/*
 * Rotates the current PDF viewer's pages counterclockwise on each run.
 */
using WelreLio.Controls;
using WelreLio.Interfaces;

namespace WelreLio.Commands.Pdf;

[Command("Pdf.RotateCounterclockwise")]
public class PdfRotateCounterclockwiseCommand : PdfCommand
{
    protected override void ExecutePdfCommand(CommandArgs args)
    {
        _PdfViewer!.RotateCounterclockwise();
    }
}
