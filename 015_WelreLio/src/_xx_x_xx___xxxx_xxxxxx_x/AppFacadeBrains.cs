// Gaps: the app facade's brain members that the brain-list commands call (Desktop/BrainCommands: FavoriteBrainCommand,
// HideBrainCommand: App.BrainPreferences.ToggleFavorite / ToggleHidden (brainId, userId); OpenBrainToHomeThoughtCommand:
// App.Brains.SetHistory (brainId, userId, null)); declared nowhere. Written from those callers.
using System;
using System.Collections.Generic;

namespace WelreLio
{
    public static partial class App
    {
        /// <summary>The user's marks on the brains of the brain list (favourite, hidden).</summary>
        public static BrainListPreferences BrainPreferences { get; } = new BrainListPreferences();

        public static AppBrains Brains { get; } = new AppBrains();
    }

    /// <summary>The favourite and hidden brains, per user.</summary>
    public class BrainListPreferences
    {
        readonly HashSet<(Guid, Guid)> favorites = new HashSet<(Guid, Guid)>();
        readonly HashSet<(Guid, Guid)> hidden = new HashSet<(Guid, Guid)>();

        public void ToggleFavorite(Guid brainId, Guid userId) => Toggle(favorites, (brainId, userId));

        public void ToggleHidden(Guid brainId, Guid userId) => Toggle(hidden, (brainId, userId));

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
