// Gap: the base of the brain-list commands of WelreLio.Desktop.BrainCommands ([CommandName("Brain.OpenBrainInNewTab")]
// class ... : BrainCommand) with the brain they are for and the workspace they open it in (Brain, HasBrain,
// IsBrainWindow, Workspace.PrepareBrain, Workspace.Tabs, Workspace.BrainList ...); declared nowhere. The brain list hands in the brain chosen
// in it, the workspace window hands itself in.
using System;

namespace WelreLio.Desktop.BrainCommands
{
    public abstract class BrainCommand : AppCommand
    {
        /// <summary>The brain chosen in the brain list, null when none is.</summary>
        public static IBrainListEntry SelectedBrain { get; set; }

        public static IBrainWorkspace ActiveWorkspace { get; set; }

        protected IBrainListEntry Brain => SelectedBrain;

        protected bool HasBrain => Brain != null;

        protected IBrainWorkspace Workspace => ActiveWorkspace;

        /// <summary>The command is run from a brain's own window rather than from the brain list.</summary>
        protected bool IsBrainWindow => Workspace != null && Workspace.IsBrainWindow;

        public virtual bool RequiresOpenBrain => true;

        public virtual bool RequiresSelection => true;
    }

    public interface IBrainListEntry
    {
        Guid BrainId { get; }

        Guid UserId { get; }

        bool IsOpen { get; }
    }

    public interface IBrainWorkspace
    {
        bool IsBrainWindow { get; }

        IBrainTabs Tabs { get; }

        /// <summary>The brain list of the window (favourite and hidden brains marked, filtered).</summary>
        IBrainList BrainList { get; }

        /// <summary>Gets the brain ready to open (downloads or upgrades it); answers whether it can be opened.</summary>
        bool PrepareBrain(Guid userId, Guid brainId, bool silent);

        void OpenInNewWindow(IBrainListEntry brain);
    }

    public interface IBrainTabs
    {
        void OpenInNewTab(IBrainListEntry brain, bool select);

        /// <summary>Opens the brain in the current tab.</summary>
        void Open(IBrainListEntry brain);
    }

    public interface IBrainList
    {
        bool IsFavorite(Guid brainId);

        bool IsHidden(IBrainListEntry brain);

        /// <summary>Reads the brains and their marks again.</summary>
        void Reload();

        IBrainListFilter Filter { get; }
    }

    public interface IBrainListFilter
    {
        /// <summary>Shows or hides the list's brains by the filter's rules (hidden brains among them).</summary>
        void Apply();
    }
}
