// Gap: the command base of WelreLio.Commands ([Command("Brain.OpenBrainInNewTab")] class ... : BrainCommand, its static
// view state Command.IsBrainViewActive) and the brain commands' base with the brain chosen in the brain list and the
// desktop they open it in (Brain, HasBrain, Desktop.CanOpenBrain, Desktop.Tabs, Desktop.BrainList ...); declared nowhere. The brain list
// hands in its chosen brain, the desktop window hands itself in.
using System;
using System.Collections.Generic;

namespace WelreLio.Commands
{
    public abstract class Command
    {
        /// <summary>A brain's view is the active view (the brain-list commands are off there).</summary>
        public static bool IsBrainViewActive { get; set; }

        public virtual bool IsUndoable => true;

        public virtual bool RecordsInHistory => true;

        public virtual bool IsEnabled(CommandContext context) => true;

        public virtual bool IsVisible(CommandContext context) => true;

        public virtual bool IsChecked(CommandContext context) => false;

        /// <summary>The menus' text of the command: the name it is marked with ([Command("Brain.OpenBrainInNewTab")]).</summary>
        public virtual string GetTitle(CommandContext context) => AppCommand.GetName(GetType());

        /// <summary>The keys and gestures bound to the command (the menus show the first key binding).</summary>
        public List<IInputBinding> InputBindings { get; } = new List<IInputBinding>();

        /// <summary>Runs the command when it is enabled; answers whether it ran.</summary>
        public bool Run(CommandContext context)
        {
            if (!IsEnabled(context))
                return false;
            Execute(context);
            return true;
        }

        protected abstract void Execute(CommandContext context);
    }

    public abstract class BrainCommand : Command
    {
        /// <summary>The brain chosen in the brain list, null when none is.</summary>
        public static IListedBrain SelectedBrain { get; set; }

        public static IBrainDesktop ActiveDesktop { get; set; }

        protected IListedBrain Brain => SelectedBrain;

        protected bool HasBrain => Brain != null;

        protected IBrainDesktop Desktop => ActiveDesktop;
    }

    public interface IListedBrain
    {
        Guid BrainId { get; }

        Guid UserId { get; }

        bool IsOpen { get; }

        /// <summary>The brain is kept on this machine only while the server cannot be reached.</summary>
        bool IsOffline { get; }

        /// <summary>The user can reach the brain on the server.</summary>
        bool HasRemoteAccess { get; }
    }

    public interface IBrainDesktop
    {
        IBrainDesktopTabs Tabs { get; }

        /// <summary>The desktop's list of brains (hidden ones marked).</summary>
        IBrainDesktopList BrainList { get; }

        /// <summary>The launcher's list of brains (the brain screen's).</summary>
        IBrainLauncher Launcher { get; }

        /// <summary>Gets the brain ready to open (downloads or upgrades it); answers whether it can be opened.</summary>
        bool CanOpenBrain(Guid userId, Guid brainId, bool silent);

        void OpenInNewWindow(IListedBrain brain, object location, object bounds);
    }

    public interface IBrainLauncher
    {
        /// <summary>The brain is shown in the list (it is not hidden).</summary>
        bool IsShowing(IListedBrain brain);

        /// <summary>Reads the brains and their marks again.</summary>
        void Update();
    }

    public interface IBrainDesktopTabs
    {
        void OpenInNewTab(IListedBrain brain, bool select);

        /// <summary>Opens the brain in the current tab.</summary>
        void Open(IListedBrain brain);
    }

    public interface IBrainDesktopList
    {
        bool IsHidden(IListedBrain brain);

        /// <summary>Shows the list again with the brains' current marks.</summary>
        void Refresh();
    }
}
