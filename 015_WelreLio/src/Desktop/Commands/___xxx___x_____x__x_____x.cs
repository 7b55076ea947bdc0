/*
 * Defines menu commands, each bound to an identifier by the CommandId attribute and overriding
 * CanExecute, IsChecked, IsEnabled or Execute from a base command class. Several of them are
 * toggles that read a current flag, store its negation, and then push the change out to the views
 * that depend on it: the active view and its canvas, each tab from BrainWindow.GetTabs, or each
 * window in BrainWindow.All. Four classes carry an identical private Decode helper that produces,
 * at run time, the text passed to Localizer.GetText, the logger and the search entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using Xwt;

namespace WelreLio.Desktop.Commands
{
    /// <summary>
    /// Lets the user pick one theme file, reads it as text and hands it to the current notes theme;
    /// a read failure is reported and logged instead of importing.
    /// </summary>
    [CommandId("NotesTheme.Import")]
    public class ImportNotesThemeCommand : ThemeCommand
    {
        public override void Run()
        {
            // Open dialog
            var dialog = new OpenFileDialog(Localizer.GetText(Decode("eANZR#e\u001C6\u0014\u0002\u001D!\u0014æçô¶ÖËÝÛÉ¶\u0087¿£»\u0096¿\u0087\u0083nlV~r@", "Ì'4ø^¼\u0080Òñ"), 0, false))
            {
                // Starts browsing from the user's desktop folder.
                CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
            };
            dialog.Filters.Add(new FileDialogFilter(
                Localizer.GetText(Decode("dNOYS$d\u001F7+\u0003\u001E \u0013çäõ¹ÐÊØÖÉ\u0092¼¶º¸¢\u0082\u009E\u009CEm|uoM[FP/)", "ò\u008B²î"), 0, false),
                new[] { ThemeFilePattern }));
            // Selects the theme filter just added, so only files matching ThemeFilePattern are
            // offered at first.
            dialog.ActiveFilter = dialog.Filters[0];
            // With multiselect off, FileName below is the single chosen file.
            dialog.Multiselect = false;

            // Run returns false when the dialog is cancelled, and nothing else happens then.
            if (dialog.Run())
            {
                var path = dialog.FileName;
                // Stays null if reading fails, which is what skips the import below.
                string json = null;
                try
                {
                    json = File.ReadAllText(path);
                }
                catch (Exception e)
                {
                    MessageDialog.ShowError(
                        Localizer.GetText(Decode("_KH\\XYk\u0002<.\u0004\u001B;\u001E\u0018éî¼ÐÍ×ÁÇÈ\u0093¸¾º³\u0083\u0080", "Çr¾\"\u000F¾"), 0, false),
                        Localizer.GetText(Decode("", ""), 1, new[] { path }));
                    Logger.Log(
                        WelreLio.Diagnostics.LogFormatter.Invariant.Format(
                            string.Concat(
                                Decode("ÌùèÈÏ\u0092×¯³î§¹\u0082\u008EÑ²SH@5zQE\\\u0018O'9<{E", ""),
                                path,
                                Decode("", ""),
                                $"{e}"),
                            Array.Empty<object>()),
                        116);
                }

                if (json != null)
                {
                    NotesTheme.Current.Import(json);
                }
            }
        }

        /// <summary>
        /// Builds a seed by adding the first four characters of key and truncating the sum to a
        /// char, then XORs each character at index i with (seed + i * 7) % 255. For a key whose
        /// first four characters add up to 300, index 0 is XORed with 45 and index 1 with 52. The
        /// mask never exceeds 254, so only the low eight bits of a character change, and running
        /// the result through again with the same key returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
    
    /// <summary>
    /// Opens text search from the keyboard or menu, only when SearchAvailable allows it.
    /// </summary>
    [CommandId("Options.CommandSearch")]
    public class CommandSearchCommand : OptionsCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return SearchAvailable;
        }

        protected override void Execute(CommandContext context)
        {
            // Collapses the content view and closes every popup before focusing, so the search
            // entry is visible and receives the keystrokes.
            SearchPanel.ContentView.SetExpanded(false);
            PopupManager.CloseAll();
            SearchPanel.SearchEntry.SetFocus();
            SearchPanel.SearchEntry.Text = Decode("â", "Gô8Y\n¥s\u0083");
        }

        /// <summary>
        /// Opening search is not recorded in the command history.
        /// </summary>
        public override bool AddsToHistory => false;

        /// <summary>
        /// Same XOR transform as the helper in ImportNotesThemeCommand, kept as a private copy
        /// here.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
    
    /// <summary>
    /// Toggles whether private thoughts are hidden in the active view, and reflects the current
    /// state as a check mark.
    /// </summary>
    [CommandId("Options.HidePrivateThoughts")]
    public class HidePrivateThoughtsCommand : OptionsCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return BrainOpen;
        }

        public override bool IsChecked(CommandContext context)
        {
            return BrainOpen && ActiveView.HidePrivateThoughts;
        }

        protected override void Execute(CommandContext context)
        {
            // The new value is the inverse of the view's current setting, read before anything
            // changes.
            var hide = !ActiveView.HidePrivateThoughts;

            // Get the selected thoughts.
            IReadOnlyList<Guid> selectedIds = Selection.ThoughtIds;

            // Deselect any private thoughts.
            if (selectedIds.Count > 0)
            {
                // Keeps only the selected ids whose thought has ACType equal to 1, and deselects
                // just those, so the rest of the selection survives.
                List<Guid> privateIds = selectedIds
                    .Where(id => ActiveView.GetThoughtInfo(id).Thought.ACType == 1)
                    .ToList();
                Selection.SetSelected(privateIds, false);
            }

            // Repaints the canvas, if one exists, so the dropped selection is redrawn.
            if (ActiveView.Canvas is null == false)
            {
                ActiveView.Canvas.Invalidate();
            }

            ActiveView.SetHidePrivateThoughts(hide);

            // Reloads each tab returned for Guid.Empty at its own active thought, so every tab
            // picks up the new visibility.
            foreach (BrainTab tab in BrainWindow.GetTabs(Guid.Empty))
            {
                tab.ContentView.Reload(tab.Plex.ActiveThought.Id, tab.Plex.ActiveThought.BrainId, false);
            }
        }
    }
    
    [CommandId("Options.LanguageSettings")]
    public class LanguageSettingsCommand : OptionsCommand
    {
        /// <summary>
        /// Available without an open brain.
        /// </summary>
        public override bool RequiresBrain => false;

        public override bool AddsToHistory => false;

        protected override void Execute(CommandContext context)
        {
            LanguageSettingsDialog.Show(MainWindow.Current);
        }
    }
    
    /// <summary>
    /// Clears the user's pins for the active brain back to the default set and tells the user.
    /// </summary>
    [CommandId("Options.ResetPinsToDefault")]
    public class ResetPinsToDefaultCommand : OptionsCommand
    {
        /// <summary>
        /// Enabled requires an open, writable brain; on top of that, the command runs only when the
        /// user has at least one pin.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            if (!IsEnabled(context))
                return false;
            return App.Settings.GetPins(ActiveView.Brain, ActiveView.Session.UserId).Count > 0;
        }

        public override bool IsEnabled(CommandContext context)
        {
            return BrainOpen && !IsReadOnly;
        }

        protected override void Execute(CommandContext context)
        {
            // Resets the pins first, so that the PinsChangedEvent published next carries the
            // pinned ids read after the reset.
            App.Settings.ResetPins(ActiveView.Brain, ActiveView.Session.UserId);
            EventBus.Publish(new PinsChangedEvent(PinStore.For(ActiveView.Brain).GetPinnedIds()));

            Notice notice = Notice.CreateForWindow(
                Localizer.GetText(Decode("", "XÃ\u008E&´ñÍ"), 0, false),
                ActiveView.Window,
                Notice.Level.Info,
                NoticeFlags.None);
            App.Notifications.Show(notice);
        }

        /// <summary>
        /// Same XOR transform as the helper in ImportNotesThemeCommand.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }

    [CommandId("Options.SearchChildwardOnly")]
    public class SearchChildwardOnlyCommand : OptionsCommand
    {
        /// <summary>
        /// The short-circuit order matters: Frame is checked for null before Visible is read, and
        /// the command runs only while the search results frame is showing.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            return SearchAvailable &&
                   (SearchResultsWindow.Instance.Frame is null == false) &&
                   SearchResultsWindow.Instance.Frame.Visible;
        }

        protected override void Execute(CommandContext context)
        {
            // Toggles first, then reads ChildwardOnly, so the message chosen below describes the
            // new state.
            SearchPanel.SearchEntry.ToggleChildwardOnly();

            var output = SearchPanel.SearchEntry.ChildwardOnly
                ? Localizer.GetText(Decode("", ""), 1, false)
                : Localizer.GetText(Decode("ùÞ±º±°»Ë¸\u009C\u009DeeuTvL@WM :+\u00058\u0005\u0019\u0011\u0011", "¿®3\u0013ª$wi\u0004SC"), 2, false);

            // The notice text is the localized title, a decoded separator and the on or off
            // message, joined in that order.
            var notice = Notice.CreateForBrain(
                Localizer.GetText(Decode("", "\u0091I\u001BxPªr\u0083ÔÛ\u0019bCU"), 0, false) + Decode("¦", "\u0005àt,[¯|³¨°") + output,
                ActiveView.Brain,
                ActiveView.Session.UserId,
                Notice.Level.Info,
                NoticeFlags.None);

            App.Notifications.Show(notice);
        }

        /// <summary>
        /// Same XOR transform as the helper in ImportNotesThemeCommand.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
    
    [CommandId("Options.ShowForgottenThoughts")]
    public class ShowForgottenThoughtsCommand : OptionsCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return BrainOpen;
        }

        public override bool IsChecked(CommandContext context)
        {
            return BrainOpen && ActiveView.ShowForgottenThoughts;
        }

        protected override void Execute(CommandContext context)
        {
            // The new value is the inverse of the view's current flag.
            var show = !ActiveView.ShowForgottenThoughts;

            // Update the ShowForgottenThoughts flag
            ActiveView.SetShowForgottenThoughts(show);

            // Update the Toggles
            SearchPanel.ShowForgottenThoughts = show;

            // Deselect the selected thoughts that are forgotten
            if (Selection.ThoughtIds.Count > 0)
            {
                // Thoughts whose info has no Thought are skipped. A thought counts as forgotten
                // when ForgottenDateTime has a value, whichever way the flag was switched.
                var forgottenThoughts = new List<Thought>();

                foreach (Guid guid in Selection.ThoughtIds)
                {
                    var thought = ActiveView.GetThoughtInfo(guid).Thought;
                    if (thought is null == false)
                    {
                        if (thought.ForgottenDateTime.HasValue)
                        {
                            forgottenThoughts.Add(thought);
                        }
                    }
                }

                // Maps the collected thoughts back to selection ids by matching Id, so only those
                // ids are deselected.
                List<Guid> forgottenIds = Selection.ThoughtIds
                    .Where(id => forgottenThoughts.Any(thought => thought.Id == id)).ToList();

                Selection.SetSelected(forgottenIds, false);
            }

            if (ActiveView.Canvas is null == false)
            {
                ActiveView.Canvas.Invalidate();
            }
        }
    }

    /// <summary>
    /// Switches notes between rendered Markdown and plain source; the check mark is on while
    /// PlainTextNotes is false.
    /// </summary>
    [CommandId("Options.ToggleShowMarkdown")]
    public class ToggleShowMarkdownCommand : OptionsCommand
    {
        public override bool IsChecked(CommandContext context)
        {
            return !App.Preferences.PlainTextNotes;
        }

        protected override void Execute(CommandContext context)
        {
            App.Preferences.PlainTextNotes = !App.Preferences.PlainTextNotes;

            foreach (BrainTab tab in BrainWindow.GetTabs(Guid.Empty))
            {
                // Source shows if plain text is on, or if SourceWhileEditing is set and the tab is
                // editable. For example, with PlainTextNotes false, SourceWhileEditing true and a
                // view-only tab, the tab renders Markdown.
                tab.ContentView.Options.ShowSource = App.Preferences.PlainTextNotes ||
                    (App.Preferences.SourceWhileEditing &&
                     !tab.IsViewOnly);
                // Refreshes the renderer after changing ShowSource, so each tab redraws at once.
                tab.ContentView.Renderer.Refresh();
            }
        }
    }

    /// <summary>
    /// Flips the global spellcheck preference and updates every window.
    /// </summary>
    [CommandId("Options.ToggleSpellcheck")]
    public class ToggleSpellcheckCommand : OptionsCommand
    {
        public override bool IsChecked(CommandContext context)
        {
            return App.Preferences.SpellcheckEnabled;
        }

        protected override void Execute(CommandContext context)
        {
            App.Preferences.SpellcheckEnabled = !App.Preferences.SpellcheckEnabled;
            foreach (BrainWindow window in BrainWindow.All)
            {
                // The null-conditional calls skip windows that have no search view or no notes
                // panel; the other windows have their search content, search entry and notes
                // editor brought in line with the new setting.
                window.SearchView?.ContentView.RefreshSpelling();
                window.SearchView?.SearchEntry.UpdateSpellcheck();
                window.NotesPanel?.Editor.UpdateSpellcheck();
            }
        }
    }
}
