/*
 * Forwards lookups, report queries and attachment uploads to Repository, scoping most of them by
 * Context.RootId and a few by OwnerId, and reacts when the connected or syncing flag changes. Each
 * report method that takes a ReportFilter first builds a set of calendar source ids, but only for
 * MyNotificationsThisWeek. SetIsConnected2 and SetIsSyncing save the connection state and then
 * call UpdateActiveThought. UpdateActiveThought moves away from forgotten or ACType 1 thoughts by
 * walking the tab history and falling back to the home thought, or else refreshes the current
 * label.
 */
using System.Linq;

namespace WelreLio.Sync
{
    public abstract partial class ThoughtServiceBase
    {
        public WelreLio.Core.Result.Box<WelreLio.Core.BrainModels.Cache.BelleRenBuilder> BuildBelleRen(System.Guid thoughtId, WelreLio.Core.Result.LinkScope scope, bool includeHidden = false)
        {
            // The file event processor stays suspended only while the repository builds the
            // result; the using block ends the suspension even if the call throws.
            using (fileEventProcessor.Suspend(null))
            {
                // The cast reads the active thought's Id, so a null ActiveThought throws
                // NullReferenceException and an item that is not a Thought throws
                // InvalidCastException.
                return Repository.BuildBelleRen(OwnerId, ((WelreLio.Core.BrainModels.Thought)CurrentBrain.ActiveThought).Id, thoughtId, scope, includeHidden);
            }
        }
        /// <summary>
        /// Unlike the single-thought overload, this one neither suspends file events nor passes the
        /// active thought's id.
        /// </summary>
        public WelreLio.Core.Result.Box<WelreLio.Core.BrainModels.Cache.BelleRenBuilder> BuildBelleRens(System.Collections.Generic.List<System.Guid> thoughtIds, bool includeHidden)
        {
            return Repository.BuildBelleRens(OwnerId, thoughtIds, includeHidden);
        }
        public WelreLio.Core.Result.AttachmentResult GetAttachment(System.Guid attachmentId)
        {
            return Repository.GetAttachment(OwnerId, attachmentId);
        }
        /// <summary>
        /// Returns null for every filter except MyNotificationsThisWeek, so the repository then
        /// gets no notification set.
        /// </summary>
        private System.Collections.Generic.HashSet<System.Guid> GetNotificationSourceIds(System.DateTime start, System.DateTime end, WelreLio.Core.BrainModels.ReportFilter filter)
        {
            if (filter != WelreLio.Core.BrainModels.ReportFilter.MyNotificationsThisWeek)
            {
                return null;
            }
            // Only records whose source is CalendarEvent are kept, and the HashSet collapses
            // duplicate source ids; a kept record with a null SourceId makes Value throw
            // InvalidOperationException.
            return new System.Collections.Generic.HashSet<System.Guid>(GetCalendarEvents(start, end, false).CalendarEvents.Where(calendarEvent => calendarEvent.SourceType == WelreLio.Core.BrainModels.CalendarEventRecord.Source.CalendarEvent).Select(calendarEvent => calendarEvent.SourceId.Value));
        }
        public WelreLio.Core.Result.ThoughtReport GetReport(System.Guid thoughtId, System.Collections.Generic.List<System.Guid> includedIds, System.Collections.Generic.List<System.Guid> excludedIds, System.Collections.Generic.List<System.Guid> typeIds, System.DateTime start, System.DateTime end, WelreLio.Core.BrainModels.ReportFilter filter, int limit, WelreLio.Core.BrainModels.SortField sortField, WelreLio.Core.BrainModels.SortOrder sortOrder, string searchText)
        {
            // The notification set is computed from the same start, end and filter that go to the
            // repository, so the two always describe one time window.
            return Repository.QueryReport(Context.RootId, thoughtId, includedIds, excludedIds, typeIds, start, end, filter, limit, sortField, sortOrder, searchText, GetNotificationSourceIds(start, end, filter));
        }
        public WelreLio.Core.Result.ThoughtReport GetChildReport(System.Guid thoughtId, System.DateTime start, System.DateTime end, WelreLio.Core.BrainModels.ReportFilter filter, int limit, WelreLio.Core.BrainModels.SortField sortField, WelreLio.Core.BrainModels.SortOrder sortOrder, string searchText)
        {
            return Repository.QueryChildren(Context.RootId, thoughtId, start, end, filter, limit, sortField, sortOrder, searchText, GetNotificationSourceIds(start, end, filter));
        }
        public WelreLio.Core.Result.ThoughtReport GetParentReport(System.Guid thoughtId, System.DateTime start, System.DateTime end, WelreLio.Core.BrainModels.ReportFilter filter, int limit, WelreLio.Core.BrainModels.SortField sortField, WelreLio.Core.BrainModels.SortOrder sortOrder, string searchText)
        {
            return Repository.QueryParents(Context.RootId, thoughtId, start, end, filter, limit, sortField, sortOrder, searchText, GetNotificationSourceIds(start, end, filter));
        }
        public WelreLio.Core.Result.ThoughtReport GetJumpReport(System.Guid thoughtId, System.DateTime start, System.DateTime end, WelreLio.Core.BrainModels.ReportFilter filter, int limit, WelreLio.Core.BrainModels.SortField sortField, WelreLio.Core.BrainModels.SortOrder sortOrder, string searchText)
        {
            return Repository.QueryJumps(Context.RootId, thoughtId, start, end, filter, limit, sortField, sortOrder, searchText, GetNotificationSourceIds(start, end, filter));
        }
        public WelreLio.Core.Result.ThoughtReport GetTypedReport(System.Guid thoughtId, WelreLio.Core.BrainModels.ReportType reportType, string name, int depth, System.DateTime start, System.DateTime end, WelreLio.Core.BrainModels.ReportFilter filter, int limit, WelreLio.Core.BrainModels.SortField sortField, WelreLio.Core.BrainModels.SortOrder sortOrder, string searchText)
        {
            return Repository.QueryTyped(Context.RootId, thoughtId, reportType, name, depth, start, end, filter, limit, sortField, sortOrder, searchText, GetNotificationSourceIds(start, end, filter));
        }
        public WelreLio.Core.Result.ThoughtReport GetSiblingReport(System.Guid thoughtId, System.DateTime start, System.DateTime end, WelreLio.Core.BrainModels.ReportFilter filter, int limit, WelreLio.Core.BrainModels.SortField sortField, WelreLio.Core.BrainModels.SortOrder sortOrder, string searchText)
        {
            return Repository.QuerySiblings(Context.RootId, thoughtId, start, end, filter, limit, sortField, sortOrder, searchText, GetNotificationSourceIds(start, end, filter));
        }
        /// <summary>
        /// This query takes no date range or filter, so no notification set is built for it.
        /// </summary>
        public WelreLio.Core.Result.ThoughtReport GetRecentReport(System.Guid thoughtId, int limit, WelreLio.Core.BrainModels.SortField sortField, WelreLio.Core.BrainModels.SortOrder sortOrder, string searchText)
        {
            return Repository.QueryRecent(Context.RootId, thoughtId, limit, sortField, sortOrder, searchText);
        }
        public WelreLio.Core.Result.ThoughtReport GetTagReport(System.Guid thoughtId, System.DateTime start, System.DateTime end, WelreLio.Core.BrainModels.ReportFilter filter, int limit, WelreLio.Core.BrainModels.SortField sortField, WelreLio.Core.BrainModels.SortOrder sortOrder, string searchText)
        {
            return Repository.QueryTagged(Context.RootId, thoughtId, start, end, filter, limit, sortField, sortOrder, searchText);
        }
        public WelreLio.Core.Result.ThoughtGraph GetThoughtPage(System.Guid thoughtId, int offset, int count)
        {
            // The repository returns only a page of ids, and SelectThoughts then loads the
            // matching thoughts as a graph.
            WelreLio.Core.Result.ThoughtPage page = Repository.GetThoughtPage(thoughtId, offset, count);
            return SelectThoughts(page.ThoughtIds, true);
        }
        public void UploadAttachment(System.Guid attachmentId, System.IO.Stream content)
        {
            Repository.SaveAttachment(Context.RootId, attachmentId, content);
        }
        public void UploadAttachment(System.Guid attachmentId, string filePath)
        {
            // The file stream is disposed when the save returns or throws; the Stream overload
            // above leaves disposal to its caller.
            using (System.IO.FileStream stream = System.IO.File.OpenRead(filePath))
            {
                Repository.SaveAttachment(Context.RootId, attachmentId, stream);
            }
            // The reveal runs only after a save that did not throw; the Stream overload never
            // reveals anything.
            RevealInFolder(GetTabTitle(attachmentId));
        }
        public void SetIsConnected2(bool value)
        {
            // Returning early when the value is unchanged skips the state save and the
            // active-thought update.
            if (IsConnected2 == value)
            {
                return;
            }
            IsConnected2 = value;
            Connection.SaveState(Context);
            UpdateActiveThought();
        }
        public void SetIsSyncing(bool value)
        {
            if (IsSyncing == value)
            {
                return;
            }
            IsSyncing = value;
            Connection.SaveState(Context);
            UpdateActiveThought();
            // The status notification is added only when syncing turns on, not when it turns off.
            if (IsSyncing)
            {
                WelreLio.Core.UserNotification notification = WelreLio.Core.UserNotification.Create(WelreLio.Core.Messages.Format(DecodeText("", ""), 0, false), SessionId, WelreLio.Core.UserNotification.Category.Status, WelreLio.Core.NotificationLevel.Info);
                DataAccess.AddNotification(notification);
            }
        }
        private void UpdateActiveThought()
        {
            // showCurrent ends true only when no replacement thought is chosen, and only then is
            // the current label refreshed.
            bool showCurrent = false;
            // Connected and not syncing is the one state in which no thought has to be hidden, so
            // the current view is kept.
            if (IsConnected2 && !IsSyncing)
            {
                showCurrent = true;
            }
            else
            {
                System.Guid? targetId = default(System.Guid?);
                WelreLio.Core.BrainModels.Item target = null;
                bool unlinkActive = false;
                bool needsTarget = false;
                if (!IsConnected2)
                {
                    // Offline, a forgotten active label forces an unlink, and in Normal view a
                    // forgotten active thought also needs a replacement target.
                    unlinkActive |= ActiveBrainLabel != null && ActiveBrainLabel.ForgottenDateTime.HasValue;
                    needsTarget |= unlinkActive || CurrentBrain.Settings.ViewMode == BrainView.Mode.Normal && CurrentBrain.ActiveThought != null && CurrentBrain.ActiveThought.ForgottenDateTime.HasValue;
                }
                if (IsSyncing)
                {
                    // While syncing, ACType 1 takes the place of the forgotten date in the same
                    // two tests.
                    unlinkActive |= ActiveBrainLabel != null && ActiveBrainLabel.ACType == 1;
                    needsTarget |= unlinkActive || (CurrentBrain.Settings.ViewMode == BrainView.Mode.Normal && CurrentBrain.ActiveThought.ACType == 1);
                }
                if (needsTarget)
                {
                    System.Collections.Generic.List<System.Guid> historyIds = TabStatus.GetHistoryIds();
                    // The visible list drops forgotten items when offline and ACType 1 items while
                    // syncing, the same rules that made a target necessary.
                    System.Collections.Generic.List<WelreLio.Core.BrainModels.Item> visibleThoughts = SelectThoughts(historyIds, true).Thoughts.Where((WelreLio.Core.BrainModels.Item item) => (IsConnected2 || !item.ForgottenDateTime.HasValue) && (!IsSyncing || (item.ACType != 1))).ToList();
                    // History is scanned in order, and the first id that appears among the visible
                    // thoughts wins; with history A, B, C and A forgotten while offline, B is
                    // chosen.
                    for (int index = 0; index < historyIds.Count; index++)
                    {
                        target = visibleThoughts.FirstOrDefault(item => ((WelreLio.Core.BrainModels.Thought)item).Id == historyIds[index]);
                        if (target != null)
                        {
                            // The chosen id is read back through GetHistoryId at the same index,
                            // not from the historyIds list.
                            targetId = TabStatus.GetHistoryId(index).Value;
                            break;
                        }
                    }
                    if (targetId == null)
                    {
                        // With no usable history entry, the home thought is the fallback; target
                        // stays null if SelectThoughts returns no thought for it.
                        targetId = Context.HomeThoughtId;
                        target = SelectThoughts(new System.Collections.Generic.List<System.Guid> { targetId.Value }, true).Thoughts.FirstOrDefault();
                    }
                }
                if (targetId != null)
                {
                    // An unlink is used when the active label itself must go or when no thought
                    // object could be resolved; otherwise the found thought is activated directly.
                    if (unlinkActive || target == null)
                    {
                        Unlink(targetId.Value, true, null);
                    }
                    else
                    {
                        CurrentBrain.Activate(target);
                    }
                    // Returning here skips the label refresh below, because the view has already
                    // moved to the target.
                    return;
                }
                // Reached when a change hides nothing that is shown, so the current thought stays.
                showCurrent = true;
            }
            // The refresh needs an active label; without one nothing is reloaded.
            if (showCurrent && ActiveBrainLabel != null)
            {
                GetBelleRen(((WelreLio.Core.BrainModels.Thought)ActiveBrainLabel).Id, true, false);
                CurrentBrain.Refresh();
            }
        }
        public WelreLio.Core.Result.LinkLookup FindLinkByName(string name, System.Guid thoughtId)
        {
            // The repository takes the thought id before the name, the reverse of this method's
            // parameter order.
            return Repository.FindLinkByName(Context.RootId, thoughtId, name);
        }
        public WelreLio.Core.Result.LinkLookup FindLinkByKind(System.Guid thoughtId, System.Nullable<WelreLio.Linking.LinkKind> kind)
        {
            return Repository.FindLinkByKind(Context.RootId, thoughtId, kind);
        }
    }
}
