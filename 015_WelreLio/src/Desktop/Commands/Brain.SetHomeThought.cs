using WelreLio.Common.Thoughts;
using WelreLio.Core.Model;

namespace WelreLio.Desktop.Commands
{
    [CommandDescription("Brain.SetHomeThought")]
    public class SetHomeThoughtCommand : CommandBase
    {
        public override bool IsEnabled(CommandContext context)
        {
            if (CommandBase.IsThoughtSelected && ((Thought)CommandBase.ActiveThought).Kind == ThoughtKind.Normal && CommandBase.CanEditBrain && !((Thought)CommandBase.ActiveThought).ForgottenDateTime.HasValue && ((Thought)CommandBase.ActiveThought).ACType == ThoughtACType.Normal)
            {
                return ((Thought)CommandBase.ActiveThought).Id != CommandBase.BrainWindow.Brain.HomeThoughtId;
            }

            return false;
        }

        protected override void Execute(CommandContext context)
        {
            CommandBase.MainView.SetActiveThoughtAsHome();
        }
    }
}
