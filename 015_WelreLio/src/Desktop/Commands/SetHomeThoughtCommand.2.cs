/*
 * Enables making the active thought the brain's home thought only when that is meaningful, then
 * delegates the change to the active window.
 */
using WelreLio.Model;
using static WelreLio.Common.ThoughtModel;

namespace WelreLio.Desktop.Commands;

[Command("Brain.SetHomeThought")]
public class SetHomeThoughtCommand : AppCommand
{    
    public override bool CanExecute(CommandContext context)
    {
        // All conditions must hold: a normal-kind active thought, an editable brain, a thought
        // that is not forgotten, ACType 0, and a thought that is not already home.
        if (AppCommand.HasActiveThought && ((Thought)AppCommand.ActiveThought).Kind == ThoughtKind.Normal && AppCommand.CanEditBrain)
        {
            if (!((Thought)AppCommand.ActiveThought).ForgottenDateTime.HasValue && ((Thought)AppCommand.ActiveThought).ACType == 0)
            {
                if (((ThoughtEntity)(Thought)AppCommand.ActiveThought).Id != ((BrainData)AppCommand.ActiveBrain).Entry.HomeThoughtId)
                {
                    return true;
                }
            }
        }
        // Any failed condition falls through to here.
        return false;
    }

    protected override void Execute(CommandContext context)
    {
        AppCommand.ActiveWindow.SetActiveThoughtAsHome();
    }
}
