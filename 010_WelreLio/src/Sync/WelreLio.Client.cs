/*
 * Loads two graphs for the owner on demand and caches them, each under its own lock, then runs
 * searches that walk from one thought to related thoughts through the repository. GetMind and
 * GetThoughtCarbonCopyMindAc each load their graph only while it has no children. A failed wait
 * leaves the graph empty, so a later call tries again. The up-search seeds a visited set with the
 * start id and, if asked, every item of the mind and snapshot graphs. It then expands related ids
 * level by level, filtering them by connection and sync state through RemoveAlreadyExist. Other
 * members build indented title maps, rename display entries and pass word searches and analysis
 * through to the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common;
using WelreLio.Models;

namespace WelreLio.Sync
{
    public abstract partial class ThoughtServiceBase
    {
        public BrainModels.Cache.ThoughtGraph GetMind()
        {
            DoGetMindLock();
            return Tab.Thoughts;
        }
        private void DoGetMindLock()
        {
            // The emptiness check sits inside the lock, so concurrent callers cannot both see an
            // empty graph and load it twice.
            lock (cacheLock)
            {
                if (!Tab.Thoughts.HasChildren)
                {
                    var sw = System.Diagnostics.Stopwatch.StartNew();
                    var did = Repository.GetChildrenOfThought(OwnerId);
                    Logger.Trace(Logging.LogEntry.Format(string.Concat(DecodeText("7íèôòú\u0085ØÛÕ´¯§¢ý\u0090\u008A\u0095Ùuzjs=BD@\u0019", "1\t\u0017*Z³BS86\u008Då\u001A"), $"{Tab.Request.RootId}", DecodeText("\u0096Ôªë", "9gh\u00AD\u0090á\""), $"{sw.ElapsedMilliseconds}"), System.Array.Empty<object>()), 1796);
                    // The result is installed only when the wait succeeds; otherwise Tab.Thoughts
                    // keeps no children and the next GetMind repeats the load.
                    if (did.Wait())
                    {
                        Tab.SetToLiveVersion(did.Item);
                    }
                }
            }
        }
        public BrainModels.Cache.NodeGraph GetThoughtCarbonCopyMindAc()
        {
            GetMindCC();
            return Tab.ThoughtCarbonCopies;
        }
        private void GetMindCC()
        {
            // This uses pagesLock rather than cacheLock, so loading the carbon-copy graph never
            // waits on a load of the mind graph.
            lock (pagesLock)
            {
                if (!Tab.ThoughtCarbonCopies.HasChildren)
                {
                    var sw = System.Diagnostics.Stopwatch.StartNew();
                    var did = Repository.GetThoughtCarbonCopy(OwnerId);
                    Logger.Trace(Logging.LogEntry.Format(string.Concat(DecodeText("íÇÎÒØ\u00A0ë¾°\u008E\u008CÎ\u0081\u0085tn2mRBK\u0015Z,8q", "ì6\u0001}µ«Ûh\u0087h7"), $"{Tab.Request.RootId}", DecodeText("\u000F_Sd", ""), $"{sw.ElapsedMilliseconds}"), System.Array.Empty<object>()), 1815);
                    if (did.Wait())
                    {
                        Tab.SetCarbonCopyToLiveVersion(did.Item);
                    }
                }
            }
        }
        /// <summary>
        /// Depth-first walk that adds three spaces of indent per level. With spaceCount 0, a root
        /// titled "A" maps to "A", its child "B" to "   B" and a grandchild to six spaces plus its
        /// title. The indexer assignment lets a repeated Id overwrite the earlier entry without
        /// throwing.
        /// </summary>
        public void AddKnowledgeDisplayMap(System.Collections.Generic.Dictionary<System.Guid, string> knowledgeDisplayMap, System.Collections.Generic.List<TreeNode<BrainModels.Item>> thoughtResponses, int spaceCount)
        {
            foreach (var thre in thoughtResponses)
            {
                var j = "".PadLeft(spaceCount) + thre.Value.Title;
                knowledgeDisplayMap[thre.Value.Id] = j;
                AddKnowledgeDisplayMap(knowledgeDisplayMap, thre.ChildrenCreated, spaceCount + 3);
            }
        }
        public System.Collections.Generic.IReadOnlyList<Guid> RootIds
        {
            get
            {
                return CurrentBrain.RootIds;
            }
        }
        public void UpSearchThoughts(System.Guid thoughtid, bool traverseStep, bool traverseExpand, bool traverseNavigate, bool traverseWhy, bool includeStart, bool skipMind, bool skipSnapshot, bool replace, int maxLevel)
        {
            var thoughts = GetUpSearchThoughts(thoughtid, traverseStep, traverseExpand, traverseNavigate, traverseWhy, includeStart, skipMind, skipSnapshot, maxLevel);
            CurrentBrain.AddThoughtsByIds(thoughts, replace);
        }
        /// <summary>
        /// Mind and snapshot ids go only into the visited set handed to the helper. They act as
        /// exclusions and are not added to the result by themselves. The helper mutates this set.
        /// </summary>
        public System.Collections.Generic.HashSet<System.Guid> GetUpSearchThoughts(System.Guid thoughtid, bool traverseStep, bool traverseExpand, bool traverseNavigate, bool traverseWhy, bool includeStart, bool skipMind, bool skipSnapshot, int level)
        {
            var list = new System.Collections.Generic.HashSet<System.Guid>();
            list.Add(thoughtid);
            if (!skipMind)
            {
                list.UnionWith(GetMind().GetItems().Select((x) => {
                    return x.Id;
                }));
            }
            if (!skipSnapshot)
            {
                list.UnionWith(GetSnapshot().GetItems().Select((x) => {
                    return x.Id;
                }));
            }
            var keepGoingList = GetUpSearchHelper(thoughtid, traverseStep, traverseExpand, traverseNavigate, traverseWhy, level, list);
            if (!includeStart)
            {
                // The helper always puts the start id into its result, so dropping it is left to
                // this step.
                keepGoingList.Remove(thoughtid);
            }
            return keepGoingList;
        }
        private System.Collections.Generic.HashSet<System.Guid> GetUpSearchThoughts(System.Guid thoughtId, bool traverseStep, bool traverseExpand, bool traverseNavigate)
        {
            var thres = Repository.GetThoughtRelatedThoughtIds(Context.RootId, thoughtId, traverseStep, traverseExpand, traverseNavigate);
            // A failed wait yields an empty set, so that branch finds nothing new instead of
            // throwing.
            if (!thres.Wait())
            {
                return new System.Collections.Generic.HashSet<System.Guid>();
            }
            return thres.Item;
        }
        /// <summary>
        /// Returns the start id plus related ids not yet carried, then recurses until level reaches
        /// 1. For example, with level 2, start S related to A and B, and A related to C, the first
        /// pass finds {S,A,B} and the second adds C, giving {S,A,B,C}.
        /// </summary>
        private System.Collections.Generic.HashSet<System.Guid> GetUpSearchHelper(System.Guid thoughtId, bool traverseStep, bool traverseExpand, bool traverseNavigate, bool traverseWhy, int level, System.Collections.Generic.HashSet<System.Guid> carriedThoughts)
        {
            var found = new System.Collections.Generic.HashSet<System.Guid>();
            found.Add(thoughtId);
            found.UnionWith(GetUpSearchThoughts(thoughtId, traverseStep, traverseExpand, traverseNavigate).Where((x) => {
                return !carriedThoughts.Contains(x);
            }));
            // The filter rebuilds the set from SelectThoughts, so it can drop thoughtId itself as
            // well as related ids.
            RemoveAlreadyExist(found);
            if (traverseWhy)
            {
                var newkeepGoingList2 = new System.Collections.Generic.HashSet<System.Guid>();
                foreach (var id in found)
                {
                    if (ThereIsAWhyBehind(id, carriedThoughts))
                    {
                        newkeepGoingList2.Add(id);
                    }
                }
                // With traverseWhy, every id that still has an uncarried expand-related thought is
                // removed from this level and is not recursed into.
                found.ExceptWith(newkeepGoingList2);
            }
            // Marking this level as carried before recursing keeps sibling branches from finding
            // the same ids again.
            carriedThoughts.UnionWith(found);
            if (level > 1)
            {
                var newkeepGoingList = new System.Collections.Generic.HashSet<System.Guid>();
                foreach (var id in found)
                {
                    try
                    {
                        newkeepGoingList.UnionWith(GetUpSearchHelper(id, traverseStep, traverseExpand, traverseNavigate, traverseWhy, level - 1, carriedThoughts));
                    }
                    catch (System.Exception)
                    {
                        // An exception in one child branch is logged as a warning and that
                        // branch's ids are skipped. The other branches still run.
                        Logger.Warn(Logging.LogEntry.Format(string.Concat(DecodeText("]C@\\RZe8<z\r\u0007\u000E\u0012]ðãýìÇÏÚ\u0095", "îMõèB¦#î"), $"{id}", DecodeText("q<*\u0014\u0004\u001A\u001C¢ûõôë×ßÚÌ¤è\u0089¿³\u0080¹\u0097\u0095`|jrILDG^(3=", "")), System.Array.Empty<object>()), 1893);
                    }
                }
                found.UnionWith(newkeepGoingList);
            }
            return found;
        }
        /// <summary>
        /// The two rules are independent. When disconnected, forgotten items go. When syncing,
        /// items of ACType 1 go. Both can apply.
        /// </summary>
        private void RemoveAlreadyExist(System.Collections.Generic.List<BrainModels.Item> returnthoughts)
        {
            if (!IsConnected2)
            {
                returnthoughts.RemoveAll((x) => {
                    return x.ForgottenDateTime.HasValue;
                });
            }
            if (IsSyncing)
            {
                returnthoughts.RemoveAll((x) => {
                    return x.ACType == 1;
                });
            }
        }
        public void RemoveAlreadyExist(System.Collections.Generic.List<System.Guid> ids)
        {
            // Connected and not syncing means no filtering, so the list is left exactly as given.
            if (IsConnected2 && !IsSyncing)
            {
                return;
            }
            var thoughtAC = SelectThoughts(ids, IsConnected2).Thoughts;
            thoughtAC.RemoveAll((x) => {
                return IsSyncing && x.ACType == 1;
            });
            // The list is rebuilt from what SelectThoughts returned, so its order and membership
            // follow that result, not the input.
            ids.Clear();
            ids.AddRange(thoughtAC.Select((x) => {
                return x.Id;
            }));
        }
        /// <summary>
        /// Same rules as the list overload, but the caller's HashSet is changed in place.
        /// </summary>
        private void RemoveAlreadyExist(System.Collections.Generic.HashSet<System.Guid> ids)
        {
            if (IsConnected2 && !IsSyncing)
            {
                return;
            }
            var thoughtAC = SelectThoughts(ids.ToList(), IsConnected2).Thoughts;
            thoughtAC.RemoveAll((x) => {
                return IsSyncing && x.ACType == 1;
            });
            ids.Clear();
            ids.UnionWith(thoughtAC.Select((x) => {
                return x.Id;
            }));
        }
        private bool ThereIsAWhyBehind(System.Guid whyGbid, System.Collections.Generic.HashSet<System.Guid> carriedThoughts)
        {
            var list = new System.Collections.Generic.HashSet<System.Guid>();
            // Only expand relations are followed here. Any one surviving id that is not carried
            // and passes the filter makes the result true.
            list.UnionWith(GetUpSearchThoughts(whyGbid, false, true, false).Where((x) => {
                return !carriedThoughts.Contains(x);
            }));
            RemoveAlreadyExist(list);
            return list.Count() > 0;
        }
        public int ExistingThoughts(System.Guid exceptThisThoughtGbid, string thoughtName)
        {
            return ThoughtsWithName(exceptThisThoughtGbid, thoughtName, null, 1).Count;
        }
        public void UpdateToKnowledgeDisplayMap(System.Guid mindId, string fromName, string toName)
        {
            // Names are fetched with the same arguments ExistingThoughts uses, here keyed by
            // mindId.
            var shows = ThoughtsWithName(mindId, fromName, null, 1);
            var map = new System.Collections.Generic.Dictionary<System.Guid, string>();
            foreach (var skr in shows)
            {
                var ski = skr.Name;
                // Replace swaps every occurrence, so with "Plan" to "Goal", "Plan of Plans"
                // becomes "Goal of Goals". An empty fromName makes string.Replace throw
                // ArgumentException.
                ski = ski.Replace(fromName, toName);
                // Dictionary.Add throws if ThoughtsWithName yields the same Id twice.
                map.Add(skr.Id, ski);
            }
            // All renamed entries are sent in one call under OwnerId, not per item.
            Repository.UpdateKnowledgeDisplayMap(OwnerId, map);
        }
        public System.Collections.Generic.List<ThoughtResponse> GetByWords(BrainModels.ThoughtAC currentThought, string name, string description, bool allWords, bool allowSynonym, bool onlyRootIds)
        {
            // Passing null instead of RootIds leaves the search unrestricted when onlyRootIds is
            // false.
            return Repository.GetByWords(Context.RootId, currentThought, name, description, allWords, allowSynonym, onlyRootIds ? CurrentBrain.RootIds : null).Item;
        }
        public void GenerateAnalysis(System.Collections.Generic.List<ThoughtResponse> thoughtResponses, System.Action<int> statusingAc)
        {
            // The progress callback is handed over unchanged, so when and how often it fires is up
            // to the repository.
            Repository.GenerateAnalysis(Context.RootId, thoughtResponses, statusingAc);
        }
    }
}
