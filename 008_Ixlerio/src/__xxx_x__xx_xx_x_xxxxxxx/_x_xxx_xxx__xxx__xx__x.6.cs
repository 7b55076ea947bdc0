/*
 * Keeps a line-and-column position inside the document and moves it to a place the surrounding
 * code accepts. The main routine clamps the position to the document, then moves it out of line
 * prefixes, paired tokens and spans reported by two scanners. It then walks until a validity check
 * passes and calls itself again until the result stops changing, with two visited sets to catch
 * cycles. Smaller helpers tokenize one line, snap a column to a span, keep a key-to-positions map
 * whose removal raises one notification per stored line, and split the text between the regex
 * matches around a column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
{
    public partial class _x_xxx_xxx__xxx__xx__x
    {
        /// <summary>
        /// Moves a position to an accepted location and returns it, recursing until a pass leaves
        /// it unchanged. The direction member checked against visitedBackward pulls toward earlier
        /// columns, and the member used for the step of 1 pushes toward later ones. None works like
        /// backward except where stated. Callers pass fresh visited sets, which the recursive calls
        /// share.
        /// </summary>
        private _x__x_xxx_x_x_x_xxxxxx __xxxxx______xxxxxxxx___(_x__x_xxx_x_x_x_xxxxxx position, __x____x____xxx__xxxx_xx direction, bool checkSyntax, bool textFlag, bool skipValidityCheck, bool validityOption, HashSet<_x__x_xxx_x_x_x_xxxxxx> visitedBackward, HashSet<_x__x_xxx_x_x_x_xxxxxx> visitedForward)
        {
            // Snapshot of the incoming position, taken before any clamping, so the final
            // comparison can tell whether this pass moved anything.
            _x__x_xxx_x_x_x_xxxxxx original = _x__x_xxx_x_x_x_xxxxxx._x_x______x_x__x___x___x(position, 0);
            bool revisited = false;
            // Only the backward direction uses visitedBackward; the forward direction and None
            // share visitedForward.
            if (direction == __x____x____xxx__xxxx_xx._x_x_x_x____xx_x_xx_x)
            {
                if (visitedBackward.Contains(position))
                {
                    revisited = true;
                }
                else
                {
                    visitedBackward.Add(position);
                }
            }
            else if (visitedForward.Contains(position))
            {
                revisited = true;
            }
            else
            {
                visitedForward.Add(position);
            }
            // Reaching a position already seen in the same direction means the passes are cycling,
            // for example A moves to B and B moves back to A. Throwing here stops unbounded
            // recursion.
            if (revisited)
            {
                throw new Exception(__xxxxxxx____x__xx___xx_("", "{§\u0097#X°£É,Ì\u0097") + string.Format("{0}", position) + __xxxxxxx____x__xx___xx_("\u000E", "±Tð79") + string.Format("{0}", direction) + __xxxxxxx____x__xx___xx_("m", "") + string.Format("{0}", checkSyntax));
            }
            // This sentinel position is returned as it is, without clamping or snapping.
            if (position == _x__x_xxx_x_x_x_xxxxxx.__x_xx_x_xxxxx___x____xx)
            {
                return position;
            }
            if (position._xxxx__x_x_____x____xx_ < 0)
            {
                throw new Exception(__xxxxxxx____x__xx___xx_("", "") + string.Format("{0}", position._xxxx__x_x_____x____xx_));
            }
            if (position._xxxx__x_x_____x____xx_ >= __xxx_x_____xxxx_xxx___x)
            {
                position = new _x__x_xxx_x_x_x_xxxxxx(__xxx_x_____xxxx_xxx___x - 1, __x__x_x_xx_____xx_xx_x_[__xxx_x_____xxxx_xxx___x - 1].Length);
            }
            _x__x_xxx_x_x_x_xxxxxx result = _x_xxx__xx____x___xxx__x(new _x__x_xxx_x_x_x_xxxxxx(position._xxxx__x_x_____x____xx_, 0), position._____xxxx_x_xx_x____x_x, true);
            string lineText = _x_xxxx__xxx_x____xxxx__(result._xxxx__x_x_____x____xx_);
            // Text-span snapping further down is skipped when either the line-index test or the
            // text test on this line holds.
            bool skipTextSearch = ___x__x_x_xx_x_x_xxxxx(position._xxxx__x_x_____x____xx_) || _____x__xx____x_x___xxxx._x_xxx_xx_x_xx__xx___x_x(lineText);
            if (!_x__xxxx_x__xxx_xxx._x_xxxx___xx__xxxx_xx_xx)
            {
                int minColumn = _____x__xx____x_x___xxxx.____x___x______________(lineText);
                // When the column falls before the line's minimum column, moving backward from a
                // line above the first first takes a one-column step back from the line start. The
                // minimum column is then applied to whatever line that step reached.
                if (minColumn > result._____xxxx_x_xx_x____x_x)
                {
                    if (direction == __x____x____xxx__xxxx_xx._x_x_x_x____xx_x_xx_x && result._xxxx__x_x_____x____xx_ > 0)
                    {
                        result = _x_xxx__xx____x___xxx__x(new _x__x_xxx_x_x_x_xxxxxx(result._xxxx__x_x_____x____xx_, 0), -1, true);
                    }
                    result = new _x__x_xxx_x_x_x_xxxxxx(result._xxxx__x_x_____x____xx_, minColumn);
                }
            }
            if (checkSyntax && __xxxx_x___xx_______x__x)
            {
                int prefixLength = _____x__xx____x_x___xxxx.__x_x_x_xxxx__x_x_xx____(lineText);
                string maskedLine = _____x__xx____x_x___xxxx._x__xx_x_____x__x__x___(lineText.Replace(_____x__xx____x_x___xxxx._x_x_x__________x_x_xxx, '~'));
                // A column inside the line prefix either moves, when going backward, to the end of
                // the previous line and restarts there, or is pushed to the prefix end. The
                // backward case is skipped for the first line and when the previous line passes
                // the test.
                if (prefixLength > 0 && result._____xxxx_x_xx_x____x_x < prefixLength)
                {
                    if (direction == __x____x____xxx__xxxx_xx._x_x_x_x____xx_x_xx_x && result._xxxx__x_x_____x____xx_ > 0 && !_xxx_x_x__x_____xx__(result._xxxx__x_x_____x____xx_ - 1, true))
                    {
                        result = new _x__x_xxx_x_x_x_xxxxxx(result._xxxx__x_x_____x____xx_ - 1, _x_xxxx__xxx_x____xxxx__(result._xxxx__x_x_____x____xx_ - 1).Length);
                        return __xxxxx______xxxxxxxx___(result, __x____x____xxx__xxxx_xx._x_x_x_x____xx_x_xx_x, checkSyntax, textFlag, skipValidityCheck, validityOption, visitedBackward, visitedForward);
                    }
                    result = new _x__x_xxx_x_x_x_xxxxxx(result._xxxx__x_x_____x____xx_, prefixLength);
                }
                else if (_____x__xx____x_x___xxxx._xxx_xx__xxx__x__x__x___(lineText) || _____x__xx____x_x___xxxx.__xxx_x_x_xx___x_xxx_x_x(lineText) || _____x__xx____x_x___xxxx.___x_x_xx_xx_xx__x___x_(lineText))
                {
                    if (result._____xxxx_x_xx_x____x_x > 0)
                    {
                        if (direction == __x____x____xxx__xxxx_xx._x_x_x_x____xx_x_xx_x)
                        {
                            result = new _x__x_xxx_x_x_x_xxxxxx(result._xxxx__x_x_____x____xx_, 0);
                        }
                        else
                        {
                            result = new _x__x_xxx_x_x_x_xxxxxx(result._xxxx__x_x_____x____xx_ + 1, 0);
                        }
                    }
                }
                else if (WelreLio._xxxxxx__xx__xx_xxxxxx._xxx_x____x_xxxxxx_xx_x_.Contains(maskedLine, _____x__xx____x_x___xxxx._x_x_x__________x_x_xxx))
                {
                    // The masked line has the marker character replaced by '~' before masking, and
                    // the column is compared against the marker itself. When the character at a
                    // strictly inner column equals the marker, the column steps one place away
                    // from it in the current direction.
                    if (result._____xxxx_x_xx_x____x_x > 0 && result._____xxxx_x_xx_x____x_x < maskedLine.Length && maskedLine[result._____xxxx_x_xx_x____x_x] == _____x__xx____x_x___xxxx._x_x_x__________x_x_xxx)
                    {
                        if (direction == __x____x____xxx__xxxx_xx._x_x_x_x____xx_x_xx_x || direction == __x____x____xxx__xxxx_xx.None)
                        {
                            result = _x__x_xxx_x_x_x_xxxxxx._x_x______x_x__x___x___x(result, -1);
                        }
                        else
                        {
                            result = _x__x_xxx_x_x_x_xxxxxx._x_x______x_x__x___x___x(result, 1);
                        }
                    }
                }
                else
                {
                    List<____xxxxx__x_x___x__xx> tokens = ____xxx_xxx_x_xx_xx_x_x(result._xxxx__x_x_____x____xx_, lineText);
                    // int.MaxValue means no opening token seen yet, so the strict comparison below
                    // cannot succeed before one appears.
                    int openColumn = int.MaxValue;
                    int closeColumn = int.MaxValue;
                    foreach (____xxxxx__x_x___x__xx token in tokens)
                    {
                        if (token.___x_x_xxxx_______xxxxxx == ______xx____x_xxx____xx_._xx_x_x_x_xxx_x_xxxx)
                        {
                            if (token.__x_x_x__xxxx__x__xxxxxx)
                            {
                                openColumn = token._____xx_x_xxx_xx__xxxx__;
                            }
                            else
                            {
                                closeColumn = token._____xx_x_xxx_xx__xxxx__;
                                // Only a column strictly between the latest opening token and this
                                // closing one is moved. For example, with an opening token at 4, a
                                // closing token at 9 and column 6, the column becomes 4 for
                                // backward or None and 9 for forward.
                                if (openColumn < result._____xxxx_x_xx_x____x_x && closeColumn > result._____xxxx_x_xx_x____x_x)
                                {
                                    result = new _x__x_xxx_x_x_x_xxxxxx(result._xxxx__x_x_____x____xx_, direction == __x____x____xxx__xxxx_xx._x_x_x_x____xx_x_xx_x || direction == __x____x____xxx__xxxx_xx.None ? openColumn : closeColumn);
                                    // A closing column at or past the line end sends the result to
                                    // the start of the next line and restarts forward. On the last
                                    // line it falls back to the opening column instead.
                                    if (result._____xxxx_x_xx_x____x_x >= lineText.Length)
                                    {
                                        if (result._xxxx__x_x_____x____xx_ < __xxx_x_____xxxx_xxx___x - 1)
                                        {
                                            result = new _x__x_xxx_x_x_x_xxxxxx(result._xxxx__x_x_____x____xx_ + 1, 0);
                                            return __xxxxx______xxxxxxxx___(result, __x____x____xxx__xxxx_xx.____________x__xx__x___x, checkSyntax, textFlag, skipValidityCheck, validityOption, visitedBackward, visitedForward);
                                        }
                                        result = new _x__x_xxx_x_x_x_xxxxxx(result._xxxx__x_x_____x____xx_, openColumn);
                                    }
                                }
                            }
                        }
                        else if (token.___x_x_xxxx_______xxxxxx == ______xx____x_xxx____xx_.___x_xx___xx_xx_____x && token.__x_x_x__xxxx__x__xxxxxx && token._____xx_x_xxx_xx__xxxx__ == result._____xxxx_x_xx_x____x_x)
                        {
                            if (direction == __x____x____xxx__xxxx_xx._x_x_x_x____xx_x_xx_x || direction == __x____x____xxx__xxxx_xx.None)
                            {
                                result = _x__x_xxx_x_x_x_xxxxxx._x_x______x_x__x___x___x(result, -1);
                            }
                            else
                            {
                                result = _x__x_xxx_x_x_x_xxxxxx._x_x______x_x__x___x___x(result, 1);
                            }
                        }
                    }
                }
            }
            else if (result._____xxxx_x_xx_x____x_x == 0 && !_x____xx_xxxx__xxx_x___(result, true, false))
            {
                return result;
            }
            int snapped = -1;
            // Each reported span is tested against the current column, so a snap made for one span
            // affects the test for the spans that follow.
            WelreLio.___x___x_x__xxx_x_xx_xx._xx_x_xxx_xxxxx__xx__xx._xx__x_x_x_xxxxx____.___x__x_x_xx_x____xx_x_(lineText, new WelreLio.___x___x_x__xxx_x_xx_xx._xx_x_xxx_xxxxx__xx__xx.TargetCharacterTypeFound((int start, int length) =>
            {
                __x_x_x_x___xx_xx_xx_x(start, length, result._____xxxx_x_xx_x____x_x, direction, out snapped);
                if (snapped != -1) result = new _x__x_xxx_x_x_x_xxxxxx(result._xxxx__x_x_____x____xx_, snapped);
            }));
            if (!skipTextSearch && __xxxx_x___xx_______x__x)
            {
                _____x__xx____x_x___xxxx.__x____xxx_xxxxxx__x(lineText, textFlag, new _____x__xx____x_x___xxxx.TextFound((int start, int length, string text) =>
                {
                    // A span ending exactly at the column counts as containing it only when the
                    // original line passes the line test, the original position fails the pair
                    // test, and the span text matches the pattern.
                    bool inclusive = _xx__x_x__x____x_x_xxxx(position._xxxx__x_x_____x____xx_) && !___x_xx_xxx__x_xx_x___x(position, position) && _____x__xx____x_x___xxxx.__xxxx_xxxxxxxx_x_.IsMatch(text);
                    __x_x_x_x___xx_xx_xx_x(start, length, result._____xxxx_x_xx_x____x_x, direction, out snapped, inclusive);
                    if (snapped != -1) result = new _x__x_xxx_x_x_x_xxxxxx(result._xxxx__x_x_____x____xx_, snapped);
                }));
            }
            if (!skipValidityCheck)
            {
                _x__x_xxx_x_x_x_xxxxxx origin = result;
                // The walk steps forward only for the forward direction; backward and None step
                // backward first.
                int step = direction == __x____x____xxx__xxxx_xx.____________x__xx__x___x ? 1 : -1;
                int bounces = 0;
                bool wholeDocument; _x__x_xxx_x_x_x_xxxxxx lowerBound, upperBound;
                // None first searches only its own line, from column 0 to the line length. Other
                // directions search between the two document bounds.
                if (direction == __x____x____xxx__xxxx_xx.None)
                {
                    wholeDocument = false;
                    lowerBound = new _x__x_xxx_x_x_x_xxxxxx(result._xxxx__x_x_____x____xx_, 0);
                    upperBound = new _x__x_xxx_x_x_x_xxxxxx(result._xxxx__x_x_____x____xx_, lineText.Length);
                }
                else
                {
                    wholeDocument = true;
                    lowerBound = _x_xx_xxxxx__xx_x_x_xx_;
                    upperBound = _x__xx___x__x_x____xx_;
                }
                while (____xxx___x__x___x_xxx(result, false, validityOption))
                {
                    // After two reversals without success, a line-only search widens to the whole
                    // document and starts counting again. A whole-document search instead reports
                    // through the message sink and returns the lower document bound.
                    if (bounces > 1)
                    {
                        if (!wholeDocument)
                        {
                            wholeDocument = true;
                            bounces = 0;
                            lowerBound = _x_xx_xxxxx__xx_x_x_xx_;
                            upperBound = _x__xx___x__x_x____xx_;
                        }
                        else
                        {
                            _x__x___xx__x__xxxx____._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__xxxxxxx____x__xx___xx_("LwsJDF\u0019&. 1|\u0002J\u0007\u0019\u0013ïé´ëÎÈÓÒ\u009E££¡ú\u0082\u009D\u009D\u0085\u0092w,>:D^JDI,\"<>@\u000E\u001DU\u0013öþ±÷ù\u0086ÏÛÎ¬\u00AD£", "°\u001AÒq\u0018x;")));
                            return _x_xx_xxxxx__xx_x_x_xx_;
                        }
                    }
                    result = _x_xxx__xx____x___xxx__x(result, step, true);
                    // At a bound, a valid position ends the walk there. Otherwise the walk
                    // reverses and restarts from the position where it began. For example, with
                    // None on a line of length 10 and an invalid column 5, it tries 4 down to 0,
                    // then 6 up to 10.
                    if (result <= lowerBound || result >= upperBound)
                    {
                        if (!____xxx___x__x___x_xxx(result, false, validityOption))
                        {
                            break;
                        }
                        step = -step;
                        result = origin;
                        bounces++;
                    }
                }
            }
            // Any change triggers another full pass, so the returned position is a fixed point of
            // every rule above.
            if (result != original)
            {
                return __xxxxx______xxxxxxxx___(result, direction, checkSyntax, textFlag, skipValidityCheck, validityOption, visitedBackward, visitedForward);
            }
            return result;
        }

        /// <summary>
        /// Looks up the item's first property and tries the second only if the first lookup returns
        /// false. Success is decided by whether a string came back, not by the lookup's return
        /// value.
        /// </summary>
        public bool _______xxx_x__x_x__xx_x_(_xx__xx_x___xxx__xxxxxxx item, out string result)
        {
            result = null;
            _xx_xx__x_xxxx___xxx___x found;
            if (!___x_xx____xxx_____xxxx_(item.____x___x__xx__xx_______, out found, out result, __x____x____xxx__xxxx_xx._xxxxx_xx_xxxx_x__x__x__, true))
            {
                ___x_xx____xxx_____xxxx_(item.__x___x__xx____x____x_xx, out found, out result, __x____x____xxx__xxxx_xx._xxxxx_xx_xxxx_x__x__x__, true);
            }
            if (result != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Code lines are tokenized as Code with a zero span. Other lines are first classified from
        /// their text, which gives the kind and the start and end that the tokenizer receives.
        /// </summary>
        internal List<____xxxxx__x_x___x__xx> ____xxx_xxx_x_xx_xx_x_x(int lineIndex, string lineText)
        {
            bool isCode = ___x__x_x_xx_x_x_xxxxx(lineIndex);
            int start = 0;
            int end = 0;
            ____xx_xx______xxx__x__x kind = isCode ? ____xx_xx______xxx__x__x.Code : _____x__xx____x_x___xxxx.___x__xx___x_x_xx__xx_x(lineText, _xx__x_x__x____x_x_xxxx(lineIndex), out ___x__xxxxxxxx__x_x____ info, out start, out end, out int extra, new Func<____xx_xx______xxx__x__x, ___x__xxxxxxxx__x_x____>(__xxxx__x__x_x_xxxx_x__));
            return _____x__xx____x_x___xxxx._x_x__x___x_xx_x____x_x(lineText, kind, start, end, _x____xxx_x____xx___xxx_, ____xx___xxx_xxxxx_xxxxx != ____xxx__x____xx___x_x_x._xxx_xx_xxx_xxxx_xx___x_, false, -1);
        }

        /// <summary>
        /// Sets snapped to -1 when the column lies outside the span, otherwise to the span start or
        /// end. The column counts as inside when it is strictly between them, or equal to the end
        /// when inclusive is set. Backward picks the start and forward picks the end. None picks
        /// the start when inclusive is set or when the column is strictly closer to the start, so a
        /// tie goes to the end. For example, a span starting at 3 with length 4 ends at 7: column 4
        /// snaps to 3 and column 5 snaps to 7.
        /// </summary>
        private void __x_x_x_x___xx_xx_xx_x(int start, int length, int column, __x____x____xxx__xxxx_xx direction, out int snapped, bool inclusive = false)
        {
            snapped = -1;
            int end = start + length;
            if (start < column && end > column || inclusive && end == column)
            {
                bool closerToStart = column - start < end - column;
                if (direction == __x____x____xxx__xxxx_xx._x_x_x_x____xx_x_xx_x || direction == __x____x____xxx__xxxx_xx.None && (inclusive || closerToStart))
                {
                    snapped = start;
                    return;
                }
                snapped = end;
            }
        }

        /// <summary>
        /// Makes the local call with this instance and null first, then passes the item, text and
        /// option on.
        /// </summary>
        public void __x_xxx_x___x__xx_xx_x(_xx__xx_x___xxx__xxxxxxx item, string text, bool option = false)
        {
            _x__xx_x_x_xxxx____x__x_(this, null);
            __x___xx___x_x__xx_x_xxx.___xx_x___x___x_x_x__x_(item, text, option);
        }

        public void ___xxxxxx_xx_x___x_xx__(_xx__xx_x___xxx__xxxxxxx item, string text)
        {
            __x___xx___x_x__xx_x_xxx._xx_x_xxx_x___xxx_x_x_(item, text);
        }

        /// <summary>
        /// Raises the event, if any handler is attached, with arguments that carry the given line.
        /// </summary>
        internal void _x_x_xx_x__x_xx_x__xxxx_(int line)
        {
            ___x_____x_xx_xx_xx_____?.Invoke(this, new _x_x_xx_____xx___xxx_x(__xx_x__xx_xx__xx___xx_x._xxx_xxx__x_xxxxxxx___, line, 1, false, true, __xxxxx_xxx__xxxxx_x___.__x_xxxx_xxx___x_x_x_, null));
        }

        /// <summary>
        /// The key must already be present, because its set is read by indexer before removal. One
        /// notification is raised per stored position, using only its line, so two positions on the
        /// same line notify that line twice.
        /// </summary>
        internal void _xx__xx_____x_xxx_xxx_xx(_x____xxx__xxxxx_xx_xxxx key)
        {
            foreach (_x__x_xxx_x_x_x_xxxxxx position in __xxx______x___xx__x_xx[key])
            {
                _x_x_xx_x__x_xx_x__xxxx_(position._xxxx__x_x_____x____xx_);
            }
            __xxx______x___xx__x_xx.Remove(key);
        }

        /// <summary>
        /// The set for a key is created on first use; adding the same position twice has no effect.
        /// </summary>
        internal void __x_x__xx___x_x______xxx(_x____xxx__xxxxx_xx_xxxx key, _x__x_xxx_x_x_x_xxxxxx position)
        {
            if (!__xxx______x___xx__x_xx.ContainsKey(key))
            {
                __xxx______x___xx__x_xx[key] = new HashSet<_x__x_xxx_x_x_x_xxxxxx>();
            }
            __xxx______x___xx__x_xx[key].Add(position);
        }

        public string __xxxxxxx_xx_xx__x__x__x(_x__x_xxx_x_x_x_xxxxxx position, bool padded, out int start, out string padding)
        {
            // Positions that fail the pair test on themselves are rejected with an exception.
            if (!___x_xx_xxx__x_xx_x___x(position, position))
            {
                throw new Exception(string.Format("{0}", position) + __xxxxxxx____x__xx___xx_("", "íE`\u0012\u000F3N"));
            }
            string lineText = _x_xxxx__xxx_x____xxxx__(position._xxxx__x_x_____x____xx_);
            MatchCollection matches = _____x__xx____x_x___xxxx.__x_xxx____xxxxx_x_.Matches(lineText);
            // The returned start is one past the last group-1 match before the column, and the end
            // is the first group-1 match at or after it. For example, with matches at 2 and 8 and
            // column 5, the start is 3 and the end is 8, giving five characters. With no match on
            // one side, Last or First throws InvalidOperationException.
            start = matches.Cast<Match>().Last(match => match.Groups[1].Index < position._____xxxx_x_xx_x____x_x).Groups[1].Index + 1;
            int end = matches.Cast<Match>().First(match => match.Groups[1].Index >= position._____xxxx_x_xx_x____x_x).Groups[1].Index;
            string inner = lineText.Substring(start, end - start);
            string separator = __xxxxxxx____x__xx___xx_("A", "÷ÏÔ®A\u008Bd§P\u0013");
            padding = "";
            if (padded)
            {
                // When padded, the padding is zero-width spaces (U+200B), one fewer than the
                // length of the shared string. The same padding is placed in front of the
                // separator.
                padding = new string((char)(0x200b), _____x__xx____x_x___xxxx.___x__xx______x__x_x___.Length - 1);
                separator = padding + __xxxxxxx____x__xx___xx_("¨", "\\(u¨Ç6×Õßjü\u0096");
            }
            return _____x__xx____x_x___xxxx._x__x__x_x__x__xx_xx(inner, separator);
        }

        internal void ___x_x__xxxxx__xxxx__xxx(_xx__xx_x___xxx__xxxxxxx item)
        {
            // Runs the same helper on both item properties with different fields. The second call
            // writes its out values into the variables from the first call, with the two swapped.
            ____xx__xxx__xx_x_x_x__(item.______xx_x__x_xx___xx___, _x__x___x__xx__xxxx, item, out bool first, out bool second, false);
            ____xx__xxx__xx_x_x_x__(item._x___x__xx__x_x_x_____xx, _x_______x___xx___xxx___, item, out second, out first, false);
        }
    }
}
