/*
 * Normalizes a caret position so that it lands on an allowed spot, and hosts a few small helpers
 * that forward edits, queue line refreshes and read text around a position. The main routine
 * clamps the position, pushes it out of indentation, line prefixes and markup segments, snaps it
 * out of character runs and words, then steps it until a validity check passes. Each pass that
 * moves the caret calls itself again, so the result is a position that no rule moves any further.
 * Two visited sets shared by all recursive calls of one request turn a cycle into an exception
 * instead of endless recursion.
 */
using System;

namespace Ixlerio.______x__xx___xxx______
{
    public partial class _xxxxxxxx_x_xx___x_xxx__
    {
        /// <summary>
        /// The default value of the direction type, meaning neither backward nor forward. Most
        /// snaps treat it like backward (toward the start), and the validation search uses it to
        /// try the current line before widening.
        /// </summary>
        private const _x____x_____x__x_xx_x___ NoDirection = 0;

        /// <summary>
        /// Callers pass fresh visited sets for each request, and these sets must be shared by every
        /// recursive call. Backward passes record into the first set. Forward and no-direction
        /// passes both record into the second set. Each early return or exception leaves both sets
        /// partly filled.
        /// </summary>
        private _xxx_________x_x____xxx_ _xx___xxx_x___xxxx____x_(_xxx_________x_x____xxx_ position, _x____x_____x__x_xx_x___ direction, bool snapToStructure, bool wordMode, bool skipValidation, bool strictCheck, System.Collections.Generic.HashSet<_xxx_________x_x____xxx_> visitedBackward, System.Collections.Generic.HashSet<_xxx_________x_x____xxx_> visitedForward)
        {
            // Captured before any adjustment, so the comparison at the end can tell whether this
            // pass moved the caret and another pass is needed.
            var original = _xxx_________x_x____xxx_._x__x_xxx__xx_xxxxx(position, 0);

            var alreadyVisited = false;
            if (direction == _x____x_____x__x_xx_x___._xxx___x___xx_____xx___x)
            {
                if (visitedBackward.Contains(position)) alreadyVisited = true;
                else visitedBackward.Add(position);
            }
            else
            {
                if (visitedForward.Contains(position)) alreadyVisited = true;
                else visitedForward.Add(position);
            }
            // Reaching a position twice in the same direction means the rules below undo each
            // other. The exception message carries the position, direction and snap flag.
            if (alreadyVisited) throw new Exception(_xxx_xxxx_xx_______xxxxx("±\u008F\u0099\u0095`jf|tBVAl,98,6\t\u0003=\u0015öìâùÿÉ\u008CÛÛ²è«³©\u0081\u0088\u0086\u009Ce(fx{ME[M%g<0?\u0016\u0018\u0002\u0011\u0010è\u00AD", "À&\u001Eâ`Ò\tÙt°x\u001A\u000F") + $"{position}" + _xxx_xxxx_xx_______xxxxx("\u0013", "\u0092:uðGÄv") + $"{direction}" + _xxx_xxxx_xx_______xxxxx("[", "") + $"{snapToStructure}");

            // This sentinel position is returned as it stands, before the range checks below.
            if (position == _xxx_________x_x____xxx_._xx____xx_xxxxxxxxx_xx_) return position;

            if (position.__xxx_x_xxx_xxx_x_____xx < 0) throw new Exception(_xxx_xxxx_xx_______xxxxx("", "") + $"{position.__xxx_x_xxx_xxx_x_____xx}");
            // A line index past the end is clamped to the end of the last line rather than
            // rejected, so a stale position still resolves.
            if (position.__xxx_x_xxx_xxx_x_____xx >= _x___xx_xxx___xxx_x__x)
                position = new _xxx_________x_x____xxx_(_x___xx_xxx___xxx_x__x - 1,
                    __xxxxx_xx__x___xxxxxxx[_x___xx_xxx___xxx_x__x - 1].Length);

            // The position is rebuilt by stepping from column 0 of its line by the requested
            // column, with the same stepping helper the validation loop uses for single steps.
            var current = ___xxxx_xxx___xx_____xxx(new _xxx_________x_x____xxx_(position.__xxx_x_xxx_xxx_x_____xx, 0), position.__xx____x___x___x_xx_xx, true);
            var lineText = __x_x__xx_xxxxxxx__xxx(current.__xxx_x_xxx_xxx_x_____xx);
            // On lines where this is true, the word-snapping pass further down is skipped.
            // Character-run snapping still runs.
            var skipWords = _xxx_______xx__x_x_xxxxx(position.__xxx_x_xxx_xxx_x_____xx) || __xx__xx_xxxxx_x_x_x_x__.____x_x__x___x_xxx__x_xx(lineText);
            if (!__xxx_xx_x_xxx_x_x_x_xx.__xx__xxxx_xxxx__x_x_)
            {
                var indent = __xx__xx_xxxxx_x_x_x_x__.__x__x_x_xxx__x_x_xxxxx(lineText);
                // The caret sits inside the leading indentation. A backward move on any line but
                // the first steps once from the line start before the column is set to the indent
                // width.
                if (indent > current.__xx____x___x___x_xx_xx)
                {
                    if (direction == _x____x_____x__x_xx_x___._xxx___x___xx_____xx___x && current.__xxx_x_xxx_xxx_x_____xx > 0)
                        current = ___xxxx_xxx___xx_____xxx(new _xxx_________x_x____xxx_(current.__xxx_x_xxx_xxx_x_____xx, 0), -1, true);

                    current = new _xxx_________x_x____xxx_(current.__xxx_x_xxx_xxx_x_____xx, indent);
                }
            }

            if (snapToStructure && __xxxx___xxxxx__x_xx____)
            {
                var prefixLength = __xx__xx_xxxxx_x_x_x_x__._______x__xxx_x____xxx_(lineText);
                var maskedLine = __xx__xx_xxxxx_x_x_x_x__._x_xx_xx_x__x____x_xx_(lineText.Replace(__xx__xx_xxxxx_x_x_x_x__._xxxx___x___x__x_x_xx__, '~'));

                // The caret is inside the line prefix. Moving backward onto a previous line that
                // fails the check jumps to that line's end and restarts as a backward pass.
                // Otherwise the caret moves just past the prefix.
                if (prefixLength > 0 && current.__xx____x___x___x_xx_xx < prefixLength)
                {
                    if (direction == _x____x_____x__x_xx_x___._xxx___x___xx_____xx___x && current.__xxx_x_xxx_xxx_x_____xx > 0 &&
                        !_x_x_xxx_x_x_xx__x__xx(current.__xxx_x_xxx_xxx_x_____xx - 1, true))
                    {
                        current = new _xxx_________x_x____xxx_(current.__xxx_x_xxx_xxx_x_____xx - 1, __x_x__xx_xxxxxxx__xxx(current.__xxx_x_xxx_xxx_x_____xx - 1).Length);

                        return _xx___xxx_x___xxxx____x_(current, _x____x_____x__x_xx_x___._xxx___x___xx_____xx___x, snapToStructure, wordMode, skipValidation, strictCheck, visitedBackward, visitedForward);
                    }

                    current = new _xxx_________x_x____xxx_(current.__xxx_x_xxx_xxx_x_____xx, prefixLength);
                }
                else if (__xx__xx_xxxxx_x_x_x_x__._x__xxx_x_xx_xxxxxxx_xx(lineText) || __xx__xx_xxxxx_x_x_x_x__._xxx____x_x___x__xx_xxx(lineText) || __xx__xx_xxxxx_x_x_x_x__.________x_xx____x_____(lineText))
                {
                    // On lines matching any of these three tests, no inner column is kept.
                    // Backward goes to column 0 and any other direction goes to the start of the
                    // next line.
                    if (current.__xx____x___x___x_xx_xx > 0)
                    {
                        if (direction == _x____x_____x__x_xx_x___._xxx___x___xx_____xx___x)
                            current = new _xxx_________x_x____xxx_(current.__xxx_x_xxx_xxx_x_____xx, 0);
                        else current = new _xxx_________x_x____xxx_(current.__xxx_x_xxx_xxx_x_____xx + 1, 0);
                    }
                }
                else if (WelreLio._____x__x__x_xx___x_x_.__xx___x_____xxx_xx__xx_.Contains(maskedLine, __xx__xx_xxxxx_x_x_x_x__._xxxx___x___x__x_x_xx__))
                {
                    // Only a caret sitting exactly on the masked character, not at column 0, is
                    // nudged one step: left for backward or no direction, right for forward.
                    if (current.__xx____x___x___x_xx_xx > 0 && current.__xx____x___x___x_xx_xx < maskedLine.Length && maskedLine[current.__xx____x___x___x_xx_xx] == __xx__xx_xxxxx_x_x_x_x__._xxxx___x___x__x_x_xx__)
                    {
                        if (direction == _x____x_____x__x_xx_x___._xxx___x___xx_____xx___x || direction == NoDirection)
                            current = _xxx_________x_x____xxx_._x__x_xxx__xx_xxxxx(current, -1);
                        else current = _xxx_________x_x____xxx_._x__x_xxx__xx_xxxxx(current, 1);
                    }
                }
                else
                {
                    var segments = ___x_x_x_xxx_x_x___x__x_(current.__xxx_x_xxx_xxx_x_____xx, lineText);
                    // MaxValue means no opening or closing segment has been seen yet, so the
                    // between-test cannot pass before a pair is found.
                    var openPosition = int.MaxValue;
                    var closePosition = int.MaxValue;

                    foreach (var segment in segments)
                    {
                        if (segment._xxx_x___x_x_____x_xxx_x == __xx__x_xxx__x___x_xx.___xxxx__x_x____x_xx_x__)
                        {
                            if (segment._xx_xx__x__xxxx___xxxxx_)
                                openPosition = segment._xx_x_x__x__x____xx__xx;
                            else
                            {
                                closePosition = segment._xx_x_x__x__x____xx__xx;
                                // Only a caret strictly between an opening and its closing segment
                                // is moved: to the opening for backward or no direction, otherwise
                                // to the closing.
                                if (openPosition < current.__xx____x___x___x_xx_xx &&
                                    closePosition > current.__xx____x___x___x_xx_xx)
                                {
                                    current =
                                    new _xxx_________x_x____xxx_(current.__xxx_x_xxx_xxx_x_____xx,
                                        direction == _x____x_____x__x_xx_x___._xxx___x___xx_____xx___x ||
                                        direction == NoDirection ?
                                        openPosition :
                                        closePosition);

                                    // When the closing column reaches the line end, forward
                                    // movement continues at the start of the next line with a
                                    // forward pass. On the last line the caret falls back to the
                                    // opening column.
                                    if (current.__xx____x___x___x_xx_xx >= lineText.Length)
                                    {
                                        if (current.__xxx_x_xxx_xxx_x_____xx < _x___xx_xxx___xxx_x__x - 1)
                                        {
                                            current =
                                            new _xxx_________x_x____xxx_(current.__xxx_x_xxx_xxx_x_____xx + 1, 0);

                                            return _xx___xxx_x___xxxx____x_(current, _x____x_____x__x_xx_x___.___xx___xxxx_x_x_______,
                                            snapToStructure, wordMode, skipValidation, strictCheck, visitedBackward, visitedForward);
                                        }

                                        current = new _xxx_________x_x____xxx_(current.__xxx_x_xxx_xxx_x_____xx, openPosition);
                                    }
                                }
                            }
                        }
                        else if (segment._xxx_x___x_x_____x_xxx_x == __xx__x_xxx__x___x_xx.__xx_x_xx__x_____x__xxxx &&
                                 segment._xx_xx__x__xxxx___xxxxx_ &&
                                 segment._xx_x_x__x__x____xx__xx == current.__xx____x___x___x_xx_xx)
                        {
                            if (direction == _x____x_____x__x_xx_x___._xxx___x___xx_____xx___x ||
                                direction == NoDirection)
                                current = _xxx_________x_x____xxx_._x__x_xxx__xx_xxxxx(current, -1);
                            else current = _xxx_________x_x____xxx_._x__x_xxx__xx_xxxxx(current, 1);
                        }
                    }
                }
            }
            else if (current.__xx____x___x___x_xx_xx == 0 && !_x__x_____xx_xx__x__x_x(current, true, false)) return current;

            int snapped = -1;

            // The callback updates the captured caret, so every later run is tested against the
            // column already snapped by earlier runs.
            WelreLio._xx_x___xx___xxx______x_.______xxxx_xxxxxxxxxx_x._x_xx____xxxxxxxxx_xx___.__x_x_xxxx_x__x___x_xx_(lineText, new WelreLio._xx_x___xx___xxx______x_.______xxxx_xxxxxxxxxx_x.TargetCharacterTypeFound((start, length) =>
            {
                _x_____xx_xxxxx_x_xxxx__(start, length, current.__xx____x___x___x_xx_xx, direction, out snapped, false);
                if (snapped != -1) current = new _xxx_________x_x____xxx_(current.__xxx_x_xxx_xxx_x_____xx, snapped);
            }));
            if (!skipWords && __xxxx___xxxxx__x_xx____)
                __xx__xx_xxxxx_x_x_x_x__._x__xxxxxx_xxxx_xxxx__x_(lineText, wordMode, new __xx__xx_xxxxx_x_x_x_x__.TextFound((start, length, text) =>
                {
                    // Inclusive lets a caret sitting exactly at a word's end snap too, but only
                    // when all three conditions hold.
                    var inclusive = ___x_x_x__x_xxx_x__(position.__xxx_x_xxx_xxx_x_____xx) && !____x__xxx_xx_____x__x_(position, position) && __xx__xx_xxxxx_x_x_x_x__.__x_____xx_xxx_xx__x_x.IsMatch(text);
                    _x_____xx_xxxxx_x_xxxx__(start, length, current.__xx____x___x___x_xx_xx, direction, out snapped, inclusive);
                    if (snapped != -1) current = new _xxx_________x_x____xxx_(current.__xxx_x_xxx_xxx_x_____xx, snapped);
                }));
            // Steps the caret one column at a time until the validity check stops failing. Forward
            // steps +1 and everything else steps −1. Hitting a bound reverses the direction from
            // the saved start. After two reversals the search widens once from the current line to
            // the outer bounds, and a second exhaustion logs and returns the lower bound.
            if (!skipValidation)
            {
                var saved = current;
                var step = direction == _x____x_____x__x_xx_x___.___xx___xxxx_x_x_______ ? 1 : -1;
                var attempts = 0;
                bool widened;
                _xxx_________x_x____xxx_ lowerBound, upperBound;
                // With no direction, the first search stays within the current line: from column 0
                // to the line length.
                if (direction == NoDirection)
                {
                    widened = false;
                    lowerBound = new _xxx_________x_x____xxx_(current.__xxx_x_xxx_xxx_x_____xx, 0);
                    upperBound = new _xxx_________x_x____xxx_(current.__xxx_x_xxx_xxx_x_____xx, lineText.Length);
                }
                else
                {
                    widened = true;
                    lowerBound = _xxx__xx_xx__x_xx__xx_x_;
                    upperBound = ____xx___x_x__xx_x_xx__x;
                }
                while (__xxx_x_x_xx____x______x(current, false, strictCheck))
                {
                    if (attempts > 1)
                    {
                        if (!widened)
                        {
                            widened = true;
                            attempts = 0;
                            lowerBound = _xxx__xx_xx__x_xx__xx_x_;
                            upperBound = ____xx___x_x__xx_x_xx__x;
                        }
                        else
                        {
                            _xx__xx__xx_____x_xx__x_.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_xxx_xxxx_xx_______xxxxx("ÓöðËÃÇ\u009A§¡¡²ý\u0085Ë\u0084\u0098mak6mHJQ\\`!!'|\0\u001F\u0003\u000B\u0010ô\u00AD¹»ÇßÕÅÊ\u00AD¥½½Á\u0081\u009CÖ\u0092px3uG\u0008MYH*/!", "ªVû\u0093\u0007\\")), 4085);
                            return _xxx__xx_xx__x_xx__xx_x_;
                        }
                    }
                    current = ___xxxx_xxx___xx_____xxx(current, step, true);

                    // A bound that itself passes the check is accepted. Otherwise the search
                    // restarts from the saved position in the other direction. Example: caret 4 on
                    // a 10-character line steps 3,2,1,0; if 0 fails, it tries 5 up to 10.
                    if (current <= lowerBound || current >= upperBound)
                    {
                        if (!__xxx_x_x_xx____x______x(current, false, strictCheck)) break;

                        step *= -1;
                        current = saved;
                        attempts++;
                    }
                }
            }
            // Any movement triggers another full pass in the same direction, so the result settles
            // where no rule moves it further. The visited sets stop passes that keep moving the
            // caret back and forth.
            if (current != original)
                return _xx___xxx_x___xxxx____x_(current, direction, snapToStructure, wordMode, skipValidation, strictCheck, visitedBackward, visitedForward);
            return current;
        }

        /// <summary>
        /// The change's first property is tried first. Only if that lookup returns false is the
        /// second property tried, and the result reports whether either one produced text.
        /// </summary>
        public bool _____x_x_x__xxxxxx_x__x_(_xxxxx__x___xxx_x____x_ change, out string text)
        {
            text = null;
            ___xxx____xx___xx_xx__ range;
            if (!__xxxx_xx__xxx____x(change.__x_x_______x_x___x____, out range, out text, _x____x_____x__x_xx_x___._x__xx__x_xxxx_xxx_xx__, true))
                __xxxx_xx__xxx____x(change.__xx_____xxx__xxxx_, out range, out text, _x____x_____x__x_xx_x___._x__xx__x_xxxx_xxx_xx__, true);
            return text != null;
        }

        /// <summary>
        /// Code lines skip classification and keep content bounds 0 and 0. Other lines are
        /// classified first, and the content bounds found there limit the segment parse.
        /// </summary>
        internal System.Collections.Generic.List<__xx_x_xx_x_xx__xxxx__x> ___x_x_x_xxx_x_x___x__x_(int line, string lineText)
        {
            var isCode = _xxx_______xx__x_x_xxxxx(line);
            int contentStart = 0;
            int contentEnd = 0;
            __x__x_xxx____x___xxxx_ lineKind;
            _xxx_____x_xxxxx___xxx_x lineStyle;
            int level;
            lineKind = isCode ? __x__x_xxx____x___xxxx_.Code : __xx__xx_xxxxx_x_x_x_x__._xx_xx___x_x__x____xx_(lineText, ___x_x_x__x_xxx_x__(line), out lineStyle, out contentStart, out contentEnd, out level, _xxxxx_x_x___xx__x__x_x);
            return __xx__xx_xxxxx_x_x_x_x__.__xx_xxx___xx____xxx___x(lineText, lineKind, contentStart, contentEnd, __x_xx___x_x___xxx_x_, !(_xxx____xx____x__xxx_ == _xx_xx_____x_xx_xx_xxxx_.___x_x___x_____xxx_x__xx), false, -1);
        }

        /// <summary>
        /// Gives −1 unless the caret is strictly inside the run, or exactly at its end when
        /// inclusive. Example: start 2, length 6 (end 8). With no direction, caret 4 gives 2
        /// because 2 &lt; 4, and caret 5 gives 8 because ties go to the end.
        /// </summary>
        private void _x_____xx_xxxxx_x_xxxx__(int start, int length, int caret, _x____x_____x__x_xx_x___ direction, out int result, bool inclusive = false)
        {
            result = -1;
            int end = start + length;
            if (start < caret && end > caret || inclusive && end == caret)
            {
                var closerToStart = caret - start < end - caret;

                if (direction == _x____x_____x__x_xx_x___._xxx___x___xx_____xx___x ||
                    direction == NoDirection && inclusive | closerToStart)
                {
                    result = start;
                    return;
                }
                result = end;
            }
        }

        /// <summary>
        /// The handler runs before the change is forwarded, so listeners see the notice before the
        /// text is applied.
        /// </summary>
        public void _____xx__xxx_x_x__x____x(_xxxxx__x___xxx_x____x_ change, string text, bool flag = false)
        {
            __xxxxxx__xx__xx__xx__xx(this, null);
            ____x__xx__x___xx___xx.____xx___xxxxxxxx___x_x(change, text, flag);
        }

        public void _x__xx___xx____xx_xx_x(_xxxxx__x___xxx_x____x_ change, string text)
        {
            ____x__xx__x___xx___xx.__xx_x__xx_x_x_x_xx_xx__(change, text);
        }

        internal void __xxxxx___x____x_xxxxxx(int line)
        {
            // When nothing is subscribed, the null-conditional call does nothing. Otherwise it
            // raises one notice covering one line.
            _xxx_x__xxx____x_xxx__x_?.Invoke(this, new _x____x__x__x____xxx(_xxxxx_x__x_xxx_xxx_x_x_.__xxx_x_________x_x_xx_, line, 1, false, true, __x___xxx__xx_xxx____x._x__x_xxxx__x__xxxx__xx_, null));
        }

        internal void _x_x______x_xx__xxx____(_xxx__xx___x_xxx____x__x key)
        {
            // This takes the same lock as the queuing method below, so positions cannot be added
            // while a key is being flushed and removed.
            lock (___x__x__x_____xxxxxxx_x)
            {
                // One notice goes out for each queued position's line. Two positions on the same
                // line give two notices for that line.
                foreach (var pending in ___x__x__x_____xxxxxxx_x[key])
                    __xxxxx___x____x_xxxxxx(pending.__xxx_x_xxx_xxx_x_____xx);
                ___x__x__x_____xxxxxxx_x.Remove(key);
            }
        }

        internal void __x_xx_x_xx_x__xx_xxxx__(_xxx__xx___x_xxx____x__x key, _xxx_________x_x____xxx_ pending)
        {
            lock (___x__x__x_____xxxxxxx_x)
            {
                if (!___x__x__x_____xxxxxxx_x.ContainsKey(key))
                    ___x__x__x_____xxxxxxx_x[key] = new System.Collections.Generic.HashSet<_xxx_________x_x____xxx_>();
                ___x__x__x_____xxxxxxx_x[key].Add(pending);
            }
        }

        public string _______xx_x_xx__x_x__xxx(_xxx_________x_x____xxx_ position, bool withPrefix, out int startIndex, out string padding)
        {
            // Throws unless the position passes the check when given as both ends.
            if (!____x__xxx_xx_____x__x_(position, position)) throw new Exception($"{position}" + _xxx_xxxx_xx_______xxxxx("Ümx2wOS\u000E\\R0#5=\u007F\t\u000BT\u001A¢ýñõòÀ\u008CÐß\u00AD¤", "\u0005¼tÆ\u001EDR"));
            string lineText = __x_x__xx_xxxxxxx__xxx(position.__xxx_x_xxx_xxx_x_____xx);
            System.Text.RegularExpressions.MatchCollection matches = __xx__xx_xxxxx_x_x_x_x__._x_xx__xxx_xx____xx_xx__.Matches(lineText);
            // The content starts one past the last regex match before the caret and ends at the
            // first match at or after it. Enumerable.Last and Enumerable.First throw when no match
            // lies on that side.
            startIndex = System.Linq.Enumerable.Last(System.Linq.Enumerable.Cast<System.Text.RegularExpressions.Match>(matches), match => match.Groups[1].Index < position.__xx____x___x___x_xx_xx).Groups[1].Index + 1;
            int endIndex = System.Linq.Enumerable.First(System.Linq.Enumerable.Cast<System.Text.RegularExpressions.Match>(matches), match => match.Groups[1].Index >= position.__xx____x___x___x_xx_xx).Groups[1].Index;
            string content = lineText.Substring(startIndex, endIndex - startIndex);
            string prefix = _xxx_xxxx_xx_______xxxxx("ï", "");

            padding = "";
            if (withPrefix)
            {
                // The padding holds one zero-width space fewer than the length of that static
                // string and is returned through padding as well as prepended to the prefix.
                padding = new string('\u200B', __xx__xx_xxxxx_x_x_x_x__._xx_xxxxxxx_x_x___x_xx.Length - 1);
                prefix = padding + _xxx_xxxx_xx_______xxxxx("È", "\u0011ô¨\u0014³¹Î");
            }
            return __xx__xx_xxxxx_x_x_x_x__._x_xxxxx_xxxx_x_x_xx__(content, prefix);
        }

        internal void _x___x___x_x__xx_x_x__x_(_xxxxx__x___xxx_x____x_ change)
        {
            // The two calls run in this order with swapped output targets, so the second call
            // overwrites both flags.
            ___x_x_x_xx_xx__x_xxx__(change.__xxx_x_x_xx_x_x_xx_x__x, ___xxxxxxx__x_x__xx_x__x, change, out bool first, out bool second, false);
            ___x_x_x_xx_xx__x_xxx__(change.__x_xxxxx___xx__xxx__x, __x_xx_x_xx_x_x___x__xx_, change, out second, out first, false);
        }
    }
}
