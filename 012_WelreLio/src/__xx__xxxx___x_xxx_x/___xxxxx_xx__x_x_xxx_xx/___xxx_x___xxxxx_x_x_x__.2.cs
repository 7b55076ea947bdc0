/*
 * Runs a text search over Lucene documents in stages. Each non-empty batch goes to an optional
 * callback, and all batches are also returned together. SearchDocuments first normalises the
 * query. It then either searches once directly, or, for queries that are not wholly quoted, have
 * no word ending in '*' and are not advanced, searches a wrapped form of the query on the first
 * page and tops up with the plain query. SearchStartThenExact runs two searches with fixed search
 * types, one after the other, each with its own cursor. The ScoreDoc arguments are passed by ref
 * so each stage's paging position survives between calls, and each stage checks the cancellation
 * source before passing results on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Lucene.Net.Documents;
using Lucene.Net.Search;

namespace WelreLio.__xx__xxxx___x_xxx_x.___xxxxx_xx__x_x_xxx_xx
{
    public partial class ___xxx_x___xxxxx_x_x_x__ : ISearcher, IDisposable
    {
        #region Private functions

        /// <summary>
        /// The six ref cursors hold paging state per stage: wrappedLastDoc, wrappedStartLastDoc and
        /// wrappedExactLastDoc for the wrapped query, and plainLastDoc, startLastDoc and
        /// exactLastDoc for the unwrapped one. Callers pass the same variables back to get the next
        /// page. onResults receives each batch on its own, never the running total.
        /// </summary>
        private List<Document> SearchDocuments(string query, int limit, Guid? scopeId, List<Guid> includeIds, List<Guid> excludeIds, ref ScoreDoc wrappedLastDoc, ref ScoreDoc wrappedStartLastDoc, ref ScoreDoc wrappedExactLastDoc, ref ScoreDoc plainLastDoc, ref ScoreDoc startLastDoc, ref ScoreDoc exactLastDoc, List<string> fields, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_____xxx_xxxxxx__x mode, bool advancedQuery, CancellationTokenSource cancellationSource, Action<List<Document>> onResults)
        {
            //Trim spaces in search term
            //Caution: Using trim with multiple chars would kill german ü
            query = query.Trim(' ');
            //Fix for multine quote chacter
            query = query.Replace('“', '\"');
            // Curly double quotes become straight ones so that the quoted-phrase check below also
            // recognises phrases typed with curly quotes.
            query = query.Replace('”', '\"');
            //Check for wildcard in query
            bool hasWildcard = query
                                    .Split(' ', StringSplitOptions.RemoveEmptyEntries)
                                    .ToList().Exists(word => word.EndsWith('*'));

            //Quoted phrases and wildcard queries are searched directly
            bool searchInSteps = (!query.StartsWith('\"') || !query.EndsWith('\"')) &&
                !hasWildcard && !advancedQuery;

            // Slow, Normal and Exact each map to their own search type; any other mode keeps this
            // initial value, which the default checks below use to choose a route.
            ___xxx_x___xxxxx_x_x_x__.____x_xxx__x__xxxx_x_x searchType = ___xxx_x___xxxxx_x_x_x__.____x_xxx__x__xxxx_x_x._xx__xx__xxxx_xxx_xx__x_;
            if (mode == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_____xxx_xxxxxx__x.Slow)
                searchType = ___xxx_x___xxxxx_x_x_x__.____x_xxx__x__xxxx_x_x._xx_xx__x_xxxxxx_xx_xx;
            else if (mode == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_____xxx_xxxxxx__x.Normal)
                searchType = ___xxx_x___xxxxx_x_x_x__.____x_xxx__x__xxxx_x_x._x__x____x__xxxx_x_xx_;
            else if (mode == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_____xxx_xxxxxx__x.Exact)
                searchType = ___xxx_x___xxxxx_x_x_x__.____x_xxx__x__xxxx_x_x.__x_x______x__xxx__xx_x_;

            // searchInSteps is false when the query both starts and ends with a straight quote,
            // has any word ending in '*', or advancedQuery is set; for example "red car" or car*
            // take this direct path.
            if (!searchInSteps)
            {
                // A search type other than the enum default means one call with the plain cursor;
                // otherwise the query goes through the two-step search.
                if (searchType != default(___xxx_x___xxxxx_x_x_x__.____x_xxx__x__xxxx_x_x))
                {
                    List<Document> directResults = _x__xxxx__xxxxx____xx(query, limit,
                         ref plainLastDoc, scopeId, includeIds,
                         excludeIds, fields, searchType,
                         advancedQuery, cancellationSource, false);
                    // The callback fires only for a non-empty, uncancelled batch, but the batch is
                    // returned either way.
                    if (directResults.Count > 0)
                    {
                        if (cancellationSource == null || cancellationSource.IsCancellationRequested == false)
                        {
                            if (onResults != null)
                                onResults.Invoke(directResults);
                        }
                    }
                    return directResults;
                }
                // On this path the two-step search sorts each batch with the comparer built from
                // the query.
                return SearchStartThenExact(query, limit, ref startLastDoc, ref exactLastDoc,
                    scopeId, includeIds, excludeIds, fields, advancedQuery, true,
                    cancellationSource, onResults);
            }

            Stopwatch stopwatch = Stopwatch.StartNew();

            List<Document> results = new List<Document>();
            // The wrapped stage runs only while plainLastDoc, startLastDoc and exactLastDoc are
            // all null, so later pages skip it and continue from the unwrapped cursors.
            if (plainLastDoc == null && startLastDoc == null && exactLastDoc == null)
            {
                // The query is placed between the two values returned by ___xxx_x___xxx_xx_____x,
                // and this wrapped form is paged with its own cursors, kept apart from the plain
                // ones.
                string wrappedQuery = ___xxx_x___xxx_xx_____x("ý", "ðû«G¡\u0017OEZ")
                                                + query
                                                + ___xxx_x___xxx_xx_____x("¦", "");

                //Do start- and end wildcard seach
                List<Document> wrappedResults;
                // The routing rule matches the direct path: a non-default search type makes one
                // call, and the default splits into start then exact, here without sorting, so
                // wrapped hits keep the order the search returned.
                if (searchType != default(___xxx_x___xxxxx_x_x_x__.____x_xxx__x__xxxx_x_x))
                {
                    wrappedResults = _x__xxxx__xxxxx____xx(wrappedQuery, limit,
                        ref wrappedLastDoc, scopeId, includeIds,
                        excludeIds, fields, searchType,
                        advancedQuery, cancellationSource, false);
                    // On cancellation the wrapped batch is returned without reaching the callback.
                    if (cancellationSource != null && cancellationSource.IsCancellationRequested)
                        return wrappedResults;
                    if (wrappedResults.Count > 0 && onResults != null)
                        onResults.Invoke(wrappedResults);
                }
                else
                {
                    wrappedResults = SearchStartThenExact(wrappedQuery, limit,
                        ref wrappedStartLastDoc, ref wrappedExactLastDoc, scopeId,
                        includeIds, excludeIds, fields,
                        advancedQuery, false, cancellationSource, onResults);
                }

                results.AddRange(wrappedResults);
            }

            if (cancellationSource != null && cancellationSource.IsCancellationRequested)
                return results;

            // The plain query only tops up when the wrapped stage fell short; for example, limit
            // 20 with 8 wrapped hits leaves remaining at 12. On later pages results is empty, so
            // the full limit is requested.
            if (results.Count < limit)
            {
                List<Document> stepResults = new List<Document>();

                //Get the number of items collected with before step and try to get the difference
                //in the next search step
                int remaining = limit - results.Count;

                // A non-default mode searches the plain query once with searchType and re-sorts
                // that batch with the query comparer; the default mode uses the two-step search
                // with sorting.
                if (mode != default(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_____xxx_xxxxxx__x))
                {
                    stopwatch.Restart();

                    //Search for words or phrases without warrap for wild card search where there is not boost for words or phrases
                    List<Document> plainResults = _x__xxxx__xxxxx____xx(query,
                        remaining, ref plainLastDoc, scopeId,
                        includeIds, excludeIds, fields,
                        searchType, advancedQuery, cancellationSource, false);

                    // Cancellation here drops the plain batch and returns only what the wrapped
                    // stage found.
                    if (cancellationSource != null && cancellationSource.IsCancellationRequested)
                        return results;

                    //Fixing order
                    plainResults.Sort(new _xx______xxxx_x____x__x_(query));

                    if (plainResults.Count > 0)
                    {
                        stepResults.AddRange(plainResults);
                        if (onResults != null)
                            onResults.Invoke(plainResults);
                    }
                }
                else
                {
                    stepResults = SearchStartThenExact(query,
                        remaining, ref startLastDoc, ref exactLastDoc,
                        scopeId, includeIds, excludeIds,
                        fields, advancedQuery,
                        true, cancellationSource, onResults);
                }

                // Wrapped hits come first, followed by the top-up hits.
                results.AddRange(stepResults);
            }

            return results;
        }

        //Search for text starting with the term first, then for the exact term
        private List<Document> SearchStartThenExact(string query, int limit, ref ScoreDoc startLastDoc,
            ref ScoreDoc exactLastDoc, Guid? scopeId, List<Guid> includeIds, List<Guid> excludeIds,
            List<string> fields, bool advancedQuery, bool sortResults,
            CancellationTokenSource cancellationSource, Action<List<Document>> onResults)
        {
            List<Document> results = new List<Document>();
            // The first step uses the same search type that Normal mode maps to and advances
            // startLastDoc.
            List<Document> foundDocuments = _x__xxxx__xxxxx____xx(query,
                                                                     limit, ref startLastDoc,
                                                                     scopeId, includeIds, excludeIds,
                                                                     fields, ___xxx_x___xxxxx_x_x_x__.____x_xxx__x__xxxx_x_x._x__x____x__xxxx_x_xx_,
                                                                     advancedQuery, cancellationSource, false);

            // If cancelled after the first call, the empty list is returned, and the found batch
            // is neither kept nor reported.
            if (cancellationSource != null && cancellationSource.IsCancellationRequested)
                return results;

            // sortResults lets the wrapped stage in SearchDocuments keep search order, while plain
            // queries are reordered by the query comparer.
            if (sortResults)
            {
                foundDocuments.Sort(new _xx______xxxx_x____x__x_(query));
            }

            if (foundDocuments.Count > 0)
            {
                results.AddRange(foundDocuments);
                if (onResults != null)
                    onResults.Invoke(foundDocuments);
            }
            //Fix problem with first result on page 2
            foundDocuments = _x__xxxx__xxxxx____xx(query,
                                                    limit - results.Count, ref exactLastDoc,
                                                    scopeId, includeIds, excludeIds,
                                                    fields, ___xxx_x___xxxxx_x_x_x__.____x_xxx__x__xxxx_x_x.__x_x______x__xxx__xx_x_,
                                                    advancedQuery, cancellationSource, false);

            // The exact step above uses the type Exact mode maps to and asks only for the
            // shortfall; for example, limit 10 with 4 start hits requests 6. It advances
            // exactLastDoc independently of startLastDoc, and cancellation after it returns just
            // the first batch.
            if (cancellationSource != null && cancellationSource.IsCancellationRequested)
                return results;

            if (sortResults)
            {
                foundDocuments.Sort(new _xx______xxxx_x____x__x_(query));
            }

            if (foundDocuments.Count > 0)
            {
                // Start hits stay ahead of exact hits, and each batch reaches the callback
                // separately.
                results.AddRange(foundDocuments);
                if (onResults != null)
                    onResults.Invoke(foundDocuments);
            }

            return results;
        }

        #endregion
    }
}
