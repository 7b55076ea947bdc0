/*
 * Shared base for the attachment-link commands. By default it enables them only when the brain is
 * editable. It also offers a check for existing attachments on the active source, URL
 * normalisation and a shared logger.
 */
using System.Collections.Generic;
using WelreLio.Core.Attachments;
using WelreLio.Core.Operations;
using WelreLio.Data;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Commands {
    public abstract class AttachmentLinkCommand : EditCommand {
        public override bool CanExecute(CommandContext context) {
            return AppCommand.IsBrainEditable;
        }
        protected bool SourceHasAttachments {
            get {
                // Without an active source or brain there is nothing to query, so false is
                // returned.
                if (AppCommand.ActiveAttachmentSource == null || AppCommand.ActiveBrain == null) {
                    return false;
                }
                Result<List<Attachment>> attachments = ((BrainStore)AppCommand.ActiveBrain).GetAttachments(AppCommand.ActiveAttachmentSource.Id, AppCommand.ActiveAttachmentSource.SourceType, false);
                // A failed query counts as having no attachments, the same as an empty list.
                return ((IResult<Result<List<Attachment>>>)attachments).IsSuccess() && attachments.Item.Count > 0;
            }
        }
        public static string NormalizeUrl(string url) {
            if (UrlUtils.NeedsSchemePrefix(url)) {
                url = Decode("", "õþk\u0097»¶P\u001D(\u0010úc\u000B") + url;
            }
            // This check runs on the possibly already prefixed value, so both prefixes can be
            // added to one input.
            if (!UrlUtils.IsValidUrl(url, false)) {
                url = Decode("", "\u001D±'\u00138\tÁ\u009DøgÃák") + url;
            }
            return url;
        }
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Static and shared by every subclass, so all attachment-link commands log under one
        /// logger name.
        /// </summary>
        protected static readonly ILogger Logger = LogManager.GetLogger(Decode("é¬®\u0090«\u0081\u008E\u0080Û¸axymOW\0vS.'06;\u0015C8\u0012ìâÄøÛÝØÖÈ¯©£\u0097©\u0090\u008A\u0091\u0091lmab^KF_X.#", "äV6L\u0012xÇ^\u0008"));
    }
}
