/*
 * Defines the desktop attachment commands. A shared base class works out which attachments a
 * command acts on by checking, in order, the attachment list view, the focused attachments window,
 * the attachment viewer and a selected attachment link in the notes editor. It derives visibility
 * and enablement flags from that set. The concrete commands show file info, step through the
 * viewer's sibling attachments, copy attachments to the clipboard, and capture a screen image as a
 * new attachment. Several classes carry a private DecodeString helper that turns stored character
 * data into the strings they display or log.
 */
namespace WelreLio.Desktop.AttachmentCommands
{
    /// <summary>
    /// Base for commands that act on a set of attachments; every flag below is recomputed from the
    /// current UI state on each read.
    /// </summary>
    public abstract class AttachmentCommandBase : BrainCommand
    {
        protected System.Collections.Generic.List<WelreLio.Model.Attachment> Attachments
        {
            get
            {
                // A selection in the attachment list view wins; an empty list counts as no
                // selection and falls through to the next source.
                var listSelection = ListSelection;
                if (listSelection != null && listSelection.Count > 0)
                {
                    return listSelection;
                }
                // Second source is the active attachments window, and only while it has focus.
                var windowSelection = WindowSelection;
                if (windowSelection != null && windowSelection.Count > 0)
                {
                    return windowSelection;
                }
                // A fresh list is built on every read, so each use of Attachments in one command
                // re-queries the UI and may hold zero or one item here.
                var attachments = new System.Collections.Generic.List<WelreLio.Model.Attachment>();
                // The viewer's own selection applies only while the viewer is focused; otherwise
                // its displayed attachment is used, and failing that a selected attachment link in
                // the notes editor.
                if (BrainCommand.IsAttachmentViewerFocused && BrainCommand.AttachmentViewer?.SelectedAttachment != null)
                {
                    attachments.Add(BrainCommand.AttachmentViewer.SelectedAttachment);
                }
                else if (BrainCommand.AttachmentViewer?.ContentView != null && BrainCommand.AttachmentViewer.ContentView.Attachment != null)
                {
                    // The displayed attachment is not added directly; it is rebuilt from its
                    // engine entry by id through CreateAttachment.
                    var viewerEntry = ((WelreLio.Engine.BrainEngine)BrainCommand.Brain).GetAttachmentEntry(BrainCommand.AttachmentViewer.ContentView.Attachment.Id);
                    attachments.Add(BrainCommand.Brain.CreateAttachment(viewerEntry));
                }
                else if (BrainCommand.NotesEditor?.SelectedLink != null && BrainCommand.NotesEditor.SelectedLink.IsAttachmentLink)
                {
                    // AttachmentId is unwrapped with .Value, so the link is taken to carry an id
                    // whenever IsAttachmentLink is true.
                    var linkEntry = ((WelreLio.Engine.BrainEngine)BrainCommand.Brain).GetAttachmentEntry(BrainCommand.NotesEditor.SelectedLink.AttachmentId.Value);
                    attachments.Add(BrainCommand.Brain.CreateAttachment(linkEntry));
                }
                return attachments;
            }
        }

        protected System.Collections.Generic.List<WelreLio.Model.Attachment> ListSelection
        {
            get
            {
                // Null when no attachment list view is current.
                return AttachmentListView.Current?.GetSelectedAttachments();
            }
        }

        protected static WelreLio.Engine.ThoughtNode ListThought
        {
            get
            {
                return AttachmentListView.Current?.Thought;
            }
        }

        protected static System.Collections.Generic.List<WelreLio.Model.Attachment> WindowSelection
        {
            get
            {
                var window = AttachmentWindows.Active;
                // Null is returned for a missing, disposed or unfocused window, and Attachments
                // then falls through to the viewer and editor sources.
                if (window != null && !((Xwt.XwtComponent)window).IsDisposed && ((Xwt.WindowFrame)window).HasFocus)
                {
                    // Keeps only the items marked selected and projects each to its attachment, in
                    // item order.
                    var selected = System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(window.Items, item => item.IsSelected), item => item.Attachment);
                    return System.Linq.Enumerable.ToList(selected);
                }
                return null;
            }
        }

        protected bool HasAttachments
        {
            get
            {
                return Attachments.Count > 0;
            }
        }

        /// <summary>
        /// True only when there is something to act on and, outside the list view, every
        /// attachment's thought is editable.
        /// </summary>
        protected bool CanEditAttachments
        {
            get
            {
                if (!HasAttachments)
                {
                    return false;
                }
                // Any non-null list selection, even an empty one, skips the per-thought edit
                // checks entirely.
                if (ListSelection != null)
                {
                    return true;
                }
                // Stops at the first attachment whose brain and thought pair the engine reports as
                // not editable.
                foreach (var attachment in Attachments)
                {
                    if (!((WelreLio.Engine.BrainEngine)BrainCommand.Brain).CanEditThought(attachment.BrainId, attachment.ThoughtId))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// True when at least one file-type attachment has the archive extension; null entries are
        /// skipped.
        /// </summary>
        protected bool HasArchiveAttachment
        {
            get
            {
                if (!HasAttachments)
                {
                    return false;
                }
                foreach (var attachment in Attachments)
                {
                    // GetExtension returns the extension with its leading dot, and == is an exact,
                    // case-sensitive string match.
                    if (attachment != null && attachment.Type == WelreLio.Model.Attachments.AttachmentType.File && System.IO.Path.GetExtension(attachment.FileName) == WelreLio.Model.FileExtensions.ArchiveExtension)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Narrows HasArchiveAttachment by also asking ArchiveImporter whether the file at the
        /// attachment's location can be imported.
        /// </summary>
        protected bool HasImportableArchiveAttachment
        {
            get
            {
                if (!HasAttachments)
                {
                    return false;
                }
                foreach (var attachment in Attachments)
                {
                    if (attachment != null && attachment.Type == WelreLio.Model.Attachments.AttachmentType.File)
                    {
                        var extension = System.IO.Path.GetExtension(attachment.FileName);
                        if (extension == WelreLio.Model.FileExtensions.ArchiveExtension && ArchiveImporter.CanImport(attachment.Location))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Info is supported only if every attachment is a File, Folder, ExternalFile or
        /// ExternalFolder; one other type disables it for the whole set.
        /// </summary>
        protected bool SupportsInfo
        {
            get
            {
                if (!HasAttachments)
                {
                    return false;
                }
                foreach (var attachment in Attachments)
                {
                    // The conditional is equivalent to a plain OR of the four type tests.
                    var supported = attachment.Type == WelreLio.Model.Attachments.AttachmentType.File || attachment.Type == WelreLio.Model.Attachments.AttachmentType.Folder || attachment.Type == WelreLio.Model.Attachments.AttachmentType.ExternalFile ? true : attachment.Type == WelreLio.Model.Attachments.AttachmentType.ExternalFolder;
                    if (!supported)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Looks up the UI item for an attachment. When a list view is current only its items are
        /// searched, even if nothing matches there; otherwise the first open AttachmentsWindow is
        /// searched, which need not be the active one that WindowSelection reads.
        /// </summary>
        protected AttachmentItem FindAttachmentItem(WelreLio.Model.Attachment attachment)
        {
            System.Collections.Generic.List<AttachmentItem> items = null;
            if (AttachmentListView.Current != null)
            {
                items = AttachmentListView.Current.Items;
                return FindAttachmentItem(items, attachment);
            }
            var window = System.Linq.Enumerable.FirstOrDefault(AppWindow.GetOpenWindows(), openWindow => openWindow is AttachmentsWindow) as AttachmentsWindow;
            if (window != null)
            {
                return FindAttachmentItem(window.Items, attachment);
            }
            return null;
        }

        /// <summary>
        /// Matches by attachment Id and returns the first hit, or null when items is null or
        /// nothing matches; items with a null attachment are skipped.
        /// </summary>
        private AttachmentItem FindAttachmentItem(System.Collections.Generic.List<AttachmentItem> items, WelreLio.Model.Attachment attachment)
        {
            AttachmentItem found = null;
            if (items != null)
            {
                foreach (var item in items)
                {
                    if (item.Attachment != null && item.Attachment.Id == attachment.Id)
                    {
                        found = item;
                        break;
                    }
                }
            }
            return found;
        }
    }

    /// <summary>
    /// Toolbar variant of the info command: always visible and kept out of both menus, but it
    /// inherits the base enablement, so it only runs for exactly one supported attachment.
    /// </summary>
    [Command("Attachment.AttachmentInfoToolbar")]
    public class AttachmentInfoToolbarCommand : AttachmentInfoCommand
    {
        public override bool IsVisible(CommandContext context)
        {
            return true;
        }

        public override bool ShowInMenu
        {
            get
            {
                return false;
            }
        }

        public override bool ShowInContextMenu
        {
            get
            {
                return false;
            }
        }
    }

    [Command("Attachment.AttachmentInfo")]
    public class AttachmentInfoCommand : AttachmentCommandBase
    {
        public override bool IsVisible(CommandContext context)
        {
            return SupportsInfo;
        }

        /// <summary>
        /// Enabled only for a single supported attachment, so the loop in Execute shows info for
        /// one location in practice.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            return SupportsInfo && (Attachments.Count == 1);
        }

        protected override void Execute(CommandContext context)
        {
            foreach (var attachment in Attachments)
            {
                App.FileShell.ShowInfo(attachment.Location);
            }
        }

        /// <summary>
        /// Builds a platform-specific tooltip by placing the shortcut text between two decoded
        /// pieces, with a separate pair of pieces on Mac.
        /// </summary>
        public override string ToolTip
        {
            get
            {
                if (WelreLio.Model.Platform.IsMac)
                {
                    return DecodeString("×ôÏÄÑÙÚë", "èV\u0010E\u0095DÄ[³") + ShortcutText + DecodeString("\u0098\u0083´¿", "");
                }
                return DecodeString("Af}z\u007FKH\u001D", "") + ShortcutText + DecodeString("1\"\u0015í", "");
            }
        }

        /// <summary>
        /// Reads the first four characters of key and adds them into a 16-bit seed. Each character
        /// of data is then XORed with (seed + 7 × index) mod 255. For example, with seed 300 the
        /// character at index 1 is XORed with 307 % 255 = 52.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            // The sum is truncated to 16 bits by the cast to char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Base for commands that drive the attachment viewer; they are enabled whenever a viewer
    /// exists, and subclasses add conditions.
    /// </summary>
    public abstract class AttachmentViewerCommand : AttachmentCommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            return BrainCommand.AttachmentViewer != null;
        }

        /// <summary>
        /// Asks for frequent re-evaluation, since the viewer's current attachment can change
        /// without a selection event.
        /// </summary>
        public override bool RequiresFrequentUpdate
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Null when the viewer has no content view.
        /// </summary>
        protected WelreLio.Model.Attachment CurrentAttachment
        {
            get
            {
                return BrainCommand.AttachmentViewer.ContentView?.Attachment;
            }
        }
    }

    [Command("Attachment.Back")]
    public class AttachmentBackCommand : AttachmentViewerCommand
    {
        protected override void Execute(CommandContext context)
        {
            BrainCommand.AttachmentViewer.GoBack();
        }
    }

    [Command("Attachment.Next")]
    public class AttachmentNextCommand : AttachmentViewerCommand
    {
        /// <summary>
        /// Enabled only when the viewer can name a next sibling of the current attachment; the
        /// index and count outputs are not used.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            if (base.CanExecute(context))
            {
                int index;
                int count;
                return BrainCommand.AttachmentViewer.GetNextAttachmentId(CurrentAttachment, BrainCommand.AttachmentViewer.GetSiblingAttachments(CurrentAttachment), out index, out count).HasValue;
            }
            return false;
        }

        protected override void Execute(CommandContext context)
        {
            System.Guid nextId;
            int index, count;
            // .Value relies on CanExecute having confirmed that a next id exists.
            nextId = BrainCommand.AttachmentViewer.GetNextAttachmentId(CurrentAttachment, BrainCommand.AttachmentViewer.GetSiblingAttachments(CurrentAttachment), out index, out count).Value;
            BrainCommand.AttachmentViewer.ShowAttachment(nextId);
        }
    }

    [Command("Attachment.Previous")]
    public class AttachmentPreviousCommand : AttachmentViewerCommand
    {
        /// <summary>
        /// Also enabled at index 0, where no previous id exists, because Execute then goes back
        /// instead.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            if (base.CanExecute(context))
            {
                int index;
                int count;
                // The || reads index only after the first operand is false, and the out arguments
                // are already assigned by then.
                return BrainCommand.AttachmentViewer.GetPreviousAttachmentId(CurrentAttachment, BrainCommand.AttachmentViewer.GetSiblingAttachments(CurrentAttachment), out index, out count).HasValue || (index == 0);
            }
            return false;
        }

        protected override void Execute(CommandContext context)
        {
            System.Nullable<System.Guid> previousId;
            int index, count;
            previousId = BrainCommand.AttachmentViewer.GetPreviousAttachmentId(CurrentAttachment, BrainCommand.AttachmentViewer.GetSiblingAttachments(CurrentAttachment), out index, out count);
            // With no previous sibling, for example at index 0, the command leaves through GoBack
            // instead of staying on the current attachment.
            if (previousId.HasValue)
            {
                BrainCommand.AttachmentViewer.ShowAttachment(previousId.Value);
            }
            else
            {
                BrainCommand.AttachmentViewer.GoBack();
            }
        }
    }

    [Command("Attachment.Details")]
    public class AttachmentDetailsCommand : AttachmentViewerCommand
    {
        protected override void Execute(CommandContext context)
        {
            BrainCommand.AttachmentViewer.ContentView?.ShowDetails();
        }
    }

    [Command("Attachment.Actions")]
    public class AttachmentActionsCommand : AttachmentViewerCommand
    {
        protected override void Execute(CommandContext context)
        {
            BrainCommand.AttachmentViewer.ContentView?.ShowActions();
        }
    }

    /// <summary>
    /// Captures a screen image and adds it as a copied local file to the brain; enabled only for an
    /// editable brain on a platform that can capture the screen.
    /// </summary>
    [Command("Attachment.CaptureImageToAttachment")]
    public class CaptureImageToAttachmentCommand : BrainCommand
    {
        /// <summary>
        /// Logger whose category name is decoded from stored character data by the helper below.
        /// </summary>
        private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(DecodeString("»\u009E\u0098G~rsO\u0006kSN/?=)N$\u0001\u0018\u0011âäõë±åÌÄÏ·»µ\u009E³\u0084\u008B\u0096®mHdc\u007FFD^_/<\u000C90\t\n\u001C\u001D", "=\u001D®æPMÚ"));

        public override bool CanExecute(CommandContext context)
        {
            return BrainCommand.HasBrain && BrainCommand.IsBrainEditable && App.CanCaptureScreen;
        }

        protected override void Execute(CommandContext context)
        {
            // The source is read before the capture starts, because the callback runs once a file
            // path is available.
            WelreLio.Model.Attachments.IAttachmentSource source = BrainCommand.ActiveAttachmentSource;
            ServiceLocator.Get<IScreenCapture>().CaptureImage(path =>
            {
                // If no source was active when the capture started, the one active at callback
                // time is used instead.
                WelreLio.Model.Attachments.IAttachmentSource target = source == null ? BrainCommand.ActiveAttachmentSource : source;
                // Creates a local-file source from the captured path and attaches it in Copy mode,
                // so the brain keeps its own copy of the file.
                WelreLio.Model.Imports.ImportResult result = ((WelreLio.Engine.BrainEngine)BrainCommand.Brain).AddAttachments(target, WelreLio.Engine.BrainEngine.CreateSources(WelreLio.Model.Attachments.AttachmentSourceKind.LocalFile, path), WelreLio.Engine.AttachMode.Copy, false, path);
                // Opening the new attachment in the viewer is controlled by a user preference.
                if (App.Preferences.OpenAfterCapture)
                {
                    BrainCommand.AttachmentViewer.Open(result);
                }
            });
        }

        /// <summary>
        /// Same decoding scheme as in the info command: a seed built from the first four key
        /// characters and a per-index XOR.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Copies the resolved attachments to the clipboard and reports the result as a short success
    /// notification.
    /// </summary>
    [Command("Attachment.CopyAttachment")]
    public class CopyAttachmentCommand : AttachmentCommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            return HasAttachments;
        }

        protected override void Execute(CommandContext context)
        {
            App.Clipboard.CopyAttachments(Attachments);
            // A second read of Attachments re-resolves the selection to choose between the
            // single-item message and the count-based message.
            if (Attachments.Count == 1)
            {
                ((WelreLio.Engine.BrainEngine)BrainCommand.Brain).Ui.Notifications.Show(WelreLio.Model.Notification.Create(WelreLio.Model.Localizer.Get(DecodeString("æ×Ê³¦©°ò¢\u009E\u0085\u0099cocprW\u0004rTV6/;:\u0010\r", "¾íg\u0097²F\u0095BÊUÝ"), 0, false), WelreLio.Model.Notification.NotificationKind.Success, WelreLio.Model.NotificationDuration.Short));
            }
            else
            {
                ((WelreLio.Engine.BrainEngine)BrainCommand.Brain).Ui.Notifications.Show(WelreLio.Model.Notification.Create(WelreLio.Model.Localizer.Get(DecodeString("", "ÓÀC^{t\u0087í\"X"), new string[] { Attachments.Count.ToString() }), WelreLio.Model.Notification.NotificationKind.Success, WelreLio.Model.NotificationDuration.Short));
            }
        }

        /// <summary>
        /// Same decoding scheme as the other DecodeString helpers in this namespace.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
