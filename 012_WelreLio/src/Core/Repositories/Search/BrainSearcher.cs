/*
 * Runs a text search over Lucene indexes in stages, choosing index types from the search type and
 * the shape of the query. SearchWithText normalizes the query, then either runs one direct search
 * or, for plain queries, runs a first pass with a wrapped form of the text and then a fill-up pass
 * with the raw text. SearchWithTextOnline chains three ISearchWithText calls over fixed index
 * types, and each call asks only for the slots still free. Paging state lives in ScoreDoc cursors
 * passed by ref through every stage. Each non-empty batch goes to the resultsDetected callback as
 * it arrives, so callers see partial results before the final list is returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Lucene.Net.Analysis.Util;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Support;
using Lucene.Net.Util;
using System.Threading;
using WelreLio.Core.Dtos;
using WelreLio.NotesLibrary;
using WelreLio.Components;
using WelreLio.Core.Models;
using WelreLio.PdfLib;
 
namespace WelreLio.Core.Repositories.Search
{
    
    public partial class BrainSearcher : ISearcher, IDisposable
    {
        /// <param name="returnedDocCount">Input number of documents to extract</param>    
        private List<Document> SearchWithText(string queryText, int returnedDocCount, Guid? userId, List<Guid> readOnlyProjectIds, List<Guid> ownerProjectIds, ref ScoreDoc? lastDocForNoWildcardNoLabels, ref ScoreDoc? lastDocForWildcardNoLabels, ref ScoreDoc? lastDocForOnlyLabels, ref ScoreDoc? lastDocForOnlyLabelsNoWildcard, ref ScoreDoc? lastDocForNoWildcardNoLabelsExact, ref ScoreDoc? lastDocForWildcardNoLabelsExact, ref ScoreDoc? lastDocForOnlyLabelsExact, ref ScoreDoc? lastDocForOnlyLabelsNoWildcardExact, List<string> labels, Core.Services.SearchService.SearchType type, Boolean hybridMode, CancellationTokenSource cancellationToken, Action<List<Document>> resultsDetected)
        {
            // Only spaces are trimmed, not tabs or newlines; the trimmed text drives the quote and
            // wildcard checks below, so stray spaces would otherwise hide a leading or trailing
            // quote.
            queryText = queryText.Trim(' ');

            // Handle typographic quotes and convert them to straight quotes
            queryText = queryText.Replace('“', '"');
            queryText = queryText.Replace('”', '"');

            // A wildcard query is one where any space-separated token ends in '*'; for example
            // "data ana*" sets useWildcard, while "a*b" does not.
            bool useWildcard = queryText.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList().Exists(siw => siw.EndsWith('*'));
            // A query counts as plain only when it is not wrapped in straight quotes at both ends,
            // has no wildcard token and hybrid mode is off; a lone leading quote such as "\"foo"
            // still counts as plain.
            bool isPlainQuery = (!queryText.StartsWith('"') || !queryText.EndsWith('"')) && !useWildcard && !hybridMode;
            LuceneType luceneTypeToApply;
            // Brain, External and ContentOnly each pin a single offline index type; every other
            // search type, including All, falls to Online.
            switch (type)
            {
                case Services.SearchService.SearchType.Brain:
                    luceneTypeToApply = LuceneType.ReadLabelOffline;
                    break;
                case Services.SearchService.SearchType.External:
                    luceneTypeToApply = LuceneType.GoogleDriveOffline;
                    break;
                case Services.SearchService.SearchType.ContentOnly:
                    luceneTypeToApply = LuceneType.ContentOffline;
                    break;
                default:
                    luceneTypeToApply = LuceneType.Online;
                    break;
            }
            LuceneType ltype = luceneTypeToApply;
            if (!isPlainQuery)
            {
                // Quoted, wildcard or hybrid queries skip the two-phase flow: offline types get
                // one search on the lastDocForNoWildcardNoLabelsExact cursor, the same cursor that
                // the plain path's fill-up phase uses.
                if (ltype != LuceneType.Online)
                {
                    List<Document> results = ISearchWithText(queryText, returnedDocCount, ref lastDocForNoWildcardNoLabelsExact, userId, readOnlyProjectIds, ownerProjectIds, labels, ltype, hybridMode, cancellationToken, false);

                    if (results.Count > 0)
                    {
                        // A null token source is treated as not cancelled; when cancellation is
                        // requested, the results are still returned but the callback is skipped.
                        if (cancellationToken == null || !cancellationToken.IsCancellationRequested)
                        {
                            if (resultsDetected != null)
                            {
                                resultsDetected(results);
                            }
                        }
                    }

                    return results;
                }
                else
                {
                    // Here useWildcard is passed as the sortResults argument, so batches are
                    // reordered by ComparerByText only for wildcard queries.
                    return SearchWithTextOnline(queryText, returnedDocCount, ref lastDocForWildcardNoLabelsExact, ref lastDocForOnlyLabelsExact, ref lastDocForOnlyLabelsNoWildcardExact, userId, readOnlyProjectIds, ownerProjectIds, labels, hybridMode, useWildcard, cancellationToken, resultsDetected);
                }
            }

            Stopwatch stopwatch = Stopwatch.StartNew();

            List<Document> results_total = new List<Document>();

            // The first phase runs only while all three Exact cursors are null, that is, before
            // the fill-up phase has paged; once any of them is set, later pages go straight to the
            // fill-up below.
            if (lastDocForNoWildcardNoLabelsExact == null && lastDocForOnlyLabelsExact == null && lastDocForOnlyLabelsNoWildcardExact == null)
            {
                // The first phase searches a wrapped form of the text, with a fixed prefix and
                // suffix added, instead of the raw query.
                string exactQueryText = "u" + queryText + "7";
                List<Document> labelAndExactResults;

                if (ltype != LuceneType.Online)
                {
                    // This phase uses the non-Exact cursors, which keeps its paging separate from
                    // the cursors of the fill-up phase.
                    labelAndExactResults = ISearchWithText(exactQueryText, returnedDocCount, ref lastDocForNoWildcardNoLabels, userId, readOnlyProjectIds, ownerProjectIds, labels, ltype, hybridMode, cancellationToken, false);

                    if (cancellationToken != null && cancellationToken.IsCancellationRequested)
                    {
                        return labelAndExactResults;
                    }

                    if (labelAndExactResults.Count > 0 && resultsDetected != null)
                    {
                        resultsDetected(labelAndExactResults);
                    }
                }
                else
                {
                    // The Online first phase runs unsorted, and its cancellation is caught by the
                    // check after the merge.
                    labelAndExactResults = SearchWithTextOnline(exactQueryText, returnedDocCount, ref lastDocForWildcardNoLabels, ref lastDocForOnlyLabels, ref lastDocForOnlyLabelsNoWildcard, userId, readOnlyProjectIds, ownerProjectIds, labels, hybridMode, false, cancellationToken, resultsDetected);
                }

                results_total.AddRange(labelAndExactResults);
            }


            if (cancellationToken != null && cancellationToken.IsCancellationRequested)
            {
                return results_total;
            }

            // Fill-up asks only for the missing slots: with returnedDocCount 20 and 8 first-phase
            // hits, effectiveCwn is 12.
            if (results_total.Count < returnedDocCount)
            {
                List<Document> extraResults = new List<Document>();
                int effectiveCwn = returnedDocCount - results_total.Count;
                // This branch tests type against All, not ltype against Online, so only the All
                // type takes the three-stage chain here.
                if (type != Core.Services.SearchService.SearchType.All)
                {
                    stopwatch.Restart();

                    List<Document> results_semi_total = ISearchWithText(queryText, effectiveCwn, ref lastDocForNoWildcardNoLabelsExact, userId, readOnlyProjectIds, ownerProjectIds, labels, ltype, hybridMode, cancellationToken, false);

                    if (cancellationToken != null && cancellationToken.IsCancellationRequested)
                    {
                        return results_total;
                    }

                    // Sorting by ComparerByText applies to this batch alone, before it is reported
                    // and appended after the first-phase hits, which keep their order.
                    results_semi_total.Sort(new ComparerByText(queryText));

                    if (results_semi_total.Count > 0)
                    {
                        extraResults.AddRange(results_semi_total);

                        if (resultsDetected != null)
                        {
                            resultsDetected(results_semi_total);
                        }
                    }
                }
                else
                {
                    extraResults = SearchWithTextOnline(queryText, effectiveCwn, ref lastDocForWildcardNoLabelsExact, ref lastDocForOnlyLabelsExact, ref lastDocForOnlyLabelsNoWildcardExact, userId, readOnlyProjectIds, ownerProjectIds, labels, hybridMode, true, cancellationToken, resultsDetected);
                }

                results_total.AddRange(extraResults);

            }

            return results_total;
        }

        /// <summary>
        /// Queries GoogleDriveOffline, then WildcardOffline, then ContentOffline, each stage with
        /// its own cursor, and appends the batches in that order. The caller's cursor arguments
        /// bind to these parameters by position, so the names here need not match the caller's.
        /// </summary>
        private List<Document> SearchWithTextOnline(string queryText, int returnedDocCount, ref ScoreDoc? lastDocForNoWildcardNoLabels, ref ScoreDoc? lastDocForWildcardNoLabels, ref ScoreDoc? lastDocForOnlyLabelsNoWildcard, Guid? userId, List<Guid> readOnlyProjectIds, List<Guid> ownerProjectIds, List<string> labels, bool hybridMode, bool sortResults, CancellationTokenSource cancellationToken, Action<List<Document>> resultsDetected)
        {
            List<Document> final_results = new List<Document>();

            // The first stage asks for the full returnedDocCount; the cursor is passed by ref, so
            // any update ISearchWithText makes to it is kept for the caller's next page.
            List<Document> results_semi_total = ISearchWithText(queryText, returnedDocCount, ref lastDocForNoWildcardNoLabels, userId, readOnlyProjectIds, ownerProjectIds, labels, LuceneType.GoogleDriveOffline, hybridMode, cancellationToken, false);

            // On cancellation the batch just fetched is dropped, and only the results of earlier
            // stages are returned.
            if (cancellationToken != null && cancellationToken.IsCancellationRequested)
            {
                return final_results;
            }

            if (sortResults)
            {
                results_semi_total.Sort(new ComparerByText(queryText));
            }

            if (results_semi_total.Count > 0)
            {
                final_results.AddRange(results_semi_total);

                if (resultsDetected != null)
                {
                    resultsDetected(results_semi_total);
                }
            }

            // Later stages request only what is still free: with 20 wanted and 15 from the first
            // stage, this asks for 5; if the first stage filled all 20, it asks for 0.
            results_semi_total = ISearchWithText(queryText, returnedDocCount - final_results.Count, ref lastDocForWildcardNoLabels, userId, readOnlyProjectIds, ownerProjectIds, labels, LuceneType.WildcardOffline, hybridMode, cancellationToken, false);

            if (cancellationToken != null && cancellationToken.IsCancellationRequested)
            {
                return final_results;
            }

            if (sortResults)
            {
                results_semi_total.Sort(new ComparerByText(queryText));
            }

            if (results_semi_total.Count > 0)
            {
                final_results.AddRange(results_semi_total);

                if (resultsDetected != null)
                {
                    resultsDetected(results_semi_total);
                }
            }

            // The final stage searches content, and its batch is sorted and reported like the
            // others; batches from different stages are not deduplicated here.
            results_semi_total = ISearchWithText(queryText, returnedDocCount - final_results.Count, ref lastDocForOnlyLabelsNoWildcard, userId, readOnlyProjectIds, ownerProjectIds, labels, LuceneType.ContentOffline, hybridMode, cancellationToken, false);

            if (cancellationToken != null && cancellationToken.IsCancellationRequested)
            {
                return final_results;
            }

            if (sortResults)
            {
                results_semi_total.Sort(new ComparerByText(queryText));
            }

            if (results_semi_total.Count > 0)
            {
                final_results.AddRange(results_semi_total);

                if (resultsDetected != null)
                {
                    resultsDetected(results_semi_total);
                }
            }

            return final_results;
        }
    }
}
