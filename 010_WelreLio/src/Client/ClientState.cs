/*
 * Reacts to a finished related-thoughts load. Stale models are dropped. Auto-update models only
 * push related thoughts to the graph listener and refresh relevance caches. Other models reload
 * the graph's related data, history and selection, and optionally focus. When the current thought
 * or its parent is marked removed, the back history is unwound to a usable thought, or to the
 * root, which is then selected; otherwise the current thought is reloaded and the view reset. It
 * also resolves the active collection through the client collections lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client.Navigation;
using WelreLio.Client.Relevance;
using WelreLio.Core;
using WelreLio.Core.Collections;
using WelreLio.Core.Models;

namespace WelreLio.Client
{
    public abstract partial class ClientState
    {
        /// <summary>
        /// Routes encoded literals through the shared string table decoder with the given key.
        /// </summary>
        private static string Unscramble(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        public void InvokeNewRelatedLoaded(RelatedThoughtsModel model)
        {
            // Results from a model that is no longer current are discarded without touching the
            // graph or selection.
            if (!model.IsCurrent())
            {
                return;
            }
            // In the auto-update path only the listener and relevance cache change; history,
            // selection and focus are left alone, and the method returns even when Graph is null.
            if (model.AutoUpdate)
            {
                if (Graph != null)
                {
                    Graph.Listener?.LoadRelated(model.CollectionGuid, model.RelatedThoughts);
                    foreach (Guid id in model.RelatedThoughts)
                    {
                        ThoughtState.Kind kind = GetThoughtKind(id);
                        var notesResult = LoadThoughtNotes(id, kind, false, false, false, Unscramble("ÁùéÁØ", "\u0099_ô¡T·´"));
                        // Thoughts whose notes did not load are skipped, so the cache is only
                        // written with real note data.
                        if (notesResult.HasData())
                        {
                            ThoughtRelevanceCalculator.UpdateCache(GraphId, id, kind, notesResult.Notes);
                        }
                    }
                }
                return;
            }
            IEnumerable<Guid> thoughtIds = from a in model.Entries
                                           where Graph.Contains(a.Id)
                                           select a.Id;
            Graph.LoadRelatedForCollection(thoughtIds, false, true);
            // Entries flagged AwaitIndex go through LoadRelatedAndWait separately from the plain
            // reload above.
            IEnumerable<Guid> awaitIds = from a in model.Entries
                                         where a.AwaitIndex
                                         select a.Id;
            Graph.LoadRelatedAndWait(awaitIds);
            if (model.UpdateIndex)
            {
                Graph.UpdateIndexWithNewCollection(true);
            }

            var current = CurrentThought;
            if (current != null)
            {
                // Union drops duplicates, so a thought present in both back and forward history is
                // loaded once.
                List<Guid> historyIds = BackHistory.GetIds().Union(ForwardHistory.GetIds()).ToList();
                var loaded = LoadThoughts(historyIds, KeepSelection);
                ThoughtLog.Record(loaded.Thoughts);
                var filter = ActiveFilter;
                // The current thought is excluded here; it is handled by the selection logic
                // further down.
                foreach (Guid id in model.Entries.Where(a => a.Id != current.Id).Select(a => a.Id).ToArray())
                {
                    // A null filter accepts every entry.
                    if (filter == null || filter.Accepts(new Guid[] { id }))
                    {
                        // A ThoughtRelevantException for one entry is swallowed so the remaining
                        // entries still load.
                        try
                        {
                            LoadThoughtSelect(id, false, false);
                        }
                        catch (ThoughtRelevantException)
                        {
                        }
                    }
                }
                IEnumerable<Guid> pendingIds = from a in model.PendingEntries
                                               where !a.IsRemoved
                                               select a.Id;
                GetIndexedSelectResults(pendingIds);
                if (model.FocusCollection)
                {
                    Comm.FocusReload = IndexorData.CollectionId;
                    UpdateFocusData();
                }
                if (Graph.SelectedThoughtId.HasValue && Graph.SelectedThoughtId != current.Id)
                {
                    // A parent change only counts under the CollectionParentSiblings path; a child
                    // of the current thought under another path does not trigger LoadRelatedFor.
                    bool parentChanged = model.Entries.Count(a => a.ParentId == current.Id) != 0 && model.SelectPath == ThoughtSelectPath.CollectionParentSiblings;
                    bool selectedChanged = model.Entries.Count(a => a.Id == current.Id) != 0;
                    if (parentChanged || selectedChanged)
                    {
                        Graph.LoadRelatedFor(current);
                    }
                }
                bool parentRemoved = model.Entries.Any(a => a.ParentId == current.Id && a.IsRemoved) && model.SelectPath == ThoughtSelectPath.CollectionParentSiblings;
                bool selectedRemoved = model.Entries.Any(a => a.Id == current.Id && a.IsRemoved);
                List<Guid> removedPending = model.PendingEntries.Where(a => a.IsRemoved).Select(a => a.Id).ToList();
                List<Guid> removedEntries = model.Entries.Where(a => a.IsRemoved).Select(a => a.Id).ToList();
                // Removed entries are reported as Related changes and removed pending entries as
                // Pending changes, in a single batch to the listener.
                if (removedPending.Any() || removedEntries.Any())
                {
                    List<NavigationChange> changes = new List<NavigationChange>();
                    foreach (Guid id in removedEntries)
                    {
                        changes.Add(new NavigationChange(id, ThoughtState.Kind.Related, ChangeReason.Removed));
                    }
                    foreach (Guid id in removedPending)
                    {
                        changes.Add(new NavigationChange(id, ThoughtState.Kind.Pending, ChangeReason.Removed));
                    }
                    Graph.Listener?.AddItems(changes);
                }
                if (selectedRemoved)
                {
                    Guid? previousId;
                    // Each pass pops BackHistory and peeks the next id, skipping thoughts that
                    // fail to load or appear in the model's entries. For example, with history A,
                    // B, current and B in the entries: pop gives B, rejected; pop again gives A,
                    // selected. An empty history yields null and the root is selected.
                    do
                    {
                        BackHistory.Pop();
                        previousId = BackHistory.Peek();
                    }
                    while (previousId.HasValue && (!GetThought(previousId.Value).HasData() || model.Entries.Count(a => a.Id == previousId) != 0));
                    Select(previousId ?? Comm.RootId, true, null);
                }
                else if (parentRemoved && !KeepSelection)
                {
                    Guid? previousId;
                    // Same unwinding, but it rejects thoughts with a ForgottenDateTime instead of
                    // model entries, and runs only when KeepSelection is false.
                    do
                    {
                        BackHistory.Pop();
                        previousId = BackHistory.Peek();
                    }
                    while (previousId.HasValue && (!GetThought(previousId.Value).HasData() || GetThought(previousId.Value).Thought.ForgottenDateTime.HasValue));
                    Select(previousId ?? Comm.RootId, true, null);
                }
                else
                {
                    var selectResult = LoadThoughtSelect(current.Id, true, false);
                    // The current thought is deselected in the model when it is not included, a
                    // filter exists, and its loaded data fails that filter.
                    if (!model.IncludesThought(current.Id) && filter != null && selectResult.HasData() && !filter.Matches(selectResult.Data))
                    {
                        model.SetSelection(current.Id, false);
                    }
                    if (Graph != null)
                    {
                        // The notified flag makes the listener get either LoadRelated or Refresh
                        // after ResetView, never both.
                        bool notified = false;
                        if (model.ReloadRelated)
                        {
                            Graph.Listener?.LoadRelated(model.CollectionGuid, model.RelatedThoughts);
                            notified = true;
                        }
                        Graph.ResetView();
                        if (!notified)
                        {
                            Graph.Listener?.Refresh();
                        }
                    }
                }
                // This runs after whichever selection branch ran, but only when there was a
                // current thought.
                SelectThoughtStable(false);
            }
        }

        public GraphCollection GetActiveCollection()
        {
            // Looks up the collection keyed by Comm.ActiveCollection and returns its Item.
            return ClientCollections.Instance_Get(Comm.ActiveCollection).Item;
        }
    }
}
