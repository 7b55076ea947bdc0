/*
 * Shows a paged popup menu of the thoughts in the selection history, one page at a time.
 * BuildEntries fetches the ids for the current Page, then loads and sorts those thoughts. It fills
 * the menu with a count header, the thought entries and a next-page label. The ItemActivated
 * handler set up in the constructor reads the PageIds and NextPageLabel left by the latest build,
 * so it can select exactly the shown page, move to the next page or activate a single thought.
 */
using System;
using System.Collections.Generic;
using WelreLio.Client;

namespace WelreLio.Logic.Desktop {

    public class SelectionHistoryMenu : PopupListMenu {

        private IConfiguration Configuration;
        /// <summary>
        /// Page number passed to GetSelectionHistory; it starts at 1 and is only ever incremented.
        /// </summary>
        private int Page;
        /// <summary>
        /// Kept from the last BuildEntries so the handler can recognise a click on the next-page
        /// entry by its text.
        /// </summary>
        private string NextPageLabel;
        /// <summary>
        /// Ids of the page now shown; replaced on every build and used as the target set when the
        /// whole page is selected.
        /// </summary>
        private HashSet<Guid> PageIds;

        public SelectionHistoryMenu(Xwt.Widget Anchor, Xwt.Rectangle Area, Xwt.WindowFrame ParentWindow, IConfiguration Configuration) : base(Anchor, Area, ParentWindow, Configuration, null, true) {
            this.Configuration = Configuration;
            Page = 1;
            BuildEntries();
            // Text entries are told apart only by comparing their text with the localized labels,
            // and a text entry that matches neither does nothing. Every other entry is a thought
            // and is activated.
            ItemActivated += (sender, e) => {
                if (e.Item is TextMenuEntry) {
                    if (e.Item.Text == Localization.GetText(DecodeText("", "y.\u00FA\u0097hb"), 0, false)) {
                        // The other ids are copied out, minus the page ids, before any SetSelected
                        // call, so deselecting them cannot clear the page. For example, selected
                        // {A,B} and page {B,C} give others {A}, and the selection ends as {B,C}.
                        HashSet<Guid> others = new HashSet<Guid>();
                        others.UnionWith(Configuration.Selection.SelectedIds);
                        others.ExceptWith(PageIds);
                        Configuration.Selection.SetSelected(PageIds, true);
                        Configuration.Selection.SetSelected(others, false);
                        Dispose();
                        return;
                    }
                    if (e.Item.Text == NextPageLabel) {
                        // Rebuilding replaces the entries, PageIds and NextPageLabel in place
                        // while the menu stays open.
                        Page++;
                        BuildEntries();
                        return;
                    }
                } else {
                    Configuration.ActivateThought(e.Item.Thought.Id, true, null);
                }
            };
        }

        /// <summary>
        /// Applies a character XOR. The seed is the sum of the first four key characters, and
        /// character i is XORed with (seed + 7i) mod 255, since % binds tighter than ^. With seed
        /// 10, character 2 uses (10 + 14) mod 255 = 24. Running it twice with the same key restores
        /// the input.
        /// </summary>
        private static string DecodeText(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private void BuildEntries() {
            PageIds = Configuration.GetSelectionHistory(Page);
            var loaded = Configuration.LoadThoughts(PageIds, Configuration.CurrentBrain);
            List<ThoughtInfo> thoughts = Configuration.SortThoughts(null, loaded.Thoughts);
            List<MenuEntry> entries = new List<MenuEntry>();
            MenuEntry entry = new MenuEntry(MenuEntryKind.Label, MenuEntryAlignment.Left, MenuEntryIcon.None, MenuEntryStyle.Flags.None);
            entry.Text = Localization.GetText(DecodeText("\u0082\u00A7\u00A2\u00BB\u00B2\u008A\u00A8\u009A\u0090ml}ss\nh]T-( \u00164\n\u0006\u0015,\u0017\u00E9\u00F8\u00F3\u00F3\u00D6\u00DA", "\u00DE\u00D6x\u0093\u00F4@"), new string[] { thoughts.Count.ToString(DecodeText("+\\", "")) });
            entries.Add(entry);
            // The thought entries and the trailing label appear only when the page has thoughts;
            // the header and the next-page entry are always added.
            if (thoughts.Count > 0) {
                entries.AddRange(CreateThoughtEntries(thoughts, Configuration));
                entry = new MenuEntry(MenuEntryKind.Label, MenuEntryAlignment.Left, MenuEntryIcon.None, MenuEntryStyle.Flags.None);
                entry.Text = Localization.GetText(DecodeText("\u00B2\u0097mja{_KC]\\M##z\t\u0007\u0019\u001C\u0016\u001D\u00E0\u00DF\u00F6\u00F6\u00C4\u00CB\u00DB\u00DF\u00D2\u00AA", "R\u00BD]\u0084~\u001D"), 0, false);
                entries.Add(entry);
            }
            entry = new MenuEntry(MenuEntryKind.Label, MenuEntryAlignment.Left, MenuEntryIcon.None, MenuEntryStyle.Flags.None);
            // Built from the current and the next page numbers and saved, so the handler can match
            // the clicked text against it.
            NextPageLabel = Localization.GetText(DecodeText("", ""), new string[] { Page.ToString(DecodeText("x\r", "cR\u00A5\u00DA\u009D\u00D1")), (Page + 1).ToString(DecodeText("\u00D0\u0095", "v!l\u009A\u00F2")) });
            entry.Text = NextPageLabel;
            entries.Add(entry);
            SetEntries(entries);
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }

        protected static readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(DecodeText(".\u00E9\u00ED\u00CD\u00E4\u00FC\u00CD\u00C5\u009C\u00FD\u00A5\u00B4\u00A5\u00A1\u00B3\u0093\u00C4\u00B2\u0097mja{_KC]\\M##\u00044\u0012\u0006\u0006\u0012\u000C", "\u00E9\u00C5`j\\"));
    }
}
