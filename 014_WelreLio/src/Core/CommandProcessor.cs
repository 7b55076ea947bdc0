/*
 * Creates and deletes attachments and loads and saves per-user settings for a brain session. Each
 * public method checks the identity's read or write permission before it touches storage and
 * returns a result object instead of throwing. AddAttachment writes content to the blob store,
 * inserts the database row, records a modification, queues undo and redo entries and then raises
 * change notifications. DeleteAttachment removes a folder or archive attachment before the
 * attachments stored under its location, and DeleteAttachments wraps many such deletions in one
 * shared undo group.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core.Data;
using WelreLio.Core.Models;
using WelreLio.Core.Results;
using WelreLio.Core.Utilities;
using WelreLio.Extensions;
using WelreLio.Logging;
using WelreLio.Logic.Diagrams;

namespace WelreLio.Core
{
    /// <summary>
    /// Core data commmands are handled by this object.
    /// </summary>
public partial class CommandProcessor
{
    // Called in this class and defined nowhere: joined to the project decoder.
    private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// Validation runs before the permission check, so a location over 1024 characters is rejected
    /// even for a read-only identity. For example, a location of 1025 characters returns an error
    /// before anything is written. The steps then run in a fixed order: start the undo group, clean
    /// the name, store the content, insert the row, queue undo entries and notify.
    /// </summary>
    public AttachmentsResult AddAttachment(BrainSession session, Attachment attachment, bool addUndo, Stream content = null, bool moveOnUndo = true, string originalPath = "")
    {
        if (attachment.Location.Length > 1024)
        {
            return ResultFactory<AttachmentsResult>.Error(new string[] { DecodeString("", "") });
        }
        // Only internal files and internal folders are refused for a long name; every other type
        // goes on with its name unchanged at this point.
        if (attachment.Name != null && attachment.Name.Length > MaximumFilenameLength)
        {
            if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
            {
                return ResultFactory<AttachmentsResult>.Error(new string[] { DecodeString("ThWKRPR## {\u0007\u0011\u0013\u0012\u001Báé÷ºÌÉ×\u0096Ôª¿·«\u008E\u0086\u0082Õ\u0092efw9LB@RH+j>>\u007F", "óÉ\u0083ÓCurï\u0008V") + string.Format("{0}", MaximumFilenameLength) + DecodeString(":\u0011(", "") + attachment.Location });
            }
        }
        if (!session.Identity.CanWrite)
        {
            return ResultFactory<AttachmentsResult>.AccessDenied();
        }
        try
        {
            // The undo group is picked by checking the flags in order: wallpaper, then brain icon,
            // then thought icon, then internal note, then the general case. An attachment with
            // more than one flag set gets the first matching group.
            if (addUndo)
            {
                if (attachment.IsWallpaper)
                {
                    session.StartUndoGroup(DecodeString("", "3\u009BÉ÷\u009EC\u000B"), Array.Empty<string>());
                    session.UndoManager.CurrentGroup.MarkWallpaperChanged();
                }
                else if (attachment.IsBrainIcon)
                {
                    session.StartUndoGroup(DecodeString("=\u0001\u0012\u0012ªØ÷íâÕÏÜÒ\u008A©¾¶", "©\u0002Gu¶aY ]æ4Z©"), Array.Empty<string>());
                }
                else if (attachment.IsThoughtIcon)
                {
                    session.StartUndoGroup(DecodeString("", ""), Array.Empty<string>());
                    session.UndoManager.CurrentGroup.AddAffectedThought(GuidHelper.ToKey(attachment.SourceId));
                }
                else if (attachment.Type == AttachmentType.InternalNote)
                {
                    session.StartUndoGroup(DecodeString("", "ìã\u0091r-Ø\u008E=»"), Array.Empty<string>());
                }
                else
                {
                    session.StartUndoGroup(DecodeString("´\u0086\u008B\u0099ÓDhw[U\\NUU).<-", "}Æp-mZ\u0084\u00A0{J¶6±H"), Array.Empty<string>());
                    session.UndoManager.CurrentGroup.AddAffectedThought(GuidHelper.ToKey(attachment.SourceId));
                    session.UndoManager.CurrentGroup.MarkAttachmentsChanged();
                }
            }
            // External links, files and folders keep their names as given; every other type has
            // its name cleaned before the blob store and the database see it.
            if (attachment.Type != AttachmentType.ExternalLink && attachment.Type != AttachmentType.ExternalFile && attachment.Type != AttachmentType.ExternalFolder)
            {
                attachment.Name = FileNameHelper.MakeValid(attachment.Name);
            }
            // A supplied stream is always saved first; only when there is no stream does an
            // internal folder or archive get an empty storage folder created.
            if (content != null)
            {
                _blobStore.SaveAttachmentData(session.Identity, attachment, content, false);
            }
            else if (attachment.Type == AttachmentType.InternalFolder || attachment.Type == AttachmentType.InternalArchive)
            {
                _blobStore.CreateAttachmentFolder(session.Identity, attachment);
            }
            // The row is inserted after the blob write, so a failed write throws into the catch
            // below and no row is added.
            session.Database.Insert(attachment);
            RecordModification(session, attachment, DescribeModification(attachment, ModificationEntry.ChangeKind.Created), null, attachment.Name);
            if (addUndo)
            {
                // Undo entries that move files are queued only for internal files, linked files,
                // folders and notes that are neither wallpaper nor a brain icon.
                if (!attachment.IsWallpaper && !attachment.IsBrainIcon)
                {
                    if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalLinkedFile || attachment.Type == AttachmentType.InternalFolder || attachment.Type == AttachmentType.InternalNote)
                    {
                        // With a known original path, undo moves the file back there and redo
                        // restores it from there. Otherwise one new trash id is shared by the undo
                        // and the redo, so redo finds the same trash entry that undo created.
                        if (moveOnUndo && !string.IsNullOrEmpty(originalPath))
                        {
                            session.UndoManager.AddUndo(attachment, UndoAction.MoveAttachmentToPath, originalPath);
                            session.UndoManager.AddRedo(attachment, UndoAction.RestoreAttachmentFromPath, originalPath);
                        }
                        else
                        {
                            Guid trashId = Guid.NewGuid();
                            session.UndoManager.AddUndo(attachment, UndoAction.MoveAttachmentToTrash, trashId);
                            session.UndoManager.AddRedo(attachment, UndoAction.RestoreAttachmentFromTrash, trashId);
                        }
                    }
                }
                // Every undoable add also gets this delete/insert pair for the database row,
                // queued after any file-move entries.
                session.UndoManager.AddUndo(attachment, UndoAction.Delete);
                session.UndoManager.AddRedo(attachment, UndoAction.Insert, attachment.Type);
            }
            // Wallpaper and brain icons only refresh the brain's appearance. External files and
            // folders raise no notification, but external links still reach the source-type
            // branches below.
            if (attachment.IsWallpaper || attachment.IsBrainIcon)
            {
                NotifyBrainAppearanceChanged(session);
            }
            else if (attachment.Type != AttachmentType.ExternalFile && attachment.Type != AttachmentType.ExternalFolder)
            {
                if (attachment.SourceType == Attachment.AttachmentSource.Thought)
                {
                    // A thought icon still refreshes the thought's attachment state and the
                    // thought itself, but it skips the attachments-changed notification.
                    RefreshThoughtAttachmentState(session, attachment.SourceId, true);
                    session.Notifications.ThoughtsChanged(new Guid[] { attachment.SourceId });
                    if (!attachment.IsThoughtIcon)
                    {
                        session.Notifications.AttachmentsChanged(attachment.SourceId, false);
                    }
                }
                else if (attachment.SourceType == Attachment.AttachmentSource.Link)
                {
                    session.Notifications.LinksChanged(new Guid[] { attachment.SourceId }).AttachmentsChanged(attachment.SourceId, false);
                }
                else if (attachment.SourceType == Attachment.AttachmentSource.Brain)
                {
                    session.Notifications.BrainChanged();
                }
            }
            return AttachmentsResult.FromAttachments(new List<Attachment> { attachment });
        }
        catch (Exception ex)
        {
            // When a debugger is attached the exception is rethrown; otherwise the full exception
            // text is returned as the error message.
            Logger.Error(LogText.Format(DecodeString("q!e", "Õ\u009B¡ö÷\u00ADb"), ex), 898);
            if (System.Diagnostics.Debugger.IsAttached)
            {
                throw;
            }
            return ResultFactory<AttachmentsResult>.Error(new string[] { ex.ToString() });
        }
    }

    /// <summary>
    /// Opens a connection just for this lookup and disposes it on return. A missing settings record
    /// gives a NotFound error rather than a null item.
    /// </summary>
    public ItemResult<UserSettings> GetUserSettings(BrainIdentity identity, Guid userId)
    {
        if (!identity.CanRead)
        {
            return ResultFactory<ItemResult<UserSettings>>.AccessDenied();
        }
        using (BrainDataConnection connection = _connectionManager.OpenConnection(identity))
        {
            UserSettings settings = connection.LoadUserSettings(userId);
            if (settings != null)
            {
                return ItemResult<UserSettings>.Success(settings);
            }
            return ResultFactory<ItemResult<UserSettings>>.Error(ErrorCode.NotFound, DecodeString("äÞÌ\u009F\u00A0¢¡µ\u0086", "Ë\u0016Ç\u0001RÕîÔ"));
        }
    }

    /// <summary>
    /// The existing record is fetched through GetUserSettings, so any failure from that call, not
    /// only NotFound, sends the settings down the insert path.
    /// </summary>
    public CommandResult SaveUserSettings(BrainSession session, UserSettings settings)
    {
        if (!session.Identity.CanWrite)
        {
            return ResultFactory<CommandResult>.AccessDenied();
        }
        bool isNew;
        ItemResult<UserSettings> existing = GetUserSettings(session.Identity, settings.UserId);
        if (existing.IsSuccess())
        {
            UserSettings stored = existing.Item;
            // Copying the stored Id onto the incoming object makes the comparison and the later
            // update refer to the same row.
            settings.Id = stored.Id;
            // Unchanged settings return success without any database write.
            if (stored.Equals(settings))
            {
                return CommandResult.Success(null);
            }
            isNew = false;
        }
        else
        {
            isNew = true;
        }
        if (isNew)
        {
            session.Database.Insert(settings);
        }
        else
        {
            session.Database.Update(settings, false, true, false);
        }
        return CommandResult.Success(null);
    }

    /// <summary>
    /// The top attachment is removed with the final argument true and any children with false. The
    /// first error stops the process and is returned as is. On success the result carries an empty
    /// attachment list.
    /// </summary>
    public AttachmentsResult DeleteAttachment(BrainSession session, Guid attachmentId, bool deleteFile)
    {
        BrainIdentity identity = session.Identity;
        if (!identity.CanWrite)
        {
            return ResultFactory<AttachmentsResult>.AccessDenied();
        }
        Attachment attachment = session.Database.Get<Attachment>(attachmentId);
        if (attachment == null)
        {
            return ResultFactory<AttachmentsResult>.Error(new string[] { DecodeString("", "é\u009C©\u0097k·/ó _Û") });
        }
        AttachmentsResult result = RemoveAttachment(session, attachment, deleteFile, true);
        if (result.HasErrors())
        {
            return result;
        }
        if (attachment.Type == AttachmentType.InternalFolder || attachment.Type == AttachmentType.InternalArchive)
        {
            // Children are found by a lowercase prefix match on Location among attachments that
            // share the folder's source, so matching ignores case.
            string folderPrefix = attachment.Location.ToLower() + DecodeString("é", "");
            // The child list is built with ToList before any removal, so deleting rows does not
            // change the sequence while it is being enumerated.
            foreach (Attachment child in session.Database.GetAttachments(attachment.SourceId).Where(a => a.Location.ToLower().StartsWith(folderPrefix)).ToList())
            {
                result = RemoveAttachment(session, child, deleteFile, false);
                if (result.HasErrors())
                {
                    return result;
                }
            }
        }
        return AttachmentsResult.FromAttachments(new List<Attachment>());
    }

    public AttachmentsResult DeleteAttachments(BrainSession session, List<Guid> attachmentIds, bool deleteFiles, Action<int> progress)
    {
        if (!session.Identity.CanWrite)
        {
            return ResultFactory<AttachmentsResult>.AccessDenied();
        }
        // One undo group covers the whole batch, so a single undo reverses every deletion in it.
        session.StartUndoGroup(DecodeString("\u0099½¾\u008EÆ½\u0093\u0090jzv[U\\NUU).<-\u0013", ")\u0094Ô:Æ±"), Array.Empty<string>());
        session.UndoManager.CurrentGroup.MarkAttachmentsChanged();
        foreach (Guid id in attachmentIds)
        {
            DeleteAttachment(session, id, deleteFiles);
            if (progress != null)
            {
                // The percentage uses the id's list position before the cast truncates it. For
                // example, index 2 of 4 ids reports 50, and index 1 of 3 ids gives 33.33, which
                // becomes 33.
                progress((int)(attachmentIds.IndexOf(id) * 100d / attachmentIds.Count));
            }
        }
        return AttachmentsResult.FromAttachments(new List<Attachment>());
    }
}
}
