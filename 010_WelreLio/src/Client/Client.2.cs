/*
 * Attaches an item to a thought after a name check and a prepare step, then acts on what the
 * prepare step found. SetThought tests the name against a pattern, calls PrepareAttach, and checks
 * the prepared data in a fixed order. An existing attachment is returned as is, a rejection shows
 * a message and returns an error, and a duplicate asks the user, then confirms, navigates or
 * forgets a child before confirming. The AutoNavigate flag on __xxxx_xxx_xxxx__xx_x__ decides
 * whether a confirmed or existing attachment also triggers NavigateTo. The two public methods wrap
 * an IAttachmentSource in a request coded as Source and forward to the Attach overload that takes
 * a name and a request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Core;
using WelreLio.Core.Api;
using WelreLio.Core.Models;

namespace WelreLio.Client
{
    public partial class Client
    {
        /// <summary>
        /// Failure paths build their result with ApiResult&lt;AttachResult&gt;.Err. duplicateMode
        /// is used only as an argument to PrepareAttach.
        /// </summary>
        private AttachResult SetThought(string title, string name, Attachment.OwnerTypes ownerType, Guid thoughtId, AttachmentTypes attachmentType, bool isPrimary, bool isHidden, DuplicateCheck.Modes duplicateMode = DuplicateCheck.Modes.Prompt)
        {
            // A name matching this pattern is refused before PrepareAttach runs, so nothing is
            // prepared for it: a message is shown and an error is returned.
            Regex pattern = new Regex(Decode("ïãþë\u0097\u0089á¾µÔ", ""));
            if (pattern.IsMatch(name))
            {
                _xxx_____xx__xx.ShowMessage(Texts.Get(Decode("E\u007FfxCOCPR7d\u000370\u0012\"\u0012?ðàæòßÑØÒÙ©\u00AD«", "5\u00AD/ñ-9þ"), 0, false), Texts.Get(Decode("", "ÓG³m\u0081l\u009D°m"), 1, false), new string[] { Texts.Get(Decode("C}{brJ\u0005}r", "Ó\\êå(U!ü[\u007FP"), 0, false) });
                return ApiResult<AttachResult>.Err(new string[] { Decode("", "}2ó2\u0001s2") });
            }
            PrepareAttachResult prepared = _xxx__xxx___xxx__xxxxx_.PrepareAttach(____xxxx_x_xx_x__x____, ownerType, thoughtId, title, name, attachmentType, isPrimary, isHidden, duplicateMode);
            // The checks run in this order: existing attachment, then rejection, then duplicate.
            // An existing attachment wins even when the other flags are also set.
            if (prepared.Data.ExistingAttachment != null)
            {
                if (__xxxx_xxx_xxxx__xx_x__.AutoNavigate)
                {
                    NavigateTo(prepared.Data.ExistingAttachment.SourceId, true, null);
                }
                // No confirm step runs here, because the result is built from the attachment that
                // is already present.
                return AttachResult.FromExisting(prepared.Data.ExistingAttachment);
            }
            // The texts for the rejection message depend on the attachment type. File and Web
            // insert title into the message, and any other type inserts name.
            if (prepared.Data.IsRejected)
            {
                if (attachmentType == AttachmentTypes.File)
                {
                    _xxx_____xx__xx.ShowMessage(Texts.Get(Decode("", "%×\u0082Î~ÕÈ"), 0, false), Texts.Get(Decode("ðÄª¹¥±±\u0081¬\u0080\u008FbiyuzHY\u001A}+%5\u0016*\u0011\r\u0010\u0012äìÛùÉÌÄÇÞ¨³", ""), 1, new string[] { title }), new string[] { Texts.Get(Decode("ÄøàïÍÇ\u009Eøõ", "àà\u001F¥"), 0, false) });
                }
                else if (attachmentType == AttachmentTypes.Web)
                {
                    _xxx_____xx__xx.ShowMessage(Texts.Get(Decode("4\0\u0016õùýõÅèÄÃß¦¤¾¿\u008F\u009CÁ°\u0092ihvh`\\[W^,.6\r\u000F3\u0006\u001A\täâå", "³\u0018¦þmf´7\u0002d"), 0, false), Texts.Get(Decode("", "ÛÌ\u0006\u0098þ"), 1, new string[] { title }), new string[] { Texts.Get(Decode("", ""), 0, false) });
                }
                else
                {
                    _xxx_____xx__xx.ShowMessage(Texts.Get(Decode("X\\BAM)))\u0014(\u0017\u000B\u0012\u0010\u0012ããàµ÷ÛÜöÊ±\u00AD°²\u0084\u008C»\u0099©mcf}I\\", "'\u000C\u0097RRtÃ_Ìî"), 0, false), Texts.Get(Decode("\u0016\"\u0008\u001B\u001B\u001F\u0013ãÊæíÁÄÆØÙ\u00AD¾ÿ\u008D\u00AD\u008A¬\u0080\u008Fbiy}{rB`S-<7?*", "Ï{Ì;ÄÖ\u008C·"), 1, new string[] { name }), new string[] { Texts.Get(Decode("", ""), 0, false) });
                }
                return ApiResult<AttachResult>.Err(new string[] { Decode("", "Pûµ¨") });
            }
            if (prepared.Data.IsDuplicate)
            {
                // choice is compared by string equality with the Texts.Get values below. A value
                // that matches none of the three falls through to the error returned at the end of
                // this block.
                string choice;
                if (attachmentType == AttachmentTypes.File)
                {
                    choice = _xxx_____xx__xx.Ask(Texts.Get(Decode("&\u0012\u0018\u000B\u000BïãóÚÖÝÑÔÖ¨©½®Ï®\u0086\u009A\u0098Dxg{B@JRi+\t 8\t\t", ""), 0, false), Texts.Get(Decode("7\u0001éôúüòÄëÅÌÞ¥¥¹¾\u008C\u009DÞ±\u0097jhUoVHS_[!\u0018<\u0018\u0013\t\u0006\u0018", ""), 1, new string[] { title }), new string[] { Texts.Get(Decode("", "^¾fW\u0091À"), 0, false), Texts.Get(Decode("òÆ¬¿§³\u008F\u008F®\u0082\u0089do{wDF[\u0018| /", "õWóv"), 0, false), Texts.Get(Decode("", "Ü«\u009B¯\u0090æü"), 0, false), Texts.Get(Decode("ú¾¤§¯\u008B\u0087\u0097¶\u008ArlwsOL^C\u0010\u0017)#6\0\u000B\n", "\u0010à°\u001E(ü´ùø/"), 0, false) });
                }
                else if (attachmentType == AttachmentTypes.Web)
                {
                    choice = _xxx_____xx__xx.Ask(Texts.Get(Decode("", "\n½«a[çÎ\u000Fæ¹"), 0, false), Texts.Get(Decode("³\u0085l\u007FgsOOnBI%(:4\u0005\t\u001A[:ìæõýíçÙÀÚ¡¡µ³\u008A\u008A®\u0081\u009Bkg", "ï!Ö\u000FìÁ"), 1, new string[] { title }), new string[] { Texts.Get(Decode("\\PXGU/f\u000C73\u0007\u000E\u001E", "ø\u0091ENÓ"), 0, false), Texts.Get(Decode("", ""), 0, false), Texts.Get(Decode("", ""), 0, false), Texts.Get(Decode("Õï÷ÖØÚÔ¦\u0089»¢¼\u0087\u0083\u009F\u009Co|!DxTGSZ%", "\u000B?_æ<È_\u0084ª!\u0080a\n\u0001"), 0, false) });
                }
                else
                {
                    choice = _xxx_____xx__xx.Ask(Texts.Get(Decode("\u001A\u001E\u0004\u0007\u000Fëç÷ÖêÑÍÐÒ¬\u00AD¡¢ó±\u0099\u009E¸u|nuuAOfV\u00025/<2", ""), 0, false), Texts.Get(Decode("^Z@CCW++\u0012.\u0015\t\u000C\u001E\u0010áåæ·õÕÂôÈ·«²°º\u0082¹\u009B¹qkxv", "\u0099öÕ´lô"), 1, new string[] { name }), new string[] { Texts.Get(Decode("ÀüäãñË\u0082ðÛ¯«ªº", "Ok\u009B,®®\u001F¥ó"), 0, false), Texts.Get(Decode("t@V59=5\u0005(\u0004\u0003\u001FæäþÿÏÜ\u0081÷Ù\u00A0", ""), 0, false), Texts.Get(Decode("sE-8&0\u000E\0/\u0001\u0008âéùõúÈÙ\u009Aõ£¿¹°¿\u0091\u0089", "º½{Bag,¹ô\u0012"), 0, false), Texts.Get(Decode("", ""), 0, false) });
                }
                // This choice confirms the pending attachment from the prepare step unchanged.
                // When that succeeds and AutoNavigate is set, it navigates to the source of the
                // first confirmed attachment.
                if (choice == Texts.Get(Decode("", "+ÛÍ|Æ\u0010p5Ëb"), 0, false))
                {
                    AttachResult attached = _xxx__xxx___xxx__xxxxx_.ConfirmAttach(____xxxx_x_xx_x__x____, prepared.Data.PendingAttachment);
                    if (attached.IsOk() && __xxxx_xxx_xxxx__xx_x__.AutoNavigate)
                    {
                        NavigateTo(attached.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    }
                    return attached;
                }
                // This choice attaches nothing and navigates to the duplicate instead. For a link
                // duplicate, the link details are fetched, a request carrying the link id is
                // queued, and navigation goes to the link's ThoughtIdA with that same request.
                if (choice == Texts.Get(Decode("FrxkkOCSz6=146\u0008\t\u001D\u000E¯ÆîàôÃÊÆÜ", ""), 0, false))
                {
                    if (prepared.Data.DuplicateKind == Attachment.OwnerTypes.Thought)
                    {
                        NavigateTo(prepared.Data.DuplicateThoughtId.Value, true, null);
                    }
                    else if (prepared.Data.DuplicateKind == Attachment.OwnerTypes.Link)
                    {
                        LinkInfo link = GetLinkDetails(prepared.Data.DuplicateThoughtId.Value).Link;
                        AttachmentRequests.Request request = new AttachmentRequests.Request(link.Id, Attachment.OwnerTypes.Link, AttachmentRequests.Codes.Link);
                        AttachmentQueue.Enqueue(request);
                        NavigateTo(link.ThoughtIdA, true, request);
                    }
                    // The call still reports an error because nothing was attached. Its Data is
                    // replaced with a fresh AttachResultData whose DidNavigate is true.
                    AttachResult result = ApiResult<AttachResult>.Err(new string[] { Decode("ûµ¼®µµ\u0089\u008E\u009C\u008D!icdxEOK\u0019%?'&(\u0010J\u0018\u0016_äÿõòÌ\u0087\u0090âÍ\u00A0¾ó»\u0092\u0083\u008A\u0092Ýqc3t@^FQ\\0.r-\u000FG\u001A\u001D\u0015ðªåððÓÊÜÏì", "") });
                    result.Data = new AttachResultData();
                    result.Data.DidNavigate = true;
                    return result;
                }
                // This choice first forgets a same-named child of the duplicate thought, then
                // confirms the pending attachment exactly as the first choice does.
                if (choice == Texts.Get(Decode("FrxkkOCSz6=146\u0008\t\u001D\u000E¯ÚêæñÅÈ×", "µ®ð\u00ADå\u008Err"), 0, false))
                {
                    ApiItemResult<List<ThoughtInfo>> children = GetChildThoughts(prepared.Data.DuplicateThoughtId.Value, ownerType);
                    AttachResult attached;
                    // If fetching the children fails, no child is forgotten, but the confirm below
                    // still runs.
                    if (children.IsOk())
                    {
                        foreach (ThoughtInfo child in children.Item)
                        {
                            // The match ignores case under the invariant culture, so a child named
                            // "Report" matches name "report". The break means at most one child is
                            // forgotten even when several match.
                            if (child.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                            {
                                ForgetThought(child.Id, true);
                                break;
                            }
                        }
                    }
                    attached = _xxx__xxx___xxx__xxxxx_.ConfirmAttach(____xxxx_x_xx_x__x____, prepared.Data.PendingAttachment);
                    if (attached.IsOk() && __xxxx_xxx_xxxx__xx_x__.AutoNavigate)
                    {
                        NavigateTo(attached.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    }
                    return attached;
                }
                return ApiResult<AttachResult>.Err(new string[] { Decode("", "") });
            }
            // Reached when the prepare step reports no existing attachment, no rejection and no
            // duplicate. The prepare step's own Errors are returned inside an error result.
            return ApiResult<AttachResult>.Err(prepared.Errors);
        }

        /// <summary>
        /// The name is passed as null, and options and values are passed on unchanged.
        /// </summary>
        public AttachResult Attach(IAttachmentSource source, Dictionary<string, AttachmentOption> options, AttachMode mode, bool isPrimary, params string[] values)
        {
            return Attach((string)null, new AttachmentRequests.Request(source, AttachmentRequests.Codes.Source), options, mode, isPrimary, values);
        }

        /// <summary>
        /// ToOptionMap turns the single option and value into a map, and the same value is also
        /// sent as the values array. For example, value "x" yields options built from (option,
        /// ["x"]) and values ["x"].
        /// </summary>
        public AttachResult AttachWithOption(string name, IAttachmentSource source, AttachmentOption option, AttachMode mode, bool isPrimary, string value)
        {
            return Attach(name, new AttachmentRequests.Request(source, AttachmentRequests.Codes.Source), ToOptionMap(option, new string[] { value }), mode, isPrimary, new string[] { value });
        }
    }
}
