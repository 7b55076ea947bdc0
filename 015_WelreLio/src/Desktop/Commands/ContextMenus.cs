/*
 * Builds the clipboard-driven paste commands for the editor's context menu.
 * PasteCommandBase.GetPasteAction looks at the clipboard in a fixed order: attachments, then
 * thoughts, then image, then URIs, then text. From the first match it builds a PasteAction that
 * holds a title and a delegate. Each command calls GetPasteAction again whenever it is asked for
 * visibility, enablement, title or execution, so every answer reflects the clipboard at that
 * moment. The two paste commands differ only in whether the delegate receives the Plex or the Item
 * target.
 */
using System;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Utilities.Text;
using WelreLio.Editing;
using Xwt;

namespace WelreLio.Desktop.Commands
{
    /// <summary>
    /// Pairs a menu title with the delegate that carries out the paste. The delegate takes the
    /// chosen target, so one action object serves both paste commands.
    /// </summary>
    public class PasteAction
    {
        public enum PasteTarget
        {
            Plex,
            Item
        }

        public string Title { get; private set; }

        /// <summary>
        /// The delegates built in GetPasteAction capture the clipboard data, the editor and the
        /// attachment source at build time. Calling Perform later pastes that captured data.
        /// </summary>
        public Action<PasteTarget> Perform { get; private set; }

        /// <summary>
        /// Set only for the thoughts paste. PasteOnItemCommand reads it to disable itself, because
        /// the thoughts delegate ignores the target.
        /// </summary>
        public bool PlexOnly { get; private set; }

        public PasteAction(string title, Action<PasteTarget> perform, bool plexOnly = false)
        {
            this.Title = title;
            this.Perform = perform;
            this.PlexOnly = plexOnly;
        }
    }
}

namespace WelreLio.Desktop.Commands
{
    public abstract class PasteCommandBase : CommandBase
    {
        /// <summary>
        /// Returns null when the editor is not editable, when no clipboard format matches, or when
        /// any step throws. The first branch that matches wins, so attachment content hides any
        /// image, URI or text that is also on the clipboard.
        /// </summary>
        public static PasteAction GetPasteAction(IAttachmentSource attachmentSource)
        {
            PlexEditor editor = Editor;
            // The editor reference is read before this check, and the delegates below capture that
            // local rather than reading Editor again.
            if (!IsEditable)
            {
                return null;
            }
            string text = null;
            PasteAction action = null;
            try
            {
                if (ClipboardService.Attachments.HasContent)
                {
                    AttachmentClipboard.ClipboardContent content = ClipboardService.Attachments.GetContent();
                    System.Collections.Generic.HashSet<Attachment> attachments = content.Attachments;
                    string id;
                    // A single attachment gets a title chosen by its type. Several attachments get
                    // one count-based title, whatever their types.
                    if (attachments.Count == 1)
                    {
                        Attachment attachment = System.Linq.Enumerable.Single<Attachment>(attachments);
                        switch (attachment.Type)
                        {
                        case AttachmentType.EmbeddedImage:
                            id = Localizer.GetText(Unscramble("", "\u0088E\u0094È®Nò¤"), 0, false);
                            break;
                        case AttachmentType.EmbeddedFile:
                            id = Localizer.GetText(Unscramble("\u000B(:.L9\u0011\u0004\nàÊúöÄ", ""), 0, false);
                            break;
                        case AttachmentType.WebLink:
                            id = Localizer.GetText(Unscramble("", ""), 0, false);
                            break;
                        case AttachmentType.FolderLink:
                            id = Localizer.GetText(Unscramble("àÑÕ·ç\u0080¶\u00AD\u0091\u0089¿\u0093lbDxXJ@W_3", "\u008FÝQîÆ\u0083f"), 0, false);
                            break;
                        case AttachmentType.FileLink:
                            id = Localizer.GetText(Unscramble("", "\u008FRÞ]>ãDâãÃì\u001A:2\u009E:"), 0, false);
                            break;
                        // Unknown attachment types still get a generic title and a paste action;
                        // the type is only logged.
                        default:
                            id = Localizer.GetText(Unscramble("", "\u0092\"öéP\u0016<Ü"), 0, false);
                            Logger.Warn(LogFormatter.Format(Unscramble("", "Bpr!=,\u000E#3\u008D"), new object[] { attachment.Type }), 72);
                            break;
                        }
                    }
                    else
                    {
                        // The attachment count is formatted into the localized title as its single
                        // argument.
                        id = Localizer.GetText(Unscramble("", "_Ü\u008Fg%ôõ\u0006\t"), new string[] { attachments.Count.ToString(Unscramble("ñö", "úÐæ\r")) });
                    }
                    // The attachment set is captured here and iterated only when Perform runs.
                    action = new PasteAction(id, delegate(PasteAction.PasteTarget target)
                    {
                        // A Plex target pastes each attachment as a thought. An Item target pastes
                        // each one onto the captured attachment source.
                        if (target == PasteAction.PasteTarget.Plex)
                        {
                            foreach (Attachment attachment in attachments)
                            {
                                ClipboardService.AttachmentPaster.PasteAsThought(attachment);
                            }
                        }
                        else
                        {
                            foreach (Attachment attachment in attachments)
                            {
                                ClipboardService.AttachmentPaster.PasteOnto(attachmentSource, attachment);
                            }
                        }
                        // Commit runs once after the loop, whichever target was chosen, so the
                        // paster can batch the per-attachment calls.
                        ClipboardService.AttachmentPaster.Commit();
                    }, false);
                }
                else if (Clipboard.ContainsData(ClipboardService.ThoughtsDataType))
                {
                    // The title comes from ThoughtClipboard and the delegate ignores the target.
                    // The action is marked PlexOnly so the item command disables itself.
                    action = new PasteAction(ThoughtClipboard.GetPasteTitle(), delegate(PasteAction.PasteTarget target)
                    {
                        ThoughtClipboard.Paste(attachmentSource);
                    }, true);
                }
                else if (Clipboard.ContainsData(TransferDataType.Image))
                {
                    // The title is computed when the action is built. The image itself is read and
                    // saved only when Perform runs.
                    action = new PasteAction(Localizer.GetText(Unscramble("*\u000B\u001B\t\u00ADÚðëëÃäÙÚ¥¬", ""), 0, false), delegate(PasteAction.PasteTarget target)
                    {
                        // The image is saved before either paste call. The returned URI is then
                        // used both to build the Markdown content and as the reference list passed
                        // to the editor.
                        string imageUri = ImageStore.SaveImage(Clipboard.GetImage(), Localizer.GetText(Unscramble("\u0005<45\rD!\u0019\u000CòèðÒÏÈ×Òð¤¡¶", ""), 0, false), -1);
                        if (target == PasteAction.PasteTarget.Plex)
                        {
                            editor.PasteOnPlex(PlexEditor.BuildContent(PasteContentKind.EmbeddedImage, new string[] { imageUri }), MarkupFormat.Markdown, false, false, new string[] { imageUri });
                        }
                        else
                        {
                            editor.PasteOnItem(attachmentSource, PlexEditor.BuildContent(PasteContentKind.EmbeddedImage, new string[] { imageUri }), MarkupFormat.Markdown, false, new string[] { imageUri });
                        }
                    }, false);
                }
                else if (Clipboard.ContainsData(TransferDataType.Uri))
                {
                    // A URI format on the clipboard may still yield no parsable list. In that case
                    // the else branch falls back to a single URI or plain text, and that text then
                    // goes through the URL check below.
                    string[] uris = ClipboardService.Attachments.GetUris();
                    if (uris != null && uris.Length != 0)
                    {
                        // The title differs for one URI and for several. Both choices go through
                        // the same localizer call.
                        action = new PasteAction(Localizer.GetText(uris.Length == 1 ? Unscramble("=\u0012\u0010ð¢ÃûÒÜÊðÔ¨®", "\u009CZ\u001C]") : Unscramble("Mb``2sKBLZ\0$8>\u0011", "çeÕÜ´|\u0088ØÉ4äxâ"), 0, false), delegate(PasteAction.PasteTarget target)
                        {
                            if (target == PasteAction.PasteTarget.Plex)
                            {
                                editor.PasteOnPlex(PlexEditor.BuildContent(PasteContentKind.Uris, uris), MarkupFormat.Markdown, false, false, uris);
                            }
                            else
                            {
                                // Pasting onto an item uses MarkupFormat.MarkedupText, while
                                // pasting onto the plex uses Markdown. The same split appears for
                                // text URLs below.
                                editor.PasteOnItem(attachmentSource, PlexEditor.BuildContent(PasteContentKind.Uris, uris), MarkupFormat.MarkedupText, false, uris);
                            }
                        }, false);
                    }
                    else
                    {
                        // Only an absolute URI is taken as text. A relative one falls through to
                        // the clipboard's plain text, if any.
                        System.Uri uri = (System.Uri)ClipboardHelper.GetData(TransferDataType.Uri);
                        if (uri != null && uri.IsAbsoluteUri)
                        {
                            text = uri.AbsoluteUri;
                        }
                        else if (Clipboard.ContainsData(TransferDataType.Text))
                        {
                            text = Clipboard.GetText();
                        }
                    }
                }
                else if (Clipboard.ContainsData(TransferDataType.Text))
                {
                    text = Clipboard.GetText();
                }
                // Text becomes a paste action only if it passes UrlValidator.IsUrl. Plain non-URL
                // text leaves the action null, which is the case PasteDisabledCommand enables on.
                if (action == null && !string.IsNullOrEmpty(text) && UrlValidator.IsUrl(text, false))
                {
                    action = new PasteAction(Localizer.GetText(Unscramble("]rpP\u0002c[2<*\u0003/\u0008", ""), 0, false), delegate(PasteAction.PasteTarget target)
                    {
                        if (target == PasteAction.PasteTarget.Plex)
                        {
                            editor.PasteOnPlex(PlexEditor.BuildContent(PasteContentKind.Text, new string[] { text }), MarkupFormat.Markdown, false, false, new string[] { text });
                        }
                        else
                        {
                            editor.PasteOnItem(attachmentSource, PlexEditor.BuildContent(PasteContentKind.Text, new string[] { text }), MarkupFormat.MarkedupText, false, new string[] { text });
                        }
                    }, false);
                }
                return action;
            }
            catch (Exception ex)
            {
                // Any exception from reading the clipboard or building the action is logged with
                // its message and ends in the null return below. Exceptions thrown later inside
                // Perform are not caught here.
                Logger.Warn(LogFormatter.Format(Unscramble("PnQEC\u0018H.$8>B\u000E\u0015\u0003\nìâôºÂÄÆÆß«ª\u00A0½À\u0086\u008D\u0081\u0095ke(9", "¿\u00ADÔÒwv\t\tO") + ex.Message, new object[0]), 148);
            }
            return null;
        }

        /// <summary>
        /// Sums the first four key characters into a seed. Each character at index i is then XORed
        /// with (seed + i * 7) % 255. For example, with a seed of 10, index 2 uses mask 24.
        /// Applying it again with the same key restores the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The sum is cast to char, so it wraps modulo 65536 before the per-index mask is
            // computed.
            char @as = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int @by = 0; @by < array.Length; @by++)
            {
                array[@by] = (char)(array[@by] ^ (char)(((int)@as + @by * 7) % 255));
            }
            return new string(array);
        }

        /// <summary>
        /// The logger name passes through Unscramble once, when the class is first initialized.
        /// </summary>
        private static readonly ILogger Logger = LogManager
            .GetLogger(Unscramble("ðÃ×û²¦§»ò§\u008F\u0082\u0093th~;_LG\\YQ\">z\u000B\u0003\u001A\u0004\u00121ëÏü÷ÌÉÁÒÿ¥¸·", "È3PXoèå"));
    }
}

namespace WelreLio.Desktop.Commands
{
    [CommandId("Edit.PasteOnPlex")]
    public class PasteOnPlexCommand : PasteCommandBase
    {
        /// <summary>
        /// Visible whenever any paste action exists, including the plex-only thoughts paste.
        /// </summary>
        public override bool IsVisible(CommandContext context)
        {
            return PasteCommandBase.GetPasteAction(CurrentAttachmentSource) != null;
        }

        public override bool IsEnabled(CommandContext context)
        {
            return PasteCommandBase.GetPasteAction(CurrentAttachmentSource) != null;
        }

        /// <summary>
        /// With an action, the menu shows that action's specific title. Without one, it falls back
        /// to a localized generic label followed by ShortcutText.
        /// </summary>
        public override string GetTitle(CommandContext context)
        {
            PasteAction a = PasteCommandBase.GetPasteAction(CurrentAttachmentSource);
            if (a != null)
            {
                return a.Title;
            }
            return Localizer.GetText(Unscramble("©\u009E\u0095mf`q2", "") + ShortcutText, 0, false);
        }

        private static string Unscramble(string text, string key)
        {
            char @as = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int @by = 0; @by < array.Length; @by++)
            {
                array[@by] = (char)(array[@by] ^ (char)(((int)@as + @by * 7) % 255));
            }
            return new string(array);
        }

        /// <summary>
        /// The action is rebuilt at execution time rather than reused from menu display, so it
        /// pastes whatever the clipboard holds when the command runs.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            PasteAction a = PasteCommandBase.GetPasteAction(CurrentAttachmentSource);
            if (a != null)
            {
                a.Perform(PasteAction.PasteTarget.Plex);
            }
        }
    }
}

namespace WelreLio.Desktop.Commands
{
    /// <summary>
    /// Inherits IsVisible and GetTitle, so the item entry shows the same title as the plex entry.
    /// Only enablement and the target differ.
    /// </summary>
    [CommandId("Edit.PasteOnItem")]
    public class PasteOnItemCommand : PasteOnPlexCommand
    {
        /// <summary>
        /// Disabled when the only available action is the thoughts paste, because that paste cannot
        /// target an item.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            PasteAction a = PasteCommandBase.GetPasteAction(CurrentAttachmentSource);
            return a != null && !a.PlexOnly;
        }

        /// <summary>
        /// Same flow as the base Execute, but it passes the Item target. The delegate then pastes
        /// onto the captured attachment source.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            PasteAction a = PasteCommandBase.GetPasteAction(CurrentAttachmentSource);
            if (a != null)
            {
                a.Perform(PasteAction.PasteTarget.Item);
            }
        }
    }
}

namespace WelreLio.Desktop.Commands
{
    /// <summary>
    /// Inherits from the plex command but overrides every decision it shows. Its title comes from
    /// the fixed Title property rather than from a paste action.
    /// </summary>
    [CommandId("Edit.PasteDisabled")]
    public class PasteDisabledCommand : PasteOnPlexCommand
    {
        public override string Title
        {
            get
            {
                return Unscramble("ñÖ\u00ADª¯»¸Í¯\u0095\u0091t)^toWO", "\n\u008A!ühB");
            }
        }

        /// <summary>
        /// The fixed Title string is passed through the localizer on each request.
        /// </summary>
        public override string GetTitle(CommandContext context)
        {
            return Localizer.GetText(Title, 0, false);
        }

        private static string Unscramble(string text, string key)
        {
            char @as = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int @by = 0; @by < array.Length; @by++)
            {
                array[@by] = (char)(array[@by] ^ (char)(((int)@as + @by * 7) % 255));
            }
            return new string(array);
        }

        public override bool ShowShortcut
        {
            get { return false; }
        }

        public override bool ShowIcon
        {
            get { return false; }
        }

        /// <summary>
        /// Enabled only when GetPasteAction finds nothing but the clipboard text is not blank. One
        /// example is plain text that fails the URL check.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            return PasteCommandBase.GetPasteAction(CurrentAttachmentSource) == null && !TextHelper.IsBlank(Clipboard.GetText());
        }

        /// <summary>
        /// Always hidden, so only the IsEnabled state and the title are used by whatever consults
        /// this command.
        /// </summary>
        public override bool IsVisible(CommandContext context)
        {
            return false;
        }
    }
}
