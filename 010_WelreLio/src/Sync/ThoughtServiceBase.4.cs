using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Core;
using WelreLio.Sync.Navigation;

namespace WelreLio.Sync
{
    public abstract partial class ThoughtServiceBase
    {
        /// <summary>
        /// Loads the child's link data without siblings and keeps every parent id except
        /// excludedParentId. It then picks the links that run from one of those parents
        /// (ThoughtIdA) to the child (ThoughtIdB), and loads thoughts by the ids taken from those
        /// links. For example, with parents P1 and P2 and excludedParentId P1, only links P2→child
        /// are kept. A failed lookup returns a failed result with a null message list.
        /// </summary>
        public Result.ThoughtResult FindConnection(Guid childId, Guid excludedParentId)
        {
            var by = GetBelleRen(childId, false, false);
            if (!((Result.Checked<Result.LinkResult>)by).IsSuccess())
                return Result.Checked<Result.ThoughtResult>.Fail((List<string>)null);
            var parentIds = by.Data.Parents.Select(parent => ((BrainModels.Thought)parent).Id).Where(id => id != excludedParentId).ToList();
            var @do = by.Data.Links.Where(link => parentIds.Contains(link.ThoughtIdA) && link.ThoughtIdB == childId).Select(link => ((BrainModels.Thought)link).Id).ToList();
            // File event processing stays suspended while the thoughts load, and the using block
            // ends that suspension when LoadThoughts returns.
            using (fileEventProcessor.Suspend(null))
                return LoadThoughts(@do);
        }

        public Result.ThoughtResult LoadThoughts(List<Guid> thoughtIds)
        {
            // The repository read is scoped to OwnerId and runs with file events suspended, as in
            // GetThought below.
            using (fileEventProcessor.Suspend(null))
                return Repository.GetThoughts(OwnerId, thoughtIds);
        }

        public Result.ThoughtResult GetThought(Guid thoughtId)
        {
            using (fileEventProcessor.Suspend(null))
                return Repository.GetThought(OwnerId, thoughtId);
        }

        /// <summary>
        /// A thought target counts only if FindThought finds it and its Kind is not Hidden. A link
        /// target counts only if LoadLink returns a link. Any other entity kind yields false.
        /// </summary>
        public bool HasDisplayableLink(LinkTarget target)
        {
            if (target.EntityKind == BrainModels.Attachment.CalendarQuery.Thought)
            {
                var @as = FindThought(target.EntityId).Thought;
                return @as != null && @as.Kind != BrainModels.ItemKind.Hidden;
            }
            return target.EntityKind == BrainModels.Attachment.CalendarQuery.Link && LoadLink(target.EntityId, true).Link != null;
        }

        public void Detach(BrainModels.IAttachmentSource source)
        {
            // Forwards the source as a Point-origin target, so it follows the same rules as any
            // LinkTarget.
            Detach(new LinkTarget(source.Id, source.EntityKind, LinkOrigin.Point));
        }

        public void Detach(BrainModels.ISearchableEntity entity)
        {
            // Only Link and Thought entities are forwarded; searchable entities of any other kind
            // are ignored.
            if (entity.SearchableEntityType == BrainModels.SearchableEntityKind.Link || entity.SearchableEntityType == BrainModels.SearchableEntityKind.Thought)
                Detach(new LinkTarget(entity.Id, entity.SearchableEntityType, LinkOrigin.Point));
        }

        public void Detach(LinkTarget target)
        {
            // Thought targets go straight to Unlink with remember on. For link targets, a missing
            // link throws LinkNotFoundException and a Floating link is left untouched.
            if (target.EntityKind == BrainModels.Attachment.CalendarQuery.Thought)
                Unlink(target.EntityId, true);
            else if (target.EntityKind == BrainModels.Attachment.CalendarQuery.Link)
            {
                var @as = LoadLink(target.EntityId, true).Link;
                if (@as == null)
                    throw new LinkNotFoundException(target.EntityId);
                if (@as.Kind == BrainModels.LinkKind.Floating)
                    return;
                Guid by;
                // When disconnected or syncing, the target is dropped from CurrentBrain if the
                // ThoughtIdB thought is forgotten (offline) or has ACType 1 (syncing). The
                // show-forgotten or editing flag is then set to match.
                if (!IsConnected2 || IsSyncing)
                {
                    var @do = FindThought(@as.ThoughtIdB).Thought;
                    if (!IsConnected2 && @do.ForgottenDateTime != null)
                    {
                        CurrentBrain.Remove(target);
                        SetShowForgotten(true);
                    }
                    if (IsSyncing && @do.ACType == 1)
                    {
                        CurrentBrain.Remove(target);
                        SetEditing(false);
                    }
                }
                by = @as.Meaning == BrainModels.LinkMeaning.Jump ? @as.ThoughtIdB : @as.ThoughtIdA;
                if (by == ((BrainModels.Thought)ActiveBrainLabel).Id)
                {
                    CurrentBrain.Collapse(target);
                    return;
                }
                // Non-Jump links are removed from CurrentBrain before moving to the other end;
                // Jump links stay in place.
                if (@as.Meaning != BrainModels.LinkMeaning.Jump)
                    CurrentBrain.Remove(target);
                Unlink(by, true);
            }
        }

        public void Unlink(Guid thoughtId, bool remember = true, LinkTarget? origin = null)
        {
            // Stops early when activation is prevented, or when the thought is already the active
            // label and loaded in Tab. A failed link lookup also ends the call silently.
            if (ActivationGuard.IsPrevented())
                return;
            if (ActiveBrainRef != null && ActiveBrainLabel != null && ((BrainModels.Thought)ActiveBrainLabel).Id == thoughtId && Tab.IsLoaded(thoughtId, true))
                return;

            var @as = GetBelleRen(thoughtId, CurrentBrain.IncludeSiblings, false);
            if (!((Result.Checked<Result.LinkResult>)@as).IsSuccess())
                return;
            if (CurrentBrain != null)
            {
                // Without a given origin, a Removal-origin thought target is pushed, then the
                // thought is selected.
                if (origin == null)
                    origin = new LinkTarget(thoughtId, BrainModels.Attachment.CalendarQuery.Thought, LinkOrigin.Removal);
                CurrentBrain.Push(origin);
                CurrentBrain.Select(thoughtId);
            }
            // Changes are applied only in a writable context while brainLookup is online.
            if (!Context.IsReadOnly && !brainLookup.IsOffline)
                ApplyChanges(thoughtId, BrainModels.Attachment.CalendarQuery.Thought);
            // Replaces ActiveBrainRef with the loaded data. Its Root then drives three effects: a
            // forgotten root while disconnected shows forgotten items, an ACType 1 root while
            // syncing ends editing, and remember stores the root id in TabMode.
            ActiveBrainRef = @as.Data;
            if (ActiveBrainRef.Root != null && ActiveBrainRef.Root.ForgottenDateTime != null && !IsConnected2)
                SetShowForgotten(true);
            if (ActiveBrainRef.Root != null && ActiveBrainRef.Root.ACType == 1 && IsSyncing)
                SetEditing(false);
            if (ActiveBrainRef.Root != null && remember)
                TabMode.Remember(((BrainModels.Thought)ActiveBrainRef.Root).Id);
            if (CurrentBrain != null)
            {
                CurrentBrain.Refresh();
                CurrentBrain.FocusOn(thoughtId);
            }
            // Runs after the brain view is refreshed and focused. Busy is cleared before the
            // tab-selected event reports the root's id.
            SetBusy(false);
            OnTabSelected(new ThoughtSelectedArgs(((BrainModels.Thought)ActiveBrainRef.Root).Id, BrainModels.SearchableEntityKind.Thought));
        }

        public void ScheduleRefresh(Guid thoughtId)
        {
            // Runs only when thoughtId differs from TabStatus's current id; RaiseTabNameChanged
            // fires either way.
            if (TabStatus.GetCurrentId() != thoughtId)
            {
                // The background task stamps the current root's activation time, waits 1500 ms,
                // then calls FindByDate. It updates stored activation only if TrackActivation is
                // on. Any exception is logged, not rethrown.
                Task.Run(() =>
                {
                    try
                    {
                        var @as = ActiveBrainRef?.Root;
                        if (@as != null)
                            @as.ActivationDateTime = DateTime.UtcNow;
                        Thread.Sleep(1500);
                        FindByDate(DateTime.UtcNow, thoughtId);
                        if (Context.Options.TrackActivation)
                            Repository.UpdateActivation(Tab.Settings.FileName, thoughtId);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(Logging.LogMessage.Create(DecodeText("", "I²=\u0090ð\týW\u0010¸") + ex), 2626);
                    }
                });

                // These updates and Tab.Save run immediately on the caller's thread, without
                // waiting for the task.
                TabStatus.SetCurrentId(thoughtId);

                Tab.History.SetCurrentId(thoughtId);
                Tab.Save();
            }
            RaiseTabNameChanged();
        }

        public void RemoveDuplicateNames(List<SearchableItem> items)
        {
            // Groups items by lowercased NameForSearch, skipping items with no entity or name, and
            // keeps groups of two or more. For example, "Notes" and "notes" share a group and both
            // get labels, while a lone "Tasks" is left alone.
            var bbp = items
                .Where(item => item.Entity != null && item.Entity.NameForSearch != null).GroupBy(item => item.Entity.NameForSearch?.ToLower()).Where(group => group.Count() > 1);
            foreach (var group in bbp)
                foreach (var @do in group)
                    if (@do.Entity is BrainModels.Item)
                    {
                        // A MethodFailedException leaves that item's DisplayName as it was.
                        try
                        {
                            @do.DisplayName = BuildLinkLabel((BrainModels.Item)@do.Entity);
                        }
                        catch (MethodFailedException)
                        {
                        }
                    }
        }

        private string BuildLinkLabel(BrainModels.Item item)
        {
            // Uses the item's parents if there are any, else its children. With neither, the label
            // is just the item's name.
            var @as = GetBelleRen(((BrainModels.Thought)item).Id, false, false);
            List<BrainModels.Item> by;
            if (@as.Data.Parents.Count > 0)
                by = @as.Data.Parents;
            else if (@as.Data.Children.Count > 0)
                by = @as.Data.Children;
            else
                return item.Name;
            // Related names are joined with one decoded separator and appended to the item's name
            // after another decoded text.
            string @do = string.Join(DecodeText("MR[", "\u0003ë\u0016hö5"), by.Select(related => related.Name));
            return item.Name + DecodeText("),7", "oÚåØÑZ") + @do;
        }

        public Result.LinkResult GetBelleRen(Guid thoughtId, bool includeSiblings, bool readOnly = false)
        {
            Result.LinkResult? @as = null;
            // by is true only while syncing and not readOnly, and is passed to both the cache
            // lookup and the repository load.
            var by = IsSyncing && !readOnly;
            EnsureLoaded();
            PrepareCache();
            // The Tab cache is tried first; Repository.LoadBelleRen runs only when the cache
            // returns nothing.
            var @do = Tab.TryGetCached(thoughtId, includeSiblings, IsConnected2, false, true, by);
            if (@do != null)
                @as = Result.LinkResult.FromCache(@do);
            if (@as == null)
                @as = Repository.LoadBelleRen(Tab.Settings.FileName, thoughtId, includeSiblings, IsConnected2, by, true);

            // A failed result is returned unchanged and never stored. Successful results, cached
            // ones included, are stored in Tab.
            if (!((Result.Checked<Result.LinkResult>)@as).IsSuccess())
                return @as;
            Tab.Store(@as.Data);
            // ActiveBrainRef is replaced only for the active label's thought, and only when
            // siblings were included.
            if (ActiveBrainLabel != null && ((BrainModels.Thought)ActiveBrainLabel).Id == thoughtId && includeSiblings)
                ActiveBrainRef = @as.Data;
            return @as;
        }
    }
}
