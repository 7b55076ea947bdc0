/*
 * Applies a RefreshScreenState to the main list control, the thought cache and the navigation
 * history. RefreshEvaState takes one of two paths. One path shows a web-action message and adds
 * pop content for the selected thought ids. The other rebuilds changed rows, reloads cached and
 * filtered thoughts, removes deleted ones and shows change notices; it then either walks back
 * through NavigationHistory when the active thought was deleted or forgotten, or reloads the
 * active thought and ends the control's update. GetCurrentListDefinition looks up the list
 * definition for the screen's current list type.
 */
using WelreLio.Client.Extensions;
using WelreLio.Client.Notices;
using WelreLio.Nodes;
using WelreLio.Nodes.Lists;
using WelreLio.Nodes.Models;

namespace WelreLio.Client
{
    public abstract partial class WelreLioClientBaseComponent
    {
        /// <summary>
        /// Returns whatever EncodedStringTable.Decode yields for the given text and key; its only
        /// use here supplies the last argument of GetThoughtThatPointsTo.
        /// </summary>
        private static string GetCurrentMemeAppLinkTargetName(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        public void RefreshEvaState(RefreshScreenState screenRefreshState)
        {
            // Nothing at all is touched unless the state asks for a full refresh.
            if (!screenRefreshState.RefreshAll())
            {
                return;
            }

            // A web command refresh shows the message, adds pop content for the selected ids and
            // returns early, so EndUpdate and the theme check at the end do not run on this path.
            if (screenRefreshState.IsWebCommandAction)
            {
                if (_rootMainControl != null)
                {
                    _rootMainControl.ScreenListState?.SetEmtyListAndHiddenAllState(screenRefreshState.CurrentWebActionScreenMessage, screenRefreshState.ContainerRefreshSelectedThoughtIds);
                    foreach (var item in screenRefreshState.ContainerRefreshSelectedThoughtIds)
                    {
                        var node = GetLauncherInvest(item);
                        var thought = GetThoughtThatPointsTo(item, node, false, false, false, GetCurrentMemeAppLinkTargetName("", ""));
                        // Ids whose lookup fails are skipped silently, so one missing thought does
                        // not stop the loop over the rest.
                        if (thought.IsSuccess())
                        {
                            ThoughtExtensionCore.AddPopMemeContent(CurrentAppId, item , node,thought.Notes);
                        }
                    }
                }


                return;
                 
            }


            // Only changes belonging to the current app are rebuilt, while the ignore-scroll set
            // below is taken from changes of every app.
            var thoughtsForUpdate = screenRefreshState.ChangedThoughts.Where(p => p.AppId == CurrentAppId).Select(p=>p.MemeId);
            _rootMainControl.BeginPartialListRebulding(thoughtsForUpdate, false, true);

            var thoughtsForRefreshScrollPostionIgnoring = screenRefreshState.ChangedThoughts.Where(p => p.IgnoreScrollPosition).Select(p => p.MemeId);
            _rootMainControl.RebuildIgnoringScrollPosition(thoughtsForRefreshScrollPostionIgnoring);

            if (screenRefreshState.ResetScroll)
            {
                _rootMainControl.ResetScrollPosition(true);
            }

            var activeItem = MessageBoxActionManager;
            // Without an active item, processing stops after the rebuild and scroll reset, and the
            // theme check at the end is skipped too.
            if (activeItem == null)
            {
                return;
            }

            // The cache is refreshed for history and pinned thoughts together, whether or not they
            // changed; Union drops ids present in both.
            var thoughtIds = NavigationHistory.GetThoughtIds().Union(PinnedThoughts.GetThoughtIds()).ToList();
            var loadResult = LoadThoughts(thoughtIds, IsReadOnlyMode);
            ThoughtCache.Update(loadResult.Thoughts);

            var filter = ThoughtFilter;
            // The active thought is left out because it is reloaded separately in the final else
            // branch or replaced by navigation; ToArray takes the ids before any reload runs.
            foreach (var thoughtId in screenRefreshState.ChangedThoughts.Where(p => p.MemeId != activeItem.Id).Select(p => p.MemeId).ToArray())
            {
                if (filter.MatchesAny(new[] { thoughtId }))
                {
                    // A thought that no longer exists is ignored, so it cannot abort the refresh.
                    try
                    {
                        ReloadThought(thoughtId, false, false);
                    }
                    catch (ThoughtNotFoundException)
                    {
                    }
                }
            }

            var removedThoughts = screenRefreshState.DeletedThoughts.Where(p => p.IsThought).Select(p => p.MemeId);
            RemoveThoughts(removedThoughts);

            if (screenRefreshState.IsBookmarkChanged)
            {
                CurrentScreenEvaState.ScreenListBookmartState = ScreenSettings.BookMartState;
                RefreshBookMartIcon();
            }

            var selectedThoughtId = _rootMainControl.SelectedThoughtId;
            if (selectedThoughtId.HasValue)
            {
                selectedThoughtId = _rootMainControl.SelectedThoughtId;
                // The active thought is reselected only when a different row is selected and the
                // user changed the active thought or some changed thought links to it.
                if (selectedThoughtId != activeItem.Id)
                {
                    var isActiveChangedByUser = screenRefreshState.ChangedThoughts.Count(p => p.MemeId == activeItem.Id) != 0 && screenRefreshState.Origin == RefreshOrigin.User;
                    var isActiveLinkChanged = screenRefreshState.ChangedThoughts.Count(p => p.LinkedMemeId == activeItem.Id) != 0;
                    if (isActiveChangedByUser | isActiveLinkChanged)
                    {
                        _rootMainControl.SelectItem(activeItem);
                    }
                }
            }

            var isActiveForgotten = screenRefreshState.ChangedThoughts.Any(p => p.MemeId == activeItem.Id && p.IsForgotten) && screenRefreshState.Origin == RefreshOrigin.User;
            var isActiveDeleted = screenRefreshState.ChangedThoughts.Any(p => p.MemeId == activeItem.Id && p.IsDeleted);
            var deletedNoticeIds = screenRefreshState.DeletedThoughts.Where(p => p.IsVisible).Select(p => p.MemeId).ToList();
            var changedNoticeIds = screenRefreshState.ChangedThoughts.Where(p => p.IsVisible).Select(p => p.MemeId).ToList();

            // Changed notices are listed before deleted ones, all with the default style, and
            // ShowNotices is not called when both lists are empty.
            if (deletedNoticeIds.Any() || changedNoticeIds.Any())
            {
                var notices = new List<ListNotice>();
                foreach (var changedId in changedNoticeIds)
                {
                    notices.Add(new ListNotice(changedId, Meme.MemeKind.Changed, NoticeStyle.Default));
                }
                foreach (var deletedId in deletedNoticeIds)
                {
                    notices.Add(new ListNotice(deletedId, Meme.MemeKind.Deleted, NoticeStyle.Default));
                }
                _rootMainControl.ScreenListState?.ShowNotices(notices);
            }

            if (isActiveDeleted)
            {
                Guid? previousThoughtId;
                // Steps back until it finds an entry that loads and was not deleted in this same
                // refresh, or until history has no current id, in which case HomeThoughtId is
                // used. Example: history Home, A, B with B active and deleted, and A deleted in
                // this refresh, ends at Home.
                while (true)
                {
                    NavigationHistory.GoBack();
                    previousThoughtId = NavigationHistory.GetCurrentThoughtId();
                    if (previousThoughtId.HasValue && !GetThoughtEntry(previousThoughtId.Value).IsSuccess())
                    {
                        continue;
                    }
                    if (!previousThoughtId.HasValue || screenRefreshState.ChangedThoughts.Count(p => p.MemeId == previousThoughtId && p.IsDeleted) == 0)
                    {
                        break;
                    }
                }
                NavigateToThought(previousThoughtId ?? CurrentScreenEvaState.HomeThoughtId, true, null);
            }
            else if (isActiveForgotten && !IsReadOnlyMode)
            {
                Guid? previousThoughtId;
                // Same backward walk, but it stops at the first loadable entry without a
                // ForgottenDateTime; in read-only mode a forgotten active thought falls through to
                // the reload branch instead.
                while (true)
                {
                    NavigationHistory.GoBack();
                    previousThoughtId = NavigationHistory.GetCurrentThoughtId();
                    if (previousThoughtId.HasValue && !GetThoughtEntry(previousThoughtId.Value).IsSuccess())
                    {
                        continue;
                    }
                    if (!previousThoughtId.HasValue)
                    {
                        break;
                    }
                    if (!GetThoughtEntry(previousThoughtId.Value).Thought.ForgottenDateTime.HasValue)
                    {
                        break;
                    }
                }
                NavigateToThought(previousThoughtId ?? CurrentScreenEvaState.HomeThoughtId, true, null);
            }
            else
            {
                var reloadResult = ReloadThought(activeItem.Id, true, false);
                // An active thought that reloads but no longer passes the filter, and is not
                // already handled, is marked as removed.
                if (!screenRefreshState.IsHandled(activeItem.Id) && filter != null && reloadResult.IsSuccess() && !filter.Accepts(reloadResult.Data))
                {
                    screenRefreshState.MarkThoughtAsRemoved(activeItem.Id, false);
                }
                if (_rootMainControl != null)
                {
                    var isMessageShown = false;
                    if (screenRefreshState.ShowWebActionMessage)
                    {
                        _rootMainControl.ScreenListState?.SetEmtyListAndHiddenAllState(screenRefreshState.CurrentWebActionScreenMessage, screenRefreshState.ContainerRefreshSelectedThoughtIds);
                        isMessageShown = true;
                    }
                    _rootMainControl.EndUpdate();
                    // The message is hidden only when no web-action message was just set, and only
                    // after EndUpdate.
                    if (!isMessageShown)
                    {
                        _rootMainControl.ScreenListState?.HideMessage();
                    }
                }
            }
            // Runs on every path that gets past the early returns, including after navigation.
            CheckThemeChange(false);
        }

        public ScreenListDefinition GetCurrentListDefinition()
        {
            // Returns the Item of the entry that ListByTypeManager gives for the current list
            // type.
            return ListByTypeManager.GetByType(CurrentScreenEvaState.ListType).Item;
        }
    }
}
