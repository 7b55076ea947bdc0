/*
 * Toolbar version of Show in Folder; it is always visible and never checkable or checked.
 */
using WelreLio.Interfaces;

namespace WelreLio.Commands.Pdf;

[Command("Attachment.ShowInFolderToolbar")]
public class PdfShowInFolderToolbarCommand : PdfShowInFolderCommand
{
    public override bool IsVisible(CommandArgs args)
    {
        return true;
    }

    public override bool Checkable => false;

    public override bool Checked => false;
}
