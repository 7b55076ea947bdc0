/*
 * Answers questions about private-use marker characters in the lines held in
 * _____xx__xx_xx__xx____x_, which are fetched one at a time through _xxx_xxxxxxxxxx_xxxxxx_x.
 * Marker1, Marker2, Marker3 and Marker5 make a whole line count as marked, while pairs of Marker0
 * and a Marker6 mark only part of a line. HasMarkerInRange combines both kinds and backs
 * IsMarkedAt, IsMarkedBetween and their strict forms, with SkipRangeCheck and IsForced able to
 * short-circuit some answers. Span lookups run FindSpans or FindOpenSpans over one line and return
 * same-line spans with a captured value. GetUnmarkedRanges walks every line to build spans from
 * positions collected in pairs, and the restore methods turn AsteriskPlaceholder back into '*' in
 * place.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio._xx_xxx__x_x____x__xx_xx
{
    /// <summary>
    /// A scanner that identifies components of a string that are possible markers for opening and closing elements of emphasis or strong styling.
    /// </summary>
    public partial class _xxxxx_x_x_x_xxx_____xx_
    {
        //-------------------- Static/const variables -------------------

        private static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Logger;

        public static readonly string Pattern1;
        public static readonly string Pattern2;
        public static readonly string Pattern3;
        public static readonly string Pattern4;

        private static System.Timers.Timer scanTimer;

        private static readonly string InternalPattern1;

        private const int MaxIterations = 10;


        //-------------------- Private variables -------------------

        private ___x__xx____xxxxx_x_xxxx source;

        private bool stateFlagA;

        private bool stateFlagB;


        //-------------------- Scanning values -------------------

        private static readonly string InternalPattern2;

        public static readonly string Pattern5;

        private bool stateFlagC;

        public static readonly string Pattern6;
        public static readonly string Pattern7;

        public static readonly string Pattern8;

        public static readonly string Pattern9;

        private static readonly string InternalPattern3;
        private static readonly string InternalPattern4;
        private static readonly string InternalPattern5;


        private static readonly System.Text.RegularExpressions.Regex MarkerRegex;

        private const long LargeTextLimit = 500000L;

        private const long VeryLargeTextLimit = 1000000L;

        public _xxxxx_xxxx__xxx_xx_xx_ MarkerType;

        #region Available markers

        /// <summary>
        /// Marker characters lie in the Unicode Private Use Area, which has no standard meaning, so
        /// the methods below can treat any occurrence of them as a marker rather than as text.
        /// </summary>
        public const char Marker0 = '\uF400';

        public const char Marker1 = '\uF401';

        public const char Marker2 = '\uF402';

        public const char Marker3 = '\uF403';

        public const char Marker4 = '\uF404';

        public const char Marker5 = '\uF405';

        public const char Marker6 = '\uF406';

        public const char Marker7 = '\uF407';
        public const char Marker8 = '\uF408';
        public const char Marker9 = '\uF409';

        /// <summary>
        /// Written in place of '*' in stored lines; RestorePlaceholders swaps each one back to a
        /// literal asterisk.
        /// </summary>
        public const char AsteriskPlaceholder = '\uF50A';

        /// <summary>
        /// IsPreviousLineMarker treats a line as a marker line only when its length equals this
        /// value exactly and it starts with Marker5.
        /// </summary>
        private static readonly int MarkerLineLength;

        /// <summary>
        /// A zero-width space.
        /// </summary>
        public const char ZeroWidthSpace = '\u200B';

        #endregion

        public EventHandler EventA;
        public EventHandler EventB;

        public EventHandler<_x_xxx_x__x___x___x_> MarkerEventA;

        public EventHandler<_x_xxx_x__x___x___x_> MarkerEventB;

        public EventHandler<_x_xxx_x__x___x___x_> MarkerEventC;

        public EventHandler<_x_xxx_x__x___x___x_> MarkerEventD;

        public EventHandler<_x_xxx_x__x___x___x_> MarkerEventE;

        public EventHandler<__xx_x________xxx__x____> RangeEventA;
        public EventHandler<__xx_x________xxx__x____> RangeEventB;

        /// <summary>
        /// Rewrites every stored line by index, so after this call no line in
        /// _____xx__xx_xx__xx____x_ holds AsteriskPlaceholder.
        /// </summary>
        internal void RestorePlaceholders()
        {
            for (int i = 0; i < _____xx__xx_xx__xx____x_.Count; i++)
            {
                RestoreLinePlaceholders(i);
            }
        }

        /// <summary>
        /// Writes back only when the placeholder is present, so lines without it keep the same
        /// string instance; lineIndex must be a valid index into the line list.
        /// </summary>
        public void RestoreLinePlaceholders(int lineIndex)
        {
            if (_____xx__xx_xx__xx____x_[lineIndex].Contains(AsteriskPlaceholder.ToString()))
            {
                _____xx__xx_xx__xx____x_[lineIndex] = RestorePlaceholders(_____xx__xx_xx__xx____x_[lineIndex]);
            }
        }

        internal static string RestorePlaceholders(string text)
        {
            return text.Replace(AsteriskPlaceholder, '*');
        }

        public bool IsMarkerTypeA =>
            MarkerType == _xxxxx_xxxx__xxx_xx_xx_._x___x__x_x__xx_xx_;

        public bool IsMarkerTypeB =>
            MarkerType == _xxxxx_xxxx__xxx_xx_xx_._xx__xx___x__xx_xx_x__x_;

        public bool IsForced { get; private set; }

        /// <summary>
        /// When set, IsMarkedBetween and IsMarkedAt report true without scanning, but only when the
        /// caller leaves allowSkip true; the strict forms ignore it.
        /// </summary>
        public bool SkipRangeCheck { get; set; }

        public bool IsMarkedAt(IxlerioDocPosition position,
            bool allowSkip = true, bool checkSpans = false)
        {
            return IsMarkedBetween(position, position,
                allowSkip, checkSpans);
        }

        public bool IsMarkedAtStrict(IxlerioDocPosition position,
            bool allowSkip = true, bool checkSpans = false)
        {
            return IsMarkedBetweenStrict(position, position,
                allowSkip, checkSpans);
        }

        /// <summary>
        /// Returns false for any marker type other than type B, and true when the line is missing
        /// or has no Marker8. Otherwise it counts Marker8 before the column: with Marker8 at
        /// columns 1 and 4, column 3 gives a count of 1 and false, while column 5 gives 2 and true.
        /// The column must not exceed the line length.
        /// </summary>
        public bool HasBalancedMarkersBefore(IxlerioDocPosition position)
        {
            if (!IsMarkerTypeB)
            {
                return false;
            }

            var line = _xxx_xxxxxxxxxx_xxxxxx_x(position.__xxx_x___x____x_xxxx);
            if (line == null || !WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(line, Marker8))
            {
                return true;
            }

            int count = 0;
            for (int i = 0; i < position._____x_x_xx____x____x___; i++)
            {
                if (line[i] == Marker8)
                {
                    count++;
                }
            }

            return count % 2 == 0;
        }

        /// <summary>
        /// IsForced wins over everything, and a zero _xxxx____xxxxxxx___xx gives false before the
        /// line is read; otherwise only a Marker0 on the position's line makes this true.
        /// </summary>
        public bool HasMarkersOnLine(IxlerioDocPosition position)
        {
            if (IsForced)
            {
                return true;
            }

            if (_xxxx____xxxxxxx___xx == 0)
            {
                return false;
            }

            if (_xxx_xxxxxxxxxx_xxxxxx_x(position.__xxx_x___x____x_xxxx).IndexOf(Marker0) !=
                -1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same scan as IsMarkedBetweenStrict, except it passes strict as false, so a line carrying
        /// Marker2 also counts as a marker line.
        /// </summary>
        public bool IsMarkedBetween(IxlerioDocPosition start,
            IxlerioDocPosition end, bool allowSkip = true,
            bool checkSpans = false)
        {
            if (allowSkip)
            {
                if (SkipRangeCheck)
                {
                    return true;
                }
            }

            return HasMarkerInRange(start, end, checkSpans);
        }

        /// <summary>
        /// allowSkip is accepted but not read, so SkipRangeCheck never short-circuits this form.
        /// </summary>
        public bool IsMarkedBetweenStrict(IxlerioDocPosition start,
            IxlerioDocPosition end, bool allowSkip = true,
            bool checkSpans = false)
        {
            return HasMarkerInRange(start, end,
                checkSpans, true);
        }

        /// <summary>
        /// Marker0 and Marker6 are the two markers that cover only part of a line, and
        /// HasMarkerInRange handles them column by column.
        /// </summary>
        private bool ContainsInlineMarker(string line)
        {
            return WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(line,
                       Marker0) ||
                   WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(line, Marker6);
        }

        /// <summary>
        /// Checks in a fixed priority order and reports only the first marker found: a line holding
        /// both Marker2 and Marker3 yields Marker2. Marker0, Marker4 and Marker6 to Marker9 are
        /// never reported.
        /// </summary>
        public static bool TryGetMarker(string line,
            out char? marker)
        {
            if (WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(line, Marker1))
            {
                marker = Marker1;
                return true;
            }

            if (WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(line, Marker2))
            {
                marker = Marker2;
                return true;
            }

            if (WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(line, Marker3))
            {
                marker = Marker3;
                return true;
            }

            if (WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(line, Marker5))
            {
                marker = Marker5;
                return true;
            }

            marker = null;
            return false;
        }

        /// <summary>
        /// A null line counts as a marker line in both modes, because c stays null and null differs
        /// from Marker2. In strict mode a Marker2 line is not enough by itself and falls through to
        /// the second test.
        /// </summary>
        private bool IsMarkerLine(string line, int lineIndex,
            bool strict)
        {
            char? c = null;
            if (line == null || TryGetMarker(line, out c))
            {
                if (strict)
                {
                    if (c != Marker2)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }

            // For lines that pass _x______xxxx_x___xx_xx__, the answer comes from the start and
            // end that ShowSystemMenu reports for this line's id; the line is marked only when
            // those two positions lie on different lines.
            if (_x______xxxx_x___xx_xx__(line))
            {
                var id = _x_xxx_x_xxxx_x__xxx__(lineIndex);
                ShowSystemMenu(id, false, out var start,
                    out var end);
                return start.__xxx_x___x____x_xxxx != end.__xxx_x___x____x_xxxx;
            }

            return false;
        }

        /// <summary>
        /// keyText needs at least four characters, or the indexer throws.
        /// </summary>
        private static string Decode(string text,
            string keyText)
        {
            // The key is the sum of the first four characters. If they sum to 100, index 2 is
            // XORed with (100 + 14) % 255 = 114.
            char key = (char) (keyText[0] + keyText[1] + keyText[2] +
                               keyText[3]);

            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character uses its own mask, so the same input character yields different
                // output at different indexes.
                chars[i] = (char) (chars[i] ^ ((key + (i * 7)) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Returns true when the line has Marker1 but TryGetSpans finds no span for it, or when it
        /// has Marker3; otherwise the result is whether Marker5 is present. A line with Marker1, at
        /// least one span and neither Marker3 nor Marker5 gives false. TryGetSpans gets line index
        /// -1 here, so any spans it builds are discarded.
        /// </summary>
        public bool HasBlockMarkers(string line)
        {
            List<__xxxx_x______x__xx___x> list;
            if (!WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(line, Marker1) ||
                TryGetSpans(line, -1, out list))
            {
                if (!WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(line, Marker3))
                {
                    return WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(line, Marker5);
                }
            }

            return true;
        }

        internal bool LineContainsInlineMarker(int lineIndex)
        {
            return ContainsInlineMarker(_xxx_xxxxxxxxxx_xxxxxx_x(lineIndex));
        }

        internal bool LineContainsCodeMarker(int lineIndex)
        {
            var line = _xxx_xxxxxxxxxx_xxxxxx_x(lineIndex);
            if (line != null)
            {
                return (WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(line, Marker3)) ||
                       (WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(line, Marker5));
            }

            return false;
        }

        internal bool AllPrecedingLinesContainCodeMarker(int lineIndex)
        {
            while (lineIndex > 0)
            {
                lineIndex--;
                if (!LineContainsCodeMarker(lineIndex))
                {
                    return false;
                }
            }

            return true;
        }

        internal bool IsMarkerLineAt(int lineIndex, bool strict)
        {
            return IsMarkerLine(_xxx_xxxxxxxxxx_xxxxxx_x(lineIndex), lineIndex, strict);
        }

        /// <summary>
        /// Each match from ___xx___x_xxx_xxxx_xx__ becomes a one-line span running from the match's
        /// start column to that column plus its extent, paired with the text of group 2.
        /// </summary>
        private static List<Tuple<__xxxx_x______x__xx___x, string>> FindSpans(string line,
            int lineIndex)
        {
            var listToReturn = new List<Tuple<__xxxx_x______x__xx___x, string>>();
            foreach (var match in _x__x_x_xxxxxx____x_xxxx.___xx___x_xxx_xxxx_xx__(line))
            {
                var span = new __xxxx_x______x__xx___x(new IxlerioDocPosition(lineIndex,
                    match._x_x_x_xxxx_x_x_xx_x__x), new IxlerioDocPosition(lineIndex,
                    match._x_x_x_xxxx_x_x_xx_x__x + match.__xx_xxxxxx_x__xx__xx));
                // Only the first space-separated word of group 2 is kept, so "abc def" becomes
                // "abc". An all-space value splits into nothing and is kept unchanged.
                var strRef = match._x_xxxx__x_x__xxxx___xx_[2].__xx_xx____xx___x_x_x__;
                var substrings = strRef.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
                if (substrings.Length > 0)
                {
                    strRef = substrings[0];
                }

                var t = new Tuple<__xxxx_x______x__xx___x, string>(span, strRef);
                listToReturn.Add(t);
            }

            return listToReturn;
        }

        public string GetMarkerContent(IxlerioDocPosition position)
        {
            string text = _xxx_xxxxxxxxxx_xxxxxx_x(position.__xxx_x___x____x_xxxx);
            if (text[position._____x_x_xx____x____x___] != Marker7)
            {
                throw new Exception(Decode("¾pf`7nJ_ZN('!v3\u000B\u001FR\u001Fïòàñ¼ÂÞ\u0091", "[¥#ÖìË") + string.Format("{0}", position));
            }

            // A missing closing Marker7 throws rather than returning the rest of the line. A
            // column past the line's end fails earlier, in the indexer.
            string text2 = text.Substring(position._____x_x_xx____x____x___ + 1);
            int endIndex = text2.IndexOf(Marker7);
            if (endIndex == -1)
            {
                throw new Exception(Decode("¸vdb9PH]\\H*%?x+\t\n\u0013\u0017ç©þøê\u0085ÊÜÏ¯¬ï·©Ä", "£±\u0002¥oqs") + string.Format("{0}", position));
            }

            return text2.Remove(endIndex);
        }

        /// <summary>
        /// Differs from FindSpans in its matcher and in keeping group 2 whole, without trimming it
        /// to its first word.
        /// </summary>
        private static List<Tuple<__xxxx_x______x__xx___x, string>> FindOpenSpans(string line,
            int lineIndex)
        {
            var listToReturn = new List<Tuple<__xxxx_x______x__xx___x, string>>();
            foreach (var match in _x_x___xxxx______xxxxxxx.____x___xx_x___x_x_____x(line))
            {
                var span = new __xxxx_x______x__xx___x(new IxlerioDocPosition(lineIndex,
                    match._x_x_x_xxxx_x_x_xx_x__x), new IxlerioDocPosition(lineIndex,
                    match._x_x_x_xxxx_x_x_xx_x__x + match.__xx_xxxxxx_x__xx__xx));
                var value = match._x_xxxx__x_x__xxxx___xx_[2].__xx_xx____xx___x_x_x__;
                var t = new Tuple<__xxxx_x______x__xx___x, string>(span, value);
                listToReturn.Add(t);
            }

            return listToReturn;
        }

        /// <summary>
        /// spans is always assigned, even on failure. Only strict marker lines are scanned, and
        /// they pass through _x_x____xxx_x___x____xx first, so positions refer to the transformed
        /// line.
        /// </summary>
        private bool TryGetSpans(string line, int lineIndex,
            out List<__xxxx_x______x__xx___x> spans)
        {
            spans = new List<__xxxx_x______x__xx___x>();
            if (line == null || !IsMarkerLine(line, lineIndex, true))
            {
                return false;
            }

            // TryFindNearestSpan applies the same transform before searching, whereas TryGetSpanAt
            // scans the untransformed line.
            line = _x_x____xxx_x___x____xx(line, lineIndex);
            foreach (var item in FindSpans(line, lineIndex))
            {
                spans.Add(item.Item1);
            }

            return spans.Count > 0;
        }

        /// <summary>
        /// On failure nearestSpan holds a span from _____xx__xx_xxx_xxx_x to itself and
        /// nearestValue is null. Success means at least one span passed the search-mode filter.
        /// </summary>
        public bool TryFindNearestSpan(IxlerioDocPosition position,
            out __xxxx_x______x__xx___x nearestSpan, out string nearestValue,
            _x_x__xx__xxxxx_____x__x searchMode = _x_x__xx__xxxxx_____x__x.___xxxxx_x_x_x_x_xxxx_x_,
            bool strict = true)
        {
            var line = _xxx_xxxxxxxxxx_xxxxxx_x(position.__xxx_x___x____x_xxxx);
            nearestValue = null;
            nearestSpan = new __xxxx_x______x__xx___x(IxlerioDocPosition._____xx__xx_xxx_xxx_x,
                IxlerioDocPosition._____xx__xx_xxx_xxx_x);

            if (!IsMarkerLine(line, position.__xxx_x___x____x_xxxx, strict))
            {
                return false;
            }

            line = _x_x____xxx_x___x____xx(line, position.__xxx_x___x____x_xxxx);
            // The distance to a span is the smaller of its start-column and end-column distances.
            // With the position at column 10 and a span from 3 to 8, the distances are 7 and 2, so
            // that span scores 2. A later span must be strictly closer to replace an earlier one.
            int bestDistance = int.MaxValue;
            foreach (var item in FindSpans(line, position.__xxx_x___x____x_xxxx))
            {
                var span = item.Item1;
                int startDistance = Math.Abs(span.__xxx_xxxxxxx__xx_xx_x__._____x_x_xx____x____x___ - position._____x_x_xx____x____x___);
                int endDistance = Math.Abs(span._x_x_xx__xx___xx__x___._____x_x_xx____x____x___ - position._____x_x_xx____x____x___);
                // Spans are skipped in mode _x_xx_____xx___x_xxx_x_ when their start is within one
                // column of the position, and in mode ___xx____x_xx___x_x____x when their end is
                // within one column.
                if (!(searchMode == _x_x__xx__xxxxx_____x__x._x_xx_____xx___x_xxx_x_ && startDistance <= 1 ? true : searchMode == _x_x__xx__xxxxx_____x__x.___xx____x_xx___x_x____x && !(endDistance > 1)))
                {
                    if (startDistance < bestDistance)
                    {
                        bestDistance = startDistance;
                        nearestSpan = span;
                        nearestValue = item.Item2;
                    }

                    if (endDistance < bestDistance)
                    {
                        bestDistance = endDistance;
                        nearestSpan = span;
                        nearestValue = item.Item2;
                    }
                }
            }

            if (bestDistance < int.MaxValue)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Spans from FindSpans are tried first, and the first one for which
        /// __x_____xx_xxxxxxxxx_x(position) holds is returned.
        /// </summary>
        public bool TryGetSpanAt(
            IxlerioDocPosition position,
            out __xxxx_x______x__xx___x result)
        {
            var line = _xxx_xxxxxxxxxx_xxxxxx_x(position.__xxx_x___x____x_xxxx);
            foreach (var item in FindSpans(line, position.__xxx_x___x____x_xxxx))
            {
                var spec = item.Item1;
                if (spec.__x_____xx_xxxxxxxxx_x(position))
                {
                    result = spec;
                    return true;
                }
            }

            // Open spans are searched only when a non-strict HasMarkerInRange finds nothing at
            // this exact position.
            if (!HasMarkerInRange(position, position))
            {
                foreach (var item in FindOpenSpans(line, position.__xxx_x___x____x_xxxx))
                {
                    var spec = item.Item1;
                    if (spec.__x_____xx_xxxxxxxxx_x(position))
                    {
                        result = spec;
                        return true;
                    }
                }
            }

            result = null;
            return false;
        }

        /// <summary>
        /// Scans lines start to end inclusive and stops at the first line that counts as marked. A
        /// line-level marker counts as marked for the whole line, and Marker0 and Marker6 are
        /// judged by columns. An empty line range, where end is before start, returns false.
        /// </summary>
        public bool HasMarkerInRange(IxlerioDocPosition start,
            IxlerioDocPosition end, bool checkSpans = false,
            bool strict = false)
        {
            for (int i = start.__xxx_x___x____x_xxxx;
                i <= end.__xxx_x___x____x_xxxx;
                i++)
            {
                string line = _xxx_xxxxxxxxxx_xxxxxx_x(i);
                int startColumn;
                int endColumn;
                // With checkSpans, the line is not marked when the query is the single position at
                // a span's start, that is, when start and end both equal that span's start.
                if (IsMarkerLine(line, i, strict))
                {
                    if (checkSpans &&
                        TryGetSpans(line, i, out List<__xxxx_x______x__xx___x> spans))
                    {
                        foreach (var span in spans)
                        {
                            if ((start == span.__xxx_xxxxxxx__xx_xx_x__) && (end == span.__xxx_xxxxxxx__xx_xx_x__))
                            {
                                return false;
                            }
                        }
                    }

                    return true;
                }

                // Partial markers on a line strictly between the start and end lines make the
                // range marked at once; for the start and end lines the check is limited to the
                // columns inside the range.
                if (ContainsInlineMarker(line))
                {
                    if (i != start.__xxx_x___x____x_xxxx && i != end.__xxx_x___x____x_xxxx)
                    {
                        return true;
                    }

                    if (i == start.__xxx_x___x____x_xxxx)
                    {
                        startColumn = start._____x_x_xx____x____x___;
                    }
                    else
                    {
                        startColumn = 0;
                    }

                    if (i == end.__xxx_x___x____x_xxxx)
                    {
                        endColumn = end._____x_x_xx____x____x___;
                    }
                    else
                    {
                        endColumn = line.Length;
                    }

                    if (WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(line, Marker0))
                    {
                        int count = 0;
                        for (int j = 0; j < startColumn && j < line.Length; j++)
                        {
                            if (line[j] == Marker0)
                            {
                                count++;
                            }
                        }

                        if (count % 2 == 0)
                        {
                            return true;
                        }

                        for (int k = startColumn; k < endColumn; k++)
                        {
                            if (line[k] == Marker0)
                            {
                                return true;
                            }
                        }
                    }

                    // Only the first Marker6 is considered, and it counts only when it sits before
                    // endColumn.
                    int formulaIndex = line.IndexOf(Marker6);
                    if (formulaIndex != -1 && formulaIndex < endColumn)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// lineIndex must be at least 1, because line lineIndex-1 is read directly from the list.
        /// </summary>
        internal bool IsPreviousLineMarker(int lineIndex)
        {
            var line = this._____xx__xx_xx__xx____x_[lineIndex - 1];
            return line.Length == MarkerLineLength &&
                   line[0] == Marker5;
        }

        /// <summary>
        /// Collects positions so that each even-indexed entry opens a range and the next one closes
        /// it, then pairs them up. A run of plain lines forms one range, which is closed at the end
        /// of the last plain line before a line with Marker0 or a block.
        /// </summary>
        internal List<__xxxx_x______x__xx___x> GetUnmarkedRanges()
        {
            var positions = new List<IxlerioDocPosition>();
            bool inRange = false;
            for (int i = 0; i < _____xx__xx_xx__xx____x_.Count; i++)
            {
                string line = _____xx__xx_xx__xx____x_[i];
                int markerIndex = line.IndexOf(Marker0);
                int formulaIndex = line.IndexOf(Marker6);
                bool isBlock = HasBlockMarkers(line) || _x______xxxx_x___xx_xx__(line);
                // A line with no Marker0, no Marker6 and no block markers opens a range only if
                // none is open, so consecutive plain lines merge into one range.
                if (markerIndex == -1 && formulaIndex == -1 && !isBlock)
                {
                    if (!inRange)
                    {
                        positions.Add(new IxlerioDocPosition(i, 0));
                        inRange = true;
                    }

                    continue;
                }

                // A line whose only partial marker is Marker6 leaves any open range open and
                // starts with open true, so the range ends at that Marker6's column.
                bool hasMarker = markerIndex != -1 || isBlock;
                if (inRange && hasMarker)
                {
                    positions.Add(new IxlerioDocPosition(i - 1, _____xx__xx_xx__xx____x_[i - 1].Length));
                }

                if (!inRange && !hasMarker)
                {
                    positions.Add(new IxlerioDocPosition(i, 0));
                }

                inRange = false;
                if (isBlock)
                {
                    continue;
                }

                bool open = !hasMarker;
                for (int j = 0; j < line.Length; j++)
                {
                    if (line[j] == Marker0)
                    {
                        positions.Add(new IxlerioDocPosition(i, j + (open ? 0 : 1)));
                        open = !open;
                        continue;
                    }

                    if (line[j] == Marker6)
                    {
                        if (open)
                        {
                            positions.Add(new IxlerioDocPosition(i, j));
                        }

                        open = false;
                        break;
                    }
                }

                if (open)
                {
                    positions.Add(new IxlerioDocPosition(i, line.Length));
                    open = false;
                }
            }

            // A range still open after the last line is closed at ____xx_x_xx__xx_xx__xxxx, which
            // keeps the count even.
            if (inRange)
            {
                positions.Add(____xx_x_xx__xx_xx__xxxx);
            }

            var listToReturn = new List<__xxxx_x______x__xx___x>();
            // Pairs positions k and k+1, so the list must have an even number of entries or
            // positions[k + 1] throws.
            for (int k = 0; k < positions.Count; k += 2)
            {
                listToReturn.Add(new __xxxx_x______x__xx___x(positions[k], positions[k + 1]));
            }

            return listToReturn;
        }
    }

}
