/*
 * Implements attachment and thought-settings operations against a BrainContext, whose User, Store,
 * Notifications and optional ChangeTracker the methods share. The public methods first check edit
 * rights, either directly or through GetEditableThought. They then read an entity from the Store,
 * change it and write it back with Update, then raise a change notification. They report the
 * outcome as a ServiceResult instead of throwing. Exceptions caught around the work are logged and
 * turned into a Failure, except with a debugger attached, where they are rethrown.
 * GetAttachmentModificationType narrows a generic created, changed or deleted kind to the variant
 * for the attachment's type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio.Core.Events;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Modifications;
using WelreLio.Core.Model.Settings;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;
namespace WelreLio.Core
{
    public partial class BrainOperations
    {
        /// <summary>
        /// Maps Created, ChangedContent or Deleted to the variant for the attachment's type; for
        /// example, ChangedContent on an Icon attachment yields ChangedIcon. Any other input kind
        /// falls through to the throw at the end, so callers may pass only these three.
        /// </summary>
        private ModificationType GetAttachmentModificationType(
            Attachment attachment,
            ModificationType modificationType
        )
        {
            if (modificationType == ModificationType.ChangedContent)
            {
                switch (attachment.Type)
                {
                    case AttachmentType.Icon:
                        return ModificationType.ChangedIcon;
                    case AttachmentType.Note:
                        return ModificationType.ChangedNote;
                    case AttachmentType.NoteAsset:
                        return ModificationType.ChangedNoteAsset;
                    case AttachmentType.MarkdownImage:
                        return ModificationType.ChangedMarkdownImage;
                    case AttachmentType.DynamicWallpaperImage:
                        return ModificationType.ChangedDynamicWallpaperImage;
                    default:
                        // Types without their own case still map to the note variant when
                        // IsNoteFile is set; anything else keeps the generic kind passed in.
                        if (attachment.IsNoteFile)
                        {
                            return ModificationType.ChangedNote;
                        }
                        return ModificationType.ChangedContent;
                }
            }
            // Deletions follow the same mapping, with the default branch again choosing
            // DeletedNote for note files and plain Deleted otherwise.
            if (modificationType == ModificationType.Deleted)
            {
                switch (attachment.Type)
                {
                    case AttachmentType.Icon:
                        return ModificationType.DeletedIcon;
                    case AttachmentType.Note:
                        return ModificationType.DeletedNote;
                    case AttachmentType.NoteAsset:
                        return ModificationType.DeletedNoteAsset;
                    case AttachmentType.MarkdownImage:
                        return ModificationType.DeletedMarkdownImage;
                    case AttachmentType.DynamicWallpaperImage:
                        return ModificationType.DeletedDynamicWallpaperImage;
                    default:
                        if (attachment.IsNoteFile)
                        {
                            return ModificationType.DeletedNote;
                        }
                        return ModificationType.Deleted;
                }
            }
            if (modificationType == ModificationType.Created)
            {
                switch (attachment.Type)
                {
                    case AttachmentType.Icon:
                        return ModificationType.CreatedIcon;
                    case AttachmentType.Note:
                        return ModificationType.CreatedNote;
                    case AttachmentType.NoteAsset:
                        return ModificationType.CreatedNoteAsset;
                    case AttachmentType.MarkdownImage:
                        return ModificationType.CreatedMarkdownImage;
                    case AttachmentType.DynamicWallpaperImage:
                        return ModificationType.CreatedDynamicWallpaperImage;
                    default:
                        if (attachment.IsNoteFile)
                        {
                            return ModificationType.CreatedNote;
                        }
                        return ModificationType.Created;
                }
            }
            // Reached only for kinds other than the three handled above; the message ends with the
            // unsupported kind.
            throw new Exception($"{DecodeString("", "\u008DtrÈ²")}{modificationType}");
        }
        /// <summary>
        /// Turns an internal file or folder attachment into the matching external type and stores
        /// the new location. Any other type, including one that is already external, returns
        /// Failure without writing anything.
        /// </summary>
        public ServiceResult ConvertAttachmentToExternal(
            BrainContext context,
            Guid attachmentId,
            string location
        )
        {
            // The permission check sits outside the try, so read-only users get NoPermission
            // before any Store access.
            if (!context.User.CanEdit)
            {
                return ServiceResults<ServiceResult>.NoPermission();
            }
            try
            {
                Attachment attachment = context.Store.Get<Attachment>(attachmentId);
                if (attachment.Type == AttachmentType.InternalFile)
                {
                    attachment.Type = AttachmentType.ExternalFile;
                }
                else if (attachment.Type == AttachmentType.InternalFolder)
                {
                    attachment.Type = AttachmentType.ExternalFolder;
                }
                else
                {
                    return ServiceResults<ServiceResult>.Failure(DecodeString("", "\u0002\u0083ãmÅ\u0006õLw³[%§"));
                }
                // Location is assigned only after the type check passed, so a rejected attachment
                // is left unchanged.
                attachment.Location = location;
                context.Store.Update<Attachment>(attachment, false, false);
                // If Update throws, this notification is skipped and the catch reports a Failure
                // instead.
                context.Notifications.AttachmentsChanged(attachment.Id);
                return ServiceResult.Success(null);
            }
            catch (Exception ex)
            {
                __xx_x_xxx_xxx___xx_x__x.LogError(LogText.Format(DecodeString("Ø\u009AÌ", ""), ex));
                // With a debugger attached the original exception propagates; otherwise its
                // message becomes the Failure text.
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return ServiceResults<ServiceResult>.Failure(ex.Message);
            }
        }
        /// <summary>
        /// Sets the Flag inside a thought's settings. GetEditableThought does the edit check and
        /// the lookup, and any failure there becomes a Failure with no error list.
        /// </summary>
        public ServiceResult SetThoughtSettingsFlag(
            BrainContext context,
            Guid thoughtId,
            bool value
        )
        {
            ThoughtResult result = GetEditableThought(context.User, thoughtId);
            if (!result.IsSuccess())
            {
                return ServiceResults<ServiceResult>.Failure((List<string>)null);
            }
            Thought thought = result.Thought;
            // An unchanged value returns Success at once, with no Store write and no notification.
            if (thought.Settings.Flag == value)
            {
                return ServiceResult.Success(null);
            }
            // The settings are read into a local, changed there and assigned back to
            // thought.Settings, so the change reaches the thought even if the property hands out a
            // copy.
            ThoughtSettings settings = thought.Settings;
            settings.Flag = value;
            thought.Settings = settings;
            try
            {
                // Only the Store write and the notification are guarded; an exception in either is
                // logged and reported as Failure unless a debugger is attached.
                context.Store.Update<Thought>(thought, true, false);
                context.Notifications.ThoughtsChanged(thought.Id);
            }
            catch (Exception ex)
            {
                __xx_x_xxx_xxx___xx_x__x.LogError(LogText.Format(DecodeString("Ft6", "¢²[\u008C/ËHØ"), ex));
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return ServiceResults<ServiceResult>.Failure((List<string>)null);
            }
            return ServiceResult.Success(null);
        }
        /// <summary>
        /// Follows the same flow as SetThoughtSettingsFlag for the integer Level; for example,
        /// setting Level 3 on a thought already at 3 returns Success without writing.
        /// </summary>
        public ServiceResult SetThoughtSettingsLevel(
            BrainContext context,
            Guid thoughtId,
            int value
        )
        {
            ThoughtResult result = GetEditableThought(context.User, thoughtId);
            if (!result.IsSuccess())
            {
                return ServiceResults<ServiceResult>.Failure((List<string>)null);
            }
            Thought thought = result.Thought;
            if (thought.Settings.Level == value)
            {
                return ServiceResult.Success(null);
            }
            ThoughtSettings settings = thought.Settings;
            settings.Level = value;
            thought.Settings = settings;
            try
            {
                context.Store.Update<Thought>(thought, true, false);
                context.Notifications.ThoughtsChanged(thought.Id);
            }
            catch (Exception ex)
            {
                __xx_x_xxx_xxx___xx_x__x.LogError(LogText.Format(DecodeString("µå¡", "^gï\u0019VåA¶ÏÄ\u0012ø0ÂÆ"), ex));
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return ServiceResults<ServiceResult>.Failure((List<string>)null);
            }
            return ServiceResult.Success(null);
        }
        /// <summary>
        /// Recomputes a thought's settings through the overload that takes a Thought, and saves
        /// them only when their serialized form differs from the current settings. trackChange is
        /// passed on to Store.Update.
        /// </summary>
        public ServiceResult<ThoughtSettings> RefreshThoughtSettings(
            BrainContext context,
            Guid thoughtId,
            bool trackChange = true
        )
        {
            if (!context.User.CanEdit)
            {
                return ServiceResults<ServiceResult<ThoughtSettings>>.NoPermission();
            }
            Thought thought = context.Store.Get<Thought>(thoughtId);
            // Deleted thoughts are searched when no live thought has the id, so a removed
            // thought's settings can still be refreshed.
            if (thought == null)
            {
                thought = context.Store.GetDeleted<Thought>(thoughtId);
            }
            ServiceResult<ThoughtSettings> result;
            ThoughtSettings settings;
            if (thought == null)
            {
                // The same text, ending with the thoughtId, is both logged and returned as the
                // Failure.
                string message = $"{DecodeString("HswNHZ\u0015_\"&2-3\u0007\u0019\u0011[ëêÿù¾ÃÃÁ\u009A¬¡¼¥´\u008A\u008CÒ\u008DigzquP\u0005\u0012m((;24\u0017#\u0015B_", "×k\u0085B½-Ú")}{thoughtId}";
                __xx_x_xxx_xxx___xx_x__x.LogError(LogText.Format(message));
                return ServiceResults<ServiceResult<ThoughtSettings>>.Failure(message);
            }
            // The overload's errors are passed through unchanged when it fails.
            result = RefreshThoughtSettings(context, thought);
            if (!result.IsSuccess())
            {
                return ServiceResults<ServiceResult<ThoughtSettings>>.Failure(result.Errors);
            }
            settings = result.Item;
            // Comparing the serialized strings decides whether anything changed; identical
            // recomputed settings cause no write, no tracking and no notification.
            if (thought.Settings.Serialize() != settings.Serialize())
            {
                try
                {
                    // ChangeTracker may be null. When it is present, BeforeChange runs before the
                    // settings are assigned and AfterChange runs after the Store update, so the
                    // pair brackets the change.
                    if (context.ChangeTracker != null)
                    {
                        context.ChangeTracker.BeforeChange<Thought>(thought, ChangeKind.Update);
                    }
                    thought.Settings = settings;
                    // The third argument is true here, while the two setters above pass false.
                    context.Store.Update<Thought>(thought, trackChange, true);
                    if (context.ChangeTracker != null)
                    {
                        context.ChangeTracker.AfterChange<Thought>(thought, ChangeKind.Update);
                        // Besides the notification below, a Changed message for the thought is
                        // queued on the tracker.
                        context.ChangeTracker.Messages.Enqueue(ThoughtMessage.Changed(thought.Id));
                    }
                    context.Notifications.ThoughtsChanged(thought.Id);
                }
                catch (Exception ex)
                {
                    __xx_x_xxx_xxx___xx_x__x.LogError(LogText.Format(DecodeString("'S\u0017", "âbVÀ8Ç"), ex));
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }
                    return ServiceResults<ServiceResult<ThoughtSettings>>.Failure((List<string>)null);
                }
            }
            // After a write, thought.Settings holds the recomputed settings; when no write was
            // needed, it already serialized identically to them.
            return ServiceResult<ThoughtSettings>.Success(thought.Settings);
        }
    }
}
