/*
 * Makes the active thought the brain's home thought. The command is enabled only for a selected,
 * normal-kind thought that is not forgotten, has the normal ACType and belongs to an editable
 * brain. The change itself is handed to the main view.
 */
using WelreLio.Common.Thoughts;
using WelreLio.Core.Model;

namespace WelreLio.Desktop.Commands
{
    [CommandDescription("Brain.SetHomeThought")]
    public class SetHomeThoughtCommand : CommandBase
    {
        public override bool IsEnabled(CommandContext context)
        {
            if (CommandBase.IsThoughtSelected && CommandBase.ActiveThought.Kind == ThoughtKind.Normal && CommandBase.CanEditBrain && !CommandBase.ActiveThought.ForgottenDateTime.HasValue && CommandBase.ActiveThought.ACType == ThoughtACType.Normal)
            {
                // Returns false for a thought that is already home, so the command is not offered
                // for the current home.
                return CommandBase.ActiveThought.Id != CommandBase.BrainWindow.Brain.HomeThoughtId;
            }

            return false;
        }

        protected override void Execute(CommandContext context)
        {
            CommandBase.MainView.SetActiveThoughtAsHome();
        }
    }
}
