/*
 * Gives access to one brain's thoughts, tags and types, passing most calls on to BrainOperations
 * with the brain's id. Reads go through BrainCache first. GetThoughts returns the cached thoughts,
 * fetches any missing ones, adds those to the cache and keeps the requested order. Recent and
 * pinned lists are sorted by their own id lists and run through PrepareThoughts.
 * EnsureThoughtsLoaded fills the whole thought store under a lock before the store is handed out
 * or extended.
 */
namespace WelreLio.Client;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Caching;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;

public abstract partial class BrainClientBase
{
    /// <summary>
    /// Passes both strings to EncodedStringTable.Decode; every message in this file is built
    /// through it.
    /// </summary>
    private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

    public ThoughtResult CreateThought(Guid typeId, BrainItem.Category category, string name, string label)
    {
        // Creates the thought as private, with both flags false and the default cache mode.
        var result = BrainOperations.CreateThought(BrainId, category, typeId, name, label, ThoughtAccess.Private, false, false, CacheMode.Default);
        if (result.IsSuccess() && result.Data!.Thought is not null)
            return ThoughtResult.FromThought(result.Data.Thought);
        // A failure caused by an existing thought gets its own message; any other failure gets the
        // general one below.
        if (result.Data is not null && result.Data.AlreadyExists)
            return Result<ThoughtResult>.Fail(DecodeString("", "ü\u0081<%"));
        return Result<ThoughtResult>.Fail(DecodeString("", "\u0099:\u0081me ~\u00ADõ¾ª"));
    }

    public List<Thought> GetRecentThoughts()
    {
        var recentIds = RecentThoughts.GetIds();

        var result = GetThoughts(recentIds, IncludeForgotten);
        if (result.IsSuccess())
        {
            // Sorts by each id's position in the recent list, so thoughts come back in recent-list
            // order rather than the order GetThoughts returns them.
            var thoughts = result.Thoughts.OrderBy(thought => recentIds.IndexOf(thought.Id)).ToList();
            PrepareThoughts(thoughts);
            return thoughts;
        }

        // On failure the caller gets an empty list, not an error.
        return new();
    }

    public List<Thought> GetPinnedThoughts()
    {
        var result = GetThoughts(BrainCache.PinnedThoughtIds, IncludeForgotten);
        if (result.IsSuccess())
        {
            var thoughts = result.Thoughts.OrderBy(thought => BrainCache.PinnedThoughtIds.IndexOf(thought.Id)).ToList();
            PrepareThoughts(thoughts);
            return thoughts;
        }

        return new();
    }

    public ThoughtsResult GetThoughts(IEnumerable<Guid> thoughtIds, bool includeForgotten)
    {
        // The set drops duplicate ids, so each thought is looked up and fetched at most once.
        var missingIds = new HashSet<Guid>(thoughtIds);
        var thoughts = new List<Thought>();
        thoughts.AddRange(BrainCache.FindThoughts(missingIds, includeForgotten));
        foreach (var thought in thoughts)
            missingIds.Remove(thought.Id);
        // When the cache has everything, the thoughts come back in the order FindThoughts gave
        // them, not in the order of thoughtIds.
        if (missingIds.Count == 0)
            return ThoughtsResult.Success(thoughts);

        var loaded = BrainOperations.GetThoughts(Brain.BrainId, missingIds, includeForgotten);
        if (!loaded.IsSuccess())
            return loaded;

        // Makes sure the full store and the index are loaded before the fetched thoughts are added
        // to the cache.
        EnsureThoughtsLoaded();
        EnsureIndexLoaded();
        BrainCache.AddThoughts(loaded.Thoughts);
        thoughts.AddRange(loaded.Thoughts);

        var ordered = new List<Thought>();
        // Builds the result in request order. Ids that match no thought are dropped, and repeated
        // ids repeat the thought. Example: ids [A,B,A] with A cached gives missing {B}, so B is
        // fetched and the result is [A,B,A].
        foreach (var thoughtId in thoughtIds)
        {
            var thought = thoughts.SingleOrDefault(candidate => candidate.Id == thoughtId);
            if (thought is not null)
            {
                ordered.Add(thought);
            }
        }

        return ThoughtsResult.Success(ordered);
    }

    /// <summary>
    /// Reads the non-forgotten system items and keeps only type definitions; GetTagDefinitions does
    /// the same for tag definitions.
    /// </summary>
    public BrainItem[] GetTypeDefinitions() =>
        GetItems(BrainId, BrainItem.Category.System, false).Item.ToArray().Where(item => item.Type == ItemType.TypeDefinition).ToArray();

    public BrainItem[] GetTagDefinitions() =>
        GetItems(BrainId, BrainItem.Category.System, false).Item.ToArray().Where(item => item.Type == ItemType.TagDefinition).ToArray();

    public OperationResult DeleteThought(Guid thoughtId) =>
        BrainOperations.DeleteThought(Brain.BrainId, thoughtId);

    public BatchResult PurgeDeleted() =>
        BrainOperations.PurgeDeleted(Brain.BrainId);

    public BatchResult RestoreThought(Guid thoughtId) =>
        BrainOperations.RestoreThought(Brain.BrainId, thoughtId);

    public OperationResult AddThoughtTag(Guid thoughtId, Guid tagId) =>
        BrainOperations.AddTag(Brain.BrainId, new List<Guid> { thoughtId }, tagId);

    public OperationResult AddThoughtsTag(List<Guid> thoughtIds, Guid tagId) =>
        BrainOperations.AddTag(Brain.BrainId, thoughtIds, tagId);

    public OperationResult AddThoughtTag(Guid thoughtId, string tagName, bool createIfMissing)
    {
        var thoughtIds = new List<Guid>();
        // Guid.Empty leads to an empty id list being sent, rather than a list that holds
        // Guid.Empty.
        if (thoughtId != Guid.Empty)
            thoughtIds.Add(thoughtId);
        return BrainOperations.AddTag(Brain.BrainId, thoughtIds, tagName, createIfMissing);
    }

    public OperationResult AddThoughtsTag(List<Guid> thoughtIds, string tagName, bool createIfMissing) =>
        BrainOperations.AddTag(Brain.BrainId, thoughtIds, tagName, createIfMissing);

    public BatchResult RemoveThoughtTag(Guid thoughtId, Guid tagId) =>
        BrainOperations.RemoveTag(Brain.BrainId, new List<Guid> { thoughtId }, tagId);

    public BatchResult RemoveThoughtsTag(List<Guid> thoughtIds, Guid tagId) =>
        BrainOperations.RemoveTag(Brain.BrainId, thoughtIds, tagId);

    public OperationResult SetThoughtsType(List<Guid> thoughtIds, Guid typeId) =>
        BrainOperations.SetType(Brain.BrainId, thoughtIds, typeId);

    public OperationResult SetThoughtType(Guid thoughtId, Guid typeId) =>
        BrainOperations.SetType(Brain.BrainId, new List<Guid> { thoughtId }, typeId);

    public OperationResult SetThoughtType(Guid thoughtId, string typeName, bool createIfMissing)
    {
        var thoughtIds = new List<Guid>();
        // Same handling as in AddThoughtTag: an empty thought id results in an empty list.
        if (thoughtId != Guid.Empty)
            thoughtIds.Add(thoughtId);
        return BrainOperations.SetType(Brain.BrainId, thoughtIds, typeName, createIfMissing);
    }

    public OperationResult SetThoughtsType(List<Guid> thoughtIds, string typeName, bool createIfMissing) =>
        BrainOperations.SetType(Brain.BrainId, thoughtIds, typeName, createIfMissing);

    public BatchResult ClearThoughtType(Guid thoughtId) =>
        BrainOperations.ClearType(Brain.BrainId, new List<Guid> { thoughtId });

    public BatchResult ClearThoughtsType(List<Guid> thoughtIds) =>
        BrainOperations.ClearType(Brain.BrainId, thoughtIds);

    public ThoughtStore GetThoughtStore()
    {
        EnsureThoughtsLoaded();
        return BrainCache.Thoughts;
    }

    void EnsureThoughtsLoaded()
    {
        // The load check sits inside the lock, so concurrent callers start at most one full load.
        lock (_x__x__xx__x__x_xx__xxxx)
        {
            if (BrainCache.Thoughts.IsLoaded == false)
            {
                var stopwatch = Stopwatch.StartNew();
                var result = BrainOperations.LoadAllThoughts(BrainId);
                // The load time is logged whether or not the load succeeded.
                Log.Info(LogMessage.Create(DecodeString("", "NêªM+øíä\u001C") + $"{BrainCache.Context.BrainId}" + DecodeString("e%=z", "\u0081»ºMR³eÝ\u001E") + $"{stopwatch.ElapsedMilliseconds}"));
                // On failure LoadThoughts is not called, so nothing is put into the store.
                if (result.IsSuccess())
                    BrainCache.LoadThoughts(result.Item);
            }
        }
    }

    /// <summary>
    /// Works like GetThoughtStore, but loads links through EnsureLinksLoaded before returning the
    /// link store.
    /// </summary>
    public LinkStore GetLinkStore()
    {
        EnsureLinksLoaded();
        return BrainCache.Links;
    }
}
