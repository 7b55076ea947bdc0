/*
 * Edits a stored attachment in three ways: renaming it, changing its location, or recording new
 * file details. Each method checks edit permission, loads the attachment from brain.Store, assigns
 * the new values, saves, records a modification and marks the affected records through brain.Sync.
 * Renames and location changes are wrapped in brain.Changes.OnChanging and OnChanged calls;
 * file-detail updates are not. On an exception each method logs the error and returns a failure
 * result carrying the exception message, except when a debugger is attached, where it rethrows
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Undo;

namespace WelreLio.Core
{
    public partial class BrainOperations
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Runs synchronously and wraps its result in a completed task. On success the result holds
        /// only the renamed attachment. The owning thought may be renamed as well, depending on its
        /// modification history.
        /// </summary>
        public Task<Results.AttachmentsResult> RenameAttachment(
            Brain brain,
            Guid attachmentId,
            String name)
        {
            // Without edit rights it returns NotPermitted before an operation is begun or anything
            // is loaded.
            if (!brain.Permissions.CanEdit)
            {
                return Task.FromResult(Results.ResultFactory<Results.AttachmentsResult>.NotPermitted());
            }
            try
            {
                // The operation is begun before the attachment is loaded or changed, so every
                // later step falls inside it.
                brain.BeginOperation(
                    DecodeString("\u001A89\u000BE!\u001CôÆúáýÀÂÜÝÑ²\u0083µ¶\u0087", "aXé«}ÒÙM=«"));
                Model.Attachment s = brain.Store.Get<Model.Attachment>(
                    attachmentId);
                brain.Changes.OnChanging<Model.Attachment>(
                    s,
                    Model.EntityChangeType.Update);
                // Sanitizing happens after OnChanging, so the saved name and the logged new value
                // are the sanitized text, not the caller's input.
                name = NameSanitizer.Sanitize(name);
                // The previous name is kept so the modification records both the old and the new
                // value.
                String t = s.Name;
                s.Name = name;
                brain.Store.Save<Model.Attachment>(
                    s,
                    true,
                    false);
                LogModification(
                    brain,
                    (Model.Entity) s,
                    Model.Modification.ModificationType.ChangedName,
                    t,
                    s.Name);
                brain.Changes.OnChanged<Model.Attachment>(
                    s,
                    Model.EntityChangeType.Update);
                brain.Sync.MarkAttachmentsChanged(
                    new Guid?(s.SourceId),
                    false);
                // The owning thought is found through the attachment's SourceId.
                Model.Thought @as = brain.Store.Get<Model.Thought>(
                    s.SourceId);
                // Searches the thought's modifications, fetched with the arguments 20 and false,
                // for one of type ChangedName. If one is found, the thought keeps its current name
                // and only an info message is logged. If none is found, the thought takes over the
                // attachment's name.
                bool flag = brain.Store.GetModifications(@as.Id, 20, false)
                    .FirstOrDefault(modification => modification.ModType ==
                        Model.Modification.ModificationType.ChangedName) != null;
                if (flag)
                {
                    __xxx_xx__xxx__x__x_____.Info(
                        LogFormat.Format(
                            DecodeString("¶os.gyMK\\QQ!m", "\u0099^H¸éÅÑð") + @as.Name +
                            DecodeString("«ðøÓÂÊ\u0095Ó\u00ADê°¬«\u0087\u008E\u009C\u0096fde8}CNUN1,p>*E\u0004\u0012\t¡éãäøÅÏË\u0099¢¢«»ü\u0091\u008F\u009F\u0099mbj",
                                "")));
                }
                else
                {
                    // An undo entry for the thought is pushed before the thought is changed.
                    brain.Changes.Undo.Push(
                        ThoughtUndoAction.Create(@as.Id));
                    brain.Changes.OnChanging<Model.Thought>(
                        @as,
                        Model.EntityChangeType.Update);
                    // If the sanitized name contains a label that LabelParser finds, the label
                    // moves to the thought's Label. An empty extraction leaves the Label
                    // untouched.
                    String by = LabelParser.ExtractLabel(
                        name);
                    bool flag2 = by.Length > 0;
                    if (flag2)
                    {
                        // Only the local name is stripped here. The thought gets the name without
                        // the label, while the attachment, already saved, keeps the full sanitized
                        // text.
                        name = LabelParser.RemoveLabel(
                            name);
                        String id = @as.Label;
                        @as.Label = by;
                        LogModification(
                            brain,
                            (Model.Entity) @as,
                            Model.Modification.ModificationType.ChangedLabel,
                            id,
                            @as.Label);
                    }
                    String @do = @as.Name;
                    @as.Name = name;
                    brain.Store.Save<Model.Thought>(
                        @as,
                        true,
                        false);
                    LogModification(
                        brain,
                        (Model.Entity) @as,
                        Model.Modification.ModificationType.ChangedName,
                        @do,
                        @as.Name);
                    brain.Changes.OnChanged<Model.Thought>(
                        @as,
                        Model.EntityChangeType.Update);
                    // Only the thought's id is marked, because the attachment change was marked
                    // above.
                    brain.Sync.MarkThoughtsChanged(
                        new Guid[]
                        {
                            @as.Id
                        });
                }
                return Task.FromResult(Results.AttachmentsResult.Success(
                    new List<Model.Attachment>
                    {
                        s
                    }));
            }
            catch (Exception @in)
            {
                // Any failure inside the try block lands here, including one from a lookup or a
                // save.
                __xxx_xx__xxx__x__x_____.Error(
                    LogFormat.Format(
                        DecodeString("_\u001BO", ""),
                        @in));
                // When a debugger is attached the exception is rethrown with its stack intact.
                // Otherwise the caller receives a Failure holding the message.
                bool attached = System.Diagnostics.Debugger.IsAttached;
                if (attached)
                {
                    throw;
                }
                return Task.FromResult(Results.ResultFactory<Results.AttachmentsResult>.Failure(
                    @in.Message));
            }
        }

        /// <summary>
        /// Checks the location's length before checking permission or loading anything. A success
        /// result carries null.
        /// </summary>
        public Results.OperationResult SetAttachmentLocation(
            Brain brain,
            Guid attachmentId,
            Model.AttachmentType attachmentType,
            String location)
        {
            // A location longer than 1024 characters is rejected for every attachment type, and
            // the message includes the location. For example, a 1025-character location fails and
            // a 1024-character one passes this check.
            bool flag = location.Length > 1024;
            if (flag)
            {
                return Results.ResultFactory<Results.OperationResult>.Failure(
                    DecodeString("x43/64\u000E\u000F\u001F\u000C_êâ÷úÖÀßÙ\u009E\u00A0´°¿\u0084\u008C\u008A\u0092Ýhmk:MMAQI,eXS",
                        "ìF\u0012ó\réÃ\u0006§") +
                    location);
            }
            // This second limit applies only to InternalFile and InternalFolder attachments. Other
            // types are bound only by the check above.
            bool flag2 = location.Length > ______x___x_x____xxxxxxx;
            if (flag2)
            {
                bool flag3 = attachmentType == Model.AttachmentType.InternalFile ||
                    attachmentType == Model.AttachmentType.InternalFolder;
                if (flag3)
                {
                    return Results.ResultFactory<Results.OperationResult>.Failure(
                        DecodeString("", "ã\u0092yP0$") + ______x___x_x____xxxxxxx +
                        DecodeString("Àÿö", "¶w=\u0083\u007F#Õ") +
                        location);
                }
            }
            // Permission is tested after validation, so an over-long location returns Failure even
            // when the caller may not edit.
            if (!brain.Permissions.CanEdit)
            {
                return Results.ResultFactory<Results.OperationResult>.NotPermitted();
            }
            try
            {
                Model.Attachment t = brain.Store.Get<Model.Attachment>(
                    attachmentId);
                // Here the operation begins after the attachment is loaded, unlike in
                // RenameAttachment.
                brain.BeginOperation(
                    DecodeString("ì®£¡û\u008F\u0086\u009E°\u008Ctfm}qFDEtP%, 2\r\u0007",
                        "¡©\u0017WÞ?{å÷\u0003Ç¬F"));
                // Opens an undo group and adds an undo action for this attachment before it is
                // changed.
                brain.Changes.Undo.BeginGroup();
                brain.Changes.Undo.Add(
                    new AttachmentUndoAction(attachmentId));
                brain.Changes.OnChanging<Model.Attachment>(
                    t,
                    Model.EntityChangeType.Update);
                // The old location is kept for the ChangedLocation modification.
                String @as = t.Location;
                t.Location = location;
                brain.Store.Save<Model.Attachment>(
                    t,
                    true,
                    false);
                LogModification(
                    brain,
                    (Model.Entity) t,
                    Model.Modification.ModificationType.ChangedLocation,
                    @as,
                    t.Location);
                brain.Changes.OnChanged<Model.Attachment>(
                    t,
                    Model.EntityChangeType.Update);
                // The owning thought is refreshed, with the flag true, after the attachment has
                // been saved and the change notified.
                RefreshThought(
                    brain,
                    t.SourceId,
                    true);
                // Three separate marks follow: the owning thought, the attachments of that
                // thought, and the content of this attachment.
                brain.Sync.MarkThoughtsChanged(
                    new Guid[]
                    {
                        t.SourceId
                    });
                brain.Sync.MarkAttachmentsChanged(
                    new Guid?(t.SourceId),
                    false);
                brain.Sync.MarkAttachmentContentChanged(
                    new Guid[]
                    {
                        t.Id
                    });
                return Results.OperationResult.Success(null);
            }
            catch (Exception @do)
            {
                __xxx_xx__xxx__x__x_____.Error(
                    LogFormat.Format(
                        DecodeString("$V\u0010", "ó~ä\u0008Ó«\u001B"),
                        @do));
                bool attached2 = System.Diagnostics.Debugger.IsAttached;
                if (attached2)
                {
                    throw;
                }
                return Results.ResultFactory<Results.OperationResult>.Failure(
                    @do.Message);
            }
        }

        /// <summary>
        /// Records a new file modification time and data length. There is no permission-free path,
        /// but there is also no operation, no undo entry and no OnChanging or OnChanged
        /// notification.
        /// </summary>
        public Results.OperationResult UpdateAttachmentFileInfo(
            Brain brain,
            Guid attachmentId,
            DateTime modificationDateTime,
            Int64 dataLength)
        {
            if (!brain.Permissions.CanEdit)
            {
                return Results.ResultFactory<Results.OperationResult>.NotPermitted();
            }
            try
            {
                Model.Attachment s = brain.Store.Get<Model.Attachment>(
                    attachmentId);
                // The incoming DateTime is stored in the nullable property, so after this call the
                // value is never null.
                s.FileModificationDateTime = new DateTime?(modificationDateTime);
                s.DataLength = dataLength;
                brain.Store.Save<Model.Attachment>(
                    s,
                    true,
                    false);
                // The modification type comes from ContentModificationType, with ChangedContent
                // passed in. The old and new values are null because no text value changed.
                LogModification(
                    brain,
                    (Model.Entity) s,
                    ContentModificationType(s, Model.Modification.ModificationType.ChangedContent),
                    null,
                    null);
                // Both the thought's attachment list and this attachment's content are marked. The
                // thought itself is not marked.
                brain.Sync.MarkAttachmentsChanged(
                    new Guid?(s.SourceId),
                    false);
                brain.Sync.MarkAttachmentContentChanged(
                    new Guid[]
                    {
                        s.Id
                    });
                return Results.OperationResult.Success(null);
            }
            catch (Exception @as)
            {
                // Same error handling as the other methods: the error is logged, then rethrown
                // under a debugger or returned as a Failure with the exception message.
                __xxx_xx__xxx__x__x_____.Error(
                    LogFormat.Format(
                        DecodeString("ì®Ø", "¿&r?]þDgái"),
                        @as));
                bool attached3 = System.Diagnostics.Debugger.IsAttached;
                if (attached3)
                {
                    throw;
                }
                return Results.ResultFactory<Results.OperationResult>.Failure(
                    @as.Message);
            }
        }
    }
}
