// Gap: the main view and the brain window as Brain.SetActiveThought (Commands/Brain.SetActiveThought.cs) uses them,
// declared nowhere: AppCommand.MainView (the view mode of its state), AppCommand.BrainWindow (ActivateThought) and the
// view modes it compares (WelreLio.Model.Views.ViewMode, a namespace that stands empty). The brain window in front
// hands itself in as both; none is while no brain window is open. Brain.SetHomeThought (Commands/Brain.SetHomeThought.cs)
// reads the window's brain (BrainWindow.Brain: its HomeThoughtId; the brain in front unless the window says otherwise) and
// has the main view make the brain's active thought its home thought (MainView.SetActiveThoughtAsHome).
using System;

namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        public static IMainView MainView { get; set; }

        public static IThoughtActivator BrainWindow { get; set; }
    }

    public interface IMainView
    {
        IMainViewState State { get; }

        void SetActiveThoughtAsHome()
        {
            var brain = AppCommand.Brain;
            if (brain?.ActiveThought != null)
                brain.HomeThoughtId = brain.ActiveThought.Id;
        }
    }

    public interface IMainViewState
    {
        WelreLio.Model.Views.ViewMode ViewMode { get; }
    }

    public interface IThoughtActivator
    {
        /// <summary>Makes the thought the brain's active one (the flag and origin as Brain.SetActiveThought passes them).</summary>
        void ActivateThought(Guid thoughtId, bool select, object origin);

        WelreLio.Core.Brain Brain => AppCommand.Brain;
    }
}

namespace WelreLio.Model.Views
{
    /// <summary>How the main view shows the brain (the modes Brain.SetActiveThought compares; View.Normal sets Normal,
    /// View.Expanded Expanded).</summary>
    public enum ViewMode
    {
        Outline,
        Mindmap,
        Normal,
        Expanded
    }
}
