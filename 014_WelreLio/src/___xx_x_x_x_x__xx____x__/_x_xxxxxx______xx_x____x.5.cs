/*
 * Renames attachments and changes their position, returning a result object instead of letting
 * exceptions escape unless a debugger is attached. Both methods check a flag on the context and
 * return early if it is clear, load the attachment by id, change and save it, write a change-log
 * entry, and bracket the edit with paired calls that receive the attachment before and after it.
 * Renaming first passes the new name to a type-specific helper, then rewrites the stored location.
 * For two attachment types it also moves sibling attachments of the same source whose locations
 * lay under the old one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__.___xx__xxxxxx_x_xx___x_x;
using WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    public partial class _x_xxxxxx______xx_x____x
    {
        /// <summary>
        /// Renames one attachment and returns a success result holding only that attachment, or an
        /// error result with one message. A missing attachment, an IOException from the type
        /// helpers and any other exception each end in an error result rather than a throw.
        /// </summary>
        public _x_xx______x_xx_xx_x_x__ _____x__xxx__xx__xx____x(_x_xxx_xxxxxx__x_x_xxx context, Guid attachmentId, string newName)
        {
            // When this flag is clear, nothing is loaded or changed and a fixed early result is
            // returned.
            if (!context.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x)
            {
                return ___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>.__x_x__x_x____x_x_xxxxx();
            }
            try
            {
                // A null lookup is handled just below; the other method has no such check.
                _xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x attachment = context.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachmentId);
                if (attachment == null)
                {
                    return ___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>.__xxx___xx_x_xx_xxx_x(new string[1]
                    {
                        ___xxx__x___x__xx_x_x("", "gÓñ¬\u0008ê£ûÑ")
                    });
                }
                // The name is passed through this helper first, so every later step uses the
                // processed value, not the caller's string.
                newName = ___x__x_____x_xx__xxxx_._x_xx___xx_xx__xxxx_xxx(newName);
                // For all but one type, the old extension is kept when the new name matches the
                // length in this field but ends differently. For example, with old name "a.txt"
                // and new name "report.pdf", the last four characters are replaced, giving
                // "report.txt".
                if (attachment.Type != _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._x__xx___xxxx_xxx__xxxx)
                {
                    string extension = Path.GetExtension(attachment.Name);
                    if (newName.Length == _____x_xxxx_x__x___xx__x && Path.GetExtension(attachment.Name) != Path.GetExtension(newName))
                    {
                        newName = newName.Substring(0, newName.Length - extension.Length) + extension;
                    }
                }
                // The path is computed from the attachment before its name or location changes. It
                // serves as the directory base for two types and as the argument to the move and
                // restore registrations below.
                string text = _x__x___x_x_xxx___xxxx_x.__xxxxxx_xx_xxxx___x__x(context.___x__x_xx__xxx______xxx).___x_xx__xx_xx__xxx___(attachment);
                try
                {
                    // Two helpers split the types into two groups, and a type not listed in either
                    // group reaches no helper. An IOException from either helper stops the rename
                    // before the record is touched.
                    if (attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._x___xx_xx_x_x__xxx___ || attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.____xx___x__xxxxxxxx_x_x)
                    {
                        ___xxxx_xxxxxx_x_x_x_xx_.__xxxx_x_x__x___xx_xx_(context.___x__x_xx__xxx______xxx, attachment, newName);
                    }
                    else if (attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.___x_xx_xx____x__x_x_x_ || attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.____x___xxx___xx__x___x)
                    {
                        ___xxxx_xxxxxx_x_x_x_xx_._x__xxx__x_xxxx_x_xx____(context.___x__x_xx__xxx______xxx, attachment, newName);
                    }
                    else if (attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._xxx_x_xxx_xxxx_xx_x_x_)
                    {
                        ___xxxx_xxxxxx_x_x_x_xx_.__xxxx_x_x__x___xx_xx_(context.___x__x_xx__xxx______xxx, attachment, newName);
                    }
                    else if (attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.__xxxx__xxx_x_x__xxxxxxx)
                    {
                        ___xxxx_xxxxxx_x_x_x_xx_._x__xxx__x_xxxx_x_xx____(context.___x__x_xx__xxx______xxx, attachment, newName);
                    }
                }
                catch (IOException)
                {
                    // The message is a localized text, not the exception's own message.
                    return ___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>.__xxx___xx_x_xx_xxx_x(new string[1]
                    {
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(___xxx__x___x__xx_x_x("hFI-;~\u001A1\u0013\t5\u001BèäêòÛÍÇ×ô¡¾¬°\u0090\u008C\u0089\u009A\u009Dd", "_=R>Ã\"'<²"), 0, false)
                    });
                }
                context.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("NLM_\u0019m 8\u0012.\u0015\t\u000C\u001E\u0010áåæ×ÁÊË", ""), Array.Empty<string>());
                // Everything up to the save is bracketed by this pair of calls and the matching
                // after-edit call further down. The before-edit call must run before any field is
                // changed so it sees the old state.
                context.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx._xx_x_x_x_xx_x_x__xxxxx_();
                context.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx._xxx_x_x___x_x_x__xx(new ___xx__xxxxxx_x_xx___x_x._xx___x__x__xx___xx___xx(attachment.Id));
                context.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Update);
                // The old location is kept because the sibling loop below matches and cuts it as a
                // prefix.
                string oldLocation = attachment.Location;
                // The new location is derived per type from the new name. It is the bare name for
                // two types, the name under the directory of the precomputed path for two others,
                // and the name appended to the old location's directory with a fixed separator for
                // the last two.
                if (attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._x___xx_xx_x_x__xxx___ || attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.___x_xx_xx____x__x_x_x_)
                {
                    attachment.Location = newName;
                }
                else if (attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.____xx___x__xxxxxxxx_x_x || attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.____x___xxx___xx__x___x)
                {
                    attachment.Location = Path.Combine(Path.GetDirectoryName(text), newName);
                }
                else if (attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._xxx_x_xxx_xxxx_xx_x_x_ || attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.__xxxx__xxx_x_x__xxxxxxx)
                {
                    attachment.Location = Path.GetDirectoryName(attachment.Location) + ___xxx__x___x__xx_x_x("\u0014", "T¯\u00034í") + newName;
                }
                // The old name is kept only for the change-log entry.
                string name = attachment.Name;
                attachment.Name = newName;
                // The type excluded here is the same one excluded from extension keeping. For
                // every other type, the path computed before the edit is registered with the move
                // call before the save and the restore call after it.
                if (attachment.Type != _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._x__xx___xxxx_xxx__xxxx)
                {
                    context.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.MoveAttachmentToPath, text);
                    context.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.RestoreAttachmentFromPath, text);
                }
                // The record is saved after the name and location are both set, so the stored copy
                // matches the change-log entry written next.
                context.__xx_xxx_____x_x____x_._xx_x____xxxxxxx__x__xx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, true, true, false);
                ____xxxxx_xxxx_xxxx_(context, attachment, _xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.ChangedName, name, attachment.Name);
                context.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Update);
                // For these two types, other attachments of the same source can hold locations
                // nested under this one and must follow the rename.
                if (attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.___x_xx_xx____x__x_x_x_ || attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.__xxxx__xxx_x_x__xxxxxxx)
                {
                    _x_xx______x_xx_xx_x_x__ sourceResult = __x_xx_x_xxx_xxx___xx_(context.___x__x_xx__xxx______xxx, attachment.SourceId, attachment.SourceType);
                    // A set flag makes the lookup fail with an exception, which the outer catch
                    // logs and returns as an error after the attachment was already saved.
                    if (sourceResult.___xxxxxx_x_______xxx___)
                    {
                        throw new Exception(___xxx__x___x__xx_x_x("\u008F±¾²\u0080\u0088Ó\u008Em)wrj\u0005MGN +';8\n\u001F\u0001Y÷ïçùù\u0083ËÅÌÚ«½\u00A0²\u008C\u008EÐ\u0083\u0091&xd\u007FC]U\u0017]*\"';\u0008\u0006\n\u0012]åÿæøÃÏÃÐÒ·¹", "\u000EææíT"));
                    }
                    // Sibling attachments are selected by a plain text-prefix match on the old
                    // location, excluding this attachment and those with no location.
                    foreach (_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x item in sourceResult.Data.Attachments.Where((_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x other) => other.Id != attachment.Id && other.Location != null && other.Location.StartsWith(oldLocation)))
                    {
                        context.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(item, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Update);
                        // The old prefix is swapped for the new location. For example, with old
                        // "docs/a" and new "docs/b", "docs/a/x.png" becomes "docs/b/x.png". Each
                        // sibling gets its own before-edit and after-edit calls and its own save.
                        item.Location = attachment.Location + item.Location.Substring(oldLocation.Length);
                        context.__xx_xxx_____x_x____x_._xx_x____xxxxxxx__x__xx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(item, true, true, false);
                        context.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(item, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Update);
                    }
                }
                // This helper runs only for one source type here, while the position method calls
                // it for every source.
                if (attachment.SourceType == _xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____._x_xx___xxx____xx___)
                {
                    ___x_x_x___x_xxx_xxx_x(context, attachment.SourceId, blockBrainSave: true);
                }
                context.__x_x__xxxxx____x____xx._xx___x_xx_______x__x_xx(attachment.SourceId, replace: false);
                context.__x_x__xxxxx____x____xx._xx_x_x_xxxx__xxx____x_x(attachment.Id);
                return _x_xx______x_xx_xx_x_x__.__x_x__x__xxxx__xxxxxx__(new List<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>
                {
                    attachment
                });
            }
            catch (Exception ex)
            {
                // The log entry carries the exception and the code 3941. Under an attached
                // debugger the exception is rethrown so it surfaces there; otherwise its message
                // becomes the error result.
                ____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("b\u0010Z", "\u0095YÉ`|qH®ðÅ\u00993&"), new object[] { ex }), 3941);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return ___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>.__xxx___xx_x_xx_xxx_x(new string[1]
                {
                    ex.Message
                });
            }
        }

        /// <summary>
        /// Sets an attachment's position and returns a success result holding it. The save happens
        /// whether or not the follow-up steps run.
        /// </summary>
        public _x_xx______x_xx_xx_x_x__ _x_x___x_____xxx_xx___xx(_x_xxx_xxxxxx__x_x_xxx context, Guid attachmentId, double position)
        {
            if (!context.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x)
            {
                return ___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>.__x_x__x_x____x_x_xxxxx();
            }
            try
            {
                _xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x attachment = context.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachmentId);
                // The old value is captured as text before the assignment, because both the
                // comparison and the log entry use strings.
                string oldPosition = attachment.Position.ToString();
                attachment.Position = position;
                // Unlike the rename, the second save flag is false here. The save also comes
                // before the before-edit call below, so that call already sees the new position.
                context.__xx_xxx_____x_x____x_._xx_x____xxxxxxx__x__xx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, true, false, false);
                // The log entry, the paired calls and the source refresh run only when the old
                // position text differs from this fixed string. Otherwise only the save above
                // takes effect.
                if (oldPosition != ___xxx__x___x__xx_x_x("÷", ""))
                {
                    ____xxxxx_xxxx_xxxx_(context, attachment, _xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.ChangedPosition, oldPosition, attachment.Position.ToString());
                    context.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("âÐ¡£ý\u0089\u0084\u009C®\u0082\u0089do{wDF[fR7\"&0\u000F\t", "å=\u0089\u000B¹5ÝäM+ä\u0087\u008E¯"), Array.Empty<string>());
                    context.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx._xx_x_x_x_xx_x_x__xxxxx_();
                    context.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx._xxx_x_x___x_x_x__xx(new ___xx__xxxxxx_x_xx___x_x._xx___x__x__xx___xx___xx(attachment.Id));
                    context.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Update);
                    context.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Update);
                    // Unlike the rename, this helper and the extra call on the source id run for
                    // every source type.
                    ___x_x_x___x_xxx_xxx_x(context, attachment.SourceId, blockBrainSave: true);
                    context.__x_x__xxxxx____x____xx._x_xx_xxx_xxxx_xx_xx__(attachment.SourceId);
                    context.__x_x__xxxxx____x____xx._xx___x_xx_______x__x_xx(attachment.SourceId, replace: false);
                    context.__x_x__xxxxx____x____xx._xx_x_x_xxxx__xxx____x_x(attachment.Id);
                }
                return _x_xx______x_xx_xx_x_x__.__x_x__x__xxxx__xxxxxx__(new List<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>
                {
                    attachment
                });
            }
            catch (Exception ex)
            {
                // The error handling matches the rename, except that 3984 is used as the log code.
                ____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("-m\u0019", "UQlCjb\u00844ÏQ\u009F\u007Fã"), new object[] { ex }), 3984);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return ___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>.__xxx___xx_x_xx_xxx_x(new string[1] { ex.Message });
            }
        }
    }
}
