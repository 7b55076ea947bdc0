/*
 * Collapses the whole outline. It is enabled only while the outline is active and reports that it
 * can collapse everything.
 */
using WelreLio.Core;

namespace WelreLio.Desktop.Commands
{
    [Command("View.CollapseAll")]
    public class CollapseAllCommand : BrainCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return BrainCommand.IsOutlineActive && BrainCommand.Outline.CanCollapseAll();
        }

        protected override void Execute(CommandContext context)
        {
            BrainCommand.Outline.CollapseAll();
        }
    }
}
