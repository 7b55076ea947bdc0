/*
 * Shared base for the attachment actions. It supplies a logger, a check for whether the active
 * source already has attachments, and URL normalization used by LinkToUrlAction. It also sets a
 * default rule that the action is available whenever a brain is open.
 */
using WelreLio.Core;
using WelreLio.Utilities;
using WelreLio.Utilities.Logging;

namespace WelreLio.Shell.Actions
{
    public abstract class AttachmentAction : ActionBase
    {
        protected static readonly ILogger Log = LogManager.GetLogger(Unscramble("ë®¨\u0096©\u0083\u0080\u009EÙºc~\u007FoMY\u001EtQ(!24\u0005\u001BA:\u0014êàÆöåßÚÐÎ\u00AD«½\u0099«\u0092\u008C\u0097\u0093no\u007Fl\\I@YZ,-", "Æª\u001952ä\u000C\tÉÌ\u0019æ"));

        /// <summary>
        /// Asks the attachment store for the active source's attachments by its Id and SourceType
        /// and is true when the returned list holds one or more items.
        /// </summary>
        protected bool HasAttachments =>
            BrainAction.Attachments.GetAttachments(BrainAction.ActiveSource.Id, BrainAction.ActiveSource.SourceType, false, false).Item.Count > 0;

        public override bool CanExecute(ActionContext context)
        {
            return BrainAction.IsBrainOpen;
        }

        /// <summary>
        /// Applies two prefixes in order: one when the text is a bare address, then another if the
        /// result still fails the URL check. A given input can receive both prefixes, one, or
        /// neither.
        /// </summary>
        public static string NormalizeUrl(string url)
        {
            if (UrlHelper.IsBareAddress(url))
                url = Unscramble("Ö£\u00A0¼£±ß", "1ò!v\u008DÃ") + url;

            if (!UrlHelper.IsValidUrl(url, false))
                url = Unscramble("\u0010\u000Bòý®´\u008D", "mòf±ïC¾\u00AD\u0004çO ") + url;

            return url;
        }

        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
