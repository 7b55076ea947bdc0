/*
 * Brain-level reads that check a shared cache first and fall back to BrainData queries against the
 * current box. GetBrain is the core path: it takes cached thoughts, fetches only the missing ids,
 * and on a fetch loads the thought list under a lock and merges the fetched relationships into the
 * cache. The two list getters call GetBrain and re-sort its result to their source order. The
 * relation and thing-data methods pass straight through to BrainData with Boxes.BoxId.
 */
#nullable enable
using System.Diagnostics;
using WelreLio.Core.Data;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Logic.Brains;

public abstract partial class Single_Brain
{
    private static string DecryptString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// A successful result without a BrainDatabase is not treated as success. It falls through to
    /// the frozen check and then to the general failure.
    /// </summary>
    public AccessResult ExternalBrain_Open(Guid externalId, Thought.RelationshipType relationship, string brainFolderName, string brainFilename)
    {
        var aa = BrainData.Open(Guid, relationship, externalId, brainFolderName, brainFilename, DatabaseType.Standard, false, false, ThoughtStore.LoadMode.Default);
        if (aa.IsSuccess() && aa.Data?.BrainDatabase is not null)
        {
            return AccessResult.FromDatabase(aa.Data.BrainDatabase);
        }
        else if (aa.Data is not null && aa.Data.IsFrozen)
        {
            return AccessResult.Fail(new[] { DecryptString("c]DV]-!64\u0015H\u000E\u001A\u000Fáêöà\u0080ÂÖÜÏ·¹", "") });
        }

        return AccessResult.Fail(new[] { DecryptString("", "³s\u0019Ö+°D") });
    }

    public List<BrainThought> GetBrain_Thoughts()
    {
        // This order is the order the returned list follows.
        List<Guid> relevantThoughts = Think.Get_Relevants();

        BrainDataResult result = GetBrain(relevantThoughts, IncludeChildren);
        if (!result.IsSuccess())
        {
            return new List<BrainThought>();
        }

        // OrderBy is stable, and IndexOf returns -1 for ids not in the list, so such thoughts (for
        // example children) come first in the order GetBrain gave them.
        List<BrainThought> thoughts = result.Thoughts.OrderBy(z => relevantThoughts.IndexOf(z.Id)).ToList();
        MergeRelationshipComningFrom(thoughts);
        return thoughts;
    }

    public List<BrainThought> GetBrain_MainThoughts()
    {
        BrainDataResult result = GetBrain(Cache.MainThoughts, IncludeChildren);
        if (!result.IsSuccess())
        {
            return new List<BrainThought>();
        }

        // Same ordering rule as GetBrain_Thoughts, keyed on Cache.MainThoughts.
        List<BrainThought> thoughts = result.Thoughts.OrderBy(z => Cache.MainThoughts.IndexOf(z.Id)).ToList();
        MergeRelationshipComningFrom(thoughts);
        return thoughts;
    }

    public BrainDataResult GetBrain(IEnumerable<Guid> thoughtIds, bool includeChildren)
    {
        // The set removes duplicate ids and is whittled down to the ids the cache could not
        // supply.
        HashSet<Guid> all = new(thoughtIds);
        List<BrainThought> thoughts = new();
        thoughts.AddRange(Cache.GetBrain_Thoughts_FromCache(all, includeChildren));

        foreach (var tht in thoughts)
        {
            all.Remove(tht.Id);
        }

        // When every id was cached, the cache result is returned as-is, including any children it
        // added.
        if (all.Count == 0)
        {
            return BrainDataResult.FromThoughts(thoughts);
        }

        // Only the uncached ids are queried. On failure, res is returned and the cached thoughts
        // found so far are dropped.
        var res = BrainData.GetBrain(Boxes.BoxId, all, includeChildren);
        if (res.IsSuccess())
        {
            // The thought list is loaded before ResetThoughts and the relationship merge so they
            // act on a loaded cache.
            EnsureThoughtsLoaded();
            ResetThoughts();

            Cache.MergeRelationships(res.Thoughts);

            thoughts.AddRange(res.Thoughts);
            List<BrainThought> toCache = new();
            // The result is rebuilt in the caller's id order and keeps only requested ids, so
            // fetched children are left out. For ids [A,B,A] with A cached, B is fetched and the
            // result is [A,B,A].
            foreach (Guid thtId in thoughtIds)
            {
                // SingleOrDefault throws if two collected thoughts share an id, so the cache and
                // fetch results must not overlap on an id.
                var found = thoughts.SingleOrDefault(z => z.Id == thtId);
                if (found is not null)
                {
                    toCache.Add(found);
                }
            }
            return BrainDataResult.FromThoughts(toCache);
        }

        return res;
    }


    public Thought[] Get_Abilities()
    {
        // Reads this brain's Keyword relations and keeps only Ability subtypes. Get_Taskers does
        // the same for Tasker.
        return ThingInternal_Get(Guid, Thought.RelationshipType.Keyword, false)
            .Item
            .ToArray()
            .Where(z => z.Type == ThoughtSubTypes.Ability)
            .ToArray();
    }

    public Thought[] Get_Taskers()
    {
        return ThingInternal_Get(Guid, Thought.RelationshipType.Keyword, false)
            .Item
            .ToArray()
            .Where(z => z.Type == ThoughtSubTypes.Tasker)
            .ToArray();
    }

    public RelationResult GetRelationData(Guid thtId)
    {
        return BrainData.GetRelationData(Boxes.BoxId, thtId);
    }

    public ThingDataResult GetAllThingData()
    {
        return BrainData.GetAllThingData(Boxes.BoxId);
    }

    public ThingDataResult GetThingData(Guid thtId)
    {
        return BrainData.GetThingData(Boxes.BoxId, thtId);
    }

    public RelationResult GetRelationsFrom(Guid thtId, Guid relationId)
    {
        return BrainData.GetRelationsFrom(Boxes.BoxId, new List<Guid> { thtId }, relationId);
    }

    public RelationResult GetRelationsFrom(List<Guid> thtIds, Guid relationId)
    {
        return BrainData.GetRelationsFrom(Boxes.BoxId, thtIds, relationId);
    }

    public RelationResult GetRelationsFrom(Guid thtId, string name, bool exactMatch)
    {
        List<Guid> thtIds = new();
        // An empty id sends an empty id list rather than a list holding Guid.Empty. GetRelationsTo
        // does the same.
        if (thtId != Guid.Empty)
        {
            thtIds.Add(thtId);
        }
        return BrainData.GetRelationsFrom(Boxes.BoxId, thtIds, name, exactMatch);
    }

    public RelationResult GetRelationsFrom(List<Guid> thtIds, string name, bool exactMatch)
    {
        return BrainData.GetRelationsFrom(Boxes.BoxId, thtIds, name, exactMatch);
    }

    public ThingDataResult GetRelatedThingData(Guid thtId, Guid relationId)
    {
        return BrainData.GetRelatedThingData(Boxes.BoxId, new List<Guid> { thtId }, relationId);
    }

    public ThingDataResult GetRelatedThingData(List<Guid> thtIds, Guid relationId)
    {
        return BrainData.GetRelatedThingData(Boxes.BoxId, thtIds, relationId);
    }

    public RelationResult GetRelationsTo(List<Guid> thtIds, Guid relationId)
    {
        return BrainData.GetRelationsTo(Boxes.BoxId, thtIds, relationId);
    }

    public RelationResult GetRelationsTo(Guid thtId, Guid relationId)
    {
        return BrainData.GetRelationsTo(Boxes.BoxId, new List<Guid> { thtId }, relationId);
    }

    public RelationResult GetRelationsTo(Guid thtId, string name, bool exactMatch)
    {
        List<Guid> thtIds = new();
        if (thtId != Guid.Empty)
        {
            thtIds.Add(thtId);
        }
        return BrainData.GetRelationsTo(Boxes.BoxId, thtIds, name, exactMatch);
    }

    public RelationResult GetRelationsTo(List<Guid> thtIds, string name, bool exactMatch)
    {
        return BrainData.GetRelationsTo(Boxes.BoxId, thtIds, name, exactMatch);
    }

    public ThingDataResult GetThingDatas(Guid thtId)
    {
        return BrainData.GetThingDatas(Boxes.BoxId, new List<Guid> { thtId });
    }

    public ThingDataResult GetThingDatas(List<Guid> thtIds)
    {
        return BrainData.GetThingDatas(Boxes.BoxId, thtIds);
    }

    /// <summary>
    /// Loads the thought list on first use, so callers always get the cache after a load attempt.
    /// </summary>
    public ThoughtStore.ThoughtList GetThoughts()
    {
        EnsureThoughtsLoaded();
        return Cache.Thoughts;
    }

    private void EnsureThoughtsLoaded()
    {
        // IsLoaded is checked inside the lock, so concurrent first calls load the thoughts only
        // once.
        lock (_lock)
        {
            if (!Cache.Thoughts.IsLoaded)
            {
                Stopwatch stopwatch = Stopwatch.StartNew();
                var loaded = BrainData.LoadThoughts(Guid);
                // The box id and the elapsed milliseconds are logged whether or not the load
                // succeeded.
                _logger.Log(LogMessage.Format(string.Concat(
                    DecryptString("\u000F%0<:\u0002M\0\u0013íü÷ÿê\u0085ØÊÊ¤è»¤¸\u0081Ë\u0094\u0096s(", "<\u009C\u008Aß$¸©\u0081\"Rc\tÝc"),
                    $"{Cache.Boxes.BoxId}",
                    DecryptString("¯ÿó\u0084", "Ff\u008AXO-Fãñ"),
                    $"{stopwatch.ElapsedMilliseconds}")), 1768);
                // On failure the cache stays unloaded, so the next call tries the load again.
                if (loaded.IsSuccess())
                {
                    Cache.SetThoughts(loaded.Item);
                }
            }
        }
    }

    public ThoughtStore.LinkList GetLinks()
    {
        // LoadLinks runs before Cache.Links is read, so the link cache is filled first.
        LoadLinks();
        return Cache.Links;
    }
}
