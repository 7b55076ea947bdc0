// Gap: the brain screen's side of the desktop's commands ([CommandDescriptor] classes and the scrambled folders' commands that
// override IsEnabledInternal / IsVisibleInternal / RunInternal (BrainScreen) and read Brain, its active thought and
// MenuCommand.ActiveBrainScreen); declared nowhere. The brain screen hands itself and its chosen brain in. Run through
// the command manager, a command asks the screen's rules (CanExecute, IsVisible) and runs on the screen (ExecuteCore).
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

        public virtual bool IsEnabledInternal(BrainScreen brainScreen) => true;

        public virtual bool IsVisibleInternal(BrainScreen brainScreen) => true;

        protected virtual void RunInternal(BrainScreen brainScreen)
        {
        }
    }

    /// <summary>The commands of the brain screen as some copies name them (MenuCommand.IsBrainOpen ...).</summary>
    public abstract class MenuCommand : AppCommand
    {
        /// <summary>The brain screen in front; null while none is.</summary>
        public static BrainScreen ActiveBrainScreen { get; set; }
    }

    /// <summary>The start window's screen that lists the brains.</summary>
    public class BrainScreen
    {
    }
}
