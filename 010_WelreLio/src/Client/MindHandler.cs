/*
 * Finds how two thoughts connect by growing sets of related thought ids from both ends until they
 * meet, and intersects the ids reachable from every activated thought in the current session.
 * Keyword search goes through ToSearchResults or FilterSearchResults; the latter resolves each
 * hit's owner to a thought or a link, drops forgotten or external ones by the session flags, and
 * keeps only hits whose display text passes every keyword term. The rest are thin wrappers that
 * find, refresh or delete attachment locations for the mind and mind-folder storage, and locate
 * the data directory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CalsaVia;
using CalsaVia.Extensions;
using WelreLio.Core;
using WelreLio.Core.Activation;
using WelreLio.Core.Common;
using WelreLio.Core.Data.PersistStorage;
using WelreLio.Core.Data.Sqlite;
using WelreLio.Core.Extensions;
using WelreLio.Core.ThoughtVars;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public partial class MindHandler
    {
        private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        #region client side inner algorithm

        /// <summary>
        /// Bidirectional search: each pass adds both frontiers to their visited lists, then looks
        /// for ids visited from both sides; if none meet, both frontiers grow one level through
        /// GetRelatedIds and the counter rises by 2. Example with start S directly related to end
        /// E: at 0 nothing meets, the frontiers become {E,...} and {S,...}, and at 2 both S and E
        /// meet, so hopCountActual is 1. The returned list holds meeting ids, ids from recursive
        /// sub-searches, and both end ids, so it can repeat ids.
        /// </summary>
        private List<Guid> FindRouteIds(Guid routeStartId, Guid routeEndId, int hopCount, out int hopCountActual)
        {
            List<Guid> idList = new List<Guid>();
            List<Guid> idsOutgoingFromStart = new List<Guid>();
            List<Guid> idsOutgoingFromEnd = new List<Guid>();
            List<Guid> idsVisitedFromStart = new List<Guid>();
            List<Guid> idsVisitedFromEnd = new List<Guid>();
            List<Guid> idsIntersected = new List<Guid>();
            HashSet<Guid> excludedIds = new HashSet<Guid>();
            // Forgotten and external thoughts are never expanded into, but the two end ids are
            // seeded before this filter and are still searched.
            excludedIds.UnionWith(GetForgottenThoughtRepository().GetAll().Select(p => p.Id));
            excludedIds.UnionWith(GetExternalThoughtRepository().GetAll().Select(p => p.Id));
            int hopCountCurrent = 0;
            bool found = false;
            bool hop2found = false;
            idsOutgoingFromStart.Add(routeStartId);
            idsOutgoingFromEnd.Add(routeEndId);
            while (true)
            {
                idsVisitedFromStart.AddRange(idsOutgoingFromStart);
                idsVisitedFromEnd.AddRange(idsOutgoingFromEnd);
                // Both visited lists hold unique ids, because each frontier comes from a set and
                // has already-visited ids removed, so each meeting id is added once.
                foreach (var id in idsVisitedFromEnd)
                {
                    if (idsVisitedFromStart.Contains(id))
                    {
                        found = true;
                        idsIntersected.Add(id);
                    }
                }
                if (found)
                {
                    // A meeting id that was reached from the start in the last step but not from
                    // the end in that step marks an odd-length route, which lowers hopCountActual
                    // by one below.
                    foreach (var id in idsVisitedFromEnd)
                    {
                        if (idsOutgoingFromStart.Contains(id) && !idsOutgoingFromEnd.Contains(id))
                        {
                            hop2found = true;
                            break;
                        }
                    }
                }
                // The limit is tested only after a check, so with hopCount 4 the checks run at 0,
                // 2, 4 and 6 before giving up; a negative hopCount allows only the check at 0.
                if (found || hopCountCurrent > hopCount)
                {
                    break;
                }
                else
                {
                    hopCountCurrent = hopCountCurrent + 2;
                    // Frontiers with no new ids go on being expanded as empty lists until the
                    // limit is passed.
                    idsOutgoingFromStart = GetRelatedIds(idsOutgoingFromStart, true, true, true).ToList();
                    idsOutgoingFromStart = idsOutgoingFromStart.Except(idsVisitedFromStart).ToList();
                    idsOutgoingFromStart = idsOutgoingFromStart.Except(excludedIds).ToList();
                    idsOutgoingFromEnd = GetRelatedIds(idsOutgoingFromEnd, true, true, true).ToList();
                    idsOutgoingFromEnd = idsOutgoingFromEnd.Except(idsVisitedFromEnd).ToList();
                    idsOutgoingFromEnd = idsOutgoingFromEnd.Except(excludedIds).ToList();
                }
            }
            idList.AddRange(idsIntersected);

            // Each meeting id is joined back to both ends by a search with 2 fewer hops, adding
            // the thoughts of the inner steps; the recursive hop counts are not used.
            if (hopCountCurrent > 2)
            {
                //针对hop是4步的情况，需要展开得到1，3环节的关系，分别加到list中
                //针对hop是6，8步的情况，展开
                //hop==2不用展开，因为不存在包含n-1步的成功路径，对于hop==2步，如果
                //进行展开的话，结果可能是错误的
                foreach (Guid id in idsIntersected)
                {
                    idList.AddRange(FindRouteIds(routeStartId, id, hopCount - 2, out var cnt2));
                    idList.AddRange(FindRouteIds(routeEndId, id, hopCount - 2, out var cnt1));
                }
            }
            if (found)
            {
                idList.Add(routeStartId);
                idList.Add(routeEndId);
                //用于表示步数的2做了很多处理，这个不是准确的数值，只代表实际的step。
                hopCountActual = hop2found ? hopCountCurrent - 1 : hopCountCurrent;
            }
            else
            {
                // When nothing meets, idsIntersected is empty, so the recursion above adds nothing
                // and an empty list is returned.
                hopCountActual = -1;//代表没有找到
            }
            return idList;
        }

        private HashSet<Guid> GetRelatedIds(
            IEnumerable<Guid> ids,
            bool getOutgoing,
            bool getIncominng,
            bool getNeighbor)
        {
            // Unions the single-id overload's results for every id, so ids related to several
            // inputs appear once; empty input gives an empty set.
            HashSet<Guid> returnValue = new HashSet<Guid>();
            foreach (var item in ids)
            {
                returnValue.UnionWith(GetRelatedIds(item, getOutgoing, getIncominng, getNeighbor));
            }
            return returnValue;
        }

        public HashSet<Guid> FindCommonIds(int patternCount)
        {
            // Starts from the ids reachable from the first activated thought and intersects with
            // each later one's, leaving ids reachable from all of them within patternCount.
            var currentList = CurrentSession.ActivatedThoughtIds;
            HashSet<Guid> result = new HashSet<Guid>();
            if (currentList.Count > 0)
            {
                int i = 0;
                foreach (var mpa in currentList)
                {
                    HashSet<Guid> tempResult = new HashSet<Guid>();
                    // A fresh tempResult set is passed for every activated thought, so no
                    // collected ids carry over between them.
                    HashSet<Guid> temp1 = CollectReachableIds(mpa, true, false, false, false, patternCount, tempResult);
                    if (i == 0)
                    {
                        result.UnionWith(temp1);
                    }
                    else
                    {
                        HashSet<Guid> temp2 = new HashSet<Guid>();
                        temp2.UnionWith(result.Intersect(temp1));
                        result = temp2;
                    }
                    // Once the intersection is empty no later intersection can grow it, so the
                    // remaining activated thoughts are skipped; no activated thoughts also gives
                    // an empty set.
                    if (result.Count == 0)
                    {
                        break;
                    }
                    i = i + 1;
                }
            }
            return result;
        }

        #endregion client side inner algorithm

        /// <summary>
        ///   搜索。
        /// </summary>
        public List<SearchResultItem> SearchInThoughts(String keyword, List<Thought> tempCollection)
        {
            // Thoughts are copied into a list of the common interface so they share the conversion
            // used for other searchable entities.
            List<ISearchableEntity> returnValue = new List<ISearchableEntity>();
            returnValue.AddRange(tempCollection);
            return ToSearchResults(keyword, returnValue);
        }

        private List<SearchResultItem> ToSearchResults(string keyword, List<ISearchableEntity> entities)
        {
            List<SearchResultItem> returnValue = new List<SearchResultItem>();
            for (int i = 0; i < entities.Count; i++)
            {
                var temp = entities[i];
                // The names are merged into the entity before FromEntity, so the built result item
                // carries them.
                if (temp.SearchableEntityType == Core.Common.SearchableEntityType.BelleRen)
                {
                    //因为之前保存thought link的时候没有把fromthought, to thought的名字加上，因此这边会出一个bug，就是搜FromThought,
                    //ToThought的名字的时候，搜不出来，那么不符合预期。所以这边的做法是，搜到了之后，将from , to thought的名字都merge到belleren的content中去
                    DataAccess.BelleRens.SetEntityNameInContent((BelleRen)temp);
                }
                returnValue.Add(SearchResultItem.FromEntity(temp));
            }
            return returnValue;
        }

        /// <summary>
        ///   依据关键字查找要么包含这个关键字的content或name的Thoughts，要么包含这个关键字的Link的FromThought,ToThought,LinkContent。
        /// </summary>
        /// <returns></returns>
        public List<SearchResultItem> Search(string keyword, bool includeAliasText, bool includeDeleted)
        {
            // The stopwatch is never reset, so the second log reports total time for search plus
            // filtering, not filtering alone.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            var searchResult = __xxx_x___xx___xxxx_xx_x.SearchEntities(_x_xxx___xxx_xx_xx_x___.DataContext, keyword, includeAliasText, includeDeleted);
            ____x___x___x__x_xx_xx.Log(LogMessage.Format(DecodeString("", "öWé\u000Cñ(±i") + sw.ElapsedMilliseconds.ToString()), 1921);
            // The raw results are copied into a new list before filtering.
            List<SearchResultItem> result = new List<SearchResultItem>(searchResult.Item);
            List<SearchResultItem> result2 = FilterSearchResults(result, keyword);
            ____x___x___x__x_xx_xx.Log(LogMessage.Format(DecodeString("L`oCJXZ[+8\0?\0\u001A\u000C\u001E]çã÷úË×ÁÜÒ·êâø\u009FÆ", "!s>:|\u0014T.") + sw.ElapsedMilliseconds.ToString()), 1927);
            return result2;
        }

        public List<SearchResultItem> FilterSearchResults(List<SearchResultItem> results, string keyword)
        {
            string[] sep = default;
            // Maps each distinct owner id to its entity so each owner is loaded once, however many
            // hits it has.
            Dictionary<Guid, ISearchableEntity> cache = new Dictionary<Guid, ISearchableEntity>();

            List<Guid> cacheIds = results.Select(p => p.OwnerThoughtId).Distinct().ToList();
            // All owners are first loaded as thoughts in one call; if that call's result fails the
            // check, the whole search returns no items.
            var mp = GetThoughtsByIds(cacheIds, true);
            if (!mp.AreActiveMemoryPatternsExisting())
            {
                return new List<SearchResultItem>();
            }

            foreach (Thought item in mp.Thoughts)
            {
                cache[item.Id] = item;
            }
            // Any owner id not found among the thoughts is taken to be a link and fetched one at a
            // time, so every owner id ends up as a key in cache.
            foreach (var id in cacheIds)
            {
                if (!cache.ContainsKey(id))
                {
                    ISearchableEntity st = GetLink(id).Link;
                    cache[id] = st;
                }
            }

            List<SearchResultItem> returnValue = new List<SearchResultItem>();
            //遍历result
            foreach (var item in results)
            {
                // The key is always present from the loops above, but the stored entity may be
                // null, which the else branch logs and drops.
                item.OwnerEntity = cache[item.OwnerThoughtId];
                if (item.OwnerEntity != null)
                {
                    if (item.OwnerEntity is Thought t)
                    {
                        // Forgotten thoughts are dropped unless IncludeForgottenThoughts is set;
                        // external thoughts are dropped when ExcludeExternalThoughts is set.
                        if (!IncludeForgottenThoughts)
                        {
                            if (t.ForgottenDateTime != null)
                            {
                                continue;
                            }
                        }

                        if (ExcludeExternalThoughts)
                        {
                            //跳过external thought
                            if (t.ACType == EnumUtility.GetValue(ThoughtACType.ExternalThought))
                            {
                                continue;
                            }
                        }
                    }
                    else if (item.OwnerEntity is BelleRen link)
                    {
                        // A link is dropped when either end thought is forgotten or external under
                        // the same two flags.
                        Thought thoughtA = GetThought(link.ThoughtIdA).Thought;
                        Thought thoughtB = GetThought(link.ThoughtIdB).Thought;
                        if (!IncludeForgottenThoughts)
                        {
                            if (thoughtA.ForgottenDateTime != null)
                            {
                                continue;
                            }
                            if (thoughtB.ForgottenDateTime != null)
                            {
                                continue;
                            }
                        }
                        if (ExcludeExternalThoughts && (thoughtA.ACType == EnumUtility.GetValue(ThoughtACType.ExternalThought) || thoughtB.ACType == EnumUtility.GetValue(ThoughtACType.ExternalThought)))
                        {
                            continue;
                        }
                        if (string.IsNullOrEmpty(link.Name))
                        {
                            // An unnamed link is shown as its two thought names joined by a
                            // separator.
                            item.DisplayText = string.Concat(thoughtA.Name, DecodeString("PI^", "\u0017A·`"), thoughtB.Name);
                        }
                        else
                        {
                            item.DisplayText = link.Name;
                        }
                    }

                    // The display text and the keyword are both normalized, so terms are compared
                    // in one form.
                    String tempDesc = StringUtility.Normalize(item.DisplayText);
                    // sep is filled by reference with the split keyword terms; the split is
                    // repeated for every item with the same keyword.
                    SearchTextHelper.SplitKeywords(StringUtility.Normalize(keyword), false, ref sep);
                    bool isHave = false;
                    // An item is kept only when LacksTerm returns false for every term; the first
                    // term it returns true for drops the item.
                    foreach (var s in sep)
                    {
                        if (SearchTextHelper.LacksTerm(tempDesc, s))
                        {
                            isHave = true;
                            break;
                        }
                    }
                    if (!isHave)
                    {
                        returnValue.Add(item);
                    }
                }
                else
                {
                    ____x___x___x__x_xx_xx.Warn(LogMessage.Format(string.Concat(DecodeString("\u0010!8(/\u000F\u0003\u0013[ñìñåýÍ\u008CÁß²½£¢ý", ""), string.Format("{0}", item.OwnerThoughtId), DecodeString("\u0013X$+.#.\u0001K\u001C\u0016\u00A0æýæóÀÃÐÌÚ¢í\u00A0³\u008D\u009C\u0097\u009F\u008A&bf;N@^\\\u001E 4:)\u0015\u001BA", "¼r\u001EåÉÁ]·Vñ\u008F"))), 1998);
                }
            }

            return returnValue;
        }

        public String ResultingMindExternalCode(bool useCached = false)
        {
            // The value already held in __xx___x_xxx___x___xxx is reused only when useCached is
            // set and it is non-empty; otherwise the path is looked up again.
            if (useCached && !string.IsNullOrEmpty(__xx___x_xxx___x___xxx))
            {
                return __xx___x_xxx___x___xxx;
            }
            return FindAttachmentPath(AttachmentLocation.Mind);
        }

        public void ResultingMindAddTempStorage()
        {
            RefreshLocation(AttachmentLocation.Mind);
        }

        public void ResultingMindDeleteFromMindStorage(String fileName)
        {
            DeleteFromLocation(fileName, AttachmentLocation.Mind);
        }

        public void ResultingMindAddToMindStorage(Guid thoughtId, string name)
        {
            // A non-empty String in the result is opened through the navigator, and the view is
            // refreshed whenever the result passes the check, whether or not anything was opened.
            var ss = __xxx_x___xx___xxxx_xx_x.AddToMindStorage(_x_xxx___xxx_xx_xx_x___.DataContext, thoughtId, name);
            if (ss.AreActiveMemoryPatternsExisting())
            {
                if (!string.IsNullOrEmpty(ss.String))
                {
                    CurrentSession.Navigator.OpenLocation(ss.String);
                }
                RefreshView(true);

            }
        }

        public string ResultingMindCurrentInMindStorage()
        {
            return FindAttachmentPath(AttachmentLocation.MindFolder);
        }

        public String GetDataDirectory()
        {
            // The data directory is taken as the parent folder of the database file path.
            return Directory.GetParent(DataAccess.Paths.GetDatabasePath(_x_xxx___xxx_xx_xx_x___.DataContext)).FullName;
        }

        public void ResultingMindRemoveFromTempStorage()
        {
            RefreshLocation(AttachmentLocation.MindFolder);
            // Listeners are notified after the mind-folder location is refreshed.
            StorageNotifier.NotifyChanged();
        }

        public void ResultingMindDeleteFromTempStorage(string fileName)
        {
            DeleteFromLocation(fileName, AttachmentLocation.MindFolder);
            // Listeners are notified after the file is deleted from the mind-folder location.
            StorageNotifier.NotifyChanged();
        }

        private String FindAttachmentPath(string location)
        {
            // Returns null when the store is in memory, when the attachment lookup fails, or when
            // no attachment has the requested location; otherwise the path of the first matching
            // attachment.
            if (!_x_xxx___xxx_xx_xx_x___.IsInMemory)
            {
                var attachmentsResult = __xxx_x___xx___xxxx_xx_x.GetAttachments(_x_xxx___xxx_xx_xx_x___.DataContext, _x_xxx___xxx_xx_xx_x___.DataContext, AttachmentLocation.AttachmentKind.Local);
                if (attachmentsResult.AreActiveMemoryPatternsExisting())
                {
                    AttachmentLocation att = attachmentsResult.Data.Attachments.FirstOrDefault(a => a.Location == location);
                    if (att == null)
                    {
                        return null;
                    }
                    return DataAccess.Paths.GetAttachmentPath(att);
                }
            }
            return null;
        }
    }
}
