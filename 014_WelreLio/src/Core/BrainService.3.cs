/*
 * Part of BrainService that creates attachments inside an editing session, answers read-only count
 * and size queries for a brain, records user activity, and turns entities into change records.
 * Editing calls check session.User.CanEdit and return NotPermitted before doing anything else.
 * Read queries check access.CanRead, then open a connection through _xx_x_x__x___xx_____x_x in a
 * using block, so it is disposed after its query runs. CreateAttachment hands creation to
 * _x__x___x____x____xx_x_x, then registers the result in session.Changes and records a change
 * through TrackChange.
 */
using System;
using System.Collections.Generic;

using WelreLio.Core.Model;
using WelreLio.Diagnostics;

namespace WelreLio.Core {
  public partial class BrainService {

    /// <summary>
    /// A failure result from the creator is returned with its own errors, and session.Changes is
    /// left untouched. Any exception thrown during creation or tracking is logged and returned as a
    /// Failure holding only its message.
    /// </summary>
    public Results.AttachmentResult
    CreateAttachment(Session session,
                                Guid brainId,
                                Attachment.SourceKind sourceKind, string name,
                                Guid ownerId,
                                AttachmentType attachmentType) {

      if (!session.User.CanEdit) return Results.ResultFactory<Results.AttachmentResult>.NotPermitted();

      Attachment attachment = null;
      try {
        var result = _x__x___x____x____xx_x_x.CreateAttachment(session.User, brainId,
                                                                              sourceKind,
                                                                              ownerId,
                                                                              attachmentType, name);

        if (result.IsSuccess()) {
          attachment = result.Item;
          // The new attachment joins the session's change set before its change record is written.
          // A Url attachment is logged as CreatedUrlAttachment; every other type is logged as
          // CreatedAttachment, with the name as the new value.
          session.Changes.Add(attachment);

          TrackChange(session, attachment,
                                 attachmentType == AttachmentType.Url ?
                                                          Modification.ChangeKind.CreatedUrlAttachment
                                                          : Modification.ChangeKind.CreatedAttachment,
                                 null, attachment.Name);

          // The owner is marked updated only if session.Changes already holds it; an owner the
          // session does not track is left alone.
          var owner = session.Changes.Find<AttachmentOwner>(
                                          ownerId);
          if (owner != null)
            session.Changes.Update(owner);
        } else return Results.ResultFactory<Results.AttachmentResult>
                .Failure(result.Errors);

      } catch (Exception ex) {
        __xx_x_xxx_xxx___xx_x__x.Error(Logging.Message.Format(ex.Message));
        return Results.ResultFactory<Results.AttachmentResult>
              .Failure(new List<string> { ex.Message });
      }
      return Results.AttachmentResult
            .Success(attachment);
    }

    public Results.Result<Int32> GetThoughtCount(BrainAccess access) {
      // Each count and size query below follows the same shape: permission check, a single
      // connection call, and the value wrapped in a Success result.
      if (!access.CanRead) return Results.ResultFactory<Results.Result<Int32>>.NotPermitted();
      using (var connection = _xx_x_x__x___xx_____x_x.OpenConnection(access)) {
        return Results.Result<Int32>.Success(connection.CountThoughts());
      }
    }

    public Results.Result<Int32> GetLinkCount(BrainAccess access) {
      if (!access.CanRead) return Results.ResultFactory<Results.Result<Int32>>.NotPermitted();
      using (var connection = _xx_x_x__x___xx_____x_x.OpenConnection(access)) {
        return Results.Result<Int32>.Success(connection.CountLinks());
      }
    }

    public Results.Result<Int32> GetNoteCount(BrainAccess access) {
      if (!access.CanRead) return Results.ResultFactory<Results.Result<Int32>>.NotPermitted();
      using (var connection = _xx_x_x__x___xx_____x_x.OpenConnection(access)) {
        return Results.Result<Int32>.Success(connection.CountNotes());
      }
    }
    public Results.Result<Int32> GetAttachmentCount(BrainAccess access) {
      if (!access.CanRead) return Results.ResultFactory<Results.Result<Int32>>.NotPermitted();
      using (var connection = _xx_x_x__x___xx_____x_x.OpenConnection(access)) {
        return Results.Result<Int32>.Success(connection.CountAttachments());
      }
    }

    /// <summary>
    /// The type set is passed to the connection as it is.
    /// </summary>
    public Results.Result<Int32> GetAttachmentCount(BrainAccess access, HashSet<AttachmentType> attachmentTypes) {
      if (!access.CanRead) return Results.ResultFactory<Results.Result<Int32>>.NotPermitted();
      using (var connection = _xx_x_x__x___xx_____x_x.OpenConnection(access)) {
        return Results.Result<Int32>.Success(connection.CountAttachments(attachmentTypes));
      }
    }

    public Results.Result<Int32> GetFileCount(BrainAccess access) {
      if (!access.CanRead) return Results.ResultFactory<Results.Result<Int32>>.NotPermitted();
      using (var connection = _xx_x_x__x___xx_____x_x.OpenConnection(access)) {
        return Results.Result<Int32>.Success(connection.CountFiles());
      }
    }

    /// <summary>
    /// Stored files = max(0, file attachments − (files − folder attachments)). For example, 10 file
    /// attachments, 7 files and 2 folder attachments give 10 − (7 − 2) = 5. With 3 file
    /// attachments, 8 files and 1 folder the raw value is −4, which the clamp turns into 0.
    /// </summary>
    public Results.Result<Int32> GetStoredFileCount(BrainAccess access) {
      if (!access.CanRead) return Results.ResultFactory<Results.Result<Int32>>.NotPermitted();
      using (var connection = _xx_x_x__x___xx_____x_x.OpenConnection(access)) {
        HashSet<AttachmentType> types = new HashSet<AttachmentType>();
        types.Add(AttachmentType.File);
        var fileAttachmentCount = connection.CountAttachments(types);
        var fileCount = connection.CountFiles();
        // The set is cleared so the second query counts Folder attachments only, not File and
        // Folder together.
        types.Clear();
        types.Add(AttachmentType.Folder);
        var folderAttachmentCount = connection.CountAttachments(types);
        return Results.Result<Int32>.Success(Math.Max(0, fileAttachmentCount - (fileCount - folderAttachmentCount)));
      }
    }

    public Results.Result<Int64> GetTotalSize(BrainAccess access) {
      if (!access.CanRead) return Results.ResultFactory<Results.Result<Int64>>.NotPermitted();
      using (var connection = _xx_x_x__x___xx_____x_x.OpenConnection(access)) {
        return Results.Result<Int64>.Success(connection.GetTotalSize());
      }
    }

    public Results.Result<Int64> GetAttachmentSize(BrainAccess access) {
      if (!access.CanRead) return Results.ResultFactory<Results.Result<Int64>>.NotPermitted();
      using (var connection = _xx_x_x__x___xx_____x_x.OpenConnection(access)) {
        return Results.Result<Int64>.Success(connection.GetAttachmentSize());
      }
    }

    /// <summary>
    /// Returns success whether or not tracking is enabled. An ActivityRecord with a new id, the
    /// user id and the current UTC time is added only while tracking is on.
    /// </summary>
    public Results.OperationResult RecordActivity(Session session) {
      if (!session.User.CanEdit)
        return Results.ResultFactory<Results.OperationResult>.NotPermitted();
      if (session.Changes.IsTrackingEnabled())
        session.Changes.Add<ActivityRecord>
         (ActivityRecord.Create(Guid.NewGuid(), session.User.Id, DateTime.UtcNow));
      return Results.OperationResult.Create(null);
    }

    /// <summary>
    /// A null color becomes an empty string; any other color becomes its hex string.
    /// </summary>
    string ColorToString(Colors.BrainColor? color) {
      if (color == null) return "";
      return color.Value.ToHexString();
    }

    /// <summary>
    /// The checks run in order and the first match wins; an entity matching none of them maps to
    /// EntityType.None.
    /// </summary>
    EntityType GetEntityType(Entity entity) {
      if (entity is Thought)
        return EntityType.Thought;

      if (entity is Link)
        return EntityType.Link;

      if (entity is Attachment)
        return EntityType.Attachment;

      if (entity is BrainSetting)
        return EntityType.BrainSetting;

      return EntityType.None;
    }

    void TrackChange(Session session, Entity entity,
                               Modification.ChangeKind changeKind,
                               string oldValue, string newValue) {
      // For these value-change kinds, an identical old and new value produces no record. Other
      // kinds are always recorded, even when the two values are equal.
      switch (changeKind) {
        case Modification.ChangeKind.ChangedColor:
        case Modification.ChangeKind.ChangedColor2:
        case Modification.ChangeKind.ChangedLabel:
        case Modification.ChangeKind.ChangedName:
        case Modification.ChangeKind.ChangedSetting:
          if (oldValue == newValue) return;
          break;
      }
      // Related entities depend on the runtime type, and Attachment is tested before SourcedItem.
      // An attachment carries its source id, with SourceType cast to EntityType. A link carries
      // ThoughtIdA and ThoughtIdB, both as Thought. A SourcedItem is recorded as an Attachment; a
      // null SourceId gives Guid.Empty and type −1. Any other entity has no related entities, and
      // its type comes from GetEntityType.
      if (entity is Attachment attachment) TrackChange(session, attachment.Id, EntityType.Attachment, changeKind,
          oldValue, newValue, attachment.SourceId,
          (EntityType)attachment.SourceType, Guid.Empty, EntityType.None);
      else if (entity is Link link)
        TrackChange(session, link.Id, EntityType.Link, changeKind,
          oldValue, newValue, link.ThoughtIdA,
          EntityType.Thought, link.ThoughtIdB,
          EntityType.Thought);
      else if (entity is SourcedItem item)
        TrackChange(session, item.Id, EntityType.Attachment, changeKind,
          oldValue, newValue, item.SourceId ?? Guid.Empty,
          (EntityType)(item.SourceId == null ? -1 : (Int32)item.SourceType), Guid.Empty, EntityType.None);
      else
        TrackChange(session, entity.Id, GetEntityType(entity), changeKind,
          oldValue, newValue, Guid.Empty,
          EntityType.None, Guid.Empty, EntityType.None);
    }

    /// <summary>
    /// Shorthand for a change with no related entities: both related slots are filled with
    /// Guid.Empty and EntityType.None.
    /// </summary>
    void TrackChange(Session session,
                               Guid entityId, EntityType entityType,
                               Modification.ChangeKind changeKind,
                               string oldValue, string newValue)
      => TrackChange(session, entityId, entityType, changeKind, oldValue, newValue,
                               Guid.Empty, EntityType.None, Guid.Empty, EntityType.None);

  }
}
