// Gap: the bases of the app actions of WelreLio.Desktop.AppActions ([Action("Brain.OpenBrainInNewTab")] class ... :
// BrainAppAction; AppAction.IsBrainOpen) with the brain ("mind") chosen in the brain list and the main window that opens
// it (Mind, HasMind, MainWindow.CanOpenBrain, MainWindow.BrainTabs ...); declared nowhere. The brain list hands in its
// chosen brain, the main window hands itself in and tells whether it shows an open brain.
using System;

namespace WelreLio.Desktop.AppActions
{
    public abstract class AppAction : WelreLio.Desktop.Actions.ActionBase
    {
        /// <summary>The active window shows an open brain (the brain-list actions are off there).</summary>
        public static bool IsBrainOpen { get; set; }

        public virtual bool ShowsWaitCursor => true;

        public virtual bool WaitsForCompletion => true;
    }

    public abstract class BrainAppAction : AppAction
    {
        public static IMind SelectedMind { get; set; }

        public static IBrainMainWindow ActiveMainWindow { get; set; }

        protected IMind Mind => SelectedMind;

        protected bool HasMind => Mind != null;

        protected IBrainMainWindow MainWindow => ActiveMainWindow;
    }

    /// <summary>A brain as the brain list shows it.</summary>
    public interface IMind
    {
        Guid Id { get; }

        /// <summary>The id of the account the brain belongs to.</summary>
        Guid ExternalId { get; }

        bool IsOpen { get; }
    }

    public interface IBrainMainWindow
    {
        IBrainTabStrip BrainTabs { get; }

        /// <summary>Gets the brain ready to open (downloads or upgrades it); answers whether it can be opened.</summary>
        bool CanOpenBrain(Guid brainId, Guid externalId, bool silent);

        void OpenBrainInNewWindow(IMind mind, object location, object bounds);
    }

    public interface IBrainTabStrip
    {
        void OpenBrain(IMind mind, bool select);
    }
}
