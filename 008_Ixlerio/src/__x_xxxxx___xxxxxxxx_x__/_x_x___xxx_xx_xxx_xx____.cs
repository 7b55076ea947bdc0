/*
 * Answers questions about private-use marker characters embedded in the strings of
 * __x_x_xx_xxx_x__xxx_: replacement marks, inline start and end marks, table ends, page breaks,
 * line breaks and column breaks. Most queries take a position, fetch the string for its
 * _xxx_x__x_xx_xx_x_x_x_ through __x___x_x___xx_x_x_x_xxx, and use __xxxx__xx___x___xx____ as a
 * character offset into it. They then either count marker characters or turn the matches of
 * _______x___xxx__x_x_x_x into ranges on that entry. IsInside and IsInsideRange, with their strict
 * variants, end in SpansMarkup, which relies on IsMarkedText and TryGetMarkers.
 * GetReplacementRanges walks every entry and pairs collected points into ranges.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    public partial class _x_x___xxx_xx_xxx_xx____
    {
        private static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Logger;

        public static readonly string InlineMarkText,
                                      BigInlineStartText,
                                      TableEndText,
                                      BigInlineEndText;

        /// <summary>
        /// IsFirstKind and IsSecondKind compare against this value, and HasEvenColumnBreaks returns
        /// false unless IsSecondKind holds.
        /// </summary>
        public                         _xxxxx____x__x____x_xxxx  Kind;
        private static System.Timers.Timer UpdateTimer;
        private static readonly string CachedText;

        /// <summary>
        /// The marks use consecutive private-use code points U+F400 to U+F409. Most methods below
        /// test literal chars such as '\xF400' rather than these names, so changing a constant does
        /// not change those checks.
        /// </summary>
        public const char ReplacementMark = '\xF400',
                          InlineStartMark = '\xF401',
                          InlineAltStartMark = '\xF402',
                          TableEndMark = '\xF403',
                          RightToLeftMark = '\xF404',
                          InlineEndMark = '\xF405',
                          PageBreakMark = '\xF406',
                          LineBreakMark = '\xF407',
                          ColumnBreakMark = '\xF408',
                          TabMark = '\xF409',
                          AsteriskStandIn = '\xF50A';    //< Used to replace '*' in text.

        private static readonly int BreakEntryLength;

        private const int MaxDepth = 10;

        private __x__x__x____x__xx_x_x_ replacements;

        public EventHandler PageAdded;

        public EventHandler SettingsAdded;

        public EventHandler<_xxxx_x_x___xxx__xxx___x> ElementStarted, ElementEnded, ElementSkipped, ElementAdded, ElementRemoved;
        public EventHandler<_xxx_x_x_xx__xxxxxxxx_x> ProgressStarted, ProgressEnded;

        private bool initialized;

        private bool processing;
        private static readonly string DefaultName;
        public static readonly string DefaultTitle;
        private bool finished;

        public static readonly string HeaderText,
                                    FooterText,
                                    BodyText,
                                    NoteText;
        private static readonly string PrefixText;
        private static readonly string SuffixText;
        private static readonly string SeparatorText;
        private static readonly Regex MarkerRegex;
        private const long SmallLimit = 500000;
        private const long LargeLimit = 1000000;


        public const char ZeroWidthSpace = '\u200B'; //< A zero width space.

        /// <summary>
        /// Rewrites each entry in place by index through RestoreAsterisksAt, so the collection must
        /// allow element assignment.
        /// </summary>
        internal void RestoreAsterisks()
        {
            for (int s = 0; s < __x_x_xx_xxx_x__xxx_.Count; s++)
            {
                RestoreAsterisksAt(s);
            }
        }

        public void RestoreAsterisksAt(int index)
        {
            if (__x_x_xx_xxx_x__xxx_[index].Contains("\uF50A"))
                __x_x_xx_xxx_x__xxx_[index] = RestoreAsterisks(__x_x_xx_xxx_x__xxx_[index]);
        }

        internal static string RestoreAsterisks(string text)
        {
            return text.Replace('\xF50A', '*');
        }

        public bool IsFirstKind { get { return Kind == _xxxxx____x__x____x_xxxx._xxxx_xx_x_x_x__xxx_x_xx; } }

        public bool IsSecondKind { get { return Kind == _xxxxx____x__x____x_xxxx._xxx_____x______x_xxx; } }

        /// <summary>
        /// When true, HasReplacementAt reports a replacement at any position without reading text.
        /// </summary>
        public bool AllReplaced
        {
            get;
            private set;
        }

        /// <summary>
        /// When set, IsInside and IsInsideRange return true for any position if allowDrawing is
        /// true. The strict variants do not consult it.
        /// </summary>
        public bool HasDrawing
        {
            get;
            set;
        }

        /// <summary>
        /// A single position is checked as a zero-length range from the position to itself.
        /// </summary>
        public bool IsInside(_x__xxx_xxx_xx____xx___ position, bool allowDrawing = true, bool checkMarkers = false)
        {
            return
            IsInsideRange(position, position, allowDrawing, checkMarkers);
        }

        /// <summary>
        /// Goes straight to SpansMarkup with checkAltStart set, so HasDrawing plays no part.
        /// </summary>
        public bool IsInsideStrict(_x__xxx_xxx_xx____xx___ position, bool allowDrawing = true, bool checkMarkers = false)
        {
            return
            IsInsideRangeStrict(position, position, allowDrawing, checkMarkers);
        }

        /// <summary>
        /// The seed is the char sum of the key's first four characters, so the key needs at least
        /// four. Character i is XORed with (seed + i * 7) % 255, for example masks 45, 52 and 59
        /// for a seed of 300. Because XOR undoes itself, running the output through again with the
        /// same key gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            //Xor encryption.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

            return new string(chars);
        }

        /// <summary>
        /// Counts ColumnBreakMark characters strictly before the position's column and reports
        /// whether the count is even. For "a\xF408b\xF408c", column 3 sees one break and gives
        /// false, while column 4 sees two and gives true.
        /// </summary>
        public bool HasEvenColumnBreaks(_x__xxx_xxx_xx____xx___ position)
        {
            if (!IsSecondKind) return false;

            var text = __x___x_x___xx_x_x_x_xxx(position._xxx_x__x_xx_xx_x_x_x_);

            // A null entry, or one with no column break, counts as even.
            if (text == null || !WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(text, '\xF408'))
                return true;

            int count = 0;
            // A column past the end of the text throws IndexOutOfRangeException.
            for (int i = 0; i < position.__xxxx__xx___x___xx____; i++)
                if (text[i] == 0xF408)
                    count++;
            return (count % 2 == 0);
        }

        /// <summary>
        /// The column plays no part: one ReplacementMark anywhere in the entry is enough. A zero
        /// __xx__x__x_xxx_xxx_x___x gives false before any text is fetched.
        /// </summary>
        public bool HasReplacementAt(_x__xxx_xxx_xx____xx___ position)
        {
            if (AllReplaced) return true;
            if (__xx__x__x_xxx_xxx_x___x == 0) return false;

            if (__x___x_x___xx_x_x_x_xxx(position._xxx_x__x_xx_xx_x_x_x_).IndexOf('\xF400') != -1)
                return true;

            return false;
        }

        public bool IsInsideRange(_x__xxx_xxx_xx____xx___ start, _x__xxx_xxx_xx____xx___ end, bool allowDrawing = true, bool checkMarkers = false)
        {
            if (allowDrawing && HasDrawing)
                return true;
            return SpansMarkup(start, end, checkMarkers);
        }

        public bool IsInsideRangeStrict(_x__xxx_xxx_xx____xx___ start, _x__xxx_xxx_xx____xx___ end, bool allowDrawing = true, bool checkMarkers = false)
        {
            return SpansMarkup(start, end, checkMarkers, true);
        }
        /// <summary>
        /// True when the text holds either a ReplacementMark or a PageBreakMark.
        /// </summary>
        private bool HasMarkOrPageBreak(string text)
        {
            return
                WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(text, '\xF400') ||
                WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(text, '\xF406');
        }

        /// <summary>
        /// Checks in a fixed order, '\xF401', '\xF402', '\xF403', then '\xF405', and reports only
        /// the first one found. Text holding both '\xF401' and '\xF403' reports '\xF401'.
        /// ReplacementMark and RightToLeftMark are not considered.
        /// </summary>
        public static bool TryGetInlineMark(string text, out char? mark)
        {
            if (WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(text, '\xF401'))
            {
                mark = '\xF401';
                return true;
            }
            else if (WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(text, '\xF402'))
            {
                mark = '\xF402';
                return true;
            }
            else if (WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(text, '\xF403'))
            {
                mark = '\xF403';
                return true;
            }
            else if (WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(text, '\xF405'))
            {
                mark = '\xF405';
                return true;
            }
            else
            {
                mark = null;
                return false;
            }
        }

        /// <summary>
        /// Null text counts as marked, and so does text with an inline mark. When checkAltStart is
        /// set, a reported InlineAltStartMark alone is not enough. Text that fails those checks is
        /// marked only if _xxx__x_____xx__x_xx_x accepts it and the range found for its Guid starts
        /// and ends on different entries.
        /// </summary>
        private bool IsMarkedText(string text, int index, bool checkAltStart)
        {
            char? mark = null;
            if (text == null || TryGetInlineMark(text, out mark))
            {
                if (!checkAltStart || mark != '\xF402')
                    return true;
            }

            if (_xxx__x_____xx__x_xx_x(text))
            {
                Guid id = _x_x__xx__x__x__xxxxx__x(index);
                _xx_____x__xxxx___x___x(id, false, out _x__xxx_xxx_xx____xx___ rangeStart, out _x__xxx_xxx_xx____xx___ rangeEnd);
                return rangeStart._xxx_x__x_xx_xx_x_x_x_ != rangeEnd._xxx_x__x_xx_xx_x_x_x_;
            }

            return false;
        }

        /// <summary>
        /// True when the text holds InlineStartMark and TryGetMarkers finds nothing, or when it
        /// holds TableEndMark or InlineEndMark. Plain text such as "abc" gives false. TryGetMarkers
        /// is called with index -1 because no entry is involved.
        /// </summary>
        public bool IsBlockText(string text)
        {
            List<__xx_xxxxxxxxx__x_xx_> markers;
            if (!WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(text, '\xF401') ||
                TryGetMarkers(text, -1, out markers))
                if (!WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(text, '\xF403'))
                    return WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(text, '\xF405');
            return true;
        }

        internal bool HasMarkAt(int index)
        {
            return HasMarkOrPageBreak(__x___x_x___xx_x_x_x_xxx(index));
        }

        /// <summary>
        /// A null entry is not an inline end. Either TableEndMark or InlineEndMark qualifies.
        /// </summary>
        internal bool IsInlineEndAt(int index)
        {
            string text = __x___x_x___xx_x_x_x_xxx(index);
            return (text != null && (WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(text, '\xF403') || WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(text, '\xF405')));
        }

        /// <summary>
        /// Checks indices index-1 down to 0. An index of 0 or less gives true because there is
        /// nothing to check.
        /// </summary>
        internal bool AllPrecedingAreInlineEnds(int index)
        {
            while (index > 0)
            {
                index--;
                if (!IsInlineEndAt(index))
                    return false;
            }
            return true;
        }

        internal bool IsMarkedAt(int index, bool checkAltStart) { return IsMarkedText(__x___x_x___xx_x_x_x_xxx(index), index, checkAltStart); }

        /// <summary>
        /// Each match becomes a range on entry index, from the match's _xx_x___xx___xxxx__x__x_ to
        /// that value plus _x_x__xxxxxx_x_xx____x_. Its name comes from element 2 of the match's
        /// _x__xxxxx_xxxx_xxx_____x collection.
        /// </summary>
        private static List<Tuple<__xx_xxxxxxxxx__x_xx_, string>> GetMarkups(string text, int index)
        {
            var result = new List<Tuple<__xx_xxxxxxxxx__x_xx_, string>>();

            foreach (var match in _______x___xxx__x_x_x_x.__x_xx__xx_x____xx__x_x(text))
            {
                var range = new __xx_xxxxxxxxx__x_xx_(new _x__xxx_xxx_xx____xx___(index, match._xx_x___xx___xxxx__x__x_),
                                       new _x__xxx_xxx_xx____xx___(index, match._xx_x___xx___xxxx__x__x_ + match._x_x__xxxxxx_x_xx____x_));
                string name = match._x__xxxxx_xxxx_xxx_____x[2].___xx_x__x_xxx___x___x;

                // Keeps only the first space-separated word, so "  bold x=1" becomes "bold". A
                // name made only of spaces is left unchanged.
                var parts = name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length > 0)
                    name = parts[0];

                var item = new Tuple<__xx_xxxxxxxxx__x_xx_, string>(range, name);

                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// The position's column must hold a LineBreakMark. The result is the text between it and
        /// the next LineBreakMark, both excluded. For "x\xF407abc\xF407y" at column 1, rest is
        /// "abc\xF407y", end is 3, and the result is "abc".
        /// </summary>
        public string GetLineText(_x__xxx_xxx_xx____xx___ position)
        {
            var text = __x___x_x___xx_x_x_x_xxx(position._xxx_x__x_xx_xx_x_x_x_);
            if (text[position.__xxxx__xx___x___xx____] != '\xF407')
                throw (new Exception(Decode("´\u0085\u0091v-dtQ@D^Q+l=5\u0015H\t\u0019\u0008êï²øÔ\u0087", "ª\u0081ãà´â¹¬") + string.Format("{0}", position)));

            var rest = text.Substring(position.__xxxx__xx___x___xx____ + 1);
            int end = rest.IndexOf('\xF407');
            // A missing closing LineBreakMark throws rather than returning the rest of the entry.
            if (end == -1)
                throw (new Exception(Decode("", "a²\u0092)") + string.Format("{0}", position)));

            return (rest.Remove(end));
        }



        /// <summary>
        /// Works like GetMarkups but over the matches of _xxxx__xxx__xx_x____xxx_, and keeps the
        /// full name without splitting at spaces.
        /// </summary>
        private static List<Tuple<__xx_xxxxxxxxx__x_xx_, string>> GetOtherMarkups(string text, int index)
        {
            var result = new List<Tuple<__xx_xxxxxxxxx__x_xx_, string>>();

            foreach (var match in _xxxx__xxx__xx_x____xxx_.__xxx___x_xx_x_x_xxxx__(text))
            {
                var range = new __xx_xxxxxxxxx__x_xx_(new _x__xxx_xxx_xx____xx___(index, match._xx_x___xx___xxxx__x__x_),
                                              new _x__xxx_xxx_xx____xx___(index, match._xx_x___xx___xxxx__x__x_ + match._x_x__xxxxxx_x_xx____x_));

                string name = match._x__xxxxx_xxxx_xxx_____x[2].___xx_x__x_xxx___x___x;
                var item = new Tuple<__xx_xxxxxxxxx__x_xx_, string>(range, name);
                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// markers is always a new non-null list, even on failure. Success needs marked text,
        /// judged with checkAltStart set, and at least one markup match after the text passes
        /// through __x_x_xxx__x_x__xxx_x.
        /// </summary>
        private bool TryGetMarkers(string text, int index, out List<__xx_xxxxxxxxx__x_xx_> markers)
        {
            markers = new List<__xx_xxxxxxxxx__x_xx_>();

            if ((text == null || !IsMarkedText(text, index, true)))
                return false;

            text = (__x_x_xxx__x_x__xxx_x(text, index));


            foreach (var markup in GetMarkups(text, index))
                markers.Add(markup.Item1);

            return markers.Count > 0;
        }

        /// <summary>
        /// Distance is measured only by column, because every markup lies on the position's entry.
        /// One mode skips candidates whose start is within one column of the position, another
        /// skips those whose end is. The strict less-than comparisons keep the earlier markup on a
        /// tie.
        /// </summary>
        public bool TryFindNearestMarkup(_x__xxx_xxx_xx____xx___ position, out __xx_xxxxxxxxx__x_xx_ range, out string name, _xx_xxx_____xx_x_xxxx__ mode = _xx_xxx_____xx_x_xxxx__.__xx__x____x__x__, bool checkAltStart = true)
        {
            var text = __x___x_x___xx_x_x_x_xxx(position._xxx_x__x_xx_xx_x_x_x_);
            name = null;
            range = new __xx_xxxxxxxxx__x_xx_(_x__xxx_xxx_xx____xx___._xxx_xxxx_x__xxxx_x_xx,
                                                        _x__xxx_xxx_xx____xx___._xxx_xxxx_x__xxxx_x_xx); //<- if we fail.
            // Unmarked text fails with name null and range set to the _xxx_xxxx_x__xxxx_x_xx pair.
            if (!IsMarkedText(text, position._xxx_x__x_xx_xx_x_x_x_, checkAltStart))
                return false;

            text = __x_x_xxx__x_x__xxx_x(text, position._xxx_x__x_xx_xx_x_x_x_);

            //get da list of markup

            var markups = GetMarkups(text, position._xxx_x__x_xx_xx_x_x_x_);

            //seek da closest
            var best = int.MaxValue;
            // Example at column 10 with markups [2,8) and [12,20): the first gets best 8 from its
            // start, then 2 from its end. The second's start distance is also 2, not less, so the
            // first markup wins.
            foreach (var markup in markups)
            {
                var candidate = markup.Item1;

                int startDistance = Math.Abs(candidate.__xx___x__x_xx_x_x__xxxx.__xxxx__xx___x___xx____ - position.__xxxx__xx___x___xx____);
                int endDistance = Math.Abs(candidate._x__x____x_xxx___xx__x__.__xxxx__xx___x___xx____ - position.__xxxx__xx___x___xx____);

                if ((mode == _xx_xxx_____xx_x_xxxx__._xx___xx__xx__x_xx____xx && startDistance <= 1) ||
                    (mode == _xx_xxx_____xx_x_xxxx__._x_x__xxx_x_xxxxx_xxx && endDistance <= 1))
                    continue;

                if (startDistance < best)
                {
                    best = startDistance;
                    range = candidate;
                    name = markup.Item2;
                }

                if (endDistance < best)
                {
                    best = endDistance;
                    range = candidate;
                    name = markup.Item2;
                }
            }

            // best stays int.MaxValue only when there were no markups or every one was skipped by
            // mode.
            if (best < int.MaxValue)
                return true;

            return false;
        }

        /// <summary>
        /// Returns the first markup, in match order, whose range passes _x_xx_x_______x__xx____ for
        /// the position. Unlike TryFindNearestMarkup, it neither checks IsMarkedText nor applies
        /// __x_x_xxx__x_x__xxx_x. On failure range is null.
        /// </summary>
        public bool TryGetEnclosingMarkup(_x__xxx_xxx_xx____xx___ position, out __xx_xxxxxxxxx__x_xx_ range)
        {
            var text = __x___x_x___xx_x_x_x_xxx(position._xxx_x__x_xx_xx_x_x_x_);
            foreach (var markup in GetMarkups(text, position._xxx_x__x_xx_xx_x_x_x_))
            {
                var candidate = markup.Item1;
                if (candidate._x_xx_x_______x__xx____(position))
                {
                    range = candidate;
                    return true;
                }
            }

            // The GetOtherMarkups matches are tried only when SpansMarkup, with checkMarkers off,
            // finds nothing at this single position.
            if (!SpansMarkup(position, position, false))
            {
                foreach (var markup in GetOtherMarkups(text, position._xxx_x__x_xx_xx_x_x_x_))
                {
                    var candidate = markup.Item1;
                    if (candidate._x_xx_x_______x__xx____(position))
                    {
                        range = candidate;
                        return true;
                    }
                }
            }
            range = null;
            return false;

        }

        /// <summary>
        /// Visits each entry from start's to end's inclusive, so an end before start gives false.
        /// The first marked entry decides the answer. Entries holding neither a replacement mark
        /// nor a page break are skipped.
        /// </summary>
        public bool SpansMarkup(_x__xxx_xxx_xx____xx___ start, _x__xxx_xxx_xx____xx___ end, bool checkMarkers = false, bool checkAltStart = false)
        {
            for (var i = start._xxx_x__x_xx_xx_x_x_x_; i <= end._xxx_x__x_xx_xx_x_x_x_; ++i)
            {
                var text = __x___x_x___xx_x_x_x_xxx(i);
                if (IsMarkedText(text, i, checkAltStart))
                {
                    // With checkMarkers set, a marked entry gives false only when start and end
                    // both equal one marker's __xx___x__x_xx_x_x__xxxx.
                    if (checkMarkers && TryGetMarkers(text, i, out var markers))
                        foreach (var marker in markers)
                            if (start == marker.__xx___x__x_xx_x_x__xxxx &&
                                end == marker.__xx___x__x_xx_x_x__xxxx)
                                return false;
                    return true;
                }
                else if (HasMarkOrPageBreak(text))
                    if (i != start._xxx_x__x_xx_xx_x_x_x_ && i != end._xxx_x__x_xx_xx_x_x_x_) return true;
                    else
                    {
                        int startColumn;
                        if (i == start._xxx_x__x_xx_xx_x_x_x_)
                        {
                            startColumn = start.__xxxx__xx___x___xx____;
                        }
                        else
                        {
                            startColumn = 0;
                        }
                        int endColumn;
                        if (i == end._xxx_x__x_xx_xx_x_x_x_)
                        {
                            endColumn = end.__xxxx__xx___x___xx____;
                        }
                        else
                        {
                            endColumn = text.Length;
                        }

                        // Replacement marks are read as toggles. An even number before startColumn
                        // gives true. With an odd number, the result is true only if another mark
                        // falls in [startColumn, endColumn). For "a\xF400bc\xF400d" with both
                        // columns at 3, one mark precedes and none lies in the range, so the entry
                        // falls through.
                        if (WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(text, '\xF400'))
                        {
                            int count = 0;
                            for (int k = 0;
                                k < startColumn && k < text.Length; k++)
                                if (text[k] == 0xF400)
                                    count++;

                            if (count % 2 == 0)
                                return true;

                            for (int k = startColumn; k < endColumn; k++)
                                if (text[k] == 0xF400)
                                    return true;
                        }

                        // A page break anywhere before endColumn counts, even one before
                        // startColumn.
                        int breakIndex = text.IndexOf('\xF406');

                        if (breakIndex != -1 && breakIndex < endColumn)
                            return true;
                    }
            }

            return false;
        }



        /// <summary>
        /// index must be at least 1, because the entry before it is read. That entry must have
        /// exactly BreakEntryLength characters and begin with InlineEndMark.
        /// </summary>
        internal bool IsBreakEntryBefore(int index)
        {
            string text = __x_x_xx_xxx_x__xxx_[index - 1];
            return text.Length == BreakEntryLength && text[0] == '\xF405';
        }

        /// <summary>
        /// Collects start and end points in order and pairs them. Consecutive plain entries share
        /// one chunk that starts at column 0 of the first. A replacement mark or a block entry ends
        /// an open chunk at the end of the previous entry. An entry with only a page break ends the
        /// running chunk at the break's column.
        /// </summary>
        internal List<__xx_xxxxxxxxx__x_xx_> GetReplacementRanges()
        {
            var points = new List<_x__xxx_xxx_xx____xx___>();
            bool open = false;
            for (int line = 0; line < __x_x_xx_xxx_x__xxx_.Count; line++)
            {
                var text = __x_x_xx_xxx_x__xxx_[line];
                int markIndex = text.IndexOf(ReplacementMark);
                int breakIndex = text.IndexOf(PageBreakMark);
                // Block entries only close chunks. Their characters are never scanned for points.
                bool isBlock = IsBlockText(text) || _xxx__x_____xx__x_xx_x(text);
                if (markIndex == -1 && breakIndex == -1 && !isBlock)
                {
                    if (!open)
                    {
                        points.Add(new _x__xxx_xxx_xx____xx___(line, 0));
                        open = true;
                    }
                }
                else
                {
                    bool closesChunk = markIndex != -1 || isBlock;
                    if (open && closesChunk)
                    {
                        // open is only true after an earlier entry, so line - 1 is never negative
                        // here.
                        points.Add(new _x__xxx_xxx_xx____xx___(line - 1, __x_x_xx_xxx_x__xxx_[line - 1].Length));
                    }
                    if (!open && !closesChunk)
                    {
                        points.Add(new _x__xxx_xxx_xx____xx___(line, 0));
                    }
                    open = false;

                    if (!isBlock)
                    {

                        // Outside a pair, a mark adds a point just after itself; inside, it adds
                        // one just before itself. For "ab\xF400cd\xF400ef" the points are columns
                        // 3 and 5, covering "cd".
                        bool inside = !closesChunk;
                        for (int column = 0; column < text.Length; column++)
                        {
                            if (text[column] == ReplacementMark)
                            {
                                points.Add(new _x__xxx_xxx_xx____xx___(line, column + (inside ? 0 : 1)));
                                inside = !inside;
                            }
                            else if (text[column] == PageBreakMark)
                            {
                                // A page break ends any range in progress and stops the scan, so
                                // marks after it are ignored.
                                if (inside) points.Add(new _x__xxx_xxx_xx____xx___(line, column));
                                inside = false;
                                break;
                            }
                        }

                        // An odd number of marks leaves a range open, which is closed at the end
                        // of the entry.
                        if (inside)
                        {
                            points.Add(new _x__xxx_xxx_xx____xx___(line, text.Length));
                            inside = false;
                        }
                    }
                }
            }

            // A chunk still open after the last entry is closed with ___x__x_x_x_____xxx_.
            if (open)
                points.Add(___x__x_x_x_____xxx_);

            var ranges = new List<__xx_xxxxxxxxx__x_xx_>();

            // Points are taken two at a time, so the list must hold an even number of points.
            for (int i = 0; i < points.Count; i += 2)
                ranges.Add(new __xx_xxxxxxxxx__x_xx_(points[i], points[i + 1]));

            return ranges;
        }
    }
}
