/*
 * Runs a paged document lookup for one query and returns the documents it finds, also passing each
 * non-empty batch to an optional callback as it arrives. The query is first normalised and classed
 * as plain or not. Non-plain queries run a single pass. Plain queries run a phrase pass on the
 * first page, then fill the remaining slots with the bare query. Scope All is served by the second
 * method, which runs two passes in turn: one for the document type Secondary maps to, then one for
 * the type Tertiary maps to. The ScoreDoc cursors are passed by ref, so the caller keeps each
 * pass's paging position between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using WelreLio._x_x___xxx_xx___xxx__x_;

namespace WelreLio.___xx_xxxx__x_____x_x__.___x_xxx__x_xx_____x___x
{
    public partial class ___x_x__________x_x____ : ISearcher, IDisposable
    {
        private List<Document> ____xx__x_xx__xx____(string query, int maxResults, Guid? scopeId, List<Guid> includedIds, List<Guid> excludedIds, ref ScoreDoc lastPhraseDoc, ref ScoreDoc lastPhraseFirstDoc, ref ScoreDoc lastPhraseSecondDoc, ref ScoreDoc lastDoc, ref ScoreDoc lastFirstDoc, ref ScoreDoc lastSecondDoc, List<string> fields, ___x___xxx_x_x__x_____x_._xxx___xx__x__x_____x__ scope, bool rawQuery, CancellationTokenSource cancellation, Action<List<Document>> onResults)
        {
            // Only spaces are trimmed; tabs or newlines at the ends remain and would affect the
            // quote test below.
            query = query.Trim(' ');
            query = query.Replace('“', '"');
            query = query.Replace('”', '"');

            // True when any space-separated word ends in '*', e.g. "car* red" gives true, while
            // "c*r" gives false.
            bool hasWildcard = query.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList().Exists(word => word.EndsWith('*'));
            // A query counts as plain unless it starts and ends with '"', has a wildcard word, or
            // is raw. For example "red car" is plain, "\"red car\"" is not, and "\"red car" is
            // plain.
            bool isPlain = (!query.StartsWith('"') || !query.EndsWith('"')) && !hasWildcard && !rawQuery;

            __xxxx__x_xx_x__xx__xx documentType;
            // Each named scope maps to its own document type; any other scope, All included, falls
            // to the last branch.
            if (scope == ___x___xxx_x_x__x_____x_._xxx___xx__x__x_____x__.Primary)
            {
                documentType = __xxxx__x_xx_x__xx__xx.____xx_xx_xxxxxxxx____x_;
            }
            else if (scope == ___x___xxx_x_x__x_____x_._xxx___xx__x__x_____x__.Secondary)
            {
                documentType = __xxxx__x_xx_x__xx__xx._x_xxx_x_xx_xxxxxx__xxx;
            }
            else if (scope == ___x___xxx_x_x__x_____x_._xxx___xx__x__x_____x__.Tertiary)
            {
                documentType = __xxxx__x_xx_x__xx__xx._x_x_x____xxxx_xxxx_____;
            }
            else
            {
                documentType = __xxxx__x_xx_x__xx__xx._x_x_x_xx_x____xxx____x;
            }

            if (!isPlain)
            {
                // Scope All is handed to the two-pass method with sorting on; any other scope runs
                // a single pass with the lastDoc cursor.
                if (documentType != __xxxx__x_xx_x__xx__xx._x_x_x_xx_x____xxx____x)
                {
                    List<Document> filtered = _xx__x_x____xxxx_x_xx_(query, maxResults, ref lastDoc, scopeId, includedIds, excludedIds, fields, documentType, rawQuery, cancellation, false);

                    if (filtered.Count > 0)
                    {
                        // On cancellation the filtered list is still returned, but the callback is
                        // skipped.
                        if (cancellation == null || !cancellation.IsCancellationRequested)
                        {
                            onResults?.Invoke(filtered);
                        }
                    }

                    return filtered;
                }
                return _x__x_xxxx_x____xx_x_x_x(query, maxResults, ref lastFirstDoc, ref lastSecondDoc, scopeId, includedIds, excludedIds, fields, rawQuery, true, cancellation, onResults);
            }

            Stopwatch stopwatch = Stopwatch.StartNew();


            List<Document> results = new List<Document>();
            // The phrase pass runs only on the first page, when no term cursor has been set by an
            // earlier call.
            if (lastDoc == null && lastFirstDoc == null && lastSecondDoc == null)
            {
                // The query is wrapped between two values returned by the helper; the phrase
                // passes use their own cursors, separate from the term passes.
                string phraseQuery = __xx_x_xx_x__xx____x_x__("µ", "ïë&\u0095Ä\u0085¬OÃP") + query + __xx_x_xx_x__xx____x_x__("W", "A°\u009Fã\u00ADýS");

                List<Document> phraseResults;
                if (documentType != __xxxx__x_xx_x__xx__xx._x_x_x_xx_x____xxx____x)
                {
                    phraseResults = _xx__x_x____xxxx_x_xx_(phraseQuery, maxResults, ref lastPhraseDoc, scopeId, includedIds, excludedIds, fields, documentType, rawQuery, cancellation, false);


                    // Cancellation returns the phrase results without reporting them to the
                    // callback.
                    if (cancellation != null && cancellation.IsCancellationRequested)
                    {
                        return phraseResults;
                    }

                    if (phraseResults.Count > 0)
                    {
                        onResults?.Invoke(phraseResults);
                    }
                }
                else
                {
                    // Sorting is off here, so phrase matches keep the order they were returned in.
                    phraseResults = _x__x_xxxx_x____xx_x_x_x(phraseQuery, maxResults, ref lastPhraseFirstDoc, ref lastPhraseSecondDoc, scopeId, includedIds, excludedIds, fields, rawQuery, false, cancellation, onResults);
                }
                results.AddRange(phraseResults);
            }



            if (cancellation != null && cancellation.IsCancellationRequested)
            {
                return results;
            }



            // The term pass only fills the slots left over: with maxResults 20 and 8 phrase hits,
            // it asks for 12.
            if (results.Count < maxResults)
            {

                List<Document> moreResults = new List<Document>();

                int remaining = maxResults - results.Count;

                if (scope != ___x___xxx_x_x__x_____x_._xxx___xx__x__x_____x__.All)
                {

                    stopwatch.Restart();

                    List<Document> termResults = _xx__x_x____xxxx_x_xx_(query, remaining, ref lastDoc, scopeId, includedIds, excludedIds, fields, documentType, rawQuery, cancellation, false);

                    if (cancellation != null && cancellation.IsCancellationRequested)
                    {
                        return results;
                    }

                    // The batch is sorted by a comparer built from the query before the callback
                    // sees it, so the caller receives it in sorted order.
                    termResults.Sort(new _x__xx____xx_xxxxxxx___x(query));

                    if (termResults.Count > 0)
                    {
                        moreResults.AddRange(termResults);

                        onResults?.Invoke(termResults);
                    }
                }
                else
                {
                    moreResults = _x__x_xxxx_x____xx_x_x_x(query, remaining, ref lastFirstDoc, ref lastSecondDoc, scopeId, includedIds, excludedIds, fields, rawQuery, true, cancellation, onResults);
                }

                results.AddRange(moreResults);

            }

            return results;
        }



        /// <summary>
        /// The second pass is capped at maxResults minus the first pass's count. For example, with
        /// 20 requested and 15 found first, it asks for 5. Each pass advances only its own cursor.
        /// </summary>
        private List<Document> _x__x_xxxx_x____xx_x_x_x(string query, int maxResults, ref ScoreDoc lastFirstDoc, ref ScoreDoc lastSecondDoc, Guid? scopeId, List<Guid> includedIds, List<Guid> excludedIds, List<string> fields, bool rawQuery, bool sort, CancellationTokenSource cancellation, Action<List<Document>> onResults)
        {
            List<Document> results = new List<Document>();

            List<Document> batch = _xx__x_x____xxxx_x_xx_(query, maxResults, ref lastFirstDoc, scopeId, includedIds, excludedIds, fields, __xxxx__x_xx_x__xx__xx._x_xxx_x_xx_xxxxxx__xxx, rawQuery, cancellation, false);


            // Cancellation after the first pass returns an empty list, discarding that batch.
            if (cancellation != null && cancellation.IsCancellationRequested)
            {
                return results;
            }

            if (sort)
            {
                batch.Sort(new _x__xx____xx_xxxxxxx___x(query));
            }

            if (batch.Count > 0)
            {
                results.AddRange(batch);

                onResults?.Invoke(batch);
            }

            batch = _xx__x_x____xxxx_x_xx_(query, maxResults - results.Count, ref lastSecondDoc, scopeId, includedIds, excludedIds, fields, __xxxx__x_xx_x__xx__xx._x_x_x____xxxx_xxxx_____, rawQuery, cancellation, false);


            // Cancellation here returns just the first-pass results.
            if (cancellation != null && cancellation.IsCancellationRequested)
            {
                return results;
            }

            if (sort)
            {
                batch.Sort(new _x__xx____xx_xxxxxxx___x(query));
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
