// Gap: the brain menu's commands of WelreLio.Desktop.BrainCommands ([BrainMenuId("Brain.RemoveBrainIcon")] class ... :
// ABrainExplorerMenuCommand) and their base ABrainMenuCommand (IsEnabled / IsVisible / Execute on a BrainMenuCommandContext,
// the brain explorer in front, ActiveExplorer.Brain), the brain chosen in the brain list (BrainList.SelectedBrain) and a
// brain's connection (Connection.Kind: Common.BrainConnection.ConnectionKind.Local); declared nowhere. Run through the
// command manager, a brain menu command answers its rules and runs on the brain menu's context.
namespace WelreLio.Desktop.BrainCommands
{
    public abstract class ABrainMenuCommand : AppCommand
    {
        /// <summary>The brain explorer in front (its open brain); null while none is.</summary>
        public static IBrainExplorer ActiveExplorer { get; set; }

        public virtual bool IsEnabled(BrainMenuCommandContext context) => true;

        public virtual bool IsVisible(BrainMenuCommandContext context) => true;

        protected virtual void Execute(BrainMenuCommandContext context)
        {
        }

        public override bool CanExecute(CommandContext context) => IsEnabled(new BrainMenuCommandContext());

        public override bool IsVisible(CommandContext context) => IsVisible(new BrainMenuCommandContext());

        protected override void Execute(CommandContext context) => Execute(new BrainMenuCommandContext());
    }

    public class BrainMenuCommandContext : CommandContext
    {
    }

    public interface IBrainExplorer
    {
        WelreLio.Model.Brain Brain { get; }
    }

    public static class BrainList
    {
        /// <summary>The brain chosen in the brain list; null when none is.</summary>
        public static WelreLio.Model.Brain SelectedBrain { get; set; }
    }
}

namespace WelreLio.Desktop.Common
{
    public class BrainConnection
    {
        public enum ConnectionKind
        {
            Local,
            Cloud,
            RemoteClient,
        }

        public ConnectionKind Kind { get; set; }
    }
}
