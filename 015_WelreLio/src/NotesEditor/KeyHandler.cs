/*
 * Keeps the notes editor's shared menu state and builds its popup menus, such as the main, note,
 * thought, section, generic, root, alternate, recent and counted menus and the spelling-suggestion
 * items. Every Show method first gets a menu from CreateMenu, which ties the menu's Opening,
 * Closed and Disposed events to a set of open-menu ids. RunWhenIdle uses that set to hold actions
 * back while any tracked menu is open, and the queue is flushed once the last tracked menu closes
 * or is disposed. All state is static, so every caller sees the same entry lists, open-menu set,
 * active widget and generation cancellation sources.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;

using Xwt;

using Ixlerio;
using Ixlerio.Text;
using Ixlerio.Organizer;

using WelreLio;
using WelreLio.Clipboard;
using WelreLio.Protection;

namespace WelreLio.NotesEditor
{
    public partial class KeyHandler
    {
        /// <summary>
        /// Static entry lists shared by the whole process; the Show methods pass them to
        /// PopulateMenu, and several are exposed below through read-only wrappers.
        /// </summary>
        private static List<ListEntry> entryList01 = new List<ListEntry>();
        private static List<ListEntry> entryList02 = new List<ListEntry>();
        private static List<ListEntry> entryList03 = new List<ListEntry>();
        private static List<ListEntry> entryList04 = new List<ListEntry>();
        private static List<ListEntry> entryList05 = new List<ListEntry>();
        private static List<ListEntry> entryList06 = new List<ListEntry>();
        private static List<ListEntry> entryList07 = new List<ListEntry>();
        private static List<ListEntry> entryList08 = new List<ListEntry>();
        private static List<ListEntry> altMenuEntries = new List<ListEntry>();
        private static List<ListEntry> recentMenuEntries = new List<ListEntry>();
        private static List<ListEntry> countedMenuEntries = new List<ListEntry>();
        private static List<ListEntry> mainMenuEntries = new List<ListEntry>();
        private static List<ListEntry> noteMenuHost = new List<ListEntry>();
        private static List<ListEntry> thoughtMenuEntries = new List<ListEntry>();
        private static List<ListEntry> sectionMenuEntries = new List<ListEntry>();
        private static List<ListEntry> genericMenuEntries = new List<ListEntry>();
        private static List<ListEntry> rootMenuEntries = new List<ListEntry>();
        private static List<ListEntry> notes = new List<ListEntry>();
        private static List<ListEntry> entryList19 = new List<ListEntry>();
        private static List<ListEntry> entryList20 = new List<ListEntry>();
        private static List<ListEntry> entryList21 = new List<ListEntry>();
        private static List<ListEntry> entryList22 = new List<ListEntry>();
        private static List<ListEntry> entryList23 = new List<ListEntry>();
        private static List<ListEntry> entryList24 = new List<ListEntry>();
        private static List<ListEntry> entryList25 = new List<ListEntry>();
        private static List<ListEntry> entryList26 = new List<ListEntry>();
        private static List<ListEntry> entryList27 = new List<ListEntry>();
        private static List<ListEntry> entryList28 = new List<ListEntry>();
        private static List<ListEntry> entryList29 = new List<ListEntry>();
        private static List<ListEntry> entryList30 = new List<ListEntry>();
        private static List<ListEntry> entryList31 = new List<ListEntry>();
        private static List<ListEntry> entryList32 = new List<ListEntry>();
        private static List<ListEntry> entryList33 = new List<ListEntry>();
        private static List<ListEntry> entryList34 = new List<ListEntry>();
        private static List<ListEntry> entryList35 = new List<ListEntry>();
        private static List<ListEntry> entryList36 = new List<ListEntry>();
        private static List<ListEntry> entryList37 = new List<ListEntry>();
        private static List<ListEntry> entryList38 = new List<ListEntry>();
        private static List<ListEntry> entryList39 = new List<ListEntry>();
        private static List<ListEntry> entryList40 = new List<ListEntry>();
        private static List<ListEntry> entryList41 = new List<ListEntry>();
        private static List<ListEntry> entryList42 = new List<ListEntry>();
        private static List<ListEntry> entryList43 = new List<ListEntry>();
        private static List<ListEntry> entryList44 = new List<ListEntry>();
        private static List<ListEntry> entryList45 = new List<ListEntry>();
        private static List<ListEntry> entryList46 = new List<ListEntry>();
        private static List<ListEntry> entryList47 = new List<ListEntry>();
        private static List<ListEntry> entryList48 = new List<ListEntry>();

        /// <summary>
        /// Public static delegate field, not an event: subscribers attach with += and any caller
        /// can also assign or invoke it directly.
        /// </summary>
        public static EventHandler<KeyPressEventArgs> GenerationProgressChanged;
        public const int MaxDeferredCount = 200;

        /// <summary>
        /// Widget that currently has focus for menu purposes; the Is…Active and Is…Selected
        /// properties below test only its runtime type.
        /// </summary>
        private static Widget activeWidget;

        public static void SetActiveWidget(Widget widget) { activeWidget = widget; }
        /// <summary>
        /// XORs each character with a mask built from the first four key characters. The key must
        /// be at least four characters long, or indexing throws. The mask for index i is (seed +
        /// 7i) % 255, so it is always 0..254; for example, with a seed of 100, index 2 uses (100 +
        /// 14) % 255 = 114. Because XOR undoes itself, running the same text and key through again
        /// gives back the input.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            // The int sum of the four characters is cast to char, which keeps only its low 16
            // bits.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            { chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255)); }
            return new string(chars);
        }

        public static ThoughtEntry CurrentThought { get; set; }
        public static bool IsNotesEditorActive { get { return activeWidget != null && activeWidget is NotesEditorControl; } }
        /// <summary>
        /// True only when the active widget is a NoteView whose organizer is not read-only; any
        /// other widget type or a null widget gives false.
        /// </summary>
        public static bool IsNoteSelected { get { return activeWidget != null && activeWidget is Views.NoteView && !(activeWidget as Views.NoteView).Organizer.Options.IsReadOnly; } }
        public static List<ListEntry> Notes { get { return notes; } }
        /// <summary>
        /// Counts the distinct menu ids tracked through CreateMenu; the separate openMenuCount used
        /// by ShowCountedMenu does not affect it.
        /// </summary>
        public static int OpenMenuCount { get { return openMenuIds.Count; } }
        public static CancellationTokenSource ThoughtCancellation { get; set; }
        public static CancellationTokenSource NoteCancellation { get; set; }

        [UmbraPreserveAttribute]
        public static bool IsNoteGenerationInProgress
        {
            get
            {
                // A non-null cancellation source is the only sign that generation is running, so
                // whatever ends a generation must set NoteCancellation back to null or this stays
                // true.
                return NoteCancellation != null;
            }
        }
        [UmbraPreserveAttribute]
        public static bool IsThoughtGenerationInProgress
        {
            get
            {
                // Same rule for thoughts: the flag clears only when ThoughtCancellation is reset
                // to null.
                return ThoughtCancellation != null;
            }
        }

        [UmbraPreserveAttribute]
        public static bool IsNoteGenerationPendingConfirmation { get; set; }

        /// <summary>
        /// Runs the action at once when deferral is switched off in preferences or no tracked menu
        /// is open. Otherwise it is queued and runs in FIFO order from FlushDeferredActions after
        /// the last tracked menu closes.
        /// </summary>
        public static void RunWhenIdle(Action action)
        {
            if (!NodeModel.Preferences.DeferWhileMenuOpen || OpenMenuCount == 0)
                action();
            else deferredActions.Add(action);
        }

        /// <summary>
        /// List.AsReadOnly wraps the live list without copying, so callers see later changes but
        /// cannot add or remove entries.
        /// </summary>
        public static IReadOnlyCollection<ListEntry> EntryList02 { get { return entryList02.AsReadOnly(); } }
        public static IReadOnlyCollection<ListEntry> EntryList08 { get { return entryList08.AsReadOnly(); } }
        public static IReadOnlyCollection<ListEntry> EntryList03 { get { return entryList03.AsReadOnly(); } }
        public static IReadOnlyCollection<ListEntry> EntryList04 { get { return entryList04.AsReadOnly(); } }
        public static IReadOnlyCollection<ListEntry> EntryList06 { get { return entryList06.AsReadOnly(); } }
        public static IReadOnlyCollection<ListEntry> EntryList07 { get { return entryList07.AsReadOnly(); } }
        public static IReadOnlyCollection<ListEntry> EntryList31 { get { return entryList31.AsReadOnly(); } }
        public static IReadOnlyCollection<ListEntry> EntryList41 { get { return entryList41.AsReadOnly(); } }
        public static IReadOnlyCollection<ListEntry> EntryList40 { get { return entryList40.AsReadOnly(); } }
        public static IReadOnlyCollection<ListEntry> EntryList42 { get { return entryList42.AsReadOnly(); } }
        public static IReadOnlyCollection<ListEntry> EntryList43 { get { return entryList43.AsReadOnly(); } }
        public static IReadOnlyCollection<ListEntry> EntryList44 { get { return entryList44.AsReadOnly(); } }
        public static IReadOnlyCollection<ListEntry> EntryList47 { get { return entryList47.AsReadOnly(); } }
        public static IReadOnlyCollection<ListEntry> EntryList05 { get { return entryList05.AsReadOnly(); } }
        /// <summary>
        /// Unlike the wrappers above, this copies the dictionary values into a new list on every
        /// call, so the result is a snapshot.
        /// </summary>
        public static IReadOnlyCollection<ThoughtEntry> ThoughtEntries { get { return handlersByName.Values.ToList().AsReadOnly(); } }

        /// <summary>
        /// Runs the five setup steps in this fixed order: text, thought, note and menu entries,
        /// then handlers.
        /// </summary>
        public static void Initialize()
        {
            InitializeTextEntries();

            InitializeThoughtEntries();

            InitializeNoteEntries();

            InitializeMenuEntries();

            InitializeHandlers();
        }

        private static void TrackOpenMenu(Guid menuId)
        {
            // The Contains guard stops a menu that fires Opening more than once from being counted
            // twice.
            if (!openMenuIds.Contains(menuId)) { openMenuIds.Add(menuId); }
        }
        private static void UntrackOpenMenu(Guid menuId)
        {
            // Called from both Closed and Disposed, so the guard makes the second call for the
            // same menu a no-op apart from the flush attempt.
            if (openMenuIds.Contains(menuId)) { openMenuIds.Remove(menuId); }
            FlushDeferredActions();
        }

        public static Menu CreateMenu()
        {
            PopupMenu menu = new PopupMenu();
            // Each menu gets its own fresh id, captured by the three handlers, so closing one menu
            // never untracks another.
            Guid menuId = Guid.NewGuid();
            menu.Opening += (sender, e) => { TrackOpenMenu(menuId); };
            menu.Closed += (sender, e) => { UntrackOpenMenu(menuId); };
            menu.Disposed += (sender, e) => { UntrackOpenMenu(menuId); };
            return menu;
        }

        private static void FlushDeferredActions()
        {
            // Returns early while any tracked menu is still open, so with two menus open nothing
            // runs until both have closed.
            if (OpenMenuCount != 0 || deferredActions.Count == 0) { return; }
            foreach (Action action in deferredActions) { action(); }
            // Cleared only after every queued action has run, in the order each was queued.
            deferredActions.Clear();
        }

        public static void ShowMenu()
        {
            Menu menu = CreateMenu();
            // The final true is the add-defaults flag, which ShowNoteMenu sets to false when it
            // supplies its own items.
            PopulateMenu(null, menu, mainMenuEntries, MainWindow.Instance, true, true);
            menu.Popup(ActiveWidget);
        }

        /// <summary>
        /// Returns null, not an empty list, when the word is in a protected range, lies inside a
        /// link, is spelled correctly or the organizer is read-only, so callers must check for
        /// null. Otherwise the list holds either one item per suggestion or a single disabled
        /// placeholder, followed by the add-word and ignore-word items.
        /// </summary>
        public static List<MenuItem> BuildSuggestionMenuItems(TextPosition position, IIxlerioOrganizer organizer)
        {
            TextPosition start, end;
            List<MenuItem> items = null;
            // GetWordAt fills start and end with the word's range; the suggestion handlers capture
            // them, so a replacement uses the range as it was when the menu was built.
            string word = organizer.Editor.GetWordAt(position, out start, out end);
            bool isProtected = organizer.Editor.IsProtectedRange(position, position, true, false);
            LinkInfo link = organizer.FindLinkAt(position);
            if (!isProtected && link == null && organizer.IsMisspelled(word) && !organizer.Options.IsReadOnly)
            {
                List<string> suggestions = organizer.SpellChecker.GetSuggestions(word);
                items = new List<MenuItem>();
                if (suggestions.Count > 0)
                {
                    foreach (string suggestion in suggestions)
                    {
                        MenuItem suggestionItem = new MenuItem(suggestion);
                        suggestionItem.Clicked += (sender, e) =>
                        {
                            bool replaced = true;
                            // The initial true is overwritten because ReplaceRange sets replaced
                            // through its out parameter, and the result is not read afterwards.
                            organizer.ReplaceRange(suggestion, start, end, out replaced, false);
                        };
                        items.Add(suggestionItem);
                    }
                }
                else
                {
                    MenuItem noSuggestionsItem = new MenuItem(NodeModel.DateFormatter.TextStyle(DecodeText("\u00019)\u0001\u00187\u001Déóáç²ðÚÔÔÓ¥¥±¸\u0089Ç¾\u0098\u00ADsjs~Q]YXP6", "µ\r&fé4B\u0084Õ\u0017\u00A0\u0087ËÁ4Y"), 0, false));
                    // Insensitive so the placeholder is shown but cannot be clicked.
                    noSuggestionsItem.Sensitive = false;
                    items.Add(noSuggestionsItem);
                }
                MenuItem addWordItem = new MenuItem(NodeModel.DateFormatter.TextStyle(DecodeText("₶⅍ᜳ⨌槤罷", "Ó·÷Qk\u0090"), 0, false));
                addWordItem.Clicked += (sender, e) =>
                {
                    organizer.SpellChecker.AddWord(word);
                    // Redraws the word's line so its misspelling mark updates after the dictionary
                    // change.
                    organizer.Editor.Invalidate(position.Paragraph, InvalidateMode.Line, organizer.Options);
                };
                MenuItem ignoreWordItem = new MenuItem(NodeModel.DateFormatter.TextStyle(DecodeText("\u0005=-\u0005\u0014+\u0011\u0015÷åã¶ÌÖÈØ×¡¡µ´µË\u00AD\u0097\u009EVfT~}QE\\T :6", "Àw|\u0096ædU"), 0, false));
                ignoreWordItem.Clicked += (sender, e) =>
                {
                    // Same redraw as for adding a word, so the mark also clears for an ignored
                    // word.
                    organizer.SpellChecker.IgnoreWord(word);
                    organizer.Editor.Invalidate(position.Paragraph, InvalidateMode.Line, organizer.Options);
                };
                items.Add(addWordItem);
                items.Add(ignoreWordItem);
            }
            return items;
        }

        /// <summary>
        /// With a non-empty extraItems list, those items come first, then a separator, and the
        /// default entries are suppressed. A null or empty list gives only the note entries with
        /// defaults. The menu is returned so the caller can keep or inspect it.
        /// </summary>
        public static Menu ShowNoteMenu(Widget widget, double x, double y, List<MenuItem> extraItems)
        {
            Menu menu = CreateMenu();
            bool addDefaults = true;
            if (extraItems != null && extraItems.Count > 0)
            {
                // Clearing the freshly created menu ensures the caller's items are the first
                // entries.
                menu.Items.Clear();
                foreach (MenuItem item in extraItems)
                {
                    menu.Items.Add(item);
                }
                menu.Items.Add(CreateSeparator());
                addDefaults = false;
            }
            PopulateMenu(null, menu, noteMenuHost, MainWindow.Instance, true, addDefaults);
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <summary>
        /// Same layout rules as ShowNoteMenu, using the thought entries.
        /// </summary>
        public static Menu ShowThoughtMenu(Widget widget, double x, double y, List<MenuItem> extraItems)
        {
            Menu menu = CreateMenu();
            bool addDefaults = true;
            if (extraItems != null && extraItems.Count > 0)
            {
                menu.Items.Clear();
                foreach (MenuItem item in extraItems)
                {
                    menu.Items.Add(item);
                }
                menu.Items.Add(CreateSeparator());
                addDefaults = false;
            }
            PopulateMenu(null, menu, thoughtMenuEntries, MainWindow.Instance, true, addDefaults);
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <summary>
        /// Same layout rules as ShowNoteMenu, using the section entries.
        /// </summary>
        public static Menu ShowSectionMenu(Widget widget, double x, double y, List<MenuItem> extraItems)
        {
            Menu menu = CreateMenu();
            bool addDefaults = true;
            if (extraItems != null && extraItems.Count > 0)
            {
                menu.Items.Clear();
                foreach (MenuItem item in extraItems)
                {
                    menu.Items.Add(item);
                }
                menu.Items.Add(CreateSeparator());
                addDefaults = false;
            }
            PopulateMenu(null, menu, sectionMenuEntries, MainWindow.Instance, true, addDefaults);
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <summary>
        /// Always adds defaults and pops up at the given coordinates inside the widget.
        /// </summary>
        public static Menu ShowGenericMenu(Widget widget, double x, double y)
        {
            Menu menu = CreateMenu();
            PopulateMenu(null, menu, genericMenuEntries, MainWindow.Instance, true, true);
            menu.Popup(widget, x, y);
            return menu;
        }

        public static Menu ShowRootMenu(Widget widget, double x, double y)
        {
            Menu menu = CreateMenu();
            PopulateMenu(null, menu, rootMenuEntries, MainWindow.Instance, true, true);
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <summary>
        /// Pops up at the active widget rather than at a point; the recent-items menu below does
        /// the same.
        /// </summary>
        public static Menu ShowAltMenu()
        {
            Menu menu = CreateMenu();
            PopulateMenu(null, menu, altMenuEntries, MainWindow.Instance, true, true);
            menu.Popup(ActiveWidget);
            return menu;
        }

        public static Menu ShowRecentMenu()
        {
            Menu menu = CreateMenu();
            PopulateMenu(null, menu, recentMenuEntries, MainWindow.Instance, true, true);
            menu.Popup(ActiveWidget);
            return menu;
        }

        /// <summary>
        /// Tracked both by the open-menu id set and by the separate openMenuCount counter, which
        /// decides when MenuContext.CurrentTarget is cleared.
        /// </summary>
        public static Menu ShowCountedMenu()
        {
            Menu menu = CreateMenu();
            PopulateMenu(null, menu, countedMenuEntries, MainWindow.Instance, true, true);
            // After a close, the target is cleared 50 units later only if no counted menu has
            // opened in the meantime. For example, if one closes (count 1→0) and another opens
            // before the timer fires (0→1), the target is kept.
            menu.Closed += (sender, e) => { openMenuCount--; navigator.StartTimer(50, () => { if (openMenuCount == 0) { MenuContext.CurrentTarget = null; } return false; }); };
            // Incremented before Popup so the count is already raised while the menu is showing.
            openMenuCount++;
            menu.Popup(MainWindow.Instance.Content);
            return menu;
        }

        public static void ScheduleThoughtGeneration(Guid thoughtId)
        {
            // Builds a Refresh change request for the given thought with all request flags set,
            // and queues it on the main window's host before the main popup is shown.
            BrainHost.Requests.ChangeRequest request = new BrainHost.Requests.ChangeRequest(thoughtId, NodeModel.Attachments.NodeSyncKind.Kind.Refresh, BrainHost.Requests.RequestFlags.All);
            MainWindow.Host.Enqueue(request);
            ShowMainPopup();
        }
    }
}
