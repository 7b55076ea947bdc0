/*
 * Exposes read-only queries on the current brain's links, thoughts, brain infos and calendar
 * events, plus link-mode access checks and a calendar cache. Most lookups forward to Repository,
 * scoped either by Context.RootId or by OwnerId, and return its result objects unchanged. Access
 * checks funnel through CanUseLinkMode. TryRequireAccess and ValidateAllLinks turn a failed check
 * into a message or question for the user. Calendar reads go through Tab.CalendarCache: the cache
 * is checked first, the repository fills in what is missing, and results are then served from the
 * cache.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WelreLio.Sync;

public abstract partial class ThoughtServiceBase
{
    /// <summary>
    /// Looks up a link of the thought by index, scoped to Context.RootId; GetLinkByPosition and
    /// GetLinkBetween differ only in which repository finder they use.
    /// </summary>
    public WelreLio.Core.Result.LinkLookup GetLinkByIndex(int index, System.Guid thoughtId)
    {
        return Repository.FindLinkByIndex(Context.RootId, thoughtId, index);
    }

    public WelreLio.Core.Result.LinkLookup GetLinkByPosition(int position, System.Guid thoughtId)
    {
        return Repository.FindLinkByPosition(Context.RootId, thoughtId, position);
    }

    public WelreLio.Core.Result.LinkLookup GetLinkBetween(System.Guid thoughtIdA, System.Guid thoughtIdB)
    {
        return Repository.FindLinkBetween(Context.RootId, thoughtIdA, thoughtIdB);
    }

    public WelreLio.Core.Result.LinkLookup GetLinkByKey(string key)
    {
        return Repository.FindLinkByKey(Context.RootId, key);
    }

    /// <summary>
    /// Unlike the neighbouring lookups, the brain is supplied by the caller rather than taken from
    /// Context.RootId, and the link type and direction narrow the match.
    /// </summary>
    public WelreLio.Core.Result.LinkLookup FindLink(System.Guid brainId, System.Guid thoughtIdA, System.Guid thoughtIdB, System.Guid linkTypeId, WelreLio.Core.BrainModels.LinkDirection direction)
    {
        return Repository.FindLink(brainId, thoughtIdA, thoughtIdB, linkTypeId, direction);
    }

    public WelreLio.Core.Result.ThoughtResult GetThoughtsInBrain(System.Guid brainId, System.Collections.Generic.List<System.Guid> thoughtIds)
    {
        return Repository.LoadThoughtsInBrain(brainId, thoughtIds);
    }

    /// <summary>
    /// Wraps the single id in a one-element list so the batch loader serves both GetThought and
    /// GetThoughts.
    /// </summary>
    public WelreLio.Core.Result.ThoughtResult GetThought(System.Guid thoughtId)
    {
        return Repository.LoadThoughts(Context.RootId, new System.Collections.Generic.List<System.Guid> { thoughtId });
    }

    public WelreLio.Core.Result.ThoughtResult GetThoughts(System.Collections.Generic.List<System.Guid> thoughtIds)
    {
        return Repository.LoadThoughts(Context.RootId, thoughtIds);
    }

    /// <summary>
    /// Same batch loader as GetLinksForThoughts, called with a one-element list; the result boxes
    /// the matching link ids for the given type and direction.
    /// </summary>
    public WelreLio.Core.Result.Box<System.Collections.Generic.List<System.Guid>> GetLinksForThought(System.Guid thoughtId, System.Guid typeId, WelreLio.Core.BrainModels.LinkDirection direction)
    {
        return Repository.LoadLinksForThoughts(Context.RootId, new System.Collections.Generic.List<System.Guid> { thoughtId }, typeId, direction);
    }

    public WelreLio.Core.Result.Box<System.Collections.Generic.List<System.Guid>> GetLinksForThoughts(System.Collections.Generic.List<System.Guid> thoughtIds, System.Guid typeId, WelreLio.Core.BrainModels.LinkDirection direction)
    {
        return Repository.LoadLinksForThoughts(Context.RootId, thoughtIds, typeId, direction);
    }

    public bool IsLocalOnly()
    {
        return Context.Brain.IsLocalOnly;
    }

    public bool IsSharedBrain()
    {
        return Context.Brain.IsShared;
    }

    /// <summary>
    /// Expects ActiveBrainLabel to be a Thought; any other type throws at the cast before the check
    /// runs.
    /// </summary>
    public bool IsBelleRenSet() => CanUseLinkMode(WelreLio.Core.BrainModels.SearchableEntityKind.Thought, ((WelreLio.Core.BrainModels.Thought)ActiveBrainLabel).Id);

    /// <summary>
    /// For a Link, both endpoint thoughts must pass IsConnected. For a Thought, only the id itself
    /// is checked. Any other kind throws, with the kind's name appended to the message.
    /// </summary>
    public bool CanUseLinkMode(WelreLio.Core.BrainModels.SearchableEntityKind kind, System.Guid id)
    {
        if (kind == WelreLio.Core.BrainModels.SearchableEntityKind.Link)
        {
            // A failed load is logged and reported as false rather than thrown, so callers only
            // see a denied check.
            WelreLio.Core.Result.LinkLookup lookup = LoadLink(id, true);
            if (!((WelreLio.Core.Result.Checked<WelreLio.Core.Result.LinkLookup>)lookup).IsSuccess())
            {
                Logger.Error(WelreLio.Common.Logging.LogText.Format(DecodeText("'\n\u001C<äîúÐò×ÃÅÁ\u009F¥¬ºµ\u008D\u009DÐ\u0085\u009Br\u007F}~TL\u0010[W+'s!Q\u0015", "Ïj9ðY\u00A0^ó\u0097\u0005"), new object[] { id }), 3344);
                return false;
            }
            return IsConnected(lookup.Link.ThoughtIdA) && IsConnected(lookup.Link.ThoughtIdB);
        }
        if (kind == WelreLio.Core.BrainModels.SearchableEntityKind.Thought)
        {
            return IsConnected(id);
        }
        throw new System.InvalidOperationException(DecodeText("BiaxrP\u000BV\\4\"<85\r\u000FQ\u001D\u001BïùõùËÅÙÃÇå£µú\u0084\u0086\u009B\u009F\u0089|,gcQM\u0015\u0016", "\u0085-tÙÁÐã\u009A") + kind.ToString());
    }

    private bool IsConnected(System.Guid thoughtId)
    {
        // Reads the current brain's local-only flag, so every thought id gives the same answer for
        // a given brain.
        return Context.Brain.IsLocalOnly;
    }

    /// <summary>
    /// Returns false after showing the user a message, so callers can simply stop when the thought
    /// fails the link-mode check.
    /// </summary>
    public bool TryRequireAccess(System.Guid thoughtId)
    {
        if (!CanUseLinkMode(WelreLio.Core.BrainModels.SearchableEntityKind.Thought, thoughtId))
        {
            DataAccess.ShowMessage(WelreLio.Core.Messages.Localize(DecodeText("ÔþÿÉÃÔ\u0094\u0080«¬³®\u0097¯\u0097\u0097hmk8IM_^\\", "1ä\u0011i\u000E¯×")), WelreLio.Core.Messages.Localize(DecodeText("ÏûøÌÈÉ\u009Bý\u00A0©´«¬¢\u0088\u009A\u0092fn?[jT_QU6\u001D88+\u0002\u0004\u0007", "")));
            return false;
        }
        return true;
    }

    /// <summary>
    /// Builds the cache object by reading three parts of the thought's stored data in a fixed
    /// order: items, then nodes, then attachments. Each reader stays open until the method returns.
    /// </summary>
    public WelreLio.Core.BrainModels.Cache.BelleRenBuilder LoadCalendarData(System.Guid brainId, System.Guid thoughtId)
    {
        WelreLio.Core.BrainModels.Cache.BelleRenBuilder obj = new WelreLio.Core.BrainModels.Cache.BelleRenBuilder();
        // The thought id serves both as the id and, as text, as the name in the file reference.
        obj.FileRef = new WelreLio.Core.BrainFileRef(Context.StoragePath, Context.Brain.FolderName, thoughtId, thoughtId.ToString(), WelreLio.Core.BrainModels.BrainFileKind.ThoughtBelleRen, true);
        using (StreamReader streamReader = dataStore.OpenReader(brainId, WelreLio.Core.BrainModels.SyncFileKind.ThoughtBelleRen, WelreLio.Core.StorageHelpers.FileParts.Items))
        {
            // All items go into a single HashSet added as one item set, so entries that compare
            // equal under Item's equality collapse to one.
            obj.ItemSets.Add(new System.Collections.Generic.HashSet<WelreLio.Core.BrainModels.Item>(WelreLio.Core.StorageHelpers.StreamReaderExtensions.ReadAll<WelreLio.Core.BrainModels.Item>(streamReader)));
            using (StreamReader streamReader2 = dataStore.OpenReader(brainId, WelreLio.Core.BrainModels.SyncFileKind.ThoughtBelleRen, WelreLio.Core.StorageHelpers.FileParts.Nodes))
            {
                foreach (WelreLio.Core.BrainModels.Node inBelleRen in WelreLio.Core.StorageHelpers.StreamReaderExtensions.ReadAll<WelreLio.Core.BrainModels.Node>(streamReader2))
                {
                    obj.Nodes.Add(inBelleRen);
                }
                using (StreamReader streamReader3 = dataStore.OpenReader(brainId, WelreLio.Core.BrainModels.SyncFileKind.ThoughtBelleRen, WelreLio.Core.StorageHelpers.FileParts.Attachments))
                {
                    foreach (WelreLio.Core.BrainModels.Attachment attachment in WelreLio.Core.StorageHelpers.StreamReaderExtensions.ReadAll<WelreLio.Core.BrainModels.Attachment>(streamReader3))
                    {
                        obj.Attachments.Add(attachment);
                    }
                    // The resolver is registered under the file reference's key only after all
                    // three parts were read; if any read throws, no registration happens.
                    FilePathResolverFactory.Register(obj.FileRef.Key, dataStore.GetBrainFolder(brainId));
                    return obj;
                }
            }
        }
    }

    public WelreLio.Core.Result.BrainRecord GetCalendarEvent(string eventKey, System.Guid thoughtId)
    {
        // Convenience overload that always passes false for the third argument.
        return GetCalendarEvent(eventKey, thoughtId, false);
    }

    /// <summary>
    /// Collects every thought in CurrentBrain that fails CanUseLinkMode. In silent mode it only
    /// returns whether none failed. Otherwise, no failures return true; some failures let the user
    /// choose to remove those thoughts; failures for all thoughts only show a message. Both
    /// non-empty cases return false.
    /// </summary>
    public bool ValidateAllLinks(bool silent)
    {
        List<System.Guid> list = new System.Collections.Generic.List<System.Guid>();
        foreach (System.Guid primaryId in CurrentBrain.ThoughtIds)
        {
            if (!CanUseLinkMode(WelreLio.Core.BrainModels.SearchableEntityKind.Thought, primaryId))
            {
                list.Add(primaryId);
            }
        }
        if (!silent)
        {
            if (list.Count == 0)
            {
                return true;
            }
            // With 3 failing thoughts out of 10, the user is asked; if the chosen answer equals
            // the expected text, those 3 are removed. Removed or not, the method still returns
            // false.
            if (list.Count < CurrentBrain.ThoughtIds.Count)
            {
                if (DataAccess.AskQuestion(WelreLio.Core.Messages.Localize(DecodeText("j\\]/%6v\u001E\u0005\u000E\u0011\u0008ñÍõù÷ÀÈ\u009Dî¨¼£³", "ò\u0099\u0096\u000B½ØAª¢YÊ@\"moK£\u0010\u0086")), WelreLio.Core.Messages.Localize(DecodeText("", "")), new string[2]
                {
                    WelreLio.Core.Messages.Localize(DecodeText("", "°Ù¿\u0095ËÂ\u0086»")),
                    WelreLio.Core.Messages.Localize(DecodeText("¬\u0080\u0088pd|7cF@VY/", ""))
                }) == WelreLio.Core.Messages.Localize(DecodeText("SmkRBZ\u0015\r\u0002", "Þü!\u0014ñÃþÊ¶Ýmè\u0086")))
                {
                    CurrentBrain.RemoveThoughts(list, true, true);
                }
                return false;
            }
            // Reached only when every thought failed, and the list is non-empty, so there is
            // nothing useful left to keep.
            DataAccess.ShowMessage(WelreLio.Core.Messages.Localize(DecodeText("", "")), WelreLio.Core.Messages.Localize(DecodeText("¶\u0090`d`q3eHQ\\34\n02\n\u000F\u0015V>êáÇþÎÌÓÃÛ¡\u0098»µ\u0094\u008F\u0087\u0082\u008E", "©ãÏ\u0095É©K¦á")));
            return false;
        }
        return list.Count == 0;
    }

    /// <summary>
    /// The cache is checked first. On a miss the event is loaded by OwnerId and added to the cache
    /// only when the load succeeded and returned an event. A failed result is returned as is and
    /// not cached, so the next call tries again.
    /// </summary>
    public WelreLio.Core.Result.ThoughtRecord2 GetOrFetchRecurringEvent(System.Guid recurringEventId)
    {
        WelreLio.Core.BrainModels.CalendarEventRecord cachedEvent = null;
        cachedEvent = Tab.CalendarCache.FindEvent(recurringEventId);
        if (cachedEvent != null)
        {
            return WelreLio.Core.Result.ThoughtRecord2.FromEvent(cachedEvent);
        }
        WelreLio.Core.Result.ThoughtRecord2 result = Repository.LoadCalendarEvent(OwnerId, recurringEventId);
        if (((WelreLio.Core.Result.Checked<WelreLio.Core.Result.ThoughtRecord2>)result).IsSuccess() && result.CalendarEvent != null)
        {
            Tab.CalendarCache.AddEvent(result.CalendarEvent);
        }
        return result;
    }

    /// <summary>
    /// Requires RecurringEventId to have a value; reading Value of an empty nullable throws
    /// InvalidOperationException. Returns whatever CalendarEvent the fetch result carries.
    /// </summary>
    public WelreLio.Core.BrainModels.CalendarEventRecord GetRecurringEventSeries(WelreLio.Core.BrainModels.CalendarEventRecord calendarEvent)
    {
        return GetOrFetchRecurringEvent(calendarEvent.RecurringEventId.Value).CalendarEvent;
    }

    public WelreLio.Core.Result.BrainInfo GetBrainInfo(System.Guid brainId)
    {
        return Repository.LoadBrainInfo(OwnerId, brainId);
    }

    public WelreLio.Core.Result.Box<System.Collections.Generic.List<System.Guid>> GetBelleRens(System.Guid thoughtId)
    {
        return Repository.LoadBelleRens(OwnerId, thoughtId);
    }

    public WelreLio.Core.Result.BrainInfo GetAllBrainInfos()
    {
        return Repository.LoadAllBrainInfos(OwnerId);
    }

    /// <summary>
    /// Returns an empty result when the span exceeds 455 days, unless bypassLimit is set, or when
    /// there is no Tab. Otherwise it fills the cache and answers from it, so the returned events
    /// are those the cache holds for start to end.
    /// </summary>
    public WelreLio.Core.Result.BrainInfo GetCalendarEvents(System.DateTime start, System.DateTime end, bool bypassLimit = false)
    {
        System.TimeSpan timeSpan = end - start;
        if ((!bypassLimit && timeSpan.TotalDays > 455.0) || Tab == null)
        {
            return WelreLio.Core.Result.BrainInfo.FromEvents(new System.Collections.Generic.List<WelreLio.Core.BrainModels.CalendarEventRecord>());
        }
        // Asks the cache which part of the range it lacks; dtStartMin has no value when the whole
        // range is already cached.
        Tab.CalendarCache.GetMissingRange(start, end, out var dtStartMin, out var dtStartMax);
        // Recurring events are loaded once per cache, here through Context.Repository with
        // Context.RootId. On failure the flag stays unset, so the next call retries.
        if (!Tab.CalendarCache.IsRecurringLoaded)
        {
            WelreLio.Core.Result.BrainInfo allEvents = Context.Repository.LoadAllBrainInfos(Context.RootId);
            if (((WelreLio.Core.Result.Checked<WelreLio.Core.Result.BrainInfo>)allEvents).IsSuccess())
            {
                Tab.CalendarCache.SetRecurringEvents(allEvents.CalendarEvents);
            }
        }
        if (dtStartMin.HasValue)
        {
            // Loads 30 days past the missing range to prefetch. If days 0 to 60 are requested and
            // days 20 to 60 are missing, days 20 to 90 are loaded and recorded in the cache as
            // covered.
            System.DateTime dateTime = dtStartMax.Value + System.TimeSpan.FromDays(30.0);
            WelreLio.Core.Result.BrainInfo loaded = Repository.LoadCalendarEvents(OwnerId, dtStartMin.Value, dateTime);
            if (((WelreLio.Core.Result.Checked<WelreLio.Core.Result.BrainInfo>)loaded).IsSuccess() && loaded.CalendarEvents != null)
            {
                // The extended range is passed with the events so the cache counts those days as
                // loaded, even days that had no events.
                Tab.CalendarCache.AddRange(loaded.CalendarEvents, dtStartMin.Value, dateTime);
            }
        }
        return WelreLio.Core.Result.BrainInfo.FromEvents(Tab.CalendarCache.GetEvents(start, end));
    }
}
