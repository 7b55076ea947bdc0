/*
 * Five editor commands are registered by key: searching for the selected text, select all,
 * switching the notes layout, switching the default paste mode, and undo. Each overrides
 * CanExecute to decide when it is enabled and ExecuteCore to do its work, and some also supply
 * display names, titles, descriptions or resource keys. They share state only through the static
 * CommandBase properties (active notes panel, text view, brain) and App.Settings, which the layout
 * and paste commands change and read back. Undo and select all send the action to the focused
 * notes editor first and fall back to the brain or thoughts.
 */
using System;
using System.Linq;
using Ixlerio;
using WelreLio.Commands;
using WelreLio.Core;
using WelreLio.Core.Undo;
using WelreLio.Panels;
using WelreLio.Settings;
using Xwt;

namespace WelreLio.Desktop.EditCommands {
    /// <summary>
    /// Enabled only when the notes are visible, a notes editor exists with selected text, the
    /// active text view is not busy, and that view's selection holds more than whitespace.
    /// </summary>
    [CommandKey("Edit.SearchThis")]
    public class SearchThisCommand : CommandBase
    {
        public override bool CanExecute(ExecuteParameterInfo parameter)
        {
            // The && chain stops early, so the NotesEditor null check guards the Document access
            // after it.
            if (CommandBase.IsNotesVisible && CommandBase.NotesEditor != null && CommandBase.NotesEditor.Document.Selection.HasText && !CommandBase.ActiveTextView.IsBusy &&
                !string.IsNullOrWhiteSpace(CommandBase.ActiveTextView.TextSource.GetText(CommandBase.ActiveTextView.Selection, false))) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks the menu label from the active text view's selection. A busy view or a blank
        /// selection gets a fixed localized text. Otherwise the trimmed selection is the format
        /// argument, so "  foo " shows as "foo".
        /// </summary>
        public override string GetDisplayName(ExecuteParameterInfo parameter)
        {
            string searchText = CommandBase.ActiveTextView.TextSource.GetText(CommandBase.ActiveTextView.Selection, false);

            searchText = searchText.Trim();

            if (string.IsNullOrWhiteSpace(searchText) || CommandBase.ActiveTextView.IsBusy) {
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u000B ;0\u0005\u0005\u0016WÅãçá²ðÏÐÊÜ®\u0099¼²\u0091", "ÕTÚC¶®Ï~Ó'.û(\u009B"), 1, false);
            }


            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""),
                new[] { searchText });
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where the seed is the sum of the
        /// key's first four characters cast to char. The mask changes with position and stays in
        /// 0–254. For example, a seed of 100 gives a mask of 114 at index 2. The key needs at least
        /// four characters, and any beyond those are ignored. Because XOR undoes itself, running
        /// the result through again with the same key returns the input.
        /// </summary>
        private static string Decode(string encoded, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// The description is a fixed localized text that does not depend on the selection.
        /// </summary>
        public override string GetDescription(ExecuteParameterInfo parameter) {
            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("|) 9:\u000C\r^2\u001Aìø½ÉÄÉÝÕÕ\u0090£»ª", "]â{\u0083_ß"), 1, false);
        }

        /// <summary>
        /// The selection is trimmed again here, as in GetDisplayName, so the query matches the
        /// label shown.
        /// </summary>
        protected override void ExecuteCore(ExecuteParameterInfo parameter) {
            string searchText = CommandBase.ActiveTextView.TextSource.GetText(CommandBase.ActiveTextView.Selection, false);

            searchText = searchText.Trim();

            // The search box gets focus first, and its Query is set afterwards.
            CommandBase.ActiveNotesPanel.SearchBox.SetFocus();
            CommandBase.ActiveNotesPanel.SearchBox.Query = searchText;
        }

        /// <summary>
        /// Unlike TogglePasteDefaultCommand, the key extends the base resource key with a suffix
        /// instead of replacing it.
        /// </summary>
        public override string ResourceKey { get { return base.ResourceKey + Decode("", "8a½t5)úmq]/"); } }
    }

    /// <summary>
    /// Always enabled. If the focused notes editor's SelectAll returns true, the command stops
    /// there; otherwise it selects all thoughts.
    /// </summary>
    [CommandKey("Edit.SelectAll")]
    public class SelectAllCommand : CommandBase
    {
        public override bool CanExecute(ExecuteParameterInfo parameter) {
            return true;
        }

        protected override void ExecuteCore(ExecuteParameterInfo parameter) {
            NotesPanel notesPanel = CommandBase.ActiveNotesPanel;

            // When the editor's SelectAll returns false, control falls through to the thought
            // selection, so some target is always selected.
            if (notesPanel != null && notesPanel.IsEditorFocused && notesPanel.Editor.SelectAll()) {
                return;
            }

            App.Plex.SelectAllThoughts();
        }
    }


    /// <summary>
    /// Enabled whenever a notes panel is active.
    /// </summary>
    [CommandKey("Notes.ToggleNotesLayout")]
    public class ToggleNotesLayoutCommand : CommandBase
    {
        public override bool CanExecute(ExecuteParameterInfo parameter) {
            return CommandBase.ActiveNotesPanel != null;
        }

        protected override void ExecuteCore(ExecuteParameterInfo parameter) {
            // Any value other than Compact becomes Compact, and Compact becomes Normal. The
            // setting is stored before the loop, so every panel is refreshed after it changes.
            App.Settings.NotesLayout = App.Settings.NotesLayout == Ixlerio.NotesLayoutMode.Compact ? Ixlerio.NotesLayoutMode.Normal : Ixlerio.NotesLayoutMode.Compact;
            // Every panel returned for Guid.Empty is updated, not just the active one.
            foreach (NotesPanel panel in NotesPanels.GetAll(Guid.Empty)) {
                panel.UpdateLayout();
            }
        }
    }

    /// <summary>
    /// Switches whether paste defaults to plain text.
    /// </summary>
    [CommandKey("Edit.TogglePasteDefault")]
    public class TogglePasteDefaultCommand : CommandBase
    {
        /// <summary>
        /// Shown only while an active notes panel's editor has focus.
        /// </summary>
        public override bool IsAvailable(ExecuteParameterInfo parameter) {
            if (CommandBase.ActiveNotesPanel == null) {
                return false;
            }

            return CommandBase.ActiveNotesPanel.IsEditorFocused;
        }

        /// <summary>
        /// Also needs AllowFormattedPaste, so the command can be visible yet disabled.
        /// </summary>
        public override bool CanExecute(ExecuteParameterInfo parameter) {
            return this.IsAvailable(parameter) && CommandBase.AllowFormattedPaste;
        }

        /// <summary>
        /// A fixed key that does not build on base.ResourceKey.
        /// </summary>
        public override string ResourceKey {
            get { return Decode("ú¯ª£´²\u0087Ä´\u009Cis AsDM]]o'> >&\u000C\u0016\u0016\u000Béø", "yÕ¤ÅM\nÈ\u00923Õ"); }
        }

        /// <summary>
        /// The title follows the current setting, so the menu text always shows the state before
        /// the toggle.
        /// </summary>
        public override string Title { get {
                if (App.Settings.PastePlainTextByDefault)
                {
                    return Decode("\u0008=4\r\u0006\0\u0011RÆîøì±öÌÇÏ§\u009E¹£¶£\u0083\u0081\u0097c}d~pB", "ÆN×^öÁ\u008A¡oPJ\r<\u0081ï");
                }
                else
                {
                    return Decode("PRRPRcIBUDKcqw-ÐÏ¢©©¿»¦²Ý¬á¨Ã¤¢uv\u0003\t<NOSTS<", "±.ê{5");
                }
            }
        }

        protected override void ExecuteCore(ExecuteParameterInfo parameter) {
            // The new value is stored first, and the message below is chosen from it. For example,
            // going from false to true posts the first notification.
            App.Settings.PastePlainTextByDefault = !App.Settings.PastePlainTextByDefault;

            if (App.Settings.PastePlainTextByDefault)
            {
                CommandBase.ActiveBrain.Window.Notifications.Post(WelreLio.Core.Notification.FromText(
    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("{X783>\u0005I+\u0011\u0015÷¤ÁùìÒÈãÒ¶¡¿¢ª£\u0083\u0081\u0097c}d~pBhV\\ =#\"", "ç\u0019çM×"), 0, false),
    WelreLio.Core.Notification.Kind.Info,
    WelreLio.Core.NotificationPriority.Normal
));

            }
            else
            {
                CommandBase.ActiveBrain.Window.Notifications.Post(WelreLio.Core.Notification.FromText(
    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\"71(5óðÕþ*$:ÈÏÚÌ¥®¼´ ", "Ìå½\u00845RZ\u0010H\u001B"), 0, false),
    WelreLio.Core.Notification.Kind.Info,
    WelreLio.Core.NotificationPriority.Normal
));

            }
        }

        private static string Decode(string encoded, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }


    /// <summary>
    /// Sends undo to the notes editor when the notes are visible and the editor is focused;
    /// otherwise the active brain's undo stack is used.
    /// </summary>
    [CommandKey("Edit.Undo")]
    public class UndoCommand : CommandBase
    {
        /// <summary>
        /// Focus is checked here through NotesEditor.HasFocus, while CanExecute and ExecuteCore use
        /// ActiveNotesPanel.IsEditorFocused.
        /// </summary>
        public override string GetDisplayName(ExecuteParameterInfo parameter) {
            if (CommandBase.IsNotesVisible && CommandBase.NotesEditor.HasFocus) {
                // One empty argument is passed so the format text still gets a value.
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ôÑ¨¡²´\u0085Æ", "\u008C½|ð°\u001Bå4ñ\u0007xT") + ResourceSuffix, new string[] {""});
            } else {
                string description = "";
                if (CommandBase.IsBrainActive) {
                    // The last element of UndoStack is the entry that the next undo would name.
                    // The description stays empty when no brain is active or the stack is empty.
                    WelreLio.Core.Undo.UndoEntry lastEntry =
                        CommandBase.ActiveBrain.GetUndoManager().UndoStack.LastOrDefault();

                    if (lastEntry != null) {
                        description = lastEntry.Description;
                    }
                }
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("íÚÑ®«¿¼ñ", "âf#B\u0013\u000C(®") + ResourceSuffix,
                new[] { description });
            }
        }

        public override bool CanExecute(ExecuteParameterInfo parameter) {
            if (CommandBase.IsNotesVisible && CommandBase.ActiveNotesPanel.IsEditorFocused) {
                return CommandBase.ActiveNotesPanel.Editor.CanUndo;
            } else {
                // In the brain branch, the command is enabled only when a brain is active and its
                // stack holds at least one entry.
                return CommandBase.IsBrainActive && CommandBase.ActiveBrain.GetUndoManager().UndoStack.Count > 0;
            }
        }

        protected override void ExecuteCore(ExecuteParameterInfo parameter) {
            if (CommandBase.IsNotesVisible && CommandBase.ActiveNotesPanel.IsEditorFocused) {
                CommandBase.ActiveNotesPanel.Editor.Undo();
            } else {
                // The description is read before Undo is called, so it names the entry at the top
                // of the stack at that moment.
                string description =
                    CommandBase.ActiveBrain.GetUndoManager()
                        .UndoStack
                        .LastOrDefault().Description;

                CommandBase.ActiveBrain.Undo(-1);

                // The notification is tied to the brain's Id and its active thought's Id and goes
                // to App.StatusMessages, not to the window notifications used by the paste toggle.
                WelreLio.Core.Notification notification = WelreLio.Core.Notification.ForThought(
    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "51Ì°=\u0012Õ\u0004Í¥") + ResourceSuffix,
    new[] { description }),
    CommandBase.ActiveBrain.Id,
    CommandBase.ActiveBrain.ActiveThought.Id,
    WelreLio.Core.Notification.Kind.Info,
    WelreLio.Core.NotificationPriority.Normal);
                
                App.StatusMessages.Post(notification);
            }
        }

        /// <summary>
        /// Undo is a plain action with no checked state in menus.
        /// </summary>
        public override bool IsCheckable { get { return false; } }

        private static string Decode(string encoded, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
