// Gap: what the plain actions of WelreLio.Desktop.Actions reach through ActionBase (Brain, Plex, IsPlexActive in the
// Navigate.* and plex arrow/escape actions); declared nowhere. The brain window that shows the plex hands itself in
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
