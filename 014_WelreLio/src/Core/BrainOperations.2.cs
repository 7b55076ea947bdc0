/*
 * Edits existing attachments for a session: renaming, changing location, and refreshing the stored
 * file time and size. Each public method checks session.Permissions.CanEdit, loads the attachment
 * from session.Store, changes its fields, saves it, and records a Modification with old and new
 * values through RecordModification. It then invalidates session.Cache entries for the
 * attachment's source thought and, in two of the methods, the attachment itself. Renaming and
 * relocating wrap their saves in session.Sync.BeginChange/EndChange and queue sync items, while
 * the file-info update does neither.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.Logging;

namespace WelreLio.Core
{
    public partial class BrainOperations
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Runs synchronously and wraps its outcome in a completed Task; because the method is not
        /// async, an exception rethrown under a debugger reaches the caller directly instead of a
        /// faulted Task.
        /// </summary>
        public Task<Results.AttachmentsResult> RenameAttachment(BrainSession session, Guid attachmentId, string name)
        {
            if (!session.Permissions.CanEdit)
                return Task.FromResult(Results.Result<Results.AttachmentsResult>.AccessDenied());
            try
            {
                session.Trace(DecryptString("{[X,d\u0002=+'\u0019\0\u001AááýòðÑâÒ×¤", ""));
                var attachment = session.Store.Get<Model.Attachment>(attachmentId);

                // BeginChange and EndChange bracket the save and the modification record for the
                // attachment, and the same pattern is repeated for the thought below.
                session.Sync.BeginChange(attachment, Model.ChangeKind.Update);
                // The sanitized name is what gets stored on the attachment, and it is also the
                // input for the label extraction on the thought below.
                name = NameHelper.Sanitize(name);
                string oldName = attachment.Name;
                attachment.Name = name;

                session.Store.Save(attachment, true);
                RecordModification(session, attachment, Model.Modification.ModificationType.ChangedName, oldName, attachment.Name);
                session.Sync.EndChange(attachment, Model.ChangeKind.Update);

                // The source thought's cache entry is invalidated even when the thought itself
                // ends up unchanged.
                session.Cache.InvalidateThought(new Guid?(attachment.SourceId));
                var thought = session.Store.Get<Model.Thought>(attachment.SourceId);
                // If any of up to 20 modifications fetched for the thought is a ChangedName entry,
                // the thought keeps its name and only an info line is logged; otherwise the
                // thought is renamed too.
                if (session.Store.GetModifications(thought.Id, 20, false).FirstOrDefault((Model.Modification x) => x.ModType == Model.Modification.ModificationType.ChangedName) != null)
                {
                    _xx_x_xxx_xxxx__x_x__xx.Info(LogFormat.Format(DecryptString("'\u001F\u0003^÷éýûÌÁÁÑ\u009D", "Ü¿¢*ü>{") + thought.Name + DecryptString("n7=\u0010\u000F\u0015X\u0010è\u00ADõïÖÈÓßÓ\u00A0¢§ú\u0083\u008D\u008C\u0097\u0088vi3sU\u0008GWNd*>+\u0005\u0006\n\u000C\\áïôö¿ÔÈÚÚ¯¬´", ""), Array.Empty<object>()), 4127);
                }
                else
                {
                    session.Sync.Queue.Enqueue(Synchronization.SyncItem.ForThought(thought.Id));

                    session.Sync.BeginChange(thought, Model.ChangeKind.Update);
                    // When a label is found, it moves to thought.Label and is stripped from the
                    // name, so the attachment keeps the full sanitized name while the thought gets
                    // the name without the label.
                    string label = LabelParser.ExtractLabel(name);
                    if (label.Length > 0)
                    {
                        name = LabelParser.RemoveLabel(name);
                        string oldLabel = thought.Label;
                        thought.Label = label;

                        RecordModification(session, thought, Model.Modification.ModificationType.ChangedLabel, oldLabel, thought.Label);
                    }
                    string oldThoughtName = thought.Name;
                    thought.Name = name;

                    session.Store.Save(thought, true);
                    RecordModification(session, thought, Model.Modification.ModificationType.ChangedName, oldThoughtName, thought.Name);
                    session.Sync.EndChange(thought, Model.ChangeKind.Update);

                    session.Cache.InvalidateThoughts(new Guid[1] { thought.Id });
                }
                // The result holds only the renamed attachment, whichever branch ran.
                return Task.FromResult(Results.AttachmentsResult.FromAttachments(new List<Model.Attachment> { attachment }));
            }
            catch (Exception ex)
            {
                // With a debugger attached the exception is rethrown; otherwise it becomes a
                // Failure result carrying ex.Message.
                _xx_x_xxx_xxxx__x_x__xx.Error(LogFormat.Format(DecryptString("\u0002°ú", ""), new object[] { ex }), 4152);
                if (Debugger.IsAttached)
                    throw;
                return Task.FromResult(Results.Result<Results.AttachmentsResult>.Failure(ex.Message));
            }
        }


        public Results.OperationResult ChangeAttachmentLocation(BrainSession session, Guid attachmentId, Model.AttachmentType attachmentType, string location)
        {
            // Length checks run before the permission check, so an over-long location is refused
            // even for a session that cannot edit. A length of 1025 always fails, whatever the
            // attachment type.
            if (location.Length > 1024)
            {
                return Results.Result<Results.OperationResult>.Failure(DecryptString("ÁóúôÿËÇÔÖËæ¡»¸\u0083\u009D\u0099\u0098\u0090&hlxGLTRZe!2\"A\u0004\n\u0018\u001Aðã¼\u0093ª", "") + location);
            }

            // A location longer than _x_x_x___x_xxx_____x_xxx is refused only for InternalFile and
            // InternalDirectory attachments; other types pass through to the update.
            if (location.Length > _x_x_x___x_xxx_____x_xxx)
            {
                if (attachmentType == Model.AttachmentType.InternalFile || attachmentType == Model.AttachmentType.InternalDirectory)
                {
                    return Results.Result<Results.OperationResult>.Failure(DecryptString("¬\u0080\u008FbiyuzHY\u0014^:*52:\0\u0008S\u0017àð¯ÿóÐÎÀ×¡«î»½\u008E\u008FÑ\u0094eiiat\u0003EW\u0018", "({5\u0015") + $"{_x_x_x___x_xxx_____x_xxx}" + DecryptString(".\r\u0004", "ÑÐ¹£\u0014") + location);
                }
            }


            if (!session.Permissions.CanEdit)
            {
                return Results.Result<Results.OperationResult>.AccessDenied();
            }
            try
            {
                var attachment = session.Store.Get<Model.Attachment>(attachmentId);
                session.Trace(DecryptString("¿ñæÚÑÇºÑÍº¬±ªÚÖßíëÐÌ¹møòõ³¶¸éÚ¼®¬´°ñ¸ÿ¨¹óõûÈ»·¼", ""));
                // Pending sync items are flushed before a sync item for this attachment is added,
                // and only then is the change bracket opened.
                session.Sync.Queue.Flush();
                session.Sync.Queue.Add(new Synchronization.AttachmentSyncItem(attachmentId));
                session.Sync.BeginChange(attachment, Model.ChangeKind.Update);

                string oldLocation = attachment.Location;
                attachment.Location = location;

                session.Store.Save(attachment, true);
                RecordModification(session, attachment, Model.Modification.ModificationType.ChangedLocation, oldLocation, attachment.Location);
                session.Sync.EndChange(attachment, Model.ChangeKind.Update);

                // After the save, attachment flags on the source thought are refreshed. The cache
                // is then cleared for that thought through both InvalidateThoughts and
                // InvalidateThought, and for the attachment.
                UpdateAttachmentFlags(session, attachment.SourceId, true);
                session.Cache.InvalidateThoughts(new Guid[1] { attachment.SourceId });
                session.Cache.InvalidateThought(new Guid?(attachment.SourceId));
                session.Cache.InvalidateAttachments(new Guid[1] { attachment.Id });
                return Results.OperationResult.Success(null);
            }
            catch (Exception ex)
            {
                _xx_x_xxx_xxxx__x_x__xx.Error(LogFormat.Format(DecryptString("ö¤æ", "ÕT12["), new object[] { ex }), 4199);
                if (Debugger.IsAttached)
                    throw;
                return Results.Result<Results.OperationResult>.Failure(ex.Message);
            }
        }


        /// <summary>
        /// Unlike the other two methods, this one opens no sync change bracket and queues nothing
        /// for sync.
        /// </summary>
        public Results.OperationResult UpdateAttachmentFileInfo(BrainSession session, Guid attachmentId, DateTime modificationDateTime, long dataLength)
        {
            if (!session.Permissions.CanEdit)
            {
                return Results.Result<Results.OperationResult>.AccessDenied();
            }
            try
            {
                var attachment = session.Store.Get<Model.Attachment>(attachmentId);

                attachment.FileModificationDateTime = new DateTime?(modificationDateTime);
                attachment.DataLength = dataLength;
                session.Store.Save(attachment, true);

                // The modification type comes from ResolveModificationType with ChangedContent as
                // the given default, and it is recorded with null old and new values.
                RecordModification(session, attachment, ResolveModificationType(attachment, Model.Modification.ModificationType.ChangedContent), null, null);
                session.Cache.InvalidateThought(new Guid?(attachment.SourceId));
                session.Cache.InvalidateAttachments(new Guid[1] { attachment.Id });
                return Results.OperationResult.Success(null);
            }
            catch (Exception ex)
            {
                _xx_x_xxx_xxxx__x_x__xx.Error(LogFormat.Format(DecryptString("\u000FKÿ", ""), new object[] { ex }), 4233);
                if (Debugger.IsAttached)
                    throw;
                return Results.Result<Results.OperationResult>.Failure(ex.Message);
            }
        }
    }
}
