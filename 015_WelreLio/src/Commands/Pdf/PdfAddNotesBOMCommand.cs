/*
 * Offers the notes bill-of-materials action: when enabled it opens a PdfRenameBOMWindow on the
 * current brain, shown with the command's parent window.
 */
using WelreLio.Dialogs;
using WelreLio.Interfaces;

namespace WelreLio.Commands.Pdf;

[Command("Brain.AddNotesBOM")]
public class PdfAddNotesBOMCommand : BrainCommandWithoutParameters
{
    protected override void DoExecuteCommand(CommandArgs args)
    {
        var window = new PdfRenameBOMWindow(BrainCommand.CurrentBrain);
        window.Run(BrainCommand.ParentWindow);
    }

    public override bool DoExecute(CommandArgs args)
    {
        // Enabled only while a brain is open and that brain can be edited.
        return (BrainCommand.IsBrainOpen && IsBrainEditable);
    }
}
