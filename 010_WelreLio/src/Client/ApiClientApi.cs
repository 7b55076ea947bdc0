/*
 * Turns a URL or file reference into an attachment on a thought, with AttachmentChecks making the
 * decisions and the session, dialogs and job processing doing the follow-up. AttachUrl runs one
 * check and then follows one of four cases. It can return an existing attachment, report a blocked
 * source, ask the user how to treat a duplicate, or return the check's errors. When
 * Settings.ProcessAttachmentJobs is on, created, replaced or reused attachments are handed to
 * CheckJobAttachment. The public entry points only wrap their arguments in an AttachmentSource or
 * AttachmentRequest and delegate to CreateAttachment or ProcessAttachmentRequest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Client.Imports;
using WelreLio.Client.Sources;
using WelreLio.Core;
using WelreLio.Core.Models;
using WelreLio.Core.Results;

namespace WelreLio.Client;

public abstract partial class ApiClient
{
    /// <summary>
    /// Yields either a found or newly created attachment, or a failed result whose errors say why
    /// nothing was attached; the user may see a message or a choice dialog along the way.
    /// </summary>
    protected AttachmentResult AttachUrl(string name, string url, AttachmentModel.AttachmentType attachmentType, Guid parentId, SourceKind kind, bool sourceOnly, bool ignoreErrors, ThoughtModel.CreationMode creationMode)
    {
        // A URL matching this pattern is rejected before the check touches the brain.
        var regex = new Regex(DecodeString("", "oâ\u0094´y<\u008Aì"));
        if (regex.IsMatch(url))
        {
            Dialogs.ShowMessage(Strings.Get(DecodeString("\r'.\0\u000B\u0007\u001B\u0018êÿ¼ËÏÈÚúÚ\u0087¸¸®º§\u0099\u0080\u009A`bt|", "ò¢\u00851ãÀÌ_\u0001ä6"), 0, false), Strings.Get(DecodeString("c]DV]-!64\u0015F=\u0019\u0012ðÄôÝÒÎØÐý·¾°»·\u0083\u0089", "¡\u0091º4B¨1¿&mQõ¹"), 1, false), new[] { Strings.Get(DecodeString("YW]DXPk\u0003\u0018", "¼\u000Cõ\\¤¸s[\u001F\u00A0Zâ"), 0, false) });
            // The rejection is shown to the user and also returned as a failed result.
            return Result<AttachmentResult>.Fail(new[] { DecodeString("", "\u009D~cÅ\u0088n²") });
        }

        // Every branch below is driven by this one check: Data carries the existing attachment,
        // the block and duplicate flags and the prepared Request, and Errors is used only when
        // none of those apply.
        var check = AttachmentChecks.Check(Brain, attachmentType, parentId, name, url, kind, sourceOnly, ignoreErrors, creationMode);
        // An existing attachment takes precedence over the block and duplicate flags and is
        // returned without any dialog.
        if (check.Data.ExistingAttachment != null)
        {
            if (Settings.ProcessAttachmentJobs)
            {
                CheckJobAttachment(check.Data.ExistingAttachment.SourceId, true, null);
            }

            return AttachmentResult.FromAttachment(check.Data.ExistingAttachment);
        }

        // The message depends on the source kind: web and file sources pass the name into the
        // text, any other kind passes the URL.
        if (check.Data.IsBlocked)
        {
            if (kind == SourceKind.Web)
            {
                Dialogs.ShowMessage(Strings.Get(DecodeString("", "\u009FÞé÷,"), 0, false), Strings.Get(DecodeString("", "#X(Ær,\u0090\u0015"), 1, new[] { name }), new[] { Strings.Get(DecodeString("±\u008Fv}\u007Fy0jg", ""), 0, false) });
            }
            else if (kind == SourceKind.File)
            {
                Dialogs.ShowMessage(Strings.Get(DecodeString("", "\"Ò¶ç$NLåÐþd¾´íE\u0003(\u0001"), 0, false), Strings.Get(DecodeString("", ""), 1, new[] { name }), new[] { Strings.Get(DecodeString("~6>%71H\"?", "À kïÁ«\u0086w>\u0017í"), 0, false) });
            }
            else
            {
                Dialogs.ShowMessage(Strings.Get(DecodeString("ÛÝÅÀÎ¨¦¨\u0097©\u0090\u008A\u0091\u0091lmab3qY^x43/64\u0006\u000E%\u0017+îâáüÊÝ", ""), 0, false), Strings.Get(DecodeString("\u0088¬²\u0091\u009D\u0099\u0099\u0099Gy`zAA]RP1b\u0006(\r)\u001B\u0002\u001Cçã÷ýôÈúÝÓ¶\u00AD¹¬", "û\u0080\u0017:úÉ:?"), 1, new[] { url }), new[] { Strings.Get(DecodeString("Ìàè×Åß\u0096ð\u008D", "p6ï÷åJdgsX"), 0, false) });
            }

            // A blocked source never creates anything.
            return Result<AttachmentResult>.Fail(new[] { DecodeString("", "U\u0083ÞoQÜ\u000E") });
        }

        if (check.Data.IsDuplicate)
        {
            // choice holds the text of the picked option, and the branches compare it against
            // localized strings. The comparison strings must therefore resolve to the same text as
            // the options offered above.
            string choice;
            if (kind == SourceKind.Web)
            {
                choice = Dialogs.Ask(Strings.Get(DecodeString("ãÕÝÈ¶\u00A0¾°\u009F\u0091\u0098\u0092\u0099jduyj\u000BjZV$\t;\"<\u0007\u0003\u0017\u001DÔèÌçýÊÄ", "Ñßè\u000CX>i)"), 0, false), Strings.Get(DecodeString("z>$'/\u000B\u0007\u00176\nñíðòÌÍÁÂ\u0093\u0082¢¾¼¡\u0093\u009A\u0094\u009FlnvMOe\\TU-", "KFáËäqÓ\u0004¬\u001Cß\t"), 1, new[] { name }), new[] { Strings.Get(DecodeString(")\u0007\rôèà»ßÂÄÒÝÓ", ""), 0, false), Strings.Get(DecodeString("sE-8&0\u000E\0/\u0001\u0008âéùõúÈÙ\u009Aú¦\u00AD", "®dð2t"), 0, false), Strings.Get(DecodeString("=\u0007ïþàòÌÎñÃÊ¤¯»·\u0084\u0086\u009BØ³dzz}@\\J", "ïÀmZ/B\u00A0çJá"), 0, false), Strings.Get(DecodeString("`TZI5!!1\u001C\u0010\u001F\u0013\u001Aèêëûè\u008DøÔÈÓ§®±", "[FÆ¼0ö´Êõ\u0004"), 0, false) });
            }
            else if (kind == SourceKind.File)
            {
                choice = Dialogs.Ask(Strings.Get(DecodeString("GqydjLBT{5<.55\t\u000E\u001C\r®ÁáùøÆØðÌË§®¼¾\u0086½\u009Fµ\u008Cgdz", "\u008C^\"ôI;Î\u0098"), 0, false), Strings.Get(DecodeString("", "\u007FS0eD,4\u0094\u00A0"), 1, new[] { name }), new[] { Strings.Get(DecodeString("", "\u0004\u0085*íÎ\u001BZó\\å"), 0, false), Strings.Get(DecodeString("wA)4:<2\u0004+\u0005\u000C\u001EååùþÌÝ\u009EöÚ¡", "ÐõL\u001F\u0084¸"), 0, false), Strings.Get(DecodeString("¶\u0082kzd~pBmGN +';8\n\u001F\\7áñçòý×Ï", "Ïc\u0016ªâÁË"), 0, false), Strings.Get(DecodeString(" \u0014\u001A\tõááñÜÐßÓÚ¨ª«»¨Í¸\u0094\u0088lfmp", "'c\u009C>\u0012Ù.Ôê"), 0, false) });
            }
            else
            {
                choice = Dialogs.Ask(Strings.Get(DecodeString("\n.4\u0017\u001F\u001B\u0017çÆúáýÀÂÜÝÑ²ã\u0081©\u008E¨\u0084\u0083\u009Feeq\u007FvFrE_,\"", "Y\u008C<-ßE(C\u0008"), 0, false), Strings.Get(DecodeString("", "\u001FâXH\u0093âÒ^½\""), 1, new[] { url }), new[] { Strings.Get(DecodeString("ºuszzr\riPV\\#!", "s£9¨ÒÅ§ç"), 0, false), Strings.Get(DecodeString("&\u0012\u0018\u000B\u000BïãóÚÖÝÑÔÖ¨©½®Ï©\u008B\u0092", ""), 0, false), Strings.Get(DecodeString("¡\u0093\u009B\u008Auaaq\\P_SZ(*+;(M$\u0010\u000E\u0016áìàþ", "ú¿¹pÂ"), 0, false), Strings.Get(DecodeString("y;#\",6\u0008\n5\u000FöèóÿóÀÂÇ\u0094\u0093\u00AD¿º¼\u0087\u008E", ""), 0, false) });
            }

            // This answer creates a new attachment from the prepared request despite the
            // duplicate.
            if (choice == Strings.Get(DecodeString("PdJYEQQ!\u000C /\u0003\n\u0018\u001A\u001Bëø½ÛÅÌ", "\u0012ÙÍ[ïë-M-w"), 0, false))
            {
                var created = AttachmentChecks.Create(Brain, check.Data.Request);
                if (created.IsSuccess() && Settings.ProcessAttachmentJobs)
                {
                    // Only the first created attachment's source is passed on for job processing.
                    CheckJobAttachment(created.Data.Attachments.FirstOrDefault().SourceId, true, null);
                }

                return created;
            }

            // This answer goes to the existing item instead of creating a new one.
            if (choice == Strings.Get(DecodeString("aS[J4. 2\u001D\u0017\u001E\u0010\u001B\u0017ëèúï\u008CçÑÁ×¢\u00AD§¿", "\u0097xQÂ\u009A"), 0, false))
            {
                // ExistingThoughtId must have a value here. For an external file it is passed
                // straight to job processing. For a URL, the stored link is resolved first,
                // registered with the session as a linked source, and then processed from its
                // ThoughtIdA.
                if (check.Data.ExistingType == AttachmentModel.AttachmentType.ExternalFile)
                {
                    CheckJobAttachment(check.Data.ExistingThoughtId.Value, true, null);
                }
                else if (check.Data.ExistingType == AttachmentModel.AttachmentType.Url)
                {
                    var link = GetBlobFromThought(check.Data.ExistingThoughtId.Value, true).Link;
                    var source = new AttachmentSource(((EntityModel)link).Id, AttachmentModel.AttachmentType.Url, SourceOrigin.Linked);
                    Session.CreateLink(source);
                    CheckJobAttachment(link.ThoughtIdA, true, source);
                }

                // Navigation is returned as a failure with DidNavigate set, so a caller reading
                // that flag can tell nothing new was attached.
                var navigated = Result<AttachmentResult>.Fail(new[] { DecodeString("ßÑØÒÙ©¥ª¸©Ä\u008A\u009E\u008Bdiko=AS[J44n<2C\u0008\u0003\u0019\u0016è£´ÎÑÌÂ\u0097ß¶§¶¾Á\u009C\u0080Ö\u0093dzz}@\\J\u0016I+k&1\t\u0014N\u0001\u0014ìÿöðë\u0088", "ã<°Í\u00A0\u0099í") });
                navigated.Data = new AttachmentResultData();
                navigated.Data.DidNavigate = true;
                return navigated;
            }

            if (choice == Strings.Get(DecodeString("E\u007FgfhJDVyK2,73\u000F\u000C\u001E\u0003P×éãöÀËÊ", "º[§B"), 0, false))
            {
                // ReplaceExistingAttachment receives the same check, URL and type before Create
                // runs with the prepared request.
                ReplaceExistingAttachment(check, url, attachmentType);
                var replaced = AttachmentChecks.Create(Brain, check.Data.Request);
                if (replaced.IsSuccess() && Settings.ProcessAttachmentJobs)
                {
                    CheckJobAttachment(replaced.Data.Attachments.FirstOrDefault().SourceId, true, null);
                }

                return replaced;
            }

            // Any answer that matches none of the three options ends in a failed result.
            return Result<AttachmentResult>.Fail(new[] { DecodeString("l@O#*8:;\u000B\u0018S\u001Bíúê÷ùÝ\u008B×Á©´º¦ü\u008A\u0084Ñ\u009Arfg{2\u0003\u007FB]Mf)18\u000E\0\u001E\u0012\u001A¥øüºÀÌË", "E\u008CzàÜâElë") });
        }

        // Reached only when the check found no existing, blocked or duplicate case, so the check's
        // own errors are returned.
        return Result<AttachmentResult>.Fail(check.Errors);
    }

    public AttachmentResult CreateAttachment(IAttachmentSource source, Dictionary<string, AttachmentExtra> extras, AttachMode mode, bool sourceOnly, params string[] urls)
    {
        // There is no link URL here; the source is marked SourceOrigin.Direct and all given URLs
        // are passed on unchanged.
        return CreateAttachment((string?)null, new AttachmentSource(source, SourceOrigin.Direct), extras, mode, sourceOnly, urls);
    }

    public AttachmentResult CreateAttachmentFromLink(string linkUrl, IAttachmentSource source, AttachmentExtra extra, AttachMode mode, bool sourceOnly, string apiUrl)
    {
        // apiUrl is both the only URL and, together with the extra, the input to ToExtras, while
        // linkUrl goes through as the link.
        return CreateAttachment(linkUrl, new AttachmentSource(source, SourceOrigin.Direct), ToExtras(extra, new[] { apiUrl }), mode, sourceOnly, new[] { apiUrl });
    }

    public AttachmentResult AttachToCurrentThought(Dictionary<string, AttachmentExtra> extras, AttachMode mode, bool detached, bool silent, params string[] urls)
    {
        Guid parentId;
        // A detached attachment has no parent thought, which Guid.Empty marks.
        if (detached)
        {
            parentId = Guid.Empty;
        }
        else
        {
            // Falls back to the home thought when no thought is active.
            parentId = ((EntityModel)Session.ActiveThought)?.Id ?? Session.HomeThoughtId;
        }

        // The destination is built lazily from the captured parentId. Creation mode is always
        // Silent, and the silent flag is passed separately as the last argument.
        return ProcessAttachmentRequest(new AttachmentRequest(urls, extras, mode, Options, Dialogs, () => new ThoughtDestination(parentId), ThoughtModel.CreationMode.Silent, null, silent));
    }
}
