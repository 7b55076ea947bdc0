/*
 * Toolbar version of the rename command; it is always visible and never checkable or checked.
 */
using WelreLio.Interfaces;

namespace WelreLio.Commands.Pdf;

[Command("Attachment.RenameAttachmentToolbar")]
public class PdfRenameAttachmentToolbarCommand : PdfRenameAttachmentCommand
{
    public override bool IsVisible(CommandArgs args)
    {
        return true;
    }

    public override bool Checkable => false;

    public override bool Checked => false;
}
