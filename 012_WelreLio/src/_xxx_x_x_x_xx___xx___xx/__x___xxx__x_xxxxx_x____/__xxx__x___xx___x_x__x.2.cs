/*
 * Runs a staged Lucene document search for the user's text, and hands each non-empty batch of
 * results to an optional callback as it arrives. FindDocuments normalises the text, decides
 * whether it is plain text, and maps the search mode to a query kind. Non-plain text goes straight
 * to one query or to SearchDocuments; plain text first gets a phrase pass, and an ordinary pass
 * then fills the slots still free. SearchDocuments runs three queries of fixed kinds in order,
 * each asked only for the slots its predecessors left. Every query goes through
 * ____xx__x___x___xx__xxx with a ScoreDoc passed by ref, so those values are state shared with the
 * caller across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using J2N.Collections.Generic.Extensions;
using CalsaVia.Data;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xx_x_x_x__xx_xxx___;
using WelreLio._xxxxxx___xxx____xx_x__x.__xx__x___x_x___x_xxx_x.___x_x_xx_xxx_x__x_xx___;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Data.Filters;
using WelreLio.Core.Data.Projectors;
using WelreLio.Core.Data.Providers;
using WelreLio.Core.Data.Schema;
using WelreLio.Core.DataExchange;
using WelreLio.Core.DataExchange.Searching;
using Document = Lucene.Net.Documents.Document;
namespace WelreLio._xxx_x_x_x_xx___xx___xx.__x___xxx__x_xxxxx_x____;
public partial class __xxx__x___xx___x_x__x : ISearcher, IDisposable
{
    /// <summary>
    /// The eight ScoreDoc parameters form two sets, phrase cursors and ordinary cursors, and are
    /// passed by ref so whatever the query helper writes into them reaches the caller's next call.
    /// The returned list is the batches concatenated in the order they were fetched, phrase results
    /// first.
    /// </summary>
    private List<Lucene.Net.Documents.Document> FindDocuments(string searchText, int maxDocsCount, System.Guid? searchId, System.Collections.Generic.List<System.Guid> workRelationsIds, System.Collections.Generic.List<System.Guid> socialRelationsIds, ref Lucene.Net.Search.ScoreDoc phraseScoreDoc, ref Lucene.Net.Search.ScoreDoc phraseScoreDocInParts, ref Lucene.Net.Search.ScoreDoc phraseScoreDocOnlyInFileName, ref Lucene.Net.Search.ScoreDoc phraseScoreDocWithZeroWeight, ref Lucene.Net.Search.ScoreDoc scoreDoc, ref Lucene.Net.Search.ScoreDoc scoreDocInParts, ref Lucene.Net.Search.ScoreDoc scoreDocOnlyInFileName, ref Lucene.Net.Search.ScoreDoc scoreDocWithZeroWeight, System.Collections.Generic.List<string> searchFilters, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xx_x_x_x__xx_xxx___ searchMode, bool useRawQuery, System.Threading.CancellationTokenSource cancellationTokenSource, System.Action<System.Collections.Generic.List<Lucene.Net.Documents.Document>> docsFoundCallback)
    {
        // Only space characters are trimmed; leading or trailing tabs or newlines stay in the
        // text.
        searchText = searchText.Trim(' ');
        // Curly quotes become straight ones so the quoted-text test below recognises them, e.g.
        // “annual report” becomes "annual report".
        searchText = searchText.Replace('“', '"');
        searchText = searchText.Replace('”', '"');
        // Only a trailing asterisk counts: "draft rep*" gives true because rep* ends with *, while
        // "draft *rep" gives false.
        bool hasWildcardTerm = searchText.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList().Exists((string term) => term.EndsWith('*'));
        // Text wrapped in quotes, text with a wildcard term, or a raw query is not plain. A lone "
        // both starts and ends with a quote, so it counts as quoted.
        bool isPlainText =
            !(searchText.StartsWith('"') && searchText.EndsWith('"'))
            && !hasWildcardTerm && !useRawQuery;
        // Three named modes map to their matching query kinds; any other mode gets the default
        // kind.
        __xxx__x___xx___x_x__x._xxxx_____xxx_x____xx___ queryType = searchMode switch
        {
            _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xx_x_x_x__xx_xxx___.__x__x__x___xxxxxxx__x =>
            __xxx__x___xx___x_x__x._xxxx_____xxx_x____xx___._xxxxx___x_xxxx_xx___x_,
            _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xx_x_x_x__xx_xxx___.__xx__xx___xx_xxx_x_xx__ =>
            __xxx__x___xx___x_x__x._xxxx_____xxx_x____xx___.__xx__xx___xx_xxx_x_xx__,
            _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xx_x_x_x__xx_xxx___.______xx_x_x_x__xx_xxx___ =>
            __xxx__x___xx___x_x__x._xxxx_____xxx_x____xx___.______xx_x_xxx__x_xx_x_,
            _ =>
            __xxx__x___xx___x_x__x._xxxx_____xxx_x____xx___._x_x__xxx_x_x_x_xx_x___,
        };
        // Non-plain text skips the phrase stage and returns after a single step.
        if (!isPlainText)
        {
            // queryType is compared with the enum's zero value. Any other kind runs as one query
            // on scoreDoc, and the zero kind goes through the three passes of SearchDocuments.
            if (queryType != 0)
            {
                System.Collections.Generic.List<Lucene.Net.Documents.Document> docs =
                    ____xx__x___x___xx__xxx(
                        searchText,
                        maxDocsCount,
                        ref scoreDoc,
                        searchId,
                        workRelationsIds,
                        socialRelationsIds,
                        searchFilters,
                        queryType,
                        useRawQuery,
                        cancellationTokenSource,
                        false);
                if (docs.Count > 0)
                {
                    // On cancellation the callback is skipped, but the documents are still
                    // returned.
                    if (cancellationTokenSource == null || !cancellationTokenSource.IsCancellationRequested)
                    {
                        if (docsFoundCallback != null)
                            docsFoundCallback(docs);
                    }
                }

                return docs;
            }

            // hasWildcardTerm is passed as sortResults, so only wildcard searches have their
            // batches reordered by the comparer.
            return
                SearchDocuments(
                    searchText,
                    maxDocsCount,
                    ref scoreDocInParts,
                    ref scoreDocOnlyInFileName,
                    ref scoreDocWithZeroWeight,
                    searchId,
                    workRelationsIds,
                    socialRelationsIds,
                    searchFilters,
                    useRawQuery,
                    hasWildcardTerm,
                    cancellationTokenSource,
                    docsFoundCallback);
        }

        System.Collections.Generic.List<Lucene.Net.Documents.Document> foundDocs =
            new System.Collections.Generic.List<Lucene.Net.Documents.Document>();
        // The phrase pass runs only while none of these four cursors is set.
        if (scoreDoc == null && scoreDocInParts == null && scoreDocOnlyInFileName == null && scoreDocWithZeroWeight == null)
        {
            // The phrase pass queries with the search text placed between two strings returned by
            // _x___xx__x_xx_xxx____x_x, not with the bare text.
            string phraseText = _x___xx__x_xx_xxx____x_x("¤", "\u0094HÏÙ\u0014\rºá(Ï") + searchText + _x___xx__x_xx_xxx____x_x("\u0091", "¨\u000B+Ô$");
            System.Collections.Generic.List<Lucene.Net.Documents.Document> phraseDocs;
            if (queryType != 0)
            {
                phraseDocs =
                    ____xx__x___x___xx__xxx(
                        phraseText,
                        maxDocsCount,
                        ref phraseScoreDoc,
                        searchId,
                        workRelationsIds,
                        socialRelationsIds,
                        searchFilters,
                        queryType,
                        useRawQuery,
                        cancellationTokenSource,
                        false);
                // A cancelled phrase query returns its batch at once, without invoking the
                // callback.
                if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
                {
                    return phraseDocs;
                }

                if (phraseDocs.Count > 0 && docsFoundCallback != null)
                    docsFoundCallback(phraseDocs);
            }
            else
            {
                // sortResults is false here, so phrase batches keep the order in which the helper
                // returns them.
                phraseDocs =
                    SearchDocuments(
                        phraseText,
                        maxDocsCount,
                        ref phraseScoreDocInParts,
                        ref phraseScoreDocOnlyInFileName,
                        ref phraseScoreDocWithZeroWeight,
                        searchId,
                        workRelationsIds,
                        socialRelationsIds,
                        searchFilters,
                        useRawQuery,
                        false,
                        cancellationTokenSource,
                        docsFoundCallback);
            }

            foundDocs.AddRange(phraseDocs);
        }

        // Cancellation stops the search before the filling pass, returning only the phrase
        // results.
        if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
        {
            return foundDocs;
        }

        // Only the free slots are requested: with maxDocsCount 50 and 12 phrase hits,
        // remainingCount is 38. When the phrase pass was skipped, foundDocs is empty and the full
        // 50 is requested.
        if (foundDocs.Count < maxDocsCount)
        {
            System.Collections.Generic.List<Lucene.Net.Documents.Document> moreDocs =
                new System.Collections.Generic.List<Lucene.Net.Documents.Document>();
            int remainingCount = maxDocsCount - foundDocs.Count;
            // This branch tests searchMode against its zero value, not queryType. A non-zero mode
            // uses a single query on scoreDoc, and its batch is sorted before the callback sees
            // it.
            if (searchMode != 0)
            {
                System.Collections.Generic.List<Lucene.Net.Documents.Document> plainDocs =
                    ____xx__x___x___xx__xxx(
                        searchText,
                        remainingCount,
                        ref scoreDoc,
                        searchId,
                        workRelationsIds,
                        socialRelationsIds,
                        searchFilters,
                        queryType,
                        useRawQuery,
                        cancellationTokenSource,
                        false);
                // On cancellation the batch just fetched is dropped, and only the phrase results
                // come back.
                if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
                {
                    return foundDocs;
                }

                plainDocs.Sort(new ____xx__x___xxx__x_x__x(searchText));
                if (plainDocs.Count > 0)
                {
                    moreDocs.AddRange(plainDocs);
                    if (docsFoundCallback != null)
                        docsFoundCallback(plainDocs);
                }
            }
            else
            {
                // sortResults is true, so each of the three batches is sorted with the comparer
                // built from searchText.
                moreDocs =
                    SearchDocuments(
                        searchText,
                        remainingCount,
                        ref scoreDocInParts,
                        ref scoreDocOnlyInFileName,
                        ref scoreDocWithZeroWeight,
                        searchId,
                        workRelationsIds,
                        socialRelationsIds,
                        searchFilters,
                        useRawQuery,
                        true,
                        cancellationTokenSource,
                        docsFoundCallback);
            }

            // Filling results are appended after any phrase results, so phrase hits stay first.
            foundDocs.AddRange(moreDocs);
        }

        return foundDocs;
    }
    /// <summary>
    /// Runs three queries with fixed query kinds, each with its own cursor, and ignores the
    /// caller's query kind. Batches are concatenated in pass order, and the count requested shrinks
    /// as results accumulate.
    /// </summary>
    private System.Collections.Generic.List<Lucene.Net.Documents.Document> SearchDocuments(string searchText, int maxDocsCount, ref Lucene.Net.Search.ScoreDoc scoreDocInParts, ref Lucene.Net.Search.ScoreDoc scoreDocOnlyInFileName, ref Lucene.Net.Search.ScoreDoc scoreDocWithZeroWeight, System.Guid? searchId, System.Collections.Generic.List<System.Guid> workRelationsIds, System.Collections.Generic.List<System.Guid> socialRelationsIds, System.Collections.Generic.List<string> searchFilters, bool useRawQuery, bool sortResults, System.Threading.CancellationTokenSource cancellationTokenSource, System.Action<System.Collections.Generic.List<Lucene.Net.Documents.Document>> docsFoundCallback)
    {
        System.Collections.Generic.List<Lucene.Net.Documents.Document> foundDocs =
            new System.Collections.Generic.List<Lucene.Net.Documents.Document>();
        // The first pass may take all maxDocsCount slots.
        System.Collections.Generic.List<Lucene.Net.Documents.Document> docs =
            ____xx__x___x___xx__xxx(
                searchText,
                maxDocsCount,
                ref scoreDocInParts,
                searchId,
                workRelationsIds,
                socialRelationsIds,
                searchFilters,
                __xxx__x___xx___x_x__x._xxxx_____xxx_x____xx___.__xx__xx___xx_xxx_x_xx__,
                useRawQuery,
                cancellationTokenSource,
                false);
        // On cancellation the batch just fetched is discarded; only batches already added to
        // foundDocs come back, which at this point is an empty list.
        if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
        {
            return foundDocs;
        }

        // Sorting happens per batch, so documents never move between passes.
        if (sortResults)
        {
            docs.Sort(new ____xx__x___xxx__x_x__x(searchText));
        }

        if (docs.Count > 0)
        {
            foundDocs.AddRange(docs);
            if (docsFoundCallback != null)
                docsFoundCallback(docs);
        }

        // The second pass asks for what is left: with maxDocsCount 50 and 20 first-pass hits, it
        // requests 30.
        docs =
            ____xx__x___x___xx__xxx(
                searchText,
                maxDocsCount - foundDocs.Count,
                ref scoreDocOnlyInFileName,
                searchId,
                workRelationsIds,
                socialRelationsIds,
                searchFilters,
                __xxx__x___xx___x_x__x._xxxx_____xxx_x____xx___.___xxx__xx_xx_xxx__x_x,
                useRawQuery,
                cancellationTokenSource,
                false);
        // Cancellation here returns the first batch alone, without the second.
        if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
        {
            return foundDocs;
        }

        if (sortResults)
        {
            docs.Sort(new ____xx__x___xxx__x_x__x(searchText));
        }

        if (docs.Count > 0)
        {
            foundDocs.AddRange(docs);
            if (docsFoundCallback != null)
                docsFoundCallback(docs);
        }

        // The third pass gets the final remainder: 50 minus 20 and 25 earlier hits leaves 5.
        docs =
            ____xx__x___x___xx__xxx(
                searchText,
                maxDocsCount - foundDocs.Count,
                ref scoreDocWithZeroWeight,
                searchId,
                workRelationsIds,
                socialRelationsIds,
                searchFilters,
                __xxx__x___xx___x_x__x._xxxx_____xxx_x____xx___.______xx_x_xxx__x_xx_x_,
                useRawQuery,
                cancellationTokenSource,
                false);
        // A cancelled third query drops its batch, and the first two batches are returned.
        if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
        {
            return foundDocs;
        }

        if (sortResults)
        {
            docs.Sort(new ____xx__x___xxx__x_x__x(searchText));
        }

        if (docs.Count > 0)
        {
            foundDocs.AddRange(docs);
            if (docsFoundCallback != null)
                docsFoundCallback(docs);
        }

        // Holds the non-empty batches in pass order, the same lists that were handed to the
        // callback.
        return foundDocs;
    }
}
