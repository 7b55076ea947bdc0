/*
 * Inserts text at the current caret and returns the resulting position, reporting through out
 * flags whether content changed and whether an automatic replacement fired. Guard checks run first
 * and can return the unchanged position. The method may then add an item at the line's start or
 * end and clear any active selection before inserting through one of three routines, chosen by
 * plainInsert, the selection mode and a lookup on the current line. After inserting, a group count
 * above one makes it retry with one character fewer; otherwise a computed replacement is applied
 * while pending text is set aside and replayed.
 */
using D = Ixlerio._xx_xxxxxxxx__xxxx___xx;

namespace Ixlerio._xxxx______x_xxxx_x_xxx
{
    public partial class __x__xx__xx_x__xx___x___ : IIxlerioSheet, System.IDisposable
    {
        /// <summary>
        /// The outs start false and only ever become true. A recursive retry discards its own outs,
        /// but modified is already set by then. With plainInsert true, the special-line branch is
        /// skipped, the plain insert routine is used and the replacement step is skipped.
        /// </summary>
        public D.__x_____xx____x_x____x_ __xx__x___x_x___x_xx_xx(string text, out bool modified, out bool replaced, bool plainInsert = false)
        {
            modified = false;
            replaced = false;
            D.__x__x_xxxx____xxx____ savedRange;
            D.__x_____xx____x_x____x_ caret;
            int caretLine;
            D.__x_____xx____x_x____x_ selectionStart, selectionEnd, result;
            bool insertModified, isSpecialInput, guardSecond, guardThird;
            // Each early return below yields the caret position as it stood before any change,
            // with both outs still false.
            if (__x_xx____xxx_xx__xx___x._x_xx_x__xxx__xxx___)
            {
                if (___xx_xx___x____xx___xxx(_xxxxxxxxx__xx_x__xx__x))
                {
                    return _x__x____x__x__xxx_x___.___xxxx____xx___x_xx__;
                }
                // These two inputs bypass the three line checks below. All other text is tested
                // whenever the flag is set.
                isSpecialInput = text == _xx____xxxxxx__x___xx("Ö", "åuÍ²Qæ5\u0081\u000B") || text == _xx____xxxxxx__x___xx("þ", "ä3L\u0090\u0018ïp[±ÁýÔ-");
                if (___x__x_xxxxxx_x_x__xx_x && !isSpecialInput)
                {
                    bool guardFirst = D.____xxxx_x_x___x__x__._x____xx_xxxxx_x__x_xx(__x_xx____xxx_xx__xx___x._xx__xx________x______(_x__x____x__x__xxx_x___.___xxxx____xx___x_xx__.___x__x_x_xx____x_x_x_x_));
                    guardSecond = D.____xxxx_x_x___x__x__._xxx_xx__xxx_x__xx____(__x_xx____xxx_xx__xx___x._xx__xx________x______(_x__x____x__x__xxx_x___.___xxxx____xx___x_xx__.___x__x_x_xx____x_x_x_x_));
                    guardThird = D.____xxxx_x_x___x__x__._x___x_x_xx_x______xxx__(__x_xx____xxx_xx__xx___x._xx__xx________x______(_x__x____x__x__xxx_x___.___xxxx____xx___x_xx__.___x__x_x_xx____x_x_x_x_));
                    // The non-short-circuit | evaluates all three checks on the caret's line
                    // before deciding, so any one of them returning true blocks the insert.
                    if (guardFirst | guardSecond | guardThird)
                    {
                        return _x__x____x__x__xxx_x___.___xxxx____xx___x_xx__;
                    }
                }
            }
            _x_x__x_x___x___xx___xx();
            // The range is captured before the next call so it can be handed back on the duplicate
            // path near the end.
            savedRange = _xxxxxxxxx__xx_x__xx__x;
            _x___xx__x__xxx_xxxxx_xx();
            // This local caret is adjusted by later steps and is what the duplicate path returns,
            // while the final result comes from the insert routines.
            caret = _x__x____x__x__xxx_x___._xx_xxxx_xx__x_____xx_x;
            caretLine = caret.___x__x_x_xx____x_x_x_x_;
            // For either of these two inputs, the first entry on the caret's line that contains
            // the caret takes the caret to its target and ends the call. Nothing is inserted and
            // modified stays false.
            if (text == _xx____xxxxxx__x___xx("#", _xx_x___xx_x____x______x._x_x___xx_xxxxx_xxx_) || text == _xx____xxxxxx__x___xx("\u0013", "¾\u0096D\u007Fíbôª¥"))
            {
                if (__x_xx____xxx_xx__xx___x._xxxxxxxxx___x_xx_xx_xx_(caret))
                {
                    foreach (D._xx_xx_x_xx_______x___xx entry in __x_xx____xxx_xx__xx___x.____xxxxx_____x_____x__x(caret.___x__x_x_xx____x_x_x_x_))
                    {
                        if (entry.__x_xxxxx__x_x____(caret))
                        {
                            D.__x_____xx____x_x____x_ target = entry._xxx_x___x_x__xx_xxx__xx;
                            _x__x_____xxx_x_x_xx__xx(target);
                            __xx_x_xx_x_x___x__x___x(___x_xxxx____xxx_xxx__x._xxxx_xx____xx____x_x_x_, false, true);
                            return _x__x____x__x__xxx_x___.___xxxx____xx___x_xx__;
                        }
                    }
                }
            }
            string lineText;
            int lineLength;
            D.____xxx_x_xx_xxxx_xx_xxx suffix;
            int suffixStart, suffixLength;
            // Line edges are handled only with no active selection of this kind, for input other
            // than the two excluded strings, and on lines that pass the check.
            if (!_x__x____x__x__xxx_x___.___xxx__x_xxx_xxxxxx && text != _xx____xxxxxx__x___xx("\r", "\u0016j\u0096è") && text != _xx____xxxxxx__x___xx("9", "ßÙ\u0095ã¶") && __x_xx____xxx_xx__xx___x.__x_x__xxxx__x_x_x_xxxxx(caretLine))
            {
                lineText = _xx__x______xxxxxxxx__._xx__xxx_____x_x__xxx__x._xx__xx________x______(_xxxxxxxxx__xx_x__xx__x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_);
                lineLength = lineText.Length;
                // When a trailing part is found, the effective end excludes it. For a 20-character
                // line with a 5-character suffix, the end-of-line case triggers at column 15, not
                // 20.
                suffix = D.____xxxx_x_x___x__x__.__x_xxxxx_xxxx__xx_x___(lineText, out suffixStart, out suffixLength);
                if (suffix != null)
                {
                    lineLength = lineText.Length - suffix.ToString().Length;
                }
                // At column 0 the item is added before the text unless the text starts with the
                // first prefix. The second prefix overrides that exclusion, because the comparison
                // ignores case.
                if (caret.________xxx_x__x___xx__x == 0)
                {
                    if (!text.StartsWith(_xx____xxxxxx__x___xx(">", "3)H\u009D±ír<¡`ä²b\u0082"), System.StringComparison.OrdinalIgnoreCase) || text.StartsWith(_xx____xxxxxx__x___xx("?\u0016", "¸¥G½óÈ"), System.StringComparison.OrdinalIgnoreCase))
                    {
                        _x__x_x________x_____x(caret, _xx_x___xx_x____x______x._xxxxxx_x__xx____x_xxx_, null);
                        // The caret is rebuilt from the call given 1 so the later insert is placed
                        // after the item just added.
                        caret = D.__x_____xx____x_x____x_._x___xxx____x__xxx_x____(caret, 1);
                        modified = true;
                    }
                }
                else if (caret.________xxx_x__x___xx__x == lineLength)
                {
                    // This mirrors the column 0 case with suffixes. Here the item goes after the
                    // insert point, so the caret is left where it is.
                    if (!text.EndsWith(_xx____xxxxxx__x___xx("{", "2P~\u0006bW¤'Ó"), System.StringComparison.OrdinalIgnoreCase) || text.EndsWith(_xx____xxxxxx__x___xx("\u001B2", "·¸»\u001B\u0086\u0095"), System.StringComparison.OrdinalIgnoreCase))
                    {
                        _x__x_x________x_____x(caret, _xx_x___xx_x____x______x._xxxxxx_x__xx____x_xxx_, null);
                        modified = true;
                    }
                }
            }
            // This check on the current selection bounds can still abort after the line-edge items
            // above were added. In that case the unchanged position is returned.
            if (__x_xx____xxx_xx__xx___x.___x______xx_x__xx__xx_(_x__x____x__x__xxx_x___._xx_xxxx_xx__x_____xx_x, _x__x____x__x__xxx_x___._x__xx____x___x___xxx_xx, true, false))
            {
                return _x__x____x__x__xxx_x___.___xxxx____xx___x_xx__;
            }
            __xx___xxx___x__x_x_xx__(_xx____xxxxxx__x___xx("îÀÆÙ±¾\u0085½§\u0092¿\u0091\u008BokrqqA~QW'*$>1\u000B", "zudSyf\\\u0095i\u001B\u0006¬"), false);
            // The two selection modes supply their bounds from different properties. Null bounds
            // mean there is nothing to remove before inserting.
            if (_x__x____x__x__xxx_x___._x_x_xxx_xx__x___x__xxx_)
            {
                selectionStart = _x__x____x__x__xxx_x___._xxx_x_xx___x_x_x_xx___x;
                selectionEnd = _x__x____x__x__xxx_x___._x_xxx_____x_xxxx_xx;
            }
            else if (_x__x____x__x__xxx_x___.___xxx__x_xxx_xxxxxx)
            {
                selectionStart = _x__x____x__x__xxx_x___._xx_xxxx_xx__x_____xx_x;
                selectionEnd = _x__x____x__x__xxx_x___._x__xx____x___x___xxx_xx;
            }
            else
            {
                selectionStart = null;
                selectionEnd = null;
            }
            result = null;
            insertModified = false;
            D._xx_xx_x_xx_______x___xx lineEntry;
            string undoText;
            D.__x__x_xxxx____xxx____ undoRange;
            bool firstIgnored;
            string replacedText;
            D.__x__x_xxxx____xxx____ replacedRange;
            bool secondIgnored;
            D.__x__x_xxxx____xxx____ currentRange;
            bool ignored;
            // The special path needs no plain insert, no selection of the first mode, the flag
            // set, a passing line check, and a failed lookup for the current line and column.
            if (!plainInsert && !_x__x____x__x__xxx_x___._x_x_xxx_xx__x___x__xxx_ && _xx__x______xxxxxxxx__._______x____xxx______ && __x_xx____xxx_xx__xx___x._xxx_xxx__xxx____x_x_xx_(_xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx) && !__x_xx____xxx_xx__xx___x._x_x_xxxx___xxxx_x_xxx_x(_xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx, _xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__, out lineEntry))
            {
                // With a selection, text and range are read and passed back through the same
                // object before inserting.
                if (selectionStart != null)
                {
                    undoText = _xx__x______xxxxxxxx__._xx______x__x__x____x_xx.____xxxxx_x___xxx____(_xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x, out undoRange, false, false, false);
                    _xx__x______xxxxxxxx__._xx______x__x__x____x_xx.__xx_xx_x_xxx_xxx__x____(_xx__x______xxxxxxxx__, undoText, undoRange, default, default, false);
                }
                // Four specific inputs can go through the replace routine instead of the normal
                // insert.
                if (text == _xx____xxxxxx__x___xx("¤", "\u0080í7\t4ª\rØ@\u00908\t") || text == _xx____xxxxxx__x___xx("ï", "\u0001ó\u0002ëù\u000CÍ") || text == D.____xxxx_x_x___x__x__.__xxxx____x___x_x___xxx_ || text == D.____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x)
                {
                    if (__x_xx____xxx_xx__xx___x.__x_x__xxxx__x_x_x_xxxxx(_xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_) && !__x_xx____xxx_xx__xx___x.__xxxxx_x_x__x_xxxxx___x(_xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx, _xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__))
                    {
                        result = __x_xx____xxx_xx__xx___x._xx_x__x_xxx_xxx_x_xxx(caret, text, _xxxxxxxxx__xx_x__xx__x, out firstIgnored, out insertModified, false);
                    }
                    else
                    {
                        // The replace routine returns new text and its range. The result position
                        // is taken from that range, since the normal insert is not used here.
                        replacedText = _xx__x______xxxxxxxx__._xx______x__x__x____x_xx._x_x__x_xx_xxx_xx____x(text, _xx__x______xxxxxxxx__._xx____xxxxx__xx__x_x, out replacedRange);
                        _xx__x______xxxxxxxx__._xx______x__x__x____x_xx.__xx_xx_x_xxx_xxx__x____(_xx__x______xxxxxxxx__, replacedText, default, default, default, false);
                        result = replacedRange._x_xxxxx_x____xx__x__x_x;
                    }
                }
                else
                {
                    result = __x_xx____xxx_xx__xx___x._xx_x__x_xxx_xxx_x_xxx(caret, text, _xxxxxxxxx__xx_x__xx__x, out secondIgnored, out insertModified, false);
                }
            }
            else
            {
                // On the general path a selection is removed first. The caret moves to its start,
                // the span is deleted and the local caret is adjusted against both bounds.
                if (selectionStart != null)
                {
                    currentRange = _xxxxxxxxx__xx_x__xx__x;
                    _x__x_____xxx_x_x_xx__xx(selectionStart);
                    __x_xx____xxx_xx__xx___x.__x__x_xx_x_xx_x__xxxx_x(selectionStart, selectionEnd, currentRange, out ignored, false);
                    caret = caret._xx___x___x_xx__xx_____(selectionStart, selectionEnd);
                }
                if (!plainInsert)
                {
                    result = __x_xx____xxx_xx__xx___x._xx_x__x_xxx_xxx_x_xxx(caret, text, _xxxxxxxxx__xx_x__xx__x, out ignored, out insertModified, false);
                }
                else
                {
                    result = __x_xx____xxx_xx__xx___x.____xx__x__x__xxxxxx___(caret, text, _xxxxxxxxx__xx_x__xx__x, out ignored, out insertModified, false);
                }
            }
            // OR keeps a true flag from the line-edge items even when the insert itself reports no
            // change.
            modified = modified | insertModified;
            // The insert position is passed through one more adjustment before the caret is placed
            // there, so callers get the adjusted value.
            result = _xx__x______xxxxxxxx__._x_xxx__xxx_x_x___x_x__x(result, __x_xxx___xx_xxx______x_._xx___xxx___xxxxxxx_xxx, ___x__x_xxxxxx_x_x__xx_x, false, false, false);
            _x__x_____xxx_x_x_xx__xx(result);
            _x__x____x__x__xxx_x___.___xx_x__xxxxx_x_xxxx_xx = true;
            ____xxx_xxx_x__x_x_xxx(_xx____xxxxxx__x___xx("ÆøîÁÙÆí¥¿º\u0087¹\u0093\u0086\u0090\u009BiiiFyOORLV)#", "ßÎÆ\u001AëÍß«"));
            __xxxx_xxxxx_xxxxxxxx_._x_xx__x_xxxx_x_xxx_xxx = true;
            _xxxxx__x_xxxxxxx___x__();
            bool retryIgnored;
            if (_xx__x______xxxxxxxx__.___x_xxx_xx___xx_x__xxx)
            {
                // If any enumerated group holds more than one member, the insert is treated as
                // unacceptable.
                foreach (_x__________x_xxxxx_x__x<__x__xxx_xxxx_x_x_xxxxxx> duplicate in _xxxxxxx___x____xxx__xxx(0, false, -1))
                {
                    if (duplicate._____xx__x_x_xxxxx____xx > 1)
                    {
                        modified = true;
                        __x_xx____xxx_xx__xx___x.____x_x_xx_xxxxxxx_xx(_xxxxxxxxx__xx_x__xx__x, new System.Action<D.__x__x_xxxx____xxx____>(______xx__x__x_x__xxxxx));
                        // The range saved before editing is handed back, then the call is retried
                        // without the last character. For example, "abc" retries as "ab".
                        _x__x____x__x__xxx_x___._x_x___xxx__x_xxx_x_xx_(savedRange);
                        __x_xx____xxx_xx__xx___x.____x_x_x_x__x_xxx____x_();
                        if (text.Length > 1)
                        {
                            return __xx__x___x_x___x_xx_xx(text.Substring(0, text.Length - 1), out ignored, out retryIgnored, false);
                        }
                        // Single-character text cannot be shortened, so the locally adjusted caret
                        // is returned with modified true.
                        return caret;
                    }
                }
            }
            if (___xx_____xxx_x______x._xx_x____xxx_xx__x_xx)
            {
                _x__xx_x_x_xxx__xx___xx(_xxxxxxxxx__xx_x__xx__x, false, true);
            }
            if (!plainInsert)
            {
                // Only non-plain inserts can trigger a replacement. A null result means none
                // applies, and replaced then keeps the value set by that call.
                string replacement = __x_x___xx__x_xxxxx_x_xx(text, _xxxxxxxxx__xx_x__xx__x, out _, out replaced);
                if (replacement != null)
                {
                    modified = true;
                    replaced = true;
                    // Pending texts are drained into a stack and each is handled as it is taken.
                    // Popping later replays them in reverse order of draining.
                    System.Collections.Generic.Stack<string> pending = new System.Collections.Generic.Stack<string>();
                    while (__x_xx____xxx_xx__xx___x._x____xx___x_____x____x)
                    {
                        string pendingText = __x_xx____xxx_xx__xx___x.__x__x_x_____xxx_xxx_x;
                        ____xxx_xxx_x__x_x_xxx(pendingText);
                        pending.Push(pendingText);
                    }
                    // For this one composed value the replacement covers only the marker before
                    // the caret, and part of it is then selected.
                    if (replacement == _xx____xxxxxx__x___xx("\u0084\u0083", "ÈOÞ©\u0087\nç") + D.___x_xx_xxx_x_x_x___x_x_._xxxxxx___xx__xx___x_xx_ + _xx____xxxxxx__x___xx("\u0007\u000E", ""))
                    {
                        string marker = _xx____xxxxxx__x___xx("\u0083Â±Ð", "â\tÎ%ð¨");
                        // Example: with the caret at column 10, a marker of length 3 and a
                        // replacement of length 9, start is column 7.
                        D.__x_____xx____x_x____x_ start = new D.__x_____xx____x_x____x_(_x__x____x__x__xxx_x___._xx_xxxx_xx__x_____xx_x.___x__x_x_xx____x_x_x_x_, _x__x____x__x__xxx_x___._xx_xxxx_xx__x_____xx_x.________xxx_x__x___xx__x - marker.Length);
                        // Continuing the example, the selection runs from column 9 to column 14,
                        // trimming two characters from each end of the replacement.
                        D.__x_____xx____x_x____x_ selectStart = new D.__x_____xx____x_x____x_(_x__x____x__x__xxx_x___._xx_xxxx_xx__x_____xx_x.___x__x_x_xx____x_x_x_x_, start.________xxx_x__x___xx__x + 2);
                        D.__x_____xx____x_x____x_ selectEnd = new D.__x_____xx____x_x____x_(_x__x____x__x__xxx_x___._xx_xxxx_xx__x_____xx_x.___x__x_x_xx____x_x_x_x_, start.________xxx_x__x___xx__x + replacement.Length - 2);
                        ___x_xxxxxx_____xx___x_(replacement, start, _x__x____x__x__xxx_x___._xx_xxxx_xx__x_____xx_x, out retryIgnored, false);
                        _xx__x______xxxxxxxx__.__xxxx__x__x__x_xx__xx_x(selectStart, selectEnd, true);
                    }
                    else
                    {
                        // Any other replacement overwrites everything from column 0 of the caret
                        // line up to the caret.
                        ___x_xxxxxx_____xx___x_(replacement, new D.__x_____xx____x_x____x_(_x__x____x__x__xxx_x___._xx_xxxx_xx__x_____xx_x.___x__x_x_xx____x_x_x_x_, 0), _x__x____x__x__xxx_x___._xx_xxxx_xx__x_____xx_x, out retryIgnored, false);
                    }
                    while (pending.Count > 0)
                    {
                        __xx___xxx___x__x_x_xx__(pending.Pop(), false);
                    }
                }
            }
            // This closing call also runs when no replacement applied. The returned result is
            // still the position computed after the insert, not the caret after a replacement.
            __x__xxx_xx___xxx_xxx___(false, true);
            return result;
        }
    }
}
