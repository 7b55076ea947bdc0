/*
 * Runs a text query against the Lucene index and reports matches in stages through a callback
 * while also returning them as one list. Search normalizes the query and decides whether to run a
 * prefix-form query first, then fills the rest of the requested count with the plain query.
 * SearchInBatches runs one query three times with the Name, Label and Content strategies, one
 * after another. The ScoreDoc cursors are passed by reference, so each stage keeps its own
 * position across calls. Cancellation is checked after each stage, and the results gathered so far
 * are returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using static WelreLio.Common.NumericPrecision;

namespace WelreLio.Search
{
    public partial class LuceneSearcher : ISearcher, IDisposable
    {
        /// <summary>
        /// Returns at most maxResults documents when the prefix stage fills the count. Each
        /// non-empty stage is also passed to onResults on its own, so the callback gets separate
        /// batches rather than a running total.
        /// </summary>
        private List<Document> Search(string query, int maxResults, Guid? scopeId, List<Guid> includeIds, List<Guid> excludeIds, ref ScoreDoc prefixLastDoc, ref ScoreDoc prefixBatchLastDoc1, ref ScoreDoc prefixBatchLastDoc2, ref ScoreDoc prefixBatchLastDoc3, ref ScoreDoc lastDoc, ref ScoreDoc batchLastDoc1, ref ScoreDoc batchLastDoc2, ref ScoreDoc batchLastDoc3, List<string> fieldNames, SearchMode mode, bool rawQuery, CancellationTokenSource cancellation, Action<List<Document>> onResults)
        {
            // Only space characters are trimmed. Curly quotes become straight quotes so that the
            // phrase check below treats both kinds alike.
            query = query.Trim(' ');
            query = query.Replace('“', '"');
            query = query.Replace('”', '"');
            // For example, "red fo*" sets hasWildcard because the word "fo*" ends with an
            // asterisk.
            var hasWildcard = query.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList().Exists(word => word.EndsWith('*'));
            // Prefix search is skipped for a fully quoted phrase, a wildcard query or a raw query.
            // "\"red fox\"" skips it, but "\"red fox" still uses it because only one end is
            // quoted.
            var usePrefixSearch = (!query.StartsWith('"') || !query.EndsWith('"')) && !hasWildcard && !rawQuery;
            LuceneSearcher.QueryStrategy strategy;
            // SearchMode.All and any other unlisted mode use the Default strategy.
            switch (mode)
            {
                case SearchMode.Exact:
                    strategy = LuceneSearcher.QueryStrategy.Exact;
                    break;

                case SearchMode.Name:
                    strategy = LuceneSearcher.QueryStrategy.Name;
                    break;

                case SearchMode.Content:
                    strategy = LuceneSearcher.QueryStrategy.Content;
                    break;

                default:
                    strategy = LuceneSearcher.QueryStrategy.Default;
                    break;
            }
            if (!usePrefixSearch)
            {
                // Without the prefix stage, the Name strategy goes through the three-pass batch
                // search and every other strategy runs a single query.
                if (strategy != LuceneSearcher.QueryStrategy.Name)
                {
                    var matches = SearchDocuments(query, maxResults, ref lastDoc, scopeId, includeIds, excludeIds, fieldNames, strategy, rawQuery, cancellation, false);
                    if (matches.Count > 0)
                    {
                        // When cancellation is requested, the matches are still returned but the
                        // callback is not invoked.
                        if (cancellation == null || !cancellation.IsCancellationRequested)
                        {
                            onResults?.Invoke(matches);
                        }
                    }
                    return matches;
                }
                else
                {
                    // hasWildcard becomes sortByRelevance, so only wildcard Name searches get
                    // their batches re-sorted.
                    return SearchInBatches(query, maxResults, ref batchLastDoc1, ref batchLastDoc2, ref batchLastDoc3, scopeId, includeIds, excludeIds, fieldNames, rawQuery, hasWildcard, cancellation, onResults);
                }
            }

            var stopwatch = Stopwatch.StartNew();
            var results = new List<Document>();
            // The prefix stage runs only while lastDoc, batchLastDoc2 and batchLastDoc3 are all
            // null. Once a later stage has set one of these cursors, it is skipped so that paging
            // continues the plain search.
            if (lastDoc == null && batchLastDoc2 == null && batchLastDoc3 == null)
            {
                // The same query text, wrapped in "/" and "%", runs through the same
                // SearchDocuments path, using its own cursors.
                var prefixQuery = "/" + query + "%";

                List<Document> prefixResults;
                if (strategy != LuceneSearcher.QueryStrategy.Name)
                {
                    prefixResults = SearchDocuments(prefixQuery, maxResults, ref prefixLastDoc, scopeId, includeIds, excludeIds, fieldNames, strategy, rawQuery, cancellation, false);
                    if (cancellation != null && cancellation.IsCancellationRequested)
                    {
                        // A cancelled prefix stage returns its results without invoking the
                        // callback.
                        return prefixResults;
                    }
                    if (prefixResults.Count > 0)
                    {
                        onResults?.Invoke(prefixResults);
                    }
                }
                else
                {
                    prefixResults = SearchInBatches(prefixQuery, maxResults, ref prefixBatchLastDoc1, ref prefixBatchLastDoc2, ref prefixBatchLastDoc3, scopeId, includeIds, excludeIds, fieldNames, rawQuery, false, cancellation, onResults);
                }
                results.AddRange(prefixResults);
            }
            if (cancellation != null && cancellation.IsCancellationRequested)
            {
                return results;
            }
            // For example, with maxResults 50 and 20 prefix hits, the plain query is asked for the
            // remaining 30.
            if (results.Count < maxResults)
            {
                var remainingResults = new List<Document>();
                var remaining = maxResults - results.Count;
                // Every mode except All runs one query with its mapped strategy here, including
                // Name. All uses the three-pass batch search with relevance sorting.
                if (mode != SearchMode.All)
                {
                    stopwatch.Restart();
                    var matches = SearchDocuments(query, remaining, ref lastDoc, scopeId, includeIds, excludeIds, fieldNames, strategy, rawQuery, cancellation, false);
                    if (cancellation != null && cancellation.IsCancellationRequested)
                    {
                        return results;
                    }
                    // Only this stage's matches are re-ordered by QueryRelevanceComparer, so the
                    // prefix results stay ahead of them.
                    matches.Sort(new QueryRelevanceComparer(query));
                    if (matches.Count > 0)
                    {
                        remainingResults.AddRange(matches);

                        onResults?.Invoke(matches);
                    }
                }
                else
                {
                    remainingResults = SearchInBatches(query, remaining, ref batchLastDoc1, ref batchLastDoc2, ref batchLastDoc3, scopeId, includeIds, excludeIds, fieldNames, rawQuery, true, cancellation, onResults);
                }
                results.AddRange(remainingResults);
            }
            return results;
        }

        /// <summary>
        /// Each pass shares the maxResults budget. Passes that follow a cancellation are not run,
        /// and the batch from the pass during which cancellation was noticed is dropped.
        /// </summary>
        private List<Document> SearchInBatches(string query, int maxResults, ref ScoreDoc firstLastDoc, ref ScoreDoc secondLastDoc, ref ScoreDoc thirdLastDoc, Guid? scopeId, List<Guid> includeIds, List<Guid> excludeIds, List<string> fieldNames, bool rawQuery, bool sortByRelevance, CancellationTokenSource cancellation, Action<List<Document>> onResults)
        {
            var results = new List<Document>();

            var batch = SearchDocuments(query, maxResults, ref firstLastDoc, scopeId, includeIds, excludeIds, fieldNames, LuceneSearcher.QueryStrategy.Name, rawQuery, cancellation, false);
            if (cancellation != null && cancellation.IsCancellationRequested)
            {
                return results;
            }
            if (sortByRelevance)
            {
                batch.Sort(new QueryRelevanceComparer(query));
            }
            if (batch.Count > 0)
            {
                results.AddRange(batch);
                onResults?.Invoke(batch);
            }

            // Asks only for what is left. For example, with maxResults 50 and 12 name hits, the
            // label pass asks for 38.
            batch = SearchDocuments(query, maxResults - results.Count, ref secondLastDoc, scopeId, includeIds, excludeIds, fieldNames, LuceneSearcher.QueryStrategy.Label, rawQuery, cancellation, false);
            if (cancellation != null && cancellation.IsCancellationRequested)
            {
                return results;
            }
            if (sortByRelevance)
            {
                batch.Sort(new QueryRelevanceComparer(query));
            }
            if (batch.Count > 0)
            {
                results.AddRange(batch);
                onResults?.Invoke(batch);
            }

            // The content pass gets whatever budget the name and label passes left.
            batch = SearchDocuments(query, maxResults - results.Count, ref thirdLastDoc, scopeId, includeIds, excludeIds, fieldNames, LuceneSearcher.QueryStrategy.Content, rawQuery, cancellation, false);
            if (cancellation != null && cancellation.IsCancellationRequested)
            {
                return results;
            }
            if (sortByRelevance)
            {
                batch.Sort(new QueryRelevanceComparer(query));
            }
            if (batch.Count > 0)
            {
                results.AddRange(batch);
                onResults?.Invoke(batch);
            }

            return results;
        }
    }
}
