/*
 * Applies edits to a brain's attachments and thoughts and reports each outcome as a Result, so
 * most errors do not escape to the caller. ConvertToExternal and UpdateDisplaySettings check
 * brain.Permissions.CanEdit themselves, while the two setters pass brain.Permissions to
 * GetEditableThought. Each write changes the model object, saves it through brain.Store and then
 * tells brain.Notifier which ids changed. Exceptions inside the try blocks are logged through
 * _xx_xx_xxx__xx__xx_xx__x.Error and turned into failure results, except while a debugger is
 * attached, when they are rethrown. UpdateDisplaySettings also wraps its save in the change
 * tracker's BeforeChange and AfterChange calls and queues a sync message.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Core
{
    public partial class ModifyService
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string Decrypt(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Narrows a general change kind (ChangedContent, Deleted or Created) to the variant for
        /// the attachment's type. Each of the three branches maps Icon, Note, NoteAsset,
        /// MarkdownImage and DynamicWallpaperImage the same way.
        /// </summary>
        private WelreLio.Core.Model.Modification.ChangeType
            GetChangeType(WelreLio.Core.Model.Attachment
                    attachment,
                WelreLio.Core.Model.Modification.ChangeType
                    changeType)
        {
            // For example, ChangedContent on an Icon attachment returns ChangedIcon, and on a
            // MarkdownImage it returns ChangedMarkdownImage.
            if (changeType == WelreLio.Core.Model.Modification
                    .ChangeType.ChangedContent)
            {
                switch (attachment.Type)
                {
                    case WelreLio.Core.Model.AttachmentType
                        .Icon:
                        return WelreLio.Core.Model.Modification
                            .ChangeType.ChangedIcon;
                    case WelreLio.Core.Model.AttachmentType
                        .Note:
                        return WelreLio.Core.Model.Modification
                            .ChangeType.ChangedNote;
                    case WelreLio.Core.Model.AttachmentType
                        .NoteAsset:
                        return WelreLio.Core.Model.Modification
                            .ChangeType.ChangedNoteAsset;
                    case WelreLio.Core.Model.AttachmentType
                            .MarkdownImage:
                        return WelreLio.Core.Model.Modification
                            .ChangeType.ChangedMarkdownImage;
                    case
                        WelreLio.Core.Model.AttachmentType
                        .DynamicWallpaperImage:
                        return WelreLio.Core.Model.Modification
                            .ChangeType.ChangedDynamicWallpaperImage;
                    default:
                        // Any other attachment type still becomes the note variant when IsNote is
                        // true. Otherwise the general kind comes back unchanged, so ChangedContent
                        // on a type outside the cases above stays ChangedContent.
                        return attachment.IsNote
                            ? WelreLio.Core.Model.Modification
                                .ChangeType.ChangedNote
                            : WelreLio.Core.Model.Modification
                            .ChangeType.ChangedContent;
                }
            }

            if (changeType == WelreLio.Core.Model.Modification
                    .ChangeType.Deleted)
            {
                switch (attachment.Type)
                {
                    case WelreLio.Core.Model.AttachmentType
                        .Icon:
                        return WelreLio.Core.Model.Modification
                            .ChangeType.DeletedIcon;
                    case WelreLio.Core.Model.AttachmentType
                        .Note:
                        return WelreLio.Core.Model.Modification
                            .ChangeType.DeletedNote;
                    case WelreLio.Core.Model.AttachmentType
                        .NoteAsset:
                        return WelreLio.Core.Model.Modification
                            .ChangeType.DeletedNoteAsset;
                    case WelreLio.Core.Model.AttachmentType
                            .MarkdownImage:
                        return WelreLio.Core.Model.Modification
                            .ChangeType.DeletedMarkdownImage;
                    case
                        WelreLio.Core.Model.AttachmentType
                        .DynamicWallpaperImage:
                        return WelreLio.Core.Model.Modification
                            .ChangeType.DeletedDynamicWallpaperImage;
                    default:
                        // Same fallback as the ChangedContent branch: a type outside the cases
                        // with IsNote false stays plain Deleted.
                        return attachment.IsNote
                            ? WelreLio.Core.Model.Modification
                                .ChangeType.DeletedNote
                            : WelreLio.Core.Model.Modification
                            .ChangeType.Deleted;
                }
            }

            if (changeType == WelreLio.Core.Model.Modification
                    .ChangeType.Created)
            {
                switch (attachment.Type)
                {
                    case WelreLio.Core.Model.AttachmentType
                        .Icon:
                        return WelreLio.Core.Model.Modification
                            .ChangeType.CreatedIcon;
                    case WelreLio.Core.Model.AttachmentType
                        .Note:
                        return WelreLio.Core.Model.Modification
                            .ChangeType.CreatedNote;
                    case WelreLio.Core.Model.AttachmentType
                        .NoteAsset:
                        return WelreLio.Core.Model.Modification
                            .ChangeType.CreatedNoteAsset;
                    case WelreLio.Core.Model.AttachmentType
                            .MarkdownImage:
                        return WelreLio.Core.Model.Modification
                            .ChangeType.CreatedMarkdownImage;
                    case
                        WelreLio.Core.Model.AttachmentType
                        .DynamicWallpaperImage:
                        return WelreLio.Core.Model.Modification
                            .ChangeType.CreatedDynamicWallpaperImage;
                    default:
                        // Created on an unlisted type with IsNote true gives CreatedNote,
                        // otherwise plain Created.
                        return attachment.IsNote
                            ? WelreLio.Core.Model.Modification
                                .ChangeType.CreatedNote
                            : WelreLio.Core.Model.Modification
                            .ChangeType.Created;
                }
            }

            // Any kind other than the three handled above, including an already specific one such
            // as ChangedIcon, throws. The message ends with the name of the rejected kind.
            throw new Exception($"{Decrypt("B|oAKGQ\u001C'/79*\n\u0019T\u0016ííùñ÷ÆÍÇÓ®¦ï¢¤\u0094\u008EÒ", "¾F¿F\u0014úóúó\u0086=\u007FöCcSH")}{changeType}");
        }

        /// <summary>
        /// Turns an internal file or folder attachment into its external counterpart, records the
        /// new location, saves the attachment and notifies listeners with its id.
        /// </summary>
        public WelreLio.Core.Results.Result ConvertToExternal
            (Brain brain, Guid attachmentId,
                string location)
        {
            // The permission check runs before any lookup, so a read-only brain gets AccessDenied
            // and nothing is loaded or changed.
            if (!brain.Permissions.CanEdit)
            {
                return WelreLio.Core.Results.Failure<WelreLio.Core
                    .Results.Result>.AccessDenied();
            }

            try
            {
                // The lookup is inside the try block, so an exception from the store is logged and
                // returned like a save failure.
                WelreLio.Core.Model.Attachment
                    e =
                        brain.Store.Get<WelreLio.Core
                            .Model.Attachment>(attachmentId);
                // Only InternalFile and InternalFolder can convert. Every other type, including
                // attachments that are already external, takes the failure branch.
                if (e.Type ==
                    WelreLio.Core.Model.AttachmentType.InternalFile)
                {
                    e.Type = WelreLio.Core.Model.AttachmentType
                        .ExternalFile;
                }
                else if (e.Type == WelreLio.Core.Model.AttachmentType
                             .InternalFolder)
                {
                    e.Type = WelreLio.Core.Model.AttachmentType
                        .ExternalFolder;
                }
                else
                {
                    // Returning here leaves both Type and Location untouched and saves nothing.
                    return WelreLio.Core.Results.Failure<WelreLio
                        .Core.Results.Result>.From
                        (new[] { Decrypt("", "") });
                }

                // The location is assigned only after the type switch has succeeded, so a rejected
                // attachment never gets a new location.
                e.Location = location;
                brain.Store.Save<WelreLio.Core
                    .Model.Attachment>(e, false, false);
                // The notifier is only reached after Save returns, so listeners are not told about
                // a change that failed to persist.
                brain.Notifier.AttachmentsChanged(new[] { e.Id });

                return WelreLio.Core.Results.Result
                    .Success(default);
            }
            catch (Exception ex)
            {
                _xx_xx_xxx__xx__xx_xx__x.Error(
                    WelreLio.Sys.Logging.LogEntry.Create(
                        Decrypt("¯ë\u009F", ""), ex)
                    , 4315);
                // While a debugger is attached the exception is rethrown and the failure result
                // below is not returned.
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return WelreLio.Core.Results.Failure<WelreLio.Core.Results.Result>.From(new[] { ex.Message });
            }
        }

        /// <summary>
        /// Sets the flag in a thought's display settings, saving and notifying only when the value
        /// actually changes.
        /// </summary>
        public WelreLio.Core.Results.Result SetThoughtFlag(Brain brain,
            Guid thoughtId, bool flag)
        {
            var e = GetEditableThought(brain.Permissions, thoughtId);
            if (!e.IsSuccess())
                return WelreLio.Core.Results.Failure<WelreLio.Core.Results.Result>.From((List<string>)null);
            var thought = e.Thought;
            // Setting a flag to the value it already has returns success at once, with no save and
            // no ThoughtsChanged notification.
            if (thought.DisplaySettings.Flag == flag) return WelreLio.Core.Results.Result.Success(default);
            // The settings are read into a local, changed and assigned back, so the change reaches
            // the thought whether Settings is a struct or a class.
            var i = thought.DisplaySettings;
            i.Flag = flag;
            thought.DisplaySettings = i;
            try
            {
                brain.Store.Save<WelreLio.Core.Model.Thought>(thought, true, false);
                // If Save throws, this notification is skipped and the catch below returns a
                // failure with no messages.
                brain.Notifier.ThoughtsChanged(new[] { thought.Id });
            }
            catch (Exception ex)
            {
                _xx_xx_xxx__xx__xx_xx__x.Error(
                    WelreLio.Sys.Logging.LogEntry.Create(
                        Decrypt("½ý©", "\u0085\u00A0ÍÒ\u0089^"), ex),
                    4347);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return WelreLio.Core.Results.Failure<WelreLio.Core.Results.Result>.From((List<string>)null);
            }

            return WelreLio.Core.Results.Result
                .Success(default);
        }

        /// <summary>
        /// Same pattern as SetThoughtFlag, applied to the Value field. For example, asking for 3
        /// when the value is already 3 returns success without saving.
        /// </summary>
        public WelreLio.Core.Results.Result SetThoughtValue
            (Brain brain, Guid thoughtId, int value)
        {
            var e = GetEditableThought(brain.Permissions, thoughtId);
            if (!e.IsSuccess())
                return WelreLio.Core.Results.Failure<WelreLio.Core.Results.Result>.From((List<string>)null);
            var thought = e.Thought;
            if (thought.DisplaySettings.Value == value) return WelreLio.Core.Results.Result.Success(default);
            var i = thought.DisplaySettings;
            i.Value = value;
            thought.DisplaySettings = i;
            try
            {
                brain.Store.Save<WelreLio.Core.Model.Thought>(thought, true, false);
                brain.Notifier.ThoughtsChanged(new[] { thought.Id });
            }
            catch (Exception ex)
            {
                _xx_xx_xxx__xx__xx_xx__x.Error(
                    WelreLio.Sys.Logging.LogEntry.Create(
                        Decrypt("ö¤æ", "ß;uü\u0015ðÜ>>9\u0090Í"), ex),
                    4380);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return WelreLio.Core.Results.Failure<WelreLio.Core.Results.Result>.From((List<string>)null);
            }

            return WelreLio.Core.Results.Result
                .Success(default);
        }

        /// <summary>
        /// Recomputes a thought's display settings through the overload that takes a thought. If
        /// the result differs from the stored settings, it saves, tracks and announces the change
        /// and returns the settings now on the thought.
        /// </summary>
        public WelreLio.Core.Results.Result<WelreLio.Core
                .Model.ThoughtDisplay.Settings>
            UpdateDisplaySettings(Brain brain,
             
                Guid thoughtId,
                bool trackChange = true)
        {
            if (!brain.Permissions.CanEdit)
            {
                return WelreLio.Core.Results.Failure<WelreLio.Core
                    .Results.Result<WelreLio.Core.Model
                        .ThoughtDisplay.Settings>>.AccessDenied();
            }

            WelreLio.Core.Model.Thought
                thought =
                    brain.Store.Get<WelreLio.Core
                        .Model.Thought>(thoughtId);
    
            // When the normal lookup yields null, the deleted thoughts are searched too, so a
            // deleted thought can still have its settings updated.
            if (thought == null)
            {
                thought = brain.Store.GetIncludingDeleted<WelreLio.Core
                    .Model.Thought>(thoughtId);
            }


            WelreLio.Core.Results.Result<WelreLio.Core
                    .Model.ThoughtDisplay.Settings>
                success;
            WelreLio.Core.Model.ThoughtDisplay.Settings
                copyThought;

            // Only when both lookups yield null is the error logged and returned; the message ends
            // with the requested thoughtId.
            if (thought == null)
            {
                var err = $"{Decrypt("1\u0018îéáá¼ÀËÝÛÊª¬\u00A0¾Â\u0080\u0093\u0098\u0090&k{i\u0002DYDM,\"4z\u0015\0\0\u0003\u001Aìÿ¼¹ôÏÁÀÛ«¾\u0098¼åÆ", "")}{thoughtId}";

                _xx_xx_xxx__xx__xx_xx__x.Error(WelreLio.Sys.Logging.LogEntry.Create(err), 4406);
                return WelreLio.Core.Results.Failure<WelreLio.Core
                            .Results.Result<WelreLio.Core.Model
                                .ThoughtDisplay.Settings>>.From(new[] { err });
            }


            // The overload's own errors are passed through unchanged in the failure result.
            success = UpdateDisplaySettings(brain, thought);
            if (!success.IsSuccess())
            {
                return WelreLio.Core.Results.Failure<WelreLio.Core
                    .Results.Result<WelreLio.Core.Model
                        .ThoughtDisplay.Settings>>.From(success.Errors);
            }


            copyThought = success.Item;

            // Equal signatures mean nothing observable changed, so the stored settings are
            // returned without a save, tracker calls, sync message or notification.
            if (thought.DisplaySettings.GetSignature() ==
                copyThought.GetSignature()) 
                return WelreLio.Core.Results.Result<WelreLio.Core
                        .Model.ThoughtDisplay.Settings>
                    .Success(thought.DisplaySettings);
            try
            {
                // ChangeTracker may be null. In that case the update is saved and announced, but
                // BeforeChange, AfterChange and the outbox message are skipped.
                if (brain.ChangeTracker != null)
                {
                    brain.ChangeTracker.BeforeChange<WelreLio.Core
                            .Model.Thought>(thought,
                        WelreLio.Core.Model.Operation.Update);
                }


                // The new settings are assigned only after BeforeChange, so the tracker sees the
                // thought while it still holds its old settings.
                thought.DisplaySettings = copyThought;
                {
                    // The trackChange parameter becomes Save's second argument, and the third
                    // argument is true here, whereas the setters above pass false.
                    brain.Store.Save<WelreLio.Core
                        .Model.Thought>(thought, trackChange, true);
                }

                if (brain.ChangeTracker != null)
                {
                    // AfterChange runs after the save, and only then is a ThoughtUpdated message
                    // for this id queued on the outbox.
                    brain.ChangeTracker.AfterChange<WelreLio.Core
                            .Model.Thought>(thought,
                        WelreLio.Core.Model.Operation.Update);
                    brain.ChangeTracker.Outbox.
                        Enqueue(WelreLio.Core.Sync.
                        Messages.
                        ThoughtUpdated(thought.Id));
                }

                // Listeners are notified whether or not a change tracker is present.
                brain.Notifier.ThoughtsChanged(new[] { thought.Id });
            }
            catch (Exception ex)
            {
                _xx_xx_xxx__xx__xx_xx__x.Error(WelreLio.Sys.Logging
                        .LogEntry.Create(Decrypt("ð¢ä", ""),
                        ex),
                    4438);
                // Outside a debugger an exception from any step in the try block yields a failure
                // with a null error list. Steps already done, such as BeforeChange, are not undone
                // here.
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return WelreLio.Core.Results.Failure<WelreLio.Core.Results.Result<WelreLio.Core.Model.ThoughtDisplay.Settings>>.From((List<string>)null);
            }

            // At this point thought.DisplaySettings holds copyThought, so the caller receives the
            // newly saved settings.
            return WelreLio.Core.Results.Result<WelreLio.Core
                    .Model.ThoughtDisplay.Settings>
                .Success(thought.DisplaySettings);
        }
    }
}
