using System.Diagnostics;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Search.Highlight;
using Lucene.Net.Search.Spans;
using Lucene.Net.Util;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLioCore.Tag.Entities;

namespace WelreLio._x_xxx_____xx____x__x._x__xx__x__x___xxx__x__;

public partial class _x_x___x_xxx__x_x_x___x_ : ISearcher, IDisposable
{
    /// <summary>
    /// Returns at most about maxResults documents. It may also report them early through onResults.
    /// Every ref cursor is read and updated by the stage that owns it, so the caller must pass the
    /// same variables back on the next page.
    /// </summary>
    private List<Document> ___x_xxxx_xx___x_____x__(string query, int maxResults,
        Guid? scopeId, List<Guid> includedIds, List<Guid> excludedIds,
        ref ScoreDoc titlePhraseAfter, ref ScoreDoc titleFirstPassAfter, ref ScoreDoc titleSecondPassAfter,
        ref ScoreDoc titleThirdPassAfter, ref ScoreDoc phraseAfter, ref ScoreDoc firstPassAfter,
        ref ScoreDoc secondPassAfter, ref ScoreDoc thirdPassAfter, List<string> fields,
        __xxx_xx__x_x__xxxx__x_x.___xxxxx____x_xxx__x_x searchType, bool isQuoted,
        CancellationTokenSource cancellation, Action<List<Document>> onResults)
    {
        // Only spaces are trimmed. Curly quotes become straight quotes so that the quote test
        // below also sees typographic quotes.
        query = query.Trim(' ');
        query = query.Replace('“', '"');
        query = query.Replace('”', '"');

        // A single word ending in '*', such as "fo*" in "red fo*", counts as a wildcard.
        var hasWildcard = query.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList().Exists(word => word.EndsWith('*'));

        // The title stage is skipped when the whole query is wrapped in quotes, for example "\"red
        // fox\"", when it holds a wildcard, or when the caller flags it as quoted.
        var useTitleSearch =
            (!query.StartsWith('"') || !query.EndsWith('"')) &&
            !hasWildcard && !isQuoted;

        // Each search type maps to one internal mode, and any other value maps to the fallback
        // mode.
        var mode = searchType switch
        {
            __xxx_xx__x_x__xxxx__x_x.___xxxxx____x_xxx__x_x.phrase => _x_x___x_xxx__x_x_x___x_.__xxx_x_x___xx_x__xxxxxx
                ._______x_xxx___xx_x__x__,
            __xxx_xx__x_x__xxxx__x_x.___xxxxx____x_xxx__x_x.near => _x_x___x_xxx__x_x_x___x_.__xxx_x_x___xx_x__xxxxxx
                ._xxx__x__x_x_x__x__x_xxx,
            __xxx_xx__x_x__xxxx__x_x.___xxxxx____x_xxx__x_x.matchAll => _x_x___x_xxx__x_x_x___x_.__xxx_x_x___xx_x__xxxxxx
                ._x_____x__x_xxxx_x___x__,
            _ => _x_x___x_xxx__x_x_x___x_.__xxx_x_x___xx_x__xxxxxx._x_x_xx_x_x__x_x______
        };

        if (useTitleSearch is false)
        {
            // With no title stage, the non-fallback modes run as one search. The fallback mode
            // runs as the three-pass search, which here is passed the wildcard flag as its sort
            // flag.
            if (mode != _x_x___x_xxx__x_x_x___x_.__xxx_x_x___xx_x__xxxxxx._x_x_xx_x_x__x_x______)
            {
                var phraseResults = __x__xx_x___xxxx__xxx___(query, maxResults,
                    ref phraseAfter, scopeId, includedIds, excludedIds,
                    fields, mode, isQuoted, cancellation, false);

                // These results are reported only when there is no token or the token has not been
                // cancelled. They are returned in either case.
                if (phraseResults.Count > 0)
                    if (cancellation is null || cancellation.IsCancellationRequested is false)
                        onResults?.Invoke(phraseResults);

                return phraseResults;
            }

            return _x___xxx__xxx___xx_xxx(query, maxResults, ref firstPassAfter,
                ref secondPassAfter, ref thirdPassAfter, scopeId, includedIds,
                excludedIds, fields, isQuoted, hasWildcard,
                cancellation, onResults);
        }

        Stopwatch stopwatch = Stopwatch.StartNew();
        var results = new List<Document>();

        // The title stage runs only while these three cursors are all unset. A call that resumes
        // from a stored phrase, second or third cursor goes straight to the body search.
        if (phraseAfter is null && secondPassAfter is null && thirdPassAfter is null)
        {
            // The cleaned query is wrapped between two strings returned by
            // ____x__x___x_x_xxx_xxxxx, and the title stage searches with that wrapped query.
            var titleQuery =
                $"{____x__x___x_x_xxx_xxxxx("R", "µþ\r®è©")}{query}{____x__x___x_x_xxx_xxxxx("ë", "")}";

            List<Document> titleResults;

            if (mode != _x_x___x_xxx__x_x_x___x_.__xxx_x_x___xx_x__xxxxxx._x_x_xx_x_x__x_x______)
            {
                titleResults = __x__xx_x___xxxx__xxx___(
                    titleQuery, maxResults,
                    ref titlePhraseAfter, scopeId, includedIds, excludedIds,
                    fields,
                    mode, isQuoted,
                    cancellation, false);

                // If cancellation is requested, the title results are returned but not reported
                // through onResults.
                if (cancellation is not null && cancellation.IsCancellationRequested)
                    return titleResults;

                if (titleResults.Count > 0)
                    onResults?.Invoke(titleResults);
            }
            else
            {
                titleResults = _x___xxx__xxx___xx_xxx(titleQuery,
                    maxResults, ref titleFirstPassAfter, ref titleSecondPassAfter,
                    ref titleThirdPassAfter, scopeId,
                    includedIds, excludedIds,
                    fields,
                    isQuoted, false,
                    cancellation, onResults);
            }

            results.AddRange(titleResults);
        }

        if (cancellation is not null && cancellation.IsCancellationRequested)
            return results;

        // Only the shortfall is requested. For example, with maxResults 20 and 8 title hits,
        // remaining is 12.
        if (results.Count < maxResults)
        {
            var moreResults = new List<Document>();
            var remaining = maxResults - results.Count;

            // This branch is chosen by comparing searchType, not mode, with its default value. Any
            // non-default type runs a single search, and the default type runs the three sorted
            // passes.
            if (searchType != default)
            {
                stopwatch.Restart();

                var phraseResults = __x__xx_x___xxxx__xxx___(query, remaining,
                    ref phraseAfter, scopeId, includedIds, excludedIds,
                    fields,
                    mode, isQuoted,
                    cancellation, false);

                // On cancellation the phrase batch is dropped and only the earlier title results
                // are returned.
                if (cancellation is not null && cancellation.IsCancellationRequested)
                    return results;

                // The batch is sorted before it is reported, so onResults receives it in sorted
                // order.
                phraseResults.Sort(new __xx_x_x_xx__xxx_xx__(query));

                if (phraseResults.Count > 0)
                {
                    moreResults.AddRange(phraseResults);
                    onResults?.Invoke(phraseResults);
                }
            }
            else
            {
                moreResults = _x___xxx__xxx___xx_xxx(query,
                    remaining, ref firstPassAfter,
                    ref secondPassAfter, ref thirdPassAfter, scopeId,
                    includedIds, excludedIds,
                    fields,
                    isQuoted, true, cancellation,
                    onResults);
            }

            results.AddRange(moreResults);
        }

        return results;
    }

    /// <summary>
    /// Runs three searches in a fixed order of modes, each with its own cursor. Results are
    /// appended pass by pass, so results from earlier passes always come first.
    /// </summary>
    private List<Document> _x___xxx__xxx___xx_xxx(string query, int maxResults,
        ref ScoreDoc? firstPassAfter,
        ref ScoreDoc? secondPassAfter, ref ScoreDoc? thirdPassAfter, Guid? scopeId,
        List<Guid> includedIds, List<Guid> excludedIds, List<string> fields,
        bool isQuoted, bool sortResults, CancellationTokenSource? cancellation,
        Action<List<Document>>? onResults)
    {
        List<Document> results = new();

        var passResults =
            __x__xx_x___xxxx__xxx___(query, maxResults,
                ref firstPassAfter, scopeId,
                includedIds, excludedIds, fields,
                _x_x___x_xxx__x_x_x___x_.__xxx_x_x___xx_x__xxxxxx._xxx__x__x_x_x__x__x_xxx,
                isQuoted, cancellation, false);


        // Cancellation is checked after each search. The current pass's batch is discarded and
        // only the earlier passes are returned.
        if (cancellation is not null && cancellation.IsCancellationRequested)
            return results;


        // Sorting happens within a pass only, never across passes.
        if (sortResults)
            passResults.Sort(new __xx_x_x_xx__xxx_xx__(query));

        if (passResults.Count > 0)
        {
            results.AddRange(passResults);

            onResults?.Invoke(passResults);
        }


        // Later passes request only what earlier passes left unfilled. For example, a quota of 10
        // with 4 first-pass hits asks the second pass for 6.
        passResults =
            __x__xx_x___xxxx__xxx___(query, maxResults - results.Count,
                ref secondPassAfter,
                scopeId, includedIds, excludedIds,
                fields,
                _x_x___x_xxx__x_x_x___x_.__xxx_x_x___xx_x__xxxxxx._xx__x__xx_x__xxx_xx___,
                isQuoted, cancellation, false);


        if (cancellation is not null && cancellation.IsCancellationRequested)
            return results;


        if (sortResults)
            passResults.Sort(new __xx_x_x_xx__xxx_xx__(query));

        if (passResults.Count > 0)
        {
            results.AddRange(passResults);

            onResults?.Invoke(passResults);
        }


        // The third pass uses the mode that matchAll maps to, and its quota is reduced by the hits
        // of both earlier passes.
        passResults =
            __x__xx_x___xxxx__xxx___(query, maxResults - results.Count,
                ref thirdPassAfter,
                scopeId, includedIds, excludedIds,
                fields,
                _x_x___x_xxx__x_x_x___x_.__xxx_x_x___xx_x__xxxxxx._x_____x__x_xxxx_x___x__, isQuoted,
                cancellation, false);


        if (cancellation is not null && cancellation.IsCancellationRequested)
            return results;


        if (sortResults)
            passResults.Sort(new __xx_x_x_xx__xxx_xx__(query));

        if (passResults.Count > 0)
        {
            results.AddRange(passResults);

            onResults?.Invoke(passResults);
        }


        return results;
    }
}
