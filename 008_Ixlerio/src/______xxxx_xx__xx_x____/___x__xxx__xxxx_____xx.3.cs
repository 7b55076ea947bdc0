/*
 * Runs one highlighting step over the sheet's current item for a given text and returns a
 * two-field position value. The method can return early with the current value of a shared
 * property, or handle a matching hidden option and return. Otherwise it chooses a start and end
 * range, computes a result through one of several lookups, and applies it. It may then retry
 * itself with the text shortened by one character, or insert a sub-highlight string. `savedState`
 * is captured before any edits, so a retry can roll the shared state back first.
 */
using Ixlerio._x_xx_xx__x_x_xxxxx_xx_x;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixlerio.______xxxx_xx__xx_x____;

public partial class ___x__xxx__xxxx_____xx : IIxlerioSheet, IDisposable
{
    /// <summary>
    /// Every string literal compared or passed below goes through this helper with a key, so the
    /// real values exist only at run time.
    /// </summary>
    private static string _x__x___xxxx__xx_x_xx_x(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    #region Dictionary Highlighting Functions
    /// <summary>
    /// The first out flag ends up true if any step inserted or changed something. The second is
    /// true only when the sub-highlight step produced a string. Callers that leave the last
    /// argument at false get the full path, including the sub-highlight step.
    /// </summary>
    public _____xx___xxxxxxx_x_xx__ __x_____x__xxx__xx____xx(string ___xxxxxxxx__xxx_xxx_x_x, out bool _____xx_x_xxx__xxx_xx_x_, out bool _x___xx__x_xx__xx__xx___, bool _x_______xxxx___x_xxx__x = false)
    {
        // Both out parameters must be set before the early returns below, so those exits always
        // report false for both.
        _____xx_x_xxx__xxx_xx_x_ = false;
        _x___xx__x_xx__xx__xx___ = false;

        if (_xx_xxxxxxx__x___x___x_._x_xxx_xx_x_x__xx_xx__xx)
        {
            if (_x_x_x____xx_x____x___x(___xxxxx_x_x__x_xxx_xxx_))
            {
                return _x__x__x__x_xxxx_xx___xx.__xxxx____xxx_____x_xx_x;
            }

            // The three checks are joined with the non-short-circuit `|`, so all of them run even
            // when the first is already true.
            if (_x___x___xxx_x___xx____ && !(___xxxxxxxx__xxx_xxx_x_x == _x__x___xxxx__xx_x_xx_x("\u0007", "") || ___xxxxxxxx__xxx_xxx_x_x == _x__x___xxxx__xx_x_xx_x("\u0007", "\u0019Cþ±\u00A0¾K\u001FdCjÔ")))
            {
                if (Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x.____xxxx_x_____x_xx__xx_(_xx_xxxxxxx__x___x___x_.__x_xxxxx_x_x__xx___x_x_(_x__x__x__x_xxxx_xx___xx.__xxxx____xxx_____x_xx_x.__xx____xx______x__x____)) |
                    Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x.__x__xx__x_xx_xx_x__xx_(_xx_xxxxxxx__x___x___x_.__x_xxxxx_x_x__xx___x_x_(_x__x__x__x_xxxx_xx___xx.__xxxx____xxx_____x_xx_x.__xx____xx______x__x____)) |
                    Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x._______xx_xx_x____x_x__x(_xx_xxxxxxx__x___x___x_.__x_xxxxx_x_x__xx___x_x_(_x__x__x__x_xxxx_xx___xx.__xxxx____xxx_____x_xx_x.__xx____xx______x__x____)))
                {
                    return _x__x__x__x_xxxx_xx___xx.__xxxx____xxx_____x_xx_x;
                }
            }
        }

        _x_xxxxxxx_xx_x_xx_x_xx_();
        // This snapshot is taken after the first preparation call but before the second. The retry
        // path further down restores it.
        var savedState = ___xxxxx_x_x__x_xxx_xxx_;
        ____x_x__x_xx__();

        var cur = _x__x__x__x_xxxx_xx___xx._xxxx__x___x_xxxxx_xxx;
        var curIndex = cur.__xx____xx______x__x____;

        // hidden brackets (overrides regular brackets)
        if (___xxxxxxxx__xxx_xxx_x_x == _x__x___xxxx__xx_x_xx_x("\u009E", "") || ___xxxxxxxx__xxx_xxx_x_x == _x__x___xxxx__xx_x_xx_x("(", ""))
        {
            if (_xx_xxxxxxx__x___x___x_._x________xxx____x_x_(cur))
            {
                // Only the first option that accepts `cur` is used. Its token is applied, and the
                // method returns without reaching the range and lookup steps.
                foreach (_xx_xx_x____xxxx_x___x_x tokenOptionHidden in _xx_xxxxxxx__x___x___x_.__xxx__xxxx___x_x__xxxx(cur.__xx____xx______x__x____))
                {
                    if (tokenOptionHidden._xx_____x_xxx_x_xx_x__(cur))
                    {
                        var token = tokenOptionHidden._x_x_x_xxx_x_xx__xxx_xxx;
                        __x____x_x__xxxx_x_x____(token);
                        _x__x_x__xxxx_xx__x__x__(______x_x_x_x__x_x___x_x._x_x__xxx__x__xxx___xxxx, false, true);
                        return _x__x__x__x_xxxx_xx___xx.__xxxx____xxx_____x_xx_x;
                    }
                }
            }
        }

        // This is false whenever the flag that later makes `startPos` come from the current item
        // is set, or when the text is one of the two decoded exceptions.
        var rendersDoubleBrackets =
            !_x__x__x__x_xxxx_xx___xx._x____xxxxx__xx____x_x_ &&
            ___xxxxxxxx__xxx_xxx_x_x != (_x__x___xxxx__xx_x_xx_x("!", "Êèá\u0096")) &&
            ___xxxxxxxx__xxx_xxx_x_x != (_x__x___xxxx__xx_x_xx_x("w", "$³~'.»ïü\u0082")) &&
            _xx_xxxxxxx__x___x___x_._x__xxxxx_x__xx_xxx(curIndex);

        if (rendersDoubleBrackets)
        {
            var dbStr = __x___xx__xx__x__x_._______x_____x_xx_xxx_x_.__x_xxxxx_x_x__xx___x_x_
                (___xxxxx_x_x__x_xxx_xxx_._xx___xxxx__x_______x_x.__xx____xx______x__x____);
            var len = dbStr.Length;

            _xxxxxx___xxxxx____xx_x_ cTag = Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x._xxxxx__x____x__xx__x__(dbStr, out int tagStart, out int tagEnd);

            if (cTag != null)
            {
                len = dbStr.Length - cTag.ToString().Length;
            }

            if (cur._xx_xx_xx_xx_xx_x__x_ == 0)
            {
                // At offset 0 the marker is added unless the text starts with the first decoded
                // prefix and not the second. After adding it, `cur` moves forward by 1 to step
                // past it.
                if (!___xxxxxxxx__xxx_xxx_x_x.StartsWith(_x__x___xxxx__xx_x_xx_x("Ú", "\u0013¥{r\u0006\u0001~|\"]üÈ}vS"), StringComparison.OrdinalIgnoreCase) ||
                    ___xxxxxxxx__xxx_xxx_x_x.StartsWith(_x__x___xxxx__xx_x_xx_x("Ûò", "N\u0090³ôÒ\u0016Uux"), StringComparison.OrdinalIgnoreCase))
                {
                    __xx____xx_x_x___x_xx__x(cur, _xxxxxx_x_xx_xx__xx___._x_x_x__xxxxxxx_xxxxxx_x, null);
                    cur = _____xx___xxxxxxx_x_xx__._x_xxxxxx_xxxxxx_xx__xxx(cur, 1);
                    _____xx_x_xxx__xxx_xx_x_ = true;
                }
            }
            else if (cur._xx_xx_xx_xx_xx_x__x_ == len)
            {
                // At the end offset the same rule uses suffixes instead. `cur` is not moved,
                // because nothing follows the insertion point.
                if (!___xxxxxxxx__xxx_xxx_x_x.EndsWith(_x__x___xxxx__xx_x_xx_x("L", "\u001F@oa\u000EH-@Y¯Ä+w¿"), StringComparison.OrdinalIgnoreCase) ||
                    ___xxxxxxxx__xxx_xxx_x_x.EndsWith(_x__x___xxxx__xx_x_xx_x("½\u0094", "Qi!\u0006"), StringComparison.OrdinalIgnoreCase))
                {
                    __xx____xx_x_x___x_xx__x(cur, _xxxxxx_x_xx_xx__xx___._x_x_x__xxxxxxx_xxxxxx_x, null);
                    _____xx_x_xxx__xxx_xx_x_ = true;
                }
            }
        }

        if (_xx_xxxxxxx__x___x___x_._xxx__xx__x__x_x__x_xxxx(_x__x__x__x_xxxx_xx___xx._xxxx__x___x_xxxxx_xxx, _x__x__x__x_xxxx_xx___xx._x___xxxxxx____x_xx_____, true, false))
        {
            return _x__x__x__x_xxxx_xx___xx.__xxxx____xxx_____x_xx_x;
        }

        ___xx__xxxx___xxxxxxx_x_(_x__x___xxxx__xx_x_xx_x("Ii}pnW~T@K\u0014($7\u0003\n\u0019\u0019\u0019ÖéÿÿÂÜÆÙÓ", "Ó\u0015c³ßvÑ"), false);

        _____xx___xxxxxxx_x_xx__ startPos;
        _____xx___xxxxxxx_x_xx__ endPos;

        if (_x__x__x__x_xxxx_xx___xx._xxx______x_x_x________)
        {
            startPos = _x__x__x__x_xxxx_xx___xx._x_xx__x_xxx_x_xx_x___xx;
            endPos = _x__x__x__x_xxxx_xx___xx._xx__x___xx__xxx__xx__xx;
        }
        else if (_x__x__x__x_xxxx_xx___xx._x____xxxxx__xx____x_x_)
        {
            startPos = _x__x__x__x_xxxx_xx___xx._xxxx__x___x_xxxxx_xxx;
            endPos = _x__x__x__x_xxxx_xx___xx._x___xxxxxx____x_xx_____;
        }
        else
        {
            startPos = null;
            endPos = null;
        }

        bool ignoredFlag;
        _____xx___xxxxxxx_x_xx__ result = null;
        bool on = false;

        if (!_x_______xxxx___x_xxx__x &&
            !_x__x__x__x_xxxx_xx___xx._xxx______x_x_x________ &&
            __x___xx__xx__x__x_._x__xx_x__xxx_x_x______x &&
            _xx_xxxxxxx__x___x___x_._______xx_xx___xx_x_x_x_(__x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x) &&
            !_xx_xxxxxxx__x___x___x_._xxxxxxx_xxx_xx_____x_x(
                __x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x,
                __x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__,
                out _xx_xx_x____xxxx_x___x_x foundToken))
        {
            if (startPos != (_____xx___xxxxxxx_x_xx__)null)
            {
                string tokenStr = __x___xx__xx__x__x_._xx_x______x_____xx__._x_xxx_xx_xx___xx_x_xx_
                    (__x___xx__xx__x__x_._x___x_____x_____xxx_xx_,
                        out RemarkRange tokenTree,
                        false,
                        false,
                        false);

                __x___xx__xx__x__x_._xx_x______x_____xx__._xxxx___xx_xxxx_xx__(
                    __x___xx__xx__x__x_, tokenStr, tokenTree, null, null, false);
            }

            // Four texts divert to a separate path. Two are decoded literals and two come from
            // static members.
            if (___xxxxxxxx__xxx_xxx_x_x == _x__x___xxxx__xx_x_xx_x("\u001F", "") ||
                ___xxxxxxxx__xxx_xxx_x_x == _x__x___xxxx__xx_x_xx_x("\u009D", "#q¿<\u0007") ||
                ___xxxxxxxx__xxx_xxx_x_x == Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x._____xx_xx__x___x__xx ||
                ___xxxxxxxx__xxx_xxx_x_x == Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x._xx__x___x___xxx_xx__)
            {
                if (_xx_xxxxxxx__x___x___x_._x__xxxxx_x__xx_xxx(__x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x.__xx____xx______x__x____) &&
                    !_xx_xxxxxxx__x___x___x_._x___xx___xx_x_xxxxxx_(__x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x, __x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__)
                    )
                {
                    result = _xx_xxxxxxx__x___x___x_._xx_x__xx__x_xxxx____x_x(
                        cur, ___xxxxxxxx__xxx_xxx_x_x, ___xxxxx_x_x__x_xxx_xxx_,
                        out ignoredFlag, out on, false);
                }
                else
                {
                    // On this path `on` is never assigned and stays false. The result comes from
                    // the tree that the call returns, not from the token string itself.
                    var jsToken = __x___xx__xx__x__x_._xx_x______x_____xx__._x___xx_xxxxxxxx___x_x_(
                        ___xxxxxxxx__xxx_xxx_x_x, __x___xx__xx__x__x_._x___x_____x_____xxx_xx_, out RemarkRange jsTree);

                    __x___xx__xx__x__x_._xx_x______x_____xx__._xxxx___xx_xxxx_xx__(
                        __x___xx__xx__x__x_, jsToken,
                        (RemarkRange)null, null, null, false);

                    result = jsTree._____xxx_xx_xxx_x_xx__x;
                }
            }
            else
            {
                result = _xx_xxxxxxx__x___x___x_._xx_x__xx__x_xxxx____x_x(
                    cur, ___xxxxxxxx__xxx_xxx_x_x, ___xxxxx_x_x__x_xxx_xxx_,
                    out ignoredFlag, out on, false);
            }
        }
        else
        {
            if (startPos != (_____xx___xxxxxxx_x_xx__)null)
            {
                // The state is captured before `startPos` is applied, so the following call
                // receives the state as it was before the move.
                var state = ___xxxxx_x_x__x_xxx_xxx_;
                __x____x_x__xxxx_x_x____(startPos);

                _xx_xxxxxxx__x___x___x_.___xxxx__x_xx__xx_x____x(
                    startPos, endPos,
                    state, out ignoredFlag, false);

                // `cur` is narrowed to the start–end range before the lookup below uses it.
                cur = cur.__xxxxx_xxx___x___x____x(startPos, endPos);
            }

            // Both calls take the same arguments; the last argument only selects which method
            // computes the result.
            if (!_x_______xxxx___x_xxx__x)
            {
                result = _xx_xxxxxxx__x___x___x_._xx_x__xx__x_xxxx____x_x(
                    cur, ___xxxxxxxx__xxx_xxx_x_x, ___xxxxx_x_x__x_xxx_xxx_,
                    out ignoredFlag, out on, false);
            }
            else
            {
                result = _xx_xxxxxxx__x___x___x_.__xxxx_xxx__xxxx_xx_x(
                    cur, ___xxxxxxxx__xxx_xxx_x_x, ___xxxxx_x_x__x_xxx_xxx_,
                    out ignoredFlag, out on, false);
            }
        }

        _____xx_x_xxx__xxx_xx_x_ = _____xx_x_xxx__xxx_xx_x_ || on;

        result = __x___xx__xx__x__x_.__x_____xx__x_x_xx___x__(result,
            __x____xxx_x__x_x__xxxxx.___x_xxxx_x_xxxxx_xx__x,
            _x___x___xxx_x___xx____, false, false, false);

        __x____x_x__xxxx_x_x____(result);
        _x__x__x__x_xxxx_xx___xx.__x__xxxx__x_x_x___xx_x = true;

        _x_____xx_x_xxxx__x_x_x_(_x__x___xxxx__xx_x_xx_x("ÑñÕÈÆÏ\u0096¬¨£\u008C\u0080\u009C\u009F\u009Ba`~pM@@VY5! 8", "Å\u0098fÓ%Ï"));

        ____xxxxxx_xxxx__x_xxxxx._x__x_xx___________x_xx_ = true;
        ____x_xxxxx__x_xx_x_x_xx();

        if (__x___xx__xx__x__x_._xx_x___xxxx____x_xx___)
        {
            foreach (__x_x___x__x_x_xxx_xx_x_<_x___x________xxxxx_xxxx> wordMatch in ___x__xx___xxxxxxxxx__xx(0, false, -1))
            {
                // Only the first match with a count above 1 is acted on. The shared state is
                // rolled back to `savedState` before the retry.
                if (wordMatch.___x_x___xx____xx_xx_x > 1)
                {
                    _____xx_x_xxx__xxx_xx_x_ = true;
                    _xx_xxxxxxx__x___x___x_.__x__xx__x_xxxx_xxxx__x_(___xxxxx_x_x__x_xxx_xxx_,
                        new Action<RemarkRange>(_x___xx_x__xxx___xxx__xx));

                    _x__x__x__x_xxxx_xx___xx.______xxxxxx__x_xxxx_xxx(savedState);
                    _xx_xxxxxxx__x___x___x_._x__xx_xxxx____x__xxxx_x();

                    if (___xxxxxxxx__xxx_xxx_x_x.Length > 1)
                    {
                        return __x_____x__xxx__xx____xx(
                            ___xxxxxxxx__xxx_xxx_x_x.Substring(0, ___xxxxxxxx__xxx_xxx_x_x.Length - 1),
                            out _, out _,
                            false);
                    }

                    return cur;
                }
            }
        }

        if (___xx__x_x_xx_xxxxx_.___x__xxx__x__xx__xxxx_x)
        {
            __xxx_xx_x_xx_xx_xx___x_(___xxxxx_x_x__x_xxx_xxx_, false, true);
        }

        if (!_x_______xxxx___x_xxx__x)
        {
            // This call also writes the second out flag directly. A non-null result then forces
            // both flags to true.
            string subHighlight = _x___x__x____x____x__x_(
                ___xxxxxxxx__xxx_xxx_x_x, ___xxxxx_x_x__x_xxx_xxx_, out _,
                out _x___xx__x_xx__xx__xx___);

            if (subHighlight != null)
            {
                _____xx_x_xxx__xxx_xx_x_ = true;
                _x___xx__x_xx__xx__xx___ = true;

                // The values read while the loop condition holds are passed on one at a time now.
                // They are popped back in reverse order after the insertion.
                Stack<string> ends = new Stack<string>();
                while (_xx_xxxxxxx__x___x___x_.__x_xx_x_x__xxx_x_xxx_)
                {
                    string end = _xx_xxxxxxx__x___x___x_._xx__x_xxxx_______x_x_x_;
                    _x_____xx_x_xxxx__x_x_x_(end);
                    ends.Push(end);
                }

                if (subHighlight == _x__x___xxxx__xx_x_xx_x("gn", "\u001AäÍv\"Á»Rq\u009FÜh") + Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxxxx____x_x_x___xx_xx_.__x_x_x_xxx__x_xx____x_ + _x__x___xxxx__xx_x_xx_x("\u0013\u001A", "ôE\u001BáL"))
                {
                    string suffix = _x__x___xxxx__xx_x_xx_x("µÔ«Ú", "");
                    // The insertion starts `suffix.Length` before the current offset, on the
                    // current item's first field.
                    var insertStart = new _____xx___xxxxxxx_x_xx__(
                        _x__x__x__x_xxxx_xx___xx._xxxx__x___x_xxxxx_xxx.__xx____xx______x__x____,
                        _x__x__x__x_xxxx_xx___xx._xxxx__x___x_xxxxx_xxx._xx_xx_xx_xx_xx_x__x_ - suffix.Length);
                    // The inner range skips two characters at each end of the inserted string. For
                    // an insertion at offset 10 with an 8-character string, the inner range is 12
                    // to 16.
                    var innerStart = new _____xx___xxxxxxx_x_xx__(
                        _x__x__x__x_xxxx_xx___xx._xxxx__x___x_xxxxx_xxx.__xx____xx______x__x____,
                        insertStart._xx_xx_xx_xx_xx_x__x_ + 2);
                    var innerEnd = new _____xx___xxxxxxx_x_xx__(
                        _x__x__x__x_xxxx_xx___xx._xxxx__x___x_xxxxx_xxx.__xx____xx______x__x____,
                        insertStart._xx_xx_xx_xx_xx_x__x_ + subHighlight.Length - 2);

                    _x_xxx__x_x_x___xx__xxx_(subHighlight, insertStart, _x__x__x__x_xxxx_xx___xx._xxxx__x___x_xxxxx_xxx, out _, false);
                    __x___xx__xx__x__x_.__x_x_x_x_xxx_x__x_xx__(innerStart, innerEnd, true);
                }
                else
                {
                    // Any other sub-highlight string is inserted at offset 0 of the current item.
                    _x_xxx__x_x_x___xx__xxx_(subHighlight,
                        new _____xx___xxxxxxx_x_xx__(_x__x__x__x_xxxx_xx___xx._xxxx__x___x_xxxxx_xxx.__xx____xx______x__x____, 0),
                        _x__x__x__x_xxxx_xx___xx._xxxx__x___x_xxxxx_xxx, out _, false);
                }

                while (ends.Count > 0)
                {
                    ___xx__xxxx___xxxxxxx_x_(ends.Pop(), false);
                }
            }
        }

        // Runs on every path that gets this far, including when no sub-highlight was inserted.
        __xx_xxx____x_xx_xx_x___(false, true);

        return result;
    }
    #endregion
}
