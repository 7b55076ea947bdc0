/*
 * Partial-class helpers that work on the document line by line. They gather a line into its
 * surrounding block of neighbouring lines and split that block around it, rewrite one line by
 * stripping marked ranges and replacing the old text, and convert positions to and from packed
 * long offsets and flat character offsets. The visible-column lookup skips characters covered by
 * marks. Line text always comes from _xx_____xxx_x_x_x_x____x, and the line count from
 * __x_x_x_xxxx_x_______. The block helpers build on _xx_x__x__x_________xxx, and the
 * offset-to-position helpers build on __x_x_____x_x______x_xxx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using Ixlerio._xx_x_x_________xxxxx_x_____.___xx_____x___x_x___;
using Ixlerio._xxxxx_____x_x_x_xx_____._x__xx_______x_x______xx;
using Ixlerio._x____x___x_x_xxx.________xx___x___xxx___;
using Ixlerio._xxx_xx___x_x____xx.__________xx_x________x_x_xx_x;
using Ixlerio._xx_x_x_________xxxxx_x_____.___x_x__xx;
using Ixlerio._xx_x_x_________xxxxx_x_____.______x;
using Ixlerio._x_xx___x________x.__xxx_x___xx______x;
using System.Text;
using Ixlerio._xxxxx_____x_x_x_xx_____._xx_xx_x___xx___;
using Ixlerio;
using Ixlerio._xxx_x___x_x___.______x_x;
using WelreLio.__xxxxxxx_xx_x_x_xxx_x__;
using Ixlerio._xx_xx__x____x_____x._x__x_x__xxxx__xxx_x;

namespace Ixlerio._xxxxx_____x_x_x_xx_____
{
    public partial class _x__xx_______x_x______xx
    {
        /// <summary>
        /// Takes the line text at the position's line and column, asks the helper for the
        /// characters on either side, and returns true only when the character before passes the
        /// predicate and the character after does not.
        /// </summary>
        public bool ____xxx_xxx__xxxx__xxxx_(__xxx__xx______x_____ position)
        {
            char before;
            char after;
            ____xx_x_xxx_xxxxxxxx_x_._x__xxx___x_x____xxx_(_xx_____xxx_x_x_x_x____x(position.___xxxxxxxx__xx__xx__x__), position.___x_x___xx_x_xxxxxx__x_, out before, out after);
            return ____xx_x_xxx_xxxxxxxx_x_.__xxxxx_x_x_xx___xxxx(before) && !____xx_x_xxx_xxxxxxxx_x_.__xxxxx_x_x_xx___xxxx(after);
        }

        /// <summary>
        /// lastLine is derived from the block length: a block starting at 3 with 4 lines gives
        /// lastLine 6. A line past the end gives an empty block, so lastLine is line - 1.
        /// </summary>
        private void _xx__xxx_x__x__xxxxxx__(int line, out int firstLine, out int lastLine)
        {
            List<string> lines = _xx_x__x__x_________xxx(line, out firstLine);
            lastLine = firstLine + lines.Count - 1;
        }

        /// <summary>
        /// Gathers the block that contains line. If line is past the last line, the result is empty
        /// and firstLine equals line.
        /// </summary>
        public List<string> _xx_x__x__x_________xxx(int line, out int firstLine)
        {
            List<string> result = new List<string>();
            LinkedList<string> previousLines = new LinkedList<string>();
            firstLine = line;
            if (line < __x_x_x_xxxx_x_______)
            {
                // Only this line's text goes through the __xxx_xx_xx___x_xx__ rewrite;
                // neighbouring lines are added exactly as read.
                string text = _xx_____xxx_x_x_x_x____x(line);
                if (_xxxxxxx__x__xx_x_xxx___(text))
                {
                    text = __xxx_xx_xx___x_xx__(text, line);
                }
                // When the flag is off, or the line itself is a boundary line under the predicate,
                // the block is this single line.
                if (!__x_____xx_x___x || _________x_xx_xx_x____x_._____x_____xx_x_x___x_x_(text))
                {
                    result.Add(text);
                }
                else
                {
                    int index = line - 1;
                    bool allPrefixed = true;
                    // Walks upward until a line satisfies the boundary predicate; that line is
                    // excluded. Each collected line is kept in document order through AddFirst and
                    // gets a suffix appended.
                    for ( ; index >= 0; index--)
                    {
                        string previous = _xx_____xxx_x_x_x_x____x(index);
                        if (_________x_xx_xx_x____x_._____x_____xx_x_x___x_x_(previous))
                        {
                            break;
                        }
                        // Tracks whether every preceding line starts with the prefix. If no
                        // preceding lines were collected, allPrefixed stays true.
                        if (!previous.StartsWith(__xxxxx_x__x_x__x_x_xx_("", "&\u009D?\u001EnS>"), StringComparison.OrdinalIgnoreCase))
                        {
                            allPrefixed = false;
                        }
                        firstLine = index;
                        previousLines.AddFirst(previous + __xxxxx_x__x_x__x_x_xx_("Ô", "Þ,A¨hóAá"));
                    }
                    // When all preceding lines carry the prefix, they are dropped and the block
                    // starts at line itself.
                    if (allPrefixed)
                    {
                        firstLine = line;
                    }
                    else
                    {
                        result.AddRange(previousLines);
                    }
                    result.Add(text);
                    // The downward walk is skipped only when the upward lines were all prefixed
                    // and this line starts with the second prefix.
                    if (!allPrefixed || !text.StartsWith(__xxxxx_x__x_x__x_x_xx_("", "¿(Ì|á"), StringComparison.OrdinalIgnoreCase))
                    {
                        index = line + 1;
                        // Stops before the next boundary line or at the end of the document.
                        for ( ; index < __x_x_x_xxxx_x_______; index++)
                        {
                            string next = _xx_____xxx_x_x_x_x____x(index);
                            if (_________x_xx_xx_x____x_._____x_____xx_x_x___x_x_(next))
                            {
                                break;
                            }
                            result.Add(next);
                        }
                    }
                }
            }
            return result;
        }

        public void _xx_x_x_xx_xx_xxx_xxx_x(int line, out string current, out string before, out string after)
        {
            List<string> lines;
            int firstLine;
            lines = _xx_x__x__x_________xxx(line, out firstLine);
            // Past the end of the document the block is empty, so all three outputs become empty
            // strings.
            if (lines.Count == 0)
            {
                current = "";
                before = after = "";
                return;
            }
            System.Text.StringBuilder afterBuilder = new System.Text.StringBuilder();
            System.Text.StringBuilder beforeBuilder = new System.Text.StringBuilder();
            for (int i = firstLine; i < line; i++)
            {
                // Each earlier line gets a separator appended. These lines already carry the
                // suffix added while the block was gathered.
                beforeBuilder.Append(lines[i - firstLine] + __xxxxx_x__x_x__x_x_xx_("\u0001", "âÖ\u0080æt}\u001E3¥9"));
            }
            current = lines[line - firstLine];
            for (int j = line + 1; j - firstLine < lines.Count; j++)
            {
                // In this part each later line gets a separator placed before it, not after it.
                afterBuilder.Append(__xxxxx_x__x_x__x_x_xx_("S", "") + lines[j - firstLine]);
            }
            before = beforeBuilder.ToString();
            after = afterBuilder.ToString();
        }

        public _x__xxx_x_xxxx___xx_xx_x[] ____x_______x_____xx__xx
        {
            get
            {
                // Picks the array from the current mode. Modes other than the two handled here
                // return null, so callers must allow for null.
                __x_x__x_x__xxxxx___x mode = _xxx_x___xx__x__xxxx_x_;
                if (mode != __x_x__x_x__xxxxx___x.__x__x_xxx_xx__xx____xx_)
                {
                    if (mode == __x_x__x_x__xxxxx___x._____xx_x_____x_xxxx_xx_)
                    {
                        if (_xx__x_xx_xx__x_xx_x_x__._______x__xxx_x___x__xx_)
                        {
                            return _________x_xx_xx_x____x_.______x____x_x____xxxxx;
                        }
                        return _________x_xx_xx_x____x_.___x__xx_x______xx___xx;
                    }
                }
                else
                {
                    return _________x_xx_xx_x____x_.___xxx__xxx_x____xxx;
                }
                return null;
            }
        }

        public _x__xxx_x_xxxx___xx_xx_x[] _xx__xx__x_xx_x_x_x_x__
        {
            get { return _________x_xx_xx_x____x_._xxxx_x_____x__x_xxx____; }
        }

        private __xxx__xx______x_____ __x_______xxxx_x____x__x
        {
            get { return new __xxx__xx______x_____(0, 0); }
        }

        /// <summary>
        /// The end position is the last line at its full length. An empty document returns (0,0),
        /// the same as the start position.
        /// </summary>
        private __xxx__xx______x_____ _xx__xxxx___xxx___x_xx_
        {
            get
            {
                if (__x_x_x_xxxx_x_______ == 0)
                {
                    return new __xxx__xx______x_____(0, 0);
                }
                return new __xxx__xx______x_____(__x_x_x_xxxx_x_______ - 1, _xx_____xxx_x_x_x_x____x(__x_x_x_xxxx_x_______ - 1).Length);
            }
        }

        /// <summary>
        /// Returns Default for every kind. It is passed as the style callback to the classifier.
        /// </summary>
        private _xxx_xx_xxxx_xxx_xxxx_x __xx___x___x___x__x_____(__x__xxxxx___x___xxx_xx_ kind)
        {
            return _xxx_xx_xxxx_xxx_xxxx_x.Default;
        }

        /// <summary>
        /// Rewrites one line in place. Nothing is done while the flag is set.
        /// </summary>
        public void _xx_xx__xxx_x______x_x__(int line, _xx__xx_x__x__xx_xx___xx undoGroup)
        {
            if (_xx_xx_x_xxxxx_______xxx)
            {
                return;
            }
            string text = _xx_____xxx_x_x_x_x____x(line);
            string original = text;
            bool isCode = _x____xxxx__xxx_x_x_x_(line) || _________x_xx_xx_x____x_._x_x_x___x_xx___x__xxx__(text);
            int start = 0;
            int end = 0;
            __x__xxxxx___x___xxx_xx_ kind;
            _xxx_xx_xxxx_xxx_xxxx_x style;
            int length;
            // Code lines skip classification. Otherwise the classifier reports the line kind and
            // the start and end that bound the removal passes.
            kind = isCode ? __x__xxxxx___x___xxx_xx_.Code : _________x_xx_xx_x____x_.__x__x__x_____x___x_x_(text, _xxx_x__x__x______x_xx_(line), out style, out start, out end, out length, new Func<__x__xxxxx___x___xxx_xx_, _xxx_xx_xxxx_xxx_xxxx_x>(__xx___x___x___x__x_____));
            // The two array properties are passed in one order here and in the reverse order after
            // the passes.
            text = _________x_xx_xx_x____x_._x_x__xx__xx___x__xx_xxx(text, "", "", kind, start, end, ____x_______x_____xx__xx, _xx__xx__x_xx_x_x_x_x__);
            // The five passes run in this order. Each one removes its mark type's ranges from the
            // text left by the pass before it.
            __x_x_x__x__x_x_xxx_x_(___xxx_xx_xxxxxx__x_xxx.__xx_x_x_x___xxxxx_, ref text, start, end, kind);
            __x_x_x__x__x_x_xxx_x_(___xxx_xx_xxxxxx__x_xxx.______xx___x__x_xxx__xx, ref text, start, end, kind);
            __x_x_x__x__x_x_xxx_x_(___xxx_xx_xxxxxx__x_xxx.____xxx_x__xxx__x_x__x_, ref text, start, end, kind);
            __x_x_x__x__x_x_xxx_x_(___xxx_xx_xxxxxx__x_xxx._xx_xx__xxx__xxx____x, ref text, start, end, kind);
            __x_x_x__x__x_x_xxx_x_(___xxx_xx_xxxxxx__x_xxx.__x__xx_x_x_x_x_x_xxxxxx, ref text, start, end, kind);
            text = _________x_xx_xx_x____x_._x_x__xx__xx___x__xx_xxx(text, "", "", kind, start, end, _xx__xx__x_xx_x_x_x_x__, ____x_______x_____xx__xx);
            // The document is touched only when the text actually changed. The old text is deleted
            // from the line start and the new text inserted, all inside undoGroup between the two
            // labelled calls. The changed flag from the delete is overwritten by the insert.
            if (original != text)
            {
                __xxx__xx______x_____ lineStart = new __xxx__xx______x_____(line, 0);
                ____xxx________x___xxxxx(undoGroup, __xxxxx_x__x_x__x_x_xx_("", "Ç½LU²áû£Q\u009C$"), false);
                bool changed;
                _xxxx_x____x_x_xxxx__xx_(lineStart, original.Length, undoGroup, out changed);
                bool inserted;
                _x___x_x____x____x_xx___(lineStart, text, undoGroup, out changed, out inserted, false);
                _xx_x_x__x_x__x___x__xx(undoGroup, __xxxxx_x__x_x__x_x_xx_("ªejacyqOUMQ\",:/$\u0006\u0002\u001A\u001FñøúôÆüÎÑÎ", "´F^\u009FÂkØ4\"Û"));
            }
        }

        /// <summary>
        /// Removes every range from text, where Item1 is the start and Item2 the length, and
        /// returns the ranges. The ranges must be ascending and non-overlapping, or Substring gets
        /// a negative length. For example, "abcdef" with (1,2) and (4,1) becomes "a" + "d" + "f" =
        /// "adf".
        /// </summary>
        private List<Tuple<int, int>> __x_x_x__x__x_x_xxx_x_(___xxx_xx_xxxxxx__x_xxx markType, ref string text, int start, int end, __x__xxxxx___x___xxx_xx_ kind)
        {
            List<Tuple<int, int>> ranges = _________x_xx_xx_x____x_._x___x_xx_xx_xx___xxx(markType, text, kind, start, end, _xx__xx__x_xx_x_x_x_x__);
            if (ranges.Count > 0)
            {
                StringBuilder builder = new StringBuilder();
                int last = 0;
                foreach (Tuple<int, int> range in ranges)
                {
                    string segment = text.Substring(last, range.Item1 - last);
                    last = range.Item1 + range.Item2;
                    builder.Append(segment);
                }
                builder.Append(text.Substring(last));
                text = builder.ToString();
            }
            return ranges;
        }

        /// <summary>
        /// Packs a position into one long as line times the multiplier plus column.
        /// _xx___xxxx__xx_x___xx and __x_____xx_xxx___x_xxx_ unpack it.
        /// </summary>
        public long _xx_x_x__x_x_xx____x_xx(__xxx__xx______x_____ position)
        {
            return position.___xxxxxxxx__xx__xx__x__ * _xx_x_xx____x___x____ + position.___x_x___xx_x_xxxxxx__x_;
        }

        public int ___xx__xx_x_xx_x___x_(__xxx__xx______x_____ position)
        {
            return _x_xx___xxx_xx_xx_xx_x__(_x_x__x__x__x___x_xxxx_, 0, position);
        }

        public __xxx__xx______x_____ _xx___xxxx__xx_x___xx(long offset)
        {
            // A column above the limit is reduced by 1000000 and moved to the next line. The
            // result is then resolved by walking forward from that line's start.
            int line = (int)(offset / _xx_x_xx____x___x____);
            int column = (int)(offset % _xx_x_xx____x___x____);
            if (column > _x_____xx__x_xxx___x___x)
            {
                column -= 1000000;
                line++;
            }
            return _x___x_x__x_xxx_xx(new __xxx__xx______x_____(line, 0), column, true);
        }

        /// <summary>
        /// Code lines get no marks, so every character of a code line is visible.
        /// </summary>
        public List<_x__xx_______x_x______xx._xxx_x____x___xxxx_xx> __x_x_____x_x______x_xxx(int line)
        {
            string text = _xx_____xxx_x_x_x_x____x(line);
            bool isCode = _x____xxxx__xxx_x_x_x_(line);
            __x__xxxxx___x___xxx_xx_ kind = isCode ? __x__xxxxx___x___xxx_xx_.Code : _________x_xx_xx_x____x_.__x__x__x_____x___x_x_(text, _xxx_x__x__x______x_xx_(line), out _xxx_xx_xxxx_xxx_xxxx_x style, out int start, out int end, out int length, new Func<__x__xxxxx___x___xxx_xx_, _xxx_xx_xxxx_xxx_xxxx_x>(__xx___x___x___x__x_____));
            List<_x_x_xx_x______xx____xxx> marks;
            if (!isCode)
            {
                marks = _xx___xxx_x___x_xxxx_xxx(line, text);
            }
            else
            {
                marks = new List<_x_x_xx_x______xx____xxx>();
            }
            return __x_x_____x_x______x_xxx(text, kind, marks);
        }

        /// <summary>
        /// Returns the characters of text that lie outside every mark span, each with its index.
        /// Only mark types in the allowed set count.
        /// </summary>
        private List<_x__xx_______x_x______xx._xxx_x____x___xxxx_xx> __x_x_____x_x______x_xxx(string text, __x__xxxxx___x___xxx_xx_ kind, List<_x_x_xx_x______xx____xxx> marks)
        {
            List<_x__xx_______x_x______xx._xxx_x____x___xxxx_xx> result = new List<_x__xx_______x_x______xx._xxx_x____x___xxxx_xx>();
            marks = (marks.Where(mark => __x_x_x___xx_xx___xx_.Contains(mark.__xxx__xx_x_x_xx_x___x_))).ToList();
            List<_x_x_xx_x______xx____xxx> extraMarks = new List<_x_x_xx_x______xx____xxx>();
            foreach (_x_x_xx_x______xx____xxx mark in marks)
            {
                // A mark of this type with its flag clear becomes a one-character span: a flagged
                // mark at its index and an unflagged one at index + 1.
                if (mark.__xxx__xx_x_x_xx_x___x_ == ___xxx_xx_xxxxxx__x_xxx._x_xx_______x_xxxxx__ && !mark._xxxxxx_x__xx_x__xx_x__)
                {
                    extraMarks.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, mark.__x__xx_x__x___xxx_xx__x, true, null, null));
                    extraMarks.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, mark.__x__xx_x__x___xxx_xx__x + 1, false, null, null));
                }
            }
            // A final flagged mark at text.Length + 1 makes sure the trailing characters and the
            // end index are emitted.
            extraMarks.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, text.Length + 1, true, null, null));
            marks.AddRange(extraMarks);
            // Sorting uses the marks' own comparison; the depth walk depends on that order.
            marks.Sort();
            int depth = 0;
            int start = 0;
            for (int i = 0; i < marks.Count; i++)
            {
                _x_x_xx_x______xx____xxx current = marks[i];
                // A flagged mark raises the depth and an unflagged one lowers it. Characters are
                // emitted only while the depth goes from 0 to positive, covering everything from
                // the previous mark up to this one.
                int newDepth = depth + (current._xxxxxx_x__xx_x__xx_x__ ? 1 : -1);
                if (newDepth > 0 && depth == 0)
                {
                    for (int j = start; j < current.__x__xx_x__x___xxx_xx__x; j++)
                    {
                        if (j == text.Length)
                        {
                            // The end-of-line index is emitted as '\0', so a caret can sit after
                            // the last character. For "abc" with no marks the result is a, b, c
                            // and then '\0' at index 3.
                            result.Add(new _x__xx_______x_x______xx._xxx_x____x___xxxx_xx('\0', j));
                        }
                        else
                        {
                            result.Add(new _x__xx_______x_x______xx._xxx_x____x___xxxx_xx(text[j], j));
                        }
                    }
                }
                start = current.__x__xx_x__x___xxx_xx__x;
                depth = newDepth;
            }
            return result;
        }

        public __xxx__xx______x_____ __x_____xx_xxx___x_xxx_(long offset)
        {
            int line = (int)(offset / _xx_x_xx____x___x____);
            int column = (int)(offset % _xx_x_xx____x___x____);
            // A column above the limit is reduced by 1000000 and moved to the previous line, the
            // opposite of _xx___xxxx__xx_x___xx.
            if (column > _x_____xx__x_xxx___x___x)
            {
                column -= 1000000;
                line--;
            }
            if (line >= __x_x_x_xxxx_x_______)
            {
                return __xxx__xx______x_____._x_xx_x___x__xx_x_xx__x_;
            }
            List<_x__xx_______x_x______xx._xxx_x____x___xxxx_xx> visible = __x_x_____x_x______x_xxx(line);
            // A negative column counts back from the end of the visible list. With 5 entries, -1
            // becomes 4.
            if (column < 0)
            {
                column = visible.Count + column;
            }
            if (column >= visible.Count)
            {
                return __xxx__xx______x_____._x_xx_x___x__xx_x_xx__x_;
            }
            // A column greater than zero maps to just after the previous visible character. With
            // visible indices 0, 1, 4, 5, 6, column 3 gives 4 + 1 = 5, and column 0 gives index 0.
            if (column > 0)
            {
                return new __xxx__xx______x_____(line, visible[column - 1]._x__xx__xxx__xx_x_x__x_ + 1);
            }
            return new __xxx__xx______x_____(line, visible[column]._x__xx__xxx__xx_x_x__x_);
        }

        public __xxx__xx______x_____ __x___x_xx____x_x_x_xx(int offset)
        {
            return _x___x_x__x_xxx_xx(__x_______xxxx_x____x__x, offset, true);
        }

        private int _x_xx___xxx_xx_xx_xx_x__(List<string> lines, int firstLine, __xxx__xx______x_____ position)
        {
            int lineCount = position.___xxxxxxxx__xx__xx__x__ - firstLine;
            int offset = position.___x_x___xx_x_xxxxxx__x_;
            for (int i = 0; i < lineCount; i++)
            {
                offset += lines[i].Length + 1;
            }
            return offset;
        }

        /// <summary>
        /// Starts the movement with two fresh empty sets of positions, so no state carries over
        /// from one call to the next.
        /// </summary>
        public __xxx__xx______x_____ _x_xxx_xxxxx_x___xx_xxxx(__xxx__xx______x_____ position, _x________x_x__xxxxx_xxx movement, bool forward, bool firstOption = false, bool secondOption = false, bool thirdOption = false)
        {
            return _xx_xx__xx___xx__xxx_x_x(position, movement, forward, firstOption, secondOption, thirdOption, new HashSet<__xxx__xx______x_____>(), new HashSet<__xxx__xx______x_____>());
        }
    }
}
