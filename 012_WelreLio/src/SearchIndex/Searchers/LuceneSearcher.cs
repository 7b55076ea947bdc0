/*
 * Runs a full-text search over a Lucene index in up to two passes and returns the matching
 * documents. The first pass searches for the query wrapped between two decoded strings. The second
 * pass searches the plain query to fill the slots the first pass left. Each pass searches either
 * the one field picked from the scope or, through SearchAllFields, names, labels and notes in that
 * order. ScoreDoc cursors passed by ref hold paging state, with one set for the wrapped pass and
 * one for the plain pass, so the caller can pass the same variables back to continue. Each
 * non-empty batch goes to onResults as soon as it is found.
 */
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelreLio.Settings;

namespace WelreLio.SearchIndex.Searchers
{
    public partial class LuceneSearcher : ISearcher, IDisposable
    {
        /// <summary>
        /// Returns at most maxResults documents. A cancellation request ends the search early and
        /// returns whatever was gathered so far.
        /// </summary>
        private List<Document> SearchDocuments(string query, int maxResults, Guid? scopeId, List<Guid> includeIds, List<Guid> excludeIds, ref ScoreDoc exactFieldAfter, ref ScoreDoc exactNameAfter, ref ScoreDoc exactLabelAfter, ref ScoreDoc exactNoteAfter, ref ScoreDoc fieldAfter, ref ScoreDoc nameAfter, ref ScoreDoc labelAfter, ref ScoreDoc noteAfter, List<string> typeFilters, SearchSettings.SearchScope scope, bool rawQuery, CancellationTokenSource cancellation, Action<List<Document>> onResults)
        {
            // Only spaces are trimmed. Curly quotes become straight quotes so that the
            // quoted-query check below can recognise them.
            query = query.Trim(' ');
            query = query.Replace('“', '"');
            query = query.Replace('”', '"');
            // The query counts as a wildcard query if any space-separated term ends in '*'; for
            // example "red ca*" is a wildcard query and "red car" is not.
            bool isWildcard = query.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList().Exists(term => term.EndsWith('*'));
            // The wrapped pass is skipped for a query already enclosed in quotes, for a wildcard
            // query, and for a raw query.
            bool tryPhraseFirst = !(query.StartsWith('"') && query.EndsWith('"')) && !isWildcard && !rawQuery;
            // Scope values not listed here, All included, map to IndexField.All.
            IndexField field = scope switch
            {
                SearchSettings.SearchScope.Tags => IndexField.Tags,
                SearchSettings.SearchScope.Names => IndexField.Names,
                SearchSettings.SearchScope.Notes => IndexField.Notes,
                _ => IndexField.All,
            };
            // Single-pass path: only the plain-pass cursors are read and advanced.
            if (!tryPhraseFirst)
            {
                if (field != IndexField.All)
                {
                    List<Document> fieldResults = SearchField(query, maxResults, ref fieldAfter, scopeId, includeIds, excludeIds, typeFilters, field, rawQuery, cancellation, false);
                    if (fieldResults.Count > 0)
                    {
                        // A cancelled search does not report its results but still returns them.
                        if (cancellation == null || !cancellation.IsCancellationRequested)
                        {
                            onResults?.Invoke(fieldResults);
                        }
                    }
                    return fieldResults;
                }
                else
                {
                    // Passing isWildcard as sortResults means wildcard results are reordered by
                    // QueryMatchComparer, while raw non-wildcard results keep the order the index
                    // returned.
                    return SearchAllFields(query, maxResults, ref nameAfter, ref labelAfter, ref noteAfter, scopeId, includeIds, excludeIds, typeFilters, rawQuery, isWildcard, cancellation, onResults);
                }
            }
            List<Document> results = new List<Document>();
            // The wrapped pass runs only while fieldAfter, labelAfter and noteAfter are all null.
            if (fieldAfter == null && labelAfter == null && noteAfter == null)
            {
                string phraseQuery = DecodeString("ª", "") + query + DecodeString("\u0018", "Ã\u0007w÷Í");
                if (field != IndexField.All)
                {
                    var phraseResults = SearchField(phraseQuery, maxResults, ref exactFieldAfter, scopeId, includeIds, excludeIds, typeFilters, field, rawQuery, cancellation, false);
                    if (cancellation != null && cancellation.IsCancellationRequested)
                    {
                        return phraseResults;
                    }
                    if (phraseResults.Count > 0)
                    {
                        if (onResults != null)
                        {
                            onResults.Invoke(phraseResults);
                        }
                    }
                    results.AddRange(phraseResults);
                }
                else
                {
                    // sortResults is false, so wrapped-pass hits keep index order. SearchAllFields
                    // reports its own batches to onResults.
                    var phraseResults = SearchAllFields(phraseQuery, maxResults, ref exactNameAfter, ref exactLabelAfter, ref exactNoteAfter, scopeId, includeIds, excludeIds, typeFilters, rawQuery, false, cancellation, onResults);
                    results.AddRange(phraseResults);
                }
            }
            if (cancellation != null && cancellation.IsCancellationRequested)
            {
                return results;
            }
            // Fills the remaining slots with plain-query hits; for example, with maxResults 20 and
            // 8 wrapped hits, the plain search asks for 12.
            if (results.Count < maxResults)
            {
                List<Document> moreResults = new List<Document>();
                int remaining = maxResults - results.Count;
                if (scope != SearchSettings.SearchScope.All)
                {
                    List<Document> fieldResults = SearchField(query, remaining, ref fieldAfter, scopeId, includeIds, excludeIds, typeFilters, field, rawQuery, cancellation, false);
                    if (cancellation != null && cancellation.IsCancellationRequested)
                    {
                        return results;
                    }
                    // Plain hits are sorted against the unwrapped query before being reported, so
                    // the caller receives them already ordered.
                    fieldResults.Sort(new QueryMatchComparer(query));
                    if (fieldResults.Count > 0)
                    {
                        moreResults.AddRange(fieldResults);
                        if (onResults != null)
                        {
                            onResults.Invoke(fieldResults);
                        }
                    }
                }
                else
                {
                    moreResults = SearchAllFields(query, remaining, ref nameAfter, ref labelAfter, ref noteAfter, scopeId, includeIds, excludeIds, typeFilters, rawQuery, true, cancellation, onResults);
                }
                results.AddRange(moreResults);
            }
            return results;
        }

        /// <summary>
        /// Searches names, then labels, then notes. Each field has its own cursor, and each later
        /// field is asked only for the slots still open; for example, with maxResults 10 and 4 name
        /// hits, labels are asked for 6.
        /// </summary>
        private List<Document> SearchAllFields(string query, int maxResults, ref ScoreDoc nameAfter, ref ScoreDoc labelAfter, ref ScoreDoc noteAfter, Guid? scopeId, List<Guid> includeIds, List<Guid> excludeIds, List<string> typeFilters, bool rawQuery, bool sortResults, CancellationTokenSource cancellation, Action<List<Document>> onResults)
        {
            List<Document> results = new List<Document>();
            List<Document> batch = SearchField(query, maxResults, ref nameAfter, scopeId, includeIds, excludeIds, typeFilters, IndexField.Names, rawQuery, cancellation, false);
            // If cancellation arrives after the names search, an empty list is returned and the
            // name batch is not reported.
            if (cancellation != null && cancellation.IsCancellationRequested)
            {
                return results;
            }
            if (sortResults)
            {
                batch.Sort(new QueryMatchComparer(query));
            }
            if (batch.Count > 0)
            {
                results.AddRange(batch);
                // Each batch is reported before the next field is searched, so the caller sees
                // name matches first.
                onResults?.Invoke(batch);
            }
            // Labels are searched with the labelAfter cursor and only as many results as the name
            // batch left open.
            batch = SearchField(query, maxResults - results.Count, ref labelAfter, scopeId, includeIds, excludeIds, typeFilters, IndexField.Labels, rawQuery, cancellation, false);
            if (cancellation != null && cancellation.IsCancellationRequested)
            {
                return results;
            }
            if (sortResults)
            {
                batch.Sort(new QueryMatchComparer(query));
            }
            if (batch.Count > 0)
            {
                results.AddRange(batch);
                onResults?.Invoke(batch);
            }
            // Notes come last and get whatever slots names and labels left.
            batch = SearchField(query, maxResults - results.Count, ref noteAfter, scopeId, includeIds, excludeIds, typeFilters, IndexField.Notes, rawQuery, cancellation, false);
            if (cancellation != null && cancellation.IsCancellationRequested)
            {
                return results;
            }
            if (sortResults)
            {
                batch.Sort(new QueryMatchComparer(query));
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
