/*
 * Merges several Thoughts of one brain into a new Thought and then deletes the originals. The new
 * Thought's name joins the old names and labels. The notes, attachments and events of each old
 * Thought are folded into it through MergeContent, with the notes string passed from call to call.
 * The links of every old Thought are then gathered by the local MergeLink into parent, child and
 * jump id lists, plus per-link maps of attachments, events, notes and folders. LinkThoughts later
 * recreates those links from the lists and maps, so the maps must be complete before the linking
 * calls run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core.Models;
using WelreLio.Core.Results;
using WelreLio.Sys;
namespace WelreLio.Core;

public partial class BrainService
{
    public ThoughtsResult MergeThoughts(BrainManager manager, List<Guid> thoughtIds, Guid templateThoughtId, Dictionary<Guid, Guid> linkTypeIds, Func<Guid, string> getNotes)
    {
        var result = new ThoughtsResult();
        result.Thoughts = new List<Thought>();
        manager.SetStatus(DecodeString("", "é\u0090IËJ\u0093º±J\u0001g\u00A0Êè\u00ADG"));
        // The id set drops repeated ids. Ids with no stored Thought are simply absent from the
        // result.
        var foundThoughts = GetThoughts(manager.BrainId, new HashSet<Guid>(thoughtIds), true).Thoughts;
        // Keep the order of the ids passed in.
        var mergedThoughts = new List<Thought>();
        // Walks the caller's list so the merged name and the content order follow it. A repeated
        // id adds the same Thought again.
        foreach (var thoughtId in thoughtIds)
        {
            var foundThought = foundThoughts.FirstOrDefault(thought => thought.Id == thoughtId);
            if (foundThought != null)
            {
                mergedThoughts.Add(foundThought);
            }
        }

        // Parents and tags both go into parentIds. The collision callbacks below move ids between
        // these three lists, and the lists feed the three LinkThoughts calls near the end.
        List<Guid> parentIds = new(),
            childIds = new(),
            jumpIds = new(); // Thoughts to link to the merged Thought, by relation
        Dictionary<Link, List<Attachment>> linkAttachments = new(); // Attachments to carry over, per link
        Dictionary<Guid, List<CalendarEvent>> linkEvents = new();
        Dictionary<Guid, List<string>> linkFolders = new();
        Dictionary<Guid, string> linkNotes = new(),
            mergedLinkNotes = new();
        List<Guid> mergedLinkIds = new(); // Links between the merged Thoughts themselves, already handled
        List<Attachment> pendingAttachments = new();
        string name = null,
            label = null,
            notes = "";
        bool wasPinned = false;
        // Only the first collision sets this, taken from the link already collected for that
        // collision. Every later collision compares against that same value.
        var latestModified = DateTime.MinValue; // For "Latest Modified Collisions Only"
        var folders = BrainFolders.ForBrain(manager.BrainId);

        foreach (var thought in mergedThoughts)
        {
            // Names and labels are gathered in merge order; the labels are appended after all the
            // names.
            name = AppendName(name, thought.Name);
            label = AppendName(label, thought.Label);
        }

        if (!string.IsNullOrEmpty(label))
        {
            name = name + DecodeString("û®", "") + label;
        }

        // The Thought is created with no relation and empty ids, so it starts unlinked. Its links
        // are added only after every old Thought has been walked.
        var createResult = CreateThought(manager, name, RelationType.NoValue, ThoughtKind.Normal, Guid.Empty, Guid.Empty, false, true);
        Thought mergedThought = null;

        // If creation fails, the error is logged and returned, and nothing has been merged or
        // deleted yet.
        if (createResult.Succeeded())
        {
            mergedThought = createResult.Thoughts.First();
        }
        else
        {
            Log.Error(Strings.Invariant.Format(DecodeString("", "\u0092ð73\u0089º") + $"{createResult.Errors}"), 2571);
            result.Errors.AddRange(createResult.Errors);
            return result;
        }

        Log.Info(Strings.Invariant.Format(
            DecodeString("ÝòìÂÅÝÝá", "") + $"{mergedThoughts.Count}" +
            DecodeString("\u0015h+%$?7\u0012\u001ET\u0012ìýÿ·ðÀÛ\u0093î©§º±µ\u0090Ë", "Ýz½\u001FR\u00ADØâ") + $"{mergedThought.Id}"), 2575);
        foreach (var thought in mergedThoughts)
        {
            var attachments = GetAttachments(manager.BrainId, thought.Id, thought.EntityKind).Data.Attachments;
            var events = GetCalendarEvents(manager.BrainId, thought.Id, true).CalendarEvents;
            var folder = "";
            // Content goes to the notes folder when the Thought keeps its notes as a file, and to
            // the content folder otherwise. Each call returns the notes built so far, which the
            // next Thought's call extends.
            if (attachments.Any(attachment => attachment.IsNotes && attachment.Type == AttachmentType.NotesFile))
            {
                folder = folders.GetNotesFolder(thought.Id);
            }
            else
            {
                folder = folders.GetContentFolder(thought.Id);
            }
            notes = MergeContent(manager, thought.Id, mergedThought.Id, thought.EntityKind, mergedThought.EntityKind,
                attachments, events, pendingAttachments, getNotes, notes, new List<string> { folder }, false);
        }

        // Carries a link of a merged Thought over to the merged Thought, joining it with a link already carried over to the same Thought.
        void MergeLink(Thought linkedThought, Link link, List<Guid> addedIds, Action<Guid> onCollision)
        {
            // Link notes are read before the duplicate check below, from the notes callback for a
            // notes file or from storage otherwise.
            var attachments = GetAttachments(manager.BrainId, link.Id, link.EntityKind).Data.Attachments;
            var events = GetCalendarEvents(manager.BrainId, link.Id, true).CalendarEvents;
            var linkNote = "";
            var folder = folders.GetContentFolder(link.Id);
            var notesAttachment = attachments.FirstOrDefault(attachment => attachment.IsNotes);
            if (notesAttachment != null)
            {
                if (notesAttachment.Type == AttachmentType.NotesFile)
                {
                    linkNote = getNotes.Invoke(link.Id);
                    folder = folders.GetNotesFolder(link.Id);
                }
                else
                {
                    linkNote = GetNotes(manager.BrainId, link.Id, link.EntityKind).Notes;
                }
            }

            // A link joining two merged Thoughts is met once from each end. After the first visit
            // records its id, the second visit stops here.
            if (mergedLinkIds.Contains(link.Id))
            {
                return;
            }

            // Such a link would point the new Thought at itself. Only its content is kept, and no
            // pending attachments are collected for it.
            if (mergedThoughts.Contains(linkedThought))
            {
                // A link between two of the merged Thoughts: keep only its content.
                notes = MergeContent(manager, link.Id, mergedThought.Id, link.EntityKind, mergedThought.EntityKind,
                    attachments, events, null, getNotes, notes, new List<string> { folder }, false);
                mergedLinkIds.Add(link.Id);
                return;
            }

            // Searches for an already collected link between this outside Thought and any merged
            // Thought, whichever end it is stored on. For example, if A and B are merged and X is
            // a parent of both, B's link to X finds A's link to X.
            var existingLink = linkAttachments.Keys.FirstOrDefault(other =>
                other.ThoughtIdA == linkedThought.Id && mergedThoughts.Exists(thought => thought.Id == other.ThoughtIdB) ||
                other.ThoughtIdB == linkedThought.Id && mergedThoughts.Exists(thought => thought.Id == other.ThoughtIdA));
            // First sighting: the outside Thought joins the caller's list, and the link becomes
            // the key that later collisions extend.
            if (existingLink == null)
            {
                addedIds.Add(linkedThought.Id);
                linkAttachments.Add(link, GetAttachments(manager.BrainId, link.Id, Attachment.SourceKind.Link).Data.Attachments);
                linkEvents.Add(link.Id, events);
                linkNotes.Add(link.Id, linkNote);
                linkFolders.Add(link.Id, new List<string> { folder });
            }
            else
            {
                latestModified = latestModified == DateTime.MinValue ? existingLink.ModificationDateTime : latestModified;
                // Style is copied only from a link newer than the reference time. The link that
                // was kept still owns all the merged content.
                if (link.ModificationDateTime > latestModified)
                {
                    existingLink.Thickness = link.Thickness;
                    existingLink.Color = link.Color;
                    existingLink.Direction = link.Direction;
                }

                // A type chosen by the caller for this outside Thought replaces whatever type the
                // kept link had.
                if (linkTypeIds.ContainsKey(linkedThought.Id))
                {
                    existingLink.TypeId = linkTypeIds[linkedThought.Id];
                }

                // Lets the relation being walked decide how the outside Thought ends up linked.
                // Notes, folders, attachments and events of the duplicate are then added to the
                // kept link's entries.
                onCollision?.Invoke(linkedThought.Id);
                MergeLinkNotes(manager, link, existingLink, linkNote, mergedLinkNotes, linkNotes, getNotes);
                linkFolders[existingLink.Id].Add(folder);
                linkAttachments[existingLink].AddRange(GetAttachments(manager.BrainId, link.Id, link.EntityKind).Data.Attachments);
                linkEvents[existingLink.Id].AddRange(events);
            }
        }

        foreach (var thought in mergedThoughts)
        {
            // Each old Thought's neighbours are visited in this order: parents, children, jumps,
            // tags. This order decides which relation is recorded first and which one collides.
            var graph = GetGraph(manager.BrainId, thought.Id, true, true, false, true).Data;
            foreach (var parentThought in graph.Parents)
            {
                // Type Thoughts are skipped as parents; the merged Thought gets a type only from
                // the template.
                if (parentThought.Kind != ThoughtKind.Type)
                {
                    var link = graph.Links.FirstOrDefault(other =>
                        other.ThoughtIdA == parentThought.Id && other.ThoughtIdB == thought.Id);
                    MergeLink(parentThought, link, parentIds, null);
                }
            }

            foreach (var childThought in graph.Children)
            {
                var link = graph.Links.FirstOrDefault(other =>
                    other.ThoughtIdA == thought.Id && other.ThoughtIdB == childThought.Id);
                // On a collision a child relation wins. The id is added as a child and removed
                // from the jump and parent lists.
                MergeLink(childThought, link, childIds, id =>
                {
                    childIds.Add(id);
                    jumpIds.Remove(id);
                    parentIds.Remove(id);
                });
            }

            foreach (var jumpThought in graph.Jumps)
            {
                var link = graph.Links.FirstOrDefault(other =>
                    other.ThoughtIdA == jumpThought.Id && other.ThoughtIdB == thought.Id ||
                    other.ThoughtIdA == thought.Id && other.ThoughtIdB == jumpThought.Id);
                // On a collision a jump replaces a parent: for example, X a parent of A and a jump
                // of B ends up in jumpIds only. A child that collides stays a child.
                MergeLink(jumpThought, link, jumpIds, id =>
                {
                    if (parentIds.Contains(id))
                    {
                        jumpIds.Add(id);
                        parentIds.Remove(id);
                    }
                });
            }

            foreach (var tagThought in graph.Tags)
            {
                var link = graph.Links.FirstOrDefault(other =>
                    other.ThoughtIdA == tagThought.Id && other.ThoughtIdB == thought.Id);
                // Tags are linked as parents, and a collision leaves the earlier relation
                // unchanged.
                MergeLink(tagThought, link, parentIds, null);
            }

            // Pinning any one of the old Thoughts pins the merged one.
            if (GetPinnedThoughts(manager.BrainId).Item.Contains(thought.Id))
            {
                wasPinned = true;
            }
        }

        // Take type, icon and colours from the template Thought.
        if (templateThoughtId != Guid.Empty && GetThought(manager.BrainId, templateThoughtId).Thought != null)
        {
            var templateThought = GetThought(manager.BrainId, templateThoughtId).Thought;
            if (templateThought.TypeId.HasValue)
            {
                mergedThought.TypeId = templateThought.TypeId;
                // Adding the type id to parentIds links the merged Thought under its type Thought.
                parentIds.Add(templateThought.TypeId.Value);
            }

            // An attachment icon on the template is copied by uploading its file. Otherwise any
            // attachment icon already on the merged Thought is removed, so the icon matches the
            // template.
            if (templateThought.IconInfo.Source == IconSource.Attachment)
            {
                var icon = GetAttachments(manager.BrainId, templateThought.Id, Attachment.SourceKind.Thought).Data.Attachments
                    .FirstOrDefault(attachment => attachment.Type == AttachmentType.Icon);
                if (icon != null)
                {
                    using (var iconStream = File.OpenRead(BrainFolders.ForBrain(manager.BrainId).GetAttachmentPath(icon)))
                    {
                        UploadIcon(manager, mergedThought.Id, iconStream);
                    }
                }
            }
            else if (mergedThought.IconInfo.Source == IconSource.Attachment)
            {
                var icon = GetAttachments(manager.BrainId, mergedThought.Id, Attachment.SourceKind.Thought).Data.Attachments
                    .FirstOrDefault(attachment => attachment.Type == AttachmentType.Icon);
                if (icon != null)
                {
                    DeleteAttachment(manager, icon.Id, true);
                }
            }

            mergedThought.ForegroundColor = templateThought.ForegroundColor;
            mergedThought.BackgroundColor = templateThought.BackgroundColor;
        }

        if (wasPinned)
        {
            // The pins Thought is created if the brain has none yet, before the merged Thought is
            // linked to it as a child.
            var pinsThought = manager.Context.Find<Thought>(PinsThought.GetId(manager.Brain));
            if (pinsThought == null)
            {
                pinsThought = PinsThought.Create(manager.Brain);
                manager.Context.Add<Thought>(pinsThought);
            }

            var pinResult = LinkThoughts(manager, pinsThought, new List<Thought> { mergedThought }, RelationType.Child, false,
                linkAttachments, linkEvents, linkNotes, linkFolders, null);
            if (pinResult.HasErrors())
            {
                Log.Error(Strings.Invariant.Format(DecodeString("¶\u0088pfb7}WIRN(&(v\r\r\u0005R\u001Fïõ®óõÍËÝ\u0098Ò£¿³¾\u0086É¤\u009F\u0091sj|o\u000C\t", "") + $"{pinResult.Errors}"), 2864);
            }

            manager.Repository.SaveChanges();
        }

        // If any merged Thought has ACType 1, the merged Thought gets ACType 1 too.
        if (mergedThoughts.Any(thought => thought.ACType == 1))
        {
            mergedThought.ACType = 1;
        }

        // If any old Thought was forgotten, the merged Thought is marked forgotten at the time of
        // the merge.
        if (mergedThoughts.Any(thought => thought.ForgottenDateTime.HasValue))
        {
            mergedThought.ForgottenDateTime = DateTime.UtcNow;
        }

        // Each relation passes the same collected maps to LinkThoughts. Link errors are logged and
        // do not stop the merge or reach the returned result.
        var parentResult = LinkThoughts(manager, mergedThought.Id, parentIds, RelationType.Parent, false,
            linkAttachments, linkEvents, linkNotes, linkFolders, null);
        if (parentResult.HasErrors())
        {
            Log.Error(Strings.Invariant.Format(DecodeString("", "£´vVÝ°z8s\u0008µ") + $"{mergedThought.Id}" +
                DecodeString("~w", "") + $"{parentResult.Errors}"), 2880);
        }

        var childResult = LinkThoughts(manager, mergedThought.Id, childIds, RelationType.Child, false,
            linkAttachments, linkEvents, linkNotes, linkFolders, null);
        if (childResult.HasErrors())
        {
            Log.Error(Strings.Invariant.Format(DecodeString("ÉáèÎÚ\u008FÕÏ¡ª¦°\u008E\u0080Î¹\u0095j`2mO\u0007A[Yc%#x2\t\u001F\u0011[Ááùûú×ÉÝ\u009A\u0095\u00A0\u00A0£º\u008C\u009F\u0081Ùgg}6", "") + $"{mergedThought.Id}" +
                DecodeString("¸½", "") + $"{childResult.Errors}"), 2884);
        }

        var jumpResult = LinkThoughts(manager, mergedThought.Id, jumpIds, RelationType.Jump, false,
            linkAttachments, linkEvents, linkNotes, linkFolders, null);
        if (jumpResult.HasErrors())
        {
            Log.Error(Strings.Invariant.Format(DecodeString("¾qx~j?E_QZ6 >0~)\u0005\u001D\u0011¡üà¶òÊÎ\u0092Ö²ç£º®\u0086Ê»\u008Dmw.AtL_VPK5m24\u0010I", "\u0004\u0019&¸a") + $"{mergedThought.Id}" +
                DecodeString("\u000F\u0008", "çÚ\u000CR-{J\u009Aë") + $"{jumpResult.Errors}"), 2888);
        }

        // Deletes every id the caller passed, including any that were not found, only after all
        // links have been recreated on the merged Thought.
        DeleteThoughts(manager, thoughtIds.ToList());
        manager.Repository.MarkModified(new[] { mergedThought.Id });
        // On success the result holds just the merged Thought.
        result.Thoughts.Add(mergedThought);
        if (result.HasErrors())
        {
            Log.Warn(Strings.Invariant.Format(result.Errors.ToString()), 2899);
        }

        return result;
    }
}
