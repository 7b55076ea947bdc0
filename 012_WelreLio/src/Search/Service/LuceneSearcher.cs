/*
 * Runs a text search over a Lucene index by cleaning the query, choosing a target field from the
 * search type, and deciding whether to expand the query into a phrase pass followed by a term
 * pass. SearchDocuments makes these choices, and for all-field searches it hands off to
 * SearchAllFields, which queries Thoughts, Labels and Notes in turn. Paging positions are kept in
 * ref ScoreDoc cursors, one per pass and field, and are passed by reference into RunQuery. Each
 * non-empty batch can be pushed to onResults as it arrives. Cancellation is checked between
 * queries, and the documents collected so far are returned.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelreLio.Common.Search;

namespace WelreLio.Search.Service
{
    public partial class LuceneSearcher : ISearcher, IDisposable
    {
        /// <summary>
        /// Collects documents for the query and streams batches to onResults along the way. Callers
        /// hold the cursor variables between calls, so a later call with the same variables passes
        /// the same positions back into RunQuery.
        /// </summary>
        private List<global::Lucene.Net.Documents.Document> SearchDocuments(string query, 
            int maxResults, 
            Guid? brainId, 
            List<Guid> includeIds, 
            List<Guid> excludeIds, 
            ref ScoreDoc phraseAfter, 
            ref ScoreDoc phraseNamesAfter, 
            ref ScoreDoc phraseLabelsAfter, 
            ref ScoreDoc phraseNotesAfter, 
            ref ScoreDoc termAfter, 
            ref ScoreDoc termNamesAfter, 
            ref ScoreDoc termLabelsAfter, 
            ref ScoreDoc termNotesAfter,
            List<string> filters,
            SearchType searchType,
            bool useRawQuery,
            CancellationTokenSource cancellation,
            Action<List<Document>> onResults)
            {
            // Only spaces are trimmed, not tabs or newlines. Curly double quotes are turned into
            // straight ones so that a pasted quoted phrase is caught by the StartsWith/EndsWith
            // check below.
            query = query.Trim(' ');
            query = query.Replace('“', '"');
            query = query.Replace('”', '"');

            // Splitting on spaces with RemoveEmptyEntries turns "foo  bar*" into ["foo","bar*"].
            // The list is used only to detect a term ending in '*'.
            var terms = query.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            var hasWildcard = terms.Exists((term) => term.EndsWith('*') == true);
            // Expansion happens only when the query is not wrapped in quotes, has no wildcard term
            // and is not raw. For example, "\"red fox\"" gives false, "red fox" gives true and
            // "red fo*" gives false.
            var expandSearch = query.StartsWith('"') == true && query.EndsWith('"') == true ? false : true;
            if (hasWildcard == true)
                expandSearch = false;
            if (useRawQuery == true)
                expandSearch = false;

            // Attachments, Thoughts and Notes map to their own fields. Every other type, All
            // included, falls to the all-field search.
            var field = SearchField.All;
            switch
                (searchType)
            {
                case SearchType.Attachments:
                    field = SearchField.Attachments;
                    break;
                case SearchType.Thoughts:
                    field = SearchField.Thoughts;
                    break;
                case SearchType.Notes:
                    field = SearchField.Notes;
                    break;
                default:
                    field = SearchField.All;
                    break;
            }

            // Without expansion the query runs once: on a single field it pages with termAfter,
            // and across all fields it pages with the three term cursors.
            if (expandSearch == false)
            {
                if (field != SearchField.All)
                {
                    var results = RunQuery(query, 
                        maxResults, 
                        ref termAfter, 
                        brainId, 
                        includeIds, 
                        excludeIds, 
                        filters, 
                        field,
                        useRawQuery,
                        cancellation,
                        false);

                    // Empty batches are not reported, and on this path the callback is also
                    // skipped once cancellation is requested. A null cancellation source counts as
                    // not cancelled.
                    if (results.Count > 0)
                    {
                        if (cancellation == null || cancellation.IsCancellationRequested == false)
                            onResults?.Invoke(results);
                    }

                    return results;
                }
                else
                {
                    return SearchAllFields(query, 
                        maxResults, 
                        ref termNamesAfter, 
                        ref termLabelsAfter, 
                        ref termNotesAfter, 
                        brainId, 
                        includeIds, 
                        excludeIds, filters, useRawQuery, hasWildcard, cancellation, onResults);
                }
            }
            else
            {
                // In expanded mode, phrase hits are gathered first and term hits then fill any
                // remaining slots.
                var results = new List<Document>();
                // The phrase pass runs only while the cursors tested here are all null, as on a
                // first page. Once term paging has advanced, later calls go straight to the term
                // pass.
                if (termAfter == null && termLabelsAfter == null && termNotesAfter == null)
                {
                    // The phrase form is the query placed between the two strings returned by
                    // DecryptString. It is paged with the phrase cursors, kept apart from the term
                    // cursors.
                    var phraseQuery = DecryptString("¿", "·f¸ÆßùK\fæy") + query + DecryptString("_", "");
                    List<Document> phraseResults = null;
                    if (field != SearchField.All)
                    {
                        phraseResults = RunQuery(phraseQuery, 
                            maxResults, 
                            ref phraseAfter, 
                            brainId, 
                            includeIds, 
                            excludeIds, 
                            filters, 
                            field,
                            useRawQuery,
                            cancellation,
                            false);
                        // If cancellation was requested, the single-field phrase hits are returned
                        // at once, without being reported.
                        if (cancellation != null && cancellation.IsCancellationRequested == true)
                            return phraseResults;
                        if (phraseResults.Count > 0)
                        {
                            if (onResults != null)
                                onResults.Invoke(phraseResults);
                        }
                    }
                    else
                        phraseResults = SearchAllFields(phraseQuery, 
                            maxResults, 
                            ref phraseNamesAfter, 
                            ref phraseLabelsAfter, 
                            ref phraseNotesAfter, 
                            brainId, 
                            includeIds, 
                            excludeIds, filters, useRawQuery,  false,
                            cancellation,
                            onResults);
                            
                    // Phrase hits are placed at the front of the combined list, ahead of any term
                    // hits appended below.
                    results.AddRange(phraseResults);
                }
                if (cancellation != null && cancellation.IsCancellationRequested == true)
                    return results;   
                // The term pass only tops up the list. With maxResults 20 and 8 phrase hits it
                // asks for 12 more, and with 20 phrase hits it does not run.
                if (results.Count < maxResults)
                {
                    var termResults = new List<Document>();
                    var remaining = maxResults - results.Count;
                    // The all-field branch below calls SearchAllFields with sortResults true, so
                    // those term hits get the same relevance re-sort as this single-field branch.
                    if (searchType != SearchType.All)
                    {
                        var found = RunQuery(query, 
                            remaining, 
                            ref termAfter, 
                            brainId, 
                            includeIds, 
                            excludeIds, 
                            filters,
                            field,
                            useRawQuery,
                            cancellation,
                            false);
                        if (cancellation != null && cancellation.IsCancellationRequested == true)
                            return results;   
                        // Single-field term hits are re-sorted with a DocumentRelevanceComparer
                        // built from the query before being reported. Phrase hits keep the order
                        // RunQuery returned.
                        found.Sort(new DocumentRelevanceComparer(query));
                        if (found.Count > 0)
                        {
                            termResults.AddRange(found);
                            if (onResults != null)
                                onResults.Invoke(found);
                        }
                    }
                    else
                        termResults = SearchAllFields(query, 
                            remaining, 
                            ref termNamesAfter, 
                            ref termLabelsAfter, 
                            ref termNotesAfter, 
                            brainId, 
                            includeIds, 
                            excludeIds, filters, useRawQuery, true,
                            cancellation,
                            onResults);

                    results.AddRange(termResults);
                }
                return results;
            }


        }

        /// <summary>
        /// Queries Thoughts, Labels and Notes in that fixed order, and each field gets its own
        /// cursor and only the budget left after the earlier fields. Each non-empty batch is
        /// optionally relevance-sorted, appended and passed to onResults before the next field is
        /// queried, so callers see results as they arrive. On cancellation it returns what earlier
        /// fields produced.
        /// </summary>
        private List<global::Lucene.Net.Documents.Document> SearchAllFields(string query, 
            int maxResults, 
            ref ScoreDoc namesAfter, 
            ref ScoreDoc labelsAfter, 
            ref ScoreDoc notesAfter, 
            Guid? brainId, 
            List<Guid> includeIds, 
            List<Guid> excludeIds, 
            List<string> filters, 
            bool useRawQuery, 
            bool sortResults,
            CancellationTokenSource cancellation,
            Action<List<Document>> onResults)
        {
            var results = new List<Document>();
            // The Thoughts field pages with the namesAfter cursor.
            var found = RunQuery(query, 
                maxResults, 
                ref namesAfter, 
                brainId, 
                includeIds, 
                excludeIds, 
                filters, 
                SearchField.Thoughts, 
                useRawQuery,
                cancellation,
                false);

            // A Thoughts batch fetched after cancellation is dropped, and the empty list is
            // returned.
            if (cancellation != null && cancellation.IsCancellationRequested == true)
                return results;

            if (sortResults == true)
                found.Sort(new DocumentRelevanceComparer(query));
            if (found.Count > 0)
            {
                results.AddRange(found);
                if (onResults != null)
                    onResults.Invoke(found);
            }

            // The budget shrinks by what Thoughts produced. With maxResults 10 and 4 Thought hits,
            // Labels is asked for 6.
            found = RunQuery(query, 
                    maxResults - results.Count, 
                    ref labelsAfter, 
                    brainId, 
                    includeIds, 
                    excludeIds, 
                    filters, 
                    SearchField.Labels, 
                    useRawQuery,
                    cancellation,
                    false);
            // As with Thoughts, a Labels batch that arrives after cancellation is neither added
            // nor reported.
            if (cancellation != null && cancellation.IsCancellationRequested == true)
                return results;
            else
            {
                if (sortResults == true)
                    found.Sort(new DocumentRelevanceComparer(query));

                if (found.Count > 0)
                {
                    results.AddRange(found);
                    if (onResults != null)
                        onResults.Invoke(found);
                }
            }

            // Notes gets what remains after Thoughts and Labels. With maxResults 10, 4 Thought
            // hits and 3 Label hits, it is asked for 3.
            found = RunQuery(query,
                    maxResults - results.Count,
                    ref notesAfter,
                    brainId,
                    includeIds,
                    excludeIds,
                    filters,
                    SearchField.Notes,
                    useRawQuery,
                    cancellation,
                    false);
            if (cancellation != null && cancellation.IsCancellationRequested == true)
                return results;
            else
            {
                if (sortResults == true)
                    found.Sort(new DocumentRelevanceComparer(query));
                if (found.Count > 0)
                {
                    results.AddRange(found);
                    if (onResults != null)
                        onResults.Invoke(found);
                }
            }
            // The order is Thoughts hits, then Labels, then Notes. Any sorting happens within each
            // field's batch, never across fields.
            return results;
        }
    }
}
