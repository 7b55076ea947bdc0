/*
 * Loads and caches the thought and process trees on demand, builds indented name lists, and
 * computes sets of related thought IDs by walking links level by level. Each tree load runs under
 * a lock and stores the tree only on success, so a failed load is retried on the next call. The
 * raise walk starts in the public GetRaisingThoughts, which seeds a visited set. It then recurses
 * through GetThoughtLengths, which fetches links, strips hidden and already-visited IDs, and
 * merges each level into the shared visited set before going deeper. Renaming, searching and
 * applying search results are forwarded to the object in __x____x__xx_xxx__xxxx__.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Collections;
using WelreLio.Core.Results;
using WelreLio.Common;
using WelreLio.Common.Logging;

namespace WelreLio.Server;

public abstract partial class ThinkService
{
    /// <summary>
    /// Wraps the shared string table lookup used for the log texts below.
    /// </summary>
    private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

    private void EnsureThoughts()
    {
        // IsLoaded is checked inside the lock, so concurrent callers wait for one load instead of
        // each fetching the tree.
        lock (_xxx_x_xxx__xx____x__x__)
        {
            if (!Cache.Thoughts.IsLoaded)
            {
                Stopwatch sw = Stopwatch.StartNew();
                var result = __x____x__xx_xxx__xxxx__.GetThoughtTree(_xxxx____x__xx____x_x_x);
                // The elapsed time is logged whether or not the fetch succeeded.
                _xxx___x_xxx_x__x_x_x_.LogInformation(LogMessage.Create(DecodeString("", "ðc9Ë\u0080ÑD±áIµ\u008Cè<\u001B") + Cache.Brain.Identifier + DecodeString("p>0E", "") + sw.ElapsedMilliseconds), 1741);
                // A failed result leaves the cache unloaded, so the next call fetches again.
                if (result.IsSuccess())
                {
                    Cache.SetThoughtTree(result.Item);
                }
            }
        }
    }
    public ProcessCollection GetSessionSpecificProcesses()
    {
        // If the load fails, the cache's current collection is returned as it is.
        EnsureSessionSpecificProcesses();
        return Cache.SessionSpecificProcesses;
    }
    private void EnsureSessionSpecificProcesses()
    {
        // This is a different lock object from the thought-tree one, so a process-tree load does
        // not wait on a thought-tree load.
        lock (_xx_xx___xx_xxxxxxxx_x__)
        {
            if (!Cache.SessionSpecificProcesses.IsLoaded)
            {
                Stopwatch sw = Stopwatch.StartNew();
                var result = __x____x__xx_xxx__xxxx__.GetProcessTree(_xxxx____x__xx____x_x_x);
                _xxx___x_xxx_x__x_x_x_.LogInformation(LogMessage.Create(DecodeString("", "õÏ\r\u0013\\hå9") + Cache.Brain.Identifier + DecodeString("µõÍ\u008A", "") + sw.ElapsedMilliseconds), 1760);
                if (result.IsSuccess())
                {
                    Cache.SetProcessTree(result.Item);
                }
            }
        }
    }
    /// <summary>
    /// Walks the tree depth first, mapping each thought ID to its full name indented by three
    /// spaces per level: with spacesToInsert 0, a root gets no spaces, its child 3 and a grandchild
    /// 6. Indexer assignment means a repeated ID keeps the last name written.
    /// </summary>
    public void GetAllThoughtNames(Dictionary<Guid, string> listToAddTo, List<TreeNode<Thought>> thoughtNodes, int spacesToInsert)
    {
        foreach (TreeNode<Thought> node in thoughtNodes)
        {
            var spacesWithThoughtWord = new string(' ', spacesToInsert) + node.Value.FullName;
            listToAddTo[node.Value.Id] = spacesWithThoughtWord;
            GetAllThoughtNames(listToAddTo, node.Children, spacesToInsert + 3);
        }
    }
    public IReadOnlyList<Guid> RaisingThoughtIds
    {
        get
        {
            return ActiveRaisingThoughts.Ids;
        }
    }
    public void AddRaisingThoughts(Guid thoughtId, bool getChild, bool getParent, bool includeArgument, bool leavesOnly, bool includeThoughtItself, bool includePrimitives, bool ignoreQuestions, bool addToFront, int levelsOfRaise)
    {
        var raisingThoughts = GetRaisingThoughts(thoughtId, getChild, getParent, includeArgument, leavesOnly, includeThoughtItself, includePrimitives, ignoreQuestions, levelsOfRaise);
        // addToFront is handed to the collection, which decides where the new IDs go.
        ActiveRaisingThoughts.Add(raisingThoughts, addToFront);
    }
    public HashSet<Guid> GetRaisingThoughts(Guid thoughtId, bool getChild, bool getParent, bool includeArgument, bool leavesOnly, bool includeThoughtItself, bool includePrimitives, bool ignoreQuestions, int levelsOfRaise)
    {
        // This is the visited set: anything in it before the walk starts is excluded from the
        // links found, except thoughtId, which GetThoughtLengths adds back.
        HashSet<Guid> raisingThoughts = new();
        raisingThoughts.Add(thoughtId);
        if (!includePrimitives)
        {
            // Marking the IDs from GetChildThoughts as visited keeps them out of the result when
            // includePrimitives is false.
            raisingThoughts.UnionWith(GetChildThoughts().Items().Select(t => t.Id));
        }
        if (!ignoreQuestions)
        {
            // Question thoughts are likewise marked visited so the walk skips them.
            raisingThoughts.UnionWith(GetQuestionThoughts().Items().Select(t => t.Id));
        }

        HashSet<Guid> result = GetThoughtLengths(thoughtId, getChild, getParent, includeArgument, leavesOnly, levelsOfRaise, raisingThoughts);
        if (!includeThoughtItself)
        {
            // The root stays in the result unless it was hidden, so removing it here is how
            // includeThoughtItself takes effect.
            result.Remove(thoughtId);
        }
        return result;

    }
    private HashSet<Guid> GetRaisingThoughts(Guid thoughtId, bool getChild, bool getParent, bool includeArgument)
    {
        var linkedThoughtsResult = __x____x__xx_xxx__xxxx__.GetLinkedThoughtIds(__x_x_xx_xxxx_____x_xx__.Identifier, thoughtId, getChild, getParent, includeArgument);
        // A failed lookup yields an empty set, so the walk simply stops along that branch.
        if (!linkedThoughtsResult.IsSuccess())
        {
            return new HashSet<Guid>();
        }
        return linkedThoughtsResult.Item;
    }
    private HashSet<Guid> GetThoughtLengths(Guid thoughtId, bool getChild, bool getParent, bool includeArgument, bool leavesOnly, int levelsOfRaise, HashSet<Guid> raisingThoughts)
    {
        HashSet<Guid> newRaisingThoughts = new();
        newRaisingThoughts.Add(thoughtId);
        // Only links not yet visited are kept, which stops the walk from revisiting a thought
        // along a cycle.
        newRaisingThoughts.UnionWith(GetRaisingThoughts(thoughtId, getChild, getParent, includeArgument)
            .Where(t => !raisingThoughts.Contains(t)));

        RemoveHiddenThoughts(newRaisingThoughts);

        // Leaves-only keeps a candidate only if it has no unseen, visible parent links. The check
        // uses the visited set as it stood before this level is merged in.
        if (leavesOnly)
        {
            HashSet<Guid> expandableThoughts = new();
            foreach (Guid candidate in newRaisingThoughts)
            {
                if (HasUnvisitedLinks(candidate, raisingThoughts))
                {
                    expandableThoughts.Add(candidate);
                }
            }
            newRaisingThoughts.ExceptWith(expandableThoughts);
        }
        // Merging before recursing lets deeper levels skip everything found so far, across sibling
        // branches too.
        raisingThoughts.UnionWith(newRaisingThoughts);

        // levelsOfRaise counts levels including this one: with 2, links of the root are fetched,
        // then links of each of those once more, and recursion stops at 1. Zero or less still
        // fetches one level.
        if (levelsOfRaise > 1)
        {
            HashSet<Guid> subThoughts = new();
            foreach (Guid argument in newRaisingThoughts)
            {
                try
                {
                    subThoughts.UnionWith(GetThoughtLengths(argument, getChild, getParent, includeArgument, leavesOnly, levelsOfRaise - 1, raisingThoughts));
                }
                catch (Exception)
                {
                    // A failing branch is logged and skipped so the other branches still
                    // contribute.
                    _xxx___x_xxx_x__x_x_x_.LogError(LogMessage.Create(DecodeString("", "W(7Æo`k!\u0091§®Y\u00A0") + argument + DecodeString(";F\\B^P\"l!?\u0002\u001D\u001D\u0005\u0014òî²ßÉÉÊçÙ¯«¥½»²\u0085\u009B\u008Edbek", "E÷\u0018Å\u000BÜ!¸\u0085%sÚUw¯")), 1838);
                }
            }
            newRaisingThoughts.UnionWith(subThoughts);
        }
        return newRaisingThoughts;
    }
    private void RemoveHiddenThoughts(List<Thought> thoughts)
    {
        if (!ShowForgottenThoughts)
        {
            thoughts.RemoveAll(t => t.ForgottenDateTime.HasValue);
        }
        if (HidePrivateThoughts)
        {
            thoughts.RemoveAll(t => t.ACType == 1);
        }
    }
    public void RemoveHiddenThoughts(List<Guid> thoughtIds)
    {
        // There is nothing to hide in this case, so the list is left unchanged.
        if (ShowForgottenThoughts && !HidePrivateThoughts)
        {
            return;
        }
        // The forgotten flag is handed to GetThoughts, and only private thoughts (ACType 1) are
        // filtered here. IDs that GetThoughts does not return drop out of the list.
        List<Thought> thoughts = GetThoughts(thoughtIds, ShowForgottenThoughts).Thoughts;
        thoughts.RemoveAll(t => HidePrivateThoughts && t.ACType == 1);
        thoughtIds.Clear();
        thoughtIds.AddRange(thoughts.Select(t => t.Id));
    }
    private void RemoveHiddenThoughts(HashSet<Guid> thoughtIds)
    {
        // Applies the same filter as the list overload, in place on a set.
        if (ShowForgottenThoughts && !HidePrivateThoughts)
        {
            return;
        }
        List<Thought> thoughts = GetThoughts(thoughtIds.ToList(), ShowForgottenThoughts).Thoughts;
        thoughts.RemoveAll(t => HidePrivateThoughts && t.ACType == 1);
        thoughtIds.Clear();
        thoughtIds.UnionWith(thoughts.Select(t => t.Id));
    }
    private bool HasUnvisitedLinks(Guid thoughtId, HashSet<Guid> raisingThoughts)
    {
        HashSet<Guid> linkedThoughts = new();
        // Only parent links are checked, with no child or argument links.
        linkedThoughts.UnionWith(GetRaisingThoughts(thoughtId, false, true, false)
            .Where(t => !raisingThoughts.Contains(t)));
        RemoveHiddenThoughts(linkedThoughts);
        return linkedThoughts.Count > 0;
    }
    public int CountThoughtsWithText(Guid thoughtId, string text)
    {
        return FindThoughtsByText(thoughtId, text, null, 1).Count;
    }
    public void ReplaceInThoughtNames(Guid thoughtId, string oldText, string newText)
    {
        HashSet<Thought> thoughts = FindThoughtsByText(thoughtId, oldText, null, 1);
        Dictionary<Guid, string> newNames = new();
        foreach (Thought thought in thoughts)
        {
            // string.Replace is ordinal and case-sensitive, and it throws if oldText is empty and
            // any thought was found.
            string name = thought.Name;
            name = name.Replace(oldText, newText);
            newNames.Add(thought.Id, name);
        }
        // All new names are sent in one call.
        __x____x__xx_xxx__xxxx__.RenameThoughts(_xxxx____x__xx____x_x_x, newNames);
    }
    public List<SearchResult> Search(SearchTarget target, string text, string filter, bool matchCase, bool wholeWord, bool onlyRaisingThoughts)
    {
        // A null ID list is passed when the search should not be limited to the active raising
        // thoughts.
        return __x____x__xx_xxx__xxxx__.Search(__x_x_xx_xxxx_____x_xx__.Identifier, target, text, filter, matchCase, wholeWord, onlyRaisingThoughts ? ActiveRaisingThoughts.Ids : null).Item;
    }
    public void ApplySearchResults(List<SearchResult> results, Action<int> progress)
    {
        __x____x__xx_xxx__xxxx__.ApplySearchResults(__x_x_xx_xxxx_____x_xx__.Identifier, results, progress);
    }
}
