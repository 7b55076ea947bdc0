// Gap: the base of the brain-list commands of WelreLio.Desktop.BrainCommands ([CommandName("Brain.OpenBrainInNewTab")]
// class ... : BrainCommand) with the brain they are for and the workspace they open it in (Brain, HasBrain,
// IsBrainWindow, Workspace.PrepareBrain, Workspace.Tabs, Workspace.BrainList ...); declared nowhere. The chosen brain, the
// workspace and the brain-window flag are the ones of the brain-list commands (WelreLio.Commands: IListedBrain,
// IBrainDesktop, BrainCommand.SelectedBrain / ActiveDesktop, Command.IsBrainViewActive): the brain list hands its chosen
// brain in once, the workspace window hands itself in.
using WelreLio.Commands;

namespace WelreLio.Desktop.BrainCommands
{
    public abstract class BrainCommand : AppCommand
    {
        /// <summary>The brain chosen in the brain list, null when none is.</summary>
        public static IListedBrain SelectedBrain { get => WelreLio.Commands.BrainCommand.SelectedBrain; set => WelreLio.Commands.BrainCommand.SelectedBrain = value; }

        public static IBrainDesktop ActiveWorkspace { get => WelreLio.Commands.BrainCommand.ActiveDesktop; set => WelreLio.Commands.BrainCommand.ActiveDesktop = value; }

        protected IListedBrain Brain => SelectedBrain;

        protected bool HasBrain => Brain != null;

        protected IBrainDesktop Workspace => ActiveWorkspace;

        /// <summary>The command is run from a brain's own window rather than from the brain list.</summary>
        protected bool IsBrainWindow => WelreLio.Commands.Command.IsBrainViewActive;

        public virtual bool RequiresOpenBrain => true;

        public virtual bool RequiresSelection => true;
    }
}
