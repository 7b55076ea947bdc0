/*
 * Renames an attachment, or copies it under a new name, and changes an attachment's position,
 * keeping the on-disk item, the stored record, undo data, history and change notifications in
 * step. RenameAttachment does the file or folder operation first, then records undo state, updates
 * Location and Name, saves, and rewrites the locations of child attachments when a folder is
 * renamed. For a non-URL attachment with createCopy set, it hands off to CopyAttachmentAs, which
 * adds a new attachment and deletes the original. Each public method returns BrainReadOnly when
 * the brain is not writable. Each method logs exceptions with its own code, rethrows them when a
 * debugger is attached, and otherwise returns them as a failed result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.UndoRedo;
using WelreLio.Logging;

namespace WelreLio.Core
{
    public partial class BrainApi
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        public AttachmentsResult RenameAttachment(BrainSession session, Guid attachmentId, string newName, bool createCopy = false)
        {
            if (!session.Brain.IsWritable) return Result<AttachmentsResult>.BrainReadOnly();
            try
            {
                var attachment = session.Store.Get<Attachment>(attachmentId);
                // A missing id fails with a single message and nothing is changed.
                if (attachment == null)
                {
                    return Result<AttachmentsResult>.Fail(new[] { DecodeString("\u0002S\u0011", "\u007Fr³%\u00B9") });
                }
                // The name is sanitized before the comparison, so input that sanitizes to the
                // current name counts as unchanged and fails below.
                newName = FileNameHelper.Sanitize(newName);
                if (newName == attachment.Name)
                {
                    return Result<AttachmentsResult>.Fail(new[] { DecodeString("[}NO\u0011QLf8:8\n\u0008\u001E\u0010\u001Bá", "ßñe¹°") });
                }
                // URL attachments skip both the extension handling and the copy path, so
                // createCopy has no effect for them.
                if (attachment.Type != AttachmentType.Url)
                {
                    string extension = Path.GetExtension(attachment.Name);
                    bool duplicateFileExtension = newName.Length == _xxx_xx___x___x_x___xxxx && Path.GetExtension(attachment.Name) != Path.GetExtension(newName);
                    if (duplicateFileExtension)
                    {
                        // This removes as many characters as the old extension has and appends the
                        // old extension. For example, old ".txt" and new "report.doc" give 10 - 4
                        // = 6, which yields "report.txt".
                        newName = newName.Substring(0, newName.Length - extension.Length) + extension;
                    }
                    if (createCopy)
                    {
                        // The copy path returns here and opens its own undo group, so no rename is
                        // done in place.
                        return CopyAttachmentAs(session, attachment, newName);
                    }
                }
                // The disk-level rename runs before any undo recording or model change, so an
                // IOException returns a localized failure with the record untouched. A URL matches
                // none of these branches and is not touched on disk.
                try
                {
                    if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.RelativeFile)
                    {
                        __x_x__xxxx___xx___x__xx.RenameFile(session.Brain, attachment, newName);
                    }
                    else if (attachment.Type == AttachmentType.InternalFolder || attachment.Type == AttachmentType.RelativeFolder)
                    {
                        __x_x__xxxx___xx___x__xx.RenameFolder(session.Brain, attachment, newName);
                    }
                    else if (attachment.Type == AttachmentType.ExternalFile)
                    {
                        __x_x__xxxx___xx___x__xx.RenameFile(session.Brain, attachment, newName);
                    }
                    else if (attachment.Type == AttachmentType.ExternalFolder)
                    {
                        __x_x__xxxx___xx___x__xx.RenameFolder(session.Brain, attachment, newName);
                    }
                }
                catch (IOException)
                {
                    return Result<AttachmentsResult>.Fail(new[] { Localization.GetString(DecodeString("÷\u009D\u009B\u0086폥\u0099\u0096«ª\u008BÃä", "oã\u0004\u008AÅ"), 0, false) });
                }
                // The group is opened only after the disk operation succeeded. Clearing it and
                // adding this attachment limits the group to this rename, and the RecordBefore
                // below captures the state before Location and Name change. It pairs with the
                // RecordAfter at the end.
                session.BeginUndoGroup(DecodeString("\n\u0008\t\u001BUÑìäÖêÑÍÐÒ¬\u00AD¡¢\u0093\u0085\u0086\u0097", "\u0002¦¹ü¨"));
                session.Undo.CurrentGroup.Clear();
                session.Undo.CurrentGroup.AddItem(new ItemReference(attachment.Id));
                session.Undo.RecordBefore(attachment, UndoAction.Update);
                // The old location is kept so that child locations can have this prefix replaced
                // further down.
                string oldLocation = attachment.Location;
                if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
                {
                    // For internal items the location is just the name.
                    attachment.Location = newName;
                }
                else if (attachment.Type == AttachmentType.RelativeFile || attachment.Type == AttachmentType.RelativeFolder)
                {
                    if (__x_x__xxxx___xx___x__xx.IsRemote)
                    {
                        // The outer catch handles this and returns it as a failed result carrying
                        // the message.
                        throw new Exception(DecodeString("xL\u001F/>t5\r\u001DP\u0007\u0011öÿúøÍÍ\u008FÂÒä¹··\u0081\u008A\u008BÕ\u009Dj+waTB\\[]/j0,+\u0007\u000E\u001C\u0016ççää¾ÒÅÇÒá¼§³ý\u0086\u0087\u009D\u009B!{{yoA\u0005", "ôz³\u000ETVy\u00AD\u000B7\u009E¡{"));
                    }
                    // The full path is resolved while Name and Location still hold the old values.
                    string fullPath = __x___x____x__xxx_xx___.Create(session.Brain).GetFullPath(attachment);
                    // The directory of the old full path is kept and only the last segment
                    // changes. For example, "/b/files/a.txt" renamed to "b.txt" becomes
                    // "/b/files/b.txt".
                    attachment.Location = Path.Combine(Path.GetDirectoryName(fullPath), newName);
                }
                else if (attachment.Type == AttachmentType.ExternalFile || attachment.Type == AttachmentType.ExternalFolder)
                {
                    attachment.Location = Path.Combine(Path.GetDirectoryName(attachment.Location), newName);
                    // On Windows, backslashes are turned into forward slashes so that the stored
                    // external locations use '/'.
                    if (Path.DirectorySeparatorChar == '\\')
                    {
                        attachment.Location = attachment.Location.Replace('\\', '/');
                    }
                }
                string oldName = attachment.Name;
                attachment.Name = newName;
                if (attachment.Type != AttachmentType.Url)
                {
                    string path;
                    // For a remote setup the path is resolved from the updated attachment;
                    // otherwise it is the Location that was just set.
                    if (__x_x__xxxx___xx___x__xx.IsRemote)
                    {
                        path = __x___x____x__xxx_xx___.Create(session.Brain).GetFullPath(attachment);
                    }
                    else
                    {
                        path = attachment.Location;
                    }
                    // A move/restore pair tied to the path is recorded in the same undo group as
                    // the field update.
                    session.Undo.RecordBefore(attachment, UndoAction.MoveAttachmentToPath, path);
                    session.Undo.RecordAfter(attachment, UndoAction.RestoreAttachmentFromPath, path);
                }
                session.Store.Save(attachment, true, false);
                // The history entry receives the name from before the rename and the name after
                // it.
                AddHistoryEntry(session, attachment, HistoryEntry.ChangeType.ChangedName, oldName, attachment.Name);
                session.Undo.RecordAfter(attachment, UndoAction.Update);
                if (attachment.Type == AttachmentType.InternalFolder || attachment.Type == AttachmentType.ExternalFolder)
                {
                    // Only attachments of the same source are searched. An error result throws,
                    // and the outer catch turns it into a failure.
                    var attachments = GetAttachments(session.Brain, attachment.SourceId, attachment.SourceType);
                    if (attachments.HasErrors) throw new Exception(DecodeString("\u000B52\u000E\u000C\u0014W\nê¬ôÿÕ\u0088ÎÂÉ¥¨º´\u0085\u0089\u009A\u0086Üsc{uE\u0007OAH&'!,6\u0008\nT\u000Fí©åçúÄØÖ\u009A¢§¡¢¼\u008D\u0085\u0097\u009D!i{b|GC_\\.3=", "\u0087ýI~±põ"));
                    // Children are matched by prefix and have it replaced. For example, with
                    // oldLocation "Docs" and new "Notes", "Docs/a.txt" becomes "Notes/a.txt". Each
                    // child gets its own before and after records within the current group.
                    foreach (var child in attachments.Data.Attachments.Where(a => a.Location.StartsWith(oldLocation)))
                    {
                        session.Undo.RecordBefore(child, UndoAction.Update);
                        child.Location = attachment.Location + child.Location.Substring(oldLocation.Length);
                        session.Store.Save(child, true, false);
                        session.Undo.RecordAfter(child, UndoAction.Update);
                    }
                }
                // Only thought sources are marked modified, but the notifications below fire for
                // every source kind.
                if (attachment.SourceType == Attachment.SourceKind.Thought)
                {
                    MarkThoughtModified(session, attachment.SourceId, true);
                }
                session.Notifier.ThoughtChanged(attachment.SourceId, false);
                session.Notifier.AttachmentsChanged(new[] { attachment.Id });
                return AttachmentsResult.Ok(new List<Attachment> { attachment });
            }
            catch (Exception ex)
            {
                _xx_x__xxxxxxx_x_xxxxxx_.LogError(LogFormat.Format(DecodeString("~<n", "¨Ú¸ë½±Ü"), new object[] { ex }), 4003);
                // With a debugger attached the exception propagates instead of becoming a failed
                // result.
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return Result<AttachmentsResult>.Fail(new[] { ex.Message });
            }
        }

        /// <summary>
        /// Builds a new attachment that uses newName as both name arguments and takes the source,
        /// length, type and position from the original, stamped with the current time. It then
        /// calls Copy, adds the new attachment and deletes the original, in that order. If the add
        /// or the delete reports failure, an exception is thrown, logged under 4033, and returned
        /// as a failure.
        /// </summary>
        private AttachmentsResult CopyAttachmentAs(BrainSession session, Attachment original, string newName)
        {
            try
            {
                session.BeginUndoGroup(DecodeString("\u0080²\u0087\u0085ß«esOahBIYUZ(9\u001A:\u000F\u000C", "k¦ùÉÀß\u0098×W;"));
                session.Undo.CurrentGroup.Clear();
                var copy = new Attachment(session.BrainId, original.SourceId,
                    original.SourceType, newName, newName,
                    original.DataLength, DateTime.Now, original.Type, original.Position);
                __x_x__xxxx___xx___x__xx.Copy(session.Brain, copy, original);
                if (!AddAttachment(session, copy, true, null, true, "")
                    .IsSuccess()) throw new Exception(DecodeString("VvwIIW\u001A5'o7)\u0010\n\u0011\u0011\u00A0áçùù", "\u00B4ÍDO"));
                if (!DeleteAttachment(session, original.Id, true)
                    .IsSuccess()) throw new Exception(DecodeString("\u0086¦§¹¹\u0087Ê\u0085\u0097 ukxsUO\u0011^V*(", "ÚáÍ6-ì"));
                return AttachmentsResult.Ok(new List<Attachment> { copy });
            }
            catch (Exception ex)
            {
                _xx_x__xxxxxxx_x_xxxxxx_.LogError(LogFormat.Format(DecodeString("ß\u009BÏ", "j³7O"), new object[] { ex }), 4033);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return Result<AttachmentsResult>.Fail(new[] { ex.Message });
            }
        }

        /// <summary>
        /// Sets and saves the new position before any check, so the stored value changes even when
        /// no history or undo is recorded.
        /// </summary>
        public AttachmentsResult SetAttachmentPosition(BrainSession session, Guid attachmentId, double position)
        {
            if (!session.Brain.IsWritable) return Result<AttachmentsResult>.BrainReadOnly();
            try
            {
                var attachment = session.Store.Get<Attachment>(attachmentId);
                string oldPosition = attachment.Position.ToString();
                attachment.Position = position;
                session.Store.Save(attachment, true, false);
                // History, the undo group and the notifications run only when the old position's
                // text differs from this fixed decoded string.
                if (oldPosition != DecodeString("ç", "¼Ææ\f"))
                {
                    AddHistoryEntry(session, attachment, HistoryEntry.ChangeType.ChangedPosition, oldPosition, attachment.Position.ToString());
                    session.BeginUndoGroup(DecodeString("n,-?y\r\0\u00182\u000EõéìþðÁÅÆé¯´§¡µ\u008C\u0084", "s\u0014\u0086-K\u00A0"));
                    session.Undo.CurrentGroup.Clear();
                    session.Undo.CurrentGroup.AddItem(new ItemReference(attachment.Id));
                    session.Undo.RecordBefore(attachment, UndoAction.Update);
                    session.Undo.RecordAfter(attachment, UndoAction.Update);
                    // Unlike the rename, this marks the source thought as modified without
                    // checking SourceType.
                    MarkThoughtModified(session, attachment.SourceId, true);
                    session.Notifier.ThoughtsChanged(new[] { attachment.SourceId });
                    session.Notifier.ThoughtChanged(attachment.SourceId, false);
                    session.Notifier.AttachmentsChanged(new[] { attachment.Id });
                }
                return AttachmentsResult.Ok(new List<Attachment> { attachment });
            }
            catch (Exception ex)
            {
                // Failures here are logged under 4076, and the same debugger-rethrow rule as above
                // applies.
                _xx_x__xxxxxxx_x_xxxxxx_.LogError(LogFormat.Format(DecodeString("\u000FKÿ", "ÃÇ²6\t"), new object[] { ex }), 4076);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return Result<AttachmentsResult>.Fail(new[] { ex.Message });
            }
        }
    }
}
