/*
 * Toggles the PDF search panel on each run, and reports it as checked while that panel exists and
 * is visible.
 */
using WelreLio.Controls;
using WelreLio.Interfaces;

namespace WelreLio.Commands.Pdf;

[Command("Pdf.Find")]
public class PdfFindCommand : PdfCommand
{
    protected override void ExecutePdfCommand(CommandArgs args)
    {
        _PdfSearchPanel.DoVisible = !_PdfSearchPanel.DoVisible;
    }

    public override bool IsChecked(CommandArgs args)
    {
        // The null check lets the menu be queried before any search panel exists.
        return (_PdfSearchPanel != null && _PdfSearchPanel.DoVisible);
    }
}
