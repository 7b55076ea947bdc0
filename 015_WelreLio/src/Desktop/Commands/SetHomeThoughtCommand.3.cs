/*
 * Makes the active thought the brain's home thought by delegating to Plex.SetHomeThought.
 */
using WelreLio.Core.Model;
using WelreLio.Engine;
using Xwt;

namespace WelreLio.Desktop.Commands;

[Command("Brain.SetHomeThought")]
public class SetHomeThoughtCommand : CommandBase
{
    public override bool IsEnabled(CommandContext context)
    {
        // HasActiveEntity is tested first, so the && chain never reaches the casts without an
        // entity. The command is refused for forgotten thoughts, a nonzero ACType and the thought
        // that is already home.
        if (HasActiveEntity
            && ((Thought)ActiveEntity).Kind == EntityKind.Thought
            && CanEdit
            && ((Thought)ActiveEntity).ForgottenDateTime == null
            && ((Thought)ActiveEntity).ACType == 0
            && ((Thought)ActiveEntity).Id != ((BrainView)ActiveDocument).Brain.HomeThoughtId)
        {
            return true;
        }

        return false;
    }

    protected override void Execute(CommandContext context)
    {
        Plex.SetHomeThought();
    }
}
