/*
 * Attaches files, folders and other locations to a brain, with checks and user prompts along the
 * way. AttachWithChecks first rejects a location that matches a pattern, then asks Attacher.Check
 * for a verdict. An already existing attachment is returned, a blocked one is reported, and a
 * duplicate is settled through a dialog before anything reaches Attacher.Execute. The public entry
 * points only package their arguments: two build an attachment log entry and forward to
 * AttachSources, and AttachDropped hands RunAttach a pipeline request aimed at a chosen thought.
 * Settings.NavigateToAttachment decides whether a successful or already existing attachment is
 * navigated to.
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
    public abstract partial class BrainController
    {
        /// <summary>
        /// Forwards the text and key to EncodedStringTable.Decode; every dialog title, message,
        /// button label, answer to compare against and error text in this file comes through here
        /// before it reaches Localizer.
        /// </summary>
        private static string DecryptString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// The verdict cases are tested in a fixed order: pattern rejection, existing attachment,
        /// blocked, duplicate. The first that applies returns. If none applies, the errors from
        /// Attacher.Check come back as a failure, so within this method an attach only runs on the
        /// duplicate path.
        /// </summary>
        protected AttachResult AttachWithChecks(
            string name,
            string location,
            Attachment.SourceKind sourceType,
            Guid sourceId,
            AttachmentType attachmentType,
            bool firstFlag,
            bool secondFlag,
            AttachmentAction.Origin origin
        ) {
            // The pattern is built on every call and tested against location only, not name. A
            // match shows a message and fails before Attacher.Check is ever called.
            Regex invalidPattern = new Regex(DecryptString("¸¶µÖYW+DC\u0002", "E\u0096ÉA®³ 0ÌµÒ>à"));
            if (invalidPattern.IsMatch(location))
            {
                Dialogs.ShowMessage(Localizer.GetText(DecryptString("", ""), 0, false), Localizer.GetText(DecryptString("", "á\u0083Ùw_ð\u0099S¥×9]"), 1, false), new string[] { Localizer.GetText(DecryptString(";õóúúò\u008Dåú", "OL5¨'å\r³\u000CdPPÀ"), 0, false) });
                return Result<AttachResult>.Failure(new string[] { DecryptString("", "\n³9Ê½üñ?5¨") });
            }
            CheckResult check = Attacher.Check(
                Brain,
                sourceType,
                sourceId,
                name,
                location,
                attachmentType,
                firstFlag,
                secondFlag,
                origin
            );
            // An existing attachment takes precedence over the blocked and duplicate flags and is
            // returned without any dialog. Navigation to its source happens only when the setting
            // allows it.
            if (check.Data.ExistingAttachment != null)
            {
                if (Settings.NavigateToAttachment)
                    NavigateTo(check.Data.ExistingAttachment.SourceId, true, null);
                return AttachResult.FromExisting(check.Data.ExistingAttachment);
            }
            // The message depends on the attachment type: file and folder messages are formatted
            // with name, while any other type is formatted with location.
            if (check.Data.IsBlocked)
            {
                if (attachmentType == AttachmentType.File)
                {
                    Dialogs.ShowMessage(Localizer.GetText(DecryptString("OiqlRDZ\\\u0003=$6=\r\u0001\u0016\u0014õ¦ÉÿñÁêÆÍ¡¤¦°¸·\u0085¥\u0090ori}h", "Þå_å°m5F\u001B"), 0, false), Localizer.GetText(DecryptString("Z^DGO+'7\u0016*\u0011\r\u0010\u0012ìíáâ³âÂÞÜ\u0081³º´¿\u008B\u008F\u0095¬oSfziDBE", "¢ÏÂéJ"), 1, new string[] { name }), new string[] { Localizer.GetText(DecryptString("ÿ±¿¦¶\u008EÉ¡¾", "\u0089c@\u0090w9ì¡i"), 0, false) });
                }
                else if (attachmentType == AttachmentType.Folder)
                {
                    Dialogs.ShowMessage(Localizer.GetText(DecryptString("", "\u001F¡ì¥$zT\u0096Îgo¨Wö"), 0, false), Localizer.GetText(DecryptString("", "\u0008Âél¿c+Z1Æa"), 1, new string[] { name }), new string[] { Localizer.GetText(DecryptString("SmkRBZ\u0015\r\u0002", "ZIí\u007FAR?v\u009BÄ"), 0, false) });
                }
                else
                {
                    Dialogs.ShowMessage(Localizer.GetText(DecryptString("", "6s\u0007%pÂ²òÑØ±ÆÐ"), 0, false), Localizer.GetText(DecryptString("+\r\u0015ðþøöøçÙÀÚ¡¡½²°\u0091Â¦\u0088nHdc\u007FFDV^\u0015'\u001B>2\u0011\u000C\u001A\r", "ó\"4$\u0099£"), 1, new string[] { location }), new string[] { Localizer.GetText(DecryptString("¾q\u007FfvN\ta~", ""), 0, false) });
                }
                return Result<AttachResult>.Failure(new string[] { DecryptString("", "") });
            }
            // The duplicate dialog offers four labels, and the chosen label is compared against
            // localized texts below. Each type uses its own title and message; file and folder
            // messages use name and other types use location.
            if (check.Data.IsDuplicate)
            {
                string answer;
                if (attachmentType == AttachmentType.File)
                {
                    answer = Dialogs.Ask(Localizer.GetText(DecryptString("", "F¡[y\u0019Ü"), 0, false), Localizer.GetText(DecryptString("}G/> 2\u000C\u000E1\u0003\näïû÷ÄÆÛ\u0098û\u00AD§·\u0098\u0094\u0093\u008F\u0096\u0094aoFvbUO\\R", "\u00ADkq\u00ADÏm\u0096ÊeÇ_ëï"), 1, new string[] { name }), new string[] { Localizer.GetText(DecryptString("", ",4téEô\\4\u0093é\u007FñIM"), 0, false), Localizer.GetText(DecryptString("WaITZ\\R$\u000B%,>\u0005\u0005\u0019\u001Eìý¾ÖúÁ", "ØÖ^\u0004\u0097\\.K"), 0, false), Localizer.GetText(DecryptString("ñÃ«º¤¾°\u0082\u00AD\u0087\u008Ecjxz{KX\u001Dt >&1<\u0010\u000E", ""), 0, false), Localizer.GetText(DecryptString("í×ßÎ°¢¼¾¡\u0093\u009A\u0094\u009FlfwwT\t|PL/+2=", ""), 0, false) });
                }
                else if (attachmentType == AttachmentType.Folder)
                {
                    answer = Dialogs.Ask(Localizer.GetText(DecryptString("", "òÒºj~SGY?u¢m"), 0, false), Localizer.GetText(DecryptString("Õï÷ÖØÚÔ¦\u0089»¢¼\u0087\u0083\u009F\u009Co|!PrHOWK\u00013:4?\u000B\u000F\u0015,\u0010ÄÿõòÌ", "\"ÞºÔ¬ð"), 1, new string[] { name }), new string[] { Localizer.GetText(DecryptString("ÛÕÓÚÚÒí\u0089°¶¼\u0083\u0081", "ñÝj_3ýëZ¸\u0015¼"), 0, false), Localizer.GetText(DecryptString("ìÈÞÍ±¥½½\u00A0\u009C\u009B\u0097\u009EmavtU\u0006nRY", "³Ät¼²\"\u0018\u0012"), 0, false), Localizer.GetText(DecryptString("e_GFH*$6\u0019+\u0012\u000C\u0017\u0013ïìþã°ëÍÅÓ¦©»³", ""), 0, false), Localizer.GetText(DecryptString("y;#\",6\u0008\n5\u000FöèóÿóÀÂÇ\u0094\u0093\u00AD¿º¼\u0087\u008E", ""), 0, false) });
                }
                else
                {
                    answer = Dialogs.Ask(Localizer.GetText(DecryptString("", "öàþPn\u0091Æ"), 0, false), Localizer.GetText(DecryptString("\u009E\u009A\u0080\u0083\u0083\u0097hjUoVHS_S \"'t4\u001A\u00037\tðêññÅÃúÚþ±«¸¶", "xÜv\u0010ïÓL\u0086^i}à\u0013Ü-"), 1, new string[] { location }), new string[] { Localizer.GetText(DecryptString("", ""), 0, false), Localizer.GetText(DecryptString("¿z`ccwKKrN5),>0\u0001\u0005\u0006WÁãê", "(Ùí\u000BVF\u0097_"), 0, false), Localizer.GetText(DecryptString("", ""), 0, false), Localizer.GetText(DecryptString("", ""), 0, false) });
                }
                // This answer runs the checked request unchanged, so the duplicate is kept
                // alongside the new attachment.
                if (answer == Localizer.GetText(DecryptString("", "Y¹`L"), 0, false))
                {
                    AttachResult result = Attacher.Execute(Brain, check.Data.Request);
                    if (result.IsSuccess() && Settings.NavigateToAttachment)
                        NavigateTo(result.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    return result;
                }
                // This answer attaches nothing and moves to the duplicate instead. A Thought
                // source is opened directly. For a Link, a navigation entry is pushed onto
                // Navigator first and then passed along while navigating to the link's ThoughtIdA.
                if (answer == Localizer.GetText(DecryptString("ÇñùäêÌÂÔûµ¼®µµ\u0089\u008E\u009C\u008D/Fn`tCJF\\", "9\u0018oÁb¯\u001EÍÚÙ´["), 0, false))
                {
                    if (check.Data.DuplicateSourceType == Attachment.SourceKind.Thought)
                    {
                        NavigateTo(check.Data.DuplicateSourceId.Value, true, null);
                    }
                    else if (check.Data.DuplicateSourceType == Attachment.SourceKind.Link)
                    {
                        Link link = GetLinkInfo(check.Data.DuplicateSourceId.Value, true).Link;
                        ActionLog.Entry entry = new ActionLog.Entry(link.Id, Attachment.SourceKind.Link, ActionLog.EntryKind.Navigation);
                        Navigator.Push(entry);
                        NavigateTo(link.ThoughtIdA, true, entry);
                    }
                    // Navigation still counts as a failure. Data is replaced with a new
                    // AttachResultData so that DidNavigate can be set, letting callers tell this
                    // outcome apart from a refusal.
                    AttachResult failure = Result<AttachResult>.Failure(new string[] { DecryptString("¹tsovtNO_L\u001F'!&>\u0003\r\tW\u001BýåàîÒ\u0088ÆØ\u009D¦¹³°\u008EÉÎ\u00A0\u008Fay2xSLKQ\u001C7%q6>\u0010\u0004\u0013\u001Aöì°ãñ\u0085ØÛÓ²è»¾²\u0091\u008C\u009A\u008D/", "") });
                    failure.Data = new AttachResultData();
                    failure.Data.DidNavigate = true;
                    return failure;
                }
                if (answer == Localizer.GetText(DecryptString("`TZI5!!1\u001C\u0010\u001F\u0013\u001Aèêëûè\u008DøÔÈÓ§®±", "\r5\u0085]\u008Bå½5"), 0, false))
                {
                    // The existing entry is removed before Execute runs, so the new attachment is
                    // created after the duplicate is gone rather than beside it.
                    RemoveExisting(check, location, sourceType);
                    AttachResult replaced = Attacher.Execute(Brain, check.Data.Request);
                    if (replaced.IsSuccess() && Settings.NavigateToAttachment)
                        NavigateTo(replaced.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    return replaced;
                }
                // An answer that matches none of the three compared labels ends as a failure
                // without attaching or navigating.
                return Result<AttachResult>.Failure(new string[] { DecryptString("", "\u007Fk H\u0091") });
            }
            return Result<AttachResult>.Failure(check.Errors);
        }

        /// <summary>
        /// Supplies a null name and logs the call as an Attachment entry built from source; the
        /// other arguments pass through unchanged.
        /// </summary>
        public AttachResult AttachSources(
            IAttachmentSource source,
            Dictionary<string, AttachmentInfo> items,
            AttachOptions options,
            bool secondFlag,
            params string[] paths
        ) {
            return AttachSources(
                null,
                new ActionLog.Entry(source, ActionLog.EntryKind.Attachment),
                items,
                options,
                secondFlag,
                paths
            );
        }

        /// <summary>
        /// Wraps the single path in one-element arrays, once to build the info map through
        /// ToAttachmentMap and once as the path list. firstFlag fills the same argument slot that
        /// secondFlag fills in the overload above.
        /// </summary>
        public AttachResult AttachSingle(
            string name,
            IAttachmentSource source,
            AttachmentInfo info,
            AttachOptions options,
            bool firstFlag,
            string path
        ) {
            return AttachSources(
                name,
                new ActionLog.Entry(source, ActionLog.EntryKind.Attachment),
                ToAttachmentMap(info, new string[] { path }),
                options,
                firstFlag,
                new string[] { path }
            );
        }

        public AttachResult AttachDropped(
            Dictionary<string, AttachmentInfo> items,
            AttachOptions options,
            bool detached,
            bool secondFlag,
            params string[] paths
        ) {
            // The target thought is fixed once, before the request is built. When detached it is
            // Guid.Empty; otherwise it is the active thought, falling back to HomeThoughtId when
            // nothing is active.
            Guid thoughtId;
            if(detached)
                thoughtId = Guid.Empty;
            else
                thoughtId = Navigator.ActiveThought?.Id ?? Navigator.HomeThoughtId;
            // The destination is given as a factory that captures thoughtId, so every call yields
            // a ThoughtDestination for the same thought. The request is tagged with the Drop
            // origin.
            return RunAttach(new AttachmentPipeline.Request(
                paths,
                items,
                options,
                Dialogs,
                Progress,
                () => new AttachmentPipeline.ThoughtDestination(thoughtId),
                AttachmentAction.Origin.Drop,
                null,
                secondFlag
            ));
        }
    }
}
