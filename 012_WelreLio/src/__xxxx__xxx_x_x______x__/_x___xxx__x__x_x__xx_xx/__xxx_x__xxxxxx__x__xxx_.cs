/*
 * Runs a search over a Lucene-backed index and collects matching documents up to a result limit,
 * handing each non-empty batch to an optional callback as it arrives. FindDocuments normalizes the
 * query and classifies it. Quoted, wildcard or advanced queries go straight to one search. Plain
 * text gets a phrase pass followed by a term pass that fills the remaining slots. FindInAllFields
 * searches three index fields one after another under a shared limit, each with its own ScoreDoc
 * cursor passed by reference. A cancellation request is checked after each search and ends the
 * work early with what has already been gathered.
 */
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Store;
using Lucene.Net.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lucene.Net.Analysis;
using ___xxxxxxx.___xxxx_xx_x_xxx__;
using WelreLio.Client.网__;

using Directory = Lucene.Net.Store.Directory;
using SearchField = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx___x__xxx__xx_xxx__x_;
using System.Text.Json;
using System.Diagnostics;
using WelreLio._xxx__xx_xxx_____xxx_.__x__x_xxx_xxx__xx_____.__xxx__x__xxx___x_x__x_xxx_;
using WelreLio;
using Lucene.Net.Support;
using System.Threading;
using Lucene.Net.Search.Spans;
using WelreLio.__x___x_x_xxx_.___xx___xx____x___x_.__x___x___x__x_xx_xxx_x_x;

namespace WelreLio.__xxxx__xxx_x_x______x__._x___xxx__x__x_x__xx_xx
{
    public partial class __xxx_x__xxxxxx__x__xxx_ : ISearcher, IDisposable
    {
        /// <summary>
        /// The eight ScoreDoc parameters are ref so the search calls can update them for the
        /// caller: the phrase* set serves the phrase pass and the term* set the term pass. The
        /// unnumbered cursor serves a single field, and numbers 1–3 serve the three fields of
        /// FindInAllFields.
        /// </summary>
        private List<Document> FindDocuments(String query, int maxResults, Guid? scopeId, List<Guid> includeIds, List<Guid> excludeIds, ref ScoreDoc phraseAfter, ref ScoreDoc phraseAfter1, ref ScoreDoc phraseAfter2, ref ScoreDoc phraseAfter3, ref ScoreDoc termAfter, ref ScoreDoc termAfter1, ref ScoreDoc termAfter2, ref ScoreDoc termAfter3, List<string> filters, SearchField searchField, bool isAdvanced, CancellationTokenSource cancellation, Action<List<Document>> onResults)
        {
            query = query.Trim(' ');
            // Curly quotes become straight ones so that a query pasted with typographic quotes is
            // still treated as quoted by the checks below.
            query = query.Replace('“', '"');
            query = query.Replace('”', '"');

            // A wildcard is any space-separated word ending in '*', e.g. "inv* 2021" sets this
            // true, while "a*b" does not.
            bool hasWildcard = query.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList().Exists(word => word.EndsWith('*'));
            
            // Plain text means the query is not wrapped in double quotes at both ends, has no
            // wildcard and is not advanced. For example, "\"red car\"" and "red car*" are both not
            // plain, while "red car" is plain.
            bool isPlainText = (!query.StartsWith('"') || !query.EndsWith('"')) && !hasWildcard && !isAdvanced;

            __xxx_x__xxxxxx__x__xxx_._xx______x_xxx_x___xxx_ field;

            switch(searchField)
            {
                case SearchField.Title:
                    {
                        field = __xxx_x__xxxxxx__x__xxx_._xx______x_xxx_x___xxx_._x_x___x_x_xxxx__x__;
                        break;
                    }
                case SearchField.Name:
                    {
                        field = __xxx_x__xxxxxx__x__xxx_._xx______x_xxx_x___xxx_._xx___x__x____x_xxxxx___;
                        break;
                    }
                case SearchField.Content:
                    {
                        field = __xxx_x__xxxxxx__x__xxx_._xx______x_xxx_x___xxx_._x__xx____xxx__x___xx___;
                        break;
                    }
                // SearchField.None and any unlisted value map to the member that the later checks
                // treat as "search every field".
                default:
                    {
                        field = __xxx_x__xxxxxx__x__xxx_._xx______x_xxx_x___xxx_.___x__x_xxx__x___x___x;
                        break;
                    }
            }

            if (!isPlainText)
            {
                // Non-plain queries skip the phrase and term passes and run once. For a single
                // field, the callback fires only when there are hits and the search was not
                // cancelled.
                if (field != __xxx_x__xxxxxx__x__xxx_._xx______x_xxx_x___xxx_.___x__x_xxx__x___x___x)
                {
                    var documents = __xx__xx___xx_xx_x__xx(query, maxResults, ref termAfter, scopeId, includeIds, excludeIds, filters, field, isAdvanced, cancellation, false);

                    if (documents.Count > 0 && (cancellation == null || !cancellation.IsCancellationRequested))
                        onResults?.Invoke(documents);

                    return documents;
                }
                else
                {
                    // On the all-fields route, sorting is enabled only when the query contains a
                    // wildcard.
                    return FindInAllFields(query, maxResults, ref termAfter1, ref termAfter2, ref termAfter3, scopeId, includeIds, excludeIds, filters, isAdvanced, hasWildcard, cancellation, onResults);
                }
            }

            var stopwatch = Stopwatch.StartNew();

            var results = new List<Document>();


            // The phrase pass runs only while every term cursor is still null, which is the first
            // request before term paging has begun.
            if (termAfter == null && termAfter1 == null && termAfter2 == null && termAfter3 == null)
            {
                // The plain query is wrapped in the strings returned by the helper before being
                // searched as the phrase variant.
                var phraseQuery = __xx_x__x_x_____xx_xxx_("*", "á\u008ECTw") + query + __xx_x__x_x_____xx_xxx_("o", "äÌÆÔ\u00ADN\u009D\u0089");

                List<Document> phraseResults = null;

                if(field != __xxx_x__xxxxxx__x__xxx_._xx______x_xxx_x___xxx_.___x__x_xxx__x___x___x)
                {
                    phraseResults = __xx__xx___xx_xx_x__xx(phraseQuery, maxResults, ref phraseAfter, scopeId, includeIds, excludeIds, filters, field, isAdvanced, cancellation, false);

                    // If cancelled, the phrase hits are returned without being reported to the
                    // callback.
                    if (cancellation != null && cancellation.IsCancellationRequested)
                        return phraseResults;

                    if (phraseResults.Count > 0 && onResults != null)
                        onResults(phraseResults);
                }
                else
                {
                    // Phrase hits across all fields are left unsorted (sortResults false), so they
                    // keep the order the search call returned.
                    phraseResults = FindInAllFields(phraseQuery, maxResults, ref phraseAfter1, ref phraseAfter2, ref phraseAfter3, scopeId, includeIds, excludeIds, filters, isAdvanced, false, cancellation, onResults);
                }

                results.AddRange(phraseResults);
            }

            if (cancellation != null && cancellation.IsCancellationRequested)
                return results;


            // The term pass only fills the slots the phrase pass left. For example, with
            // maxResults 20 and 12 phrase hits, it asks for 8.
            if(results.Count < maxResults)
            {
                var moreResults = new List<Document>();

                var remaining = maxResults - results.Count;


                // The decision here uses searchField rather than the mapped field, so None takes
                // the all-fields path with sorting on.
                if (searchField != SearchField.None)
                {
                    stopwatch.Restart();
                    var termResults = __xx__xx___xx_xx_x__xx(query, remaining, ref termAfter, scopeId, includeIds, excludeIds, filters, field, isAdvanced, cancellation, false);

                    if (cancellation != null && cancellation.IsCancellationRequested)
                        return results;

                    // Term hits are reordered with a comparer built from the query before being
                    // appended and reported, so the callback receives the sorted list.
                    termResults.Sort(new ___x_xxx_xxxxxx_xx___x(query));
                    if (termResults.Count > 0)
                    {
                        moreResults.AddRange(termResults);

                        if (onResults != null)
                            onResults(termResults);
                    }
                }
                else
                {
                    moreResults = FindInAllFields(query, remaining, ref termAfter1, ref termAfter2, ref termAfter3, scopeId, includeIds, excludeIds, filters, isAdvanced, true, cancellation, onResults);
                }

                results.AddRange(moreResults);
            }

            return results;
        }

        /// <summary>
        /// Searches the three fields in a fixed order, asking each for whatever is left of
        /// maxResults. For example, with maxResults 10 and 4 hits from the first field, the second
        /// field is asked for 6.
        /// </summary>
        private List<Document> FindInAllFields(String query, int maxResults, ref ScoreDoc firstAfter, ref ScoreDoc secondAfter, ref ScoreDoc thirdAfter, Guid? scopeId, List<Guid> includeIds, List<Guid> excludeIds, List<string> filters, bool isAdvanced, bool sortResults, CancellationTokenSource cancellation, Action<List<Document>> onResults)
        {
            var results = new List<Document>();

            var documents = __xx__xx___xx_xx_x__xx(query, maxResults, ref firstAfter, scopeId, includeIds, excludeIds, filters, __xxx_x__xxxxxx__x__xxx_._xx______x_xxx_x___xxx_._xx___x__x____x_xxxxx___, isAdvanced, cancellation,false);

            // A cancellation after any search discards that batch and returns only the batches
            // gathered earlier.
            if (cancellation != null && cancellation.IsCancellationRequested)
                return results;

            // Sorting applies within each field's batch only, so hits from an earlier field always
            // precede hits from a later one.
            if (sortResults)
                documents.Sort(new ___x_xxx_xxxxxx_xx___x(query));
            
            if (documents.Count > 0)
            {
                results.AddRange(documents);

                if (onResults != null)
                    onResults(documents);
            }            

            // The second field is one the SearchField switch never selects, so it is reached only
            // through this method.
            documents = __xx__xx___xx_xx_x__xx(query, maxResults - results.Count, ref secondAfter, scopeId, includeIds, excludeIds, filters, __xxx_x__xxxxxx__x__xxx_._xx______x_xxx_x___xxx_._____xxxxxx_____x__xx_xx, isAdvanced, cancellation,false);

            if (cancellation != null && cancellation.IsCancellationRequested)
                return results;

            if (sortResults)
                documents.Sort(new ___x_xxx_xxxxxx_xx___x(query));

            if (documents.Count > 0)
            {
                results.AddRange(documents);

                if (onResults != null)
                    onResults(documents);
            }

            // The third field is the one SearchField.Content maps to, searched last with the last
            // cursor.
            documents = __xx__xx___xx_xx_x__xx(query, maxResults - results.Count, ref thirdAfter, scopeId, includeIds, excludeIds, filters, __xxx_x__xxxxxx__x__xxx_._xx______x_xxx_x___xxx_._x__xx____xxx__x___xx___, isAdvanced, cancellation,false);

            if (cancellation != null && cancellation.IsCancellationRequested)
                return results;

            if (sortResults)
                documents.Sort(new ___x_xxx_xxxxxx_xx___x(query));

            if (documents.Count > 0)
            {
                results.AddRange(documents);

                if (onResults != null)
                    onResults(documents);
            }

            return results;
        }
    }
}
