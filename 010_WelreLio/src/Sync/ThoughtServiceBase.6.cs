/*
 * Applies a sync result to the open brain view. A notes-only result just refreshes the changed
 * items and reloads their notes into the note index. Any other result removes, forgets and expands
 * thoughts and reloads the tab's history and pinned thoughts. When a label is active, it also
 * updates the active thought, status markers and navigation, then rebuilds the display.
 * BrainFilter predicates are shared across these steps, and its Node is set partway through, so
 * predicates evaluated before that point see no Node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using WelreLio.Model;

namespace WelreLio.Sync
{
    public abstract partial class ThoughtServiceBase
    {
        public void ApplySyncResult(SyncResult result)
        {
            BrainFilter filter = new BrainFilter();
            filter.Owner = this;
            // An invalid result returns here with nothing applied, not even SetBusy(false).
            if (!result.IsValid())
            {
                return;
            }
            // The notes-only path returns before any thought handling, and does nothing at all
            // when no brain is open.
            if (result.IsNotesOnly)
            {
                if (CurrentBrain != null)
                {
                    CurrentBrain.Display?.RefreshItems(result.ChangedThoughtIds, result.ChangedNoteIds);
                    foreach (Guid noteId in result.ChangedNoteIds)
                    {
                        BrainModels.Attachment.CalendarQuery sourceKind = DetermineSourceKind(noteId);
                        Result.NotesResult notes = LoadNotes(noteId, sourceKind, false, false, false, DecodeText("ó«¿·ª", "1uá5~3Ü2ÅwB"));
                        // A failed load is skipped, so the index keeps that note's previous
                        // entries.
                        if (notes.IsSuccess())
                        {
                            NoteIndex.Instance.UpdateNotes(OwnerId, noteId, sourceKind, notes.Notes);
                        }
                    }
                }

                return;
            }
            // Where and Select are deferred, so the filter predicate runs only when RemoveThoughts
            // enumerates the sequence, and that happens before filter.Node is assigned.
            var removedIds = result.ChangedThoughts.Where(new Func<Thought, bool>(filter.ContainsId)).Select((x) => x.Thought.Id);
            CurrentBrain?.RemoveThoughts(removedIds, false, true);
            // Picks thoughts that have a forgotten timestamp and Forget set to true.
            var forgottenIds = result.ChangedThoughts.Where((Thought x) =>
                    x.Thought.ForgottenDateTime.HasValue && x.Thought.Forget == true).
                Select((x) => x.Thought.Id);
            CurrentBrain?.ForgetThoughts(forgottenIds);
            if (result.RequiresReload)
            {
                CurrentBrain?.Invalidate(true);
            }
            // Everything below depends on this label: with no active label, the view is not
            // updated and SetBusy(false) is not reached.
            filter.Node = ActiveBrainLabel;
            if (filter.Node != null)
            {
                // Union drops duplicates, so a thought that is both in history and pinned is
                // selected once.
                List<Guid> visibleIds = TabStatus.GetHistoryIds().Union(TabMode.GetPinnedIds()).ToList();
                Result.ThoughtGraph graph = SelectThoughts(visibleIds, IsConnected2);
                Tab.UpdateThoughts(graph.Thoughts);
                BrainModels.Cache.Snapshot brainCache = ActiveBrainRef;
                // ToArray fixes the id list before the loop. Only ids already in the cache
                // snapshot are reloaded, and a ThoughtNotFoundException is swallowed so one
                // vanished thought does not stop the rest.
                foreach (Guid thoughtId in result.ChangedThoughts.Where(new Func<Thought, bool>(filter.IsOtherId)).Select((x) =>
                             x.Thought.Id).ToArray())
                {
                    if (brainCache.ContainsAll(new Guid[] { thoughtId }))
                    {
                        try
                        {
                            GetBelleRen(thoughtId, false, false);
                        }
                        catch (ThoughtNotFoundException)
                        {
                        }
                    }
                }

                // Expands created thoughts that carry a deletion timestamp, have ToDelete true and
                // have Flags equal to 1.
                IEnumerable<Guid> createdIds = result.CreatedThoughts.Where((Thought x) =>
                        x.Thought.DeletionDateTime.HasValue && x.Thought.ToDelete == true && x.Thought.Flags == 1)
                    .Select((x) => x.Thought.Id);
                ExpandThoughts(createdIds);
                if (result.RootChanged)
                {
                    // The new root is read from the active node, so GetRootBrain afterwards looks
                    // up the new root.
                    Context.RootId = ActiveNode.HomeThoughtId;
                    RaiseTabNameChanged();
                }

                {
                    Guid? activeId =
                        CurrentBrain?.ActiveThoughtId;
                    if (activeId.HasValue)
                    {
                        activeId = CurrentBrain.ActiveThoughtId;
                        Guid nodeId = ((BrainModels.Thought) filter.Node).Id;
                        // activeId always has a value here, so this test reduces to the active
                        // thought differing from the label's thought.
                        if (activeId.HasValue ? activeId.GetValueOrDefault() != nodeId : true)
                        {
                            // A removal resets the active thought only when it came from a remote
                            // origin; a forget resets it from any origin.
                            bool removedActive = result.ChangedThoughts.Count(new Func<Thought, bool>(filter.MatchesNullableId)) != 0 &&
                                result.Origin == BrainModels.ChangeOrigin.Remote;
                            bool forgottenActive = result.ChangedThoughts.Count(new Func<Thought, bool>(filter.MatchesNullableIdReversed)) != 0;
                            if (removedActive || forgottenActive)
                            {
                                CurrentBrain.ResetActive(filter.Node);
                            }
                        }
                    }

                    bool removedShown = result.ChangedThoughts.Any(new Func<Thought, bool>(filter.IdEquals)) &&
                        result.Origin == BrainModels.ChangeOrigin.Remote;
                    bool forgottenShown = result.ChangedThoughts.Any(new Func<Thought, bool>(filter.IsIdEqualWhenSet));
                    // Created thoughts with Flags 1 are marked DetachedChildren and changed
                    // thoughts with Flags 2 are marked Forgotten. Forgotten entries are added to
                    // the list first.
                    List<Guid> detachedIds = result.CreatedThoughts.Where(new Func<Thought, bool>(
                            (Thought x) => x.Thought.ForgottenDateTime.HasValue && x.Thought.Forget == true &&
                                x.Thought.Flags == 1)).Select((x) => x.Thought.Id)
                        .ToList<Guid>();
                    List<Guid> forgottenChangedIds = result.ChangedThoughts.Where(new Func<Thought, bool>(
                            (Thought x) => x.Thought.ForgottenDateTime.HasValue && x.Thought.Forget == true &&
                                x.Thought.Flags == 2)).Select((x) => x.Thought.Id)
                        .ToList<Guid>();
                    if (detachedIds.Any<Guid>() || forgottenChangedIds.Any<Guid>())
                    {
                        List<StatusTracker.StatusChange> statusChanges =
                                new List<StatusTracker.StatusChange>();
                        foreach (Guid changedId in forgottenChangedIds)
                        {
                            statusChanges.Add(new StatusTracker.StatusChange(
                                changedId, BrainModels.Attachment.CalendarQuery.Forgotten,
                                StatusTracker.ChangeSource.Sync));
                        }

                        foreach (Guid detachedId in detachedIds)
                        {
                            statusChanges.Add(new StatusTracker.StatusChange(
                                detachedId, BrainModels.Attachment.CalendarQuery.DetachedChildren,
                                StatusTracker.ChangeSource.Sync));
                        }

                        CurrentBrain?.Display?.ApplyStatusChanges(statusChanges);
                    }

                    // Walks history backwards, skipping entries whose record lookup fails, and
                    // stops at the first entry that MatchesParentId finds in no changed thought.
                    // For history A, B, C: if B's record fails and A matches no changed thought,
                    // navigation goes to A. An empty history position navigates to HomeId.
                    if (forgottenShown)
                    {
                        ParentIdFilter parentFilter = new ParentIdFilter();
                        while (true)
                        {
                            TabStatus.MoveBack();
                            parentFilter.ParentId = TabStatus.GetCurrentId();
                            if (parentFilter.ParentId.HasValue && !GetThoughtRecord(parentFilter.ParentId.Value).IsSuccess())
                                continue;
                            if (!parentFilter.ParentId.HasValue || result.ChangedThoughts.Count(new Func<Thought, bool>(parentFilter.MatchesParentId)) == 0)
                                break;
                        }

                        activeId = parentFilter.ParentId;
                        NavigateTo(
                            activeId.HasValue ? activeId.GetValueOrDefault() : Context.HomeId, true, null);
                    }
                    else if (removedShown && !IsConnected2)
                    {
                        // Runs when the shown thought was removed remotely and IsConnected2 is
                        // false. It walks back past entries whose record fails or whose thought
                        // has a forgotten timestamp, falling back to HomeId.
                        Guid? previousId;
                        while (true)
                        {
                            TabStatus.MoveBack();
                            previousId = TabStatus.GetCurrentId();
                            if (previousId.HasValue && !GetThoughtRecord(previousId.Value).IsSuccess())
                                continue;
                            if (!previousId.HasValue || !GetThoughtRecord(previousId.Value).Thought.ForgottenDateTime.HasValue)
                                break;
                        }
                        activeId = previousId;
                        NavigateTo(activeId.HasValue ? activeId.GetValueOrDefault() : Context.HomeId, true, null);
                    }
                    else
                    {
                        Result.BelleRenResult link = GetBelleRen(((BrainModels.Thought) filter.Node).Id, true, false);
                        // If the label's thought is not yet in the result, the cache exists, the
                        // lookup succeeded and the cache lacks its link data, the thought is added
                        // as changed so the rebuild covers it.
                        if (!result.ContainsThought(((BrainModels.Thought) filter.Node).Id) && brainCache != null && link.IsSuccess() && !brainCache.ContainsLink(link.Data))
                            result.AddChangedThought(new Guid?(((BrainModels.Thought) filter.Node).Id), false);
                        if (CurrentBrain != null)
                        {
                            var refreshed = false;
                            // Item-level refresh is used when notes changed; otherwise the whole
                            // display is refreshed after Rebuild, so exactly one refresh follows
                            // the rebuild.
                            if (result.HasNoteChanges)
                            {
                                CurrentBrain.Display?.RefreshItems(
                                    result.ChangedThoughtIds,
                                    result.ChangedNoteIds);
                                refreshed = true;
                            }

                            CurrentBrain.Rebuild();
                            if (!refreshed)
                            {
                                CurrentBrain.Display?.Refresh();
                            }
                        }
                    }

                    // Busy is cleared only on this path, after navigation or rebuild has finished.
                    SetBusy(false);
                }
            }
        }

        public BrainRecords.BrainRecord GetRootBrain()
        {
            // Resolves the brain for the current Context.RootId through the repository and returns
            // its Item.
            return Repository.FindBrain(Context.RootId).Item;
        }
    }
}
