/*
 * Part of the Thoughts class: it updates a stored thought's location, meta-level flag, text view
 * or recomputed attributes. Each update is queued through the context's OutBox and then checked by
 * context.Attachments. Public methods report problems through Result objects. Exceptions are
 * logged and returned as failures, and rethrown only while a debugger is attached.
 * TranslateContentChange turns a generic created, changed or deleted event kind into the variant
 * for the descriptor's type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio.Api.Data;
using WelreLio.Api.Notifications;
using WelreLio.Api.Results;
using WelreLio.Sys;

namespace WelreLio.Api
{
    public partial class Thoughts
    {
        /// <summary>
        /// Only Created, ChangedContent and Deleted are translated. Icon, Note, NoteAsset,
        /// MarkdownImage and DynamicWallpaperImage get their own variants. Other types become the
        /// Note variant when IsNoteBaseType is set, and otherwise keep the generic kind. Example:
        /// ChangedContent for an Icon descriptor returns ChangedIcon.
        /// </summary>
        private ThoughtEventDto.Kind TranslateContentChange(ThoughtDescriptor thoughtDescriptor, ThoughtEventDto.Kind thoughtChanges)
        {
            if (thoughtChanges is ThoughtEventDto.Kind.ChangedContent)
            {
                return thoughtDescriptor.Type switch
                {
                    ThoughtType.Icon => ThoughtEventDto.Kind.ChangedIcon,
                    ThoughtType.Note => ThoughtEventDto.Kind.ChangedNote,
                    ThoughtType.NoteAsset => ThoughtEventDto.Kind.ChangedNoteAsset,
                    ThoughtType.MarkdownImage => ThoughtEventDto.Kind.ChangedMarkdownImage,
                    ThoughtType.DynamicWallpaperImage => ThoughtEventDto.Kind.ChangedDynamicWallpaperImage,
                    _ => thoughtDescriptor.IsNoteBaseType ? ThoughtEventDto.Kind.ChangedNote : ThoughtEventDto.Kind.ChangedContent
                };
            }
            else if (thoughtChanges is ThoughtEventDto.Kind.Deleted)
            {
                return thoughtDescriptor.Type switch
                {
                    ThoughtType.Icon => ThoughtEventDto.Kind.DeletedIcon,
                    ThoughtType.Note => ThoughtEventDto.Kind.DeletedNote,
                    ThoughtType.NoteAsset => ThoughtEventDto.Kind.DeletedNoteAsset,
                    ThoughtType.MarkdownImage => ThoughtEventDto.Kind.DeletedMarkdownImage,
                    ThoughtType.DynamicWallpaperImage => ThoughtEventDto.Kind.DeletedDynamicWallpaperImage,
                    _ => thoughtDescriptor.IsNoteBaseType ? ThoughtEventDto.Kind.DeletedNote : ThoughtEventDto.Kind.Deleted
                };
            }
            else if (thoughtChanges is ThoughtEventDto.Kind.Created)
            {
                return thoughtDescriptor.Type switch
                {
                    ThoughtType.Icon => ThoughtEventDto.Kind.CreatedIcon,
                    ThoughtType.Note => ThoughtEventDto.Kind.CreatedNote,
                    ThoughtType.NoteAsset => ThoughtEventDto.Kind.CreatedNoteAsset,
                    ThoughtType.MarkdownImage => ThoughtEventDto.Kind.CreatedMarkdownImage,
                    ThoughtType.DynamicWallpaperImage => ThoughtEventDto.Kind.CreatedDynamicWallpaperImage,
                    _ => thoughtDescriptor.IsNoteBaseType ? ThoughtEventDto.Kind.CreatedNote : ThoughtEventDto.Kind.Created
                };
            }
            else
            {
                // Any other kind lands here, including kinds that are already type-specific such
                // as ChangedIcon, and the exception message is the kind's name.
                throw new Exception($"{thoughtChanges}");
            }
        }

        /// <summary>
        /// Only internal files and directories can be relocated, and they become their External
        /// counterparts. Every other type fails with the non-note message, and a closed brain
        /// returns Unavailable before any lookup.
        /// </summary>
        public Result UpdateLocation(SourceArguments context, Guid thoughtId, string location)
        {
            if (!context.Brain.IsOpen)
            {
                return ResultFactory<Result>.Unavailable();
            }

            try
            {
                var cdto = context.OutBox.GetDto<ThoughtDescriptor>(thoughtId);

                // The type switch comes before the location is written, so a rejected thought is
                // left untouched.
                if (cdto.Type is ThoughtType.InternalFile)
                {
                    cdto.Type = ThoughtType.ExternalFile;
                }
                else if (cdto.Type is ThoughtType.InternalDirectory)
                {
                    cdto.Type = ThoughtType.ExternalDirectory;
                }
                else
                {
                    return ResultFactory<Result>.Failure(new[] { Txt.Cant_change_location_for_non_note });
                }

                cdto.Location = location;
                // The update is queued with raiseEvent false, unlike the attribute setters below.
                context.OutBox.EnqueueUpdate(cdto, raiseEvent: false, false);

                // Attachments is told about a content change, not a thought change, because the
                // type and location were what changed.
                context.Attachments.CheckContentChange(cdto.Id);

                return Result.Success();
            }
            catch (Exception ex)
            {
                Logger.Error(ApplicationLogging.Messages.Format(Txt.fmt_Got_0, ex));
                // While debugging, the exception propagates so it can be seen. Otherwise its
                // message becomes the failure text.
                if (Debugger.IsAttached) { throw; }
                return ResultFactory<Result>.Failure(new[] { ex.Message });
            }
        }

        /// <summary>
        /// There is no IsOpen check here, so availability depends on GetThought. A failed lookup
        /// returns a failure with a null error list. Passing the current value returns Success
        /// without queuing anything, so no event is raised.
        /// </summary>
        public Result MetaLevel(SourceArguments context, Guid thoughtId, bool metalevel)
        {
            var res = GetThought(context.Brain, thoughtId);
            if (!res.Success())
            {
                return ResultFactory<Result>.Failure((List<string>)null);
            }

            var thought = res.Thought;
            var attributes = thought.Attributes;
            if (attributes.MetaLevel == metalevel)
            {
                return Result.Success();
            }

            // The attributes are changed and then written back through the Attributes setter
            // before the update is queued.
            var noteAttribute = thought.Attributes;
            noteAttribute.MetaLevel = metalevel;
            thought.Attributes = noteAttribute;

            try
            {
                // The update is queued with raiseEvent true, and Attachments checks the thought
                // change only after the update is queued.
                context.OutBox.EnqueueUpdate(thought, raiseEvent: true, false);
                context.Attachments.CheckThoughtChange(thought.Id);
            }
            catch (Exception ex)
            {
                Logger.Error(ApplicationLogging.Messages.Format(Txt.fmt_Got_0, ex));
                if (Debugger.IsAttached) { throw; }
                return ResultFactory<Result>.Failure((List<string>)null);
            }

            return Result.Success();
        }

        /// <summary>
        /// Follows the same steps as MetaLevel, but for the integer TextView. An equal value
        /// returns Success at once, and a failed lookup returns a failure with a null error list.
        /// </summary>
        public Result TextView(SourceArguments context, Guid thoughtId, int textView)
        {
            var res = GetThought(context.Brain, thoughtId);
            if (!res.Success())
            {
                return ResultFactory<Result>.Failure((List<string>)null);
            }

            var thought = res.Thought;
            var attributes = thought.Attributes;
            if (attributes.TextView == textView)
            {
                return Result.Success();
            }

            var noteAttribute = thought.Attributes;
            noteAttribute.TextView = textView;
            thought.Attributes = noteAttribute;

            try
            {
                context.OutBox.EnqueueUpdate(thought, raiseEvent: true, false);
                context.Attachments.CheckThoughtChange(thought.Id);
            }
            catch (Exception ex)
            {
                Logger.Error(ApplicationLogging.Messages.Format(Txt.fmt_Got_0, ex));
                if (Debugger.IsAttached) { throw; }
                return ResultFactory<Result>.Failure((List<string>)null);
            }

            return Result.Success();
        }

        /// <summary>
        /// Finds the thought, recomputes its attributes through the overload that takes a Thought,
        /// and writes them only when their content hash differs. The caller's raiseEvent flag is
        /// passed on to the queued update.
        /// </summary>
        public ItemResult<ThoughtAttributes.Settings> RefreshAttributes(SourceArguments context, Guid thoughtId, bool raiseEvent = true)
        {
            if (!context.Brain.IsOpen)
            {
                return ResultFactory<ItemResult<ThoughtAttributes.Settings>>.Unavailable();
            }

            // A pending copy in the OutBox is preferred, so a refresh builds on changes that have
            // not yet been saved. If there is none, Load is tried.
            var thought = context.OutBox.GetDto<Thought>(thoughtId);
            if (thought == null)
            {
                thought = context.OutBox.Load<Thought>(thoughtId);
            }

            if (thought == null)
            {
                // The text and the id are joined with no separator between them.
                string message = string.Concat(Txt.Could_not_find_thought, $"{thoughtId}");
                Logger.Error(ApplicationLogging.Messages.Format(message));
                return ResultFactory<ItemResult<ThoughtAttributes.Settings>>.Failure(new[] { message });
            }

            var res = RefreshAttributes(context, thought);
            if (!res.Success())
            {
                // Errors from the inner refresh are passed on unchanged.
                return ResultFactory<ItemResult<ThoughtAttributes.Settings>>.Failure(res.Errors);
            }

            var attributes = res.Item;
            // Equal hashes skip the Sync hooks, the enqueue and the attachment check, so an
            // unchanged refresh has no side effects.
            if (thought.Attributes.GetContentHash() != attributes.GetContentHash())
            {
                try
                {
                    // Sync is optional. When it is set, BeforeChange runs before the attributes
                    // are assigned, and AfterChange plus a Changed notification follow the
                    // enqueue, so the hooks bracket the mutation.
                    if (context.Sync != null)
                    {
                        context.Sync.BeforeChange(thought, ChangeType.Update);
                    }

                    thought.Attributes = attributes;
                    // This is the only call in this code that passes true as the third argument.
                    context.OutBox.EnqueueUpdate(thought, raiseEvent, true);

                    if (context.Sync != null)
                    {
                        context.Sync.AfterChange(thought, ChangeType.Update);
                        context.Sync.Notifier.Post(ThoughtNotification.Changed(thought.Id));
                    }

                    context.Attachments.CheckThoughtChange(thought.Id);
                }
                catch (Exception ex)
                {
                    Logger.Error(ApplicationLogging.Messages.Format(Txt.fmt_Got_0, ex));
                    if (Debugger.IsAttached) { throw; }
                    return ResultFactory<ItemResult<ThoughtAttributes.Settings>>.Failure((List<string>)null);
                }
            }

            // Returns the thought's attributes, which are the recomputed ones if they changed and
            // the original ones otherwise.
            return ItemResult<ThoughtAttributes.Settings>.Ok(thought.Attributes);
        }
    }
}
