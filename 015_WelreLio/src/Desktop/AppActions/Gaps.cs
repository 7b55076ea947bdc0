// Gap: the bases of the app actions of WelreLio.Desktop.AppActions ([Action("Brain.OpenBrainInNewTab")] class ... :
// BrainAppAction; AppAction.IsBrainOpen) with the brain ("mind") chosen in the brain list and the main window that opens
// it (Mind, HasMind, MainWindow.CanOpenBrain, MainWindow.BrainTabs ...); declared nowhere. The chosen brain, the window and
// the brain-view flag are the ones of the brain-list commands (WelreLio.Commands: IListedBrain, IBrainDesktop,
// BrainCommand.SelectedBrain / ActiveDesktop, Command.IsBrainViewActive): the brain list hands its chosen brain in once.
using System;
using WelreLio.Commands;

namespace WelreLio.Desktop.AppActions
{
    public abstract class AppAction : WelreLio.Desktop.Actions.ActionBase
    {
        /// <summary>The active window shows an open brain (the brain-list actions are off there).</summary>
        public static bool IsBrainOpen { get => WelreLio.Commands.Command.IsBrainViewActive; set => WelreLio.Commands.Command.IsBrainViewActive = value; }

        public virtual bool ShowsWaitCursor => true;

        public virtual bool WaitsForCompletion => true;
    }

    public abstract class BrainAppAction : AppAction
    {
        public static IListedBrain SelectedMind { get => WelreLio.Commands.BrainCommand.SelectedBrain; set => WelreLio.Commands.BrainCommand.SelectedBrain = value; }

        public static IBrainDesktop ActiveMainWindow { get => WelreLio.Commands.BrainCommand.ActiveDesktop; set => WelreLio.Commands.BrainCommand.ActiveDesktop = value; }

        protected IListedBrain Mind => SelectedMind;

        protected bool HasMind => Mind != null;

        protected IBrainDesktop MainWindow => ActiveMainWindow;
    }
}
