/*
 * Edit-menu commands that copy the active Thought's local link, web link or folder path to the
 * clipboard, copy the notes as Markdown, text or HTML, and cut selected text. Every class derives
 * from BrainCommand and reads the same static state on it: the active Thought, the current brain
 * and the main view with its editors. IsAvailable and CanExecute gate whether Execute may run.
 * Clipboard writes go through Xwt.Clipboard, and results or errors are reported through
 * App.Notifications. Localization keys are produced by a small XOR routine that several classes
 * each keep as a private copy.
 */
using System;
using WelreLio.Brains;
using WelreLio.Common;
using WelreLio.Common.Model;

namespace WelreLio.Desktop.Commands
{
    /// <summary>
    /// Command to copy the current Thought's local URL to the clipboard.
    /// </summary>
    [CommandId("Edit.CopyLocalThoughtURL")]
    public class CopyLocalThoughtUrlCommand : BrainCommand
    {
        /// <summary>
        /// Determines whether this command is available.
        /// </summary>
        public override bool IsAvailable(CommandContext context)
        {
            // IsAvailable and CanExecute test the same flag, so the command is shown only when it
            // can also run.
            return BrainCommand.HasActiveThought;
        }

        /// <summary>
        /// Determines whether this command is currently available for execution.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            return BrainCommand.HasActiveThought;
        }

        /// <summary>
        /// Executes the copy of the Thought's local URL to the clipboard.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            // Any exception from building the URL, writing the clipboard or creating the
            // notification ends up in the catch below and is shown to the user instead of
            // propagating.
            try
            {
                // The casts to Thought and ClientBrain throw InvalidCastException for other
                // runtime types, and the catch below reports that like any other failure.
                var thought = (Thought)BrainCommand.ActiveThought;
                
                // Set the URL to the clipboard
                Xwt.Clipboard.SetText(((ClientBrain)BrainCommand.CurrentBrain).GetThoughtUrl(thought, UrlSchemes.ForBrain(BrainCommand.CurrentBrain), true));
                
                // Show confirmation message
                var msg = Notification.Create(
                    Localization.GetText(Decrypt("fWJ3&)0r&\u000E\u0018\u000CQÅâäâîÆÓÖÒ\u0091¤¼¯\u0086\u0080\u009B£¯I", ""), new string[] { thought.Name }),
                    ((ClientBrain)BrainCommand.CurrentBrain).Id,
                    ((ClientBrain)BrainCommand.CurrentBrain).Account.UserId, Notification.NotificationKind.LocalLink, NotificationOptions.None);
                
                // Show the notification
                App.Notifications.Show(msg);
            }
            catch (Exception ex)
            {
                // The error text comes from a localized key, and the exception's own message is
                // passed as the detail.
                App.Notifications.ShowError(Localization.GetText(Decrypt("Ûø×ØÓÞ¥é\u008B±µ\u0097Ä²\u0097p~Z}sVMYLz4?;)", "\u008B<S{|IÌ\u008C×´"), 0, false), ex.Message);
            }
        }

        /// <summary>
        /// Each character is XORed with a mask that changes with its position, so running the
        /// routine again with the same key restores the input. Only the first four characters of
        /// the key affect the result, and the key must have at least four of them, or indexing
        /// throws.
        /// </summary>
        private static string Decrypt(string value, string key)
        {
            // The char values are added as ints and cast back to char. For example, a key starting
            // "ABCD" gives 65+66+67+68 = 266.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % operator binds tighter than ^, so the mask is (seed + 7i) mod 255. With
                // seed 266, index 0 gives 11 and index 1 gives 18.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Base class for copying Thought content in various formats.
    /// </summary>
    public abstract class CopyAsCommand : BrainCommand
    {
        /// <summary>
        /// Determines whether this command is currently available for execution.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            // CanExecute only repeats IsAvailable, so the derived copy commands need to supply
            // just Execute.
            return IsAvailable(context);
        }

        /// <summary>
        /// Determines whether this command is available.
        /// </summary>
        public override bool IsAvailable(CommandContext context)
        {
            // Requires the main window to be active, focus to be in the notes, a loaded document
            // and a valid selection whose selected text is empty, so it does not apply while text
            // is highlighted.
            return BrainCommand.IsMainWindowActive && EditorFocus.InNotes && BrainCommand.MainView.NotesEditor.Document.Model.IsLoaded && (BrainCommand.MainView.NotesEditor.Document.Selection.IsValid && string.IsNullOrEmpty(BrainCommand.MainView.NotesEditor.SelectedText));
        }
    }

    /// <summary>
    /// Command to copy the current Thought to clipboard as markdown.
    /// </summary>
    [CommandId("Edit.CopyAsMarkdown")]
    public class CopyAsMarkdownCommand : CopyAsCommand
    {
        /// <summary>
        /// The format conversion and clipboard write happen inside NotesEditor; the two sibling
        /// commands below differ only in which method they call.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            BrainCommand.MainView.NotesEditor.CopyAsMarkdown();
        }
    }

    /// <summary>
    /// Command to copy the current Thought to clipboard as text.
    /// </summary>
    [CommandId("Edit.CopyAsText")]
    public class CopyAsTextCommand : CopyAsCommand
    {
        protected override void Execute(CommandContext context)
        {
            BrainCommand.MainView.NotesEditor.CopyAsText();
        }
    }

    /// <summary>
    /// Command to copy the current Thought to clipboard as HTML source.
    /// </summary>
    [CommandId("Edit.CopyAsHTMLSource")]
    public class CopyAsHtmlSourceCommand : CopyAsCommand
    {
        protected override void Execute(CommandContext context)
        {
            BrainCommand.MainView.NotesEditor.CopyAsHtml();
        }
    }

    /// <summary>
    /// Command to copy the path to Thought's folder to the clipboard.
    /// </summary>
    [CommandId("Edit.CopyPathToItemFolder")]
    public class CopyPathToItemFolderCommand : BrainCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            // Both the brain-level flag and file-system support must hold, because Execute may
            // create a directory on disk.
            return BrainCommand.CanCopyItemFolder && App.SupportsFileSystem;
        }

        protected override void Execute(CommandContext context)
        {
            // ActiveThought is read directly, so this relies on the gating above to leave a
            // Thought active.
            CopyItemFolderPath(BrainCommand.CurrentBrain, BrainCommand.ActiveThought.Id);
        }

        public override string GetTitle(CommandContext context)
        {
            // With no Thought selected, the title uses a fixed label. Otherwise the label depends
            // on whether the Thought's location is remote.
            if (!BrainCommand.IsThoughtSelected)
            {
                return string.Format(Localization.GetText(FolderPathFormat, 0, false), Localization.GetText(Decrypt(" ", "^\u0013áQ¾T\nò\u000B[Ò¶"), 0, false));
            }
            var isRemoteThought = BrainCommand.ActiveThought.Location == ThoughtLocation.Kind.Remote;
            return string.Format(Localization.GetText(FolderPathFormat, 0, false), (isRemoteThought ? Localization.GetText(Decrypt("[xWXS^%i\u001A=3\u0016\r\u0019\u000C", "ØdM\u008Bþ\ræ\u0093\u00AD"), 0, false) : Localization.GetText(Decrypt("\t.!*\u0001\0\u000B[0êäú", "\u000CDË(,\u009F\"©\u0080}"), 0, false)));
        }

        public override string GetDescription(CommandContext context)
        {
            if (!BrainCommand.IsThoughtSelected)
            {
                // The description follows the same structure as GetTitle but passes index 1 with
                // FolderPathFormat where the title passes 0.
                return string.Format(Localization.GetText(FolderPathFormat, 1, false), Localization.GetText(Decrypt("ñ¦¹¢¹¸\u0083Ã»\u0099iorl", "F^\u0082\u0095^áí|jÇ²\u001D°"), 0, false));
            }
            var isRemoteThought = BrainCommand.ActiveThought.Location == ThoughtLocation.Kind.Remote;
            return string.Format(Localization.GetText(FolderPathFormat, 1, false), (isRemoteThought ? Localization.GetText(Decrypt(" ", "\u0004¢\tk\u0018U3:d"), 0, false) : Localization.GetText(Decrypt("Local ", "Ñ\u0096\u008EªÒ"), 0, false)));
        }

        /// <summary>
        /// Same XOR routine as in CopyLocalThoughtUrlCommand, repeated here because that one is
        /// private to its class.
        /// </summary>
        private static string Decrypt(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Copies the Thought's folder path to the clipboard.
        /// </summary>
        public static void CopyItemFolderPath(WelreLio.Brains.Brain brain, System.Guid thoughtId)
        {
            // The brain maps the Thought id to its folder path. If the folder is missing it is
            // created first, so the copied path points to an existing directory.
            var path = brain.GetThoughtFolderPath(thoughtId);
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            Xwt.Clipboard.SetText(path);
        }

        /// <summary>
        /// Appends a decoded suffix to whatever help text the base class provides.
        /// </summary>
        public override string HelpText => base.HelpText + Decrypt("cAART*,", "");
    }

    /// <summary>
    /// Command to copy the current Thought's public URL to the clipboard.
    /// </summary>
    [CommandId("Edit.CopyWebThoughtURL")]
    public class CopyWebThoughtUrlCommand : BrainCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            // The menu shows this command only when the account syncs through the cloud (Cloud or
            // Synced), since a web link needs the service.
            return BrainCommand.HasActiveThought && (((ClientBrain)BrainCommand.CurrentBrain).Account.SyncMode == BrainSyncMode.Cloud ||
                                      ((ClientBrain)BrainCommand.CurrentBrain).Account.SyncMode == BrainSyncMode.Synced);
        }

        public override bool CanExecute(CommandContext context)
        {
            // CanExecute checks only for an active Thought; the sync-mode check is left to
            // IsAvailable.
            return BrainCommand.HasActiveThought;
        }

        /// <summary>
        /// This is async void, so the command framework does not wait for it. Failures after the
        /// await are still inside the try and reach the catch.
        /// </summary>
        protected override async void Execute(CommandContext context)
        {
            try
            {
                var thought = (Thought)BrainCommand.ActiveThought;
                // The service call returns a wrapper; a null Item means no link was produced, and
                // then the clipboard is left untouched.
                var tbs = await ((ClientBrain)BrainCommand.CurrentBrain).Account.Service.GetThoughtUrlAsync(((ClientBrain)BrainCommand.CurrentBrain).Id, thought.Id, LinkType.Web);
                string msg;
                if (tbs.Item != null)
                {
                    Xwt.Clipboard.SetText(tbs.Item);
                    msg = Localization.GetText(Decrypt("_|STORYm\u000F51+H.\u001B\u000BûÞõõÊÍÃÆÝ©¼\u009A\u0084\u0091", ""), new string[] { thought.Name });
                }
                else
                {
                    // A separate localized message is used when no link came back, but it is still
                    // sent as a WebLink notification below.
                    msg = Localization.GetText(Decrypt("jKFO\"-4v\u001A\u0002\u0004\0UÁæàîÉÀÎçÒ®½¨¾©±¹¾¿`ac", ""), 0, false);
                }
                var notificationMessage = Notification.Create(msg, ((ClientBrain)BrainCommand.CurrentBrain).Id, ((ClientBrain)BrainCommand.CurrentBrain).Account.UserId, Notification.NotificationKind.WebLink, NotificationOptions.None);

                App.Notifications.Show(notificationMessage);
            }
            catch (Exception ex)
            {
                // Network or service errors from GetThoughtUrlAsync surface here with their
                // message as the detail.
                App.Notifications.ShowError(Localization.GetText(Decrypt("¤\u0095\u0084\u008Dgjq5gMYC\u0010\u0006###5\0\0\u0003\u001Aìÿ×ëÒÈÜ", "x/ïR\u008AC"), 0, false), ex.Message);
            }
        }

        private static string Decrypt(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Command to cut the selected text from the current Thought.
    /// </summary>
    [CommandId("Edit.Cut")]
    public class CutCommand : BrainCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            // The branches are tried in order: hidden notes, notes focus, search bar, Thought
            // window, then the inline title editor. The first match decides.
            if (BrainCommand.IsMainWindowActive)
            {
                // When the notes panel is hidden, only the title editor can supply a selection to
                // cut.
                if (!BrainCommand.IsNotesVisible)
                {
                    return BrainCommand.MainView.TitleEditor != null &&
                           BrainCommand.MainView.TitleEditor.IsEditing &&
                           BrainCommand.MainView.TitleEditor.TextBox.Selection.IsValid;
                }
                else if (EditorFocus.InNotes)
                {
                    // Cutting in the notes also needs a writable document, since the text is
                    // removed.
                    return BrainCommand.MainView.NotesEditor.Document.Selection.IsValid &&
                           !BrainCommand.MainView.NotesEditor.Document.IsReadOnly;
                }
                else if (BrainCommand.MainView.SearchBar != null &&
                         BrainCommand.MainView.SearchBar.Field.HasFocus)
                {
                    return BrainCommand.MainView.SearchBar.Field.Editor.Selection.IsValid;
                }
                else if (ThoughtWindow.Current != null && ((Xwt.WindowFrame)ThoughtWindow.Current).HasFocus)
                {
                    // In a Thought window, either the title or the body may hold the focused
                    // selection.
                    var windowFrame = ThoughtWindow.Current;
                    return windowFrame.TitleFocused && windowFrame.TitleHasSelection || windowFrame.BodyFocused && windowFrame.BodyHasSelection;
                }
                else if (BrainCommand.MainView.TitleEditor != null && BrainCommand.MainView.TitleEditor.IsEditing)
                {
                    return BrainCommand.MainView.TitleEditor.TextBox.Selection.IsValid;
                }
            }
            // If the main window is not active, or no known editor has focus, the command stays
            // available and Execute falls back to the native cut.
            return true;
        }

        public override string GetTitle(CommandContext context)
        {
            // In the notes, the title changes with whether text is selected. Elsewhere the base
            // title is kept.
            if (EditorFocus.InNotes)
            {
                if (BrainCommand.IsMainWindowActive && !string.IsNullOrEmpty(BrainCommand.MainView.NotesEditor.SelectedText))
                {
                    return Localization.GetText(Decrypt("1\u0016íêïûø\u008DëÅÌÞ¥¥¹¾\u008C\u009DÞ´\u008BrL`oCJXZ[+8", ""), 0, false);
                }
                else
                {
                    return Localization.GetText(Decrypt("h]T-& 1r&\u000E\u0018\u000CQÅøàÝÐÆÝùÑ±©", "-\u0085yþb¦4&"), 0, false);
                }
            }
            return base.GetTitle(context);
        }

        public override string GetDescription(CommandContext context)
        {
            if (EditorFocus.InNotes)
            {
                // The same check as in GetTitle, using index 1 for the description text.
                if (BrainCommand.IsMainWindowActive && !string.IsNullOrEmpty(BrainCommand.MainView.NotesEditor.SelectedText))
                {
                    return Localization.GetText(Decrypt("Cut Selection from Thought", ""), 1, false);
                }
                else
                {
                    return Localization.GetText(Decrypt("Cut", "°nù¾åÃ´"), 1, false);
                }
            }
            return base.GetDescription(context);
        }

        protected override void Execute(CommandContext context)
        {
            // The notes editor's CutSelection is tried only when the notes have focus. If it
            // returns false, the platform's native cut handles the request instead.
            if (BrainCommand.IsMainWindowActive && BrainCommand.MainView.IsNotesFocused && BrainCommand.MainView.NotesEditor.CutSelection())
            {
                return;
            }
            App.NativeEdit.Cut();
        }

        /// <summary>
        /// Cutting modifies content, so the command is disallowed in read-only mode.
        /// </summary>
        public override bool AllowedInReadOnly => false;

        /// <summary>
        /// Same XOR routine as above, copied as a private member of this class.
        /// </summary>
        private static string Decrypt(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
