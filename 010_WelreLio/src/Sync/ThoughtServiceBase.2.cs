/*
 * Reads thought records for the current root through Repository, serving lists from the Tab cache
 * first and fetching only the IDs Tab lacks, which are then merged back into Tab. Most link,
 * relate, unlink and retrieve methods pass straight through to Repository with Context.RootId,
 * wrapping a single ID in a one-element list. EnsureLoaded fills Tab's snapshot under stateLock,
 * and SelectThoughts and GetSnapshot call it before using the snapshot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Model.BrainModels;
using WelreLio.Model.BrainModels.Cache;
using WelreLio.Model.Result;

namespace WelreLio.Sync;

public abstract partial class ThoughtServiceBase
{
    /// <summary>
    /// Does a full, uncached fetch and converts the record on success; otherwise it fails with one
    /// of two decoded messages, the first when the returned data is marked restricted and the
    /// second for every other outcome.
    /// </summary>
    public BrainRecord FetchNode(Guid nodeId, Attachment.CalendarQuery query, string title, string ownerFilter)
    {
        FetchResult result = Repository.FetchRecord(OwnerId, query, nodeId, title, ownerFilter, FetchMode.Full, false, false, CacheKind.None);
        if (result.IsOk() && result.Data.Record != null)
        {
            return BrainRecord.From(result.Data.Record);
        }
        // Data is checked for null before IsRestricted is read, so a result without data falls
        // through to the general failure.
        if (result.Data != null && result.Data.IsRestricted)
        {
            return Checked<BrainRecord>.Fail(new string[] { DecodeText("SmTFM]Q&$%x>\n\u001F\u0011\u001Aæð°òæÌßÇÉ", "\u001DÔ;ä¥Õ\u008Ej") });
        }
        return Checked<BrainRecord>.Fail(new string[] { DecodeText("^~OAQ_b=?w=\u0017\t\u0012\u000Eä¨î¶óÁÜ\u0092Ø´³¯¶´\u008E\u008F\u009F\u008C", "YÅ^\u009A\u00A0¥ê\u0084") });
    }

    /// <summary>
    /// Thoughts come back in TabStatus order: for IDs [A, B, C] and a graph holding C and A, the
    /// result is [A, C]. IDs that SelectThoughts cannot resolve are dropped, and a failed select
    /// gives an empty list.
    /// </summary>
    public List<Item> GetOrderedThoughts()
    {
        List<Guid> orderedIds = TabStatus.GetOrderedIds();
        ThoughtGraph graph = SelectThoughts(orderedIds, IsConnected2);
        if (graph.IsOk())
        {
            List<Item> thoughts = graph.Thoughts.OrderBy(thought => orderedIds.IndexOf(thought.Id)).ToList();
            PrepareItems(thoughts);
            return thoughts;
        }
        return new List<Item>();
    }

    /// <summary>
    /// Same as GetOrderedThoughts but takes its order from Tab.OrderedIds, which the sort lambda
    /// reads again for each element.
    /// </summary>
    public List<Item> GetOrderedThoughtsOf()
    {
        ThoughtGraph graph = SelectThoughts(Tab.OrderedIds, IsConnected2);
        if (graph.IsOk())
        {
            List<Item> thoughts = graph.Thoughts.OrderBy(thought => Tab.OrderedIds.IndexOf(thought.Id)).ToList();
            PrepareItems(thoughts);
            return thoughts;
        }
        return new List<Item>();
    }

    /// <summary>
    /// When every ID is already in Tab, the result keeps Tab.Find's order; only the fetch path
    /// below rebuilds thoughtIds order.
    /// </summary>
    public ThoughtGraph SelectThoughts(IEnumerable<Guid> thoughtIds, bool connected)
    {
        // Duplicate IDs collapse here, so each missing ID is requested once.
        HashSet<Guid> missingIds = new HashSet<Guid>(thoughtIds);
        List<Item> found = new List<Item>();
        found.AddRange(Tab.Find(missingIds, connected));
        foreach (Item item in found)
        {
            missingIds.Remove(item.Id);
        }
        if (missingIds.Count == 0)
        {
            return ThoughtGraph.FromThoughts(found);
        }
        // Only the IDs that Tab did not have are sent to the repository.
        ThoughtGraph fetched = Repository.SelectThoughts(Context.RootId, missingIds, connected);
        if (!fetched.IsOk())
        {
            // On failure the repository result is returned as is, and any thoughts already found
            // in Tab are discarded.
            return fetched;
        }
        // The snapshot is loaded and the cache readied before Merge, so fetched thoughts go into a
        // loaded Tab.
        EnsureLoaded();
        EnsureCacheReady();
        Tab.Merge(fetched.Thoughts);
        found.AddRange(fetched.Thoughts);
        List<Item> ordered = new List<Item>();
        foreach (Guid thoughtId in thoughtIds)
        {
            // SingleOrDefault throws if found holds the same Id twice. A repeated ID in thoughtIds
            // adds the same item again, so [A, A] yields [A, A].
            Item match = found.SingleOrDefault(item => item.Id == thoughtId);
            if (match != null)
            {
                ordered.Add(match);
            }
        }
        return ThoughtGraph.FromThoughts(ordered);
    }

    /// <summary>
    /// Loads all attachments for OwnerId and keeps only those of type KindEleven;
    /// GetKindFourteenItems filters the same way.
    /// </summary>
    public Attachment[] GetKindElevenItems()
    {
        return GetAttachments(OwnerId, Attachment.CalendarQuery.All, false).Item.ToArray()
            .Where(attachment => attachment.Type == EventType.KindEleven)
            .ToArray();
    }

    public Attachment[] GetKindFourteenItems()
    {
        return GetAttachments(OwnerId, Attachment.CalendarQuery.All, false).Item.ToArray()
            .Where(attachment => attachment.Type == EventType.KindFourteen)
            .ToArray();
    }

    public ServiceResult FindNode(Guid nodeId)
    {
        return Repository.FindNode(Context.RootId, nodeId);
    }

    public ThoughtResult GetRoot()
    {
        return Repository.GetRoot(Context.RootId);
    }

    public ThoughtResult GetParents(Guid thoughtId)
    {
        return Repository.GetParents(Context.RootId, thoughtId);
    }

    public ServiceResult Link(Guid childId, Guid parentId)
    {
        return Repository.Link(Context.RootId, new List<Guid> { childId }, parentId);
    }

    public ServiceResult LinkMany(List<Guid> childIds, Guid parentId)
    {
        return Repository.Link(Context.RootId, childIds, parentId);
    }

    /// <summary>
    /// Guid.Empty is not forwarded: the repository then receives an empty ID list together with the
    /// name and flag.
    /// </summary>
    public ServiceResult Link(Guid childId, string name, bool flag)
    {
        List<Guid> childIds = new List<Guid>();
        if (childId != Guid.Empty)
        {
            childIds.Add(childId);
        }
        return Repository.Link(Context.RootId, childIds, name, flag);
    }

    public ServiceResult LinkMany(List<Guid> childIds, string name, bool flag)
    {
        return Repository.Link(Context.RootId, childIds, name, flag);
    }

    public ThoughtResult Unlink(Guid childId, Guid parentId)
    {
        return Repository.Unlink(Context.RootId, new List<Guid> { childId }, parentId);
    }

    public ThoughtResult UnlinkMany(List<Guid> childIds, Guid parentId)
    {
        return Repository.Unlink(Context.RootId, childIds, parentId);
    }

    public ServiceResult RelateMany(List<Guid> thoughtIds, Guid targetId)
    {
        return Repository.Relate(Context.RootId, thoughtIds, targetId);
    }

    public ServiceResult Relate(Guid thoughtId, Guid targetId)
    {
        return Repository.Relate(Context.RootId, new List<Guid> { thoughtId }, targetId);
    }

    /// <summary>
    /// As with Link by name, Guid.Empty produces an empty ID list instead of a list holding the
    /// empty Guid.
    /// </summary>
    public ServiceResult Relate(Guid thoughtId, string name, bool flag)
    {
        CalendarRepository.NoteRepository repository = Repository;
        Guid rootId = Context.RootId;
        List<Guid> thoughtIds;
        if (thoughtId != Guid.Empty)
        {
            thoughtIds = new List<Guid>();
            thoughtIds.Add(thoughtId);
        }
        else
        {
            thoughtIds = new List<Guid>();
        }
        return repository.Relate(rootId, thoughtIds, name, flag);
    }

    public ServiceResult RelateMany(List<Guid> thoughtIds, string name, bool flag)
    {
        return Repository.Relate(Context.RootId, thoughtIds, name, flag);
    }

    public ThoughtResult Retrieve(Guid thoughtId)
    {
        return Repository.Retrieve(Context.RootId, new List<Guid> { thoughtId });
    }

    public ThoughtResult RetrieveMany(List<Guid> thoughtIds)
    {
        return Repository.Retrieve(Context.RootId, thoughtIds);
    }

    /// <summary>
    /// Loads the snapshot first, so callers get a loaded index unless the repository load fails.
    /// </summary>
    public ThoughtIndex GetSnapshot()
    {
        EnsureLoaded();
        return Tab.Snapshot;
    }

    private void EnsureLoaded()
    {
        lock (stateLock)
        {
            // The IsLoaded check sits inside the lock, so concurrent callers trigger one load. A
            // failed load leaves the snapshot unloaded, and the next call tries again.
            if (!Tab.Snapshot.IsLoaded)
            {
                Stopwatch stopwatch = Stopwatch.StartNew();
                Box<ILazyValue<Item, Guid>> loaded = Repository.LoadThoughts(OwnerId);
                // The elapsed time and root ID are logged whether or not the load succeeded.
                Logger.Info(LogMessage.Format(string.Concat(DecodeText("ÂúýÇÏÕ\u0098Ë®¢¡¼\u008A\u009DÐ\u0083\u0087vh4oPLU\u0017X*>s", "´Í®]"), $"{Tab.Request.RootId}", DecodeText("ë»·À", "\\¿8wr`d"), $"{stopwatch.ElapsedMilliseconds}"), Array.Empty<object>()), 1777);
                if (loaded.IsOk())
                {
                    Tab.Load(loaded.Item);
                }
            }
        }
    }
}
