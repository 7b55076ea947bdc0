/*
 * Runs full-text searches against a Lucene index, either as one query or in three stages over
 * different field scopes. SearchInStages calls SearchIndex once per scope, asks each later stage
 * only for the slots the earlier stages left unfilled, and passes each stage's documents to an
 * optional callback as soon as they arrive. SearchIndex combines standard-parser and
 * classic-parser queries built from the query text, adds directory, exclusion and page-type
 * filters, and runs a sorted, pageable search on a searcher taken from _x__x__xx_x_xx_x___xx__ and
 * released in a finally block. Paging state lives in ScoreDoc references the caller owns, one per
 * stage, and each call moves its reference to the last hit it returned. Timing totals build up in
 * shared fields, and completed searches send messages to ____xxx_x_x___x_x_xx_x and to the
 * optional log list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.QueryParsers.Flexible.Standard;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Util;
using Lucene.Net.QueryParsers.Flexible.Standard.Config;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;

namespace WelreLio._xxxx_x_xx__xxx_xx__xx_x.__xxx_x_xx_xx_x_xxxx_
{
    /// <summary>
    /// An object to search documents in the search index.
    /// </summary>
    public partial class _xx__x_x_x_x____x_xx_ : ISearcher, IDisposable
    {
        /// <summary>
        /// Fills up to top documents in three passes over widening or different field scopes, each
        /// with its own paging cursor so later calls can continue every stage separately. For
        /// example, with top = 20, if the first stage returns 12, the second asks for 8; if that
        /// yields 8, the third asks for 0, and SearchIndex returns an empty list at once.
        /// </summary>
        private List<Document> SearchInStages(string queryText, int top, ref ScoreDoc firstLastScoreDoc, ref ScoreDoc secondLastScoreDoc, ref ScoreDoc thirdLastScoreDoc, Guid? parentId, List<Guid> excludedIds, List<Guid> folderIds, List<string> log, bool pagesOnly, bool sortResults, CancellationTokenSource cancellationTokenSource, Action<List<Document>> onResults)
        {
            var result = new List<Document>();

            // The first stage searches the _x_x__xx_x__x_x_ field set; firstLastScoreDoc is
            // advanced so the next call resumes after this page.
            var documents = SearchIndex(queryText, top, ref firstLastScoreDoc, parentId, excludedIds, folderIds, log, SearchFieldScope._x_x__xx_x__x_x_, pagesOnly, cancellationTokenSource);
            // On cancellation, the documents of this stage are dropped and only those already
            // accumulated (and already reported to onResults) are returned.
            if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
            {
                return result;
            }

            if (sortResults)
            {
                // Sorting happens only within a stage, so the documents of an earlier stage always
                // stay ahead of those of a later one.
                documents.Sort(new __xxxx_x__x__x_x_xxxxx_x(queryText));
            }

            if (documents.Count > 0)
            {
                result.AddRange(documents);

                // The callback receives only this stage's documents, not the running total, and is
                // skipped when a stage finds nothing.
                if (onResults != null)
                {
                    onResults(documents);
                }
            }

            // The second stage's limit is reduced by what the first stage already added, so the
            // combined list never exceeds top.
            documents = SearchIndex(queryText, top - result.Count, ref secondLastScoreDoc, parentId, excludedIds, folderIds, log, SearchFieldScope._x__x__xxx_____x_x__xxx, pagesOnly, cancellationTokenSource);
            if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
            {
                return result;
            }

            if (sortResults)
            {
                documents.Sort(new __xxxx_x__x__x_x_xxxxx_x(queryText));
            }

            if (documents.Count > 0)
            {
                result.AddRange(documents);

                if (onResults != null)
                {
                    onResults(documents);
                }
            }

            // The third stage uses the scope whose field list holds only _xxxxx_x__xx_xx___x__x.
            documents = SearchIndex(queryText, top - result.Count, ref thirdLastScoreDoc, parentId, excludedIds, folderIds, log, SearchFieldScope.____x____x_x_x_xxx_xx__, pagesOnly, cancellationTokenSource);
            if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
            {
                return result;
            }

            if (sortResults)
            {
                documents.Sort(new __xxxx_x__x__x_x_xxxxx_x(queryText));
            }

            if (documents.Count > 0)
            {
                result.AddRange(documents);

                if (onResults != null)
                {
                    onResults(documents);
                }
            }

            return result;
        }

        /// <summary>
        /// Search the files in the index.
        /// </summary>
        /// <param name="queryText">The query text to search in the index.</param>
        /// <param name="top">Number of documents</param>
        /// <returns>A list of the found files.</returns>
        /// <exception cref="Exception">Exception.</exception>
        private List<Document> SearchIndex(string queryText, int top, ref ScoreDoc lastScoreDoc, Guid? parentId, List<Guid> excludedIds, List<Guid> folderIds, List<string> log, SearchFieldScope scope, bool pagesOnly, CancellationTokenSource cancellationTokenSource, bool classicOnly = false)
        {
            // When this flag is set, no searcher is acquired and nothing is logged.
            if (_xxx__xx_x_xx___xx_x__x)
            {
                // No search index
                return new List<Document>();
            }

            if (top <= 0)
            {
                // Nothing to find
                return new List<Document>();
            }

            // From here on, every exit path, including early returns, exceptions and the
            // classic-only retry, goes through the finally block that releases this searcher.
            var searcher = _x__x__xx_x_xx_x___xx__.Acquire();
            try
            {
                // A cancellation check before the query is built avoids parsing and searching for
                // a request that has already been abandoned.
                if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
                {
                    return new List<Document>();
                }

                // If queryText is null or empty, no text query is built, and query stays null
                // unless one of the filters below creates one.
                Query query = null;
                StandardQueryParser standardParser = null;
                Query classicQuery = null;
                QueryParser classicParser = null;

                if (!string.IsNullOrEmpty(queryText))
                {
                    // Replace comma's and other invalid character
                    string cleanedQuery = __xx_x____xx_xxxx_xxxxx_(queryText, false, !pagesOnly);
                    // This variant differs from cleanedQuery only in the second argument; if both
                    // come out the same, the second parse below is skipped.
                    string cleanedQueryNoParentheses = __xx_x____xx_xxxx_xxxxx_(queryText, true, !pagesOnly);
                    // preparedQuery is the form given to the classic parser and to the fallback
                    // parses.
                    string preparedQuery = __xx_x____xx_xxxx_xxxxx_(__x__x____x____x(queryText, false), false, !pagesOnly);

                    var matches = __x______xx_x_x__x___x_.Matches(preparedQuery);
                    // Lower case the matched parts of the query
                    for (int index = matches.Count - 1; index >= 0; index--)
                    {
                        var match = matches[index];
                        preparedQuery = preparedQuery.Remove(match.Index)
                            + match.Value.ToLowerInvariant()
                            + preparedQuery.Substring(match.Index + match.Length);
                    }
                    // The classic parser uses AND as its default operator, so every term must
                    // match, while the standard parser below uses OR; the two results are combined
                    // later, so either kind of match can return a document.
                    classicParser = new QueryParser(LuceneVersion.LUCENE_48, _xxx___x_xxxxx__xx_x__xx, _x____xx__x__xxx_xx__x_x);
                    classicParser.DefaultOperator = Operator.AND;

                    // When classicOnly is true, the standard parser is never created, and only the
                    // classic query over its single default field is built.
                    if (!classicOnly)
                    {
                        standardParser = new StandardQueryParser(_x____xx__x__xxx_xx__x_x);
                        standardParser.DefaultOperator = StandardQueryConfigHandler.Operator.OR;

                        string[] fields;
                        // The scope selects the fields the standard parser spreads unqualified
                        // terms across. The classic parser always uses its own default field,
                        // whatever the scope.
                        if (scope == SearchFieldScope._x__x___xx___xxx________)
                        {
                            fields = new[] {
                                _x_x___xx___xxx_____x___,
                                _xxx___x_xxxxx__xx_x__xx,
                                ____xx__x_x_xx_xx___x__,
                                __x__x__xxx___x___xxxx,
                                ___x_xxxx_xx__xx__xx_xxx,
                                _xxx_x____x___xx };
                        }
                        else if (scope == SearchFieldScope._x_x__xx_x__x_x_)
                        {
                            fields = new[] {
                                ____xx__x_x_xx_xx___x__,
                                __x__x__xxx___x___xxxx,
                                ___x_xxxx_xx__xx__xx_xxx,
                                _xx_x_xxxx_xxxx_x__xxx,
                                _x_xxx___x__xx____x_xx_x };
                        }
                        else if (scope == SearchFieldScope._x__x__xxx_____x_x__xxx)
                        {
                            fields = new[] {
                                _x_x___xx___xxx_____x___,
                                _xxx___x_xxxxx__xx_x__xx,
                                ____xx__x_x_xx_xx___x__,
                                __x__x__xxx___x___xxxx,
                                ___x_xxxx_xx__xx__xx_xxx,
                                _xxx_x____x___xx,
                                _xx_x_xxxx_xxxx_x__xxx,
                                _x_xxx___x__xx____x_xx_x
                            };
                        }
                        else if (scope == SearchFieldScope.____x____x_x_x_xxx_xx__)
                        {
                            fields = new[] {
                                _xxxxx_x__xx_xx___x__x
                            };
                        }
                        else
                        {
                            // Any scope not listed above searches all nine fields.
                            fields = new[] {
                                _x_x___xx___xxx_____x___,
                                _xxx___x_xxxxx__xx_x__xx,
                                ____xx__x_x_xx_xx___x__,
                                __x__x__xxx___x___xxxx,
                                ___x_xxxx_xx__xx__xx_xxx,
                                _xxx_x____x___xx,
                                _xx_x_xxxx_xxxx_x__xxx,
                                _x_xxx___x__xx____x_xx_x,
                                _xxxxx_x__xx_xx___x__x
                            };
                        }

                        standardParser.SetMultiFields(fields);

                        // Create default range configuration for numbers.
                        int precisionStep = 4;
                        // Numbers in range queries are read using the current culture's number
                        // format.
                        NumberFormat numberFormat = new ___xxx____x_xx___x_x__(NumberFormatInfo.CurrentInfo);

                        NumericConfig longConfig = new NumericConfig(precisionStep, numberFormat, NumericType.INT64);
                        NumericConfig intConfig = new NumericConfig(precisionStep, numberFormat, NumericType.INT32);
                        // Range queries on these five fields are parsed as numeric: the first two
                        // as 64-bit values, the other three as 32-bit values. Range queries on any
                        // other field are treated as text ranges.
                        standardParser.NumericConfigMap = new Dictionary<string, NumericConfig>
                        {
                            [__xx___xxxxxx_x__x_x_x_] = longConfig,
                            [_x_xx_x__x_x____xxx] = longConfig,
                            [_x__x__x___x__x_x___x__] = intConfig,
                            [___x_x___x__xx__x_x_xxx] = intConfig,
                            [_x____xx__xxxx___x_xxx_x] = intConfig
                        };
                    }

                    try
                    {
                        if (!classicOnly)
                        {
                            query = standardParser.Parse(cleanedQuery, null);
                            // When removing parentheses changes the text, both parses are joined
                            // with SHOULD, so a document matching either form is found.
                            if (cleanedQueryNoParentheses != cleanedQuery)
                            {
                                Query queryNoParentheses = standardParser.Parse(cleanedQueryNoParentheses, null);
                                query = query == null
                                    ? queryNoParentheses
                                    : new BooleanQuery
                                    {
                                        { query, Occur.SHOULD },
                                        { queryNoParentheses, Occur.SHOULD }
                                    };
                            }
                        }

                        classicQuery = classicParser.Parse(preparedQuery);

                        // The standard and classic queries are joined with SHOULD, so a document
                        // can match either one, and documents matching both score higher.
                        query = query == null
                            ? classicQuery
                            : new BooleanQuery
                            {
                                { query, Occur.SHOULD },
                                { classicQuery, Occur.SHOULD }
                            };
                    }
                    catch (Exception e)
                    {
                        // The first fallback parses preparedQuery with both parsers instead of the
                        // cleaned forms.
                        try
                        {
                            if (!classicOnly)
                            {
                                query = standardParser.Parse(preparedQuery, null);
                            }
                            classicQuery = classicParser.Parse(preparedQuery);

                            query = query == null
                                ? classicQuery
                                : new BooleanQuery
                                {
                                    { query, Occur.SHOULD },
                                    { classicQuery, Occur.SHOULD }
                                };
                        }
                        catch (Exception)
                        {
                            // If both attempts fail, the failure is logged together with the
                            // original text, a words-only version and the first exception's
                            // message, and the search is retried with the words-only text.
                            var wordsOnlyQuery = __xx__x_xx_x_xx__x__xx_x(queryText);

                            ____xxx_x_x___x_x_xx_x._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xx_xx__x_____x___xxx_x("\u0007?\u0017\u001F\u0016ZäðìóíÐÂÝ×à¨\u00A0õ½\u0097\u009E\u0094\u0095ps.as\u0003YTYM%%t=\r\u001BP\u0006\u000Bàþêº\u0083", "M¨6+Ð\u0080") + queryText +
                                _xx_xx__x_____x___xxx_x("65\u0002zYZN)%53\u0004\u000CO\u0002\u0012¤©", "") + wordsOnlyQuery +
                                _xx_xx__x_____x___xxx_x("29>", "SnE\t¨×¾«\u0086^Ú0\tS") +
                                e.Message), 1153);

                            // If no words remain, the method returns an empty result instead of
                            // searching with nothing.
                            if (string.IsNullOrWhiteSpace(wordsOnlyQuery))
                            {
                                return new List<Document>();
                            }

                            // Now we try to search words only
                            query = standardParser.Parse(wordsOnlyQuery, null);
                        }
                    }
                }

                // The parent filter is wrapped in ConstantScoreQuery, so it restricts matches
                // without changing their relevance scores; with no text query, the filter alone
                // becomes the query.
                if (parentId.HasValue)
                {
                    // Only documents in this directory
                    var parentQuery = new ConstantScoreQuery(new TermQuery(new Term(__x_xx__xxxx_____xx_xx, parentId.ToString())));
                    query = query == null
                        ? new BooleanQuery { { parentQuery, Occur.MUST } }
                        : new BooleanQuery { { query, Occur.MUST }, { parentQuery, Occur.MUST } };
                }

                // Inside foldersQuery all clauses are SHOULD, and the group itself is MUST, so a
                // document must carry at least one of the folder ids. For example, folderIds [A,
                // B] keeps documents whose __x_xx__xxxx_____xx_xx term is A or B.
                if (folderIds != null && folderIds.Count > 0)
                {
                    // Only documents in one of the given directories
                    var foldersQuery = new BooleanQuery();
                    foreach (Guid folderId in folderIds)
                    {
                        var folderQuery = new ConstantScoreQuery(new TermQuery(new Term(__x_xx__xxxx_____xx_xx, folderId.ToString())));
                        foldersQuery.Add(folderQuery, Occur.SHOULD);
                    }

                    query = query == null
                        ? new BooleanQuery { { foldersQuery, Occur.MUST } }
                        : new BooleanQuery { { query, Occur.MUST }, { foldersQuery, Occur.MUST } };
                }

                // Each excluded id becomes a MUST_NOT clause on the same field used for the parent
                // and folder filters, so matching documents are removed from the results.
                if (excludedIds != null && excludedIds.Count > 0)
                {
                    // Exclude all specified ids
                    var excludeQuery = query != null ? new BooleanQuery { { query, Occur.MUST } } : new BooleanQuery();
                    foreach (var excludedId in excludedIds)
                    {
                        var excludedIdQuery = new ConstantScoreQuery(new TermQuery(new Term(__x_xx__xxxx_____xx_xx, excludedId.ToString())));
                        excludeQuery.Add(excludedIdQuery, Occur.MUST_NOT);
                    }

                    query = excludeQuery;
                }

                // Page-only mode adds two exact-value numeric filters: min and max are the same
                // converted value, and both bounds are inclusive. A document must match both
                // filters.
                if (pagesOnly)
                {
                    var pagesQuery = query != null ? new BooleanQuery { { query, Occur.MUST } } : new BooleanQuery();

                    var pageTypeQuery = new ConstantScoreQuery(NumericRangeQuery.NewInt32Range(___x_xxxx_x____x___x____,
                        _xxx_x__x___xxxxx____x__.__x_x__x____xx_x____xx_(WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxxx_xxx__x__xx___xxx.pageFile),
                        _xxx_x__x___xxxxx____x__.__x_x__x____xx_x____xx_(WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxxx_xxx__x__xx___xxx.pageFile), true, true));
                    pagesQuery.Add(pageTypeQuery, Occur.MUST);

                    var unknownQuery = new ConstantScoreQuery(NumericRangeQuery.NewInt32Range(_x__x__x___x__x_x___x__,
                        _xxx_x__x___xxxxx____x__.__x_x__x____xx_x____xx_(WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_x__xx___xx___x___x_xx.unknown),
                        _xxx_x__x___xxxxx____x__.__x_x__x____xx_x____xx_(WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_x__xx___xx___x___x_xx.unknown), true, true));
                    pagesQuery.Add(unknownQuery, Occur.MUST);

                    query = pagesQuery;
                }

                // The stopwatch measures the search and, for the second message, the loading of
                // stored documents as well.
                var stopwatch = Stopwatch.StartNew();

                // Sort by score, then by field, then by document order descending
                var docSortField = new SortField(field: null, type: SortFieldType.DOC, reverse: true);
                // Score comes first, with higher relevance first. Ties are ordered by the
                // ___x___x_xx_x___ string, then by reversed document id. The document id makes the
                // order total, which lets SearchAfter resume at an exact position.
                var sort = new Sort(
                    SortField.FIELD_SCORE
                    , new SortField(___x___x_xx_x___, SortFieldType.STRING)
                    , docSortField);

                ScoreDoc[] hits = Array.Empty<ScoreDoc>();
                try
                {
                    // With no cursor, the first page is fetched; otherwise the search continues
                    // right after the hit the previous call ended on.
                    hits = lastScoreDoc == null
                        ? searcher.Search(query, top, sort).ScoreDocs
                        : searcher.SearchAfter(lastScoreDoc, query, top, sort).ScoreDocs;

                    // The cursor is written back through ref for the caller's next page; when
                    // there are no hits, it becomes null.
                    lastScoreDoc = hits.LastOrDefault();
                }
                catch (BooleanQuery.TooManyClausesException ex)
                {
                    // In classic-only mode there is no further fallback, so the exception goes to
                    // the caller after the searcher is released.
                    if (classicOnly)
                    {
                        throw;
                    }

                    ____xxx_x_x___x_x_xx_x._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xx_xx__x_____x___xxx_x("", ",Y7»Ô\u0004ü\u0004Ú") + queryText + _xx_xx__x_____x___xxx_x("xA\u001F\u000E\u0005]áóâøÎÃËÑ\u0092ã\u009A´ª¹\u0089\u009F\u0099\u0092mm1j~Q\rZZ/,p80\t\u0015S\täéýõõ\u008A\u008B÷Á£¢¾¡µ\u008C\u0084ËØ", "pªaÝ\u009E:J¨\u0016ó'") + $"{ex}"), 1216);

                    // The retry uses only the classic parser's query and the same cursor, so the
                    // recursion is at most one level deep, because that call rethrows instead of
                    // retrying.
                    return SearchIndex(queryText, top, ref lastScoreDoc, parentId, excludedIds, folderIds, log, scope, pagesOnly, cancellationTokenSource, true);
                }

                // When the flag is false, the elapsed time and the call count are added to the
                // shared totals, from which an average search time can be derived.
                if (!___xx_x__x____xx_xxx_xx)
                {
                    ______x__x_xx_x___x__x += stopwatch.ElapsedMilliseconds;
                    _x_x_xx_xxxx__x__x__x__x++;
                }

                // This message reports the query, the scope, the elapsed milliseconds (formatted
                // with group separators) and the hit count, before any document is loaded.
                var searchMessage = _xx_xx__x_____x___xxx_x("", "ú\u000B\u001B9Þ\u0093Tª5") + queryText +
                                _xx_xx__x_____x___xxx_x("KP\u0018\u0018¥ÿöûÓËÇ\u0096É½»·ù", "") + $"{scope}" +
                                _xx_xx__x_____x___xxx_x("N\u0016\u0013îúýýëÃÉ\u0094Ò¬é", "º?÷|Ê") + $"{stopwatch.ElapsedMilliseconds:N0}" +
                                _xx_xx__x_____x___xxx_x(">H_\u0013M(<'v", "") + $"{hits.Length}" +
                                _xx_xx__x_____x___xxx_x("¢áùãí\u008B", "\rÀU_,V\u000B\u0080º¶6Ø");

                ____xxx_x_x___x_x_xx_x._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(searchMessage), 1227);
                // The caller's log list is optional; null skips it.
                log?.Add(searchMessage);

                if (hits.Length == 0)
                {
                    return new List<Document>();
                }


                var result = new List<Document>();
                // Stored documents are loaded in hit order; cancellation stops the loading and
                // returns the documents loaded so far, still in sorted order.
                foreach (var hit in hits)
                {
                    if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
                    {
                        break;
                    }

                    var document = searcher.Doc(hit.Doc);
                    result.Add(document);
                }

                // The elapsed time here also covers document loading and is written without number
                // formatting.
                var resultMessage = _xx_xx__x_____x___xxx_x("", "B±-'»Ù\u00A0íb") + queryText +
                                _xx_xx__x_____x___xxx_x("&+}\u007F\0TKTN \"q,&\u0016\u0008T", "W<>2óÌ6") + $"{scope}" +
                                _xx_xx__x_____x___xxx_x("ë´«\u008F\u008AÎ\u009D\u0095px2zOJ^YY7/5x6\u0008M", "\u009B²Á»\u00AD°hÛ+Ù") + $"{stopwatch.ElapsedMilliseconds}" +
                                _xx_xx__x_____x___xxx_x("", "æ¤ÝÎ") + $"{hits.Length}" +
                                _xx_xx__x_____x___xxx_x("\u0014S+=#y", "ðóçg£");
                ____xxx_x_x___x_x_xx_x._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(resultMessage), 1245);
                log?.Add(resultMessage);

                return result;
            }
            finally
            {
                // Each Acquire is paired with exactly one Release here. The classic-only retry
                // acquires and releases its own searcher while this one is still held.
                _x__x__xx_x_xx_x___xx__.Release(searcher);
            }
        }
    }
}
