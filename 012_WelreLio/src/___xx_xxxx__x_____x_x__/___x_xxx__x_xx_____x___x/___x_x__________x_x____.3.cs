/*
 * Runs Lucene searches for the searcher class and returns stored documents. The free-text method
 * first parses several prepared forms of the text. It uses a StandardQueryParser over a
 * mode-dependent field list and a classic QueryParser, and it ORs their results. If parsing
 * throws, it falls back to escaped text and then to stripped text. It then adds ID and flag
 * filters as required clauses and runs a sorted, optionally paged search; the ID method runs a
 * single required ID match. Both methods acquire an IndexSearcher, check cancellation, log timing
 * and hit counts into an optional message list, and release the searcher in a finally block.
 * Helpers escape or strip the special-character set.
 */
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.QueryParsers.Flexible.Standard;
using Lucene.Net.QueryParsers.Flexible.Standard.Config;
using Lucene.Net.Search;
using Lucene.Net.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio.___x___xxx_xx__x_x_xxx_x.___x_xxx__x_xx_____x___x;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;

namespace WelreLio.___xx_xxxx__x_____x_x__.___x_xxx__x_xx_____x___x
{
    public partial class ___x_x__________x_x____ : ISearcher, IDisposable
    {
        /// <summary>
        /// Returns up to the requested number of stored documents that match the text and filters.
        /// The ref ScoreDoc is the paging anchor on entry and holds the last returned hit on exit.
        /// The final bool marks the internal retry after too many clauses: that path leaves out the
        /// StandardQueryParser and rethrows instead of retrying again.
        /// </summary>
        private List<Document> _xx__x_x____xxxx_x_xx_(string _xx_xx____x____xx_x,
                                                      int _xx_x____xx_____x__x__x,
                                                      ref ScoreDoc __x____xx_xx_x_xxx__,
                                                      Guid? _xx_x_xxx_x_x__xxx__xxx_,
                                                      List<Guid> __x_x_xxxxx_xxx____xx_xx,
                                                      List<Guid> _xxx_x_x_______x_x__x,
                                                      List<string> _xxxxx__x___xxx__xx_x_x_,
                                                      __xxxx__x_xx_x__xx__xx _x__xx_xxx_xx_xx___x_x__,
                                                      bool _______xx_x_x____xx_xx,
                                                      CancellationTokenSource _x_xx__xxxx_xx____xx___,
                                                      bool ____x___xx__xx_x_xx_xx = false)
        {
            // The searcher source field must be set before any search. The assert only fires in
            // debug builds, so a release build fails at Acquire instead.
            Debug.Assert(_x_xx_x__xx__xxxx_xx__x != null);

            // A zero or negative count returns an empty list before a searcher is acquired. No
            // Release is owed, and the ref anchor is left unchanged.
            if (_xx_x____xx_____x__x__x <= 0)
            {
                return new List<Document>();
            }

            // The searcher is acquired outside the try, so the finally only releases one that was
            // really obtained. Every return below, including the recursive retry, passes through
            // that release.
            IndexSearcher _xx_x__x__xxx__x__x__x = _x_xx_x__xx__xxxx_xx__x.Acquire();

            try
            {
                // Cancellation is checked once before the query is built and again per hit while
                // documents load. The search call itself is not interrupted.
                if (_x_xx__xxxx_xx____xx___ != null && _x_xx__xxxx_xx____xx___.IsCancellationRequested)
                {
                    return new List<Document>();
                }

                // Accumulates the combined query. It stays null when the text is empty, and each
                // filter below either starts a new BooleanQuery from it or wraps it as a MUST
                // clause.
                Query _x_xx___xx_xxxx = null;
                // Created only on the first attempt, so it stays null in the retry path.
                StandardQueryParser _xx_x___x______x__ = null;
                Query _xx__x__x_x_xxxx_x = null;
                QueryParser _xx_x_x__xxxx_x_x__x_x = null;

                // Null or empty text skips parsing entirely, so the result then depends only on
                // the ID and flag filters below.
                if (!String.IsNullOrEmpty(_xx_xx____x____xx_x))
                {
                    // Three forms of the text are prepared. Two differ only in the second argument
                    // and feed the StandardQueryParser. The third starts from the
                    // backslash-escaped text and feeds the classic parser. All three receive the
                    // negated flag as their third argument.
                    string _xx___x_x_x_x_xxx_x =
                        __x__xx__xx_x__xxxx_x__x(_xx_xx____x____xx_x, false, !_______xx_x_x____xx_xx);

                    string _x_x_x_x__xx_xx_x_xx_ =
                        __x__xx__xx_x__xxxx_x__x(_xx_xx____x____xx_x, true, !_______xx_x_x____xx_xx);

                    string _xx_xx_x_xxxxxxx_xxx =
                        __x__xx__xx_x__xxxx_x__x(_x__x_xxx__xxx_______x__(_xx_xx____x____xx_x, false),
                                                  false,
                                                  !_______xx_x_x____xx_xx);

                    // The regex field is matched against the escaped form, and each match is then
                    // lower-cased in place.
                    MatchCollection _x_x__x_x_x_xx_x_xx_ =
                        ___x_x__x______x_x__xx_x.Matches(_xx_xx_x_xxxxxxx_xxx);

                    // Matches are rewritten from last to first, so splicing one match never shifts
                    // the Index of a match still waiting to be processed.
                    for (int _x_xx_x_xxx_x_xx_x_x_ = _x_x__x_x_x_xx_x_xx_.Count - 1;
                            _x_xx_x_xxx_x_xx_x_x_ >= 0;
                                --_x_xx_x_xxx_x_xx_x_x_)
                    {
                        Match _____xx_x__xxxx_x_x_x_x = _x_x__x_x_x_xx_x_xx_[_x_xx_x_xxx_x_xx_x_x_];

                        // Rebuilds the string as the text before the match, the lower-cased match,
                        // and the text after it. For example, a match "ABC" at index 4 in "foo ABC
                        // bar" gives "foo abc bar".
                        _xx_xx_x_xxxxxxx_xxx = _xx_xx_x_xxxxxxx_xxx.Remove(_____xx_x__xxxx_x_x_x_x.Index)
                                                                 + _____xx_x__xxxx_x_x_x_x.Value.ToLowerInvariant()
                                                                 + _xx_xx_x_xxxxxxx_xxx.Substring(
                                                                            _____xx_x__xxxx_x_x_x_x.Index
                                                                               + _____xx_x__xxxx_x_x_x_x.Length);
                    }

                    // The classic parser searches one default field with the shared analyzer. Its
                    // AND default means every unqualified term of the escaped text must match.
                    var _xx_x_x__xxxx_x_x__x = new QueryParser(LuceneVersion.LUCENE_48,
                                                                _xxx_x___xxxxx_xx__x_x__,
                                                                ___xxxxx_x_x__x_x___x_x_)
                    {
                        DefaultOperator = Operator.AND
                    };

                    _xx_x_x__xxxx_x_x__x_x = _xx_x_x__xxxx_x_x__x;

                    // The StandardQueryParser is configured only on the first attempt. In the
                    // retry path the text clause comes from the classic parser alone.
                    if (!____x___xx__xx_x_xx_xx)
                    {
                        // Unlike the classic parser, this one ORs its terms, and it searches
                        // across the field list chosen by the mode.
                        _xx_x___x______x__ = new StandardQueryParser(___xxxxx_x_x__x_x___x_x_)
                        {
                            DefaultOperator = StandardQueryConfigHandler.Operator.OR
                        };

                        string[] _xxx_x_x__x_xx_______xx;

                        // The mode picks the field list. Two cases share a base of six fields, and
                        // one of them adds two more. One case searches a single field alone. The
                        // remaining named case and any other value search all nine fields.
                        switch (_x__xx_xxx_xx_xx___x_x__)
                        {
                            case __xxxx__x_xx_x__xx__xx.____xx_xx_xxxxxxxx____x_:
                                _xxx_x_x__x_xx_______xx = new[]
                                {
                                    _xxxxxxx_x_x_______xxx,
                                    _xxx_x___xxxxx_xx__x_x__,
                                    _x_xx__x__x______x_x____,
                                    _xx__xxxx__x____x_x,
                                    _x_x_xxxxx_x_xx_xx_x__xx,
                                    _x___x__x_x__x_x_xx_x_x,
                                };
                                break;

                            case __xxxx__x_xx_x__xx__xx._x_xxx_x_xx_xxxxxx__xxx:
                                _xxx_x_x__x_xx_______xx = new[]
                                {
                                    _xxxxxxx_x_x_______xxx,
                                    _xxx_x___xxxxx_xx__x_x__,
                                    _x_xx__x__x______x_x____,
                                    _xx__xxxx__x____x_x,
                                    _x_x_xxxxx_x_xx_xx_x__xx,
                                    _x___x__x_x__x_x_xx_x_x,
                                    _x_x_xx_x_xx_x__xx_xxx_x,
                                    __x_xxxx___x__x_xxx__x_,
                                };
                                break;

                            // This list holds only the field that the widest list appends last.
                            case __xxxx__x_xx_x__xx__xx._x_x_x____xxxx_xxxx_____:
                                _xxx_x_x__x_xx_______xx = new[]
                                {
                                    _xxxxx_xx___x__x___xx__x,
                                };
                                break;

                            // Unrecognised mode values fall through to the widest field list.
                            case __xxxx__x_xx_x__xx__xx._x_x_x_xx_x____xxx____x:
                            default:
                                _xxx_x_x__x_xx_______xx = new[]
                                {
                                    _xxxxxxx_x_x_______xxx,
                                    _xxx_x___xxxxx_xx__x_x__,
                                    _x_xx__x__x______x_x____,
                                    _xx__xxxx__x____x_x,
                                    _x_x_xxxxx_x_xx_xx_x__xx,
                                    _x___x__x_x__x_x_xx_x_x,
                                    _x_x_xx_x_xx_x__xx_xxx_x,
                                    __x_xxxx___x__x_xxx__x_,
                                    _xxxxx_xx___x__x___xx__x,
                                };
                                break;
                        }

                        // These are the fields searched when a query term names none, which is why
                        // Parse below is given a null default field.
                        _xx_x___x______x__.SetMultiFields(_xxx_x_x__x_xx_______xx);

                        // Both numeric configurations use precision step 4. Range queries on these
                        // fields only find the right terms if the fields were indexed with the
                        // same step.
                        const int __xx_x_x_x_xx_x_ = 4;

                        // The number format for numeric values in query text is built from the
                        // current culture's NumberFormatInfo.
                        var _xx_x__xx_xx___xxxxxxx___x_ =
                                                    new _x__xx____xx__x__xxx__xx(System.Globalization
                                                               .NumberFormatInfo.CurrentInfo);

                        // The 64-bit configuration is shared by two fields.
                        var _xxx_x__x___xxxx_xx_ = new NumericConfig(__xx_x_x_x_xx_x_, _xx_x__xx_xx___xxxxxxx___x_,
                                                                  NumericType.INT64);

                        // The 32-bit configuration is shared by three fields, one of which is also
                        // the field used by the flag filter below.
                        var _xxxxxxxx_x_xx____xxx___ = new NumericConfig(__xx_x_x_x_xx_x_,
                                                          _xx_x__xx_xx___xxxxxxx___x_,
                                                          NumericType.INT32);

                        // Without an entry here, a range on one of these fields in the query text
                        // would be parsed as a plain term range and would not match numerically
                        // indexed values.
                        _xx_x___x______x__.NumericConfigMap =
                                           new Dictionary<string, NumericConfig>
                                           {
                                               {
                                                   _x_xxx__xx_x___xx__x_,
                                                   _xxx_x__x___xxxx_xx_
                                               },
                                               {
                                                   _x_xxx_xxxx__xx_x_x___,
                                                   _xxx_x__x___xxxx_xx_
                                               },
                                               {
                                                   _xxxx___x_xxx___xxx_x__x,
                                                   _xxxxxxxx_x_xx____xxx___
                                               },
                                               {
                                                   __xxxxxx___xxx_x_x_x_x,
                                                   _xxxxxxxx_x_xx____xxx___
                                               },
                                               {
                                                   __x___x__x__x_xx___x_x,
                                                   _xxxxxxxx_x_xx____xxx___
                                               },
                                           };
                    }

                    // Parse attempts escalate: first the prepared forms, then the escaped form for
                    // both parsers, then stripped text for the standard parser only. Each level
                    // runs only if the previous one threw.
                    try
                    {
                        if (!____x___xx__xx_x_xx_xx)
                        {
                            // The null default field relies on the multi-field list set above.
                            _x_xx___xx_xxxx = _xx_x___x______x__.Parse(_xx___x_x_x_x_xxx_x, null);

                            // The second standard form is parsed only when it differs from the
                            // first, which avoids a duplicate clause.
                            if (_x_x_x_x__xx_xx_x_xx_ != _xx___x_x_x_x_xxx_x)
                            {
                                Query _x_x_xx______xxxx_ = _xx_x___x______x__.Parse(_x_x_x_x__xx_xx_x_xx_, null);

                                // Two SHOULD clauses let a document match through either form, and
                                // documents that match both score higher.
                                _x_xx___xx_xxxx = _x_xx___xx_xxxx == null
                                                      ? _x_x_xx______xxxx_
                                                      : new BooleanQuery
                                                        {
                                                            { _x_xx___xx_xxxx, Occur.SHOULD },
                                                            { _x_x_xx______xxxx_, Occur.SHOULD },
                                                        };
                            }
                        }

                        // The classic parse runs on both paths, so in the retry path it is the
                        // only text clause.
                        _xx__x__x_x_xxxx_x = _xx_x_x__xxxx_x_x__x_x.Parse(_xx_xx_x_xxxxxxx_xxx);

                        _x_xx___xx_xxxx = _x_xx___xx_xxxx == null
                                              ? _xx__x__x_x_xxxx_x
                                              : new BooleanQuery
                                                {
                                                    { _x_xx___xx_xxxx, Occur.SHOULD },
                                                    { _xx__x__x_x_xxxx_x, Occur.SHOULD },
                                                };
                    }
                    catch (Exception _xx_x_xx___x_x__xx_x)
                    {
                        // The second attempt discards any partial result from the first and
                        // rebuilds both queries from the escaped, lower-cased text.
                        try
                        {
                            if (!____x___xx__xx_x_xx_xx)
                            {
                                _x_xx___xx_xxxx = _xx_x___x______x__.Parse(_xx_xx_x_xxxxxxx_xxx, null);
                            }

                            _xx__x__x_x_xxxx_x = _xx_x_x__xxxx_x_x__x_x.Parse(_xx_xx_x_xxxxxxx_xxx);

                            _x_xx___xx_xxxx = _x_xx___xx_xxxx == null
                                                  ? _xx__x__x_x_xxxx_x
                                                  : new BooleanQuery
                                                    {
                                                        { _x_xx___xx_xxxx, Occur.SHOULD },
                                                        { _xx__x__x_x_xxxx_x, Occur.SHOULD },
                                                    };
                        }
                        catch (Exception)
                        {
                            // Strip special characters and stop words, then try again.

                            string _x_xxx_x_xxx_xxxxxxx =

                                _xx_xxxx_x____xxx_x_____(_xx_xx____x____xx_x);

                            // Logs the original text, the stripped text and the message of the
                            // first exception. The exception from the second attempt is dropped.
                            _x_x_x_____x____xx____xx._xx_x__xxxx_xx___x____xx(
                                    WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                                        __xx_x_xx_x__xx____x_x__("«bxb}?CUW^2=980E\u0003\u001DZàüûóðÔß\u0092Í¯ç½°½\u0091\u0089\u0099Øfh|5mVOCA\u001Fd", "2\u0083!%ÏHê")
                                        + _xx_xx____x____xx_x
                                        + __xx_x_xx_x__xx____x_x__(";\u000E\u0007}\\Q3&8>6\u0003\tT\u000Fí©²", "ÞW")
                                        + _x_xxx_x_xxx_xxxxxxx
                                        + __xx_x_xx_x__xx____x_x__("I\\Y", "\u008CÝ\u0011ïMªË!F")
                                        + _xx_x_xx___x_x__xx_x.Message));

                            // Nothing left to search for.

                            if (String.IsNullOrWhiteSpace(_x_xxx_x_xxx_xxxxxxx))
                            {
                                // This return also comes before any ID or flag filter is applied,
                                // so the filters are not searched on their own in this case.
                                return new List<Document>();
                            }

                            // The last attempt uses only the StandardQueryParser, so the result
                            // has no classic clause. An exception thrown here reaches the caller
                            // after the searcher is released.
                            _x_xx___xx_xxxx = _xx_x___x______x__.Parse(_x_xxx_x_xxx_xxxxxxx, null);
                        }
                    }
                } // End if not an empty query.

                // Filter by document ID if it was provided.
                if (_xx_x_xxx_x_x__xxx__xxx_.HasValue)
                {
                    // ConstantScoreQuery keeps the ID match from changing relevance scores.
                    // Guid.ToString gives the default hyphenated form, which has to equal the
                    // indexed term.
                    var _x_xx_xxx_x_x_xxx_xx_ = new ConstantScoreQuery(new TermQuery(
                                                    new Term(_x____x_____x__x_xx_x,
                                                             _xx_x_xxx_x_x__xxx__xxx_.ToString())));

                    // With no text query the ID filter becomes the whole query; otherwise both
                    // must match.
                    _x_xx___xx_xxxx = _x_xx___xx_xxxx == null
                                          ? new BooleanQuery(){ { _x_xx_xxx_x_x_xxx_xx_, Occur.MUST } }
                                          : new BooleanQuery()
                                            {
                                                { _x_xx___xx_xxxx, Occur.MUST },
                                                { _x_xx_xxx_x_x_xxx_xx_, Occur.MUST },
                                            };
                }

                // Restrict to the given document IDs.

                if (_xxx_x_x_______x_x__x?.Count > 0)
                {
                    // The allowed IDs are OR-ed inside one BooleanQuery, which is then required,
                    // so a document passes if it has any one of them.
                    var _xx_x___xx_xxx_x_x__xx_x = new BooleanQuery();
                    foreach (Guid _xxx__xx___x___x__xx_ in _xxx_x_x_______x_x__x)
                    {
                        ConstantScoreQuery _x_xx_x_x_____x_x__x_x_xx =
                                             new ConstantScoreQuery(
                                                 new TermQuery(
                                                     new Term(_x____x_____x__x_xx_x,
                                                                _xxx__xx___x___x__xx_.ToString())));

                        _xx_x___xx_xxx_x_x__xx_x.Add(_x_xx_x_x_____x_x__x_x_xx, Occur.SHOULD);
                    }

                    _x_xx___xx_xxxx = _x_xx___xx_xxxx == null
                                          ? new BooleanQuery(){ { _xx_x___xx_xxx_x_x__xx_x, Occur.MUST } }
                                          : new BooleanQuery
                                            {
                                                { _x_xx___xx_xxxx, Occur.MUST },
                                                { _xx_x___xx_xxx_x_x__xx_x, Occur.MUST },
                                            };
                }

                // Filter by excludable document IDs.

                if (__x_x_xxxxx_xxx____xx_xx?.Count > 0)
                {
                    // The current query becomes a MUST clause, and each excluded ID adds a
                    // MUST_NOT clause. A document is dropped if its ID equals any listed one.
                    BooleanQuery _x_xx_xxx_xxx_x__x___ =
                                        _x_xx___xx_xxxx == null
                                            ? new BooleanQuery()
                                            : new BooleanQuery(){ { _x_xx___xx_xxxx, Occur.MUST } };

                    foreach (Guid _______xxx_x_x_xxx__x__x_ in __x_x_xxxxx_xxx____xx_xx)
                    {
                        ConstantScoreQuery _x_xxxxxx_xx_xxx_x___x =
                                                new ConstantScoreQuery(
                                                        new TermQuery(
                                                            new Term(_x____x_____x__x_xx_x,
                                                                _______xxx_x_x_xxx__x__x_.ToString())));

                        _x_xx_xxx_xxx_x__x___.Add(_x_xxxxxx_xx_xxx_x___x, Occur.MUST_NOT);
                    }

                    _x_xx___xx_xxxx = _x_xx_xxx_xxx_x__x___;
                }

                // The flag adds two required exact-value filters on 32-bit numeric fields. Only
                // documents whose fields equal the converted values of Tag and of Public remain.
                if (_______xx_x_x____xx_xx)
                {
                    BooleanQuery _x_x_xxx_xx__x_xx_x =
                                        _x_xx___xx_xxxx == null
                                            ? new BooleanQuery()
                                            : new BooleanQuery{ { _x_xx___xx_xxxx, Occur.MUST } };

                    // A NumericRangeQuery whose lower and upper bounds are equal and inclusive is
                    // an exact match. For a converted value of 3 it matches only documents that
                    // store 3.
                    ConstantScoreQuery _x_xxxx_x_xx_xxx_ = new ConstantScoreQuery(

                                                            NumericRangeQuery.NewInt32Range(
                                                                ___x__x_xxx__xxxx_xx_x,
                                                                WelreLio.___x_xx_x___xx__x__x._xxxx_____x__x_x_xx_x___.__x_x__xx_xx___xxxxxxx__(
                                                                    WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx_xx_x___xxxx__x_x_.Tag),
                                                                WelreLio.___x_xx_x___xx__x__x._xxxx_____x__x_x_xx_x___.__x_x__xx_xx___xxxxxxx__(
                                                                    WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx_xx_x___xxxx__x_x_.Tag),
                                                                true,
                                                                true));

                    _x_x_xxx_xx__x_xx_x.Add(_x_xxxx_x_xx_xxx_, Occur.MUST);

                    ConstantScoreQuery _x_x_x_xxxx_xxxxx =
                                        new ConstantScoreQuery(
                                            NumericRangeQuery.NewInt32Range(
                                                    _xxxx___x_xxx___xxx_x__x,
                                                    WelreLio.___x_xx_x___xx__x__x._xxxx_____x__x_x_xx_x___.__x_x__xx_xx___xxxxxxx__(
                                                        WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxxxxxx__x__x_x__x__x__.Public),
                                                    WelreLio.___x_xx_x___xx__x__x._xxxx_____x__x_x_xx_x___.__x_x__xx_xx___xxxxxxx__(
                                                        WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxxxxxx__x__x_x__x__x__.Public),
                                                    true,
                                                    true));

                    _x_x_xxx_xx__x_xx_x.Add(_x_x_x_xxxx_xxxxx, Occur.MUST);

                    _x_xx___xx_xxxx = _x_x_xxx_xx__x_xx_x;
                }

                // The stopwatch starts just before the sort is built and the search runs. It keeps
                // running through document loading, so the second log reports the total time.
                Stopwatch _x_xxx_x_x_x_xxx__x = Stopwatch.StartNew();

                // Reverse index order: when score and the string field are tied, documents added
                // later to the index come first.
                SortField _x_xxxxx_xx_xx___xxxx =
                                            new SortField(null, SortFieldType.DOC, true);

                // Sort order is relevance score first, then the string field ascending, then
                // reverse document order as the final tie-breaker.
                var _xxx_x_xxx___x_xxx___xx =
                                  new Sort(

                                      SortField.FIELD_SCORE,

                                      new SortField(__x__x___x__x_xx_x__x__x,
                                                    SortFieldType.STRING),

                                      _x_xxxxx_xx_xx___xxxx);

                // Starts empty and is replaced by the search result. The retry path returns before
                // it is read.
                var _xx_xxx_x_xx__x_xx__x___ = new ScoreDoc[] { };

                // Actually runs the query.

                try
                {
                    // With no anchor this is the first page. Otherwise SearchAfter returns the
                    // hits that sort after the anchor, which must come from a search with the same
                    // query and sort.
                    _xx_xxx_x_xx__x_xx__x___ = __x____xx_xx_x_xxx__ == null
                                                   ? _xx_x__x__xxx__x__x__x.Search(_x_xx___xx_xxxx,
                                                                                  _xx_x____xx_____x__x__x,
                                                                                  _xxx_x_xxx___x_xxx___xx).ScoreDocs
                                                   : _xx_x__x__xxx__x__x__x.SearchAfter(__x____xx_xx_x_xxx__,
                                                                                              _x_xx___xx_xxxx,
                                                                                              _xx_x____xx_____x__x__x,
                                                                                              _xxx_x_xxx___x_xxx___xx)
                                                                            .ScoreDocs;

                    // LastOrDefault stores null when no hit came back, so the next call through
                    // the same ref starts again from the first page.
                    __x____xx_xx_x_xxx__ = _xx_xxx_x_xx__x_xx__x___.LastOrDefault();
                }
                catch (BooleanQuery.TooManyClausesException _xxxx_x_x_x_x_x_x_x_x)
                {
                    // The default limit is 1024 clauses. A query with a lot of escaped
                    // characters can exceed it.

                    if (____x___xx__xx_x_xx_xx)
                    {
                        // A second TooManyClausesException during the retry reaches the caller
                        // instead of recursing again.
                        throw;
                    }

                    _x_x_x_____x____xx____xx.________x_xxx___x__xxxxx(
                                  WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                                      __xx_x_xx_x__xx____x_x__("ÊÊÃþÛ¯±\u008Cº¼\u0091\u0098\u0097\u008ADplsmPB]W`0&02C\u001B\u0004\u001D\rÿ\u00AD¶", "ÎF*_")
                                      + _xx_xx____x____xx_x
                                      + __xx_x_xx_x__xx____x_x__("\u0087\u008CÄÛ²èª®\u00AD\u0085\u0085\u0096\u009Ce&/FxVM]K-. 2|\u0011\u000B\u0006X\u0011çàñ»ÍÇÜÎ\u009E¶©²¨\u0082\u0080ÁÖ¸}ovjUA@X\u0007d", "\u009Aà\u000B\u001F")
                                      + $"{_xxxx_x_x_x_x_x_x_x_x}"));

                    // Retries once with the final flag set, passing every argument and the same
                    // ref anchor through. The retry skips the multi-field StandardQueryParser,
                    // which expands each term across up to nine fields, so the query has fewer
                    // clauses.
                    return _xx__x_x____xxxx_x_xx_(_xx_xx____x____xx_x,
                                                                _xx_x____xx_____x__x__x,
                                                                ref __x____xx_xx_x_xxx__,
                                                                _xx_x_xxx_x_x__xxx__xxx_,
                                                                __x_x_xxxxx_xxx____xx_xx,
                                                                _xxx_x_x_______x_x__x,
                                                                _xxxxx__x___xxx__xx_x_x_,
                                                                _x__xx_xxx_xx_xx___x_x__,
                                                                _______xx_x_x____xx_xx,
                                                                _x_xx__xxxx_xx____xx___,
                                                                ____x___xx__xx_x_xx_xx: true);
                }


                // The counters are updated after the search but before documents load, so they
                // cover search time only. After a retry, only the retried call adds figures.
                if (!_x_x___x__x_xxx_x___xxxx)
                {
                    _xx_x__x_x_xxx_xxxxx_xx += _x_xxx_x_x_x_xxx__x.ElapsedMilliseconds;
                    _x_x____xx_x_xxxxxx_xxxx += 1;
                }

                // The first message reports the text, the milliseconds elapsed so far (search
                // only) and the number of hits.
                string _xx___x_x_x__x_xxxxx_ =
                                    __xx_x_xx_x__xx____x_x__("U_8V¤èþØæ¯d\u0012\t?σµĴÔ¾¹·u", ":v/ä_\u001D]\t36") + _xx_xx____x____xx_x
                                              + __xx_x_xx_x__xx____x_x__("çóäÑÄÖ×U!SÏùÂýyx", "VeøÙNì")
                                              + $"{_x_xxx_x_x_x_xxx__x.ElapsedMilliseconds}"
                                              + __xx_x_xx_x__xx____x_x__("Úoz0`wQD\u0013", "\rýõùÓ\u0096îe!\u008F")
                                              + $"{_xx_xxx_x_xx__x_xx__x___.Length}"
                                              + __xx_x_xx_x__xx____x_x__(" ogao\r", "6·Õ<D'ÀTMãä\u009C");

                _x_x_x_____x____xx____xx._xx_x__xxxx_xx___x____xx(
                                   WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xx___x_x_x__x_xxxxx_));

                // The message list is optional here. A null list only skips collection, and
                // logging still happens.
                _xxxxx__x___xxx__xx_x_x_?.Add(_xx___x_x_x__x_xxxxx_);

                // With no hits the method returns before any document is loaded. The anchor has
                // already been set to null.
                if (_xx_xxx_x_xx__x_xx__x___.Length == 0)
                {
                    return new List<Document>();
                }

                var _xxx_x_xx_xx_xx_x_____ = new List<Document>();

                // Documents load in sorted hit order. On cancellation the loop stops and returns
                // the documents loaded so far, while the anchor still points at the last hit of
                // the full page.
                foreach (ScoreDoc _x_x_x___x_xx_x__x__ in _xx_xxx_x_xx__x_xx__x___)
                {
                    if (_x_xx__xxxx_xx____xx___ != null && _x_xx__xxxx_xx____xx___.IsCancellationRequested)
                    {
                        break;
                    }

                    // Doc resolves an internal doc ID that is valid only for this acquired
                    // searcher, so loading must happen before Release.
                    Document _x__x_x__xx_xxxx_x = _xx_x__x__xxx__x__x__x.Doc(_x_x_x___x_xx_x__x__.Doc);

                    _xxx_x_xx_xx_xx_x_____.Add(_x__x_x__xx_xxxx_x);
                }

                // The second message repeats the text and hit count, with an elapsed time that now
                // includes document loading.
                string _x_xxx_xx___x_x_x_xxx_x =
                                     __xx_x_xx_x__xx____x_x__("9àøçóÏÏ\u008FÒÒ§¾¿¼\u008E\u0093\u009DÕ\u009Aky2hUB\\L\u001Ca", "ãÊ,£?\u0095ÒàB\nÊgdéQ") + _xx_xx____x____xx_x
                                                + __xx_x_xx_x__xx____x_x__("ÔÝc~|w\u0001@FBNd(=4\u0010\u000B\u000B\u0001\u0019çªøö¿", "¨ ´¸Ë¯&Kr")
                                                + $"{_x_xxx_x_x_x_xxx__x.ElapsedMilliseconds}"
                                                + __xx_x_xx_x__xx____x_x__("-yh\u0002^YCVe", "\u007FMLóW")
                                                + $"{_xx_xxx_x_xx__x_xx__x___.Length}"
                                                + __xx_x_xx_x__xx____x_x__("3rH\\\\\u0018", "");

                _x_x_x_____x____xx____xx._xx_x__xxxx_xx___x____xx(
                                   WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x_xxx_xx___x_x_x_xxx_x));

                _xxxxx__x___xxx__xx_x_x_?.Add(_x_xxx_xx___x_x_x_xxx_x);

                return _xxx_x_xx_xx_xx_x_____;
            } // End try.
            finally
            {
                // Releases the searcher on every exit after acquisition, including early returns,
                // the retry return and exceptions.
                _x_xx_x__xx__xxxx_xx__x.Release(_xx_x__x__xxx__x__x__x);
            }
        }

        /// <summary>
        /// Returns up to the given number of documents whose ID field holds the given Guid. It logs
        /// two timing messages and also adds them to the message list.
        /// </summary>
        private List<Document> __x_xx_x_xxx___x_x_x__xx(
                                              Guid _xx__x_xxxxxxxx_x__xxx_,
                                              int ____x____x_xx__x_______,
                                              List<string> ___xx_x_x_x__xx__xxxx,
                                              CancellationTokenSource _x____x_xx_x__x_xx__x_xx)
        {
            // Same precondition as the text search: the searcher source must be set.
            Debug.Assert(_x_xx_x__xx__xxxx_xx__x != null);

            IndexSearcher _xx_x__x__xxx__x__x__x = _x_xx_x__xx__xxxx_xx__x.Acquire();

            try
            {
                if (_x____x_xx_x__x_xx__x_xx != null && _x____x_xx_x__x_xx__x_xx.IsCancellationRequested)
                {
                    // Returns before any query is built, and the finally still releases the
                    // searcher.
                    return new List<Document>();
                }

                Query _x_xx___xx_xxxx = null;

                var _x_xx_xxx_x_x_xxx_xx_ =
                                new ConstantScoreQuery(new TermQuery(new Term(_x____x_____x__x_xx_x,
                                                                              _xx__x_xxxxxxxx_x__xxx_.ToString())));

                // The query starts null, so the conditional always takes the single-clause branch
                // and the query is just the required ID match.
                _x_xx___xx_xxxx = _x_xx___xx_xxxx == null
                                      ? new BooleanQuery(){{ _x_xx_xxx_x_x_xxx_xx_, Occur.MUST }}
                                      : new BooleanQuery{ { _x_xx___xx_xxxx, Occur.MUST }, { _x_xx_xxx_x_x_xxx_xx_, Occur.MUST } };

                var _x_xxx_x_x_x_xxx__x = Stopwatch.StartNew();

                // There is no score sort, because every hit scores the same under the
                // constant-score ID match. Order comes from the string field and then reverse
                // index order. With no paging anchor, only the first count hits are reachable.
                var _xx_xxx_x_xx__x_xx__x___ =
                     _xx_x__x__xxx__x__x__x.Search(_x_xx___xx_xxxx, ____x____x_xx__x_______,
                                                 new Sort(new SortField(__x__x___x__x_xx_x__x__x,
                                                                        SortFieldType.STRING),
                                                        new SortField(null, SortFieldType.DOC, true)))
                                           .ScoreDocs;

                // Unlike the text search, the timing totals are updated here without any guard.
                _xx_x__x_x_xxx_xxxxx_xx += _x_xxx_x_x_x_xxx__x.ElapsedMilliseconds;
                _x_x____xx_x_xxxxxx_xxxx += 1;

                string _xx___x_x_x__x_xxxxx_ =
                                    __xx_x_xx_x__xx____x_x__("ÐÎÓËÇÒ¢¦ñ«º\u0087\u009F\u0097\u0093#~~8xCY\u0014Z.%p>0E\u000E\u0001\u001Bèæ¯", "")
                                              + $"{_xx__x_xxxxxxxx_x__xxx_}"
                                              + __xx_x_xx_x__xx____x_x__("", "")
                                              + $"{_x_xxx_x_x_x_xxx__x.ElapsedMilliseconds}"
                                              + __xx_x_xx_x__xx____x_x__("²ôÓ\u0087ÙÜÈ«ê", "u\u008F\u0084\tó×Ã\\@b")
                                              + $"{_xx_xxx_x_xx__x_xx__x___.Length}"
                                              + __xx_x_xx_x__xx____x_x__("\u008AÙÑËµã", "¼\u000C0±©Ks½");

                _x_x_x_____x____xx____xx._xx_x__xxxx_xx___x____xx(
                                   WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xx___x_x_x__x_xxxxx_));

                // The list is used without a null check, so callers must pass a list.
                ___xx_x_x_x__xx__xxxx.Add(_xx___x_x_x__x_xxxxx_);

                if (_xx_xxx_x_xx__x_xx__x___.Length == 0)
                {
                    return new List<Document>();
                }

                var _xxx_x_xx_xx_xx_x_____ = new List<Document>();

                // On cancellation the loop stops and returns the documents loaded so far.
                foreach (ScoreDoc _x_x_x___x_xx_x__x__ in _xx_xxx_x_xx__x_xx__x___)
                {
                    if (_x____x_xx_x__x_xx__x_xx != null && _x____x_xx_x__x_xx__x_xx.IsCancellationRequested)
                    {
                        break;
                    }

                    Document _x__x_x__xx_xxxx_x = _xx_x__x__xxx__x__x__x.Doc(_x_x_x___x_xx_x__x__.Doc);

                    _xxx_x_xx_xx_xx_x_____.Add(_x__x_x__xx_xxxx_x);
                }

                // Reports the ID, the elapsed time including document loading, and the hit count.
                string _x_xxx_xx___x_x_x_xxx_x =
                                     __xx_x_xx_x__xx____x_x__("2\u0019÷þøöø\u0086ÉÛØ·¤µ¹ª\u0096Ì\u0095\u0088md0\u007FwQ_\u0013\\.:o18\u0010K\u0013\u0015ì§çû¼ÁØÐÑÑæ", "Ý\r=M") + $"{_xx__x_xxxxxxxx_x__xxx_}"
                                                + __xx_x_xx_x__xx____x_x__("¡\u008BãX»Î¤ï", "uÁ@p\u0011Ëp") + $"{_x_xxx_x_x_x_xxx__x.ElapsedMilliseconds}"
                                                + __xx_x_xx_x__xx____x_x__(";OZ\u0010@W1$s", "")
                                                + $"{_xx_xxx_x_xx__x_xx__x___.Length}"
                                                + __xx_x_xx_x__xx____x_x__("\u0011PV2>z", "");

                _x_x_x_____x____xx____xx._xx_x__xxxx_xx___x____xx(
                                   WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x_xxx_xx___x_x_x_xxx_x));

                ___xx_x_x_x__xx__xxxx.Add(_x_xxx_xx___x_x_x_xxx_x);

                return _xxx_x_xx_xx_xx_x_____;
            }
            finally
            {
                _x_xx_x__xx__xxxx_xx__x.Release(_xx_x__x__xxx__x__x__x);
            }
        }

        #region Additional Methods

        /// <summary>
        /// Turns text into plain words. Each character in the special set becomes a space, the text
        /// is split on spaces, set words are skipped, and each kept word is appended with a
        /// separator. For example, with '-' in the special set and "the" in the word set, "the
        /// well-known" keeps "well" and "known".
        /// </summary>
        private string _xx_xxxx_x____xxx_x_____(string _xxxx__x_xx____xx_xx_)
        {
            // Makes one Replace pass over the whole string for each special character.
            foreach (char _x_xx___x___x__xx_ in _xx______xxxxxxx_xx___)
            {
                _xxxx__x_xx____xx_xx_ = _xxxx__x_xx____xx_xx_.Replace(_x_xx___x___x__xx_, ' ');
            }

            // Only spaces split the text, so tabs or newlines stay inside words. Runs of spaces
            // give no empty words.
            var _xx___xx_______x_x_xxx_ = _xxxx__x_xx____xx_xx_.Split(new[] { ' ' },
                                                                      StringSplitOptions.RemoveEmptyEntries);

            var _xxx_x__x__x___x_xxx__x = new StringBuilder();

            foreach (string _xx___xx_______x_x_xxx__x in _xx___xx_______x_x_xxx_)
            {
                // Each split word is looked up as a whole in the word set and kept only if absent.
                if (!__xxx_xxx_xxx__xx_xxxxx_.Contains(_xx___xx_______x_x_xxx__x))
                {
                    _xxx_x__x__x___x_xxx__x.Append(_xx___xx_______x_x_xxx__x + __xx_x_xx_x__xx____x_x__("õ", "8\u0088Y»z³|"));
                }
            }

            // Trim removes leading and trailing white space. Input made only of special characters
            // or set words yields an empty string, which the caller treats as nothing to search.
            return _xxx_x__x__x___x_xxx__x.ToString().Trim();
        }

        /// <summary>
        /// Escapes the text and wraps it between the two fixed pieces that the helper adds when its
        /// flag is true.
        /// </summary>
        public string ____x___x_xx__x_x_x___(
                                          string _xxxxxxxxxxxx___x_)              =>
              _x__x_xxx__xxx_______x__(_xxxxxxxxxxxx___x_, true);

        /// <summary>
        /// Escapes each character in the special set by putting a backslash before it and keeps all
        /// other characters. For example, if ':' is in the set, "a:b" becomes "a\:b". When the flag
        /// is true, the escaped text is wrapped between two fixed pieces.
        /// </summary>
        public static string _x__x_xxx__xxx_______x__(
                                                   string _xxx_xxxx_xxxxx_xxx__xx,
                                                   bool _x_xxxx__x_xx__x_xx___x_)
        {
            var _x_x_xxx___xx_xx___x = new StringBuilder();

            string _x_x_x_x__xxxx___ = _xxx_xxxx_xxxxx_xxx__xx;

            // Works one character at a time, so a backslash already in the input is escaped again
            // only if it is itself in the set.
            for (int _x__xxx_x___xxxxx_ = 0; _x__xxx_x___xxxxx_ < _x_x_x_x__xxxx___.Length; ++_x__xxx_x___xxxxx_)
            {
                char _x_xxx_xxx__x____x = _x_x_x_x__xxxx___[_x__xxx_x___xxxxx_];

                if (_xx______xxxxxxx_xx___.Contains(_x_xxx_xxx__x____x))
                {
                    _x_x_xxx___xx_xx___x.Append('\\');
                }

                _x_x_xxx___xx_xx___x.Append(_x_xxx_xxx__x____x);
            }

            // With the flag false the escaped text is returned unwrapped. The text search uses
            // this form before it lower-cases the regex matches.
            return !_x_xxxx__x_xx__x_xx___x_ ?
                        _x_x_xxx___xx_xx___x.ToString() :

                        __xx_x_xx_x__xx____x_x__("\u0089", "") + _x_x_xxx___xx_xx___x + __xx_x_xx_x__xx____x_x__("î", "D\u009CÈ#V¢\u0001µ");
        }

        #endregion

    } // End partial class ___x_x__________x_x____.
} // End namespace WelreLio.___xx_xxxx__x_____x_x__.___x_xxx__x_xx_____x___x.
