/*
 * Handles one piece of typed or pasted input for the sheet and returns the
 * _xx_x________x___xxxxx_x to continue from. It can return early without editing when guard checks
 * fail or when a matching candidate on the current line takes the input as a jump. Otherwise it
 * may mark the start or end of the line's caption, clear a range, and insert the input through
 * ___x_xx_xx____x_x___x___. It then runs post-processing on the result. The previous element is
 * saved first so it can be restored if the post-check finds a group larger than one and retries
 * the input with its last character dropped. Finally it may rewrite the line with replacement text
 * while the pending items drained from ___x_xx_xx____x_x___x___ are held aside and then replayed.
 */
using System;
using System.Collections.Generic;
using Ixlerio._x__xx__x_xxxxx_xx______;

namespace Ixlerio._x______xx__xxxxxxx_xxx
{
    public partial class _x__xx_______x_x__x__x_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Every string literal in this method passes through this helper together with its key, so
        /// two literals are equal only after decoding.
        /// </summary>
        private static string __xxx__xx___xxx__x_xx_x_(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// The two out flags start false; changed is set by caption marking, by insertion reporting
        /// a replacement, by the group check and by text replacement, while replaced is set only by
        /// the replacement step near the end.
        /// </summary>
        public _xx_x________x___xxxxx_x _x___x_xxx_x_xx_xxxx__xx(string input, out bool changed, out bool replaced)
        {
            changed = false;
            replaced = false;
            if (___x_xx_xx____x_x___x___.__x_x_xx_xxxx___xxxxxxx_)
            {
                // When both guard flags hold, nothing is touched and the value read from
                // __xx_____x_xx_____xx__ is returned as is.
                if (___x_xx__xx_xxxxx_x__x_)
                {
                    return __xx_____x_xx_____xx__._____xx__xxx___x_xx___x;
                }
                bool isSpecial = input == __xxx__xx___xxx__x_xx_x_("Ì", "&?\u001F=.Ì") || input == __xxx__xx___xxx__x_xx_x_("\u0004", "á\u0018/äM»");
                // Two specific inputs skip the three line checks; any other input is refused if
                // even one check holds for the text of that row.
                if (_x_xx_x_x__x_x_x_x_xxx && !isSpecial)
                {
                    bool firstCheck = _x_____xxxx_xxx___x__xx_.____x_xxxx___x_xx__x(___x_xx_xx____x_x___x___.__xx____x_xxxxxx_x_xx_x_(__xx_____x_xx_____xx__._____xx__xxx___x_xx___x.____x_x___x__xxxxx_x_x_));
                    bool secondCheck = _x_____xxxx_xxx___x__xx_.___xx__xx___xx___x____x_(___x_xx_xx____x_x___x___.__xx____x_xxxxxx_x_xx_x_(__xx_____x_xx_____xx__._____xx__xxx___x_xx___x.____x_x___x__xxxxx_x_x_));
                    bool thirdCheck = _x_____xxxx_xxx___x__xx_.___xx_x_xxx_x______xxx__(___x_xx_xx____x_x___x___.__xx____x_xxxxxx_x_xx_x_(__xx_____x_xx_____xx__._____xx__xxx___x_xx___x.____x_x___x__xxxxx_x_x_));
                    if (firstCheck || secondCheck || thirdCheck)
                    {
                        return __xx_____x_xx_____xx__._____xx__xxx___x_xx___x;
                    }
                }
            }
            ______x_x_x__x__xxx_x();
            // Kept so that the group check further down can restore this element before it
            // retries.
            var previousElement = _x_x_x_xxx_x_xx_xx_xx_xx;
            _xx_x__xx_xx__xx___x();
            _xx_x________x___xxxxx_x position = __xx_____x_xx_____xx__._x_x__x_xx__x_x_____x_x;
            // The first coordinate of the type serves as the row index, and the second serves as
            // the offset within that row.
            int line = position.____x_x___x__xxxxx_x_x_;
            if (input == __xxx__xx___xxx__x_xx_x_("\u0080", "") || input == __xxx__xx___xxx__x_xx_x_("ú", ""))
            {
                // For these two inputs, the first candidate on the row that accepts the position
                // consumes the input as a jump to its target, and nothing is inserted.
                if (___x_xx_xx____x_x___x___._xxxxx_xxxx___x__x__xxx(position))
                {
                    foreach (_x__xx__xx__xx_xxx__xxx_ candidate in ___x_xx_xx____x_x___x___._________x__x__x___x___x(position.____x_x___x__xxxxx_x_x_))
                    {
                        if (candidate.__x__x__xx_________x_xx_(position))
                        {
                            _xx_x________x___xxxxx_x target = candidate.___x_xx_x_xxxx___xxxxxxx;
                            _xxxx___xx_xx__xx____x_(target);
                            ___xxxx__xx_x_xxx_xx(__xx_xxx___x_x___xxx____.___xxxxx_xxx__x____xx_x, false, true);
                            return __xx_____x_xx_____xx__._____xx__xxx___x_xx___x;
                        }
                    }
                }
            }
            if (!__xx_____x_xx_____xx__._x__x_xx_xxxx___xx_x__ && input != __xxx__xx___xxx__x_xx_x_("8", "ì\u0096¾òàóçf\u0086") && input != __xxx__xx___xxx__x_xx_x_("t", "ú\u009F\u0016Í") && ___x_xx_xx____x_x___x___.__xx___xxx__xxx___x_xxxx(line))
            {
                string currentCaption = _xxxxx_xx_x_x___xxx._xx_xxx_x_____xx___xx__.__xx____x_xxxxxx_x_xx_x_(_x_x_x_xxx_x_xx_xx_xx_xx.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_);
                int captionLength = currentCaption.Length;
                // A non-null suffix shortens the usable caption; a caption of length 12 with a
                // suffix whose text is 4 long gives a captionLength of 8, so the end-of-caption
                // test matches at offset 8.
                _x_xxxxx_xx_xx_xx_xxxx_x suffix = _x_____xxxx_xxx___x__xx_.__xx_x_x_x__xxx(currentCaption, out int _, out int _);
                if (suffix != null)
                {
                    captionLength = currentCaption.Length - suffix.ToString().Length;
                }
                // At offset 0 a marker is placed before the caption and the position is moved on
                // by one so that the insertion lands after it. At the caption end the marker is
                // placed without moving, because insertion follows at the same spot.
                if (position.______xxx___x__x__x__x_x == 0)
                {
                    if (!input.StartsWith(__xxx__xx___xxx__x_xx_x_("\u009B", "Ú¦&@oáÌ"), StringComparison.OrdinalIgnoreCase) || input.StartsWith(__xxx__xx___xxx__x_xx_x_("\u0082\u0099", ""), StringComparison.OrdinalIgnoreCase))
                    {
                        _x____xx__x__x__x______(position, ___xxxx_xx__x__x_____x__.____xxxxx__xx_xxx_x_x, null);
                        position = _xx_x________x___xxxxx_x._xxxx_x__xxx___x_x_____x(position, 1);
                        changed = true;
                    }
                }
                else if (position.______xxx___x__x__x__x_x == captionLength && (!input.EndsWith(__xxx__xx___xxx__x_xx_x_("(", "ä¢Ô÷Ïv\"ý\u0089"), StringComparison.OrdinalIgnoreCase) || input.EndsWith(__xxx__xx___xxx__x_xx_x_("ÿÖ", "yÔ³¡=\u0095"), StringComparison.OrdinalIgnoreCase)))
                {
                    _x____xx__x__x__x______(position, ___xxxx_xx__x__x_____x__.____xxxxx__xx_xxx_x_x, null);
                    changed = true;
                }
            }
            // This runs on the same pair that forms the range in the second branch below. If it
            // returns true the method stops here, even when a marker has already been placed and
            // changed is true.
            if (___x_xx_xx____x_x___x___.______xxxx__x_______x__x(__xx_____x_xx_____xx__._x_x__x_xx__x_x_____x_x, __xx_____x_xx_____xx__.__x___xxxx_x__x___x__x, true, false))
            {
                return __xx_____x_xx_____xx__._____xx__xxx___x_xx___x;
            }
            // Called again, with each stacked item, at the end of the replacement step, after the
            // same items were passed to _xxx_x_x_x__x_x__x_ as at the later call with a literal.
            _x_xx__xxx_____x_x__xx(__xxx__xx___xxx__x_xx_x_("", "ì\u009A?!ËùÍ7h\u000EGxÛiÌEÙ"), false);
            _xx_x________x___xxxxx_x rangeStart;
            _xx_x________x___xxxxx_x rangeEnd;
            // The first flag takes priority over the second, and the range stays null when neither
            // is set, so later code uses rangeStart alone to tell whether there is a range to
            // handle.
            if (__xx_____x_xx_____xx__._xxx_xxxx___x___xxx__x_x)
            {
                rangeStart = __xx_____x_xx_____xx__._x____xx_x___x____xx_x__;
                rangeEnd = __xx_____x_xx_____xx__._xx_xx__xxxxx__x__xx;
            }
            else if (__xx_____x_xx_____xx__._x__x_xx_xxxx___xx_x__)
            {
                rangeStart = __xx_____x_xx_____xx__._x_x__x_xx__x_x_____x_x;
                rangeEnd = __xx_____x_xx_____xx__.__x___xxxx_x__x___x__x;
            }
            else
            {
                rangeStart = null;
                rangeEnd = null;
            }
            _xx_x________x___xxxxx_x result = null;
            bool resultReplaced = false;
            _x__xx__xx__xx_xxx__xxx_ found;
            // Because this branch requires the first flag to be false, a non-null rangeStart
            // inside it can only come from the second flag's pair. Here rangeEnd is not used, and
            // content is taken from the element instead.
            if (!__xx_____x_xx_____xx__._xxx_xxxx___x___xxx__x_x && _xxxxx_xx_x_x___xxx._x_x_____x_x_x_x_x___x_ && ___x_xx_xx____x_x___x___._x__xx_xxxxxxx_xx_x__xx(_xxxxx_xx_x_x___xxx._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_) && !___x_xx_xx____x_x___x___.__xxx_x__xx__x__xx____(_xxxxx_xx_x_x___xxx._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_, _xxxxx_xx_x_x___xxx._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x, out found))
            {
                if (rangeStart != null)
                {
                    string content = _xxxxx_xx_x_x___xxx.___x__x_x_xxxxx___x_x.___x______xx__xx___xxx_(_xxxxx_xx_x_x___xxx._xx_x_x__x_x_x__xxx___x_, out _xxxxx_xx_____x__ sourceElement, false, false, false);
                    _xxxxx_xx_x_x___xxx.___x__x_x_xxxxx___x_x._x_x___x_xx_x__x__x_xx__(_xxxxx_xx_x_x___xxx, content, sourceElement, null, null, false);
                }
                // For these four inputs, direct insertion is used only when the row passes the
                // check and the second lookup fails. Otherwise text built from the input and the
                // element is applied, and the result is taken from the source element it reports.
                if (input == __xxx__xx___xxx__x_xx_x_("\u0016", "") || input == __xxx__xx___xxx__x_xx_x_("7", "©a;ó\u0094%\u0002") || input == _x_____xxxx_xxx___x__xx_.____xxxxxxx_xxxxxxxx___x || input == _x_____xxxx_xxx___x__xx_.___x_xxxxxxxx_x_x_x_x_x_)
                {
                    if (___x_xx_xx____x_x___x___.__xx___xxx__xxx___x_xxxx(_xxxxx_xx_x_x___xxx._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_) && !___x_xx_xx____x_x___x___._x_xx_xxxxxxx_x_x____x_(_xxxxx_xx_x_x___xxx._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_, _xxxxx_xx_x_x___xxx._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x))
                    {
                        result = ___x_xx_xx____x_x___x___._xxx_xx__x_x_xxx__x_x___(position, input, _x_x_x_xxx_x_xx_xx_xx_xx, out bool _, out resultReplaced, false);
                    }
                    else
                    {
                        string nameOrSummaryFromTypeAndException = _xxxxx_xx_x_x___xxx.___x__x_x_xxxxx___x_x._xx_xxx_xxx_x______x_x_x(input, _xxxxx_xx_x_x___xxx._xx_x_x__x_x_x__xxx___x_, out _xxxxx_xx_____x__ srcElement);
                        _xxxxx_xx_x_x___xxx.___x__x_x_xxxxx___x_x._x_x___x_xx_x__x__x_xx__(_xxxxx_xx_x_x___xxx, nameOrSummaryFromTypeAndException, null, null, null, false);
                        result = srcElement._x_xxx_x__x_xxx_xxx_x;
                    }
                }
                else
                {
                    result = ___x_xx_xx____x_x___x___._xxx_xx__x_x_xxx__x_x___(position, input, _x_x_x_xxx_x_xx_xx_xx_xx, out bool _, out resultReplaced, false);
                }
            }
            else
            {
                if (rangeStart != null)
                {
                    _xxxxx_xx_____x__ element = _x_x_x_xxx_x_xx_xx_xx_xx;
                    // The range is removed before insertion, and the position is then moved to
                    // account for it, so that insertion happens where the removed text began.
                    _xxxx___xx_xx__xx____x_(rangeStart);
                    ___x_xx_xx____x_x___x___._x_xx____x_xxx__xx_xxx_(rangeStart, rangeEnd, element, out bool _, false);
                    position = position._xxx___x_____xx_xx______(rangeStart, rangeEnd);
                }
                result = ___x_xx_xx____x_x___x___._xxx_xx__x_x_xxx__x_x___(position, input, _x_x_x_xxx_x_xx_xx_xx_xx, out bool _, out resultReplaced, false);
            }
            // An insertion that reports a replacement counts as a change, even when no caption
            // marker was placed.
            changed = (changed || resultReplaced);
            result = _xxxxx_xx_x_x___xxx._xxx_x___xx_xxx__x__x_(result, _x____xxxxxxxx_xx__xx___._______x_xx_xxxx_x_x__x_, _x_xx_x_x__x_x_x_x_xxx, false, false, false);
            _xxxx___xx_xx__xx____x_(result);
            __xx_____x_xx_____xx__._x__x_x_x_x___x__x__x__x = true;
            _xxx_x_x_x__x_x__x_(__xxx__xx___xxx__x_xx_x_("èÆÜÓÏ°\u009F·¡\u0094µ\u008B\u0085\u0090eh{wGtKYY >871", "ã\u000C?r_áð\u0089L¯î"));
            ____xx_x__xx_x__x.___xxx__xxxxx_x____x_xx = true;
            __xxxx__x_x___x_x__xx___();
            // The first group with more than one member undoes the attempt. The element is reset
            // to previousElement, and the input is retried one character shorter. For example, abc
            // is retried as ab and then as a, and a single character stops the retry and returns
            // the position. The out flags of the retry are discarded, so the caller sees changed
            // as true.
            if (_xxxxx_xx_x_x___xxx.__xxxx_xx_x__x_xxxx_x__)
            {
                foreach (__xxxx_xxxxxxx__xxxxxxx_<_xxxxxx_x_xx__xx_xxx_x> group in ___xx_xx___x_x_x_x_x(0, false, -1))
                {
                    if (group._x__x____x_______x_xxxx > 1)
                    {
                        changed = true;
                        ___x_xx_xx____x_x___x___.____xx____x_xx_x___xxxxx(_x_x_x_xxx_x_xx_xx_xx_xx, new Action<_xxxxx_xx_____x__>(this._xxxxx_x_x__x____x_xx_));
                        __xx_____x_xx_____xx__._xxx_x__x____x__x__x__(previousElement);
                        ___x_xx_xx____x_x___x___._x__x___xx__xx____x_x__();
                        if (input.Length > 1)
                        {
                            return _x___x_xxx_x_xx_xxxx__xx(input.Substring(0, input.Length - 1), out bool _, out bool _);
                        }
                        return position;
                    }
                }
            }
            if (_xx_x_x_x_xx_x___x_x__x._xx__x_xx__x_xx_x__x___x)
            {
                _x__xxxxxxxx____xx___(_x_x_x_xxx_x_xx_xx_xx_xx, false, true);
            }
            // A non-null text means the row is rewritten. Only here is replaced set to true; the
            // earlier out from the call may also set it.
            string text = __xx_xxx_x___x_xx______x(input, _x_x_x_xxx_x_xx_xx_xx_xx, out _, out replaced);
            if (text != null)
            {
                changed = true;
                replaced = true;
                Stack<string> stack = new Stack<string>();
                // Pending items are removed one at a time while the flag holds. Each is passed to
                // _xxx_x_x_x__x_x__x_ and stacked, then replayed in reverse order below, so the
                // last one removed is replayed first.
                while (___x_xx_xx____x_x___x___._x__x__x____x_x___x)
                {
                    string item = ___x_xx_xx____x_x___x___.____xxx_xxxx__xxxx______;
                    _xxx_x_x_x__x_x__x_(item);
                    stack.Push(item);
                }
                if (text == __xxx__xx___xxx__x_xx_x_("ÏÖ", "G£\u009Eb") + __xxxx___x____xxx_x___x_._x__x__xx__x____xx_xxxx + __xxx__xx___xxx__x_xx_x_("¤£", "\\Ø&%$"))
                {
                    string marker = __xxx__xx___xxx__x_xx_x_("©ØX/", "{IUÛá£Õ");
                    // With offset c, marker length m and text length t, the text replaces the span
                    // from c−m up to c. The span from c−m+2 to c−m+t−2 is then selected, which
                    // leaves two characters unselected at each end.
                    _xx_x________x___xxxxx_x start = new _xx_x________x___xxxxx_x(__xx_____x_xx_____xx__._x_x__x_xx__x_x_____x_x.____x_x___x__xxxxx_x_x_, __xx_____x_xx_____xx__._x_x__x_xx__x_x_____x_x.______xxx___x__x__x__x_x - marker.Length);
                    _xx_x________x___xxxxx_x selectionStart = new _xx_x________x___xxxxx_x(__xx_____x_xx_____xx__._x_x__x_xx__x_x_____x_x.____x_x___x__xxxxx_x_x_, start.______xxx___x__x__x__x_x + 2);
                    _xx_x________x___xxxxx_x selectionEnd = new _xx_x________x___xxxxx_x(__xx_____x_xx_____xx__._x_x__x_xx__x_x_____x_x.____x_x___x__xxxxx_x_x_, start.______xxx___x__x__x__x_x + text.Length - 2);
                    __x___x___xx__x__x__x_x_(text, start, __xx_____x_xx_____xx__._x_x__x_xx__x_x_____x_x, out bool _, false);
                    _xxxxx_xx_x_x___xxx._xx_xx__xxxxx_____x__x_(selectionStart, selectionEnd, true);
                }
                else
                {
                    // Any other replacement text overwrites the row from offset 0 up to the
                    // current position.
                    __x___x___xx__x__x__x_x_(text, new _xx_x________x___xxxxx_x(__xx_____x_xx_____xx__._x_x__x_xx__x_x_____x_x.____x_x___x__xxxxx_x_x_, 0), __xx_____x_xx_____xx__._x_x__x_xx__x_x_____x_x, out bool _, false);
                }
                while (stack.Count > 0)
                {
                    _x_xx__xxx_____x_x__xx(stack.Pop(), false);
                }
            }
            _x_x___x_x__xx_xxxx__x_x(false, true);
            // Unlike the early exits, which return the value read from __xx_____x_xx_____xx__,
            // this returns the post-processed result of the insertion.
            return result;
        }
    }
}
