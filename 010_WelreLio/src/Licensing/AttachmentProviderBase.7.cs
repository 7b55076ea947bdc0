/*
 * Part of the provider that passes layout, document, thought-query, attachment-save and navigation
 * requests to Repository, adding the provider's BrainId or Source.Id to each call. The
 * time-filtered queries first build a set of calendar event source ids when the filter type is
 * Calendar, and pass null otherwise. The two visibility setters record the new flag, mark Source
 * as changed and call RefreshVisibility. RefreshVisibility then either reloads the current thought
 * or moves to the newest history entry that passes both filters, falling back to the home thought.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio.Licensing
{
    public abstract partial class AttachmentProviderBase
    {
        /// <summary>
        /// The repository call runs inside the scope returned by FileSystemEvents.Suppress, and
        /// that scope is disposed even if the call throws. The active thought's Id is passed with
        /// the requested thoughtId, so Stage.ActiveThought must be non-null here or the cast and Id
        /// read fail.
        /// </summary>
        public WelreLio.ThoughtNode.Maybe.ApiResult<WelreLio.ThoughtNode.ConnectionStatus.LayoutTypes.LayoutData> GetLayout(Guid thoughtId, WelreLio.ThoughtNode.Maybe.LayoutOptions options, bool refresh = false)
        {
            using (FileSystemEvents.Suppress(null))
            {
                return Repository.GetLayout(BrainId, ((WelreLio.ThoughtNode.ConnectionStatus.Thought)Stage.ActiveThought).Id, thoughtId, options, refresh);
            }
        }

        /// <summary>
        /// Unlike GetLayout, this call opens no suppression scope and does not depend on the active
        /// thought.
        /// </summary>
        public WelreLio.ThoughtNode.Maybe.ApiResult<WelreLio.ThoughtNode.ConnectionStatus.LayoutTypes.LayoutData> GetLayouts(List<Guid> thoughtIds, bool includeDetails)
        {
            return Repository.GetLayouts(BrainId, thoughtIds, includeDetails);
        }

        public WelreLio.ThoughtNode.Maybe.BrainDocumentResult GetDocument(Guid documentId)
        {
            return Repository.GetDocument(BrainId, documentId);
        }

        /// <summary>
        /// Returns null for every filter type except Calendar, so the query methods receive a set
        /// only when it matters. With Calendar, it loads events between start and end (third
        /// argument false) and keeps the SourceId of those whose SourceType is CalendarEvent. A
        /// matching item with a null SourceId makes the null-forgiving .Value throw
        /// InvalidOperationException. Duplicate ids collapse in the HashSet.
        /// </summary>
        private HashSet<Guid> GetCalendarEventIds(DateTime start, DateTime end, WelreLio.ThoughtNode.ConnectionStatus.TimeFilterType filterType)
        {
            if (filterType != WelreLio.ThoughtNode.ConnectionStatus.TimeFilterType.Calendar)
            {
                return null;
            }
            return new HashSet<Guid>(from item in LoadCalendar(start, end, false).CalendarEvents
                                     where item.SourceType == WelreLio.ThoughtNode.ConnectionStatus.ThoughtFilter.SourceKind.CalendarEvent
                                     select item.SourceId!.Value);
        }

        /// <summary>
        /// These query methods key on Source.Id, not BrainId, and append the calendar id set as the
        /// last argument. QueryTaggedThoughts and QuerySiblingThoughts below do not pass that set.
        /// </summary>
        public WelreLio.ThoughtNode.Maybe.ThoughtOperation QueryFilteredThoughts(Guid thoughtId, List<Guid> typeIds, List<Guid> tagIds, List<Guid> excludedTagIds, DateTime start, DateTime end, WelreLio.ThoughtNode.ConnectionStatus.TimeFilterType filterType, int limit, WelreLio.ThoughtNode.ConnectionStatus.SortOrder sortOrder, WelreLio.ThoughtNode.ConnectionStatus.ThoughtAccess access, string searchText)
        {
            return Repository.QueryFilteredThoughts(Source.Id, thoughtId, typeIds, tagIds, excludedTagIds, start, end, filterType, limit, sortOrder, access, searchText, GetCalendarEventIds(start, end, filterType));
        }

        public WelreLio.ThoughtNode.Maybe.ThoughtOperation QueryThoughts(Guid thoughtId, DateTime start, DateTime end, WelreLio.ThoughtNode.ConnectionStatus.TimeFilterType filterType, int limit, WelreLio.ThoughtNode.ConnectionStatus.SortOrder sortOrder, WelreLio.ThoughtNode.ConnectionStatus.ThoughtAccess access, string searchText)
        {
            return Repository.QueryThoughts(Source.Id, thoughtId, start, end, filterType, limit, sortOrder, access, searchText, GetCalendarEventIds(start, end, filterType));
        }

        public WelreLio.ThoughtNode.Maybe.ThoughtOperation QueryChildThoughts(Guid thoughtId, DateTime start, DateTime end, WelreLio.ThoughtNode.ConnectionStatus.TimeFilterType filterType, int limit, WelreLio.ThoughtNode.ConnectionStatus.SortOrder sortOrder, WelreLio.ThoughtNode.ConnectionStatus.ThoughtAccess access, string searchText)
        {
            return Repository.QueryChildThoughts(Source.Id, thoughtId, start, end, filterType, limit, sortOrder, access, searchText, GetCalendarEventIds(start, end, filterType));
        }

        public WelreLio.ThoughtNode.Maybe.ThoughtOperation QueryParentThoughts(Guid thoughtId, DateTime start, DateTime end, WelreLio.ThoughtNode.ConnectionStatus.TimeFilterType filterType, int limit, WelreLio.ThoughtNode.ConnectionStatus.SortOrder sortOrder, WelreLio.ThoughtNode.ConnectionStatus.ThoughtAccess access, string searchText)
        {
            return Repository.QueryParentThoughts(Source.Id, thoughtId, start, end, filterType, limit, sortOrder, access, searchText, GetCalendarEventIds(start, end, filterType));
        }

        public WelreLio.ThoughtNode.Maybe.ThoughtOperation QueryAttachments(Guid thoughtId, WelreLio.ThoughtNode.ConnectionStatus.AttachmentFilter attachmentFilter, string extension, int minimumSize, DateTime start, DateTime end, WelreLio.ThoughtNode.ConnectionStatus.TimeFilterType filterType, int limit, WelreLio.ThoughtNode.ConnectionStatus.SortOrder sortOrder, WelreLio.ThoughtNode.ConnectionStatus.ThoughtAccess access, string searchText)
        {
            return Repository.QueryAttachments(Source.Id, thoughtId, attachmentFilter, extension, minimumSize, start, end, filterType, limit, sortOrder, access, searchText, GetCalendarEventIds(start, end, filterType));
        }

        public WelreLio.ThoughtNode.Maybe.ThoughtOperation QueryJumpThoughts(Guid thoughtId, DateTime start, DateTime end, WelreLio.ThoughtNode.ConnectionStatus.TimeFilterType filterType, int limit, WelreLio.ThoughtNode.ConnectionStatus.SortOrder sortOrder, WelreLio.ThoughtNode.ConnectionStatus.ThoughtAccess access, string searchText)
        {
            return Repository.QueryJumpThoughts(Source.Id, thoughtId, start, end, filterType, limit, sortOrder, access, searchText, GetCalendarEventIds(start, end, filterType));
        }

        public WelreLio.ThoughtNode.Maybe.ThoughtOperation QueryTaggedThoughts(Guid thoughtId, int limit, WelreLio.ThoughtNode.ConnectionStatus.SortOrder sortOrder, WelreLio.ThoughtNode.ConnectionStatus.ThoughtAccess access, string searchText)
        {
            return Repository.QueryTaggedThoughts(Source.Id, thoughtId, limit, sortOrder, access, searchText);
        }

        public WelreLio.ThoughtNode.Maybe.ThoughtOperation QuerySiblingThoughts(Guid thoughtId, DateTime start, DateTime end, WelreLio.ThoughtNode.ConnectionStatus.TimeFilterType filterType, int limit, WelreLio.ThoughtNode.ConnectionStatus.SortOrder sortOrder, WelreLio.ThoughtNode.ConnectionStatus.ThoughtAccess access, string searchText)
        {
            return Repository.QuerySiblingThoughts(Source.Id, thoughtId, start, end, filterType, limit, sortOrder, access, searchText);
        }

        /// <summary>
        /// Two steps: the repository returns only the ids for the page at offset and count, and
        /// LoadThoughts (second argument true) turns those ids into a ThoughtGroup.
        /// </summary>
        public WelreLio.ThoughtNode.Maybe.ThoughtGroup GetThoughtPage(Guid thoughtId, int offset, int count)
        {
            WelreLio.ThoughtNode.Maybe.ThoughtPage page = Repository.GetThoughtPage(thoughtId, offset, count);
            return LoadThoughts(page.ThoughtIds, true);
        }

        /// <summary>
        /// The caller keeps ownership of the stream, and no file-change notification is raised
        /// here.
        /// </summary>
        public void SaveAttachment(Guid attachmentId, Stream content)
        {
            Repository.SaveAttachment(Source.Id, attachmentId, content);
        }

        /// <summary>
        /// The file is opened read-only, and the stream is disposed before the change notification
        /// is sent, so the file is released first.
        /// </summary>
        public void SaveAttachment(Guid attachmentId, string filePath)
        {
            using (FileStream stream = File.OpenRead(filePath))
            {
                Repository.SaveAttachment(Source.Id, attachmentId, stream);
            }
            // The notification receives whatever ___x_xx_xx__x_xxx_____x returns for this
            // attachment id.
            NotifyFileChanged(___x_xx_xx__x_xxx_____x(attachmentId));
        }

        /// <summary>
        /// An unchanged value returns early, so no change mark or visibility refresh occurs.
        /// </summary>
        public void SetShowForgotten(bool value)
        {
            if (showForgotten == value)
            {
                return;
            }
            showForgotten = value;
            changeTracker.MarkChanged(Source);
            RefreshVisibility();
        }

        /// <summary>
        /// Same early return as SetShowForgotten. The informational message is added only when
        /// private thoughts become hidden, not when they are shown again.
        /// </summary>
        public void SetHidePrivate(bool value)
        {
            if (hidePrivate == value)
            {
                return;
            }
            hidePrivate = value;
            changeTracker.MarkChanged(Source);
            RefreshVisibility();
            if (hidePrivate)
            {
                // The message goes to Repository2 at Information level in the General category,
                // owned by MessageOwner.
                WelreLio.ThoughtNode.ErrorMessage message = WelreLio.ThoughtNode.ErrorMessage.Create(WelreLio.ThoughtNode.Messages.Format(Localize("", ""), 0, false), MessageOwner, WelreLio.ThoughtNode.ErrorMessage.ProgressLevel.Information, WelreLio.ThoughtNode.MessageCategory.General);
                Repository2.AddMessage(message);
            }
        }

        private void RefreshVisibility()
        {
            // Chooses between reloading the current thought in place and replacing it with another
            // thought that the active filters allow.
            bool reloadCurrent = false;
            // When forgotten thoughts are shown and private ones are not hidden, nothing can be
            // filtered out, so a reload is enough.
            if (showForgotten && !hidePrivate)
            {
                reloadCurrent = true;
            }
            else
            {
                Guid? targetId;
                targetId = null;
                WelreLio.ThoughtNode.ConnectionStatus.Thought2 targetThought = null;
                bool needsTarget = false;
                bool currentHidden = false;
                // Under the forgotten filter, the current thought counts as hidden if it has a
                // ForgottenDateTime. A target is needed if the current thought is hidden or, in
                // Plex view, if the active thought is forgotten.
                if (!showForgotten)
                {
                    bool wasHidden = currentHidden;
                    WelreLio.ThoughtNode.ConnectionStatus.Thought2 current = CurrentEntity;
                    bool currentForgotten;
                    if (current == null)
                    {
                        currentForgotten = false;
                    }
                    else
                    {
                        currentForgotten = current.ForgottenDateTime.HasValue;
                    }
                    currentHidden = wasHidden | currentForgotten;
                    bool wasNeeded = needsTarget;
                    bool activeHidden;
                    if (!currentHidden)
                    {
                        if (Stage.Settings.ViewMode == WelreLio.Layout.Forces.ViewModeType.Plex)
                        {
                            WelreLio.ThoughtNode.ConnectionStatus.Thought2 active = Stage.ActiveThought;
                            if (active == null)
                            {
                                activeHidden = false;
                            }
                            else
                            {
                                activeHidden = active.ForgottenDateTime.HasValue;
                            }
                        }
                        else
                        {
                            activeHidden = false;
                        }
                    }
                    else
                    {
                        activeHidden = true;
                    }
                    needsTarget = wasNeeded | activeHidden;
                }
                // Under the private filter, ACType == 1 counts as private. For example, with
                // hidePrivate true and a current thought of ACType 1, currentHidden becomes true
                // and a target is needed. The |= keeps any result from the forgotten check.
                if (hidePrivate)
                {
                    currentHidden |= CurrentEntity?.ACType == 1;
                    needsTarget |= currentHidden || Stage.Settings.ViewMode == WelreLio.Layout.Forces.ViewModeType.Plex && Stage.ActiveThought?.ACType == 1;
                }
                if (needsTarget)
                {
                    // Loads the history thoughts, keeps only those passing both filters, and walks
                    // historyIds in order. The first id whose thought survived becomes the target,
                    // so the newest allowed history entry wins.
                    List<Guid> historyIds = ThoughtTracker.GetHistoryIds();
                    List<WelreLio.ThoughtNode.ConnectionStatus.Thought2> candidates = (from thought in LoadThoughts(historyIds, true).Thoughts
                                                                                       where (showForgotten || !thought.ForgottenDateTime.HasValue) && (!hidePrivate || !(thought.ACType == 1))
                                                                                       select thought).ToList();
                    for (int index = 0; index < historyIds.Count; index++)
                    {
                        targetThought = candidates.FirstOrDefault((WelreLio.ThoughtNode.ConnectionStatus.Thought2 thought) => ((WelreLio.ThoughtNode.ConnectionStatus.Thought)thought).Id == historyIds[index]);
                        if (targetThought != null)
                        {
                            // The target id is read back from ThoughtTracker by the same index
                            // rather than taken from the matched thought.
                            targetId = ThoughtTracker.GetHistoryId(index).Value;
                            break;
                        }
                    }
                    // If no history entry passes the filters, the home thought is used, and
                    // targetThought stays null.
                    if (!targetId.HasValue)
                    {
                        targetId = Source.HomeThoughtId;
                    }
                }
                if (targetId.HasValue)
                {
                    // A full OpenThought is used when the current thought itself is hidden or only
                    // the home fallback was found. Otherwise the matched thought is already loaded
                    // and just becomes active on the stage.
                    if (currentHidden || targetThought == null)
                    {
                        OpenThought(targetId.Value, true, null);
                    }
                    else
                    {
                        Stage.ActivateThought(targetThought);
                    }
                }
                else
                {
                    // No target was needed, so the current thought is reloaded to apply the new
                    // filter state.
                    reloadCurrent = true;
                }
            }
            // Skipped when there is no current entity. After reloading, the stage is refreshed to
            // redraw with the new filters.
            if (reloadCurrent && CurrentEntity != null)
            {
                LoadRecord(((WelreLio.ThoughtNode.ConnectionStatus.Thought)CurrentEntity).Id, true, false);
                Stage.Refresh();
            }
        }

        public WelreLio.ThoughtNode.Maybe.NavigationResult OpenByName(string name, Guid thoughtId)
        {
            // The repository takes the thought id before the name, the reverse of this method's
            // parameter order.
            return Repository.OpenByName(Source.Id, thoughtId, name);
        }

        public WelreLio.ThoughtNode.Maybe.NavigationResult Navigate(Guid thoughtId, WelreLio.IStageController2.Cursors? cursor)
        {
            return Repository.Navigate(Source.Id, thoughtId, cursor);
        }

        public WelreLio.ThoughtNode.Maybe.NavigationResult OpenByIndex(int index, Guid thoughtId)
        {
            // As in OpenByName, the repository takes the thought id before the index.
            return Repository.OpenByIndex(Source.Id, thoughtId, index);
        }
    }
}
