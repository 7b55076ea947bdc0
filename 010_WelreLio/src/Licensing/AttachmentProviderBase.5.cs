/*
 * Applies a synchronization change set to the open view and to the navigation history. A
 * notes-only change set notifies the view and republishes each note that resolves. Any other
 * change set refreshes and forgets thoughts in the view. When a current entity exists, it reloads
 * history and cached thoughts, reapplies link and layout changes, and decides where navigation
 * should land. An ItemFilter carries the owner and the current entity that the LINQ predicates
 * test against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Layout.Forces;

namespace WelreLio.Licensing
{
    public abstract partial class AttachmentProviderBase
    {
        /// <summary>
        /// Delegates to the shared string table's Decode, using the given key.
        /// </summary>
        private static string Decrypt(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns at once on an invalid change set. OnSyncCompleted runs only on the non-notes
        /// path, and only when a current entity exists.
        /// </summary>
        public void Synchronize(ThoughtNode.ChangeSet changes)
        {
            ItemFilter filter = new ItemFilter();
            filter.Owner = this;
            if (!changes.IsValid()) { return; }

            if (changes.IsNotesOnly)
            {
                // With no view, the notes-only path does nothing, but it still returns before any
                // other step.
                if (View != null)
                {
                    View.Notifier?.NotesChanged(changes.Origin, changes.ChangedNoteIds);
                    foreach (Guid thoughtId in changes.ChangedNoteIds)
                    {
                        ThoughtNode.ConnectionStatus.Account.ChangeAction kind = GetAttachmentKind(thoughtId);
                        // Only notes that resolve successfully are published, each under the kind
                        // found for its thought.
                        ThoughtNode.Maybe.NoteResult note = ResolveNote(thoughtId, kind, false, false, false, Decrypt("ÞøêÀß", "ÄÛ\u0083lºË%ü"));
                        if (note.Succeeded())
                        {
                            Plugins.NotePublisher.Publish(BrainId, thoughtId, kind, note.Notes);
                        }
                    }
                }
                return;
            }

            // Update the known thoughts
            IEnumerable<Guid> refreshIds = changes.Attachments.Where(filter.IsInList).Select(CachedDelegates.Shared.GetRecordId);
            View?.RefreshThoughts(refreshIds, false, true);
            IEnumerable<Guid> forgetIds = changes.Attachments.Where(CachedDelegates.Shared.IsPending).Select(CachedDelegates.Shared.GetRecordKey);
            View?.ForgetThoughts(forgetIds);

            if (changes.RequiresRefresh)
            {
                View?.SetDirty(true);
            }

            // Link is set only here, so the refresh and forget queries above ran on a filter
            // holding just its Owner.
            filter.Link = CurrentEntity;
            if (filter.Link != null)
            {
                // Union drops duplicates, so an id that is both in history and in the cache is
                // loaded once.
                List<Guid> ids = ThoughtTracker.GetHistory().Union(ThoughtCache.GetCachedIds()).ToList();
                ThoughtNode.Maybe.ThoughtGroup group = LoadThoughts(ids, IsPreview);
                ThoughtLoader.Register(group.Thoughts);
                ThoughtNode.ConnectionStatus.LayoutTypes.LayoutResult layout = CurrentLayout;

                // ToArray runs the query once, before any record is loaded.
                foreach (Guid ownerId in changes.Attachments.Where(filter.HasOtherOwner).Select(CachedDelegates.Shared.GetEntryId).ToArray())
                {
                    // Only owners already in the current layout are reloaded. With a null layout,
                    // none are.
                    if (layout != null && layout.ContainsAny(new Guid[] { ownerId }))
                    {
                        // A failed load is swallowed so that the remaining owners still load.
                        try
                        {
                            LoadRecord(ownerId, false, false);
                        }
                        catch (ThoughtNode.LoadException)
                        {
                            // The thought failed to load
                        }
                    }
                }

                IEnumerable<Guid> linkIds = changes.Links.Where(CachedDelegates.Shared.IsNotPending).Select(CachedDelegates.Shared.GetLinkId);
                ApplyLinkChanges(linkIds);
                if (changes.LayoutChanged)
                {
                    Source.LayoutSettings = Context.LayoutSettings;
                    ApplyLayoutSettings();
                }

                Guid? selectedId = View?.SelectedThoughtId;
                if (selectedId.HasValue)
                {
                    selectedId = View.SelectedThoughtId;
                    if (selectedId != filter.Link.Id)
                    {
                        // An owner match counts only in ThoughtPath mode. A linked-owner match
                        // counts in any mode.
                        bool matchesOwner = changes.Attachments.Count(filter.MatchesOwner) != 0 && changes.Mode == ThoughtNode.ConnectionStatus.ViewMode.ThoughtPath;
                        bool matchesLinkedOwner = changes.Attachments.Count(filter.MatchesLinkedOwner) != 0;
                        if (matchesOwner || matchesLinkedOwner)
                        {
                            View?.UpdateThought(filter.Link);
                        }
                    }
                }

                bool currentForgotten = changes.Attachments.Any(filter.IsOwnerForgotten) && changes.Mode == ThoughtNode.ConnectionStatus.ViewMode.ThoughtPath;
                bool currentDeleted = changes.Attachments.Any(filter.IsOwnerDeleted);
                List<Guid> linkedIds = changes.Links.Where(CachedDelegates.Shared.IsLinked).Select(CachedDelegates.Shared.GetTargetId).ToList();
                List<Guid> markedIds = changes.Attachments.Where(CachedDelegates.Shared.IsMarked).Select(CachedDelegates.Shared.GetSourceId).ToList();
                if (linkedIds.Any() || markedIds.Any())
                {
                    // Marked ids are added first as Updated, then linked ids as Relinked, and all
                    // are sent in a single Notify call.
                    List<ChangeNotice> notices = new List<ChangeNotice>();
                    foreach (Guid markedId in markedIds)
                    {
                        notices.Add(new ChangeNotice(markedId, ThoughtNode.ConnectionStatus.Account.ChangeAction.Updated, NoticeOrigin.Sync));
                    }
                    foreach (Guid linkedId in linkedIds)
                    {
                        notices.Add(new ChangeNotice(linkedId, ThoughtNode.ConnectionStatus.Account.ChangeAction.Relinked, NoticeOrigin.Sync));
                    }
                    View?.Notifier?.Notify(notices);
                }

                // Deletion of the current thought takes precedence over its being forgotten.
                if (currentDeleted)
                {
                    SyncCursor cursor = new SyncCursor();
                    // Steps back through history, skipping ids that FindThought cannot resolve. It
                    // stops at an empty history or at an id that no attachment matches. Example:
                    // with history A, B and a deleted current thought, it steps to B; if B matches
                    // a changed attachment, it goes on to A and opens A.
                    while (true)
                    {
                        ThoughtTracker.GoBack();
                        cursor.CurrentId = ThoughtTracker.CurrentThoughtId();
                        if (cursor.CurrentId.HasValue && !FindThought(cursor.CurrentId.Value).Succeeded())
                        {
                            continue;
                        }
                        if (!cursor.CurrentId.HasValue || changes.Attachments.Count(cursor.MatchesCurrent) == 0)
                        {
                            break;
                        }
                    }
                    // Falls back to the home thought when history ran out.
                    OpenThought(cursor.CurrentId ?? Source.HomeThoughtId, true, null);
                }
                else if (currentForgotten && !IsPreview)
                {
                    // Walks back until a resolvable thought has no ForgottenDateTime, or until
                    // history is empty.
                    Guid? previousId;
                    while (true)
                    {
                        ThoughtTracker.GoBack();
                        previousId = ThoughtTracker.CurrentThoughtId();
                        if (previousId.HasValue && !FindThought(previousId.Value).Succeeded())
                        {
                            continue;
                        }
                        if (!previousId.HasValue)
                        {
                            break;
                        }
                        // FindThought is called again here for the id already checked on the line
                        // above.
                        if (!FindThought(previousId.Value).Thought.ForgottenDateTime.HasValue)
                        {
                            break;
                        }
                    }
                    OpenThought(previousId ?? Source.HomeThoughtId, true, null);
                }
                else
                {
                    ThoughtNode.Maybe.AsyncLoad load = LoadRecord(filter.Link.Id, true, false);
                    // When the loaded data falls outside the layout and the change set does not
                    // already hold the current thought, a reload of it is queued.
                    if (!changes.HasThought(filter.Link.Id) && layout != null && load.Succeeded() && !layout.Includes(load.Data))
                    {
                        changes.QueueReload(filter.Link.Id, false);
                    }
                    if (View != null)
                    {
                        // The view gets either NotesChanged or Refresh after RefreshLayout, never
                        // both. The flag is set even when Notifier is null.
                        bool notified = false;
                        if (changes.HasNoteChanges)
                        {
                            View.Notifier?.NotesChanged(changes.Origin, changes.ChangedNoteIds);
                            notified = true;
                        }
                        View.RefreshLayout();
                        if (!notified)
                        {
                            View.Notifier?.Refresh();
                        }
                    }
                }
                OnSyncCompleted(false);
            }
        }

        /// <summary>
        /// Loads the state stored under Source.StateId and returns its Item.
        /// </summary>
        public ThoughtNode.StateModel.BrainState GetState() => Repository.LoadState(Source.StateId).Item;
    }
}
