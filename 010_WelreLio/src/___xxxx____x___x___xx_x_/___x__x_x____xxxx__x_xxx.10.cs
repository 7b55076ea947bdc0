/*
 * Forwards memory and thought queries, file uploads and text posts to BrainOperations, keyed by
 * the brain id, and holds two visibility toggles, one for forgotten thoughts and one for
 * restricted ones. Many query overloads also pass a set of app-category ids, which
 * GetAppCategoriesIds builds from calendar events only when the filter is Apps. Changing either
 * toggle notifies BrainWatcher and then calls RefreshActiveThought. That method checks whether the
 * root or the active thought is now hidden, then moves to the newest visible history entry, the
 * home thought or the root plex.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_;

namespace WelreLio.___xxxx____x___x___xx_x_
{
    public abstract partial class ___x__x_x____xxxx__x_xxx
    {
        public ClientValueResult<SyncChangeSet> GetMemories(Guid requesterId, __xx___xx___x____x__xx.__x_xx___x_x_x_x___x__x_ request, bool fromCache = false, bool lazyLoading = false)
        {
            // The lookup runs inside the scope returned by EventProcessor, which is disposed when
            // the method returns, after the call has finished.
            using var _ = EventProcessor._xx_x_xx__xx____x___xxx_(null);
            return BrainOperations.__x_x_x_x___xxxxx_x__x_(this.BrainId, requesterId, request, fromCache, lazyLoading);
        }

        public ClientValueResult<__xx___xx___x____x__xx.__x_xx___x_x_x_x___x__x_> GetMemory(Guid requesterId, __xx_xxxx__x_x__xxx_xxxx request, bool fromCache = false)
        {
            using var _ = EventProcessor._xx_x_xx__xx____x___xxx_(null);
            return BrainOperations.___xxxx_x___x_x__xxx__(this.BrainId, View.__x_x__xxxx_x____xx_x_xx.Id, requesterId, request, fromCache);
        }

        public ClientValueResult<__xx___xx___x____x__xx.__x_xx___x_x_x_x___x__x_> GetMemories(List<Guid> memoriesIds, bool lazyLoading)
        {
            return BrainOperations._x______x__xxx_xx__xxxxx(this.BrainId, memoriesIds, lazyLoading);
        }

        public _xx____xx_x__x GetThoughtsIdsByTag(Guid tagId)
        {
            return BrainOperations.___xxx_x_xx__x__x__xx_(this.BrainId, tagId);
        }
        
        /// <summary>
        /// Returns null for any filter other than Apps, so callers pass null in that case.
        /// Otherwise it collects SourceId.Value from each calendar event in the range whose
        /// SourceType is AnxCategory; the HashSet collapses duplicates, so two events from one
        /// category add one id.
        /// </summary>
        private HashSet<Guid> GetAppCategoriesIds(DateTime start, DateTime end, ___xx___x__xx_x_x___x_x filter)
        {
            if (filter != ___xx___x__xx_x_x___x_x.Apps)
            {
                return null;
            }

            var categoriesIds = new HashSet<Guid>((from calendarEvents in ___x___x_x__x_x__x_x_x_(start, end, false).CalendarEvents
            where calendarEvents.SourceType == BrainCalendarEvent.EventSourceKind.AnxCategory
            select calendarEvents.SourceId.Value));

            return categoriesIds;
        }

        public _xx___x______xx_x_x_x_ GetMemories(Guid thoughtId, List<Guid> thoughtsIds, List<Guid> modifierThoughtIds, List<Guid> linkThoughtsIds, DateTime startDateTime, DateTime endDateTime, ___xx___x__xx_x_x___x_x filter, int maxResults, ThoughtOrder sortOrder, __xx_x_x_x_xxxx______xx_ scope, string searchString)
        {
            // The category set is built from the same start, end and filter passed to the query,
            // so the calendar range and the memory range always match.
            return BrainOperations._xxxx_____xxxxxxx_x_x(Brain.Id, thoughtId, thoughtsIds, modifierThoughtIds, linkThoughtsIds, startDateTime, endDateTime, filter, maxResults, sortOrder, scope, searchString, GetAppCategoriesIds(startDateTime, endDateTime, filter));
        }

        public _xx___x______xx_x_x_x_ GetMemories(Guid thoughtId, DateTime startDateTime, DateTime endDateTime, ___xx___x__xx_x_x___x_x filter, int maxResults, ThoughtOrder sortOrder, __xx_x_x_x_xxxx______xx_ scope, string searchString)
        {
            return BrainOperations.__x__xxxxx_xx_x_x___xx(Brain.Id, thoughtId, startDateTime, endDateTime, filter, maxResults, sortOrder, scope, searchString, GetAppCategoriesIds(startDateTime, endDateTime, filter));
        }
        
        public _xx___x______xx_x_x_x_ GetMemoriesForRootThoughtTabFiltering(Guid thoughtId, DateTime startDateTime, DateTime endDateTime, ___xx___x__xx_x_x___x_x filter, int maxResults, ThoughtOrder sortOrder, __xx_x_x_x_xxxx______xx_ scope, string searchString)
        {
            return BrainOperations._xx__x_x__xxxx_x_(Brain.Id, thoughtId, startDateTime, endDateTime, filter, maxResults, sortOrder, scope, searchString, GetAppCategoriesIds(startDateTime, endDateTime, filter));
        }
        
        public _xx___x______xx_x_x_x_ GetMemoriesForFolderTabFiltering(Guid thoughtId, DateTime startDateTime, DateTime endDateTime, ___xx___x__xx_x_x___x_x filter, int maxResults, ThoughtOrder sortOrder, __xx_x_x_x_xxxx______xx_ scope, string searchString)
        {
            return BrainOperations._x__x____xxxxxxx_x__xx_(Brain.Id, thoughtId, startDateTime, endDateTime, filter, maxResults, sortOrder, scope, searchString, GetAppCategoriesIds(startDateTime, endDateTime, filter));
        }

        public _xx___x______xx_x_x_x_ GetMemoriesForPredefinedYouTabFiltering(Guid thoughtId, __x__xxx_xx__xxxxx_xx__x tabType, string tabName, int tabIndex, DateTime startDateTime, DateTime endDateTime, ___xx___x__xx_x_x___x_x filter, int maxResults, ThoughtOrder sortOrder, __xx_x_x_x_xxxx______xx_ scope, string searchString)
        {
            return BrainOperations._xxxxxxxxxxx__xx__xx_x_(Brain.Id, thoughtId, tabType, tabName, tabIndex, startDateTime, endDateTime, filter, maxResults, sortOrder, scope, searchString, GetAppCategoriesIds(startDateTime, endDateTime, filter));
        }

        public _xx___x______xx_x_x_x_ GetChildMemories(Guid thoughtId, DateTime startDateTime, DateTime endDateTime, ___xx___x__xx_x_x___x_x filter, int maxResults, ThoughtOrder sortOrder, __xx_x_x_x_xxxx______xx_ scope, string searchString)
        {
            return BrainOperations._x_x_xxx_x__x_xx__x_x_x(Brain.Id, thoughtId, startDateTime, endDateTime, filter, maxResults, sortOrder, scope, searchString, GetAppCategoriesIds(startDateTime, endDateTime, filter));
        }

        /// <summary>
        /// Unlike the other overloads, this one takes no date range or filter and passes no
        /// category set.
        /// </summary>
        public _xx___x______xx_x_x_x_ GetRecentMemories(Guid thoughtId, int maxResults, ThoughtOrder sortOrder, __xx_x_x_x_xxxx______xx_ scope, string searchString)
        {
            return BrainOperations._x_x___x_x_x____xxx_x(Brain.Id, thoughtId, maxResults, sortOrder, scope, searchString);
        }

        public _xx___x______xx_x_x_x_ GetThoughtMemories(Guid thoughtId, DateTime startDateTime, DateTime endDateTime, ___xx___x__xx_x_x___x_x filter, int maxResults, ThoughtOrder sortOrder, __xx_x_x_x_xxxx______xx_ scope, string searchString)
        {
            // No category set is passed here, even when the filter is Apps.
            return BrainOperations.__xx_____x___x__xxxxxxx(Brain.Id, thoughtId, startDateTime, endDateTime, filter, maxResults, sortOrder, scope, searchString);
        }

        public _xx__x__x_xxx_xxxxx_ GetThoughtsPage(Guid thoughtId, int offset, int count)
        {
            // Fetches one page of entries under thoughtId, starting at offset and holding up to
            // count entries, then resolves the ids on that page into thoughts through
            // SelectThoughts.
            var page = BrainOperations.___xxx____xx____xxxxxx_x(thoughtId, offset, count);
            return SelectThoughts(page.__x_xxxxx_xxxxx_x_x__x, true);
        }

        /// <summary>
        /// Uploads from a caller-owned stream; the stream is not disposed here, and no follow-up
        /// call is made afterward.
        /// </summary>
        public void UploadFile(Guid thoughtId, Stream stream)
        {
            BrainOperations._x__xx_x____________x___(Brain.Id, thoughtId, stream);
        }

        public void UploadFile(Guid thoughtId, string filePath)
        {
            // File.OpenRead throws if the path is missing or unreadable, so nothing is uploaded.
            // The using block closes the file before the follow-up call.
            using (var stream = File.OpenRead(filePath))
            {
                BrainOperations._x__xx_x____________x___(Brain.Id, thoughtId, stream);
            }
            // Runs only after the upload call has returned without throwing.
            __x__xx_xx__xx__xx__xx_x(___x_x_x______xxx____xxx(thoughtId));
        }

        public void SetShowForgotten(bool value)
        {
            // Returns early when the value is unchanged, so setting the same value again causes no
            // watcher notification and no refresh.
            if (_x___xxxxxxxxxx_x_xx_xxx == value)
            {
                return;
            }
            _x___xxxxxxxxxx_x_xx_xxx = value;
            // The watcher is notified before the refresh, so the refresh sees the brain after the
            // new flag is applied.
            BrainWatcher.__x_x__x_xx_x_x___xx____(Brain);
            RefreshActiveThought();
        }

        public void SetHideRestricted(bool value)
        {
            if (_x__xx__x_xxx_xx_xxx___x == value)
            {
                return;
            }
            _x__xx__x_xxx_xx_xxx___x = value;
            BrainWatcher.__x_x__x_xx_x_x___xx____(Brain);
            RefreshActiveThought();
            // The info notice appears only when hiding is turned on, not when it is turned off.
            if (_x__xx__x_xxx_xx_xxx___x)
            {
                // The message text is looked up by a key produced by the helper call, and the
                // notice is titled with DisplayName.
                var notification = Notice.Create(_x___x_xx____xxx_x_xxx__.GetText(__xxxx___x_x_x_x_x__x_x_("XyPYP_Zh\u001D&2\u0014\u0008\u0004\u0012*íãæýÉÜÜþÔ\u00A0¯··", "G©iº<\u0002\u0010më"), 0, false), DisplayName, Notice.NoticeKind.Info, NoticeOptions.None);
                UserInteraction.ShowNotification(notification);
            }
        }

        private void RefreshActiveThought()
        {
            // When forgotten thoughts are shown and restricted ones are not hidden, neither filter
            // can hide anything. The method then skips the history search and reloads the root.
            bool showRoot = false;
            if (_x___xxxxxxxxxx_x_xx_xxx && !_x__xx__x_xxx_xx_xxx___x)
            {
                showRoot = true;
            }
            else
            {
                Guid? targetId = null;
                __x___x_x_xxx_x_xx_x visibleThought = null;
                bool activeHidden = false;
                bool rootHidden = false;
                if (!_x___xxxxxxxxxx_x_xx_xxx)
                {
                    // A null root compares as not hidden, because the null-conditional result is
                    // not equal to true.
                    rootHidden |= __x_____x__x__x__xxx_xx_?.ForgottenDateTime.HasValue == true;
                    // The active thought counts as hidden when the root is hidden, or when the
                    // view is in the _x_xxx_xxx_x_x__x__x mode and the active thought is
                    // forgotten.
                    activeHidden |= rootHidden || (View.___xxxxx__xx____x_x_xxxx.ViewMode == _xx__x__x___xxxx__._x_xxx_xxx_x_x__x__x && View.__x_x__xxxx_x____xx_x_xx?.ForgottenDateTime.HasValue == true);
                }
                if (_x__xx__x_xxx_xx_xxx___x)
                {
                    // This toggle hides thoughts whose ACType is 1. Like the forgotten check,
                    // a missing root is not counted as hidden.
                    rootHidden |= __x_____x__x__x__xxx_xx_?.ACType == 1;
                    activeHidden |= rootHidden || (View.___xxxxx__xx____x_x_xxxx.ViewMode == _xx__x__x___xxxx__._x_xxx_xxx_x_x__x__x && View.__x_x__xxxx_x____xx_x_xx.ACType == 1);
                }
                if (activeHidden)
                {
                    // Walks the selection history in its stored order and keeps only the thoughts
                    // that pass both toggles. For example, with history [A forgotten, B, C] and
                    // forgotten thoughts hidden, A is skipped and index 1 matches B. The target is
                    // then the value ThoughtSelection returns for index 1.
                    List<Guid> historyIds = ThoughtSelection._xxx_xxx____x__xx_xx_xx();
                    List<__x___x_x_xxx_x_xx_x> visibleThoughts = SelectThoughts(historyIds, true).Thoughts
                        .Where(thought => (_x___xxxxxxxxxx_x_xx_xxx || !thought.ForgottenDateTime.HasValue) && (!_x__xx__x_xxx_xx_xxx___x || thought.ACType != 1))
                        .ToList();
                    for (int index = 0; index < historyIds.Count; index++)
                    {
                        visibleThought = visibleThoughts.FirstOrDefault(thought => thought.Id == historyIds[index]);
                        if (visibleThought != null)
                        {
                            targetId = ThoughtSelection._xxx__x_x_xx_xx__x____x(index).Value;
                            break;
                        }
                    }
                    // When no history entry is visible, the home thought becomes the target and
                    // visibleThought stays null, which forces full navigation below.
                    if (!targetId.HasValue)
                    {
                        targetId = Brain.HomeThoughtId;
                    }
                }
                if (targetId.HasValue)
                {
                    // A hidden root, or a target with no matched history thought, needs full
                    // navigation. Otherwise only the active thought is replaced, using the matched
                    // history thought.
                    if (rootHidden || visibleThought == null)
                    {
                        _xx_xx_______xx_____x_x_(targetId.Value, true, null);
                    }
                    else
                    {
                        View.____x____xx_x______xx_xx(visibleThought);
                    }
                }
                else
                {
                    // Nothing was hidden, so the active thought is kept and the root plex is
                    // reloaded instead.
                    showRoot = true;
                }
            }
            // With no root loaded, nothing is reloaded and the view is left as it is.
            if (showRoot && __x_____x__x__x__xxx_xx_ != null)
            {
                GetPlex(__x_____x__x__x__xxx_xx_.Id, true, false);
                View._xxxxxx__xxx_x_____x_x();
            }
        }

        public ClientLinkResult PostText(string text, Guid thoughtId)
        {
            // The text and thoughtId are passed together with the brain id, and the link result
            // comes back unchanged.
            return BrainOperations._x_xx_x___xxx____x__xxx_(Brain.Id, thoughtId, text);
        }
    }
}
