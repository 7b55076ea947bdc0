/*
 * Runs a text query against the Lucene index in one or more passes and gathers up to a requested
 * number of documents. It streams each non-empty batch to a listener as soon as that batch is
 * found. The caller owns a set of ScoreDoc cursors passed by ref, one per pass, and each pass's
 * search advances its own cursor so that a later call picks up each pass where it stopped. A plain
 * query first runs as an exact phrase, then the unquoted query fills the remaining slots. Quoted,
 * wildcard or full-result queries skip the phrase step. Every pass checks the cancellation token
 * and returns whatever has been gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using WelreLio;
using System.Threading;
using System.Diagnostics;

namespace WelreLio.AccessControl.Indexing
{
    public partial class DocumentArchiver : ISearcher, IDisposable
    {
        /// <summary>
        /// The ref ScoreDoc arguments are paging cursors kept between calls. Only the ones tied to
        /// the branch that runs are read or changed, so the caller must pass the same variables
        /// back on each page.
        /// </summary>
        private List<Document> TryFindBy(string query, int sizeNeeded, Guid? tagId, List<Guid> folderIds, List<Guid> dataToSkip, ref ScoreDoc mainAfter, ref ScoreDoc afterAccurateAll, ref ScoreDoc afterAccurateFolders, ref ScoreDoc afterTrueLike, ref ScoreDoc afterSpaceLike, ref ScoreDoc afterLike, ref ScoreDoc afterStartLike, ref ScoreDoc afterEndLike, List<string> selectors, FetchMode.SearchMode searchMode, bool showFullResults, CancellationTokenSource token, Action<List<Document>> listener)
        {
            // Turns typographic double quotes into straight ones so the quoted-phrase check below
            // also matches text pasted from word processors.
            query = query.Trim(' ');
            query = query.Replace('“', '\"');
            query = query.Replace('”', '\"');
            // True if any space-separated term ends with "*". For example, "inv* 2021" gives true
            // and "invoice 2021" gives false.
            var isStarPresent = query.Split(" ", StringSplitOptions.RemoveEmptyEntries).ToList().Exists(q => q.EndsWith("*"));
            // A query counts as plain only when it is not wrapped in quotes at both ends, has no
            // wildcard term, and full results were not asked for. For example, "\"red car\"" and
            // "red*" are not plain, while "red car" is.
            var isPlainQuery = (query.StartsWith('\"') == false || query.EndsWith('\"') == false) && isStarPresent == false && showFullResults == false;
            ResultOrder searchType;
            switch (searchMode)
            {
                case FetchMode.SearchMode.Accurate:
                    searchType = ResultOrder.Accurate;
                    break;
                case FetchMode.SearchMode.Contains:
                    searchType = ResultOrder.CaseInsensitiveContains;
                    break;
                case FetchMode.SearchMode.Fuzzy:
                    searchType = ResultOrder.Fuzzy;
                    break;
                default:
                    searchType = ResultOrder.Default;
                    break;
            }
            // Quoted, wildcard or full-result queries are searched once as typed, with no extra
            // exact-phrase pass.
            if (isPlainQuery == false)
            {
                if (searchType != ResultOrder.Default)
                {
                    // A single search in the chosen mode, paged through afterSpaceLike. The
                    // listener is skipped when the batch is empty or the search was cancelled.
                    var myResults = SearchDocuments(query, sizeNeeded, ref afterSpaceLike, tagId, folderIds, dataToSkip, selectors, searchType, showFullResults, token, false);
                    if (myResults.Count > 0)
                    {
                        if (token?.IsCancellationRequested != true)
                        {
                            listener?.Invoke(myResults);
                        }
                    }
                    return myResults;
                }
                // isStarPresent is passed as sortByName, so only wildcard queries get their phase
                // results re-sorted with ScoreComparer.
                return SearchInPhases(query, sizeNeeded, ref afterLike, ref afterStartLike, ref afterEndLike, tagId, folderIds, dataToSkip, selectors, showFullResults, isStarPresent, token, listener);
            }
            var sw = Stopwatch.StartNew();
            var list = new List<Document>();
            // The exact-phrase pass runs only while none of the broad-pass cursors is set. Once a
            // broad pass has begun paging, later pages skip the phrase pass and go straight to the
            // unquoted search.
            if (afterSpaceLike == null && afterStartLike == null && afterEndLike == null)
            {
                // Wrapping the trimmed query in quotes turns it into a phrase search, so documents
                // with the words in this exact order come first.
                var queryNew = '"' + query + '"';
                List<Document> accurate;
                if (searchType != ResultOrder.Default)
                {
                    accurate = SearchDocuments(queryNew, sizeNeeded, ref mainAfter, tagId, folderIds, dataToSkip, selectors, searchType, showFullResults, token, false);
                    if (token?.IsCancellationRequested == true)
                    {
                        return accurate;
                    }
                    if (accurate.Count > 0)
                    {
                        if (listener != null)
                        {
                            listener(accurate);
                        }
                    }
                }
                else
                {
                    // Phrase phases use their own three cursors, which keeps the phrase paging
                    // apart from the unquoted paging below.
                    accurate = SearchInPhases(queryNew, sizeNeeded, ref afterAccurateAll, ref afterAccurateFolders, ref afterTrueLike, tagId, folderIds, dataToSkip, selectors, showFullResults, false, token, listener);
                }
                list.AddRange(accurate);
            }
            if (token?.IsCancellationRequested == true)
            {
                return list;
            }
            // Tops up with the unquoted query. For example, with sizeNeeded 20 and 8 phrase hits,
            // sizeMore is 12.
            if (list.Count < sizeNeeded)
            {
                List<Document> myResults = new List<Document>();
                var sizeMore = sizeNeeded - list.Count;
                if (searchMode != FetchMode.SearchMode.Default)
                {
                    sw.Restart();
                    var accurateMoreResults = SearchDocuments(query, sizeMore, ref afterSpaceLike, tagId, folderIds, dataToSkip, selectors, searchType, showFullResults, token, false);
                    if (token?.IsCancellationRequested == true)
                    {
                        return list;
                    }
                    // The batch is sorted before it is reported, so the listener and the returned
                    // list see the same order.
                    accurateMoreResults.Sort(new ScoreComparer(query));
                    if (accurateMoreResults.Count > 0)
                    {
                        myResults.AddRange(accurateMoreResults);
                        if (listener != null)
                        {
                            listener(accurateMoreResults);
                        }
                    }
                }
                else
                {
                    myResults = SearchInPhases(query, sizeMore, ref afterLike, ref afterStartLike, ref afterEndLike, tagId, folderIds, dataToSkip, selectors, showFullResults, true, token, listener);
                }
                list.AddRange(myResults);
            }
            return list;
        }
        /// <summary>
        /// Runs three passes in order, CaseInsensitiveContains, then Like, then Fuzzy. Each pass
        /// asks only for the slots still open and reports its non-empty batch before the next pass
        /// starts. The three cursors are matched to the three passes by position, whatever names
        /// the caller gives them.
        /// </summary>
        private List<Document> SearchInPhases(string query, int sizeNeeded, ref ScoreDoc afterAccurateAll, ref ScoreDoc afterAccurateFolders, ref ScoreDoc afterSpaceLike, Guid? tagId, List<Guid> folderIds, List<Guid> dataToSkip, List<string> selectors, bool showFullResults, bool sortByName, CancellationTokenSource token, Action<List<Document>> listener)
        {
            var alreadyFound = new List<Document>();
            var all = SearchDocuments(query, sizeNeeded, ref afterAccurateAll, tagId, folderIds, dataToSkip, selectors, ResultOrder.CaseInsensitiveContains, showFullResults, token, false);
            // On cancellation, the batch from the pass that was cancelled is dropped and only
            // batches already reported are returned.
            if (token?.IsCancellationRequested == true)
            {
                return alreadyFound;
            }
            if (sortByName)
            {
                all.Sort(new ScoreComparer(query));
            }
            if (all.Count > 0)
            {
                alreadyFound.AddRange(all);
                if (listener != null)
                {
                    listener(all);
                }
            }
            // The request size shrinks by what earlier passes found. For example, 20 needed with
            // 15 contains-hits leaves 5 for the Like pass.
            all = SearchDocuments(query, sizeNeeded - alreadyFound.Count, ref afterAccurateFolders, tagId, folderIds, dataToSkip, selectors, ResultOrder.Like, showFullResults, token, false);

            if (token?.IsCancellationRequested == true)
            {
                return alreadyFound;
            }
            if (sortByName)
            {
                all.Sort(new ScoreComparer(query));
            }
            if (all.Count > 0)
            {
                alreadyFound.AddRange(all);
                if (listener != null)
                {
                    listener(all);
                }
            }
            // Fuzzy matching runs last because it is the loosest match, so its hits only fill
            // slots the stricter passes left open.
            all = SearchDocuments(query, sizeNeeded - alreadyFound.Count, ref afterSpaceLike, tagId, folderIds, dataToSkip, selectors, ResultOrder.Fuzzy, showFullResults, token, false);

            if (token?.IsCancellationRequested == true)
            {
                return alreadyFound;
            }
            if (sortByName)
            {
                all.Sort(new ScoreComparer(query));
            }
            if (all.Count > 0)
            {
                alreadyFound.AddRange(all);
                if (listener != null)
                {
                    listener(all);
                }
            }
            // Results keep pass order, contains hits first, then Like, then Fuzzy, and each group
            // is sorted only when sortByName is set.
            return alreadyFound;
        }
    }
}
