/*
 * Command, enabled only while editing is allowed, that opens the radial menu's add-attachment view
 * using the current radial menu's owner and rectangle.
 */
using WelreLio.VB.Commands.CommandContext;

namespace WelreLio.VB.Commands;

[Command("Attachment.AddAttachment")]
public class Command_AttachmentAddAttachment: Command
{
    public override bool CanExecute(ICommandContext context)
    {
        return CanEdit;
    }

    protected override void Execute(ICommandContext context)
    {
        RadialMenuController val = RadialMenuHost.Current;
        val.ShowAddAttachment(val.Owner, val.RadialMenuRect);
    }
}
