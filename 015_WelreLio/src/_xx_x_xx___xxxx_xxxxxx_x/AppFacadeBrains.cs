// Gaps: the app facade's brain members that the brain-list commands call (Desktop/BrainCommands: FavoriteBrainCommand,
// HideBrainCommand: App.BrainPreferences.ToggleFavorite / ToggleHidden (brainId, userId); OpenBrainToHomeThoughtCommand:
// App.Brains.SetHistory (brainId, userId, null)); declared nowhere. Written from those callers.
// App.Brain (15 files), App.CurrentBrain (9) and App.ActiveBrain (8) name one thing, the brain open in the front
// window: the core's runtime brain (WelreLio.Core.Brain); the window that opens a brain hands it in.
using System;
using System.Collections.Generic;

namespace WelreLio
{
    public static partial class App
    {
        /// <summary>The user's marks on the brains of the brain list (favourite, hidden).</summary>
        public static BrainListPreferences BrainPreferences { get; } = new BrainListPreferences();

        public static AppBrains Brains { get; } = new AppBrains();

        /// <summary>The brain open in the front window; null while none is.</summary>
        public static WelreLio.Core.Brain Brain { get; set; }

        public static WelreLio.Core.Brain CurrentBrain => Brain;

        public static WelreLio.Core.Brain ActiveBrain => Brain;
    }

    /// <summary>The favourite and hidden brains, per user.</summary>
    public class BrainListPreferences
    {
        readonly HashSet<(Guid, Guid)> favorites = new HashSet<(Guid, Guid)>();
        readonly HashSet<(Guid, Guid)> hidden = new HashSet<(Guid, Guid)>();

        public void ToggleFavorite(Guid brainId, Guid userId) => Toggle(favorites, (brainId, userId));

        public void ToggleHidden(Guid brainId, Guid userId) => Toggle(hidden, (brainId, userId));

        /// <summary>Marks the brain hidden (the desktop's HideBrain command; it stays hidden when it is already).</summary>
        public void Hide(Guid brainId, Guid userId) => hidden.Add((brainId, userId));

        public bool IsFavorite(Guid brainId, Guid userId) => favorites.Contains((brainId, userId));

        public bool IsHidden(Guid brainId, Guid userId) => hidden.Contains((brainId, userId));

        static void Toggle(HashSet<(Guid, Guid)> marks, (Guid, Guid) brain)
        {
            if (!marks.Remove(brain))
                marks.Add(brain);
        }
    }

    /// <summary>The brains the client knows, and what it keeps for each between openings.</summary>
    public class AppBrains
    {
        readonly Dictionary<(Guid, Guid), List<Guid>> histories = new Dictionary<(Guid, Guid), List<Guid>>();

        /// <summary>Sets the thoughts the brain's navigation history holds when it opens next; none (null) opens it at its home thought.</summary>
        public void SetHistory(Guid brainId, Guid userId, List<Guid> history)
        {
            if (history == null)
                histories.Remove((brainId, userId));
            else
                histories[(brainId, userId)] = history;
        }

        public List<Guid> GetHistory(Guid brainId, Guid userId) => histories.TryGetValue((brainId, userId), out var history) ? history : null;
    }
}
