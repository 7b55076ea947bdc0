/*
 * Edits an attachment that belongs to a thought: it can rename the attachment, change its
 * location, or record new file details. Each operation checks the session's edit permission, loads
 * the attachment from the session repository, changes and saves it, records a modification and
 * notifies listeners about the owning thought and the attachment. Renaming can also rename the
 * owning thought. Exceptions are logged and returned as a Failed result, but are rethrown while a
 * debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Thoughts.Model;
using WelreLio.Thoughts.Results;
using WelreLio.Thoughts.Undo;

namespace WelreLio.Thoughts;

public partial class ThingContent
{
    // Called in this class and defined nowhere: joined to the project decoder.
    private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// Runs synchronously and returns an already completed task. The name is cleaned by
    /// NameSanitizer once, and that cleaned value is used for the attachment and, when it applies,
    /// for the owning thought.
    /// </summary>
    public Task<AttachmentsResult> RenameAttachment(BrainSession session, Guid attachmentId, string name)
    {
        // The permission check sits outside the try, so a refused call returns NotPermitted
        // without logging anything or touching the repository.
        if (!session.Permissions.CanEdit)
        {
            return Task.FromResult<AttachmentsResult>(OperationResult<AttachmentsResult>.NotPermitted());
        }

        try
        {
            session.LogAction(DecodeString("", "à¾\u00ADB{%A\u0096\u000C"), Array.Empty<string>());
            Attachment attachment = session.Repository.Get<Attachment>(attachmentId);
            // BeforeChange is called before the name is changed and AfterChange after the save, so
            // change tracking sees the state on both sides of the update.
            session.Changes.BeforeChange<Attachment>(attachment, ChangeKind.Update);
            name = NameSanitizer.Clean(name);
            // The previous name is kept so the modification record can hold both the old and the
            // new value.
            string oldName = attachment.Name;
            attachment.Name = name;
            session.Repository.Save<Attachment>(attachment, true, false);
            RecordModification(session, attachment, Modification.ModificationType.ChangedName, oldName, attachment.Name);
            session.Changes.AfterChange<Attachment>(attachment, ChangeKind.Update);
            session.Notifier.ThoughtChanged(attachment.SourceId, false);

            Thought thought = session.Repository.Get<Thought>(attachment.SourceId);
            // Reads modifications for the owning thought, with 20 as the count argument. If any of
            // them is a ChangedName, the thought keeps its current name and only an Info log entry
            // is written.
            if (session.Repository.GetModifications(thought.Id, 20, false)
                    .FirstOrDefault(m => m.ModType == Modification.ModificationType.ChangedName) != null)
            {
                ___x_xxxx_x___x_xxxxxxx.Info(
                    LogMessage.Format(
                        DecodeString("D~l?THZZ/ >0~", "}Ü©\u0006?2ÒCï") + thought.Name + DecodeString("", "gw³C\u00A0ã\u008E"),
                        Array.Empty<object>()),
                    4122);
            }
            else
            {
                // The undo entry for the thought is pushed before any of the thought's fields
                // change.
                session.Changes.Undo.Push(ThoughtUndoEntry.Create(thought.Id));
                session.Changes.BeforeChange<Thought>(thought, ChangeKind.Update);
                // When the cleaned name contains a label, the label is removed from the name and
                // stored on the thought. It is recorded as its own ChangedLabel modification,
                // separate from the name change.
                string label = ThoughtNameParser.ExtractLabel(name);
                if (label.Length > 0)
                {
                    name = ThoughtNameParser.RemoveLabel(name);
                    string oldLabel = thought.Label;
                    thought.Label = label;
                    RecordModification(session, thought, Modification.ModificationType.ChangedLabel, oldLabel, thought.Label);
                }
                string oldThoughtName = thought.Name;
                thought.Name = name;
                session.Repository.Save<Thought>(thought, true, false);
                RecordModification(session, thought, Modification.ModificationType.ChangedName, oldThoughtName, thought.Name);
                session.Changes.AfterChange<Thought>(thought, ChangeKind.Update);
                session.Notifier.ThoughtsUpdated(new[] { thought.Id });
            }

            // The result holds only the attachment, even when the thought was renamed as well.
            return Task.FromResult(AttachmentsResult.Succeeded(new List<Attachment> { attachment }));
        }
        catch (Exception ex)
        {
            ___x_xxxx_x___x_xxxxxxx.Error(LogMessage.Format(DecodeString("Ð\u0082Ä", "Í¿ß>"), new object[] { ex }), 4147);
            // With a debugger attached the original exception is rethrown. Otherwise only its
            // message reaches the caller, inside a Failed result.
            if (Debugger.IsAttached)
            {
                throw;
            }
            return Task.FromResult<AttachmentsResult>(OperationResult<AttachmentsResult>.Failed(new[] { ex.Message }));
        }
    }

    /// <summary>
    /// Validation runs before the permission check, so an over-long location is rejected even for a
    /// session that cannot edit. For example, a 1025-character location fails at the first check
    /// whatever its type.
    /// </summary>
    public CommandResult SetAttachmentLocation(BrainSession session, Guid attachmentId, AttachmentType type, string location)
    {
        if (location.Length > 1024)
        {
            return OperationResult<CommandResult>.Failed(new[] {
                DecodeString(">òùõøÊÄÕÙÊå\u00A0¼¹\u0080\u009C\u0086\u0099\u0093%ikyDMKSYd&3!@\u000B\u000B\u001B\u001B÷â¿\u0092\u0095", "F·ËµêªûTjKiry«õn") + location });
        }

        // This check is only reached for lengths up to 1024, so it has an effect only when
        // _xx_x____x__xxxx___xx_x is below 1024. It rejects only WebLink and ExternalFile
        // attachments, and the message includes the limit and the location.
        if (location.Length > _xx_x____x__xxxx___xx_x)
        {
            if (type == AttachmentType.WebLink || type == AttachmentType.ExternalFile)
            {
                return OperationResult<CommandResult>.Failed(new[] {
                    string.Concat(
                        DecodeString("7\tðêññÍÂÀÁ\u009C¦²²½º\u0082\u0088\u0090Ûnki8vHYQI,(<w0\u0004\u0001\u0016ZííáñéÌ\u008BÝßà", ""),
                        $"{_xx_x____x__xxxx___xx_x}",
                        DecodeString("©\u0084\u009F", "ÓçB\u00892H"),
                        location) });
            }
        }

        if (!session.Permissions.CanEdit)
        {
            return OperationResult<CommandResult>.NotPermitted();
        }

        try
        {
            Attachment attachment = session.Repository.Get<Attachment>(attachmentId);
            session.LogAction(DecodeString("Dv{I\u0003g^6\u0008$#?\u0006\u0004\u001E\u001FïüÃùþÅßÛÖ®", "\u009A±!£i@«\u009Bíá\u009B«<ÃY"), Array.Empty<string>());
            // The undo group is opened and an AttachmentUndoEntry for this id is added before the
            // attachment changes.
            session.Changes.Undo.BeginGroup();
            session.Changes.Undo.Add(new AttachmentUndoEntry(attachmentId));
            session.Changes.BeforeChange<Attachment>(attachment, ChangeKind.Update);
            string oldLocation = attachment.Location;
            attachment.Location = location;
            session.Repository.Save<Attachment>(attachment, true, false);
            RecordModification(session, attachment, Modification.ModificationType.ChangedLocation, oldLocation, attachment.Location);
            session.Changes.AfterChange<Attachment>(attachment, ChangeKind.Update);
            // The owning thought is refreshed before the three notifications go out, which cover
            // the thought as updated, the thought as changed and the attachment as updated.
            RefreshThought(session, attachment.SourceId, true);
            session.Notifier.ThoughtsUpdated(new[] { attachment.SourceId });
            session.Notifier.ThoughtChanged(attachment.SourceId, false);
            session.Notifier.AttachmentsUpdated(new[] { attachment.Id });
            return CommandResult.Succeeded(null);
        }
        catch (Exception ex)
        {
            ___x_xxxx_x___x_xxxxxxx.Error(LogMessage.Format(DecodeString("í\u00ADÙ", "\u009EµTíø"), new object[] { ex }), 4194);
            if (Debugger.IsAttached)
            {
                throw;
            }
            return OperationResult<CommandResult>.Failed(new[] { ex.Message });
        }
    }

    /// <summary>
    /// Unlike the other two operations, this one calls no BeforeChange or AfterChange, adds no undo
    /// entry and logs no action. It only stores the file's modification time and data length.
    /// </summary>
    public CommandResult UpdateAttachmentFileInfo(BrainSession session, Guid attachmentId, DateTime modified, long dataLength)
    {
        if (!session.Permissions.CanEdit)
        {
            return OperationResult<CommandResult>.NotPermitted();
        }

        try
        {
            Attachment attachment = session.Repository.Get<Attachment>(attachmentId);
            attachment.FileModificationDateTime = modified;
            attachment.DataLength = dataLength;
            session.Repository.Save<Attachment>(attachment, true, false);
            // The modification kind is passed through AdjustModificationType, so the recorded kind
            // can differ from ChangedContent depending on the attachment. Old and new values are
            // recorded as null.
            RecordModification(session, attachment, AdjustModificationType(attachment, Modification.ModificationType.ChangedContent), null, null);
            session.Notifier.ThoughtChanged(attachment.SourceId, false);
            session.Notifier.AttachmentsUpdated(new[] { attachment.Id });
            return CommandResult.Succeeded(null);
        }
        catch (Exception ex)
        {
            ___x_xxxx_x___x_xxxxxxx.Error(LogMessage.Format(DecodeString("a\u0011U", "J¼¢p4\u0086"), new object[] { ex }), 4228);
            if (Debugger.IsAttached)
            {
                throw;
            }
            return OperationResult<CommandResult>.Failed(new[] { ex.Message });
        }
    }
}
