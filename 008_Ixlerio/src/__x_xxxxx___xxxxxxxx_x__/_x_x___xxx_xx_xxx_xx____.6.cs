/*
 * Line-level helpers for a partial class that holds a list of text rows. They gather the block of
 * neighbouring rows around a row up to boundary rows, and rewrite a single row by mapping it,
 * removing ranges of five marker types and mapping it back, then replacing it as one edit. They
 * also convert positions to and from packed long values and flat character offsets, and list the
 * characters of a row that lie outside marked ranges. Positions are _x__xxx_xxx_xx____xx___ values
 * built from a row and a column. __x___xxx_x_xx__x____x_ feeds both the start/end helper and the
 * three-way split, and the character list from __x_xx__xx_xxx___x___x_x underlies mapping packed
 * values back to positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_xxxx_x_x__x__xx___;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__ {
    public partial class _x_x___xxx_xx_xxx_xx____ {
        /// <summary>
        /// Builds a new position at row 0, column 0 on every read.
        /// </summary>
        private _x__xxx_xxx_xx____xx___ _x_x___x____x_xx_x___x__ => new _x__xxx_xxx_xx____xx___(0, 0);

        /// <summary>
        /// Position just past the last character of the final row: with 3 rows whose last is "xyz"
        /// it is (2, 3). With no rows it falls back to (0, 0), so the row lookup at count - 1 is
        /// never made with -1.
        /// </summary>
        private _x__xxx_xxx_xx____xx___ ___x__x_x_x_____xxx_ => __xx__x__x_xxx_xxx_x___x == 0 ? new _x__xxx_xxx_xx____xx___(0, 0) :
            new _x__xxx_xxx_xx____xx___(__xx__x__x_xxx_xxx_x___x - 1, __x___x_x___xx_x_x_x_xxx(__xx__x__x_xxx_xxx_x___x - 1).Length);

        /// <summary>
        /// Reports the first and last row of the block around the given row. The last is start +
        /// Count - 1, so a block starting at 4 with 3 lines ends at 6, and an empty block yields an
        /// end one below its start.
        /// </summary>
        void __xx__xx__xxx_xx_xx_x__x(int ___xx_x_x_x_x___x_x___x, out int _x_xx___xxxxxx____xxxxx, out int __x___xx__x_x_xx_x_x__x) {
            var block = __x___xxx_x_xx__x____x_(___xx_x_x_x_x___x_x___x, out _x_xx___xxxxxx____xxxxx);
            __x___xx__x_x_xx_x_x__x = _x_xx___xxxxxx____xxxxx + block.Count - 1;
        }

        /// <summary>
        /// Collects the rows that go with the given row, scanning backward and forward until a row
        /// passes _xx__xx_x_x_xxx_xxxxx; the boundary rows themselves are excluded. The out value
        /// is the row of the first returned line. Earlier rows are dropped when every one starts
        /// with a fixed prefix, and in that case a second prefix on the row itself also skips the
        /// forward scan.
        /// </summary>
        public List<string> __x___xxx_x_xx__x____x_(int __x_xx__xxxx_x_xx__x_, out int _x_____x______xxx_xx_xxx) {
            var lines = new List<string>();
            var preceding = new LinkedList<string>();
            _x_____x______xxx_xx_xxx = __x_xx__xxxx_x_xx__x_;
            // Out-of-range rows give an empty list while the out start still equals the requested
            // row.
            if (__x_xx__xxxx_x_xx__x_ >= __xx__x__x_xxx_xxx_x___x) {
                return lines;
            }
            var line = __x___x_x___xx_x_x_x_xxx(__x_xx__xxxx_x_xx__x_);
            // Only the requested row is rewritten by __x_x_xxx__x_x__xxx_x; neighbouring rows are
            // returned as stored.
            if (_xxx__x_____xx__x_xx_x(line)) {
                line = __x_x_xxx__x_x__xxx_x(line, __x_xx__xxxx_x_xx__x_);
            }
            // With the flag off, or when the row is itself a boundary, the block is just that row.
            if (!_x_____xx_x__xx____x_xxx || _x_xxxx_x_x__x__xx___._xx__xx_x_x_xxx_xxxxx(line)) {
                lines.Add(line);
                return lines;
            }
            int index = __x_xx__xxxx_x_xx__x_ - 1;
            // Starts true, so when no earlier row is collected (row 0, or the row above is a
            // boundary) the block still begins at the requested row.
            bool allPrefixed = true;
            while (index >= 0) {
                var other = __x___x_x___xx_x_x_x_xxx(index);
                if (_x_xxxx_x_x__x__xx___._xx__xx_x_x_xxx_xxxxx(other)) {
                    break;
                }
                // The prefix test is case-insensitive; a single earlier row without it keeps all
                // earlier rows in the block.
                if (!other.StartsWith(_xx_xx____x_xx_x_x_x____("", "Mð\u007Fìi\u000Eñ"), StringComparison.OrdinalIgnoreCase)) {
                    allPrefixed = false;
                }
                _x_____x______xxx_xx_xxx = index;
                // AddFirst keeps the collected rows in document order while scanning upward; each
                // gets a suffix that forward rows do not receive.
                preceding.AddFirst(other + _xx_xx____x_xx_x_x_x____("\u0008", ""));
                index--;
            }
            // Dropping the earlier rows must also move the start back, because the loop already
            // set it to the topmost collected row.
            if (allPrefixed) {
                _x_____x______xxx_xx_xxx = __x_xx__xxxx_x_xx__x_;
            } else {
                lines.AddRange(preceding);
            }
            lines.Add(line);
            if (allPrefixed && line.StartsWith(_xx_xx____x_xx_x_x_x____("¨¯¶½", "Ñ\u00166jPT%?õ"), StringComparison.OrdinalIgnoreCase)) {
                return lines;
            }
            // Forward rows are added until a boundary row or the last row.
            for (index = __x_xx__xxxx_x_xx__x_ + 1;
                index < __xx__x__x_xxx_xxx_x___x; index++) {
                var other = __x___x_x___xx_x_x_x_xxx(index);
                if (_x_xxxx_x_x__x__xx___._xx__xx_x_x_xxx_xxxxx(other)) {
                    break;
                }
                lines.Add(other);
            }
            return lines;
        }

        /// <summary>
        /// Splits the block around a row into three outputs: the row's own text, the earlier block
        /// rows each followed by a separator, and the later rows each preceded by one. Block
        /// indexes are offsets from blockStart, so for a block starting at 5 and row 7, rows 5 and
        /// 6 go into the second output and rows 8 onward into the third.
        /// </summary>
        public void _xxxxxxx_xx_x_x_x_x_x_x(int _x_xx_x_xx____xxx_x___, out string ________x_____xx___x_xx, out string __xx_x_xx__xx_xx_xx__xxx, out string _x__x_xxxx_x_xxxxx_xx__) {
            List<string> block = __x___xxx_x_xx__x____x_(_x_xx_x_xx____xxx_x___, out var blockStart);
            // An empty block means the row is past the end; all three outputs become empty strings
            // rather than null.
            if (block.Count == 0) {
                ________x_____xx___x_xx = string.Empty;
                __xx_x_xx__xx_xx_xx__xxx = _x__x_xxxx_x_xxxxx_xx__ = string.Empty;
                return;
            }
            StringBuilder after = new StringBuilder();
            StringBuilder before = new StringBuilder();
            // Runs zero times when the earlier rows were dropped, since blockStart then equals the
            // row.
            for (int i = blockStart; i < _x_xx_x_xx____xxx_x___; i++) {
                before.Append(block[i - blockStart] + _xx_xx____x_xx_x_x_x____("\u008D", "\u000BkÊl\u00ADG"));
            }
            ________x_____xx___x_xx = block[_x_xx_x_xx____xxx_x___ - blockStart];
            for (int j = _x_xx_x_xx____xxx_x___ + 1;
                j - blockStart < block.Count; j++) {
                after.Append(_xx_xx____x_xx_x_x_x____("\u0017", ":9Wl\u0082\u0081\u0081\u009F¥yY¸?¹yzK") + block[j - blockStart]);
            }
            __xx_x_xx__xx_xx_xx__xxx = before.ToString();
            _x__x_xxxx_x_xxxxx_xx__ = after.ToString();
        }

        /// <summary>
        /// Picks one of two static arrays by the value of _____xxxx__x_x_x_xxx___x, with the second
        /// case split further by a flag; any other value gives null.
        /// </summary>
        public _x_xx_x_x______xxx_x_xxx[] _xx___xxxxxx____x_xx__x_ {
            get {
                var s = _____xxxx__x_x_x_xxx___x;
                if (s == _xxxxx____x__x____x_xxxx._xxxx_xx_x_x_x__xxx_x_xx) {
                    return _x_xxxx_x_x__x__xx___._x_xx_xx_x_xx_xxx_x_____;
                }
                else if (s == _xxxxx____x__x____x_xxxx._xxx_____x______x_xxx) {
                    if (_xxx____xxx______x__x_x._x__x______x_x_xx_xx_x_) {
                        return _x_xxxx_x_x__x__xx___.___x__x__xx_xx___x_x__;
                    }
                    return _x_xxxx_x_x__x__xx___.___x_x__x_xxxx_xxx_x_x__;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the same static array on every read; it is paired with the previous property, in
        /// swapped order, in the two mapping passes.
        /// </summary>
        public _x_xx_x_x______xxx_x_xxx[] ______xxx_xx_xxxx_____xx => _x_xxxx_x_x__x__xx___._x___xx___x__xx_xxxxxxx;

        /// <summary>
        /// Classifier callback that ignores the kind it receives and always answers Default.
        /// </summary>
        private _xx_x_xxx___xx____xxxxxx _xxxxxx_x_x__xxxxxxxxxxx(__x_xxxx_xx__x _x___x__xx_xx___xx___x_) {
            return _xx_x_xxx___xx____xxxxxx.Default;
        }

        /// <summary>
        /// Rewrites one row in place. It classifies the row, maps it with the two arrays, strips
        /// ranges of five marker types in a fixed order, and maps it back with the arrays swapped.
        /// Only when the text changed does it replace the whole row between two calls on the second
        /// argument. Does nothing while _xx_x_x_x_x_____x___x_xx is set.
        /// </summary>
        public void _xx___xxx_____x_x_x_xxx(int ___x_xx____xx_x_____xxxx, _x_x___x_x____x_xxxxx_x __xx___xx__x__x__xx_x_) {
            if (_xx_x_x_x_x_____x___x_xx) {
                return;
            }

            string line = __x___x_x___xx_x_x_x_xxx(___x_xx____xx_x_____xxxx);
            // Kept both to detect a change and to know how many characters to delete.
            string original = line;
            bool isCode = _______xxxxxx__xxxxxxxx_(___x_xx____xx_x_____xxxx)
                          || _x_xxxx_x_x__x__xx___._xxxxx____x_xxxxx_xx_xx_(line);
            int start = 0;
            int end = 0;
            // Code rows skip the classifier, so start and end stay 0.
            __x_xxxx_xx__x kind = isCode
                ? __x_xxxx_xx__x.Code
                : _x_xxxx_x_x__x__xx___.__x___x_xx_xx_x__x_x__x_(line,
                    ________x__xx___xxxxx___(___x_xx____xx_x_____xxxx), out var style,
                    out start, out end, out var other,
                    _xxxxxx_x_x__xxxxxxxxxxx);

            line = _x_xxxx_x_x__x__xx___.___xxx_x__xx_x_x__xx__(line, "", "", kind, start, end,
                _xx___xxxxxx____x_xx__x_, ______xxx_xx_xxxx_____xx);
            // Each pass works on the string left by the previous one, but with the same start and
            // end values.
            __x___x__x_x_xxx_xx_xx_(__x_xx__xx__xxxxxxx__xx.______x__xxxxxx_xx____x_, ref line, start, end, kind);
            __x___x__x_x_xxx_xx_xx_(__x_xx__xx__xxxxxxx__xx.____x_xxx__x__xxxxx___, ref line, start, end, kind);
            __x___x__x_x_xxx_xx_xx_(__x_xx__xx__xxxxxxx__xx.___xx_x___xxxx_xx_x_x, ref line, start, end, kind);
            __x___x__x_x_xxx_xx_xx_(__x_xx__xx__xxxxxxx__xx.__xxx_xxxx_xx___xxx____x, ref line, start, end, kind);
            __x___x__x_x_xxx_xx_xx_(__x_xx__xx__xxxxxxx__xx._x_xxx___xx_x_xxx_xx___, ref line, start, end, kind);
            line = _x_xxxx_x_x__x__xx___.___xxx_x__xx_x_x__xx__(line, "", "", kind, start, end,
                ______xxx_xx_xxxx_____xx, _xx___xxxxxx____x_xx__x_);

            // An unchanged row produces no edit at all.
            if (original != line) {
                _x__xxx_xxx_xx____xx___ position =
                    new _x__xxx_xxx_xx____xx___(___x_xx____xx_x_____xxxx, 0);
                ___x________x_x__xx_x_x(__xx___xx__x__x__xx_x_,
                    _xx_xx____x_xx_x_x_x____("i'$?!;7\t\u0017\u000FïìîøéâÄÀÔ¡³º¼²\u0084¾\u0090\u009Fs", "CoÚ\u00ADù"), false);
                // The row is replaced wholesale: all original characters are deleted from column
                // 0, then the new text is inserted at the same position.
                __x_x_xxx__x___xxx__xxxx(position, original.Length, __xx___xx__x__x__xx_x_, out var removed);
                _x_xxxx____x____x_x___(position, line, __xx___xx__x__x__xx_x_, out removed, out var shifted, false);
                _xx____x__x_x__x_xxxx(__xx___xx__x__x__xx_x_,
                    _xx_xx____x_xx_x_x_x____("ØôõðÐÈæÞ¦¼¾³¿\u008B\u0098µ\u0095pdqcjLBTn /<", "]\u0013|\u009DÏ«"));
            }
        }

        /// <summary>
        /// Gets (start, length) ranges of one marker type from the static helper and cuts them out
        /// by copying the gaps between them. Ranges must be ascending and non-overlapping, or
        /// Substring gets a negative length and throws. The returned ranges refer to the string
        /// before the cut. Example: "abcdef" with (1,2) and (4,1) copies "a", then "d", then the
        /// tail "f", giving "adf".
        /// </summary>
        List<Tuple<int, int>> __x___x__x_x_xxx_xx_xx_(__x_xx__xx__xxxxxxx__xx _x_xxx_xxxxxx__x_x_x___x,
            ref string _xx__xxxx_____x_xx___, int _x_xx_xx__xx_x___xx_xx_, int ____xx_xxxxxxx_x__xxx_,
            __x_xxxx_xx__x
                ____x_xxxx__x_xx__x_xxxx) {
            var ranges = _x_xxxx_x_x__x__xx___._xx_x_x__x__x_xx_xxxx_(_x_xxx_xxxxxx__x_x_x___x,
                _xx__xxxx_____x_xx___,
                ____x_xxxx__x_xx__x_xxxx, _x_xx_xx__xx_x___xx_xx_, ____xx_xxxxxxx_x__xxx_,
                ______xxx_xx_xxxx_____xx);
            if (ranges.Count > 0) {
                StringBuilder builder = new StringBuilder();
                int position = 0;

                foreach (Tuple<int, int> range in ranges) {
                    string segment = _xx__xxxx_____x_xx___.Substring(position,
                        range.Item1 - position);
                    position = range.Item1 + range.Item2;
                    builder.Append(segment);
                }

                // Copies the text after the last range; when that range reaches the end this
                // appends an empty string.
                builder.Append(_xx__xxxx_____x_xx___.Substring(position));
                _xx__xxxx_____x_xx___ = builder.ToString();
            }

            return ranges;
        }

        /// <summary>
        /// Packs a position into one number as row times __x___xx__xxx_xxx___x__x plus column; the
        /// unpacking methods below split it again with division and remainder.
        /// </summary>
        public long ________x___x_xx___x_xx(_x__xxx_xxx_xx____xx___ _x_x_x_xxxx___xxxxx__x_x) {
            return _x_x_x_xxxx___xxxxx__x_x._xxx_x__x_xx_xx_x_x_x_ * __x___xx__xxx_xxx___x__x +
                   _x_x_x_xxxx___xxxxx__x_x.__xxxx__xx___x___xx____;
        }

        /// <summary>
        /// Flat character offset of a position over the stored line list, counted from row 0.
        /// </summary>
        public int __xxx______xxxx___xxxx(_x__xxx_xxx_xx____xx___ _x____xxx__x_x__x_xx_x_x) {
            return _xxxx___x_x_x_xx_x_xxx__(__x_x_xx_xxx_x__xxx_, 0, _x____xxx__x_x__x_xx_x_x);
        }

        /// <summary>
        /// Unpacks a value made by ________x___x_xx___x_xx. A remainder above
        /// _x_xx______xxxx_xxxxxx_x is treated as a column that borrowed from the row, so 1000000
        /// is subtracted and the row is increased by one. Column 0 of that row and the column then
        /// go to __x_xx__x__xxx_xx_x_x_xx.
        /// </summary>
        public _x__xxx_xxx_xx____xx___ ______x__xx_xx_x__x_x_x(long __xx_xxx__xxx__x) {
            int row = (int)(__xx_xxx__xxx__x / __x___xx__xxx_xxx___x__x);
            int column = (int)(__xx_xxx__xxx__x % __x___xx__xxx_xxx___x__x);
            if (column > _x_xx______xxxx_xxxxxx_x) {
                column -= 1000000;
                row++;
            }

            return __x_xx__x__xxx_xx_x_x_xx(new _x__xxx_xxx_xx____xx___(row, 0), column, true);
        }

        /// <summary>
        /// Lists the characters of a row that lie outside marked ranges, each paired with its index
        /// in the row. Code rows bypass the classifier and get no markers, so every character is
        /// listed, followed by a '\0' entry at index Length.
        /// </summary>
        public List<_x_x___xxx_xx_xxx_xx____.__xxxxx__xx__x_xxx_xxx> __x_xx__xx_xxx___x___x_x(int _xxx__xxxxxxx_xxxxx__x_) {
            string line = __x___x_x___xx_x_x_x_xxx(_xxx__xxxxxxx_xxxxx__x_);
            bool isCode = _______xxxxxx__xxxxxxxx_(_xxx__xxxxxxx_xxxxx__x_);
            __x_xxxx_xx__x kind = isCode
                ? __x_xxxx_xx__x.Code
                : _x_xxxx_x_x__x__xx___.__x___x_xx_xx_x__x_x__x_(line,
                    ________x__xx___xxxxx___(_xxx__xxxxxxx_xxxxx__x_),
                    out _, out _, out _, out _, _xxxxxx_x_x__xxxxxxxxxxx);
            List<_x___xx_x__xxxx_xx____x_> markers = !isCode
                ? ____x_x__xxx__xx_xxxxx__(_xxx__xxxxxxx_xxxxx__x_, line)
                : new List<_x___xx_x__xxxx_xx____x_>();
            return __x_xx__xx_xxx___x___x_x(line, kind,
                markers);
        }

        private List<_x_x___xxx_xx_xxx_xx____.__xxxxx__xx__x_xxx_xxx> __x_xx__xx_xxx___x___x_x(
            string __x___xx__x_xxx_x__,
            __x_xxxx_xx__x _xx_x__x__xx____x_x__x, List<_x___xx_x__xxxx_xx____x_> __xx_xxx__xx_x__xxxx__xx) {
            List<_x_x___xxx_xx_xxx_xx____.__xxxxx__xx__x_xxx_xxx> result = new List<_x_x___xxx_xx_xxx_xx____.__xxxxx__xx__x_xxx_xxx>();
            __xx_xxx__xx_x__xxxx__xx = __xx_xxx__xx_x__xxxx__xx
                .Where(marker => ____xxxxx_____x______.Contains(marker.__xx_xx_xx_x_x__x__x____))
                .ToList();
            List<_x___xx_x__xxxx_xx____x_> extraMarkers = new List<_x___xx_x__xxxx_xx____x_>();

            foreach (_x___xx_x__xxxx_xx____x_ marker in __xx_xxx__xx_x__xxxx__xx) {
                // A closing marker of this type adds a one-character opening/closing pair of type
                // _x_x__xx__xx___x________ at its position.
                if (marker.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx.____x__xx___xxx__xxx___x &&
                    !marker._x_xx__xx_xx__x_xxx_x) {
                    extraMarkers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
                        marker._xx____xxx__x__x_xx_____, true, null, null));
                    extraMarkers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
                        marker._xx____xxx__x__x_xx_____ + 1, false, null, null));
                }
            }

            // This opening marker past the end forces the final stretch, including index Length,
            // to be emitted.
            extraMarkers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
                __x___xx__x_xxx_x__.Length + 1, true, null, null));
            __xx_xxx__xx_x__xxxx__xx.AddRange(extraMarkers);
            __xx_xxx__xx_x__xxxx__xx.Sort();
            int depth = 0;
            int last = 0;

            for (int i = 0;
                i < __xx_xxx__xx_x__xxxx__xx.Count;
                i++) {
                _x___xx_x__xxxx_xx____x_ current = __xx_xxx__xx_x__xxxx__xx[i];
                int next = depth + (current._x_xx__xx_xx__x_xxx_x ? 1 : -1);
                if (next > 0 && depth == 0) {
                    for (int k = last;
                        k < current._xx____xxx__x__x_xx_____;
                        k++) {
                        // Index Length has no character, so a '\0' entry stands for the end of the
                        // line.
                        if (k == __x___xx__x_xxx_x__.Length) {
                            result.Add(new _x_x___xxx_xx_xxx_xx____.__xxxxx__xx__x_xxx_xxx('\0', k));
                        }
                        else {
                            result.Add(new _x_x___xxx_xx_xxx_xx____.__xxxxx__xx__x_xxx_xxx(
                                __x___xx__x_xxx_x__[k], k));
                        }
                    }
                }

                // Updated for every marker, including those inside ranges, so emission resumes
                // from the marker that closed them.
                last = current._xx____xxx__x__x_xx_____;
                depth = next;
            }

            return result;
        }

        public _x__xxx_xxx_xx____xx___ _x___x_xx_x__x_________(long _x__xxx__xx_x___xx___) {
            int row = (int)(_x__xxx__xx_x___xx___ / __x___xx__xxx_xxx___x__x);
            int column = (int)(_x__xxx__xx_x___xx___ % __x___xx__xxx_xxx___x__x);
            if (column > _x_xx______xxxx_xxxxxx_x) {
                column -= 1000000;
                row--;
            }

            if (row >= __xx__x__x_xxx_xxx_x___x) {
                return _x__xxx_xxx_xx____xx___._xxx_xxxx_x__xxxx_x_xx;
            }

            List<_x_x___xxx_xx_xxx_xx____.__xxxxx__xx__x_xxx_xxx> characters = __x_xx__xx_xxx___x___x_x(row);
            if (column < 0) {
                column = characters.Count + column;
            }

            if (column >= characters.Count) {
                return _x__xxx_xxx_xx____xx___._xxx_xxxx_x__xxxx_x_xx;
            }

            if (column > 0) {
                return new _x__xxx_xxx_xx____xx___(row, characters[column - 1]._x__x_xx_x_x_xx__xx_x_xx + 1);
            }

            return new _x__xxx_xxx_xx____xx___(row, characters[column]._x__x_xx_x_x_xx__xx_x_xx);
        }

        /// <summary>
        /// Hands (0, 0), the offset and true to __x_xx__x__xxx_xx_x_x_xx to turn a flat offset into
        /// a position.
        /// </summary>
        public _x__xxx_xxx_xx____xx___ _____xxx___x_xxxxx____x_(int _____xxx_x__xxxx___x_x) {
            return __x_xx__x__xxx_xx_x_x_xx(_x_x___x____x_xx_x___x__, _____xxx_x__xxxx___x_x, true);
        }

        /// <summary>
        /// Offset of a position in a list whose element 0 is row _xx____xxxxx_x__xx_____x. It adds
        /// each preceding line's length plus one for its separator, then the column. For lines "ab"
        /// and "cde" from row 0, position (2, 1) gives 3 + 4 + 1 = 8. A row before the start skips
        /// the loop and returns the column alone.
        /// </summary>
        private int _xxxx___x_x_x_xx_x_xxx__(List<string> _xxx_____xx____x_xxxx__x, int _xx____xxxxx_x__xx_____x,
            _x__xxx_xxx_xx____xx___ _xxx_xx____xx_xx_xx_xx) {
            int rowCount = _xxx_xx____xx_xx_xx_xx._xxx_x__x_xx_xx_x_x_x_ - _xx____xxxxx_x__xx_____x;
            int offset = _xxx_xx____xx_xx_xx_xx.__xxxx__xx___x___xx____;
            for (int i = 0; i < rowCount; i++) {
                offset += _xxx_____xx____x_xxxx__x[i].Length + 1;
            }

            return offset;
        }

        /// <summary>
        /// Creates new empty position sets on each call, so nothing collected by
        /// _x_xx__x___x____x_x__x_ carries over between calls; the three trailing flags default to
        /// false.
        /// </summary>
        public _x__xxx_xxx_xx____xx___ __xxx_xxxx___x__x___x__x(_x__xxx_xxx_xx____xx___ _x_xxx_x_x__x__xxxx___,
            _xx_xxx_____xx_x_xxxx__ ___xx_xx__xx_xxxxxx_xx, bool __x_xxxx_xxx_x_____x_x,
            bool ___x_x_xx_xxx_xx_xx_x_x = false, bool _xxxx__x__xx_x__xxxx_xxx = false, bool ___xx_xxxxx__x_x__xx_xxx = false) {
            return _x_xx__x___x____x_x__x_(_x_xxx_x_x__x__xxxx___, ___xx_xx__xx_xxxxxx_xx, __x_xxxx_xxx_x_____x_x, ___x_x_xx_xxx_xx_xx_x_x,
                _xxxx__x__xx_x__xxxx_xxx, ___xx_xxxxx__x_x__xx_xxx, new HashSet<_x__xxx_xxx_xx____xx___>(), new HashSet<_x__xxx_xxx_xx____xx___>());
        }
    }
}
