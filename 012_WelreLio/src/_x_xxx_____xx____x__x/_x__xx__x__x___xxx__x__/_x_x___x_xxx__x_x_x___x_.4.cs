/*
 * Runs Lucene searches for this partial searcher class and turns the hits into stored documents.
 * The first method builds a query from free text through one or two parsers. It then narrows that
 * query with id inclusion, id exclusion and exact numeric filters, and pages through results with
 * a ScoreDoc cursor passed by ref. The second method fetches the documents that carry one id. Both
 * borrow a searcher from _xxx____x_xxxxx_x_xx_x_x with Acquire and hand it back with Release in a
 * finally block, return an empty list when _xxxxx_xxx_x_xxxxxxxx___ is set or cancellation is
 * already requested, log their timing and hit counts, and add to the running totals
 * __xx___xxx_x_x_x____xxx_ and ___x__xxxxx_xx_x__xx_x_.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.QueryParsers.Flexible.Standard;
using Lucene.Net.QueryParsers.Flexible.Standard.Config;
using Lucene.Net.Search;
using Lucene.Net.Util;
using WelreLio.Core.DataExchange.Contracts;
using WelreLio.Core.Logs;
using WelreLio.Core.Models;
using WelreLio.Core.Search.Base;
using WelreLio.Core.Search.Contracts;
using Query = Lucene.Net.Search.Query;

namespace WelreLio._x_xxx_____xx____x__x._x__xx__x__x___xxx__x__;

public partial class _x_x___x_xxx__x_x_x___x_ : ISearcher, IDisposable
{
 /// <summary>
 /// Returns up to _xx___xxxx__xxxxxx____x_ stored documents for the text __xxxx_x__xx__xx____xxxx,
 /// ordered by score, then by the string field __x__x_xx_x_xx___xxx_, then by descending document
 /// number. A null cursor searches from the first hit, and a non-null one continues after that hit.
 /// On success the cursor is replaced by the last hit returned, so repeated calls with the same
 /// variable page forward. __xx___xx_xxx_x__xxxxxx_ is true only on the retry after too many
 /// clauses, and that retry drops the StandardQueryParser.
 /// </summary>
 private List<Document> __x__xx_x___xxxx__xxx___(
  string __xxxx_x__xx__xx____xxxx,
  int _xx___xxxx__xxxxxx____x_,
  ref ScoreDoc? _x_x_xxxx_______xxx_x_x_,
  Guid? _xxx__x__xx____x___x_xx,
  List<Guid>? _x_x_xxxx_______x__x,
  List<Guid>? _xx_x__x_x_xx____x__xxxx,
  List<string>? ___xx_xx_x__x___x_x__x_x,
  _x_x___x_xxx__x_x_x___x_.__xxx_x_x___xx_x__xxxxxx ____xx_xx_x_x_x____x_,
  bool __xx__x___xx_xxxx_x__x,
  CancellationTokenSource _xx_xxx___xx_x_x_xxxxx,
  bool __xx___xx_xxx_x__xxxxxx_ = false)
 {
  if (_xxxxx_xxx_x_xxxxxxxx___) return [];

  // A count of zero or less returns before any searcher is acquired, because Lucene's top-hits
  // collectors reject a non-positive hit count.
  if (_xx___xxxx__xxxxxx____x_ <= 0)
   return [];

  // The finally block at the end releases this searcher on every exit path, including the early
  // returns, the retry and any exception.
  var _xx__________x__x___xx______ =
   _xxx____x_xxxxx_x_xx_x_x.Acquire();

  try
  {
   if (_xx_xxx___xx_x_x_xxxxx?.IsCancellationRequested == true)
   {
    return [];
   }

   // The combined query stays null when the text is empty, and each filter below then builds a
   // fresh BooleanQuery instead of wrapping it.
   Query? _xx___x_____xx_____xx = null;
   StandardQueryParser? _x______x_x_x_xxxxxxx = null;
   Query? _x_xxxx_x_x_x_x___x___xx = null;
   QueryParser? __x__xxx___x_x_xxx_xx_x = null;

   if (!string.IsNullOrEmpty(__xxxx_x__xx__xx____xxxx))
   {
    // Three spellings of the text come from _x_xxx_xx___xxxx___, each called with the negation of
    // __xx__x___xx_xxxx_x__x as its last argument: one with false, one with true, and one built
    // from the output of ___xx_x_x_x_xx_xxx_xx___.
    var _xx___x_xxxx___x_x__x =
     _x_xxx_xx___xxxx___(__xxxx_x__xx__xx____xxxx, false,
                         !__xx__x___xx_xxxx_x__x);

    var __xxxxxx_xxx__x__x_x_x___x =
     _x_xxx_xx___xxxx___(__xxxx_x__xx__xx____xxxx, true,
                         !__xx__x___xx_xxxx_x__x);

    var _xx____x____x_x_x_x___xxxx =
     _x_xxx_xx___xxxx___(
      ___xx_x_x_x_xx_xxx_xx___(__xxxx_x__xx__xx____xxxx, false),
      false, !__xx__x___xx_xxxx_x__x);

    // Each match of __x____xxx_xx_xxx__x__x_ in the third spelling is replaced by its lowercase
    // form.
    var ____x_x__x__xx____x__x =
     __x____xxx_xx_xxx__x__x_.Matches(_xx____x____x_x_x_x___xxxx);

    // Matches are rewritten from last to first so that the Index of every earlier match still
    // points at the same text; with matches at 0 and 10, rewriting the one at 10 first leaves
    // everything before it, including position 0, untouched.
    for (var _x__xx_x_x___x_x_x_x__x = ____x_x__x__xx____x__x.Count - 1;
         _x__xx_x_x___x_x_x_x__x >= 0; _x__xx_x_x___x_x_x_x__x--)
    {
     var x = ____x_x__x__xx____x__x[_x__xx_x_x___x_x_x_x__x];
     _xx____x____x_x_x_x___xxxx =
      _xx____x____x_x_x_x___xxxx.Remove(x.Index) +
      x.Value.ToLowerInvariant() +
      _xx____x____x_x_x_x___xxxx[(x.Index + x.Length)..];
    }

    // The classic parser searches only __x__xx___xxx_xxxxxx___x for unqualified terms and joins
    // bare terms with AND, so every term must appear. It is built on every call, including the
    // retry.
    __x__xxx___x_x_xxx_xx_x =
     new QueryParser(
      LuceneVersion.LUCENE_48,
      __x__xx___xxx_xxxxxx___x,
      ____x_xxxx_xxxxx__xxxx_)
     {
      DefaultOperator = Operator.AND,
     };

    // Skipped on the retry, so the retry parses with the classic parser alone.
    if (!__xx___xx_xxx_x__xxxxxx_)
    {
     // The standard parser joins terms with OR across the fields chosen below, so it matches more
     // loosely than the classic one.
     _x______x_x_x_xxxxxxx = new StandardQueryParser(____x_xxxx_xxxxx__xxxx_)
     {
      DefaultOperator =
       Lucene.Net.QueryParsers.Flexible.Standard.Config.StandardQueryConfigHandler.Operator
        .OR,
     };

     // The mode picks the field list: six, five, eight, one or nine names for the named cases. Any
     // other value gets the same nine fields as _x_x_xx_x_x__x_x______.
     _x______x_x_x_xxxxxxx.SetMultiFields(____xx_xx_x_x_x____x_ switch
     {
      _x_x___x_xxx__x_x_x___x_.__xxx_x_x___xx_x__xxxxxx
       ._______x_xxx___xx_x__x__ =>
      [
       _x____x_xx_xxxxxx_x_xx_x,
       __x__xx___xxx_xxxxxx___x,
       _x__x_xxxxxxx_xxxx_x_,
       ___xx_x____x_x_x__xx,
       ___xx_xx___xxxxx_x_xx_xx,
       __x_xx_xxxx____xxx__xx_x
      ],
      _x_x___x_xxx__x_x_x___x_.__xxx_x_x___xx_x__xxxxxx
       ._xxx__x__x_x_x__x__x_xxx =>
      [
       _x__x_xxxxxxx_xxxx_x_,
       ___xx_x____x_x_x__xx,
       ___xx_xx___xxxxx_x_xx_xx,
       _xxxxxxx____xx__xxx_____,
       _x_____x__xx_xxx___xxxx_
      ],
      _x_x___x_xxx__x_x_x___x_.__xxx_x_x___xx_x__xxxxxx
       ._xx__x__xx_x__xxx_xx___ =>
      [
       _x____x_xx_xxxxxx_x_xx_x,
       __x__xx___xxx_xxxxxx___x,
       _x__x_xxxxxxx_xxxx_x_,
       ___xx_x____x_x_x__xx,
       ___xx_xx___xxxxx_x_xx_xx,
       __x_xx_xxxx____xxx__xx_x,
       _xxxxxxx____xx__xxx_____,
       _x_____x__xx_xxx___xxxx_
      ],
      _x_x___x_xxx__x_x_x___x_.__xxx_x_x___xx_x__xxxxxx
       ._x_____x__x_xxxx_x___x__ =>
      [
       _x__x_x_x_x___xx_x___x
      ],
      _x_x___x_xxx__x_x_x___x_.__xxx_x_x___xx_x__xxxxxx
       ._x_x_xx_x_x__x_x______ =>
      [
       _x____x_xx_xxxxxx_x_xx_x,
       __x__xx___xxx_xxxxxx___x,
       _x__x_xxxxxxx_xxxx_x_,
       ___xx_x____x_x_x__xx,
       ___xx_xx___xxxxx_x_xx_xx,
       __x_xx_xxxx____xxx__xx_x,
       _xxxxxxx____xx__xxx_____,
       _x_____x__xx_xxx___xxxx_,
       _x__x_x_x_x___xx_x___x
      ],
      _ =>
      [
       _x____x_xx_xxxxxx_x_xx_x,
       __x__xx___xxx_xxxxxx___x,
       _x__x_xxxxxxx_xxxx_x_,
       ___xx_x____x_x_x__xx,
       ___xx_xx___xxxxx_x_xx_xx,
       __x_xx_xxxx____xxx__xx_x,
       _xxxxxxx____xx__xxx_____,
       _x_____x__xx_xxx___xxxx_,
       _x__x_x_x_x___xx_x___x
      ],
     });

     // Precision step 4 is Lucene's default for numeric fields, and it should match the step used
     // when these fields were indexed.
     const int _xxxx___xxxxxxx_____ = 4;
     // Numbers typed in the query are read with the current culture's number format, through
     // _x_xx__x__xx___x_x_xx_x.
     var _xxxxx____x___xxxxxxxx__ =
      new _x_xx__x__xx___x_x_xx_x(System.Globalization.NumberFormatInfo
                                   .CurrentInfo);

     var _garvabex_xxxxx__ =
      new NumericConfig(_xxxx___xxxxxxx_____, _xxxxx____x___xxxxxxxx__,
                        NumericType.INT64);

     var _xxx_x_____x__xx_x_x____xx =
      new NumericConfig(_xxxx___xxxxxxx_____, _xxxxx____x___xxxxxxxx__,
                        NumericType.INT32);

     // With this map, range syntax on the two fields mapped to _garvabex_xxxxx__ becomes a 64-bit
     // numeric range, and on the three fields mapped to _xxx_x_____x__xx_x_x____xx a 32-bit one,
     // instead of a text range.
     var _____x__xx_______xx__x_ =
      new Dictionary<string, NumericConfig>
       {
        {
         _xx_______x_x_xxxxxxxxx_, _garvabex_xxxxx__
        },
        {
         _xxx_x_x_xxxxxx__xxx_x__,
         _garvabex_xxxxx__
        },
        {
         __xxx_xx_xx__xxx__xx__xx,
         _xxx_x_____x__xx_x_x____xx
        },
        {
         _xx___xx__x_x__x__x___xx,
         _xxx_x_____x__xx_x_x____xx
        },
        {
         __xxx___xxxx___xx_xx__x_,
         _xxx_x_____x__xx_x_x____xx
        },
       };

     _x______x_x_x_xxxxxxx.NumericConfigMap = _____x__xx_______xx__x_;
    }

    // Any exception while parsing falls to the catch below, which retries with simpler input.
    try
    {
     if (!__xx___xx_xxx_x__xxxxxx_)
     {
      // A null default field makes the standard parser expand unqualified terms over the
      // multi-field list set above.
      _xx___x_____xx_____xx =
       _x______x_x_x_xxxxxxx!.Parse(_xx___x_xxxx___x_x__x, defaultField: null);

      // The second spelling is parsed only when it differs from the first, so identical text is
      // not added as a duplicate clause. Both clauses are SHOULD, so a match on either one is
      // enough.
      if (__xxxxxx_xxx__x__x_x_x___x !=
          _xx___x_xxxx___x_x__x)
      {
       var _x___xxxx_x__xx___x_ =
        _x______x_x_x_xxxxxxx.Parse(__xxxxxx_xxx__x__x_x_x___x,
                                    defaultField: null);

       _xx___x_____xx_____xx = _xx___x_____xx_____xx is null
        ? _x___xxxx_x__xx___x_
        : new BooleanQuery
        {
         {
          _xx___x_____xx_____xx, Occur.SHOULD
         },
         {
          _x___xxxx_x__xx___x_, Occur.SHOULD
         },
        };
      }
     }

     // The classic parse of the lowercased spelling is joined as another SHOULD clause, so a
     // document matching either parser's query is a hit, and one matching both gets a higher
     // score.
     _x_xxxx_x_x_x_x___x___xx =
      __x__xxx___x_x_xxx_xx_x.Parse(_xx____x____x_x_x_x___xxxx);


     _xx___x_____xx_____xx = _xx___x_____xx_____xx is null
      ? _x_xxxx_x_x_x_x___x___xx
      : new BooleanQuery
      {
       {
        _xx___x_____xx_____xx, Occur.SHOULD
       },
       {
        _x_xxxx_x_x_x_x___x___xx, Occur.SHOULD
       },
      };
    }
    catch (Exception __x_x___x__xxx_x___xxxx)
    {
     // First fallback: both parsers are given only the lowercased spelling, and their results are
     // joined with SHOULD as before.
     try
     {
      if (!__xx___xx_xxx_x__xxxxxx_)
      {
       _xx___x_____xx_____xx =
        _x______x_x_x_xxxxxxx!.Parse(_xx____x____x_x_x_x___xxxx,
                                     defaultField: null);
      }

      _x_xxxx_x_x_x_x___x___xx =
       __x__xxx___x_x_xxx_xx_x.Parse(_xx____x____x_x_x_x___xxxx);

      _xx___x_____xx_____xx = _xx___x_____xx_____xx is null
       ? _x_xxxx_x_x_x_x___x___xx
       : new BooleanQuery
       {
        {
         _xx___x_____xx_____xx, Occur.SHOULD
        },
        {
         _x_xxxx_x_x_x_x___x___xx, Occur.SHOULD
        },
       };
     }
     catch (Exception)
     {
      // Last fallback: the raw text goes through __xx__xxxxx_xx____xxxxxx, the failure is logged
      // with the first exception's message, and the result is parsed by the standard parser alone.
      // An exception from that parse is not caught here and leaves the method after the finally
      // block runs.
      var _xxxxx_xxx_x____x_x_xxxx_ =
       __xx__xxxxx_xx____xxxxxx(__xxxx_x__xx__xx____xxxx);

      __xx__xx____xxxx__xx_xxx._xxxx____x_x_x___x__x_xx(
       WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x
        ._x__x__x____x_xx_xx__x__(
         ____x__x___x_x_xxx_xxxxx(
          "VlfhG\tUO] <'3\u000E\u0006O\u0019\u0013¤êæíÅÊÞÁ\u009C·¥ñ«º\u0087\u009F\u0097\u0093#l~j?WXQI;ir", "")
         + __xxxx_x__xx__xx____xxxx
         + ____x__x___x_x_xxx_xxxxx("", "K\u0086üÏèq")
         + _xxxxx_xxx_x____x_x_xxxx_
         + ____x__x___x_x_xxx_xxxxx("i|y", "")
         + __x_x___x__xxx_x___xxxx.Message), t: 1162);

      // A blank result from the fallback means there is nothing left to parse, so the search ends
      // with an empty list.
      if (string
       .IsNullOrWhiteSpace(_xxxxx_xxx_x____x_x_xxxx_))
      {
       return [];
      }

      _xx___x_____xx_____xx =
       _x______x_x_x_xxxxxxx!.Parse(_xxxxx_xxx_x____x_x_xxxx_,
                                    defaultField: null);
     }
    }
   }

   // A single id limits results to documents whose _xxxxxx_x__x_xx___xx_xxx field holds that Guid
   // as a string. ConstantScoreQuery adds the same amount to every match, so ranking still comes
   // from the text clauses.
   if (_xxx__x__xx____x___x_xx.HasValue)
   {
    var _x_x_x_x___xx_x____x__x =
     new ConstantScoreQuery(new TermQuery(new
      Term(_xxxxxx_x__x_xx___xx_xxx,
           _xxx__x__xx____x___x_xx.Value.ToString())));

    _xx___x_____xx_____xx = _xx___x_____xx_____xx is null
     ? new BooleanQuery
     {
      {
       _x_x_x_x___xx_x____x__x, Occur.MUST
      },
     }
     : new BooleanQuery
     {
      {
       _xx___x_____xx_____xx, Occur.MUST
      },
      {
       _x_x_x_x___xx_x____x__x, Occur.MUST
      },
     };
   }

   // The ids are OR'ed inside an inner query that is itself required, so a hit must carry at least
   // one of them. With ids A and B and text x, the result has the shape +(x) +(id:A id:B).
   if (_xx_x__x_x_xx____x__xxxx is
    {
     Count:
     > 0
    })
   {
    BooleanQuery _xxx___xxx_x_x__x_x___ = new();

    foreach (var _xx___x____x_xx__xxxx in _xx_x__x_x_xx____x__xxxx)
    {
     var _xx_x_xxx__xxx___xxx_x =
      new ConstantScoreQuery(new TermQuery(new Term(_xxxxxx_x__x_xx___xx_xxx,
                                                    _xx___x____x_xx__xxxx
                                                     .ToString())));

     _xxx___xxx_x_x__x_x___.Add(_xx_x_xxx__xxx___xxx_x, Occur.SHOULD);
    }

    _xx___x_____xx_____xx = _xx___x_____xx_____xx is null
     ? new BooleanQuery
     {
      {
       _xxx___xxx_x_x__x_x___, Occur.MUST
      },
     }
     : new BooleanQuery
     {
      {
       _xx___x_____xx_____xx, Occur.MUST
      },
      {
       _xxx___xxx_x_x__x_x___, Occur.MUST
      },
     };
   }

   if (_x_x_xxxx_______x__x is
    {
     Count:
     > 0
    })
   {
    // The existing query is kept as a MUST clause, and each excluded id is added beside it as
    // MUST_NOT. With no text and no other filters, the query holds only prohibited clauses, and
    // Lucene matches no documents for such a query.
    var _x_xx____x_x_x__x_x_x___x = _xx___x_____xx_____xx is null
     ? new BooleanQuery()
     : new BooleanQuery
     {
      {
       _xx___x_____xx_____xx, Occur.MUST
      },
     };
    foreach (var __x____x__xxx_xx_xxx__ in _x_x_xxxx_______x__x)
    {
     var _xx_x_x__xx_x__________x =
      new ConstantScoreQuery(new TermQuery(new Term(_xxxxxx_x__x_xx___xx_xxx,
                                                    __x____x__xxx_xx_xxx__
                                                     .ToString())));

     _x_xx____x_x_x__x_x_x___x.Add(_xx_x_x__xx_x__________x, Occur.MUST_NOT);
    }

    _xx___x_____xx_____xx = _x_xx____x_x_x__x_x_x___x;
   }

   // Two exact-value filters are required. _xxxxxxxxxx___xxx_______ must equal the value
   // _x_x_xx_xxx____xx__ gives for __x__xxxx_x_xx__x_, and __xxx_xx_xx__xxx__xx__xx must equal the
   // value it gives for the default member. Equal inclusive bounds make each range a single
   // number.
   if (__xx__x___xx_xxxx_x__x)
   {
    var _xx_____x_xx___xx_x_x_ = _xx___x_____xx_____xx is null
     ? new BooleanQuery()
     : new BooleanQuery
     {
      {
       _xx___x_____xx_____xx, Occur.MUST
      },
     };

    _xx_____x_xx___xx_x_x_.Add(new ConstantScoreQuery(NumericRangeQuery
                                .NewInt32Range(_xxxxxxxxxx___xxx_______,
                                               WelreLio._x_x_x_xx____xx__x_xx___._x_x_xxx_xx__x_xx___x___
                                                ._x_x_xx_xxx____xx__(
                                                 WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x
                                                  .__x___x__xxx_________xx_.__x__xxxx_x_xx__x_),
                                               WelreLio._x_x_x_xx____xx__x_xx___._x_x_xxx_xx__x_xx___x___
                                                ._x_x_xx_xxx____xx__(
                                                 WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x
                                                  .__x___x__xxx_________xx_.__x__xxxx_x_xx__x_),
                                               true,
                                               true)), Occur.MUST);

    _xx_____x_xx___xx_x_x_.Add(new ConstantScoreQuery(NumericRangeQuery
                                .NewInt32Range(__xxx_xx_xx__xxx__xx__xx,
                                               WelreLio._x_x_x_xx____xx__x_xx___._x_x_xxx_xx__x_xx___x___
                                                ._x_x_xx_xxx____xx__(
                                                 default(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x
                                                  .___x_____x___x_x_x___xxx)),
                                               WelreLio._x_x_x_xx____xx__x_xx___._x_x_xxx_xx__x_xx___x___
                                                ._x_x_xx_xxx____xx__(
                                                 default(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x
                                                  .___x_____x___x_x_x___xxx)),
                                               true,
                                               true)), Occur.MUST);

    _xx___x_____xx_____xx = _xx_____x_xx___xx_x_x_;
   }

   var _x_x_x_xx_________xxx =
    System.Diagnostics.Stopwatch.StartNew();

   // Hits with the same score and the same __x__x_xx_x_xx___xxx_ value fall back to descending
   // document number, which gives every hit a fixed place, so a cursor from one page resumes at
   // the right spot on the next.
   var _x__x__x____x_x__x_xxxx = new SortField(null, SortFieldType.DOC, true);

   var _xx__xx___x_x__xx = new Sort(SortField.FIELD_SCORE,
                                    new SortField(__x__x_xx_x_xx___xxx_,
                                                  SortFieldType.STRING),
                                    _x__x__x____x_x__x_xxxx);

   ScoreDoc[] __x__xx___xx_xxxxxx_x____ = [];

   try
   {
    // Hits from a sorted search are FieldDoc instances that carry their sort values, and
    // SearchAfter needs those values from the cursor to continue under the same Sort.
    __x__xx___xx_xxxxxx_x____ =
     _x_x_xxxx_______xxx_x_x_ is null
      ? _xx__________x__x___xx______.Search(_xx___x_____xx_____xx,
                                            _xx___xxxx__xxxxxx____x_,
                                            _xx__xx___x_x__xx).ScoreDocs
      : _xx__________x__x___xx______.SearchAfter(_x_x_xxxx_______xxx_x_x_,
                                                 _xx___x_____xx_____xx,
                                                 _xx___xxxx__xxxxxx____x_,
                                                 _xx__xx___x_x__xx).ScoreDocs;

    // When a page comes back empty the cursor becomes null, so a later call with it starts again
    // from the first hit.
    _x_x_xxxx_______xxx_x_x_ = __x__xx___xx_xxxxxx_x____.LastOrDefault();
   }
   catch (BooleanQuery.TooManyClausesException throwEx)
   {
    // The retry rethrows instead of recursing again, so at most one retry happens.
    if (__xx___xx_xxx_x__xxxxxx_) throw;

    __xx__xx____xxxx__xx_xxx.__xx_xxx_x_xxxxx__xxxx(
     WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
      ____x__x___x_x_xxx_xxxxx(
       "\u009E¾·\u0092\u0087\u0083\u008D¸okdkzUhLX'9$>1\u000BL\u0004\u0012äæ¯çèÁÙË\u0099â", "")
      + __xxxx_x__xx__xx____xxxx
      + ____x__x___x_x_xxx_xxxxx("", "êÀðRµ\u0003È")
      + $"{throwEx}"), t: 1225);

    // The retry passes the same cursor through, and its result is returned directly. It acquires
    // its own searcher while this one stays held until the finally block runs.
    return __x__xx_x___xxxx__xxx___(__xxxx_x__xx__xx____xxxx, _xx___xxxx__xxxxxx____x_, ref _x_x_xxxx_______xxx_x_x_,
                                    _xxx__x__xx____x___x_xx,
                                    _x_x_xxxx_______x__x, _xx_x__x_x_xx____x__xxxx, ___xx_xx_x__x___x_x__x_x,
                                    ____xx_xx_x_x_x____x_, __xx__x___xx_xxxx_x__x, _xx_xxx___xx_x_x_xxxxx, true);
   }

   // When _xxx__xx_xx__x_xxxxxxxx is set, this search is left out of the running totals. The time
   // added covers only the search, before any documents are loaded.
   if (!_xxx__xx_xx__x_xxxxxxxx)
   {
    __xx___xxx_x_x_x____xxx_ += _x_x_x_xx_________xxx.ElapsedMilliseconds;
    ___x__xxxxx_xx_x__xx_x_++;
   }

   var _xxxxxx_x_______x_xxxx =
    ____x__x___x_x_xxx_xxxxx("KgdrlKM_\u001A2-.$>\u000CK\u0014\u0016ò§ÿàùÑÓ\u0091\u009A", "M\u0090d¿þñºm\u00A0`")
    + __xxxx_x__xx__xx____xxxx
    + ____x__x___x_x_xxx_xxxxx(")2vF\u0007]P]1)9x+\u001F\u001D\u0011[", "")
    + $"{____xx_xx_x_x_x____x_}"
    + ____x__x___x_x_xxx_xxxxx("»ÁÆÝÇÒ\u00A0¸¶¾Á\u0081\u0081Ö", "")
    + $"{_x_x_x_xx_________xxx.ElapsedMilliseconds:N0}"
    + ____x__x___x_x_xxx_xxxxx("\u0093×²è¸¿©\u008CË", "a9ÒFâÂ´±\u0001")
    + $"{__x__xx___xx_xxxxxx_x____.Length}"
    + ____x__x___x_x_xxx_xxxxx("\u0082ÁÙÃÍë", "");

   __xx__xx____xxxx__xx_xxx._xxxx____x_x_x___x__x_xx(
    WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
     _xxxxxx_x_______x_xxxx), t: 1236);

   // The same message also goes to the caller's list when one is given.
   ___xx_xx_x__x___x_x__x_x?.Add(_xxxxxx_x_______x_xxxx);

   if (__x__xx___xx_xxxxxx_x____.Length == 0)
    return [];

   List<Document> _xx_x_xx___x_xxx_x_x_xx = new();

   // Cancellation at this point stops early and returns the documents loaded so far, unlike the
   // earlier check, which returns nothing.
   foreach (var _xx___x____xx__xxxx in __x__xx___xx_xxxxxx_x____)
   {
    if (_xx_xxx___xx_x_x_xxxxx?.IsCancellationRequested == true)
    {
     break;
    }

    var _x___xxxxx_xxxx_ = _xx__________x__x___xx______.Doc(_xx___x____xx__xxxx.Doc);
    _xx_x_xx___x_xxx_x_x_xx.Add(_x___xxxxx_xxxx_);
   }

   // The stopwatch was never stopped, so the time in this second message includes loading the
   // stored documents.
   var _xxxx__x___xxx_x_xxx_ =
    ____x__x___x_x_xxx_xxxxx("³\u009Ew~xvx\u0006I[X7$59*\u0016L\u0015\u0015ó¨þãøÖÒ\u0092\u009B", "¡$#\u000C\u0097\r\u009E\r")
    + __xxxx_x__xx__xx____xxxx
    + ____x__x___x_x_xxx_xxxxx("\u007FD\u0004\u0014YóâïçÿË\u008AÅÁÏ£í", "5ê\u0016'bk")
    + $"{____xx_xx_x_x_x____x_}"
    + ____x__x___x_x_xxx_xxxxx("\u0001N]YPd#;-\u0013G\r\u001A\u0011óæôìúÂ\u008DÝÕâ", "+\r¹/®&m``\u0018")
    + $"{_x_x_x_xx_________xxx.ElapsedMilliseconds}"
    + ____x__x___x_x_xxx_xxxxx("Þk~4lK]X\u0017", "§7)ö)Â\u001B")
    + $"{__x__xx___xx_xxxxxx_x____.Length}"
    + ____x__x___x_x_xxx_xxxxx("I\u0018\u001E\nö¢", "\u000F/<îò²\\c");

   __xx__xx____xxxx__xx_xxx._xxxx____x_x_x___x__x_xx(
    WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
     _xxxx__x___xxx_x_xxx_), t: 1254);

   ___xx_xx_x__x___x_x__x_x?.Add(_xxxx__x___xxx_x_xxx_);

   return _xx_x_xx___x_xxx_x_x_xx;
  }
  finally
  {
   _xxx____x_xxxxx_x_xx_x_x.Release(_xx__________x__x___xx______);
  }
 }

 /// <summary>
 /// Returns up to __xx__x_xx_x_xx__x__x stored documents whose _xxxxxx_x__x_xx___xx_xxx field
 /// equals the given Guid, ordered by __x__x_xx_x_xx___xxx_ and then by descending document number.
 /// Score plays no part in the order, and there is no paging cursor.
 /// </summary>
 private List<Document> _x_xxxxx_x___xx__xx_x_xx(Guid _xxxx__xxxx_x_xx_xxx_x,
                                                 int __xx__x_xx_x_xx__x__x,
                                                 List<string>?
                                                  _xxx__x__x_x_x____xx_x_,
                                                 CancellationTokenSource?
                                                  _xx_xxx_xxxx____x__xxxx)
 {
  if (_xxxxx_xxx_x_xxxxxxxx___) return [];

  // The finally block below releases this searcher on every exit, including the early cancellation
  // return.
  var _xx__________x__x___xx______ =
   _xxx____x_xxxxx_x_xx_x_x.Acquire();

  try
  {
   if (_xx_xxx_xxxx____x__xxxx?.IsCancellationRequested == true)
   {
    return [];
   }

   Query? _xx___x_____xx_____xx = null;

   // The query is a single required constant-score term on the id, so every hit scores the same
   // and the Sort alone decides the order.
   _xx___x_____xx_____xx = _xx___x_____xx_____xx is null
    ? new BooleanQuery
    {
     {
      new ConstantScoreQuery(new TermQuery(new
       Term(_xxxxxx_x__x_xx___xx_xxx,
            _xxxx__xxxx_x_xx_xxx_x.ToString()))), Occur.MUST
     },
    }
    : new BooleanQuery
    {
     {
      _xx___x_____xx_____xx, Occur.MUST
     },
     {
      new ConstantScoreQuery(new TermQuery(new
       Term(_xxxxxx_x__x_xx___xx_xxx,
            _xxxx__xxxx_x_xx_xxx_x.ToString()))), Occur.MUST
     },
    };

   var _x_x_x_xx_________xxx =
    System.Diagnostics.Stopwatch.StartNew();

   var _x__x__x____x_x__x_xxxx = new SortField(null, SortFieldType.DOC, true);

   var _xx__xx___x_x__xx = new Sort(
    new SortField(__x__x_xx_x_xx___xxx_, SortFieldType.STRING),
    _x__x__x____x_x__x_xxxx);

   var __x__xx___xx_xxxxxx_x____ =
    _xx__________x__x___xx______.Search(_xx___x_____xx_____xx,
                                        __xx__x_xx_x_xx__x__x,
                                        _xx__xx___x_x__xx).ScoreDocs;

   // The totals are updated on every call here, whether or not _xxx__xx_xx__x_xxxxxxxx is set, and
   // the time covers the search only.
   __xx___xxx_x_x_x____xxx_ += _x_x_x_xx_________xxx.ElapsedMilliseconds;

   ___x__xxxxx_xx_x__xx_x_++;

   var _____xxx_x__x__x_xx =
    ____x__x___x_x_xxx_xxxxx("", " Ê\u0015¿oEñ\u0016¢uá")
    + $"{_xxxx__xxxx_x_xx_xxx_x}"
    + ____x__x___x_x_xxx_xxxxx("§íúñÓÆÔÌÚ¢í½µÂ", "")
    + $"{_x_x_x_xx_________xxx.ElapsedMilliseconds}"
    + ____x__x___x_x_xxx_xxxxx("Yíô®âõ×Â\u0091", "!ß\u000Cl±Ír")
    + $"{__x__xx___xx_xxxxxx_x____.Length}"
    + ____x__x___x_x_xxx_xxxxx("7vLX@\u0014", "");

   __xx__xx____xxxx__xx_xxx._xxxx____x_x_x___x__x_xx(
    WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
     _____xxx_x__x__x_xx), t: 1295);

   // The first message also goes to the caller's list when one is given.
   _xxx__x__x_x_x____xx_x_?.Add(_____xxx_x__x__x_xx);

   if (__x__xx___xx_xxxxxx_x____.Length == 0)
    return [];

   List<Document> _xx_x_xx___x_xxx_x_x_xx = new();

   // Cancellation during loading returns only the documents read so far.
   foreach (var _xx___x____xx__xxxx in __x__xx___xx_xxxxxx_x____)
   {
    if (_xx_xxx_xxxx____x__xxxx?.IsCancellationRequested == true)
    {
     break;
    }

    var _x___xxxxx_xxxx_ = _xx__________x__x___xx______.Doc(_xx___x____xx__xxxx.Doc);
    _xx_x_xx___x_xxx_x_x_xx.Add(_x___xxxxx_xxxx_);
   }

   // This time includes loading the stored documents, because the stopwatch kept running.
   var _xxxx__x___xxx_x_xxx_ =
    ____x__x___x_x_xxx_xxxxx("ÝÄÜÛßÓ£ë¶¶\u0083\u0092\u0083\u0090\u0092px2\u007FRHC\u0015T*>\"x9\t\u001FT\u001Cçý°öòÉ\u008CÚÔáª½·´\u008AË", "")
    + $"{_xxxx__xxxx_x_xx_xxx_x}"
    + ____x__x___x_x_xxx_xxxxx("P\u0014\u0011èüÿÿÕÍË\u0096Ôªë", "â\u001E(G£*Ã")
    + $"{_x_x_x_xx_________xxx.ElapsedMilliseconds}"
    + ____x__x___x_x_xxx_xxxxx("\u0015Q0j&1+\u000EM", "áv^~áÁTô")
    + $"{__x__xx___xx_xxxxxx_x____.Length}"
    + ____x__x___x_x_xxx_xxxxx("\u0018W/9'u", "Ìnu\u0087ç");

   __xx__xx____xxxx__xx_xxx._xxxx____x_x_x___x__x_xx(
    WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
     _xxxx__x___xxx_x_xxx_), t: 1313);

   _xxx__x__x_x_x____xx_x_?.Add(_xxxx__x___xxx_x_xxx_);
   return _xx_x_xx___x_xxx_x_x_xx;
  }
  finally
  {
   _xxx____x_xxxxx_x_xx_x_x.Release(_xx__________x__x___xx______);
  }
 }
}
