/*
 * Opens the same window as the BrainBox command, but with false as the final flag. It is enabled
 * only when editing is allowed and App.TemplatesAvailable is true.
 */
using WelreLio.VB.Commands.CommandContext;
using WelreLio.VB.Windows;
using Xwt;

namespace WelreLio.VB.Commands;

[Command("Attachment.AddFromTemplate")]
public class Command_AttachmentAddFromTemplate: Command
{
    public override bool CanExecute(ICommandContext context)
    {
        // Template availability is read only when CanEdit holds.
        if (CanEdit)
        {
            return App.TemplatesAvailable;
        }
        return false;
    }

    protected override void Execute(ICommandContext context)
    {
        AddAttachmentFromBrainBoxWindow val = new AddAttachmentFromBrainBoxWindow(AttachmentSource, AppBrainModel, BrainController, false);
        Point point = Desktop.MouseLocation;
        val.X = point.X - val.Width / 2.0;
        val.Y = point.Y - val.Height / 2.0;
        val.ShowAdjacent(ActiveContext.Window.Screen);
        val.Show();
    }
}
