/*
 * Loads a brain's thoughts and links into a shared cache on first use, and gathers the
 * neighborhood of a thought by expanding outward through repository lookups. ExpandNeighbors seeds
 * an exclusion set with the root and, optionally, pinned and type thoughts. CollectNeighbors then
 * walks outward level by level, using that same set as its visited record so that ids already
 * gathered are not added again. At each level, forgotten or private thoughts are filtered out
 * according to ShowForgotten and HidePrivate. Name helpers count or rename matching thoughts, and
 * search calls pass through to the repository, scoped by the current source or selection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using LinkTable = WelreLio.ThoughtNode.ConnectionStatus.LayoutTypes.LinkTable;
using SearchField = WelreLio.ThoughtNode.ConnectionStatus.SearchField;
using SearchMatch = WelreLio.ThoughtNode.SearchMatch;
using Thought2 = WelreLio.ThoughtNode.ConnectionStatus.Thought2;

namespace WelreLio.Licensing;

public abstract partial class AttachmentProviderBase
{
    private static string DecodeText(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// The loaded check sits inside the lock, so concurrent callers cannot both query the
    /// repository. A failed query leaves the cache unloaded, and the next call tries again.
    /// </summary>
    private void EnsureThoughtsLoaded()
    {
        lock (____x___x__xx__x_x_x____)
        {
            if (!Cache.Thoughts.IsLoaded)
            {
                var stopwatch = Stopwatch.StartNew();
                var result = Repository.GetAllThoughts(BrainId);
                // Elapsed time is logged before the success check, so failed loads are logged too.
                Logger.Info(LogMessages.MessageFactory.Create(DecodeText("", "$9\u0090P¿\u0002ÌÜòðøn") + $"{Cache.ActiveSource.Key}" + DecodeText("9II\u000E", "NÕzz½¡ö<\u0019") + $"{stopwatch.ElapsedMilliseconds}", Array.Empty<object>()));
                if (result.IsSuccess())
                {
                    Cache.SetThoughts(result.Item);
                }
            }
        }
    }

    public LinkTable GetLinks()
    {
        EnsureLinksLoaded();
        return Cache.Links;
    }

    /// <summary>
    /// Same pattern as the thought load, but with its own lock, so a links load and a thoughts load
    /// do not wait on each other.
    /// </summary>
    private void EnsureLinksLoaded()
    {
        lock (_x_x___x_xxx_xx_xx__x_x)
        {
            if (!Cache.Links.IsLoaded)
            {
                var stopwatch = Stopwatch.StartNew();
                var result = Repository.GetAllLinks(BrainId);
                Logger.Info(LogMessages.MessageFactory.Create(DecodeText("", "ç)¹û^\u008FS,°") + $"{Cache.ActiveSource.Key}" + DecodeText("½ÍÅ\u0092", "G\u0094kVÐ") + $"{stopwatch.ElapsedMilliseconds}", Array.Empty<object>()));
                if (result.IsSuccess())
                {
                    Cache.SetLinks(result.Item);
                }
            }
        }
    }

    /// <summary>
    /// Indent grows by 3 per level, so a root label gets 0 leading spaces, a child 3 and a
    /// grandchild 6. A repeated id overwrites the earlier entry.
    /// </summary>
    public void BuildIndentedNames(Dictionary<Guid, string> names, List<ThoughtGroup<Thought2>> groups, int indent)
    {
        foreach (var group in groups)
        {
            string? name = new string(' ', indent) + group.Value.Label;
            names[group.Value.Id] = name;
            BuildIndentedNames(names, group.Children, indent + 3);
        }
    }

    public IReadOnlyList<Guid> SelectedThoughtIds => Selection.SelectedIds;

    public void SelectNeighborhood(Guid thoughtId, bool includeParents, bool includeChildren, bool includeJumps, bool leavesOnly, bool includeRoot, bool includePinned, bool includeTypes, bool appendToSelection, int depth)
    {
        var ids = ExpandNeighbors(thoughtId, includeParents, includeChildren, includeJumps, leavesOnly, includeRoot, includePinned, includeTypes, depth);
        Selection.Select(ids, appendToSelection);
    }

    /// <summary>
    /// Pinned and type ids are added to the exclusion set before traversal, so the walk neither
    /// returns them as neighbors nor expands through them.
    /// </summary>
    public HashSet<Guid> ExpandNeighbors(Guid rootId, bool includeParents, bool includeChildren, bool includeJumps, bool leavesOnly, bool includeRoot, bool includePinned, bool includeTypes, int depth)
    {
        HashSet<Guid> excluded = new HashSet<Guid>() { rootId };

        if (!includePinned)
        {
            excluded.UnionWith(GetPinnedThoughts().GetAll().Select(thought => thought.Id));
        }

        if (!includeTypes)
        {
            excluded.UnionWith(GetTypeThoughts().GetAll().Select(thought => thought.Id));
        }

        HashSet<Guid> result = CollectNeighbors(rootId, includeParents, includeChildren, includeJumps, leavesOnly, depth, excluded);

        // CollectNeighbors puts the start id into its result unless filtering drops it, so it is
        // removed here when not wanted.
        if (!includeRoot)
        {
            result.Remove(rootId);
        }

        return result;
    }

    /// <summary>
    /// A repository failure becomes an empty set, so traversal quietly stops at that node instead
    /// of throwing.
    /// </summary>
    private HashSet<Guid> ExpandNeighbors(Guid thoughtId, bool includeParents, bool includeChildren, bool includeJumps)
    {
        var result = Repository.GetRelatedIds(Source.Key, thoughtId, includeParents, includeChildren, includeJumps);

        if (!result.IsSuccess())
            return new HashSet<Guid>();

        return result.Item;
    }

    /// <summary>
    /// The visited set is shared by every recursive call and mutated in place, so later branches
    /// see what earlier branches gathered.
    /// </summary>
    private HashSet<Guid> CollectNeighbors(Guid thoughtId, bool includeParents, bool includeChildren, bool includeJumps, bool leavesOnly, int depth, HashSet<Guid> visited)
    {
        HashSet<Guid> found = new HashSet<Guid> { thoughtId };
        found.UnionWith(ExpandNeighbors(thoughtId, includeParents, includeChildren, includeJumps).Where(id => !visited.Contains(id)));
        // Filtering may also remove thoughtId itself when it is forgotten or private.
        FilterThoughts(found);
        // Any id that still has visible unvisited children counts as a branch and is dropped,
        // including thoughtId. Only leaves remain, and only they are expanded further.
        if (leavesOnly)
        {
            HashSet<Guid> branches = new HashSet<Guid>();

            foreach (var id in found)
            {
                if (HasUnvisitedChildren(id, visited))
                {
                    branches.Add(id);
                }
            }

            found.ExceptWith(branches);
        }
        visited.UnionWith(found);

        // With depth 1 only direct neighbors are returned. With depth 3, each neighbor is expanded
        // with depth 2 and then again with depth 1, giving three levels.
        if (depth > 1)
        {
            HashSet<Guid> deeper = new HashSet<Guid>();
            foreach (Guid id in found)
            {
                // A failure in one branch is logged and skipped, so the other branches still
                // contribute.
                try
                {
                    deeper.UnionWith(CollectNeighbors(id, includeParents, includeChildren, includeJumps, leavesOnly, depth - 1, visited));
                }
                catch (Exception)
                {
                    Logger.Error(LogMessages.MessageFactory.Create(DecodeText("", "ZA\u0016Fð¸.ÁV$·B\u007FãÖ") + $"{id}" + DecodeText("\tTBL,\"4z\u0013\r\u000C\u0003\u000F÷âäü\u0080áÇÛØ\u0091¯½¹«\u0083\u0089\u00A0\u0093l\u007FvpkU", ""), Array.Empty<object>()));
                }
            }

            found.UnionWith(deeper);

        }
        return found;
    }

    private void FilterThoughts(List<Thought2> thoughts)
    {
        if (!ShowForgotten)
        {
            thoughts.RemoveAll(thought => thought.ForgottenDateTime is not null);
        }
        if (HidePrivate)
        {
            thoughts.RemoveAll(thought => thought.ACType == 1);
        }
    }

    /// <summary>
    /// If neither filter is active, the list is left untouched and no load happens. Otherwise the
    /// list is rebuilt from LoadThoughts, which receives ShowForgotten; private thoughts are then
    /// removed here when HidePrivate is set.
    /// </summary>
    public void FilterThoughts(List<Guid> thoughtIds)
    {
        if (!ShowForgotten || HidePrivate)
        {
            List<Thought2> thoughts =
                LoadThoughts(thoughtIds, ShowForgotten).Thoughts;
            thoughts.RemoveAll(thought =>
                HidePrivate && thought.ACType == 1);
            thoughtIds.Clear();
            thoughtIds.AddRange(thoughts.Select(thought => thought.Id));
        }
    }
    /// <summary>
    /// Set version of the filter above, used during traversal; it replaces the set's contents in
    /// place.
    /// </summary>
    private void FilterThoughts(HashSet<Guid> thoughtIds)
    {
        if (!ShowForgotten || HidePrivate)
        {
            List<Thought2> thoughts =
                LoadThoughts(thoughtIds.ToList(), ShowForgotten).Thoughts;
            thoughts.RemoveAll(thought =>
                HidePrivate && thought.ACType == 1);
            thoughtIds.Clear();
            thoughtIds.UnionWith(thoughts.Select(thought => thought.Id));
        }
    }

    /// <summary>
    /// Asks only for children, then drops visited and filtered ones, so hidden children do not make
    /// a node count as a branch.
    /// </summary>
    private bool HasUnvisitedChildren(Guid thoughtId, HashSet<Guid> visited)
    {
        HashSet<Guid> children = new HashSet<Guid>();
        children.UnionWith(ExpandNeighbors(thoughtId, false, true, false).Where(id => !visited.Contains(id)));
        FilterThoughts(children);

        if (children.Count() > 0)
        {
            return true;
        }

        return false;
    }

    public int CountNamesContaining(Guid thoughtId, string text)
    {
        var matches = CollectChildIds(thoughtId, text, null, 1);

        return matches.Count();
    }

    public void ReplaceInNames(Guid thoughtId, string oldText, string newText)
    {
        // All new names are gathered first and sent in one repository call. Dictionary.Add throws
        // if the same id appears twice among the matches.
        var matches = CollectChildIds(thoughtId, oldText, null, 1);
        var renames = new Dictionary<Guid, string>();

        foreach (var thought in matches)
        {
            string name = thought.Name;
            // string.Replace here is ordinal and case-sensitive, and it replaces every occurrence
            // in the name.
            name = name.Replace(oldText, newText);
            renames.Add(thought.Id, name);
        }

        Repository.RenameThoughts(BrainId, renames);
    }

    public List<SearchMatch> Search(SearchField field, string query, string replacement, bool matchCase, bool wholeWord, bool selectionOnly)
    {
        // When selectionOnly is false, null is passed instead of the selected ids.
        return Repository.Search(Source.Key, field, query, replacement, matchCase, wholeWord, selectionOnly ? Selection.SelectedIds : null).Item;
    }

    public void ApplySearchMatches(List<SearchMatch> matches, Action<int> progress)
    {
        Repository.ApplySearchMatches(Source.Key, matches, progress);
    }
}
