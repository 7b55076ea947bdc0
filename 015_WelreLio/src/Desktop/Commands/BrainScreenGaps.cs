// Gap: the brain screen's side of the desktop's commands (HideBrain, OpenBrainInNewTab, OpenBrainInNewTabUnselected,
// OpenBrainInNewWindow, OpenBrainToHomeThought ...: [CommandDescriptor] classes that override IsEnabledInternal /
// IsVisibleInternal / RunInternal (BrainScreen) and read Brain, RemoteBrainAccess, BrainsOpener, MenuCommand.IsBrainOpen);
// declared nowhere. The chosen brain and the window that opens brains are the ones the brain-list commands of
// WelreLio.Commands use (IListedBrain, IBrainDesktop: CanOpenBrain, Tabs, OpenInNewWindow); the brain screen hands
// itself, its chosen brain and its window in. Run through the command manager, a command asks the screen's rules
// (CanExecute, IsVisible) and runs on the screen (ExecuteCore).
using System;
using WelreLio.Commands;

namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        /// <summary>The brain chosen on the brain screen, or open in the window in front; null when none is.</summary>
        public static WelreLio.Core.Brain Brain { get; set; }

        /// <summary>The brain's active thought (the thought commands act on it).</summary>
        public static WelreLio.Core.Model.Thought ActiveThought => Brain?.ActiveThought;

        public static bool HasActiveThought => ActiveThought != null;

        public static WelreLio.Core.Brain ActiveBrain => Brain;

        public static bool HasBrain => Brain != null;

        /// <summary>A thought is chosen in the brain (the attachment commands add to it).</summary>
        public static bool IsThoughtSelected => HasActiveThought;

        /// <summary>The window that opens the chosen brain (in a tab, a new window) and shows the brain list.</summary>
        public static IBrainDesktop BrainsOpener { get => WelreLio.Commands.BrainCommand.ActiveDesktop; set => WelreLio.Commands.BrainCommand.ActiveDesktop = value; }

        /// <summary>The chosen brain can be reached on the server.</summary>
        protected static bool RemoteBrainAccess => Brain != null && Brain.HasRemoteAccess;

        public virtual bool HideMenuCommand => true;

        public virtual bool CommandAlwaysAvailable => true;

        public virtual bool IsEnabledInternal(BrainScreen brainScreen) => true;

        public virtual bool IsVisibleInternal(BrainScreen brainScreen) => true;

        public virtual bool IsVisibleInFloatingMenuInternal(BrainScreen brainScreen) => IsVisibleInternal(brainScreen);

        protected virtual void RunInternal(BrainScreen brainScreen)
        {
        }
    }

    /// <summary>The commands of the brain screen as some copies name them (MenuCommand.IsBrainOpen ...).</summary>
    public abstract class MenuCommand : AppCommand
    {
        /// <summary>The brain screen in front; null while none is.</summary>
        public static BrainScreen ActiveBrainScreen { get; set; }

        /// <summary>The chosen brain is open already.</summary>
        public static bool IsBrainOpen => Brain != null && Brain.IsOpen;
    }

    /// <summary>The start window's screen that lists the brains.</summary>
    public class BrainScreen
    {
    }
}
