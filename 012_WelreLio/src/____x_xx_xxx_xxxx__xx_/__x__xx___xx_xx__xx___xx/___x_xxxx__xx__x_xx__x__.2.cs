/*
 * Runs one search request against Lucene indexes in up to two levels and returns the matching
 * documents. The query text is normalised first, then classed as a complete-match search or not,
 * and the document kind is mapped to an index type. Searches go through `_____xxxxx_xxx_x_x_x_xxx`
 * for a single index, or through `_xx_x____x___xx_xx_x_xxx` for three indexes in a fixed order.
 * Paging is carried by `ref ScoreDoc` cursors, one per index and level, so that the caller can
 * resume on a later call. Each non-empty batch is handed to the optional callback as it arrives,
 * and cancellation is checked between stages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using WelreLio;
using WelreLio._x_x_x_____x___x_x_xx___._xx_x___xx__xx_x_x;
using WelreLio._x_x_x_____x___x_x_xx___._xxx____xx_x_;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio.__x__xxxxx_xxxxx__xxx.__xx_x_x__xxx_;
using WelreLio.__x__xxxxx_xxxxx__xxx.__xx_x_x__xxx_._xx____xx__x__xx_xxx__xx._x__xx______x_x_x;
using WelreLio._____x_x___xx_x_x_x_xx.__x_x___x_xxx_xx_;
using WelreLio._x_x_x_____x___x_x_xx___._xx_x___xx__xx_x_x._x__x_x__x__x___xx__x;
namespace WelreLio.____x_xx_xxx_xxxx__xx_.__x__xx___xx_xx__xx___xx
{
    /// <summary>
    /// 外部调用层，传入搜索参数，得到相应的结果
    /// </summary>
    public partial class ___x_xxxx__xx__x_xx__x__ : ISearcher, IDisposable
    {
        /// <summary>
        /// The eight cursors split by path. The first is for a single-index level 1. The second to
        /// fourth are for a three-index level 1. The fifth is for a single-index non-complete
        /// search or level 2. The sixth to eighth are for a three-index non-complete search or
        /// level 2.
        /// </summary>
        private List<Document> ___xx__x_xxx___x_x_x_(string __x__x_xx_x____xxx__xx_, int __xxx_xx__x__xx_x__x_x, Guid? ___x_xxxx_x_x__xx_____, List<Guid> _xx_____x__xx_xxx____x_, List<Guid> __xxx_x__x___x_x_xx____, ref ScoreDoc _______xxxxxx_x____xxx, ref ScoreDoc ___xxx___x_xxx_xxxxxx__x, ref ScoreDoc _xx__xxxxx__xxx_____x___, ref ScoreDoc ___x__x_x__xx_xx_x_xxx_, ref ScoreDoc _x_x__xx_xx___x______x__, ref ScoreDoc __x____x_xxxxxx_x_xx_xx, ref ScoreDoc __x__xxxx_xxxxxx_x___xx_, ref ScoreDoc __x_xx_xxxxx______xx_xx, List<string> _x____x_x_____x__x__x, _x_x__x_xxx__x_______x_ _xx_xx_x__xx_x_xx_xx____, bool _xxxx_x____xxxxxx_x____x, CancellationTokenSource _xx_xx__xxx__x_x_x_x__xx, Action<List<Document>> _x_xx___x_x_xxxx__xxxxx_)
        {
            // Only spaces are trimmed. Curly quotes are turned into straight ones so that the
            // quote test below sees them: “abc” becomes "abc" and counts as a complete match.
            __x__x_xx_x____xxx__xx_ = __x__x_xx_x____xxx__xx_.Trim(' ');
            __x__x_xx_x____xxx__xx_ = __x__x_xx_x____xxx__xx_.Replace('“', '"');
            __x__x_xx_x____xxx__xx_ = __x__x_xx_x____xxx__xx_.Replace('”', '"');
            // The test is true when any space-separated token ends in '*'. For example, "foo ba*"
            // gives true, but "fo*o bar" gives false.
            var hasWildcard = __x__x_xx_x____xxx__xx_.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList().Exists(_xx_xx_xx__x__x_xx___ => _xx_xx_xx__x__x_xx___.EndsWith('*'));
            // Quoted text, a wildcard token or the caller's flag each force the two-level path
            // below.
            var isCompleteMatchSearch = (__x__x_xx_x____xxx__xx_.StartsWith('"') && __x__x_xx_x____xxx__xx_.EndsWith('"')) || hasWildcard || _xxxx_x____xxxxxx_x____x;
            // Any kind not listed here falls to `_xx___x_____x_xx__xx`, and that index type is
            // what selects the three-index helper.
            ____x___x_x_xxxxx_xx_ indexType = _xx_xx_x__xx_x_xx_xx____ switch
            {
                _x_x__x_xxx__x_______x_.VideoMaterial => ____x___x_x_xxxxx_xx_.___xx_xxx___x_x____xxx_x,
                _x_x__x_xxx__x_______x_.IndexingFile => ____x___x_x_xxxxx_xx_._______x_x_xxxxx_xx____x,
                _x_x__x_xxx__x_______x_.Book => ____x___x_x_xxxxx_xx_.____xx_xx__xxx_____x___,
                _ => ____x___x_x_xxxxx_xx_._xx___x_____x_xx__xx,
            };
            // A search that is not a complete match runs only one level, using the fifth cursor or
            // the sixth to eighth cursors.
            if (!isCompleteMatchSearch)
            {
                if (indexType != ____x___x_x_xxxxx_xx_._xx___x_____x_xx__xx)
                {
                    List<Document> pDocuments2 = _____xxxxx_xxx_x_x_x_xxx(__x__x_xx_x____xxx__xx_, __xxx_xx__x__xx_x__x_x, ref _x_x__xx_xx___x______x__, ___x_xxxx_x_x__xx_____, _xx_____x__xx_xxx____x_, __xxx_x__x___x_x_xx____, _x____x_x_____x__x__x, indexType, _xxxx_x____xxxxxx_x____x, _xx_xx__xxx__x_x_x_x__xx, false);
                    // The callback is skipped for an empty result and after cancellation, but the
                    // list is still returned.
                    if (pDocuments2.Count > 0 && (_xx_xx__xxx__x_x_x_x__xx == null || _xx_xx__xxx__x_x_x_x__xx.IsCancellationRequested == false) && _x_xx___x_x_xxxx__xxxxx_ != null)
                    {
                        _x_xx___x_x_xxxx__xxxxx_(pDocuments2);
                    }
                    return pDocuments2;
                }
                // This branch is reached only when hasWildcard is false, so the helper does not
                // re-sort its batches. The helper invokes the callback itself.
                return _xx_x____x___xx_xx_x_xxx(__x__x_xx_x____xxx__xx_, __xxx_xx__x__xx_x__x_x, ref __x____x_xxxxxx_x_xx_xx, ref __x__xxxx_xxxxxx_x___xx_, ref __x_xx_xxxxx______xx_xx, ___x_xxxx_x_x__xx_____, _xx_____x__xx_xxx____x_, __xxx_x__x___x_x_xx____, _x____x_x_____x__x__x, _xxxx_x____xxxxxx_x____x, hasWildcard, _xx_xx__xxx__x_x_x_x__xx, _x_xx___x_x_xxxx__xxxxx_);
            }
            Stopwatch stopwatch = Stopwatch.StartNew();
            List<Document> pDocuments = new List<Document>();
            // Level 1 runs only while the fifth, seventh and eighth cursors are all null. Once a
            // level-2 page has been taken, later calls skip level 1 instead of repeating it.
            if (_x_x__xx_xx___x______x__ == null && __x__xxxx_xxxxxx_x___xx_ == null && __x_xx_xxxxx______xx_xx == null)
            {
                // The query text is wrapped between two strings produced by
                // `_xxxxx_xx_xx_xxxx______x` to form the level-1 query.
                string exactQuery = _xxxxx_xx_xx_xxxx______x("`", "Üç&Wl\u008E,óË") + __x__x_xx_x____xxx__xx_ + _xxxxx_xx_xx_xxxx______x("Å", "æe9bÄ\u00A0\u0085¿YM¹ñO\u0086}\u0012");
                List<Document> pDocumentsLevel1;
                if (indexType != ____x___x_x_xxxxx_xx_._xx___x_____x_xx__xx)
                {
                    pDocumentsLevel1 = _____xxxxx_xxx_x_x_x_xxx(exactQuery, __xxx_xx__x__xx_x__x_x, ref _______xxxxxx_x____xxx, ___x_xxxx_x_x__xx_____, _xx_____x__xx_xxx____x_, __xxx_x__x___x_x_xx____, _x____x_x_____x__x__x, indexType, _xxxx_x____xxxxxx_x____x, _xx_xx__xxx__x_x_x_x__xx, false);
                    // On cancellation the level-1 results are returned without being passed to the
                    // callback.
                    if (_xx_xx__xxx__x_x_x_x__xx != null && _xx_xx__xxx__x_x_x_x__xx.IsCancellationRequested)
                    {
                        return pDocumentsLevel1;
                    }
                    if (pDocumentsLevel1.Count > 0 && _x_xx___x_x_xxxx__xxxxx_ != null) _x_xx___x_x_xxxx__xxxxx_(pDocumentsLevel1);
                }
                else
                {
                    // Sorting is off for the exact level. The helper calls the callback for each
                    // non-empty batch, so it is not called again here.
                    pDocumentsLevel1 = _xx_x____x___xx_xx_x_xxx(exactQuery, __xxx_xx__x__xx_x__x_x, ref ___xxx___x_xxx_xxxxxx__x, ref _xx__xxxxx__xxx_____x___, ref ___x__x_x__xx_xx_x_xxx_, ___x_xxxx_x_x__xx_____, _xx_____x__xx_xxx____x_, __xxx_x__x___x_x_xx____, _x____x_x_____x__x__x, _xxxx_x____xxxxxx_x____x, false, _xx_xx__xxx__x_x_x_x__xx, _x_xx___x_x_xxxx__xxxxx_);
                }
                pDocuments.AddRange(pDocumentsLevel1);
            }
            // This check stops level 2 from starting once cancellation is requested during level
            // 1.
            if (_xx_xx__xxx__x_x_x_x__xx != null && _xx_xx__xxx__x_x_x_x__xx.IsCancellationRequested)
            {
                return pDocuments;
            }
            // Level 2 only tops up the shortfall. For example, with a requested count of 20 and 12
            // level-1 hits, pCountLevel2 is 8.
            if (pDocuments.Count < __xxx_xx__x__xx_x__x_x)
            {
                List<Document> pDocumentsLevel2 = new List<Document>();
                int pCountLevel2 = __xxx_xx__x__xx_x__x_x - pDocuments.Count;
                // The branch compares the kind with its default value, not the index type. The
                // default kind takes the three-index path, and any other kind searches the single
                // index chosen above.
                if (_xx_xx_x__xx_x_xx_xx____ != default(_x_x__x_xxx__x_______x_))
                {
                    stopwatch.Restart();
                    List<Document> pDocumentsLevel2a = _____xxxxx_xxx_x_x_x_xxx(__x__x_xx_x____xxx__xx_, pCountLevel2, ref _x_x__xx_xx___x______x__, ___x_xxxx_x_x__xx_____, _xx_____x__xx_xxx____x_, __xxx_x__x___x_x_xx____, _x____x_x_____x__x__x, indexType, _xxxx_x____xxxxxx_x____x, _xx_xx__xxx__x_x_x_x__xx, false);
                    if (_xx_xx__xxx__x_x_x_x__xx != null && _xx_xx__xxx__x_x_x_x__xx.IsCancellationRequested)
                    {
                        return pDocuments;
                    }
                    // The batch is ordered by the comparer built from the query text before it
                    // reaches the callback. Level-1 results stay unsorted and ahead of it.
                    pDocumentsLevel2a.Sort(new __xxxxxxx__xx_x__xxx_x(__x__x_xx_x____xxx__xx_));
                    if (pDocumentsLevel2a.Count > 0)
                    {
                        pDocumentsLevel2.AddRange(pDocumentsLevel2a);
                        if (_x_xx___x_x_xxxx__xxxxx_ != null) _x_xx___x_x_xxxx__xxxxx_(pDocumentsLevel2a);
                    }
                }
                else
                {
                    // The sort flag is true here, so each of the helper's three batches is ordered
                    // by the same comparer.
                    pDocumentsLevel2 = _xx_x____x___xx_xx_x_xxx(__x__x_xx_x____xxx__xx_, pCountLevel2, ref __x____x_xxxxxx_x_xx_xx, ref __x__xxxx_xxxxxx_x___xx_, ref __x_xx_xxxxx______xx_xx, ___x_xxxx_x_x__xx_____, _xx_____x__xx_xxx____x_, __xxx_x__x___x_x_xx____, _x____x_x_____x__x__x, _xxxx_x____xxxxxx_x____x, true, _xx_xx__xxx__x_x_x_x__xx, _x_xx___x_x_xxxx__xxxxx_);
                }
                pDocuments.AddRange(pDocumentsLevel2);
            }
            // The returned list holds level-1 results followed by level-2 results. It may be
            // shorter than requested, but the shown code never trims it.
            return pDocuments;
        }

        /// <summary>
        /// The helper searches three index types in a fixed order, each resuming from its own
        /// cursor. Each search asks only for what is still missing. For example, if 10 are
        /// requested and the first index returns 4, the second is asked for 6.
        /// </summary>
        private List<Document> _xx_x____x___xx_xx_x_xxx(string __xx_____xx_xxx_x_x____, int _xxxxx______xx_x__x____x, ref ScoreDoc _x_xxxxxx___xxxxxx_xxx_x, ref ScoreDoc _x_xxx_x_xxxxx_x_xxx__xx, ref ScoreDoc _xx_xx_x_x_x_xx______x__, Guid? ___xx_x__xx__x___x__x, List<Guid> __x_x_x_x__xx_x_____xxxx, List<Guid> _x__x___xxxx___xx__xxx_x, List<string> _x_____x_____x_xx_xxxx_x, bool _xx__x_xx_xxxx_x_______x, bool _x___xx_x_x_xxx_x, CancellationTokenSource _xxx_x_xx__xxxx__x_x_, Action<List<Document>> __xxxx__x_x___x_xx__x_)
        {
            List<Document> pDocuments = new List<Document>();

            // The first index type searched is `_______x_x_xxxxx_xx____x`.
            List<Document> pDocumentsLevel2a = _____xxxxx_xxx_x_x_x_xxx(__xx_____xx_xxx_x_x____, _xxxxx______xx_x__x____x, ref _x_xxxxxx___xxxxxx_xxx_x, ___xx_x__xx__x___x__x, __x_x_x_x__xx_x_____xxxx, _x__x___xxxx___xx__xxx_x, _x_____x_____x_xx_xxxx_x, ____x___x_x_xxxxx_xx_._______x_x_xxxxx_xx____x, _xx__x_xx_xxxx_x_______x, _xxx_x_xx__xxxx__x_x_, false);
            // On cancellation only the results collected so far are returned. The current batch is
            // dropped, and no callback is made for it.
            if (_xxx_x_xx__xxxx__x_x_ != null && _xxx_x_xx__xxxx__x_x_.IsCancellationRequested) return pDocuments;
            // Sorting happens within each batch only, so the batches keep their index order in the
            // combined list.
            if (_x___xx_x_x_xxx_x)
            {
                pDocumentsLevel2a.Sort(new __xxxxxxx__xx_x__xxx_x(__xx_____xx_xxx_x_x____));
            }
            if (pDocumentsLevel2a.Count > 0)
            {
                pDocuments.AddRange(pDocumentsLevel2a);
                // The callback receives each batch separately rather than the running total.
                if (__xxxx__x_x___x_xx__x_ != null) __xxxx__x_x___x_xx__x_(pDocumentsLevel2a);
            }

            // The second search uses `__xx_x_xxx__xxxx_x__x_xx` with the remaining count and the
            // second cursor.
            pDocumentsLevel2a = _____xxxxx_xxx_x_x_x_xxx(__xx_____xx_xxx_x_x____, _xxxxx______xx_x__x____x - pDocuments.Count, ref _x_xxx_x_xxxxx_x_xxx__xx, ___xx_x__xx__x___x__x, __x_x_x_x__xx_x_____xxxx, _x__x___xxxx___xx__xxx_x, _x_____x_____x_xx_xxxx_x, ____x___x_x_xxxxx_xx_.__xx_x_xxx__xxxx_x__x_xx, _xx__x_xx_xxxx_x_______x, _xxx_x_xx__xxxx__x_x_, false);
            if (_xxx_x_xx__xxxx__x_x_ != null && _xxx_x_xx__xxxx__x_x_.IsCancellationRequested) return pDocuments;
            if (_x___xx_x_x_xxx_x)
            {
                pDocumentsLevel2a.Sort(new __xxxxxxx__xx_x__xxx_x(__xx_____xx_xxx_x_x____));
            }
            if (pDocumentsLevel2a.Count > 0)
            {
                pDocuments.AddRange(pDocumentsLevel2a);
                if (__xxxx__x_x___x_xx__x_ != null) __xxxx__x_x___x_xx__x_(pDocumentsLevel2a);
            }

            // The third search uses `____xx_xx__xxx_____x___` and the third cursor. Its requested
            // count shrinks by whatever the first two searches returned.
            pDocumentsLevel2a = _____xxxxx_xxx_x_x_x_xxx(__xx_____xx_xxx_x_x____, _xxxxx______xx_x__x____x - pDocuments.Count, ref _xx_xx_x_x_x_xx______x__, ___xx_x__xx__x___x__x, __x_x_x_x__xx_x_____xxxx, _x__x___xxxx___xx__xxx_x, _x_____x_____x_xx_xxxx_x, ____x___x_x_xxxxx_xx_.____xx_xx__xxx_____x___, _xx__x_xx_xxxx_x_______x, _xxx_x_xx__xxxx__x_x_, false);
            if (_xxx_x_xx__xxxx__x_x_ != null && _xxx_x_xx__xxxx__x_x_.IsCancellationRequested) return pDocuments;
            if (_x___xx_x_x_xxx_x)
            {
                pDocumentsLevel2a.Sort(new __xxxxxxx__xx_x__xxx_x(__xx_____xx_xxx_x_x____));
            }
            if (pDocumentsLevel2a.Count > 0)
            {
                pDocuments.AddRange(pDocumentsLevel2a);
                if (__xxxx__x_x___x_xx__x_ != null) __xxxx__x_x___x_xx__x_(pDocumentsLevel2a);
            }

            // The combined list holds the batches in index order: first, second, then third.
            return pDocuments;
        }
    }
}
