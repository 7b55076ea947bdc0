// Gap: the command base of WelreLio.Commands ([Command("Brain.OpenBrainInNewTab")] class ... : BrainCommand, its static
// view state Command.IsBrainViewActive) and the brain commands' base with the brain chosen in the brain list and the
// desktop they open it in (Brain, HasBrain, Desktop.CanOpenBrain, Desktop.Tabs, Desktop.BrainList ...); declared nowhere. The brain list
// hands in its chosen brain, the desktop window hands itself in. The brain-list commands of WelreLio.Desktop.BrainCommands
// read this one chosen brain and desktop under the names they call.
// Brain.OpenBrain (OpenBrain.cs) reads where the chosen brain is kept (Brain.Location: LocalOnly, Synced, ServerOnly, the
// values it, DeleteBrain.cs and BrainAccessEdit.cs compare against), the base's menu caption (base.GetCaption) and the app's
// brain downloads (AppServices.BrainDownloads.IsDownloading): a brain kept on the server only cannot be opened while it is
// being downloaded. Whoever downloads brains hands its downloads in, as the desktop hands itself in.
// The command base is the desktop's command base under another name: the project writes Brain.OpenBrain as a command
// too ([CommandName("Brain.OpenBrain")] class OpenBrainCommand : BrainCommand in Desktop/BrainCommands/OpenBrainCommand.cs, whose
// built siblings Brain.OpenBrainInNewTab ... are AppCommands; [CommandDescriptor("Brain.OpenBrain")] class OpenBrain : CommandBase in
// Desktop/Commands/OpenBrain.cs, on IsEnabledInternal), and these brain-list commands' twins are those AppCommands. So a command
// here is an AppCommand: the command manager holds it by its id and runs it (Run) when it is enabled.
using System;
using System.Collections.Generic;

namespace WelreLio.Commands
{
    public abstract class Command : AppCommand
    {
        /// <summary>A brain's view is the active view (the brain-list commands are off there).</summary>
        public static bool IsBrainViewActive { get; set; }

        public override bool IsUndoable => true;

        public virtual bool RecordsInHistory => true;

        public override bool IsEnabled(CommandContext context) => true;

        /// <summary>The menus' text of the command: the name it is marked with ([Command("Brain.OpenBrainInNewTab")]).</summary>
        public override string GetTitle(CommandContext context) => AppCommand.GetName(GetType());

        /// <summary>The menu item's text: the text the menu gives, else the command's title.</summary>
        protected virtual string GetCaption(int index, string defaultText = null) => defaultText ?? GetTitle(null);

        protected abstract override void Execute(CommandContext context);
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

    /// <summary>A brain as the brain list shows it; the one chosen brain of the brain-list commands and of
    /// WelreLio.Desktop.BrainCommands.</summary>
    public interface IListedBrain
    {
        Guid BrainId { get; }

        Guid UserId { get; }

        bool IsOpen { get; }

        /// <summary>Where the brain is kept: on this machine, on both, or on the server only (value chosen here: a brain
        /// the list holds is kept on this machine unless its entry says otherwise).</summary>
        BrainLocation Location => BrainLocation.LocalOnly;
    }

    /// <summary>The window that shows the brain list and opens its brains; the one desktop of the brain-list commands
    /// and of WelreLio.Desktop.BrainCommands (Workspace), with the names each of them calls.</summary>
    public interface IBrainDesktop
    {
        IBrainDesktopTabs Tabs { get; }

        /// <summary>The desktop's list of brains (hidden and favourite ones marked).</summary>
        IBrainDesktopList BrainList { get; }

        /// <summary>Gets the brain ready to open (downloads or upgrades it); answers whether it can be opened.</summary>
        bool CanOpenBrain(Guid userId, Guid brainId, bool silent);

        void OpenInNewWindow(IListedBrain brain, object location, object bounds);

        bool PrepareBrain(Guid userId, Guid brainId, bool silent) => CanOpenBrain(userId, brainId, silent);

        void OpenInNewWindow(IListedBrain brain) => OpenInNewWindow(brain, null, null);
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

        bool IsFavorite(Guid brainId);

        /// <summary>Reads the brains and their marks again.</summary>
        void Reload();

        IBrainListFilter Filter { get; }
    }

    public interface IBrainListFilter
    {
        /// <summary>Shows or hides the list's brains by the filter's rules (hidden brains among them).</summary>
        void Apply();
    }

    /// <summary>Where a brain of the brain list is kept.</summary>
    public enum BrainLocation
    {
        LocalOnly,
        Synced,
        ServerOnly
    }

    /// <summary>The brains being downloaded from the server.</summary>
    public interface IBrainDownloads
    {
        bool IsDownloading(IListedBrain brain);
    }

    /// <summary>The app's services as the brain-list commands name them.</summary>
    public static class AppServices
    {
        /// <summary>The app's brain downloads, handed in by whoever downloads brains.</summary>
        public static IBrainDownloads BrainDownloads { get; set; }
    }
}
