/*
 * Offers a menu command that reopens the current brain through the brain manager and records it in
 * the recent-brains list. It is enabled only for a non-local, writable brain, and because
 * IsVisible mirrors IsEnabled it is hidden rather than greyed out.
 */
using Xwt;

namespace WelreLio.Desktop.Commands;

[Command("Brain.OpenBrainToHomeThought")]
public class OpenBrainToHomeThoughtCommand : BrainCommand
{
    public override bool IsEnabled(CommandContext context)
    {
        return HasBrain && !CommandBase.IsLocalBrain &&
               !CurrentBrain.IsReadOnly;
    }

    public override bool IsVisible(CommandContext context)
    {
        return IsEnabled(context);
    }

    protected override void Execute(CommandContext context)
    {
        // OpenBrain and MarkOpened run only when PrepareBrainOpen returns true. Otherwise the
        // command does nothing.
        if (Program.PrepareBrainOpen(CurrentBrain.BrainId, CurrentBrain.Location, false))
        {
            App.BrainManager.OpenBrain
                (CurrentBrain.Location, CurrentBrain.BrainId, null);
            Program.RecentBrains.MarkOpened(CurrentBrain);
        }
    }

    public override bool ShowInToolbar => false;
    public override bool ShowInContextMenu => false;
}
