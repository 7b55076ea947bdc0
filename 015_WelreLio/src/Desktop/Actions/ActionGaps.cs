// Gap: what the plain actions of WelreLio.Desktop.Actions reach through ActionBase (Brain, Plex, IsPlexActive in the
// Navigate.* and plex arrow/escape actions; ActiveBrainControl in Edit.CenterSelectionInVisibleArea) and the brain
// menu's item an action is run from (Execute(BrainMenuHierarchyItem)); declared nowhere. The brain window that shows the plex hands itself in
// through ActionBase.Brain; the actions read and drive it through these members only.
using System;

namespace WelreLio.Desktop.Actions
{
    public abstract partial class ActionBase
    {
        /// <summary>The open brain the actions work on; null while no brain window is active.</summary>
        public static IActionBrain Brain { get; set; }

        protected static IActionPlex Plex => Brain?.Plex;

        protected static bool IsPlexActive => Brain != null && Brain.IsPlexActive;

        /// <summary>The control showing the active brain's map; null while none is shown.</summary>
        public static IBrainControl ActiveBrainControl { get; set; }
    }

    public interface IActionBrain
    {
        IActionPlex Plex { get; }

        bool IsPlexActive { get; }

        /// <summary>Back/forward history: Move(+1) goes back, Move(-1) forward.</summary>
        IThoughtHistory History { get; }

        IActionBrainInfo Info { get; }

        void Navigate(Guid thoughtId, bool isHome, object origin);
    }

    public interface IThoughtHistory
    {
        Guid Current { get; }

        bool CanGoBack();

        bool CanGoForward();

        void Move(int delta);
    }

    public interface IActionBrainInfo
    {
        IActionBrainSettings Settings { get; }
    }

    public interface IActionBrainSettings
    {
        Guid HomeThoughtId { get; }
    }

    public interface IActionPlex
    {
        void MoveDown();

        void MoveLeft();

        void CancelSelection();
    }
}

namespace WelreLio.Desktop.Actions
{
    public interface IBrainControl
    {
        /// <summary>The map is loaded and laid out.</summary>
        bool IsReady { get; }

        IBrainCanvas Canvas { get; }
    }

    public interface IBrainCanvas
    {
        IBrainLayout Layout { get; }

        IBrainViewport Viewport { get; }
    }

    public interface IBrainLayout
    {
        IBrainSelection Selection { get; }

        /// <summary>Moves the selected thoughts to the middle of an area of the given height.</summary>
        void CenterSelection(double visibleHeight);
    }

    public interface IBrainSelection
    {
        bool HasItems { get; }
    }

    public interface IBrainViewport
    {
        Xwt.Rectangle GetVisibleArea();
    }
}

namespace WelreLio.ViewModels.Menu
{
    /// <summary>An item of the brain menu, the context an action is run from when it is chosen there.</summary>
    public class BrainMenuHierarchyItem : ActionContext
    {
    }
}
