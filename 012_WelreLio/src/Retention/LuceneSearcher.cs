/*
 * Runs a Lucene search in stages, passing each non-empty batch of documents to an optional
 * callback as it arrives and also returning all batches together. SearchProgressive normalises and
 * classifies the query. It then either makes one SearchDocuments call or delegates to
 * SearchFieldGroups, which searches the primary, secondary and tertiary field groups in that order
 * and splits the remaining limit between them. Paging position lives in the caller's ScoreDoc
 * cursors, passed by ref so each call can leave its position for the next page. Cancellation is
 * checked after every search, and the code then returns only what was collected before that
 * search.
 */
using Lucene.Net.Search;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using WelreLio._xx__x_x__xx_x___x_xx_;
using Document = Lucene.Net.Documents.Document;


namespace WelreLio.Retention
{
    public partial class LuceneSearcher : ISearcher, IDisposable
    {
        /// <summary>
        /// The expanded cursors page the expanded query, and the direct, primary, secondary and
        /// tertiary cursors page the raw query, so the two passes never share a position. The
        /// returned list holds the expanded-pass documents first, then the raw-pass documents, in
        /// the order they were handed to onResults.
        /// </summary>
        private List<Document> SearchProgressive(string query, int limit, Guid? scopeId, List<Guid> allowedIds, List<Guid> extraIds, ref ScoreDoc expandedAfter, ref ScoreDoc expandedPrimaryAfter, ref ScoreDoc expandedSecondaryAfter, ref ScoreDoc expandedTertiaryAfter, ref ScoreDoc directAfter, ref ScoreDoc primaryAfter, ref ScoreDoc secondaryAfter, ref ScoreDoc tertiaryAfter, List<string> fields, PrecisionLevel.SearchMode searchMode, bool literal, CancellationTokenSource cancellation, Action<List<Document>> onResults)
        {
            // Only spaces are trimmed. Curly double quotes become straight ones so that a phrase
            // typed with typographic quotes still passes the quoted-phrase test below.
            query = query.Trim(' ');
            query = query.Replace('“', '"');
            query = query.Replace('”', '"');
            // A wildcard is any space-separated word ending in '*'. For example "lio* retention"
            // sets it, but "*lio" does not.
            var hasWildcard = query.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList().Exists((string word) => word.EndsWith('*'));
            // A query is plain when it is not wrapped in double quotes, has no wildcard and
            // literal is false. Only plain queries get the expanded first pass.
            var isPlain = !(query.StartsWith('\"') && query.EndsWith('\"')) && !hasWildcard && !literal;
            // Any mode not listed here, Auto included, maps to None, which routes the search
            // through all three field groups in turn.
            var group = searchMode switch
            {
                PrecisionLevel.SearchMode.Combined => LuceneSearcher.FieldGroup.Combined,
                PrecisionLevel.SearchMode.Primary => LuceneSearcher.FieldGroup.Primary,
                PrecisionLevel.SearchMode.Tertiary => LuceneSearcher.FieldGroup.Tertiary,
                _ => LuceneSearcher.FieldGroup.None,
            };
            if (!isPlain)
            {
                if (group != LuceneSearcher.FieldGroup.None)
                {
                    // A quoted, wildcard or literal query with a single field group gets exactly
                    // one search on the direct cursor, with no expansion.
                    var results = SearchDocuments(query, limit, ref directAfter, scopeId, allowedIds, extraIds, fields, group, literal, cancellation, false);
                    if (results.Count > 0)
                    {
                        // If cancellation was requested, the callback is skipped, but the results
                        // are still returned.
                        if ((cancellation == null || !cancellation.IsCancellationRequested) && onResults != null) { onResults(results); }
                    }
                    return results;
                }
                // hasWildcard doubles as sortResults. Wildcard hits are therefore relevance-sorted
                // within each group, while quoted or literal hits keep the order SearchDocuments
                // returned.
                return SearchFieldGroups(query, limit, ref primaryAfter, ref secondaryAfter, ref tertiaryAfter, scopeId, allowedIds, extraIds, fields, literal, hasWildcard, cancellation, onResults);
            }
            var stopwatch = Stopwatch.StartNew();
            var found = new List<Document>();

            // The expanded pass runs only when directAfter, secondaryAfter and tertiaryAfter are
            // all null. Once any of them is set, the search goes straight to the raw query.
            if (directAfter == null && secondaryAfter == null && tertiaryAfter == null)
            {
                // The raw query is wrapped between a prefix and a suffix returned by DecodeString.
                var expandedQuery = DecodeString("Ã", "") + query + DecodeString("m", "¾\u0098\u0099^3");
                List<Document> expandedResults;
                if (group != LuceneSearcher.FieldGroup.None)
                {
                    expandedResults = SearchDocuments(expandedQuery, limit, ref expandedAfter, scopeId, allowedIds, extraIds, fields, group, literal, cancellation, false);
                    if (cancellation != null && cancellation.IsCancellationRequested)
                    {
                        // On cancellation the expanded hits are returned without reaching the
                        // callback, and the raw pass is skipped.
                        return expandedResults;
                    }
                    if (expandedResults.Count > 0 && onResults != null) { onResults(expandedResults); }
                }
                else
                {
                    // SearchFieldGroups invokes onResults itself, so in both branches each
                    // expanded batch reaches the callback once.
                    expandedResults = SearchFieldGroups(expandedQuery, limit, ref expandedPrimaryAfter, ref expandedSecondaryAfter, ref expandedTertiaryAfter, scopeId, allowedIds, extraIds, fields, literal, false, cancellation, onResults);

                }
                found.AddRange(expandedResults);
            }
            if (cancellation != null && cancellation.IsCancellationRequested)
            {
                return found;
            }
            // The raw query only fills what the expanded pass left. For example, with limit 20 and
            // 7 expanded hits, remaining is 13.
            if (found.Count < limit)
            {
                var remainingResults = new List<Document>();
                int remaining = limit - found.Count;
                if (searchMode != PrecisionLevel.SearchMode.Auto)
                {
                    stopwatch.Restart();
                    // For modes other than Auto, the raw query runs once with the mapped group,
                    // which may be None for unlisted modes.
                    var directResults = SearchDocuments(query, remaining, ref directAfter, scopeId, allowedIds, extraIds, fields, group, literal, cancellation, false);

                    if (cancellation != null && cancellation.IsCancellationRequested)
                    {
                        return found;
                    }
                    // Sorting happens before the callback, so the callback and the returned list
                    // see the same order.
                    directResults.Sort(new RelevanceComparer(query));
                    if (directResults.Count > 0)
                    {
                        remainingResults.AddRange(directResults);
                        if (onResults != null) { onResults(directResults); }
                    }
                }
                else
                {
                    // Auto runs the raw query across all field groups, with relevance sorting
                    // inside each group.
                    remainingResults = SearchFieldGroups(query, remaining, ref primaryAfter, ref secondaryAfter, ref tertiaryAfter, scopeId, allowedIds, extraIds, fields, literal, true, cancellation, onResults);
                }

                found.AddRange(remainingResults);
            }

            return found;
        }

        /// <summary>
        /// Searches the Primary, Secondary and Tertiary groups in that fixed order, each asking
        /// only for what the earlier groups left. For example, with limit 10 and 4 primary hits,
        /// Secondary is asked for 6; if it returns 5, Tertiary is asked for 1. Sorting never mixes
        /// groups, so every primary hit stays ahead of every secondary hit. Each non-empty batch
        /// goes to onResults, and the concatenation is returned.
        /// </summary>
        private List<Document> SearchFieldGroups(string query, int limit, ref ScoreDoc primaryAfter, ref ScoreDoc secondaryAfter, ref ScoreDoc tertiaryAfter, Guid? scopeId, List<Guid> allowedIds, List<Guid> extraIds, List<string> fields, bool literal, bool sortResults, CancellationTokenSource cancellation, Action<List<Document>> onResults)
        {
            var collected = new List<Document>();
            var results = SearchDocuments(query,
                                                limit,
                                                ref primaryAfter,
                                                scopeId,
                                                allowedIds,
                                                extraIds,
                                                fields,
                                                LuceneSearcher.FieldGroup.Primary,
                                                literal,
                                                cancellation,
                                                 false);
            // After cancellation, the batch just fetched is dropped without reaching the callback,
            // and only earlier groups' documents are returned. The same holds after the next two
            // searches.
            if (cancellation != null && cancellation.IsCancellationRequested) { return collected; }
            if (sortResults) { results.Sort(new RelevanceComparer(query)); }
            if (results.Count > 0)
            {
                collected.AddRange(results);
                if (onResults != null) { onResults(results); }
            }

            results = SearchDocuments(query,
                                                limit - collected.Count,
                                                ref secondaryAfter,
                                                scopeId,
                                                allowedIds,
                                                extraIds,
                                                fields,
                                                LuceneSearcher.FieldGroup.Secondary,
                                                literal,
                                                cancellation,
                                                false);
            if (cancellation != null && cancellation.IsCancellationRequested) { return collected; }
            if (sortResults) { results.Sort(new RelevanceComparer(query)); }
            if (results.Count > 0) 
            { 
                collected.AddRange(results);
                if (onResults != null) { onResults(results); }
            }
            results = SearchDocuments(query,
                                                limit - collected.Count,
                                                ref tertiaryAfter,
                                                scopeId,
                                                allowedIds,
                                                extraIds,
                                                fields,
                                                LuceneSearcher.FieldGroup.Tertiary,
                                                literal,
                                                cancellation,
                                                false);
            if (cancellation != null && cancellation.IsCancellationRequested) { return collected; }
            if (sortResults) { results.Sort(new RelevanceComparer(query)); }
            if (results.Count > 0) 
            { 
                collected.AddRange(results); 
                if (onResults != null) { onResults(results);}
            }

            return collected;
        } 
    }
}
