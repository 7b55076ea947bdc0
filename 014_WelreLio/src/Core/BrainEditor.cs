/*
 * Applies edits to a brain's attachments and thoughts through `brain.Store`, then reports each one
 * to `brain.ChangeTracker`, and maps generic change kinds to attachment-specific ones. Each public
 * method either returns early, when the session is not writable, the thought is not found or
 * nothing would change, or goes on to save and mark the item as changed. Save failures are logged
 * and returned as failed results, except under an attached debugger, where they are rethrown.
 * Message text passes through `DecodeText` before use.
 */
using System;
 using System.Collections.Generic;
 using System.Diagnostics;
 using WelreLio.Sys.Logging;
 using WelreLio.Core.Results;
 using WelreLio.Core.Messages;
 using WelreLio.Core.Model;
 using WelreLio.Core.Model.Formatting;

 // ReSharper disable once CheckNamespace


 namespace WelreLio.Core {
   public partial class BrainEditor {
  // Called in this class and defined nowhere: joined to the project decoder.
  private static string DecodeText(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);


  /// <summary>
  /// Only ChangedContent, Deleted and Created are refined, using the attachment's Type, so Deleted
  /// on a MarkdownImage yields DeletedMarkdownImage. Any other type falls back to the note variant
  /// when IsNote is set, otherwise to the generic kind passed in.
  /// </summary>
  private ChangeRecord.ChangeType GetAttachmentChangeType(Attachment attachment, ChangeRecord.ChangeType changeType) {
    if (changeType == ChangeRecord.ChangeType.ChangedContent) {
      switch (attachment.Type) {
        case AttachmentType.Icon:
          return ChangeRecord.ChangeType.ChangedIcon;
        case AttachmentType.Note:
          return ChangeRecord.ChangeType.ChangedNote;
        case AttachmentType.NoteAsset:
          return ChangeRecord.ChangeType.ChangedNoteAsset;
        case AttachmentType.MarkdownImage:
          return ChangeRecord.ChangeType.ChangedMarkdownImage;
        case AttachmentType.DynamicWallpaperImage:
          return ChangeRecord.ChangeType.ChangedDynamicWallpaperImage;
        default:
          return attachment.IsNote ? ChangeRecord.ChangeType.ChangedNote : ChangeRecord.ChangeType.ChangedContent;
      }
    }

    if (changeType == ChangeRecord.ChangeType.Deleted) {
      switch (attachment.Type) {
        case AttachmentType.Icon:
          return ChangeRecord.ChangeType.DeletedIcon;
        case AttachmentType.Note:
          return ChangeRecord.ChangeType.DeletedNote;
        case AttachmentType.NoteAsset:
          return ChangeRecord.ChangeType.DeletedNoteAsset;
        case AttachmentType.MarkdownImage:
          return ChangeRecord.ChangeType.DeletedMarkdownImage;
        case AttachmentType.DynamicWallpaperImage:
          return ChangeRecord.ChangeType.DeletedDynamicWallpaperImage;
        default:
          return attachment.IsNote ? ChangeRecord.ChangeType.DeletedNote : ChangeRecord.ChangeType.Deleted;
      }
    }

    if (changeType == ChangeRecord.ChangeType.Created) {
      switch (attachment.Type) {
        case AttachmentType.Icon:
          return ChangeRecord.ChangeType.CreatedIcon;
        case AttachmentType.Note:
          return ChangeRecord.ChangeType.CreatedNote;
        case AttachmentType.NoteAsset:
          return ChangeRecord.ChangeType.CreatedNoteAsset;
        case AttachmentType.MarkdownImage:
          return ChangeRecord.ChangeType.CreatedMarkdownImage;
        case AttachmentType.DynamicWallpaperImage:
          return ChangeRecord.ChangeType.CreatedDynamicWallpaperImage;
        default:
          return attachment.IsNote ? ChangeRecord.ChangeType.CreatedNote : ChangeRecord.ChangeType.Created;
      }
    }

    // Any other change kind has no mapping and ends here with an exception whose message ends with
    // that change kind.
    throw new Exception(string.Concat(DecodeText("£\u009F\u008Eakgq<GOWYJ*9t6\r\r\u0019\u0011\u0017æíçóÎÆ\u008FÂÄ´®ò", ""), $"{changeType}"));
  }

   /// <summary>
   /// Only internal files and folders can be converted, to their external counterparts; every other
   /// type returns a failure before anything is saved.
   /// </summary>
   public Result ConvertAttachmentToExternal(Brain brain, Guid attachmentId, string location) {
    if (!brain.Session.IsWritable)
      return Failure<Result>.Forbidden();

    try {
      // The lookup sits inside the try, so an exception here, including one from reading Type on a
      // missing attachment, becomes a failed result carrying the exception message.
      var attachment = brain.Store.Get<Attachment>(attachmentId);
      if (attachment.Type == AttachmentType.InternalFile)
        attachment.Type = AttachmentType.ExternalFile;
      else if (attachment.Type == AttachmentType.InternalFolder)
        attachment.Type = AttachmentType.ExternalFolder;
      else
        return Failure<Result>.WithErrors(new string[] { DecodeText("UM\\PTV\"m5/\u0016\u0008\u0013\u001F\u0013àâçºÕÑßÓ", "") });

      // The new location is set only after the type check has passed, so a rejected attachment
      // keeps its old location.
      attachment.Location = location;

      brain.Store.Save<Attachment>(attachment, false, false);
      // Marking the attachment as changed comes after the save, so a failed save is never reported
      // as a change.
      brain.ChangeTracker.MarkAttachmentsChanged(new Guid[] { attachment.Id });
      return Result.Ok(null);
    }
    catch (Exception ex) {
      _xx_____x__x_x____x_x_.Error(LogText.Format(DecodeText("Î\u008C¾", "øC»½\u0083\u0008¾I\nùøb´¿ú¼4"), new object[] { ex }), 4315);
      // With a debugger attached the exception is rethrown rather than turned into a failed
      // result.
      if (Debugger.IsAttached)
        throw;
      return Failure<Result>.WithErrors(new string[] { ex.Message });
    }
}

     /// <summary>
     /// Unlike the conversion and format methods, this one does not check `IsWritable` first; it
     /// fails with a null error list when the thought cannot be found.
     /// </summary>
     public Result SetThoughtSimple(Brain brain, Guid thoughtId, bool simple) {
    var lookup = FindThought(brain.Session, thoughtId);

    if (!lookup.Succeeded())
      return Failure<Result>.WithErrors((List<string>)null);

    var thought = lookup.Thought;

    // An unchanged value returns success with no save and no change record.
    if (thought.Format.Simple == simple)
      return Result.Ok(null);

    // The format is copied out, edited and assigned back, which also covers the case where Format
    // is a value type and editing a copy would not reach the thought.
    var format = thought.Format;
    format.Simple = simple;
    thought.Format = format;

    try {
      brain.Store.Save<Thought>(thought, true, false);
      brain.ChangeTracker.MarkThoughtsChanged(new Guid[] { thought.Id });
    }
    catch (Exception ex) {
      _xx_____x__x_x____x_x_.Error(LogText.Format(DecodeText("O\u000B?", "¡! Q#3"), new object[] { ex }), 4347);
      if (Debugger.IsAttached)
        throw;
      return Failure<Result>.WithErrors((List<string>)null);
    }

    return Result.Ok(null);
   }

     /// <summary>
     /// Follows the same find, compare, copy-edit-assign and save steps as `SetThoughtSimple`,
     /// applied to the format's Size.
     /// </summary>
     public Result SetThoughtSize(Brain brain, Guid thoughtId, int size) {
    var lookup = FindThought(brain.Session, thoughtId);

    if (!lookup.Succeeded())
      return Failure<Result>.WithErrors((List<string>)null);

    var thought = lookup.Thought;

    if (thought.Format.Size == size)
      return Result.Ok(null);

    var format = thought.Format;
    format.Size = size;
    thought.Format = format;

    try {
      brain.Store.Save<Thought>(thought, true, false);
      brain.ChangeTracker.MarkThoughtsChanged(new Guid[] { thought.Id });
    }
    catch (Exception ex) {
      _xx_____x__x_x____x_x_.Error(LogText.Format(DecodeText("b\u0010Z", "®hâ\u001Fzcq"), new object[] { ex }), 4380);
      if (Debugger.IsAttached)
        throw;
      return Failure<Result>.WithErrors((List<string>)null);
    }

    return Result.Ok(null);
  }

     /// <summary>
     /// Looks in `brain.Store` with Get and falls back to Load; if both return null, the id is
     /// added to the message, which is logged and returned as the error.
     /// </summary>
     public Result<ThoughtFormat> UpdateThoughtFormat(Brain brain, Guid thoughtId, bool save = true) {
    if (!brain.Session.IsWritable)
      return Failure<Result<ThoughtFormat>>.Forbidden();

    var thought = brain.Store.Get<Thought>(thoughtId);

    if (thought == null)
      thought = brain.Store.Load<Thought>(thoughtId);

    if (thought == null) {
      var message = string.Concat(DecodeText("\u0010;\u000F\u0006\0\u0002]çêþúÕËÏÁÙã£²·±Æ\u008B\u009B\u0089#gxklOCS\u001B6!?\"9\r\u0018]ZÕààãúÌßûÝúç", "âTÚA\u0090"), $"{thoughtId}");
      _xx_____x__x_x____x_x_.Error(LogText.Format(message, Array.Empty<object>()), 4406);
      return Failure<Result<ThoughtFormat>>.WithErrors(new string[] { message });
    }

    // The overload that takes the thought itself computes the new format; its errors are passed on
    // unchanged.
    var s = UpdateThoughtFormat(brain, thought);

    if (!s.Succeeded()) {
      return Failure<Result<ThoughtFormat>>.WithErrors(s.Errors);
    }

    var t = s.Item;

    // Formats are compared by their serialized text, so a new format that serializes the same
    // causes no save, observer calls or notification.
    if (thought.Format.Serialize() != t.Serialize()) {
      try {
        // The observer is told before the format is assigned, and afterwards gets `AfterChange`
        // and a FormatChanged message; both steps are skipped when there is no observer.
        brain.Observer?.BeforeChange<Thought>(thought, ChangeOperation.Update);
        thought.Format = t;
        // The caller's `save` flag is passed as the first save argument.
        brain.Store.Save<Thought>(thought, save, true);
        if (brain.Observer != null) {
          brain.Observer.AfterChange<Thought>(thought, ChangeOperation.Update);
          brain.Observer.Notifications.Send(ThoughtMessage.FormatChanged(thought.Id));
        }
        brain.ChangeTracker.MarkThoughtsChanged(new Guid[] { thought.Id });
      }
      catch (Exception ex) {
        _xx_____x__x_x____x_x_.Error(LogText.Format(DecodeText("m-Y", "{ÚLsK\u000Fn«\u0005¾@÷"), new object[] { ex }), 4438);
        if (Debugger.IsAttached)
          throw;
        return Failure<Result<ThoughtFormat>>.WithErrors((List<string>)null);
      }
    }

    // Returns the thought's format in both cases: the new one if it was applied, otherwise the
    // current one, which serializes the same.
    return Result<ThoughtFormat>.Ok(thought.Format);
}
   }
 }
