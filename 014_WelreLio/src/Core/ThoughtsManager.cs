/*
 * Applies edits to thoughts and attachments held in a brain: each public method checks edit
 * access, loads the entity from brain.Repository, changes it, saves it and reindexes it through
 * brain.SearchIndex. Exceptions are logged through _xx_x_xxx_xxxx__x_x__xx.Error. With a debugger
 * attached they are rethrown; otherwise they become failure results. RefreshDisplay hands the
 * recomputation to its entity overload and saves only when the display signature differs. When
 * brain.Sync is present, that save is bracketed by BeginChange and EndChange and followed by a
 * counter increment. GetAttachmentChangeType turns a generic change kind into the variant for a
 * given attachment type.
 */
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Core.Entities;
using WelreLio.Core.Results;
using WelreLio.Core.Synchronization;

using System;
using System.Collections.Generic;

namespace WelreLio.Core
{
    public partial class ThoughtsManager
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        #region Methods: Private

        /// <summary>
        /// Maps a change on an attachment to the change type reported for it.
        /// </summary>
        private Entities.ThoughtChangedArgs.ChangeType GetAttachmentChangeType(Entities.Attachment attachment, Entities.ThoughtChangedArgs.ChangeType changeType)
        {
            // Only ChangedContent, Deleted and Created are mapped, and each branch picks the
            // variant for attachment.Type; for example, ChangedContent on an Icon attachment
            // yields ChangedIcon.
            if (changeType == Entities.ThoughtChangedArgs.ChangeType.ChangedContent)
            {
                switch (attachment.Type)
                {
                    case Entities.AttachmentType.Icon:
                        return Entities.ThoughtChangedArgs.ChangeType.ChangedIcon;
                    case Entities.AttachmentType.Note:
                        return Entities.ThoughtChangedArgs.ChangeType.ChangedNote;
                    case Entities.AttachmentType.NoteAsset:
                        return Entities.ThoughtChangedArgs.ChangeType.ChangedNoteAsset;
                    case Entities.AttachmentType.MarkdownImage:
                        return Entities.ThoughtChangedArgs.ChangeType.ChangedMarkdownImage;
                    case Entities.AttachmentType.DynamicWallpaperImage:
                        return Entities.ThoughtChangedArgs.ChangeType.ChangedDynamicWallpaperImage;
                    default:
                        // Types with no variant of their own fall back on IsNote: a note-like
                        // attachment reports ChangedNote, and any other keeps the plain
                        // ChangedContent.
                        return attachment.IsNote
                            ? Entities.ThoughtChangedArgs.ChangeType.ChangedNote
                            : Entities.ThoughtChangedArgs.ChangeType.ChangedContent;
                }
            }

            if (changeType == Entities.ThoughtChangedArgs.ChangeType.Deleted)
            {
                switch (attachment.Type)
                {
                    case Entities.AttachmentType.Icon:
                        return Entities.ThoughtChangedArgs.ChangeType.DeletedIcon;
                    case Entities.AttachmentType.Note:
                        return Entities.ThoughtChangedArgs.ChangeType.DeletedNote;
                    case Entities.AttachmentType.NoteAsset:
                        return Entities.ThoughtChangedArgs.ChangeType.DeletedNoteAsset;
                    case Entities.AttachmentType.MarkdownImage:
                        return Entities.ThoughtChangedArgs.ChangeType.DeletedMarkdownImage;
                    case Entities.AttachmentType.DynamicWallpaperImage:
                        return Entities.ThoughtChangedArgs.ChangeType.DeletedDynamicWallpaperImage;
                    default:
                        // The same fallback as for content changes: DeletedNote when IsNote is
                        // set, otherwise the generic Deleted.
                        return attachment.IsNote
                            ? Entities.ThoughtChangedArgs.ChangeType.DeletedNote
                            : Entities.ThoughtChangedArgs.ChangeType.Deleted;
                }
            }

            if (changeType == Entities.ThoughtChangedArgs.ChangeType.Created)
            {
                switch (attachment.Type)
                {
                    case Entities.AttachmentType.Icon:
                        return Entities.ThoughtChangedArgs.ChangeType.CreatedIcon;
                    case Entities.AttachmentType.Note:
                        return Entities.ThoughtChangedArgs.ChangeType.CreatedNote;
                    case Entities.AttachmentType.NoteAsset:
                        return Entities.ThoughtChangedArgs.ChangeType.CreatedNoteAsset;
                    case Entities.AttachmentType.MarkdownImage:
                        return Entities.ThoughtChangedArgs.ChangeType.CreatedMarkdownImage;
                    case Entities.AttachmentType.DynamicWallpaperImage:
                        return Entities.ThoughtChangedArgs.ChangeType.CreatedDynamicWallpaperImage;
                    default:
                        return attachment.IsNote
                            ? Entities.ThoughtChangedArgs.ChangeType.CreatedNote
                            : Entities.ThoughtChangedArgs.ChangeType.Created;
                }
            }

            // Any change kind other than the three above throws, so callers may pass only those;
            // the message holds the method name and the value that was passed.
            throw new Exception($"{nameof(GetAttachmentChangeType)}: {changeType}");
        }

        /// <summary>
        /// Sets the location of an attachment and switches its type.
        /// </summary>
        public Results.OperationResult SetAttachmentLocation(Brain brain, System.Guid attachmentId, string location)
        {
            // Access is checked before any lookup, so a brain that cannot be edited gets a
            // NotEditable failure and the repository is never touched.
            if (!brain.Access.CanEdit) { return Results.OperationFailure<Results.OperationResult>.NotEditable(); }

            try
            {
                var entity = brain.Repository.Find<Entities.Attachment>(attachmentId);

                // Only internal files and folders can be relocated, and they become their external
                // counterparts. Any other type returns a failure with a fixed message, and the
                // entity is left unchanged and unsaved.
                switch (entity.Type)
                {
                    case Entities.AttachmentType.InternalFile:
                        entity.Type = Entities.AttachmentType.ExternalFile;

                        break;
                    case Entities.AttachmentType.InternalFolder:
                        entity.Type = Entities.AttachmentType.ExternalFolder;

                        break;
                    default:
                        return Results.OperationFailure<Results.OperationResult>.Create(new[] { DecryptString("mEDX,.*u=\u0017\u001E\u0010\u001B\u0017ëèúï\u0082ÝÉÇÛ", "") });
                }
                // The location is written only after the type switch has succeeded, so a rejected
                // attachment keeps its old location.
                entity.Location = location;
                // Both boolean flags are false here, unlike the thought saves below, which pass
                // true (or recordHistory) as the second flag.
                brain.Repository.Save<Entities.Attachment>(entity, false, false);
                // Reindexing follows the save so that search sees the new location; an exception
                // from either call lands in the catch below.
                brain.SearchIndex.ReindexAttachments(new Guid[] { entity.Id });
                return Results.OperationResult.Success(null);
            }
            catch (Exception ex)
            {
                // The exception is logged with a fixed code. Under an attached debugger it is
                // rethrown; otherwise it becomes a failure that carries ex.Message.
                _xx_x_xxx_xxxx__x_x__xx.Error(WelreLio.Sys.Logging.LogText.Format(DecryptString("«ç£", "&£\u0093sZáé)Ê(u"), new object[] { ex }), 4327);
                if (System.Diagnostics.Debugger.IsAttached) { throw; }
                return Results.OperationFailure<Results.OperationResult>.Create(new[] { ex.Message });
            }
        }

        /// <summary>
        /// Sets the hidden flag of a thought's display settings.
        /// </summary>
        public Results.OperationResult SetHidden(Brain brain, System.Guid thoughtId, bool isHidden)
        {
            // GetEditableThought joins the access check and the lookup. When it is not valid, the
            // failure is created with a null error list, so the caller gets no message.
            var operation = GetEditableThought(brain.Access, thoughtId);
            if (!operation.IsValid()) { return Results.OperationFailure<Results.OperationResult>.Create((List<string>)null); }

            var thought = operation.Thought;
            // When the flag already matches, success is returned without a save or a reindex, so
            // nothing is recorded.
            if (thought.Display.IsHidden == isHidden) { return Results.OperationResult.Success(null); }

            // The settings are read into a local, changed there and assigned back through the
            // Display setter, so the thought holds the new value even if reading Display yields a
            // copy.
            Entities.ThoughtDisplay.Settings display = thought.Display;
            display.IsHidden = isHidden;
            thought.Display = display;

            try
            {
                // The second flag is true, unlike the attachment save above. A failure in the save
                // or the reindex yields a failure with no message text, unlike
                // SetAttachmentLocation.
                brain.Repository.Save<Entities.Thought>(thought, true, false);
                brain.SearchIndex.ReindexThoughts(new Guid[] { thought.Id });
            }
            catch (Exception ex)
            {
                _xx_x_xxx_xxxx__x_x__xx.Error(WelreLio.Sys.Logging.LogText.Format(DecryptString("f\u0014V", "\u0017ÃÃ~«&<"), new object[] { ex }), 4359);
                if (System.Diagnostics.Debugger.IsAttached) { throw; }
                return Results.OperationFailure<Results.OperationResult>.Create((List<string>)null);
            }

            return Results.OperationResult.Success(null);
        }

        /// <summary>
        /// Sets the background index of a thought's display settings.
        /// </summary>
        public Results.OperationResult SetBackgroundIndex(Brain brain, System.Guid thoughtId, int backgroundIndex)
        {
            var operation = GetEditableThought(brain.Access, thoughtId);
            if (!operation.IsValid()) { return Results.OperationFailure<Results.OperationResult>.Create((List<string>)null); }

            var thought = operation.Thought;
            // Any int is accepted with no range check, and an unchanged index returns success
            // without saving.
            if (thought.Display.BackgroundIndex == backgroundIndex) { return Results.OperationResult.Success(null); }

            Entities.ThoughtDisplay.Settings display = thought.Display;
            display.BackgroundIndex = backgroundIndex;
            thought.Display = display;

            try
            {
                brain.Repository.Save<Entities.Thought>(thought, true, false);
                brain.SearchIndex.ReindexThoughts(new Guid[] { thought.Id });
            }
            catch (Exception ex)
            {
                _xx_x_xxx_xxxx__x_x__xx.Error(WelreLio.Sys.Logging.LogText.Format(DecryptString("\u0007³÷", "»3\u009DïâlÃ\u0011"), new object[] { ex }), 4392);
                if (System.Diagnostics.Debugger.IsAttached) { throw; }
                return Results.OperationFailure<Results.OperationResult>.Create((List<string>)null);
            }

            return Results.OperationResult.Success(null);
        }

        /// <summary>
        /// Recomputes the display settings of a thought and stores them when they changed.
        /// </summary>
        public Results.OperationResult<Entities.ThoughtDisplay.Settings> RefreshDisplay(Brain brain, System.Guid thoughtId, bool recordHistory = true)
        {
            // With no edit access the method returns NotEditable before loading anything.
            if (!brain.Access.CanEdit) { return Results.OperationFailure<Results.OperationResult<Entities.ThoughtDisplay.Settings>>.NotEditable(); }

            Entities.Thought entity = brain.Repository.Find<Entities.Thought>(thoughtId);
            // FindAny is tried only when Find yields null, so a thought that only FindAny returns
            // is still refreshed.
            if (entity is null) { entity = brain.Repository.FindAny<Entities.Thought>(thoughtId); }

            Results.OperationResult<Entities.ThoughtDisplay.Settings> operation;
            Entities.ThoughtDisplay.Settings display;
            if (entity is null)
            {
                // The error text is fixed text followed by the thought id; the same string is
                // logged and returned as the only error.
                var message = DecryptString("*\u0011\u0019\u0010êø³ùÀÄÌÃÑ¥¿·ù\u0089\u0084\u0081\u009BÜbd`9MN]FU--q,7\t\u0018\u0013\u0013ö§°ÃöÊÙÔÒµ\u0081«ìý", "¢ÝL\u009C²ev´}B9x\u0001") + $"{thoughtId}";
                _xx_x_xxx_xxxx__x_x__xx.Error(WelreLio.Sys.Logging.LogText.Format(message, Array.Empty<object>()), 4418);
                return Results.OperationFailure<Results.OperationResult<Entities.ThoughtDisplay.Settings>>.Create(new[] { message });
            }

            // The recomputation is done by the overload that takes the entity, and its errors are
            // passed on unchanged.
            operation = RefreshDisplay(brain, entity);

            if (!operation.IsValid()) { return Results.OperationFailure<Results.OperationResult<Entities.ThoughtDisplay.Settings>>.Create(operation.Errors); }

            display = operation.Item;

            // Settings are compared by signature. When the signatures are equal nothing is saved,
            // synced or reindexed, and the current display is returned.
            if (entity.Display.GetSignature() != display.GetSignature())
            {
                try
                {
                    // Sync is optional. When it is present, BeginChange runs before the entity is
                    // changed and EndChange runs after the save, so the change is bracketed.
                    if (brain.Sync != null)
                    {
                        brain.Sync.BeginChange<Entities.Thought>(entity, Entities.ChangeAction.Update);
                    }

                    entity.Display = display;

                    // The caller's recordHistory goes in as the second flag; the third flag is
                    // true here, unlike every other save in this class.
                    brain.Repository.Save<Entities.Thought>(entity, recordHistory, true);

                    if (brain.Sync != null)
                    {
                        brain.Sync.EndChange<Entities.Thought>(entity, Entities.ChangeAction.Update);
                        // increment the thought's counter on every save
                        brain.Sync.Counters.Increment(Synchronization.SyncKeys.ForThought(entity.Id));
                    }

                    // The reindex happens only on this changed path, after the sync bookkeeping.
                    brain.SearchIndex.ReindexThoughts(new Guid[] { entity.Id });
                }
                catch (Exception ex)
                {
                    // When this catch runs, the in-memory entity may already hold the new display,
                    // because it was assigned before Save; the failure returned has no message.
                    _xx_x_xxx_xxxx__x_x__xx.Error(WelreLio.Sys.Logging.LogText.Format(DecryptString("\u001AX\u0012", "r\u001C\tÉZ"), new object[] { ex }), 4450);
                    if (System.Diagnostics.Debugger.IsAttached) { throw; }
                    return Results.OperationFailure<Results.OperationResult<Entities.ThoughtDisplay.Settings>>.Create((List<string>)null);
                }
            }

            // After a change, entity.Display is the recomputed display; when nothing changed, it
            // is the stored display, which has the same signature.
            return Results.OperationResult<Entities.ThoughtDisplay.Settings>.Success(entity.Display);
        }

        #endregion
    }
}
