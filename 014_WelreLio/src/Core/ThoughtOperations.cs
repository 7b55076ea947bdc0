/*
 * Bulk edits to thoughts in a brain: clearing colors, labels and note attachments, setting colors,
 * adding and removing tags, and assigning a type. Tags and types are themselves thoughts of kind
 * Tag or Type, attached to targets through Jump links made by CreateLinks. Each name-based
 * overload finds a tag or type by a case-insensitive name match, or creates it, and then hands its
 * id to the matching Guid overload, which does the linking. The tag and type methods return a
 * ReadOnly result straight away when the brain is not writable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Dynamic;
using WelreLio.Sys;
using WelreLio.Core.Entities;
using WelreLio.Core.Results;
namespace WelreLio.Core
{
    public partial class ThoughtOperations
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Resets every listed thought. Both colors become null, the label becomes empty, and an
        /// attachment-backed note is deleted. The results of these setter calls are not checked, so
        /// the method reports success once the loop ends.
        /// </summary>
        public OperationResult ClearThoughtProperties(OperationContext context, List<Guid> thoughtIds)
        {
            // Several ids get one fixed log message; a single id is logged together with the first
            // thought's name.
            if (thoughtIds.Count > 1)
            {
                context.LogInfo(DecodeString("ôÆËÙ\u0093\u0087§·¸\u0092´\u008B\u0099\u0099g\u007F{vNn@]Y1#%9=\n\u0008$\tíùõåêÌÉÀ", "H5ç<\u0002±,Ú"));
            }
            else
            {
                var firstThought = GetThought(context.Brain, thoughtIds.FirstOrDefault()).Thought;
                context.LogInfo(DecodeString("", ""), firstThought.Name);
            }
            foreach (var thoughtId in thoughtIds)
            {
                var thought = GetThought(context.Brain, thoughtId).Thought;

                // The flag picks which color is changed: true is the background and false the
                // foreground, as SetThoughtColors passes them.
                SetThoughtColor(context, thought.Id, null, true);
                SetThoughtColor(context, thought.Id, null, false);
                SetThoughtLabel(context, thought.Id, "");
                // A note attachment is looked up only when the custom text is stored as an
                // attachment; other text types have none to delete.
                if (thought.CustomText.TextType == CustomTextType.AttachmentText)
                {
                    var noteAttachmentId = GetAttachments(context.Brain, thought.Id, Attachment.AttachmentScope.Thought).Data.Attachments.Find((Attachment attachment) => { return attachment.Type == AttachmentType.Note; }).Id;
                    DeleteAttachment(context, noteAttachmentId, true);
                }
            }
            return OperationResult.Success(null);
        }





        /// <summary>
        /// Applies the same color pair to every thought. A null color resets that color, as
        /// ClearThoughtProperties does.
        /// </summary>
        public OperationResult SetThoughtColors(OperationContext context, List<Guid> thoughtIds, ThoughtColor? foregroundColor, ThoughtColor? backgroundColor)
        {
            context.LogInfo(DecodeString("\u00059:\nB#\u001BòüêÂõËÞÕÑ´\u0084¡¹³\u0091\u0099", "ÀÌ|F\u000F\u000CXÌ"));
            foreach (Guid thoughtId in thoughtIds)
            {
                var thought = GetThought(context.Brain, thoughtId).Thought;

                SetThoughtColor(context, thought.Id, backgroundColor, true);
                SetThoughtColor(context, thought.Id, foregroundColor, false);

                // The cached thought is evicted before the update event is raised, so handlers
                // that read it again do not get the copy with the old colors.
                context.Events.Cache.Remove(WelreLio.Core.Caching.CacheKeys.Thought(thought.Id));
                context.Events.RaiseUpdated(thought, GraphUpdatedSource.Update);
            }
            return OperationResult.Success(null);
        }







        /// <summary>
        /// Takes a semicolon-separated list of tag names and links each tag to all the given
        /// thoughts. Each name is trimmed and optionally singularized, then matched against the
        /// existing tags. If there is no match, the name is capitalized and a new Tag thought is
        /// created. The returned id and isNew describe only the last name. For example, "books;
        /// Authors" with singularize on becomes "book" and "Author"; if "Book" exists and "Author"
        /// does not, the result is Author's new id with isNew true.
        /// </summary>
        public ThoughtIdResult AddTags(OperationContext context, List<Guid> thoughtIds, string tagNames, bool singularize)
        {
            if (!context.Brain.IsWritable)
            {
                return ResultFactory<ThoughtIdResult>.ReadOnly();
            }

            var tagsResult = GetTags(context.Brain);
            if (!tagsResult.IsSuccess())
            {
                return ResultFactory<ThoughtIdResult>.Failure(tagsResult.Errors);
            }

            List<Thought> tags = tagsResult.Thoughts;
            string[] names = tagNames.Split(';');
            Guid tagId = Guid.Empty;
            bool isNew = false;

            foreach (var rawName in names)
            {
                string tagName = rawName.Trim();
                tagName = singularize ? NameHelper.Singularize(tagName) : tagName;

                // The match ignores case under the current culture, so "book" finds an existing
                // "Book" and no second tag is created.
                var tag = tags.FirstOrDefault(existing => String.Equals(existing.Name, tagName, StringComparison.CurrentCultureIgnoreCase));
                if (tag == null)
                {
                    tagName = NameHelper.Capitalize(tagName);

                    // Any failure here ends the whole call, but tags created or linked for earlier
                    // names in the list stay in place.
                    var createResult = CreateThought(context, tagName, null, LinkRelation.None, ThoughtKind.Tag, null, null);
                    if (!createResult.IsSuccess())
                    {
                        return ResultFactory<ThoughtIdResult>.Failure(createResult.Errors);
                    }
                    tag = createResult.Thought;
                    tagId = createResult.Thought.Id;
                    isNew = true;
                }
                else
                {
                    tagId = tag.Id;
                    isNew = false;
                }

                // An empty id list only resolves or creates the tags, and links nothing.
                if (thoughtIds.Count > 0)
                {
                    var tagResult = AddTags(context, thoughtIds, tag.Id);
                    if (!tagResult.IsSuccess())
                    {
                        return ResultFactory<ThoughtIdResult>.Failure(tagResult.Errors);
                    }
                }
            }

            return ThoughtIdResult.Success(tagId, isNew);
        }

        /// <summary>
        /// Links the tag to the thoughts with Jump relations. isNew is always false here because
        /// this overload never creates the tag.
        /// </summary>
        public ThoughtIdResult AddTags(OperationContext context, List<Guid> thoughtIds, Guid tagId)
        {
            if (!context.Brain.IsWritable)
            {
                return ResultFactory<ThoughtIdResult>.ReadOnly();
            }

            var linkResult = CreateLinks(context, tagId, thoughtIds, LinkRelation.Jump, true, null, null, null, null, null);
            if (linkResult.IsSuccess())
            {
                return ThoughtIdResult.Success(tagId, false);
            }

            return ResultFactory<ThoughtIdResult>.Failure(linkResult.Errors);
        }




        /// <summary>
        /// For each thought, looks through its Tag-kind links for one whose ThoughtIdA is the tag,
        /// and deletes the first such link. Thoughts without that tag are skipped quietly, yet all
        /// ids are still marked modified.
        /// </summary>
        public OperationResult RemoveTag(OperationContext context, List<Guid> thoughtIds, Guid tagId)
        {
            if (!context.Brain.IsWritable)
            {
                return ResultFactory<OperationResult>.ReadOnly();
            }

            context.LogInfo(DecodeString("EyzJ\u0002a_,'93\t\u0005\u000C", "íPüÔ\u0003»"));

            foreach (var thoughtId in thoughtIds)
            {
                var tagLink = context.
                                  Repository.GetLinks
                                  (thoughtId, ThoughtKind.Tag).
                                  FirstOrDefault(link => link.ThoughtIdA == tagId);
                if (tagLink != null)
                {
                    DeleteLinks(context, new List<Guid>() { tagLink.Id });
                }
            }
            context.Session.MarkModified(thoughtIds.ToArray());
            return OperationResult.Success(null);
        }


        /// <summary>
        /// Unlike AddTags, the name is taken whole and not split on semicolons. The first existing
        /// type that matches case-insensitively is used; otherwise the capitalized name is created
        /// as a Type thought.
        /// </summary>
        public ThoughtIdResult SetThoughtType(OperationContext context, List<Guid> thoughtIds, string typeName, bool singularize)
        {
            if (!context.Brain.IsWritable)
            {
                return ResultFactory<ThoughtIdResult>.ReadOnly();
            }

            var typesResult = GetTypes(context.Brain);

            if (!typesResult.IsSuccess())
            {
                return ResultFactory<ThoughtIdResult>.Failure(typesResult.Errors);
            }

            typeName = singularize ? NameHelper.Singularize(typeName) : typeName;

            //Thought exists?
            Thought typeThought = null;

            foreach (var existingType in typesResult.Thoughts)
            {
                if (String.Equals(existingType.Name, typeName, StringComparison.CurrentCultureIgnoreCase))
                {
                    typeThought = existingType;
                    break;
                }
            }
            var isNew = typeThought == null;

            if (typeThought == null)
            {
                context.LogInfo(DecodeString("", "!ßº\u0017*f7G¬2\u0083"));
                typeName = NameHelper.Capitalize(typeName);

                var createResult = CreateThought(context, typeName, null, LinkRelation.None, ThoughtKind.Type, null, null);

                if (!createResult.IsSuccess())
                {
                    return ResultFactory<ThoughtIdResult>.Failure(createResult.Errors);
                }
                typeThought = createResult.Thought;
                // The new type is saved before the Guid overload looks it up by id through the
                // repository.
                context.Session.SaveChanges();
            }

            if (thoughtIds.Count > 0)
            {
                var typeResult = SetThoughtType(context, thoughtIds, typeThought.Id);
                // The Guid overload always reports IsNew false, so the flag is overwritten with
                // whether this call created the type.
                typeResult.IsNew = isNew;
                return typeResult;
            }
            else
                return ThoughtIdResult.Success(typeThought.Id, false);
        }

        /// <summary>
        /// Loads the type thought, falling back to Load when Find returns nothing. Thoughts that
        /// already have this TypeId are left out, and only the remaining ones get a Jump link from
        /// the type.
        /// </summary>
        public ThoughtIdResult SetThoughtType(OperationContext context, List<Guid> thoughtIds, Guid typeId)
        {
            if (!context.Brain.IsWritable)
            {
                return ResultFactory<ThoughtIdResult>.ReadOnly();
            }
            context.LogInfo(DecodeString("¥\u0099\u009Ai#WsCGWRj<<6", "k\u000EÒ¤ý¦U&)"));

            var typeThought = context.Repository.Find<Thought>(typeId);
            if (typeThought == null)
            {
                typeThought = context.Repository.Load<Thought>(typeId);
            }

            var thoughts = context.Repository.GetThoughts(thoughtIds, false);
            // skip the thoughts that already have this type
            var alreadyTyped = new HashSet<Thought>(thoughts.Where(thought => thought.TypeId == typeId));
            thoughts.RemoveAll(thought => alreadyTyped.Contains(thought));
            if (thoughts.Count > 0)
            {
                var linkResult = CreateLinks(context, typeThought, thoughts, LinkRelation.Jump, true, null, null, null, null, null);

                if (linkResult.HasErrors())
                {
                    return ResultFactory<ThoughtIdResult>.Failure(linkResult.Errors);
                }
            }

            // Every requested id is marked modified, including the thoughts skipped as already
            // typed.
            context.Session.MarkModified(thoughtIds.ToArray());
            return ThoughtIdResult.Success(typeId, false);
        }
    }

}
