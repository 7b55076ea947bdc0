/*
 * Takes an input string and returns a position, reporting two flags through its out parameters.
 * Several guard checks near the start can return the current position property unchanged before
 * anything is modified. Otherwise the method may insert a marker at the start or end of the line,
 * depending on the input's prefix or suffix. It then picks an optional read range from one of two
 * pairs of properties and computes the result through one of several calls chosen by object state
 * and the input. Follow-up passes can either recurse with the input shortened by one character or
 * apply a returned text over a range measured back from the current start.
 */
using System;
using System.Collections.Generic;
using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx;

namespace Ixlerio.__xxx__x_x___xxx___x__x_
{
    public partial class _x_xx___x_x_xx__xx_xx_x_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// The first out flag becomes true when a marker is inserted, when the main call reports a
        /// merge, when a branch count exceeds one, or when a returned text is applied. The second
        /// out flag is only given a value by the call near the end and is forced true when that
        /// text is non-null.
        /// </summary>
        public _x__x_xxx_x_x_x_xxxxxx _x_x__xx_____xx_x_xx___x(string _xx__x_____x__xx_x___xxx
            , out bool _xx__xxxx_xxxxx_xx___xx_, out bool _xx____xxxx_xx__x__xxx_)
        {
            // The early returns below the outer guard leave both flags false. The return after the
            // range check further down can already carry a true first flag from the line-edge
            // insertion.
            _xx__xxxx_xxxxx_xx___xx_ = false;
            _xx____xxxx_xx__x__xxx_ = false;

            if (____xxxx_xxxx__xxx______.__xxxx_x___xx_______x__x)
            {
                if (__xxx__xx_xxxxx_xx_xxx)
                {
                    return ___x_x__xx________xx__._xx_xxx____xxxx_xx_xx_x_;
                }
                // Either of these two inputs skips the three line checks below, so it can proceed
                // even when the other guard field is set.
                var isSpecialInput =
                    _xx__x_____x__xx_x___xxx == ______x_x_xxxx_x__x_x___("å", "n¬\u0018µP¯J¡")
                    || _xx__x_____x__xx_x___xxx == ______x_x_xxxx_x__x_x___("R", "v¦ÄvØ\u00A0\u008C¢Hz\u0082Ð¤\u0019");
                if (___x_x_x___x_xx_x_x_x_ && !isSpecialInput)
                {
                    bool firstCheck = _____x__xx____x_x___xxxx._xxx_xx__xxx__x__x__x___(
                        ____xxxx_xxxx__xxx______._x_xxxx__xxx_x____xxxx__(
                            ___x_x__xx________xx__._xx_xxx____xxxx_xx_xx_x_._xxxx__x_x_____x____xx_));
                    bool secondCheck = _____x__xx____x_x___xxxx.__xxx_x_x_xx___x_xxx_x_x(
                        ____xxxx_xxxx__xxx______._x_xxxx__xxx_x____xxxx__(
                            ___x_x__xx________xx__._xx_xxx____xxxx_xx_xx_x_._xxxx__x_x_____x____xx_));
                    bool thirdCheck = _____x__xx____x_x___xxxx.___x_x_xx_xx_xx__x___x_(
                        ____xxxx_xxxx__xxx______._x_xxxx__xxx_x____xxxx__(
                            ___x_x__xx________xx__._xx_xxx____xxxx_xx_xx_x_._xxxx__x_x_____x____xx_));
                    // The non-short-circuit | means all three checks always run before the
                    // decision is made.
                    if (firstCheck | secondCheck | thirdCheck)
                    {
                        return ___x_x__xx________xx__._xx_xxx____xxxx_xx_xx_x_;
                    }
                }
            }

            // The sheet is captured after the first call, and this value is what gets restored if
            // a multi-count branch is found later.
            _x__x____xx___xxxxx___x_();
            var sheet = ___x_x__x__x__x_____x___;

            __xx___x__x_xxxxxxxxx();
            var position = ___x_x__xx________xx__._____x__xx_x__xx_x_x__x_;

            // Only the row of the captured position is kept; it feeds the lookup of items and the
            // line predicate below.
            int line = position._xxxx__x_x_____x____xx_;

            if (_xx__x_____x__xx_x___xxx == ______x_x_xxxx_x__x_x___("K", "")
                || _xx__x_____x__xx_x___xxx == ______x_x_xxxx_x__x_x___("ê", "Îo£þYÂåP\u009C"))
            {
                // The items for this row are scanned in order, and only the first one that accepts
                // the position is acted on before returning.
                if (____xxxx_xxxx__xxx______.__x_x___x__x_x___x_x_x_x(position))
                {
                    foreach (_xx_xx__x_xxxx___xxx___x item
                        in ____xxxx_xxxx__xxx______.__xx____xxxx_xxx_xx_xx(
                            position._xxxx__x_x_____x____xx_))
                    {
                        if (item.__x_x_____xxx_______x_(position))
                        {
                            _xxx____xx__x__xx_x_xx(item.__xxxxx__xx_xxxx_x__xxx_);
                            _x_xxxx_x_xxx_xx_x(____xxxx___xxx_xx______._x__x_x__x_xxxx_x_xxxxx_, false, true);
                            return ___x_x__xx________xx__._xx_xxx____xxxx_xx_xx_x_;
                        }
                    }
                }
            }

            if (!___x_x__xx________xx__.__x____xx__x_______xx__
                && _xx__x_____x__xx_x___xxx != ______x_x_xxxx_x__x_x___(")", "ÔH4Òû\u0014,iÌ\u0018")
                && _xx__x_____x__xx_x___xxx != ______x_x_xxxx_x__x_x___("Ð", "\u0080\u0006§¬")
                && ____xxxx_xxxx__xxx______._xx__x_x__x____x_x_xxxx(line))
            {
                string lineText = _xx______x__x_x__x_x_x.____x_x___x_x__._x_xxxx__xxx_x____xxxx__(
                    ___x_x__x__x__x_____x___._x___x__xx__x_x_x_____xx._xxxx__x_x_____x____xx_);
                // When a suffix is found, its length is excluded, so the end-of-line test compares
                // against the length before it. For example, a 12-character line with a
                // 3-character suffix gives lineLength 9.
                int lineLength = lineText.Length;
                var suffix = _____x__xx____x_x___xxxx._x_x__xx__x___xx_____xxx(lineText, out int _, out int _);
                if (suffix != null)
                {
                    lineLength = lineText.Length - suffix.ToString().Length;
                }

                // Column 0 is tested first, so on a line whose effective length is 0, only the
                // start-of-line branch can run.
                if (position._____xxxx_x_xx_x____x_x == 0)
                {
                    if (!_xx__x_____x__xx_x___xxx.StartsWith(______x_x_xxxx_x__x_x___("Ü", "\u0086Ë\u0082Ë^a¬ê¶Ë"), StringComparison.OrdinalIgnoreCase)
                        || _xx__x_____x__xx_x___xxx.StartsWith(______x_x_xxxx_x__x_x___("ìË", "B\u0004ûn-\u000C\u0091"), StringComparison.OrdinalIgnoreCase))
                    {
                        // The insertion happens if the input lacks the first prefix or carries the
                        // second one, and the comparison ignores case in both tests.
                        __x__xx__x______xx__x__(position, ____x__x___x_.___x_x_xxx_x_xx______x_, null);
                        // Only the local position is shifted by one; the later main call and the
                        // early recursive return both use this shifted value.
                        position = _x__x_xxx_x_x_x_xxxxxx._x_x______x_x__x___x___x(position, 1);
                        _xx__xxxx_xxxxx_xx___xx_ = true;
                    }
                }
                else if (position._____xxxx_x_xx_x____x_x == lineLength)
                {
                    if (!_xx__x_____x__xx_x___xxx.EndsWith(______x_x_xxxx_x__x_x___("¸", "¡ty5¡"), StringComparison.OrdinalIgnoreCase)
                        || _xx__x_____x__xx_x___xxx.EndsWith(______x_x_xxxx_x__x_x___("\u0085\u009C", "\u0094Yâ\t\u009EO'"), StringComparison.OrdinalIgnoreCase))
                    {
                        // At the end of the line the position is not shifted, because the
                        // insertion lies after it.
                        __x__xx__x______xx__x__(position, ____x__x___x_.___x_x_xxx_x_xx______x_, null);
                        _xx__xxxx_xxxxx_xx___xx_ = true;
                    }
                }
            }

            // 定題化
            if (____xxxx_xxxx__xxx______.__x___x_x__x_xx_x__xxx_x(
                ___x_x__xx________xx__._____x__xx_x__xx_x_x__x_, ___x_x__xx________xx__.____x_xxx_x_____x__xx_x_, true, false))
            {
                return ___x_x__xx________xx__._xx_xxx____xxxx_xx_xx_x_;
            }

            _xxxxx____x_xx_x_xx__x(______x_x_xxxx_x__x_x___("", "Æéo*\u0018\u0087Þ"), false);

            _x__x_xxx_x_x_x_xxxxxx readBegin;       // 讀取起點
            _x__x_xxx_x_x_x_xxxxxx readEnd;         // 讀取終點
            // The first pair of properties takes priority over the second. In every branch,
            // readBegin and readEnd are either both set or both null, and the null readBegin is
            // what the later blocks test.
            if (___x_x__xx________xx__._x__x___x_____xxx___x__)
            {
                readBegin = ___x_x__xx________xx__.___xx_x__x__x_xx_____xx;
                readEnd = ___x_x__xx________xx__.__x_xx_x_x_____x__x_x_x;
            }
            else if (___x_x__xx________xx__.__x____xx__x_______xx__)
            {
                readBegin = ___x_x__xx________xx__._____x__xx_x__xx_x_x__x_;
                readEnd = ___x_x__xx________xx__.____x_xxx_x_____x__xx_x_;
            }
            else
            {
                readBegin = null;
                readEnd = null;
            }

            _x__x_xxx_x_x_x_xxxxxx result = null;
            bool merged = false;

            // This path is taken only when the first range flag is off, a property is true, the
            // position check passes and the try-lookup fails; its out value is discarded.
            if (!___x_x__xx________xx__._x__x___x_____xxx___x__
                && _xx______x__x_x__x_x_x.___xxx_x_____x_xx__x_xx
                && ____xxxx_xxxx__xxx______._x_xxxx__x__xx_xx_xx_x(
                    _xx______x__x_x__x_x_x._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx)
                && !____xxxx_xxxx__xxx______.__x_x__x_x_xxxxxxx_x___x(
                    _xx______x__x_x__x_x_x._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx
                    , _xx______x__x_x__x_x_x._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___
                    , out _xx_xx__x_xxxx___xxx___x _))
            {
                // With a read range present, text and a sheet are first obtained and handed on
                // together before any result is computed.
                if (readBegin != null)
                {
                    var text = _xx______x__x_x__x_x_x._xx__xx___xxxx_x__x_x_x_._x__x_______x_xx_x__xxxx(
                        _xx______x__x_x__x_x_x._____x_xxx__x_x_x_xxx__x, out _xx__xx_x___xxx__xxxxxxx textSheet, false, false, false);
                    _xx______x__x_x__x_x_x._xx__xx___xxxx_x__x_x_x_._xxxx__xx____xx__xx(_xx______x__x_x__x_x_x
                        , text, textSheet, null, null, false);
                }

                // Only these four inputs can take the alternative text path; any other input goes
                // straight to the main call.
                if (_xx__x_____x__xx_x___xxx == ______x_x_xxxx_x__x_x___("¹", "©cAe\u009Caôy\u0096\r\u001Bó]\\")
                    || _xx__x_____x__xx_x___xxx == ______x_x_xxxx_x__x_x___("¸", "")
                    || _xx__x_____x__xx_x___xxx == _____x__xx____x_x___xxxx.__x_xxx__x_xx__xx_xx_x__
                    || _xx__x_____x__xx_x___xxx == _____x__xx____x_x___xxxx.___x__xx______x__x_x___)
                {
                    if (____xxxx_xxxx__xxx______._xx__x_x__x____x_x_xxxx(
                        _xx______x__x_x__x_x_x._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx._xxxx__x_x_____x____xx_)
                        && !____xxxx_xxxx__xxx______.___x_xx_xxx__x_xx_x___x(
                            _xx______x__x_x__x_x_x._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx,
                            _xx______x__x_x__x_x_x._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___))
                    {
                        result = ____xxxx_xxxx__xxx______.____xx__xxx__xx_x_x_x__(
                            position, _xx__x_____x__xx_x___xxx, ___x_x__x__x__x_____x___, out _, out merged, false);
                    }
                    else
                    {
                        // On this path the result comes from the returned sheet's member, and
                        // merged stays false.
                        var text = _xx______x__x_x__x_x_x._xx__xx___xxxx_x__x_x_x_.___x_xx__x__x___xx_x____(
                            _xx__x_____x__xx_x___xxx, _xx______x__x_x__x_x_x._____x_xxx__x_x_x_xxx__x, out _xx__xx_x___xxx__xxxxxxx textSheet);
                        _xx______x__x_x__x_x_x._xx__xx___xxxx_x__x_x_x_._xxxx__xx____xx__xx(_xx______x__x_x__x_x_x
                            , text, (_xx__xx_x___xxx__xxxxxxx)null, null, null, false);
                        result = textSheet.____x___x__xx__xx_______;
                    }
                }
                else
                {
                    result = ____xxxx_xxxx__xxx______.____xx__xxx__xx_x_x_x__(
                        position, _xx__x_____x__xx_x___xxx, ___x_x__x__x__x_____x___, out _, out merged, false);
                }
            }
            else
            {
                if (readBegin != null)
                {
                    // The sheet is read before the following call, so the later call receives the
                    // value held beforehand.
                    var currentSheet = ___x_x__x__x__x_____x___;
                    _xxx____xx__x__xx_x_xx(readBegin);
                    ____xxxx_xxxx__xxx______._xx_xxxx____x_x__xxx___(readBegin, readEnd, currentSheet, out _, false);
                    // The position is recomputed from the read range so the main call below works
                    // at the adjusted location.
                    position = position._x__xxxx__xx_x_x________(readBegin, readEnd);
                }

                // 定題化
                result = ____xxxx_xxxx__xxx______.____xx__xxx__xx_x_x_x__(
                    position, _xx__x_____x__xx_x___xxx, ___x_x__x__x__x_____x___, out _, out merged, false);
            }

            // The | keeps a true flag from the line-edge insertion even when no merge occurred.
            _xx__xxxx_xxxxx_xx___xx_ = _xx__xxxx_xxxxx_xx___xx_ | merged;

            // The guard field that gated the early line checks is passed in here as well, so it
            // also shapes the final result.
            result = _xx______x__x_x__x_x_x.__xxx__x___x__x_xx_xx_x_(result,
                __x____x____xxx__xxxx_xx.____________x__xx__x___x, ___x_x_x___x_xx_x_x_x_, false, false, false);

            _xxx____xx__x__xx_x_xx(result);
            ___x_x__xx________xx__.__xx_x_x__xx_xx__x_____ = true;

            // 分析結構
            _xx__xxxx_xx_____xxxx_(______x_x_xxxx_x__x_x___("", ""));

            __x_x__x__x___xxx_x__xxx.___xx_x_x_x_xxx___x_xxx = true;
            _x___xx_x_x_xx__xx_x_();

            if (_xx______x__x_x__x_x_x._xx___xxx____x_xx__x_xxx)
            {
                // Only the first branch whose count exceeds one triggers the rollback; the rest
                // are not examined.
                foreach (_x__xxxx___x__x__x_x_xxx<_x___xxxxx__x_xx_xx__x_> branch in _________xxxx_x__xx_xx_x(
                    0, false, -1))
                {
                    if (branch.___x_x_x__x____xxx__x__x > 1)
                    {
                        _xx__xxxx_xxxxx_xx___xx_ = true;
                        ____xxxx_xxxx__xxx______._____x_x_xx___x_____xx(
                            ___x_x__x__x__x_____x___, _xx____x___xxx___xx_x);
                        // The sheet captured at the start is restored before the retry.
                        ___x_x__xx________xx__.__x_x_x_x_xxxx__xxxxx_x_(sheet);
                        ____xxxx_xxxx__xxx______.__xxx____xx__x__xx___xxx();
                        // The retry drops the last character, for example "abc" becomes "ab".
                        // Recursion is bounded by the input length, and the retry's out flags are
                        // discarded. A one-character input instead returns the local position.
                        return _xx__x_____x__xx_x___xxx.Length > 1 ? _x_x__xx_____xx_x_xx___x(
                            _xx__x_____x__xx_x___xxx.Substring(0, _xx__x_____x__xx_x___xxx.Length - 1), out _, out _)
                            : position;
                    }
                }
            }

            if (_x__xxxx_x__xxx_xxx.___xx____xx_xx_xxxxxxx_)
            {
                __xx____x_x_xx____xxx__(
                    ___x_x__x__x__x_____x___, false, true);
            }

            // The second out flag takes whatever this call reports, then is overwritten with true
            // if text is returned.
            var text_recur = ___x_x__x_x__x__x_xxxxx(_xx__x_____x__xx_x___xxx,
                ___x_x__x__x__x_____x___, out _, out _xx____xxxx_xx__x__xxx_);
            if (text_recur != null)
            {
                _xx__xxxx_xxxxx_xx___xx_ = true;
                _xx____xxxx_xx__x__xxx_ = true;

                // Each string read while the property stays true is passed on at once and pushed,
                // so the later pops handle them in reverse order.
                var children = new Stack<string>();
                while (____xxxx_xxxx__xxx______._xx_x__x_x___x_x__x___xx)
                {
                    string child__ = ____xxxx_xxxx__xxx______.__x_xxx___x_x______x_x__;
                    _xx__xxxx_xx_____xxxx_(child__);
                    children.Push(child__);
                }

                if (text_recur == ______x_x_xxxx_x__x_x___("\0\u000F", "~;´µí") + _x_xxx_xxx__xxx__xx__x.__xx_x__x_xxxx__xxx
                    + ______x_x_xxxx_x__x_x___("¨·", "\u009Fe\u009Dé\u001Bó¦Ìo©Æ"))
                {
                    string textLayer_begin = ______x_x_xxxx_x__x_x___("G\u0006u\u0014", "ýÙ4\u000FPn´mÑÌ\u009D\u0088´");
                    // The layer start sits on the current start row, moved left by the length of
                    // the begin string.
                    var textLayerBegin = new _x__x_xxx_x_x_x_xxxxxx(
                        ___x_x__xx________xx__._____x__xx_x__xx_x_x__x_._xxxx__x_x_____x____xx_,
                        ___x_x__xx________xx__._____x__xx_x__xx_x_x__x_._____xxxx_x_xx_x____x_x -
                        textLayer_begin.Length);
                    // The content range is inset by two on each side of the returned text. For
                    // example, a layer start at column 16 with a 10-character text gives content
                    // from column 18 to 24.
                    var recuContentBegin = new _x__x_xxx_x_x_x_xxxxxx(
                        ___x_x__xx________xx__._____x__xx_x__xx_x_x__x_._xxxx__x_x_____x____xx_,
                        textLayerBegin._____xxxx_x_xx_x____x_x + 2);
                    var recuContentEnd = new _x__x_xxx_x_x_x_xxxxxx(
                        ___x_x__xx________xx__._____x__xx_x__xx_x_x__x_._xxxx__x_x_____x____xx_,
                        textLayerBegin._____xxxx_x_xx_x____x_x + text_recur.Length - 2);
                    __xx____xxxx__x__x_x_x__(text_recur,
                        textLayerBegin, ___x_x__xx________xx__._____x__xx_x__xx_x_x__x_, out _, false);
                    _xx______x__x_x__x_x_x._xx_x_____x__x__x______x(recuContentBegin, recuContentEnd, true);
                }
                else
                {
                    // Without the special text, the returned text is applied over the range from
                    // column 0 of the start row to the current start.
                    __xx____xxxx__x__x_x_x__(text_recur,
                        new _x__x_xxx_x_x_x_xxxxxx(
                            ___x_x__xx________xx__._____x__xx_x__xx_x_x__x_._xxxx__x_x_____x____xx_, 0),
                        ___x_x__xx________xx__._____x__xx_x__xx_x_x__x_, out _, false);
                }

                // The strings are popped last-in first-out, pairing each with the order in which
                // it was pushed.
                while (children.Count > 0)
                {
                    _xxxxx____x_xx_x_xx__x(children.Pop(), false);
                }
            }

            // This call runs only on the normal path; every early return and the recursive retry
            // skip it.
            __x_xxxx______x_____x___(false, true);

            // The returned value is the processed result, not the local position, which is used
            // only by the retry path.
            return result;
        }
    }
}
