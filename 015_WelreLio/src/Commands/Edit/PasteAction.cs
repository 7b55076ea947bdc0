/*
 * Pairs a menu title with a callback that performs a paste onto either the plex or an item, plus a
 * flag marking actions that cannot target an item.
 */
using System;

namespace WelreLio.Commands.Edit
{
    public class PasteAction
    {
        public string Title { get; private set; }
        public Action<PasteTarget> Perform { get; private set; }
        public bool PlexOnly { get; private set; }

        public PasteAction(string title, Action<PasteTarget> perform, bool plexOnly = false)
        {
            Title = title;
            Perform = perform;
            PlexOnly = plexOnly;
        }

        public enum PasteTarget
        {
            Plex,
            Item
        }
    }
}
