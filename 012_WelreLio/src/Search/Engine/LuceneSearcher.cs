/*
 * Runs a paged text search against a Lucene index, either over one field chosen by the search
 * scope or over the description, label and title fields in turn. Quoted, wildcard or raw queries
 * run a single pass. Plain queries first run a marker-wrapped variant of the query, then fill the
 * remaining slots with the query itself. Each non-empty batch goes to an optional callback as it
 * arrives. ScoreDoc cursors passed by reference hold the paging position per field and per pass,
 * so the caller must pass the same variables back to continue.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.Sys;
using static WelreLio.Queries.SearchOptions;
using static WelreLio.Utilities.SearchHelpers;
namespace WelreLio.Search.Engine {
    public partial class LuceneSearcher : ISearcher, IDisposable {
        /// <summary>
        /// The cursors are passed by reference straight into SearchField, so any change it makes
        /// reaches the caller. The phrase* cursors page the marker-wrapped pass, and the others
        /// page the main pass.
        /// </summary>
        private List<Document> SearchDocuments(string query, int maxResults, Guid? parentId, List<Guid> includedIds, List<Guid> excludedIds, ref ScoreDoc phraseFieldAfter, ref ScoreDoc phraseFirstAfter, ref ScoreDoc phraseSecondAfter, ref ScoreDoc phraseThirdAfter, ref ScoreDoc fieldAfter, ref ScoreDoc firstAfter, ref ScoreDoc secondAfter, ref ScoreDoc thirdAfter, List<string> additionalFields, SearchScope scope, bool rawQuery, CancellationTokenSource cancellation, Action<List<Document>> onResults) {
            // Curly double quotes become straight ones so that a pasted quoted phrase still counts
            // as quoted in the check below.
            query = query.Trim(' ');
            query = query.Replace('“', '"');
            query = query.Replace('”', '"');
            // A query has a wildcard if any space-separated word ends in '*'. For example, "red
            // ca*" is true and "red *car" is false.
            bool hasWildcard = query.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).ToList().Exists(word => word.EndsWith('*'));
            // A query is plain only when it is not wrapped in double quotes at both ends, has no
            // wildcard, and is not raw.
            bool isPlainQuery = ((!query.StartsWith('"') || !query.EndsWith('"')) && (!hasWildcard)) && (!rawQuery);
            var field = LuceneSearcher.IndexField.None;
            // Only the Tags, Description and Title scopes select a single field. Any other scope
            // leaves None, which means all fields are searched.
            switch (scope) {
                case SearchScope.Tags: field = LuceneSearcher.IndexField.Tags; break;
                case SearchScope.Description: field = LuceneSearcher.IndexField.Description; break;
                case SearchScope.Title: field = LuceneSearcher.IndexField.Title; break;
                default: break;
            }
            // Non-plain queries skip the phrase pass and run once with the main cursors.
            if (isPlainQuery == false) {
                if (field != LuceneSearcher.IndexField.None) {
                    List<Document> documents = SearchField(query, maxResults, ref fieldAfter, parentId, includedIds, excludedIds, additionalFields, field, rawQuery, cancellation, false);
                    if (documents.Count > 0) {
                        // On this path the callback is skipped if cancellation was requested, but
                        // the documents are still returned.
                        if (cancellation == null || !cancellation.IsCancellationRequested) {
                            onResults?.Invoke(documents);
                        }
                    }
                    return documents;
                } else {
                    return SearchAllFields(query, maxResults, ref firstAfter, ref secondAfter, ref thirdAfter, parentId, includedIds, excludedIds, additionalFields, rawQuery, hasWildcard, cancellation, onResults);
                }
            }
            Stopwatch stopwatch = Stopwatch.StartNew();
            var results = new List<Document>();
            // The phrase pass runs only while fieldAfter, secondAfter and thirdAfter are all null.
            // That is the first page, since later pages have advanced those cursors.
            if (fieldAfter == null && secondAfter == null && thirdAfter == null) {
                var phraseQuery = "Ü" + query + "´";
                List<Document> documents = null;
                if (field != LuceneSearcher.IndexField.None) {
                    documents = SearchField(phraseQuery, maxResults, ref phraseFieldAfter, parentId, includedIds, excludedIds, additionalFields, field, rawQuery, cancellation, false);
                    // On cancellation the phrase results are returned without being added to
                    // results.
                    if (cancellation != null && cancellation.IsCancellationRequested) { return documents; }
                    if (documents.Count > 0) {
                        onResults?.Invoke(documents);
                    }
                } else {
                    documents = SearchAllFields(phraseQuery, maxResults, ref phraseFirstAfter, ref phraseSecondAfter, ref phraseThirdAfter, parentId, includedIds, excludedIds, additionalFields, rawQuery, false, cancellation, onResults);
                }
                results.AddRange(documents);
            }
            if (cancellation != null && cancellation.IsCancellationRequested) { return results; }
            // Only the slots left after the phrase pass are filled. For example, maxResults 20
            // with 8 phrase hits leaves 12 for the main query.
            if (results.Count < maxResults) {
                List<Document> moreResults = new List<Document>();
                int remaining = maxResults - results.Count;
                if (scope != SearchScope.All) {
                    stopwatch.Restart();
                    List<Document> documents = SearchField(query, remaining, ref fieldAfter, parentId, includedIds, excludedIds, additionalFields, field, rawQuery, cancellation, false);
                    if (cancellation != null && cancellation.IsCancellationRequested) { return results; }
                    // This batch is reordered with QueryMatchComparer before it is stored and
                    // reported.
                    documents.Sort(new QueryMatchComparer(query));
                    if (documents.Count > 0) {
                        moreResults.AddRange(documents);
                        onResults?.Invoke(documents);
                    }
                } else {
                    // The all-fields fallback is asked to sort each field's batch by match.
                    moreResults = SearchAllFields(query, remaining, ref firstAfter, ref secondAfter, ref thirdAfter, parentId, includedIds, excludedIds, additionalFields, rawQuery, true, cancellation, onResults);
                }
                results.AddRange(moreResults);
            }
            return results;
        }
        /// <summary>
        /// Searches Description, then Label, then Title, each with its own cursor. Each field gets
        /// only what is still unfilled: with maxResults 10 and 6 description hits, Label is asked
        /// for 4. On cancellation it returns only the batches already added, so a batch fetched
        /// when cancellation is seen is dropped.
        /// </summary>
        private List<Document> SearchAllFields(string query, int maxResults, ref ScoreDoc firstAfter, ref ScoreDoc secondAfter, ref ScoreDoc thirdAfter, Guid? parentId, List<Guid> includedIds, List<Guid> excludedIds, List<string> additionalFields, bool rawQuery, bool sortByMatch, CancellationTokenSource cancellation, Action<List<Document>> onResults) {
            List<Document> results = new List<Document>();
            List<Document> documents = SearchField(query, maxResults, ref firstAfter, parentId, includedIds, excludedIds, additionalFields, LuceneSearcher.IndexField.Description, rawQuery, cancellation, false);
            if (cancellation != null && cancellation.IsCancellationRequested) { return results; }
            // Sorting happens per field batch, so the field order is kept and only the order
            // within each field changes.
            if (sortByMatch) { documents.Sort(new QueryMatchComparer(query)); }
            if (documents.Count > 0) {
                results.AddRange(documents);
                onResults?.Invoke(documents);
            }
            documents = SearchField(query, maxResults - results.Count, ref secondAfter, parentId, includedIds, excludedIds, additionalFields, LuceneSearcher.IndexField.Label, rawQuery, cancellation, false);
            if (cancellation != null && cancellation.IsCancellationRequested) { return results; }
            if (sortByMatch) { documents.Sort(new QueryMatchComparer(query)); }
            if (documents.Count > 0) {
                results.AddRange(documents);
                onResults?.Invoke(documents);
            }
            documents = SearchField(query, maxResults - results.Count, ref thirdAfter, parentId, includedIds, excludedIds, additionalFields, LuceneSearcher.IndexField.Title, rawQuery, cancellation, false);
            if (cancellation != null && cancellation.IsCancellationRequested) { return results; }
            if (sortByMatch) { documents.Sort(new QueryMatchComparer(query)); }
            if (documents.Count > 0) {
                results.AddRange(documents);
                onResults?.Invoke(documents);
            }
            return results;
        }
    }
}
