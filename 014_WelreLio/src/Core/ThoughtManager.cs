using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.Core.Entities;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Results;
using WelreLio.Core.Undo;
using WelreLio.Sys.Logging;

namespace WelreLio.Core
{
    public partial class ThoughtManager
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

        private static readonly ILogger _logger;

        /// <summary>
        /// Updates the link with the target identifier from the link with the source identifier.
        /// </summary>
        /// <param name="user">The user updating the link.</param>
        /// <param name="sourceLinkId">The source link identifier to be updated from.</param>
        /// <param name="targetLinkId">The target link identifier to be updated.</param>
        /// <param name="updateNameTwoWay">if set to <c>true</c> the name of the source link is updated as well.</param>
        /// <param name="newNameFactory">The transformation that, given an identifier, will return the new name.</param>
        public void ApplyLinkUpdate(User user, Guid sourceLinkId, Guid targetLinkId, bool updateNameTwoWay, Func<Guid, string> newNameFactory)
        {
            BrainRepository repository = _filePathResolverFactory.GetBrainRepository(user.BrainIdentifier);

            // Lists of loaded data
            List<NoteAttachment> previousAttachments = new List<NoteAttachment>();
            List<CalendarEvent> previousEvents = new List<CalendarEvent>();
            List<NoteAttachment> newAttachments;

            Link sourceLink = user.ThoughtResolver.Resolve<Link>(sourceLinkId);
            Link targetLink = user.ThoughtResolver.Resolve<Link>(targetLinkId);

            // Load from disk
            previousAttachments = LoadAttachments(user.BrainIdentifier, sourceLink.Id, sourceLink.Kind).Data.Attachments;
            
            // Remove inbred from previous attachments
            if (previousAttachments.Any(a => a.Available && a.Type != NoteAttachmentType.Inbred))
            {
                previousAttachments.RemoveAll(a => a.Available && a.Type == NoteAttachmentType.Inbred);
            }

            List<string> targetImagesFilePath = new List<string>();

            // Get the attachment to use and combine notes
            NoteAttachment newAttachment = previousAttachments.FirstOrDefault(a => a.Available);
            if (newAttachment != null)
            {
                if (newAttachment.Type == NoteAttachmentType.Inbred)
                {
                    // Copy image path
                    string existingImageFilePath = repository.GetImageFilePath(sourceLink.Id);
                    targetImagesFilePath.Add(existingImageFilePath);
                }
                else
                {
                    // Copy notes path
                    string existingNotesFilePath = repository.GetNotesFilePath(sourceLink.Id);
                    targetImagesFilePath.Add(existingNotesFilePath);
                }
            }

            // Load calendar events from disk
            previousEvents = LoadCalendarEvents(user.BrainIdentifier, sourceLink.Id, true).CalendarEvents;

            // Load new target item attachments
            newAttachments = LoadAttachments(user.BrainIdentifier, targetLinkId, NoteAttachment.AttachmentCategory.AllExternalFiles).Data.Attachments;
            NoteAttachment existingAttachment = newAttachments.FirstOrDefault(a => a.Available);

            string existingNote = "";
            if (existingAttachment != null)
            {
                if (existingAttachment.Type == NoteAttachmentType.Inbred)
                {
                    // Copy image path
                    existingNote = newNameFactory(targetLinkId);
                    string existingImageFilePath = repository.GetImageFilePath(targetLinkId);
                    targetImagesFilePath.Add(existingImageFilePath);
                }
                else
                {
                    // Load the notes
                    existingNote = LoadNote(user.BrainIdentifier, targetLinkId, targetLink.Kind).Notes;
                }
            }

            // Combine name
            targetLink.Name = CombineName(sourceLink.Name, targetLink.Name);

            if (sourceLink.ModificationDateTime > targetLink.ModificationDateTime)
            {
                targetLink.TypeId = sourceLink.TypeId;
                targetLink.Thickness = sourceLink.Thickness;
                targetLink.ColourARGB = sourceLink.ColourARGB;
            }

            // Save this update
            UpdateThought(
                user,
                sourceLinkId,
                targetLinkId,
                sourceLink.Kind,
                targetLink.Kind,
                previousAttachments,
                previousEvents,
                newAttachments,
                newNameFactory,
                existingNote,
                targetImagesFilePath,
                false);

            if (updateNameTwoWay)
            {
                UpdateThoughtName(user, new List<Guid>() { sourceLinkId });
            }

            try
            {
                // Save the updated target
                user.ThoughtResolver.Save<Link>(targetLink, true, true, false);

                user.Remote.MarkLinksChanged(new Guid[] { targetLinkId });
                user.Remote.SaveThoughtsToAll();
                user.Remote.SaveLinksToAll();
            }
            catch (Exception ex)
            {
                _logger.LogError(LogFormatter.Format(DecodeString("ëÍß¦º¥±°\u0088Í\u0097\u009Avmyl?BXFR,.p\u001A;\u0017\u000B\u00166èæäå§\u0084Ð\u0082Ä", ""), new object[] { ex }), 3175);
                if (Debugger.IsAttached) throw;
            }
        }

        /// <summary>
        /// Renames multiple thoughts
        /// </summary>
        /// <param name="user">The user performing the update</param>
        /// <param name="thoughtNames">A dictionary mapping from thought identifier to its new name</param>
        /// <returns>ThoughtUpdateResult</returns>
        public ThoughtUpdateResult RenameThoughts(User user, Dictionary<Guid, string> thoughtNames)
        {
            // Validate required arguments
            if (!user.BrainIdentifier.IsValid)
            {
                return ThoughtUpdateResult.CreateFailResult();
            }

            user.Log(DecodeString("", "ñE\u000Cà"), Array.Empty<string>());

            ThoughtUpdateResult result = new ThoughtUpdateResult();

            foreach (Guid thoughtIdentifier in thoughtNames.Keys)
            {
                ThoughtUpdateResult updateResult = RenameThought(user, thoughtIdentifier, thoughtNames[thoughtIdentifier]);

                if (updateResult.HasErrors())
                {
                    result.Errors.AddRange(updateResult.Errors);
                }
            }

            return result;
        }

        /// <summary>
        /// Renames a thought
        /// </summary>
        /// <param name="user">The user performing the update</param>
        /// <param name="thoughtIdentifier">The unique identifier of the thought to be renamed</param>
        /// <param name="name">The new name of the thought</param>
        public ThoughtUpdateResult RenameThought(User user, Guid thoughtIdentifier, string name)
        {
            // Validate required arguments
            if (string.IsNullOrWhiteSpace(name))
            {
                return ThoughtUpdateResult.CreateFailResult(new string[] { DecodeString("", "m«\u0017¯") });
            }

            if (!user.BrainIdentifier.IsValid)
            {
                return ThoughtUpdateResult.CreateFailResult();
            }

            ThoughtUpdateResult result = GetThought(user, thoughtIdentifier);
            if (!result.IsSuccess())
            {
                return result;
            }

            Thought thought = result.Thought;

            name = ThoughtNameHelper.Clean(name);
            if (thought.Name.Equals(name))
            {
                return ThoughtUpdateResult.CreateSuccessResult(thought);
            }

            string oldName = thought.Name;
            user.Log(DecodeString("eYZ*b\u0001?\u000F\t\u0002\u0013)ìäçþÈÓ", ""), Array.Empty<string>());

            // Record the change for undo
            user.Changes.UndoStack.Push(UndoEntry.ForThought(thought.Id));
            user.Changes.NotifyChanging<Thought>(thought, ChangeType.Update);

            thought.Name = name;

            try
            {
                user.ThoughtResolver.Save<Thought>(thought, true, true, false);
                RaiseThoughtEvent(user, thought, ThoughtEvent.EventKind.ChangedName, oldName, name);
                user.Changes.NotifyChanged<Thought>(thought, ChangeType.Update);

                user.Remote.MarkThoughtsChanged(new Guid[] { thoughtIdentifier });
                user.Remote.SaveThoughtChanges();

                return ThoughtUpdateResult.CreateSuccessResult(thought);
            }
            catch (Exception ex)
            {
                _logger.LogError(LogFormatter.Format(DecodeString("Ñ\u0081Å", "\u0082d6\u008DãL-±"), new object[] { ex }), 3239);
                if (Debugger.IsAttached) throw;
            }

            return ThoughtUpdateResult.CreateFailResult((List<string>)null);
        }

        /// <summary>
        /// Finds the link going from one thought to another
        /// </summary>
        /// <param name="links">The links to search.</param>
        /// <param name="thoughtIdA">The identifier of the first thought.</param>
        /// <param name="thoughtIdB">The identifier of the second thought.</param>
        /// <returns>The link identifier, or null if there is no such link</returns>
        private Guid? FindLinkId(List<Link> links, Guid thoughtIdA, Guid thoughtIdB)
        {
            Link link = links.Where(l => l.ThoughtIdA == thoughtIdA && l.ThoughtIdB == thoughtIdB).SingleOrDefault();
            if (link == null)
            {
                return null;
            }

            return link.Id;
        }
    }
}
