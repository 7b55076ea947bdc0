/*
 * Runs a query against the Lucene index in stages and returns the matching documents, passing each
 * non-empty batch to an optional callback as it arrives. SearchDocuments cleans up the query
 * first. Quoted, wildcard and raw queries are searched once. A plain query is first run as an
 * exact-match variant, and then an ordinary search fills the slots that are left. When the scope
 * does not choose one field, MultiStepSearch queries name, content and date in that order. Paging
 * state travels in ref ScoreDoc cursors that the caller keeps between calls.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.XPath;
using Lucene.Net.Analysis.TokenAttributes;
using System.Diagnostics;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Analysis.Standard;
using Directory = System.IO.Directory;
using SearchScope = WelreLio.Core.Search.SearchScope;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;

namespace WelreLio.Search.Indexing;

public partial class LuceneSearcher : ISearcher, IDisposable
{
    /// <summary>
    /// The eight ScoreDoc cursors are passed by ref, so any value a callee stores in them reaches
    /// the caller for the next page. The exact-match cursors are kept apart from the ordinary ones
    /// so the two passes page on their own.
    /// </summary>
    private List<Document> SearchDocuments(String query, Int32 maxResults, Guid? scopeId, List<Guid> includedIds, List<Guid> excludedIds, ref ScoreDoc exactMethodAfter, ref ScoreDoc exactNameAfter, ref ScoreDoc exactContentAfter, ref ScoreDoc exactDateAfter, ref ScoreDoc methodAfter, ref ScoreDoc nameAfter, ref ScoreDoc contentAfter, ref ScoreDoc dateAfter, List<String> filters, SearchScope searchScope, Boolean rawQuery, CancellationTokenSource cancellation, Action<List<Document>> onResults)
    {
        // Trim(' ') strips only spaces; tabs or newlines at either end stay in the query.
        query = query.Trim(' '); //remove leading and trailing spaces.
        query = query.Replace('“', '"');
        query = query.Replace('”', '"');
        // This is true when any space-separated word ends in '*'. For example, "foo ba*" gives
        // true and "foo *bar" gives false.
        var whiteSpaceTerminator = query.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList().Exists(word => word.EndsWith('*'));
        var method = searchScope switch
        {
            SearchScope.Path => SearchMethod.Path,
            SearchScope.Name => SearchMethod.Name,
            SearchScope.Date => SearchMethod.Date,
            _ => SearchMethod.All
        };
        // && binds tighter than ||, so this reads as (quoted) or wildcard or raw. A query made of
        // a lone '"' passes both quote checks.
        if (query.StartsWith('"') && query.EndsWith('"') || whiteSpaceTerminator || rawQuery)
        {
            //If quoted then search by the method directly, or do multi-step searching.
            if (method != SearchMethod.All)
            {
                var results = SearchByMethod(query, maxResults, ref methodAfter, scopeId, includedIds, excludedIds, filters, method, rawQuery, cancellation, false);
                // A null token source counts as not cancelled here, so results are still reported
                // when no token is given.
                if (results.Count > 0 && cancellation is not { IsCancellationRequested: true } && onResults != null)
                {
                    onResults(results);
                }

                return results;
            }

            return MultiStepSearch(query, maxResults,
                ref nameAfter, ref contentAfter, ref dateAfter, scopeId, includedIds, excludedIds, filters, rawQuery, whiteSpaceTerminator, cancellation, onResults);
        }

        //If not quoted then get as many exact matches first
        var sw = Stopwatch.StartNew();
        var list = new List<Document>();
        // The exact pass runs only on a first page, when all four ordinary cursors are still null.
        // Later pages skip straight to the ordinary search.
        if (methodAfter == null && nameAfter == null && contentAfter == null && dateAfter == null) //load first exact matches
        {
            // The query is wrapped in two decoded fragments to build the exact-match variant.
            var exactCheck = DecodeString("Q", ")\u008D<\u0080!!_") + query + DecodeString("\u001A", "\u0098C\u0016FÛ");
            List<Document> exacts;
            if (method != SearchMethod.All)
            {
                exacts = SearchByMethod(exactCheck, maxResults, ref exactMethodAfter, scopeId, includedIds, excludedIds, filters, method, rawQuery, cancellation, false);

                // If the token source is null, the pattern fails and the search goes on.
                if (cancellation is { IsCancellationRequested: true })
                {
                    return exacts;
                }

                if (exacts.Count > 0 && onResults != null)
                {
                    onResults(exacts);
                }
            }
            else
            {
                exacts = MultiStepSearch(exactCheck, maxResults, ref exactNameAfter, ref exactContentAfter, ref exactDateAfter, scopeId, includedIds, excludedIds, filters, rawQuery, false, cancellation, onResults);
            }

            list.AddRange(exacts);
        }

        if (cancellation is { IsCancellationRequested: true })
        {
            return list;
        }


        // Only the slots still free are requested. For example, maxResults 50 with 20 exact hits
        // asks the second pass for 30.
        if (list.Count < maxResults)
        {
            var secondResults = new List<Document>();

            var max = maxResults - list.Count;
            // Any defined scope, including one that maps to SearchMethod.All, takes this single
            // SearchByMethod call. Only Undefined goes through MultiStepSearch.
            if (searchScope != SearchScope.Undefined)

            {
                sw.Restart();
                var resultsIncluded = SearchByMethod(query, max, ref methodAfter, scopeId, includedIds, excludedIds, filters, method, rawQuery, cancellation, false);

                if (cancellation is { IsCancellationRequested: true })
                {
                    return list;
                }

                // The batch is sorted again with the query's comparer before the callback sees it,
                // so the callback gets the sorted order.
                resultsIncluded.Sort(new ExactMatchComparer(query)); //keep exact matches at the top
                if (resultsIncluded.Count > 0)
                {
                    secondResults.AddRange(resultsIncluded);
                    if (onResults != null)
                    {
                        onResults(resultsIncluded);
                    }
                }
            }
            else
            {
                sw.Restart();
                // sortExactFirst is true here, so each stage's batch is sorted by
                // ExactMatchComparer.
                secondResults = MultiStepSearch(query, max,
                    ref nameAfter, ref contentAfter, ref dateAfter,
                    scopeId, includedIds, excludedIds, filters,
                    rawQuery, true, cancellation, onResults);
            }

            list.AddRange(secondResults);
        }

        return list;
    }

    private List<Document> MultiStepSearch(String query, Int32 maxResults, ref ScoreDoc nameAfter, ref ScoreDoc contentAfter, ref ScoreDoc dateAfter, Guid? scopeId, List<Guid> includedIds, List<Guid> excludedIds, List<String> filters, Boolean rawQuery, Boolean sortExactFirst, CancellationTokenSource cancellation, Action<List<Document>> onResults)
    {
        var early = new List<Document>();
        // Name matches are tried first, and each later stage asks only for maxResults minus what
        // is already collected. For example, with 30 requested and 12 name hits, the content stage
        // asks for 18.
        var first = SearchByMethod(query, maxResults, ref nameAfter, scopeId, includedIds, excludedIds, filters, SearchMethod.Name, rawQuery, cancellation, false);

        if (cancellation is { IsCancellationRequested: true })
        {
            // On cancellation, the batch from the stage just run is dropped and only earlier
            // stages' results are returned.
            return early;
        }

        if (sortExactFirst)
        {
            first.Sort(new ExactMatchComparer(query)); //keep exact matches at the top
        }

        if (first.Count > 0)
        {
            early.AddRange(first);
            if (onResults != null)
            {
                // The callback receives only this stage's batch, not the running total, so
                // listeners get increments.
                onResults(first);
            }
        }

        // If earlier stages already filled maxResults, the requested count here is zero.
        first = SearchByMethod(query, maxResults - early.Count,
            ref contentAfter, scopeId, includedIds, excludedIds,
            filters, SearchMethod.Content, rawQuery, cancellation, false);

        if (cancellation is { IsCancellationRequested: true })
        {
            return early;
        }

        if (sortExactFirst)
        {
            first.Sort(new ExactMatchComparer(query)); //keep exact matches at the top
        }

        if (first.Count > 0)
        {
            early.AddRange(first);
            if (onResults != null)
            {
                onResults(first);
            }
        }

        // The date stage runs last and gets whatever room the name and content stages left.
        first = SearchByMethod(query, maxResults - early.Count,
            ref dateAfter, scopeId, includedIds, excludedIds,
            filters, SearchMethod.Date, rawQuery, cancellation, false);

        if (cancellation is { IsCancellationRequested: true })
        {
            return early;
        }

        if (sortExactFirst)
        {
            first.Sort(new ExactMatchComparer(query)); //keep exact matches at the top
        }

        if (first.Count > 0)
        {
            early.AddRange(first);
            if (onResults != null)
            {
                onResults(first);
            }
        }

        return early;
    }
}
