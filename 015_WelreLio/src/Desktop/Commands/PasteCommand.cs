/*
 * Implements the Edit.Paste command: it decides whether paste is available, builds the tooltip and
 * menu text from the clipboard, and on execution sends the paste to the attachments panel, the
 * notes editor or the attachment clipboard's general paste. Clipboard thoughts are read as raw
 * bytes under App.ThoughtsDataType and re-parsed with ThoughtClipboard.Payload.Parse each time
 * they are needed, so no parsed state is kept between calls. Execute checks attachments focus
 * first, then notes focus, then falls back to App.AttachmentClipboard.Paste. The static helpers
 * let other code read the first clipboard thought or start an attachment transfer from a thought
 * payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio.Web;
using WelreLio.Brains;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Desktop.Attachments;
using WelreLio.Logging;
using Xwt;
using IAttachmentSource = WelreLio.Core.Model.IAttachmentSource;

namespace WelreLio.Desktop.Commands {
    [Command("Edit.Paste")]
    public class PasteCommand : AppCommand {

        /// <summary>
        /// A missing view counts as not focused, because the null-conditional result is compared
        /// with true.
        /// </summary>
        private bool IsAttachmentsFocused => CurrentView?.AttachmentsHaveFocus == true;

        private bool IsNotesFocused => CurrentView?.NotesHaveFocus == true;

        /// <summary>
        /// When a dialog has focus or the title is being edited, only clipboard text can be pasted.
        /// Otherwise notes focus needs clipboard text, any other focus is enabled, and an open
        /// popup disables the command.
        /// </summary>
        public override bool CanExecute(CommandArgs args) {
            if (DialogManager.ActiveDialog?.HasFocus == true ||
                CurrentView?.Plex?.TitleEditor.IsEditing == true) {
                return ClipboardHasText;
            }

            return (CurrentView?.NotesHaveFocus != true || ClipboardHasText) && ActivePopup?.IsOpen != true;
        }

        /// <summary>
        /// Returns false when the format is absent, the data is null, parsing yields null or the
        /// payload holds zero thoughts. Each call reads and parses the clipboard again.
        /// </summary>
        protected bool HasClipboardThoughts() {
            if (!Clipboard.ContainsData(App.ThoughtsDataType)) {
                return false;
            }

            byte[] thoughtData =
                (byte[])ClipboardHelper.GetData(App.ThoughtsDataType);
            if (thoughtData == null) {
                return false;
            }

            var container = ThoughtClipboard.Payload.Parse(thoughtData);
            return container != null && container.Thoughts.Count() > 0;
        }

        protected bool HasClipboardAttachments() {
            return App.AttachmentClipboard.HasAttachments;
        }

        /// <summary>
        /// Thoughts take precedence over attachments, and with no brain open the base tooltip is
        /// used.
        /// </summary>
        public override string GetToolTip(CommandArgs args) {
            if (IsBrainOpen) {
                if (HasClipboardThoughts()) {
                    return GetClipboardThoughtText();
                }

                if (HasClipboardAttachments()) {
                    return GetClipboardAttachmentText();
                }
            }

            return base.GetToolTip(args);
        }

        /// <summary>
        /// One thought gives the singular text followed by that thought's name. Several thoughts
        /// pass the count as a format argument. A count of zero or less logs an error and falls
        /// through to the base text, which happens only if the payload no longer matches the
        /// earlier HasClipboardThoughts check.
        /// </summary>
        public override string GetMenuText(CommandArgs args) {
            if (IsBrainOpen) {
                if (HasClipboardThoughts()) {
                    var payload = ThoughtClipboard.Payload.Parse(
                        (byte[])ClipboardHelper.GetData(App.ThoughtsDataType));
                    var thoughtCount = payload.Thoughts.Count();
                    if (thoughtCount == 1) {
                        return Strings.Translate(Pluralize(1, Unscramble("÷Ô¯¤±¹ºË©\u0097\u0093v'@vmQIgR.=(>)", "")), 1, false) + Unscramble("l", "") + payload.Thoughts.First().Name;
                    } else if (thoughtCount > 1) {
                        return Strings.Translate(Pluralize(thoughtCount, Unscramble("i^UR'#0u'\r\u0019\u0003PÕíàîÄüÇÙÈ££¦", "\u008A¦ò\u0006ÛA3êÉ¦")), 1, new string[] { thoughtCount.ToString() });
                    }

                    Log.Error(LogText.Format(Unscramble("ãÖª¹´²\u0095«\u0083\u009F\u008DgcrhEjZXY(.r:\u000F\t\u001A\u0014\u0015íù±¨¿ÒÅÛÎ¥¡¤¤ð", ""), Array.Empty<object>()), 74);
                } else if (HasClipboardAttachments()) {
                    // Exactly one attachment uses the singular text, and any other count, zero
                    // included, uses the plural text.
                    int downloadCount = App.AttachmentClipboard.GetContents().Attachments.Count;
                    if (downloadCount == 1) {
                        return Strings.Translate(Unscramble("VGGE\u0019n$?'? \u001C\u001B\u0017\u001Eìæ÷÷Ô", "\rð¾^U"), 1, false);
                    } else {
                        return Strings.Translate(Unscramble("ëÈÚÎì\u0099±¤ª\u0080¡\u0086\u0096v``{{dXG[\" \"33\u0010\u0018", ""), 1, false);
                    }
                }
            }

            return base.GetMenuText(args);
        }

        /// <summary>
        /// Returns false if handling should continue elsewhere
        /// </summary>
        private bool PasteIntoNotes() {
            // Thought payloads always return true after insertion. Text that is not a thought URL
            // is handed to Notes.PasteFromClipboard, and thought URLs become links whose text is
            // the thought name or the last path segment.
            var view = CurrentView;
            bool inserted;
            if (HasClipboardThoughts()) {
                var container = ThoughtClipboard.Payload.Parse(
                    (byte[])ClipboardHelper.GetData(App.ThoughtsDataType));
                // The editor's InsertLinks option chooses between link HTML from GetBelleRenHtml
                // and the plain thought name, each followed by a separator.
                bool insertLinks = view.Notes.Editor.Options.InsertLinks;
                StringBuilder noteText = new StringBuilder();
                // Walking ThoughtIds rather than Thoughts keeps the payload's id order, and ids
                // with no matching thought are skipped.
                foreach (Guid thtId in container.ThoughtIds) {
                    IThought thought = container.Thoughts.FirstOrDefault(
                        (IThought tht) => ((IEntity)tht).Id == thtId);
                    if (thought != null) {
                        if (insertLinks) {
                            noteText.Append(view.Notes.GetBelleRenHtml(thought) + Unscramble("à", ""));
                        } else {
                            noteText.Append(thought.Name + Unscramble("©", "ÐìÂ#i\u0095\u0012H"));
                        }
                    }
                }

                view.Notes.Editor.InsertHtml(noteText.ToString(), out inserted, false);
                // Returns true whatever the inserted flag reports, so the command does not fall
                // back to another paste.
                return true;
            }

            string text = null;
            // A failed clipboard read is logged and leaves text null, which the next check treats
            // like empty text.
            try {
                text = Clipboard.GetText();
            } catch (Exception ex) {
                Log.Warning(LogText.Format(Unscramble("jRS--+v)\u000BK\0\u001CôõçðêÆ\u008AÒÔÖ¶¯»º\u0090\u008DÐ\u0083\u009B~y:;gQSRN1%<4[H", "") + ex, Array.Empty<object>()), 126);
            }

            // Only text starting with ThoughtUrl.Prefix gets link handling here.
            if (string.IsNullOrWhiteSpace(text) || !text.StartsWith(ThoughtUrl.Prefix)) {
                return view.Notes.PasteFromClipboard();
            }

            // Parse reports the URL kind and fills brainId and thoughtId for the lookups below.
            ThoughtUrlKind kind = ThoughtUrl.Parse(text, out Guid brainId, out Guid thoughtId);
            if (kind == ThoughtUrlKind.BrainThought) {
                // When the URL names the current local brain, the thought is looked up directly.
                // If that lookup fails, the code skips the other brains and uses the path-segment
                // link at the bottom.
                if (Brain != null && ((ILocalBrainClient)Brain).BrainId == brainId) {
                    ThoughtResult result = ((ILocalBrainClient)Brain).GetThought(thoughtId);
                    if (result.Succeeded()) {
                        view.Notes.Editor.InsertHtml(Unscramble("Î", "J\u0002¢¦") + HtmlText.Encode(result.Thought.Name, true) + Unscramble("\u009Eâ", "Z1\u0010(L«%1I") + HtmlText.Encode(text, true) + Unscramble("íÁ", "P\u009DôáNf½\u0087CÉh$,"), out inserted, false);
                        return true;
                    }
                } else {
                    // Otherwise the current brain is searched first, then every other open brain.
                    // Each one is asked for a connection to the target brain, and the first
                    // successful lookup inserts the link.
                    var brainIds = new List<Guid> { App.CurrentBrainId };
                    brainIds.AddRange(App.Brains.Entries
                        .Where(brain => brain.Id != App.CurrentBrainId && brain.IsOpen)
                        .Select(brain => brain.Id));
                    foreach (Guid id in brainIds) {
                        BrainConnection connection = App.Brains.GetConnections(id, true, true, false)
                            .SingleOrDefault(c => c.BrainId == brainId);
                        if (connection != null) {
                            ThoughtResult result = connection.Client.GetThought(brainId, thoughtId);
                            if (result.Succeeded()) {
                                view.Notes.Editor.InsertHtml(Unscramble("2", "Ì\u000F°ÜzßÀ\u0094") + HtmlText.Encode(result.Thought.Name, true) + Unscramble("Â\u008E", "-ÆäÆæ¡%\u0004L") + HtmlText.Encode(text, true) + Unscramble("§\u009F", ""), out inserted, false);
                                return true;
                            }
                        }
                    }
                }
            } else if (kind == ThoughtUrlKind.Thought) {
                // A plain Thought URL is always resolved against the current brain.
                ThoughtResult result = ((ILocalBrainClient)Brain).GetThought(thoughtId);
                if (result.Succeeded()) {
                    view.Notes.Editor.InsertHtml(Unscramble("æ", "") + HtmlText.Encode(result.Thought.Name, true) + Unscramble("\u007F\u0001", "ì\u0005¨\u0087") + HtmlText.Encode(text, true) + Unscramble("Ãû", "\u0086¢pQF\u008D"), out inserted, false);
                    return true;
                }
            }

            // Fallback link text is the last '/' segment: "a/b/c" gives "c", and text ending in
            // '/' gives an empty segment.
            string[] parts = text.Split('/', StringSplitOptions.None);
            if (parts.Length != 0) {
                string html = Unscramble("\u00AD", "\u000B>u8F\u0092Ýp7+¯ÎÂ") + HtmlText.Encode(parts[parts.Length - 1], true) + Unscramble("\u0007I", "û\u0017wÏ\u001E\u0088%N»â>>VYIó") + HtmlText.Encode(text, true) + Unscramble("\u001D1", "¥?\u000F@é8?>\u0086YT");
                view.Notes.Editor.InsertHtml(html, out inserted, false);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Attachments focus is checked first, then notes focus. Anything not handled there goes to
        /// the attachment clipboard's general paste.
        /// </summary>
        protected override void Execute(CommandArgs args) {
            if (IsAttachmentsFocused) {
                if (HasClipboardThoughts()) {
                    // Thoughts pasted onto the attachments panel start an attachment transfer into
                    // the active source, and they win over clipboard attachments.
                    SetClipboardAttachmentListenerThought(ActiveAttachmentSource);
                    return;
                }

                if (HasClipboardAttachments()) {
                    // Every attachment is queued first, and processing is started once after the
                    // whole batch has been added.
                    foreach (AttachmentItem item in App.AttachmentClipboard.GetContents().Attachments) {
                        App.AttachmentManager.Add(ActiveAttachmentSource, item);
                    }

                    App.AttachmentManager.StartProcessing();
                    return;
                }
            }

            // When PasteIntoNotes returns false, execution falls through to the general paste
            // below.
            if (IsNotesFocused && PasteIntoNotes()) {
                return;
            }

            App.AttachmentClipboard.Paste();
        }

        /// <summary>
        /// One shared static logger serves both the instance methods and the static helpers.
        /// </summary>
        private static readonly ILogger Log =
            LogManager.GetLogger(Unscramble("\u008C·\u0083¯\u0086\u009Ajd?\\zUF@T2g\u001383\u0008\r\u001D\u001Eò¦ß÷îÐÎñÖ\u00ADª¯»¸", "\u0015\u0083Á~¢"));

        /// <summary>
        /// Returns an empty string with an error log when the data is missing, cannot be parsed or
        /// holds no thoughts. The singular text is followed by the first thought's name, and larger
        /// counts fill the count into the format.
        /// </summary>
        public static string GetClipboardThoughtText() {
            var thoughtData = (byte[])ClipboardHelper.GetData(App.ThoughtsDataType);
            if (thoughtData == null) {
                Log.Error(LogText.Format("Could not get clipboard paste data", Array.Empty<object>()), 213);
                return "";
            }

            var container = ThoughtClipboard.Payload.Parse(thoughtData);
            if (container == null) {
                Log.Error(LogText.Format(Unscramble("~YWJ!% \u0018\u000E\0\0\u0015\u0011äþ÷ØÔÆËÚØä¨½·\u0094\u0086\u0087\u009B\u008F$;2mHH[RT79\u007F", "\n\u0092ï\u009DÉsEö¬"), Array.Empty<object>()), 218);
                return "";
            }

            int thoughtCount = container.Thoughts.Count();
            if (thoughtCount == 1) {
                return Strings.Translate(Unscramble("wT/$19:K)\u0017\u0013õ¦ß÷îÐÎæÑ¯²©½¨", "=µ\u00AD\u0093$â"), 0, false) + Unscramble("\u001C", "\u0012\u009D¬ß!")
                    + container.Thoughts.First().Name;
            }

            if (thoughtCount > 1) {
                return Strings.Translate("Paste {0} thoughts", new string[] { thoughtCount.ToString() });
            }

            Log.Error(LogText.Format(Unscramble("", "ö\u0090@\u0097\t["), Array.Empty<object>()), 227);
            return "";
        }

        /// <summary>
        /// Any count other than one, zero included, uses the plural form with the count as its
        /// argument.
        /// </summary>
        public static string GetClipboardAttachmentText() {
            var attachmentCount = App.AttachmentClipboard.GetContents().Attachments.Count;
            if (attachmentCount == 1) {
                return Strings.Translate(Unscramble("¿\u009Co}!F|W_Wx43/64\u000E\u000F\u001F\u000C", ""), 0, false);
            } else {
                return Strings.Translate(Unscramble("ÓÀÂÆ\u0094\u0091©¼¢¸©\u009E\u009E\u008Dhxcs\\P_SZ(*+;(\u0010", "®OÏÐ\u0004µ\u001BöN\u000F"), new string[] { attachmentCount.ToString() });
            }
        }


        /// <summary>
        /// sourceThoughtId is set only on success, from the payload's SourceThoughtId. Every
        /// failure path returns null, logs an error and leaves sourceThoughtId null.
        /// </summary>
        public static IThought GetClipboardThought(out string sourceThoughtId) {
            sourceThoughtId = null;
            var thoughtData = (byte[])ClipboardHelper.GetData(App.ThoughtsDataType);
            if (thoughtData == null) {
                Log.Error(LogText.Format("GetClipboardThought got null clipboard data", Array.Empty<object>()), 246);
                return null;
            }

            var container = ThoughtClipboard.Payload.Parse(thoughtData);
            if (container == null) {
                Log.Error(LogText.Format(Unscramble("AtL_VPK\u0005!=+\0\u0006\u0011\u0005\u001AÇùýþÍÍ\u008FÕÒª¿³°\u008E\u0094ÎÅÜpc}lGOZF\u0012", "ß_\u0016¿"), Array.Empty<object>()), 251);
                return null;
            }

            if (container.Thoughts.Count() >= 1) {
                sourceThoughtId = container.SourceThoughtId;
                return container.Thoughts.First();
            }

            Log.Error(LogText.Format(Unscramble("U``czL_qU)7,:=\u0011\u000E3\r\u0011âáñ»ÁÆÞÃß¬¢\u00A0úÑÈ\u009B\u009E\u0092pk{nR\u0006", ""), Array.Empty<object>()), 259);
            return null;
        }

        /// <summary>
        /// Returns silently when the clipboard has no thought bytes. Otherwise it delegates to the
        /// overload that takes the payload bytes.
        /// </summary>
        public static void SetClipboardAttachmentListenerThought(IAttachmentSource target) {
            var thoughtData = (byte[])ClipboardHelper.GetData(App.ThoughtsDataType);
            if (thoughtData == null) {
                return;
            }

            SetClipboardAttachmentListenerThought(target, thoughtData);
        }

        /// <summary>
        /// Disabled attachments show an error alert. An unparseable payload, or a source brain that
        /// is neither local nor open, returns silently. Otherwise the transfer is prepared, and for
        /// same-brain payloads a downloader runs on UiContext. isMove is passed to
        /// PrepareAttachmentDownload.
        /// </summary>
        public static void SetClipboardAttachmentListenerThought(IAttachmentSource target,
            byte[] thoughtData, bool isMove = false) {

            if (!App.AttachmentsEnabled) {
                App.Alerts.ShowError(
                    Strings.Translate(Unscramble("0\u000Fáî×ýÉÓÇÚÒí\u009F¡¿\u00AD\u0087\u0089\u0091¯lZcw", "xCîË2ò\u008E"), 0, false),
                    Strings.Translate(Unscramble("³\u008EanW}ISGZRm\t>(&'\u0003\u0010+ãúäòÊÍÃÆÝ©¼¼\u009F³´\u0099\u009D", "NGÊ\u0095qJ\rúÅ¡"), 0, false));
                return;
            }

            var container = ThoughtClipboard.Payload.Parse(thoughtData);
            if (container == null) {
                return;
            }

            // The source brain must be the local brain id or a registered brain that is currently
            // open.
            if (container.Source.BrainId != BrainRegistry.BrainEntry.LocalBrainId && !App.Brains.Entries.
                    Any(brain =>
                        brain.Id == container.Source.BrainId &&
                        brain.IsOpen)) {
                return;
            }

            OperationResult<AttachmentDownload> fileDownloadTaskArgs =
                ((ILocalBrainClient)Brain)
                    .PrepareAttachmentDownload(target.Id, container, false,
                        isMove);
            // Only the first error is shown, and nothing further runs after a critical error.
            if (fileDownloadTaskArgs.HasCriticalErrors()) {
                App.Alerts.ShowError(
                    Strings.Translate(Unscramble("\u0008) )\0\u000F\nX8àâæ·ðÆÝÁÙ\u0097¢¾\u00AD¸\u008E\u0099", "\t\\Ç\u0018>åy.\u0010õ"), 0, false),
                    fileDownloadTaskArgs.Errors[0]);
                return;
            }

            if (fileDownloadTaskArgs.Item.IsSameBrain) {
                var downloader = new SameBrainAttachmentDownloader(fileDownloadTaskArgs.Item);
                downloader.Run(UiContext);
                // If the downloader reports an Origin after Run, the origin is requested from the
                // payload's OriginBrainId. A critical error there shows its first error.
                if (downloader.Origin != null) {
                    OperationResult<ThoughtClipboard.Payload> downloadTaskArgs = ((ILocalBrainClient)Brain)
                        .RequestOrigin(container.OriginBrainId, downloader.Origin, false);
                    if (downloadTaskArgs.HasCriticalErrors()) {
                        App.Alerts.ShowError(
                            Strings.Translate(Unscramble("¾\u009Fqzqp{\u000BiWS5f\u001F7.\u0010\u000E&\u0011ïòéýè", "MnÌkëô"), 0, false),
                            downloadTaskArgs.Errors[0]);
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Sums the first four key characters into num, then XORs each data character with (num + 7
        /// * i) % 255. For example, a key sum of 300 XORs character 0 with 45 and character 1 with
        /// 52.
        /// </summary>
        private static string Unscramble(string data, string key) {
            char[] chars = data.ToCharArray();
            char num = (char)(key[0] + key[1] + key[2] +
                key[3]);
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((num + i * 7) % 0xFF));
            return new string(chars);
        }

        public PasteCommand() {
        }

        /// <summary>
        /// Paste is a one-shot action, never a checked or unchecked toggle.
        /// </summary>
        public override bool IsToggle {
            get { return false; }
        }
    }
}
