/*
 * Runs text and id searches against a Lucene index and loads the matching stored documents.
 * SearchDocuments builds a query from the user's text by OR-ing a multi-field standard parse, an
 * optional fuzzy parse and a classic parse, falling back to simpler parses when parsing throws. It
 * then ANDs in id filters and an optional standard-item restriction, and runs a sorted, pageable
 * search. SearchById follows the same acquire, search, load and release path for a single id term.
 * Both add to the shared freeSize and totalSize timing counters and write summaries to the logger
 * and to an optional caller-supplied log list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.QueryParsers.Flexible.Standard;
using Lucene.Net.QueryParsers.Flexible.Standard.Config;
using Lucene.Net.Search;
using Lucene.Net.Util;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Model;
using Document = Lucene.Net.Documents.Document;

namespace WelreLio.AccessFilters.Retention
{
    public partial class LuceneSearcher : ISearcher, IDisposable
    {
        /// <summary>
        /// Returns at most maxResults documents for one page; after carries the last hit of the
        /// previous page in and this page's last hit out. It returns an empty list when maxResults
        /// is not positive, when cancelled before the query is built, or when there are no hits. It
        /// calls itself with classicOnly set when the combined query has too many clauses.
        /// </summary>
        private List<Document> SearchDocuments(
            string queryText,
            int maxResults,
            ref ScoreDoc? after,
            Guid? requiredId,
            List<Guid>? excludedIds,
            List<Guid>? anyOfIds,
            List<string>? log,
            FieldGroup fieldGroup,
            bool restrictToStandardItems,
            CancellationTokenSource? cancellation,
            bool classicOnly = false)
        {
            // Checked before Acquire, so this early return holds no searcher that would need
            // releasing.
            if (maxResults <= 0)
                return new List<Document>();
            // Paired with Release in the finally block, so every return path gives the searcher
            // back, including the recursive retry (which acquires its own).
            var searcher = searcherManager.Acquire();
            try
            {
                if (cancellation?.IsCancellationRequested == true)
                    return new List<Document>();
                Query? query = null;
                StandardQueryParser? standardParser = null;
                Query? classicQuery = null;
                QueryParser? classicParser = null;
                // With empty text no parsing happens, and the query is built only from the id and
                // restriction clauses below.
                if (!string.IsNullOrEmpty(queryText))
                {
                    // Three variants of the text are built: plain and fuzzy (second argument true)
                    // for the standard parser, and an escaped form for the classic parser. The
                    // last argument is the negation of restrictToStandardItems.
                    var standardText = Search(queryText,
                        false,
                        !restrictToStandardItems);
                    var fuzzyText = Search(queryText,
                        true,
                        !restrictToStandardItems);
                    var classicText = Search(EscapeTerm(queryText, false),
                        false,
                        !restrictToStandardItems);
                    var matches = PathRegex.Matches(classicText);
                    // Matches are replaced from last to first, so the indices of earlier matches
                    // stay valid even if lowercasing changes a match's length; e.g. with matches
                    // at 3 and 10, rewriting at 10 first leaves 3 untouched.
                    for (int i = matches.Count - 1; i >= 0; i--)
                    {
                        var match = matches[i];
                        // Keeps the text before the match, inserts the lowercased match, then
                        // appends everything after it.
                        classicText = classicText.Remove(match.Index)
                            + match.Value.ToLowerInvariant()
                            + classicText.Substring(match.Index + match.Length);
                    }
                    // Unqualified classic terms go to TextFieldName, and AND makes every term
                    // without an explicit operator required.
                    classicParser = new QueryParser(LuceneVersion.LUCENE_48, TextFieldName, analyzer)
                    {
                        DefaultOperator = Operator.AND,
                    };
                    // In classic-only mode no standard parser or field setup is created.
                    if (!classicOnly)
                    {
                        standardParser = new StandardQueryParser(analyzer)
                        {
                            DefaultOperator = StandardQueryConfigHandler.Operator.AND
                        };
                        // Selects the fields an unqualified term is expanded across; any
                        // FieldGroup value not listed gets the union of all these fields plus
                        // DefaultField.
                        string[] fields = fieldGroup switch
                        {
                            FieldGroup.Text
                                    => new[]
                                    {
                                        ContentFieldName,
                                        TextFieldName,
                                        BoostMarker,
                                        FuzzyMarker,
                                        TermSeparator,
                                        ModifierSuffix
                                    },
                            FieldGroup.Properties
                                => new[]
                                {
                                    BoostMarker,
                                    FuzzyMarker,
                                    TermSeparator,
                                    NotOperator,
                                    AndOperator,
                                },
                            FieldGroup.TextAndProperties
                                    => new[]
                                    {
                                        ContentFieldName,
                                        TextFieldName,
                                        BoostMarker,
                                        FuzzyMarker,
                                        TermSeparator,
                                        ModifierSuffix,
                                        NotOperator,
                                        AndOperator
                                    },
                            FieldGroup.DefaultOnly
                                => new[]
                                {
                                      DefaultField
                                },
                            _ =>
                                    new[]
                                    {
                                        ContentFieldName,
                                        TextFieldName,
                                        BoostMarker,
                                        FuzzyMarker,
                                        TermSeparator,
                                        ModifierSuffix,
                                        NotOperator,
                                        AndOperator,
                                        DefaultField
                                    },
                        };
                        // With multi-fields set, each bare term becomes one clause per listed
                        // field, so larger groups produce more clauses.
                        standardParser.SetMultiFields(fields);
                        // Lucene numeric range queries only match when their precision step equals
                        // the one used when the numeric fields were indexed.
                        var precisionStep = 4;
                        // Numbers in query text are parsed with the current thread culture, so a
                        // decimal separator follows that culture.
                        var numberFormat = new NumberFormatAdapter(NumberFormatInfo.CurrentInfo);
                        NumericConfig int64Config = new NumericConfig(precisionStep, numberFormat, NumericType.INT64);
                        NumericConfig int32Config = new NumericConfig(precisionStep, numberFormat, NumericType.INT32);
                        // Marks these fields as numeric, so range syntax on them becomes numeric
                        // range queries: two as 64-bit and three as 32-bit values. GroupOpen is
                        // also queried as a 32-bit range in the restriction below.
                        Dictionary<string, NumericConfig> numericConfigs = new()
                        {
                            { WildcardMarker, int64Config },
                            { ProximityMarker, int64Config },
                            { GroupOpen, int32Config },
                            { QuoteMarker, int32Config },
                            { EscapeChar, int32Config },
                        };
                        standardParser.NumericConfigMap = numericConfigs;
                    }
                    try
                    {
                        if (!classicOnly)
                        {
                            // The default field argument is null because the multi-fields set
                            // above supply the fields.
                            query = standardParser.Parse(standardText, null);
                            // The fuzzy parse is added only when its text differs, so an identical
                            // clause is not duplicated.
                            if (fuzzyText != standardText)
                            {
                                Query fuzzQuery = standardParser.Parse(fuzzyText, null);
                                // SHOULD on both sides means a document matching either parse is
                                // returned, and matching both raises its score.
                                query = query == null
                                     ? fuzzQuery
                                     : new BooleanQuery()
                                     {
                                         { query, Occur.SHOULD },
                                         { fuzzQuery, Occur.SHOULD }
                                     };
                            }
                        }

                        // The classic parse is always OR-ed in, so in classic-only mode it becomes
                        // the whole text query.
                        classicQuery = classicParser.Parse(classicText);
                        query = query == null
                             ? classicQuery
                             : new BooleanQuery()
                             {
                                 { query, Occur.SHOULD },
                                 { classicQuery, Occur.SHOULD }
                             };
                    }
                    catch (Exception ex)
                    {
                        // First fallback: both parsers reparse the escaped classic text, and the
                        // raw and fuzzy variants are abandoned.
                        try
                        {
                            if (!classicOnly)
                            {
                                query = standardParser.Parse(classicText, null);
                            }
                            classicQuery = classicParser.Parse(classicText);
                            query = query == null
                                ? classicQuery
                                : new BooleanQuery()
                                {
                                    { query, Occur.SHOULD },
                                    { classicQuery, Occur.SHOULD }
                                };
                        }
                        catch (Exception)
                        {
                            // Last resort: special characters and excluded terms are stripped. The
                            // original text, the reduced text and the first exception's message
                            // are logged, and an empty result gives an empty list.
                            var reducedText = RemoveStopWords(queryText);
                            logger.Info(MessageFormatter.Format($"{DecodeString("Óëãëú\u0086ÈÌØ§¹¤¾±\u008BÌ\u009C\u0094\"hdc{H\\G\u001A5'o%8\u0005\u0019\u0011\u0011\u00A0ááç¼ÒßÔÊÆæï", "\u00AFÐÔÝÕéÆïâº\u008BÇÑ~")}{queryText}{DecodeString(":1\u0006~]V2%917\0\u0008S\u000Eî¨\u00AD", "Úø9ó\u009EÞÎé¯Þ\u0091Â*")}{reducedText}{DecodeString("ÎÝÚ", "\u0083ÚÐÄÓå\u0006Àø")}{ex.Message}"), 1037);
                            if (string.IsNullOrWhiteSpace(reducedText))
                                return new List<Document>();
                            query = standardParser.Parse(reducedText, null);
                        }
                    }
                }
                // The required id is a MUST clause on the EscapeMarker field. ConstantScoreQuery
                // keeps it from changing relevance ranking, so scores still come only from the
                // text query.
                if (requiredId != null)
                {
                    var idQuery = new ConstantScoreQuery(new TermQuery(
                        new Term(EscapeMarker, requiredId.ToString())));
                    query = query is null ? new BooleanQuery() { { idQuery, Occur.MUST } }
                        : new BooleanQuery { { query, Occur.MUST }, { idQuery, Occur.MUST } };
                }

                // The ids go in as SHOULD clauses of an inner query that is itself a MUST, so a
                // document must carry at least one of them. A long id list adds one clause per id,
                // which can raise the TooManyClausesException handled below.
                if (anyOfIds?.Count > 0)
                {
                    var anyOfQuery = new BooleanQuery();
                    foreach (var id in anyOfIds)
                    {
                        var idQuery = new ConstantScoreQuery(new TermQuery(
                            new Term(EscapeMarker, id.ToString())));
                        anyOfQuery.Add(idQuery, Occur.SHOULD);
                    }
                    query = query is null ? new BooleanQuery { { anyOfQuery, Occur.MUST } }
                        : new BooleanQuery { { query, Occur.MUST }, { anyOfQuery, Occur.MUST } };
                }

                // Each excluded id becomes a MUST_NOT clause beside the existing query, which is
                // kept as a MUST clause.
                if (excludedIds?.Count > 0)
                {
                    var excluding = query is null ? new BooleanQuery() : new BooleanQuery { { query, Occur.MUST } };
                    foreach (var id in excludedIds)
                    {
                        var idQuery = new ConstantScoreQuery(new TermQuery(
                            new Term(EscapeMarker, id.ToString())));
                        excluding.Add(idQuery, Occur.MUST_NOT);
                    }
                    query = excluding;
                }

                // Both ranges have equal inclusive bounds, so they are exact-match filters:
                // AppDataFolder must equal the standard context value and GroupOpen the normal
                // kind value.
                if (restrictToStandardItems)
                {
                    var restricted = query is null ? new BooleanQuery() : new BooleanQuery { { query, Occur.MUST } };
                    var contextQuery = new ConstantScoreQuery(NumericRangeQuery.NewInt32Range(AppDataFolder,
                        DictionaryExtensions.ToInt32(PrecisionLevel.ItemContext.Standard),
                        DictionaryExtensions.ToInt32(PrecisionLevel.ItemContext.Standard),
                        true, true));
                    restricted.Add(contextQuery, Occur.MUST);

                    var kindQuery = new ConstantScoreQuery(NumericRangeQuery.NewInt32Range(GroupOpen,
                        DictionaryExtensions.ToInt32(PrecisionLevel.ItemKind.Normal),
                        DictionaryExtensions.ToInt32(PrecisionLevel.ItemKind.Normal),
                        true, true));
                    restricted.Add(kindQuery, Occur.MUST);
                    query = restricted;
                }

                // The stopwatch keeps running through document loading, so the load summary's time
                // includes the search time.
                var stopwatch = Stopwatch.StartNew();
                // Sorting by score, then DefaultSearchField ascending, then reversed doc id gives
                // every hit a fixed position. SearchAfter needs that order to continue a page
                // without skipping or repeating hits.
                var docOrder = new SortField(null, SortFieldType.DOC, true);
                var sort = new Sort(new[]{
                    SortField.FIELD_SCORE,
                    new SortField(DefaultSearchField, SortFieldType.STRING),
                    docOrder
                });

                ScoreDoc[] hits = Array.Empty<ScoreDoc>();
                try
                {
                    // A null after means the first page; otherwise the search resumes after the
                    // given hit with the same sort.
                    hits = after == null
                        ? searcher.Search(query, maxResults, sort).ScoreDocs
                        : searcher.SearchAfter(after, query, maxResults, sort).ScoreDocs;
                    // Set to null when the page is empty.
                    after = hits.LastOrDefault();
                }
                catch (BooleanQuery.TooManyClausesException ex)
                {
                    // Rethrowing in classic-only mode stops the recursion after one retry.
                    // Otherwise the whole search is retried without the per-field standard and
                    // fuzzy clauses, using the same paging position.
                    if (classicOnly)
                    {
                        throw;
                    }
                    logger.Warning(MessageFormatter.Format($"{DecodeString("å×Ð\u008B¬º¢¡\u0085\u0091\u0082\u008Dc~QcAL@CW*\"s-\t\r\u0001V\u000Cñîàà\u0080\u0085", "2\u0002g\u0016Û")}{queryText}{DecodeString("\u0096\u0086òÈ\u0011", "\u0083±°Óä_¬³\u00044")}{ex}"), 1100);
                    return SearchDocuments(queryText,
                        maxResults,
                        ref after,
                        requiredId,
                        excludedIds,
                        anyOfIds,
                        log,
                        fieldGroup,
                        restrictToStandardItems,
                        cancellation,
                        true);
                }
                // freeSize accumulates elapsed milliseconds and totalSize counts searches, so
                // together they give a total and a count. They are updated only while the searcher
                // is not disposed.
                if (!isDisposed)
                {
                    freeSize += stopwatch.ElapsedMilliseconds;
                    totalSize++;
                }
                // The summary carries the query text, elapsed milliseconds and hit count, and goes
                // both to the logger and to the caller's list.
                var searchSummary = $"{DecodeString("C\u007FlzTCUWb:56,\u0006\u0004S\u001Cîú¯çèÁÙË\u0099â", "\u008B8\u001F'\u00ADP")}{queryText}{DecodeString("GF÷âò½\u008FÑ¯uÖÊe²", "æç\u0013_l\u0012¤")}{stopwatch.ElapsedMilliseconds}{DecodeString("Ö\u0090v,dsU@\u000F", "ú¤\u0082Ô¹ÚÇ\u0019ò")}{hits.Length}{DecodeString("¾ÍÅÇÉï", "^\u0095ôµ¦\u0083~ðïg")}";
                logger.Info(MessageFormatter.Format(searchSummary), 1111);

                log?.Add(searchSummary);

                if (hits.Length == 0)
                {
                    return new List<Document>();
                }

                var documents = new List<Document>();
                foreach (var hit in hits)
                {
                    // Cancellation is checked per document, so a cancelled call returns the
                    // documents loaded so far rather than an empty list.
                    if (cancellation?.IsCancellationRequested == true)
                        break;
                    // Doc ids belong to this searcher's reader, so stored fields must be loaded
                    // here, before the finally block releases it.
                    var document = searcher.Doc(hit.Doc);
                    documents.Add(document);
                }
                var loadSummary = $"{DecodeString("3\u001Eöýùùù\u0085ÈÜÙ´¥ª¸©\u0097Ë\u0094\u0096s(~cxVR\u0012\u001B", "\u009DÌ1Ø\u001D0")}{queryText}{DecodeString("sx9\u0014\u0002\u0019[êàää¾ÆÃÞÊ\u00AD\u00AD»³¹Ä\u0082\u009CÙ", "t\u0091Ç\u0083^æ")}{stopwatch.ElapsedMilliseconds}{DecodeString(",~i\u0001_FBUd", "Z©\u009Djù\u0015(")}{hits.Length}{DecodeString("Ë\u009A\u0090u{!", "çp\u001E+í½")}";
                logger.Info(MessageFormatter.Format(loadSummary), 1129);

                log?.Add(loadSummary);

                return documents;
            }
            finally
            {
                searcherManager.Release(searcher);
            }
        }
        /// <summary>
        /// Looks up documents by one id term with no paging. Unlike SearchDocuments it updates the
        /// timing counters whether or not the searcher is disposed.
        /// </summary>
        private List<Document> SearchById(Guid id, int maxResults, List<string>? log, CancellationTokenSource? cancellation)
        {
            var searcher = searcherManager.Acquire();
            try
            {
                if (cancellation?.IsCancellationRequested == true)
                    return new List<Document>();
                ConstantScoreQuery idQuery = new ConstantScoreQuery(new TermQuery(
                    new Term(EscapeMarker, id.ToString())));

                Query query = new BooleanQuery { { idQuery, Occur.MUST } };
                var stopwatch = Stopwatch.StartNew();
                var docOrder = new SortField(null, SortFieldType.DOC, true);
                // Score is left out of the sort because the constant-score id clause gives every
                // hit the same score.
                var sort = new Sort(new[]{
                    new SortField(DefaultSearchField, SortFieldType.STRING),
                    docOrder
                });


                // Returns only the first maxResults hits in sort order.
                var hits = searcher.Search(query, maxResults, sort).ScoreDocs;
                freeSize += stopwatch.ElapsedMilliseconds;
                totalSize++;
                var searchSummary = $"{DecodeString("\u0005\u009C\u0088íÄî", ",\u0019ß/\u00101ÐJ")}{id}{DecodeString("ëÞÈíË\n", "ÀÅ£\u008C\u0082¿Ø\u0018")}{stopwatch.ElapsedMilliseconds}{DecodeString("\"dc7iLX[\u001A", "j\u0011V0ó\u0006·bº")}{hits.Length}{DecodeString("ö§¥·¿¦", "Öú\u001Bè¼í[\u008F^\u001B-")}";
                logger.Info(MessageFormatter.Format(searchSummary), 1167);
                log?.Add(searchSummary);
                if (hits.Length == 0)
                {
                    return new List<Document>();
                }
                var documents = new List<Document>();
                // As in SearchDocuments, cancellation stops loading partway and returns what was
                // loaded so far.
                foreach (var hit in hits)
                {
                    if (cancellation?.IsCancellationRequested == true)
                        break;
                    var document = searcher.Doc(hit.Doc);
                    documents.Add(document);
                }
                var loadSummary = $"{DecodeString("µ\u009Cu|fxz\u0004O]Z5*+;(\u0010J\u0017\n\u0010ë\u00ADüòÖÚ\u0090ÑÑ·ì´¿\u0095È\u008E\u009A\u0091%e}:CZN_Sd", "ã\u001Aõþ½â\u009F{êK\u00955l¨")}{id}{DecodeString("³¥Ú×¬´µÉÎÝÜñçñë¬©\u00AD¾£\u00857çü", "ïÇÓ¿ÏæÉÔú\u0085¤")}{stopwatch.ElapsedMilliseconds}{DecodeString("÷)ñð¿á«Ü6", "²é5\u007FÅ»r")}{hits.Length}{DecodeString("\u009C«£¥«ñ", "Åº\u00066ó\u0090\r1")}";
                logger.Info(MessageFormatter.Format(loadSummary), 1185);
                log?.Add(loadSummary);
                return documents;
            }
            finally
            {
                searcherManager.Release(searcher);
            }
        }

        /// <summary>
        /// Replaces each character in SpecialChars with a space, splits on spaces dropping empty
        /// pieces, and skips words found in ExcludedTerms. The remaining words are joined with a
        /// separator and trimmed. For example, if '+' is special, "a+b" splits into "a" and "b".
        /// </summary>
        private string RemoveStopWords(
            string? text)
        {
            foreach (var specialChar in SpecialChars)
            {
                text = text?.Replace(specialChar, ' ');
            }
            var words = text?.Split(
                new[] { ' ' },
                StringSplitOptions.RemoveEmptyEntries);
            var builder = new StringBuilder();
            foreach (var word in words)
            {
                if (ExcludedTerms.Contains(word))
                    continue;

                builder.Append($"{word}{DecodeString("Â", "\u009FÖ.>:\u0087;AÝ©")}");
            }
            // Trim drops whitespace at both ends. A result that is empty or all whitespace makes
            // the caller return no documents.
            return builder.ToString().Trim();
        }
        /// <summary>
        /// Public escaping entry point: it passes true as EscapeTerm's second argument, whereas
        /// SearchDocuments passes false when building the classic text.
        /// </summary>
        public string SearchText(string text)
        {
            return EscapeTerm(text, true);
        }
    }
}
