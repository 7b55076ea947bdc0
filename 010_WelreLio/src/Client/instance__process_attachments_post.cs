/*
 * Attaches a value to a thought and handles each outcome, and routes two public Post entry points
 * into a shared Post overload. ProcessAttachment first rejects values that match a pattern, then
 * calls Attach and branches on what it returns: a new attachment, a rejection, a duplicate or a
 * plain failure. For a duplicate it asks the user to pick one of four options and compares the
 * returned string with localized labels to choose between reusing the existing entry, navigating
 * to it, or refreshing it. Whether a successful outcome also navigates to the attachment's source
 * depends on the ActivateAttachment flag of _x__x_xx_xxx__xx_xx__x_x. Post and PostItem build a
 * Navigation.Origin of kind FromAttachment from the given source and forward everything to the
 * shared Post overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;

namespace WelreLio.Client
{
    public partial class instance__process_attachments_post
    {
        /// <summary>
        /// Passes both the encoded text and its key to EncodedStringTable.Decode; every literal in
        /// this file goes through it.
        /// </summary>
        private static string Decode(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns a ThoughtResponse for every path: the new or existing attachment on success, a
        /// failure with messages otherwise, or a failure whose Data marks that navigation took
        /// place. _position defaults to Last and is only forwarded to Attach.
        /// </summary>
        private ThoughtResponse ProcessAttachment(string _description, string _value, Attachment.Kind _type, System.Guid _thoughtId, SourceKind _sourceKind, bool _create_MissingThought, bool _create_MissingThoughtType, AttachmentSettings.Position _position = AttachmentSettings.Position.Last)
        {
            // The pattern is decoded and compiled again on each call; a matching _value stops
            // processing before Attach is reached.
            Regex Regex = new System.Text.RegularExpressions.Regex(Decode(" ÞÍ¾Àü\u0092óê\u0099", "ØÁ\u008BXÊêÙ\u0090õ+~"));
            if (Regex.IsMatch(_value))
            {
                // The user is told before the failure is returned, so both the message and the
                // result's error text come from this one branch.
                __xx__x___xxx___xxxxx___.ShowMessage(Texts.Get(Decode("", "3AøÎ|Ôá\u0011S\u0011"), 0, false), Texts.Get(Decode("", "\u0017îÛòùD*w\u0081¡"), 1, false), new string[]{Texts.Get(Decode("l@H7%?v\u0010-", "\u0080ý8w+{NÏ=\u009B\n2Ë\u009F"), 0, false)});
                return Result<ThoughtResponse>.Failure(new string[]{Decode("ÀëÿöðÒ\u008DÕÏ¶¨³¿þ\u0091\u0084\u0096Úpf\u007Fc>AEA_\"< $$D\u0004\u0014Yá§æôîÇ\u008AÕÊÖ°¨", "E\u007FýÀä«´O:<þ¨")});
            }
            AttachResult result = ___x_____xxx__x_x______.Attach(_x_xx______xx_x_x_xxxx_, _type, _thoughtId, _description, _value, _sourceKind, _create_MissingThought, _create_MissingThoughtType, _position);
            // A non-null attachment is checked first, so it wins even if Rejected or Duplicate are
            // also set on the same data.
            if (result.Data.Attachment != null)
            {
                if (_x__x_xx_xxx__xx_xx__x_x.ActivateAttachment)
                {
                    // The second argument is true and no origin is passed, unlike the link case
                    // below, which registers one.
                    NavigateTo(result.Data.Attachment.SourceId, true, null);
                }
                return ThoughtResponse.FromAttachment(result.Data.Attachment);
            }
            if (result.Data.Rejected)
            {
                // File and Folder messages fill their placeholder with _description, while the
                // fallback message uses _value, because other source kinds have no separate
                // description to show.
                if (_sourceKind == SourceKind.File)
                {
                    __xx__x___xxx___xxxxx___.ShowMessage(Texts.Get(Decode("\u0087±¹¤ª\u008C\u0082\u0094»v}qtvHI]No\u000E&:8%\u001F\u0006\u0018ãïëñÈÌþÙ×Ê¡¥\u00A0", "´eø¯ø"), 0, false), Texts.Get(Decode("#\u0015\u001D\u0008öàþðßÑØÒÙ©¥ª¸©Ê\u00AD\u009B\u0095dI{b|GCW]\u0014(\u001A=3\u0016\r\u0019\u000C", "÷RMÎk"), 1, new string[]{_description}), new string[]{Texts.Get(Decode(">öþå÷ñ\u0088âÿ", "±\u009BºtkB\u0002"), 0, false)});
                }
                else if (_sourceKind == SourceKind.Folder)
                {
                    __xx__x___xxx___xxxxx___.ShowMessage(Texts.Get(Decode("", "À+ Ï¡\u0098ù\u00140'"), 0, false), Texts.Get(Decode("\u0082¶¼¯\u0097\u0083\u009F\u009FAszt\u007FKGTVKh\u000B;7\u0006\u000C\u00026\nñíðòÄÌûÙé¬¤§¾\u0088\u0093", "<ÅàäÁÒ¹"), 1, new string[]{_description}), new string[]{Texts.Get(Decode("A\u007FelpH\u0003{p", "\u0013ÀÃk¢Ò#\u0017.ç"), 0, false)});
                }
                else
                {
                    __xx__x___xxx___xxxxx___.ShowMessage(Texts.Get(Decode("¾{cblvHJuO6(3?3\0\u0002\u0007TÔúã×éÐÊÑÑ¥£\u009Aº\u0088\u008B\u0085\u0084\u009Fhs", "=\u0013ÙÑ"), 0, false), Texts.Get(Decode("ÚÞÄÇÏ«§·\u0096ª\u0091\u008D\u0090\u0092ol~c0p^_{5<.55\u0001\u000F&\u0016ÔïáàûËÞ", ""), 1, new string[]{_value}), new string[]{Texts.Get(Decode("", "¼=Å\u001FÃ"), 0, false)});
                }
                return Result<ThoughtResponse>.Failure(new string[]{Decode("", "Ñ\u0097/6Ï\u009D¼Õ9È")});
            }
            if (result.Data.Duplicate)
            {
                // Each of the three branches below assigns choice, so it is always set before the
                // comparisons.
                string choice;
                if (_sourceKind == SourceKind.File)
                {
                    // Each dialog offers four labels. The answer is matched later by string
                    // equality against Texts.Get results, so these labels and those comparisons
                    // must yield identical text.
                    choice = __xx__x___xxx___xxxxx___.AskChoice(Texts.Get(Decode("&\u0012\u0018\u000B\u000BïãóÚÖÝÑÔÖ¨©½®Ï®\u0086\u009A\u0098Dxg{B@JRi+\t 8\t\t", "Zß-ûUWxx}Ü¹"), 0, false), Texts.Get(Decode("½xn}auMMpLK'.<6\u0007\u0007\u0004Y8ìàöÛÕÜÎÕÕ¡¯\u0086¶¢\u0095\u008F\u009C\u0092", "@ãQ\u0083æ+ïM"), 1, new string[]{_description}), new string[]{Texts.Get(Decode("«\u0085\u0083\u008Aic:XCGSRR", ""), 0, false), Texts.Get(Decode("ÁóûêÔÎÀÒý·¾°»·\u008B\u0088\u009A\u008F-Ku|", "÷ÚáÏ|["), 0, false), Texts.Get(Decode("$\u0010\u0006\u0005\tíåõØÔÓÏÖÔ®¯¿¬ñ¨\u008C\u0082\u0092dke}", "\u001D£ÞÁY'ÏZÕî"), 0, false), Texts.Get(Decode("\u001B\u001D\u0005\0\u000Eèæè×éÐÊÑÑ\u00AD¢\u00A0¡ò±\u008F\u0081\u0094adk", ""), 0, false)});
                }
                else if (_sourceKind == SourceKind.Folder)
                {
                    choice = __xx__x___xxx___xxxxx___.AskChoice(Texts.Get(Decode("0\u0004êùåññÁìÀÏ£ª¸º»\u008B\u0098Ý¼metrldXG[\" *2\t\u000B)\0\u0018éé", ""), 0, false), Texts.Get(Decode("", ""), 1, new string[]{_description}), new string[]{Texts.Get(Decode("\u0081¿¥¬°\u0088Ã·\u009Amitt", "\u00066\u0097ï"), 0, false), Texts.Get(Decode("sE-8&0\u000E\0/\u0001\u0008âéùõúÈÙ\u009Aú¦\u00AD", ""), 0, false), Texts.Get(Decode("ôÀÖµ¹½µ\u0085¨\u0084\u0083\u009Feey~L]\u001Ey_3%4;\u0015\r", "\u009C\u009A¾»`ä×A"), 0, false), Texts.Get(Decode("7\u0001éôúüòÄëÅÌÞ¥¥¹¾\u008C\u009DÞ¥\u009BvauxG", "\u001B\u00A0\\Z¾ùFå¼ù"), 0, false)});
                }
                else
                {
                    choice = __xx__x___xxx___xxxxx___.AskChoice(Texts.Get(Decode("ãÕÝÈ¶\u00A0¾°\u009F\u0091\u0098\u0092\u0099jduyj\u000ByAV\0<;7>\u000C\u000E\u0016-ïÅüôõÍ", "4ÚKL|\nÁ\u0081§´ÛÓDs"), 0, false), Texts.Get(Decode("\u008D·¿®\u0090\u0082\u009C\u009E@|{w~LFWW4i\u001B'0\"\u001E\u0005\u0019\u001CîèðÏÍëÂÖ×«", "nù®±¬ÂÂ7"), 1, new string[]{_value}), new string[]{Texts.Get(Decode("UkQX\\To\u000B.8>\u0001\u0007", "k\u001B¹Ö\u0089"), 0, false), Texts.Get(Decode("T`vUY]U%\u0008$#?\u0006\u0004\u001E\u001Fïü¡×ùÀ", "\u0016¹Óm¼"), 0, false), Texts.Get(Decode("jNT7?;7\u0007&\u001A\u0001\u001DàâüýñÒ\u0083úÚ´\u00A0·¶ª\u0080", "HÀñ4V\u0097\u000B1jÕ"), 0, false), Texts.Get(Decode("", "\\çO4Ë\u0098lN"), 0, false)});
                }
                // This option returns the existing entry looked up by ExistingId instead of
                // creating a new one.
                if (choice == Texts.Get(Decode("!\u0013\u001B\nôîàòÝ×ÞÐÛ×«¨º¯Ì¨\u0094\u0093", "f`VGÒná"), 0, false))
                {
                    ThoughtResponse response = ___x_____xxx__x_x______.GetExisting(_x_xx______xx_x_x_xxxx_, result.Data.ExistingId);
                    // The jump only happens if the lookup succeeded and the activate setting is
                    // on; a failed lookup is still returned as is.
                    if (response.IsSuccess() && _x__x_xx_xxx__xx_xx__x_x.ActivateAttachment)
                    {
                        NavigateTo(response.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    }
                    return response;
                }
                // This option navigates to the existing target instead of returning an attachment.
                if (choice == Texts.Get(Decode("", "ÜÞp\u001D"), 0, false))
                {
                    if (result.Data.ExistingType == Attachment.Kind.Thought)
                    {
                        // A Thought target is opened directly by its id.
                        NavigateTo(result.Data.ExistingTargetId.Value, true, null);
                    }
                    else if (result.Data.ExistingType == Attachment.Kind.Link)
                    {
                        // A Link target is first resolved to its Link, and the origin is
                        // registered with navigationTracker before NavigateTo, so the jump to
                        // ThoughtIdA is recorded as coming from that link.
                        Link link = GetLink(result.Data.ExistingTargetId.Value).Link;
                        Navigation.Origin origin = new Navigation.Origin(link.Id, Attachment.Kind.Link, Navigation.OriginKind.FromLink);
                        navigationTracker.Register(origin);
                        NavigateTo(link.ThoughtIdA, true, origin);
                    }
                    // The result is a failure, but it carries Data with DidNavigate set. This
                    // marks that the duplicate was handled by moving to the existing item rather
                    // than by attaching.
                    ThoughtResponse navigated = Result<ThoughtResponse>.Failure(new string[]{Decode("¢\u009E\u0085\u0099cocprW\nPTM#,0\"B\u000C\u0008\u001E\rñÿ³óÏ\u0088ÍÄÜ\u00AD¥üùµ\u0094\u008B\u0087Üexy|D\u0007ZZ\u001C-+'18\u0007\u0019\u0011[öæ°ãöÌß\u0093Î©§º±µ\u0090Å", "ófBGÚU[\u009D<ë")});
                    navigated.Data = new ThoughtResponseData();
                    navigated.Data.DidNavigate = true;
                    return navigated;
                }
                if (choice == Texts.Get(Decode("$\u0010\u0006\u0005\tíåõØÔÓÏÖÔ®¯¿¬ñ´\u0088\u0084\u0097bit", ""), 0, false))
                {
                    // This option refreshes the matching attachment on the existing target and
                    // then returns the existing entry, the same way as the first option.
                    ItemResult<List<AttachmentEntry>> attachments = ListAttachments(result.Data.ExistingTargetId.Value, _type);
                    ThoughtResponse existing;
                    if (attachments.IsSuccess())
                    {
                        foreach (AttachmentEntry attachment in attachments.Item)
                        {
                            // Locations are compared ignoring case under the invariant culture.
                            // Only the first match is refreshed, and if the listing fails or
                            // nothing matches, no refresh happens but the lookup below still runs.
                            if (attachment.Location.Equals(_value, System.StringComparison.InvariantCultureIgnoreCase))
                            {
                                RefreshAttachment(attachment.Id, true);
                                break;
                            }
                        }
                    }
                    existing = ___x_____xxx__x_x______.GetExisting(_x_xx______xx_x_x_xxxx_, result.Data.ExistingId);
                    if (existing.IsSuccess() && _x__x_xx_xxx__xx_xx__x_x.ActivateAttachment)
                    {
                        NavigateTo(existing.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    }
                    return existing;
                }
                // Any answer other than the three handled labels ends with a failure and no
                // change.
                return Result<ThoughtResponse>.Failure(new string[]{Decode("ñÃÊ¤¯»·\u0084\u0086\u009BÖ\u009Ci~v{EQ\u000FSE-8&*@\u000E\0U\u001Eñëøö±\u0086øÇÞ°é´²½\u0089\u0085\u009D\u009Ff)dx>DHW", "")});
            }
            // The attachment is null and neither flag is set, so Attach's own errors are passed
            // through unchanged.
            return Result<ThoughtResponse>.Failure(result.Errors);
        }
        public ThoughtResponse Post(IAttachmentSource _webCore, Dictionary<string, AttachmentRequest> _thoughtTypeIndex, ImportOptions _PostData, bool _create_MissingThought, params string[] _args)
        {
            // Passes null as the value, so this overload is used when only the request index and
            // arguments describe what to attach.
            return Post(null, new Navigation.Origin(_webCore, Navigation.OriginKind.FromAttachment), _thoughtTypeIndex, _PostData, _create_MissingThought, _args);
        }
        public ThoughtResponse PostItem(string _value, IAttachmentSource _webCore, AttachmentRequest _thought, ImportOptions _PostData, bool _create_MissingThought, string _comment)
        {
            // The single request is wrapped into an index by ToIndex with the comment. The same
            // comment is also passed as the only argument, so it reaches the shared overload
            // twice.
            return Post(_value, new Navigation.Origin(_webCore, Navigation.OriginKind.FromAttachment), ToIndex(_thought, new string[]{_comment}), _PostData, _create_MissingThought, new string[]{_comment});
        }
    }
}
