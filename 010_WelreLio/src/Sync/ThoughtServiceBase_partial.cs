/*
 * Runs thought searches, turns the hits into loaded thoughts or links, hides some by their
 * forgotten or access-control state, and reads and writes the home and help attachments.
 * SearchThoughts runs a full search, keeps only entity hits and hands them to ResolveBelleRens.
 * ResolveBelleRens loads thoughts in one batch through SelectThoughts and loads each id the batch
 * did not return through LoadLink. FindThoughtByLocation looks up the home and help attachments.
 * LoadAttachment writes them either straight to the repository from an open file or through a
 * queued save task when NormalizeName returns empty. LoadThought and LoadThoughts suspend
 * fileEventProcessor while the repository reads.
 */
using System.Diagnostics;
using WelreLio.Core.Logging;
using WelreLio.Data;
using WelreLio.Data.BrainModels;
using WelreLio.Sync.Tasks;
using WelreLio.Data.Result;
using WelreLio.Core;
using Ixlerio.Platform.Desktop;
using Ixlerio;
using WelreLio.Sync;
using WelreLio.Search;

namespace WelreLio.Sync;

public abstract partial class ThoughtServiceBase
{
    public List<SearchableItem> SearchThoughts(string query, bool normalizeQuery, bool keepUnresolved, int maxResults = 100)
    {
        // The stopwatch is never reset, so the second log entry shows the total time for search
        // plus resolution, not resolution alone.
        var stopwatch = Stopwatch.StartNew();

        // When normalizeQuery is false the raw query goes to the searcher unchanged.
        var searchText = normalizeQuery
            ? Searcher.NormalizeQuery(query)
            : query;

        // Reading Result blocks the calling thread until the search task finishes.
        var items = Searcher.Search(searchText, 100, this, null, null, SearchMode.Full, null).Result.Items;

        // Hits of any other kind are dropped here, so ResolveBelleRens only ever receives entity
        // hits from this path.
        items = items
            .Where(item => item.Kind == SearchableEntityKind.Entity)
            .ToList();

        Logger.Debug(LogMessage.Format(string.Concat(DecodeText("aSZT_+'46+5\u0008\u0015\táá°ôöÀÏØÊ®¡¡¢ýÕË²Ù", "ð%÷\u0012o"), stopwatch.ElapsedMilliseconds.ToString())), 1407);

        var resolved = ResolveBelleRens(items, keepUnresolved);

        Logger.Debug(LogMessage.Format(string.Concat(DecodeText("]W^P[W+(:/1\u000C\u0011\u0005\u001Dí¬ðòÄËÄÆÒ\u00AD¥¦ùÓÇ®Õ", ""), stopwatch.ElapsedMilliseconds.ToString())), 1411);

        return resolved;
    }

    public int CountMatchingThoughts(string name, int maxResults = 100)
    {
        // The search runs on the normalized name, but the count below compares each thought
        // against the raw name.
        var items = Searcher.Search(Searcher.NormalizeQuery(name), 100, this, null, null, SearchMode.NamesOnly, null).Result.Items;

        var result = 0;

        foreach (var item in items)
        {
            // A hit counts only if it matched on the name field and is an Item whose name equals
            // the query when both are lowercased. For example, "Plan" counts a thought named
            // "plan" but not one named "Planning". ToLower uses the current culture.
            if (item.MatchedOn == MatchField.Name)
            {
                if (item.Entity is Item thought &&
                    thought.Name.ToLower() == name.ToLower())
                {
                    result++;
                }
            }
        }

        return result;
    }

    public List<SearchableItem> ResolveBelleRens(List<SearchableItem> items, bool keepUnresolved)
    {
        var entities = new Dictionary<Guid, ISearchableEntity>();

        // External hits are left out and repeated ids are collapsed, so each local id is loaded
        // once.
        var ids = items
            .Where(item => item.Kind == SearchableEntityKind.Entity && !item.IsExternal)
            .Select(item => item.EntityId)
            .Distinct()
            .ToList();

        var graph = SelectThoughts(ids, true);

        // If the batch load fails, every item is dropped, including external items and items that
        // already carried an entity.
        if (!graph.IsSuccess())
        {
            return new List<SearchableItem>();
        }

        foreach (var thought in graph.Thoughts)
        {
            entities[thought.Id] = thought;
        }

        // An id that is not among the returned thoughts is taken to be a link and loaded on its
        // own.
        foreach (var id in ids)
        {
            if (!entities.ContainsKey(id))
            {
                entities[id] = LoadLink(id, true).Link;
            }
        }

        var results = new List<SearchableItem>();

        foreach (var item in items)
        {
            // An entity the item already carries is kept. Otherwise it is looked up, and it stays
            // null if neither load produced it.
            if (item.Entity == null)
            {
                item.Entity = entities.TryGetValue(item.EntityId, out var entity) ? entity : null;
            }

            if (item.Entity != null)
            {
                if (item.Entity is Item thought)
                {
                    // Forgotten thoughts are hidden while IsConnected2 is false, and private
                    // thoughts are hidden while IsSyncing is true.
                    if (!IsConnected2)
                    {
                        if (thought.ForgottenDateTime != null)
                        {
                            continue;
                        }
                    }

                    if (IsSyncing)
                    {
                        if (thought.ACType == EnumHelper.ToValue(AccessControlType.Private))
                        {
                            continue;
                        }
                    }
                }
                else if (item.Entity is Node link)
                {
                    // A link is judged by both of its endpoint thoughts and is hidden if either
                    // one would be hidden under the same two rules.
                    Item thoughtA = GetThought(link.ThoughtIdA)
                        .Thought;

                    Item thoughtB = GetThought(link.ThoughtIdB)
                        .Thought;

                    if (!IsConnected2)
                    {
                        if (thoughtA.ForgottenDateTime != null || thoughtB.ForgottenDateTime != null)
                        {
                            continue;
                        }
                    }

                    if (IsSyncing)
                    {
                        if (thoughtA.ACType == EnumHelper.ToValue(AccessControlType.Private) ||
                            thoughtB.ACType == EnumHelper.ToValue(AccessControlType.Private))
                        {
                            continue;
                        }
                    }

                    // An unnamed link is shown as the two endpoint names joined by a fixed
                    // separator.
                    if (string.IsNullOrEmpty(link.Name))
                    {
                        item.DisplayName = thoughtA.Name + DecodeText("oh}", "") + thoughtB.Name;
                    }
                    else
                    {
                        item.DisplayName = link.Name;
                    }
                }
            }
            else if (!item.IsExternal && !keepUnresolved)
            {
                Logger.Warning(LogMessage.Format(string.Concat(DecodeText("tE\\L3#??\u007F\u0015\u0008\u0015\táá°åûÖÙßÎá", "ØÅÂÅ«Ø\u0080LÕ"), item.EntityId, DecodeText("", ""))), 1493);
                continue;
            }

            results.Add(item);
        }

        return results;
    }

    public Attachment GetRootThought(
        bool useCache,
        out bool fromCache)
    {
        fromCache = false;

        // fromCache is true only when the cached root thought is returned.
        if (useCache && CachedRootThought != null)
        {
            fromCache = true;

            return CachedRootThought;
        }

        // This may return null if the context is read-only, the lookup fails or no attachment has
        // the home location.
        return FindThoughtByLocation(Attachment.HomeLocation);
    }

    public void NavigateHome() =>
        NavigateTo(Attachment.HomeLocation);

    public void OpenThought(string path) =>
        LoadAttachment(path, Attachment.HomeLocation);

    public void SaveAttachment(Guid attachmentId, string content)
    {
        // Busy state is set only when the write succeeds. A non-empty returned string is
        // registered with PathAccess first.
        var result = Repository.WriteAttachment(Context.RootId, attachmentId, content);

        if (result.IsSuccess())
        {
            if (!string.IsNullOrEmpty(result.String))
            {
                PathAccess.Default.Register(result.String);
            }

            SetBusy(true);
        }
    }

    public void OpenHelp()
    {
        NavigateTo(Attachment.HelpLocation);

        EventHub.Publish(new BrainChangedEvent(Context.Account.UserId, OwnerId, false));
    }

    public void OpenLink(string path)
    {
        LoadAttachment(path, Attachment.HelpLocation);

        EventHub.Publish(new BrainChangedEvent(Context.Account.UserId, OwnerId, false));
    }

    protected Attachment FindThoughtByLocation(string location)
    {
        // Read-only contexts skip the repository query and return null.
        if (!Context.IsReadOnly)
        {
            var record = Repository.GetAttachments(Context.RootId, Context.RootId, Attachment.CalendarQuery.Thought);

            if (record.IsSuccess())
            {
                return record.Data.Attachments.FirstOrDefault(attachment => attachment.Location == location);
            }
        }
        
        return null;
    }

    public string GetDefaultFilePath() => NormalizeName(Attachment.HelpLocation);

    void LoadAttachment(string path, string location)
    {
        var normalizedName = NormalizeName(location);

        // An empty normalized name sends the file through an import task that attaches it to the
        // owner's thought. A non-empty one leads to a direct write.
        if (string.IsNullOrEmpty(normalizedName))
        {
            var task = new TabChangedEventArgs(
                new[] { path },
                CreateImportSources(ImportSource.File,
                new[] { path }),
                ImportBehavior.Attach,
                Notifier,
                DataAccess, (() => new ThoughtAttachmentDestination(OwnerId, Attachment.CalendarQuery.Thought)), Cache.CacheKind.Temporary, null, false);

            // Single throws unless the task holds exactly one item. A single path is passed in, so
            // one item is expected.
            task.Items.Single().SourceLocation = location;

            task.Items.Single().TargetLocation = location;

            CreateSaveTask(task);

            return;
        }

        // The using block disposes the stream after the write, and also when a location other than
        // home or help reaches the throw.
        using (var stream = File.OpenRead(path))
        {
            if (location == Attachment.HomeLocation)
            {
                Repository.WriteHomeAttachment(Context.RootId, stream);

                // Only the home write reveals the file afterwards. The help write returns without
                // revealing it.
                RevealInFolder(normalizedName);

                return;
            }

            if (location == Attachment.HelpLocation)
            {
                Repository.WriteHelpAttachment(Context.RootId, stream);
                return;
            }

            throw new Exception(DecodeText("[{y[ZT[K#)t=\u000B\u0005\u0015<\u001Bü", "w°'¾Iõ3ÔoB[p"));
        }
    }

    protected void RevealInFolder(string path)
    {
        // A null path is ignored. An empty string is not checked and is passed on.
        if (path == null)
        {
            return;
        }

        PathAccess.Default.Register(path);
        Shell.Reveal(path, null);
    }

    protected AttachmentListResult GetCurrentAttachments()
    {
        var result = Repository.GetAttachmentList(Context.RootId);

        // A failed listing is replaced by an empty successful list, so callers never see the
        // repository error.
        if (result.IsSuccess() == false)
        {
            return AttachmentListResult.FromItems(new List<AttachmentInfo>());
        }

        return result;
    }

    public BrainRecord LoadThought(Guid thoughtId, bool includeDetails)
    {
        // The suspension is disposed once the read returns or throws, so file events always
        // resume.
        using (fileEventProcessor.Suspend(null))
        {
            return Repository.ReadThought(Context.RootId, thoughtId, includeDetails);
        }
    }

    public BrainRecord LoadThoughts(
        List<Guid> thoughtIds,
        bool includeDetails,
        Action<int> progress)
    {
        using (fileEventProcessor.Suspend(null))
        {
            return Repository.ReadThoughts(Context.RootId, thoughtIds, includeDetails, progress);
        }
    }
}
