/*
 * Edits and reads a text item held as a list of rows, where each row has a kind and a level.
 * Numbered rows can be rendered as labeled text, and a row index can be mapped to its running
 * number and back. Removing a range runs under a lock: it caches the marker rows, records the
 * removed text for undo, splices or merges rows, compares recomputed markers with the cache, and
 * raises change events. One event is raised directly, and the other is either raised at once or
 * queued until _xxxx__x__xxxxxx_xxxxx__ drains it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixlerio._______xxxx______x____xxx_x;
using Ixlerio._________x_x___x___xxxx;
using Ixlerio;
using Newtonsoft.Json;
using NLog;
using CSharpMath.Atom.Atoms;
using CSharpMath.Atom.Tables;
using CSharpMath.Atom;
using Ixlerio._xxxxx;
using Ixlerio.__x___x__________x_x_xxx;
using static Ixlerio.____xxx_______x_x__x___xx;
using _x___xxx_xx_________x_x_____xx = Ixlerio.___x_____________x_x___xx.__xx_x_xxxxxxx__xxx_____x;
using SkiaSharp;

namespace Ixlerio._xxxxx_____x_x_x_xx_____
{
    public partial class _x__xx_______x_x______xx
    {
        // builds the text of all numbered rows of the item, starting at the given row
        public string _x_x_xxx_xx__x____x_x_x_(Guid itemId, int firstRow)
        {
            var result = new StringBuilder();
            // Gets the item's start and end positions; the row loops below use the end row as an
            // inclusive bound.
            ___xxxxxx_x_xxxx_xxx_xx_(itemId, false, out __xxx__xx______x_____ start, out __xxx__xx______x_____ end);
            // A range that starts and ends in the same row holds no numbered rows to render, so
            // the shared _x_xxx_xx__xx_x_x____x_ value is returned as is.
            if (start.___xxxxxxxx__xx__xx__x__ == end.___xxxxxxxx__xx__xx__x__)
                return _x_xxx_xx__xx_x_x____x_;

            // Clamps firstRow up to the item's first row, so a caller passing 0 starts at the item
            // itself.
            if (firstRow < start.___xxxxxxxx__xx__xx__x__)
                firstRow = start.___xxxxxxxx__xx__xx__x__;

            // find the indentation of the numbered row with the lowest level
            int lowestLevel = int.MaxValue;
            // Stays int.MaxValue when no numbered row exists from firstRow onward; then the indent
            // loop below adds nothing and the base-indent branch is skipped.
            int baseIndent = int.MaxValue;
            // The strict less-than comparison keeps the first row found when several rows share
            // the lowest level.
            for (int row = firstRow; row <= end.___xxxxxxxx__xx__xx__x__; ++row)
            {
                var rowInfo = _x_xxx__xx_xxxx_xxxx[row];
                if (rowInfo._x___xx__xx__x_____x_x_ == _x__xx_______x_x______xx._x_xxxxx_x__x______xx_x._x_xx____x____xx_____x_ && rowInfo.____xx_xx__x_x__xx__x_x < lowestLevel)
                {
                    lowestLevel = rowInfo.____xx_xx__x_x__xx__x_x;
                    baseIndent = _________x_xx_xx_x____x_.__x_xx_____x_x_x__xxx(_xx_____xxx_x_x_x_x____x(row));
                }
            }

            // Numbering counts from row 0, not from firstRow, so labels keep their place in the
            // whole list: with numbered rows at 2, 5 and 9 and firstRow 5, row 2 raises number to
            // 2 without output, and row 5 gets label 2.
            int number = 1;
            for (int row = 0; row <= end.___xxxxxxxx__xx__xx__x__; ++row)
            {
                if (_x_xxx__xx_xxxx_xxxx[row]._x___xx__xx__x_____x_x_ == _x__xx_______x_x______xx._x_xxxxx_x__x______xx_x._x_xx____x____xx_____x_)
                {
                    if (row >= firstRow)
                    {
                        // A separator is added only between emitted rows, never before the first
                        // one.
                        if (result.Length > 0)
                            result.Append(_________x_xx_xx_x____x_.________x_x__xx___x___x);

                        string rowText = _xx_____xxx_x_x_x_x____x(row);
                        int indent = _________x_xx_xx_x____x_.__x_xx_____x_x_x__xxx(rowText);
                        string content = _________x_xx_xx_x____x_.__x__x_x_xxxx__x__xx_xx(rowText, out __x__xxxxx___x___xxx_xx_ style, out string suffix);
                        // Empty pieces are dropped, so a row whose content is empty emits nothing,
                        // but number is still advanced for it at the end of the block.
                        string[] parts = content.Split(new string[] { __xxxxx_x__x_x__x_x_xx_("³ôï\u009A", "àäÁ\u0008w)0x\u0080") }, StringSplitOptions.RemoveEmptyEntries);
                        // Every piece of one row is emitted on its own line and carries the same
                        // label.
                        for (int part = 0; part < parts.Length; ++part)
                        {
                            content = parts[part];
                            if (part > 0)
                                result.Append(_________x_xx_xx_x____x_.________x_x__xx___x___x);

                            // Adds one indent unit for each indent step the row lies beyond the
                            // base indent.
                            for (int level = baseIndent; level < indent; ++level)
                                result.Append(__xxxxx_x__x_x__x_x_xx_("àÅ", "&Úno¦H)î"));

                            // Only rows at the base indent are transformed and wrapped; deeper
                            // rows keep their content apart from the match rewriting below.
                            if (indent == baseIndent)
                            {
                                content = __x_xx_x__x_xx____x___.______xxx__x_xxx__x__x__(content);
                                content = __xxxxx_x__x_x__x_x_xx_("\u0002\u0005", "\u009CñÈÐ\u0082h") + content.Trim() + __xxxxx_x__x_x__x_x_xx_("RU", "ð«Î\r\u0010Y5r÷");
                            }

                            // Each pass rescans the updated content and replaces the full text of
                            // the first match with the value of its group at index 1, ending when
                            // a scan finds no match.
                            while (true)
                            {
                                List<_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_> matches = __xx_xxxxx___x___x___xxx._xxxxxx_xx_xx__xxxx_(content);
                                if (matches.Count == 0)
                                    break;
                                content = content.Replace(matches[0].____x_____x__xxxxx___x_x, matches[0]._x___xxxxx_x_______x_x_x[1]._xxx___x_x___x_x_xxxxx_x);
                            }

                            string label = __xxxxx_x__x_x__x_x_xx_("", "\u009B\u00A0XÆq¦Ëüq£ò\u0019ñw\u0085") + number.ToString();
                            // Each emitted line ends with the character U+F401 after the label.
                            result.Append(__xxxxx_x__x_x__x_x_xx_("e", "\u000C\u0004\u008B¢") + content + __xxxxx_x__x_x__x_x_xx_("\u0083ÍÏ", "") + label + __xxxxx_x__x_x__x_x_xx_("\u0017", "") + "\uF401");
                        }
                    }
                    ++number;
                }
            }
            return result.ToString();
        }

        // returns the row index of the numbered row with the given (1-based) number
        internal int __x_x_x_xxxx_xx_xxxxxx(int number)
        {
            // The count is 1-based, so number 0 or less never matches and gives -1, as does a
            // number above the count of numbered rows.
            int count = 1;
            for (int i = 0; i < _x_xxx__xx_xxxx_xxxx.Count; ++i)
                if (_x_xxx__xx_xxxx_xxxx[i]._x___xx__xx__x_____x_x_ == _x__xx_______x_x______xx._x_xxxxx_x__x______xx_x._x_xx____x____xx_____x_)
                {
                    if (count == number) return i;
                    ++count;
                }
            return -1;
        }

        /// <summary>
        /// Inverse of the lookup above: returns the 1-based number of a numbered row, or -1 if the
        /// row is not numbered. With numbered rows at 2 and 5, index 5 gives 2 and index 4 gives
        /// -1.
        /// </summary>
        internal int _xx__x__xx_____xx_x(int rowIndex)
        {
            int count = 0;
            for (int i = 0; i <= rowIndex; ++i)
                if (_x_xxx__xx_xxxx_xxxx[i]._x___xx__xx__x_____x_x_ == _x__xx_______x_x______xx._x_xxxxx_x__x______xx_x._x_xx____x____xx_____x_)
                {
                    ++count;
                    if (i == rowIndex) return count;
                }
            return -1;
        }

        private static bool _xxxxxxx__x__xx_x_xxx___(string text)
        {
            // Compares against the same value that the rendering method returns for an empty
            // range.
            if (text == _x_xxx_xx__xx_x_x____x_)
                return true;
            return false;
        }

        public bool _xxxxxx__xxxx_x___xxx_(int row)
        {
            return _xxxxxxx__x__xx_x_xxx___(_xx_____xxx_x_x_x_x____x(row));
        }

        /// <summary>
        /// Counts the characters between two positions, with each row break counted as one
        /// character.
        /// </summary>
        public int __xx_xx_x__xxxx_x___x__(__xxx__xx______x_____ start, __xxx__xx______x_____ end)
        {
            // Within one row the result is the column difference and the positions are not
            // swapped, so an end before the start gives a negative length.
            if (start.___xxxxxxxx__xx__xx__x__ == end.___xxxxxxxx__xx__xx__x__)
                return end.___x_x___xx_x_xxxxxx__x_ - start.___x_x___xx_x_xxxxxx__x_;

            // Across rows the positions are ordered first, so the sum below always runs forward.
            if (start > end)
            {
                var temp = start;
                start = end;
                end = temp;
            }


            int length = 0;

            // the first row counts from the start position to its end, plus one for the newline
            length += _xx_____xxx_x_x_x_x____x(start.___xxxxxxxx__xx__xx__x__).Length - start.___x_x___xx_x_xxxxxx__x_ + 1;

            for (int i = start.___xxxxxxxx__xx__xx__x__ + 1; i < end.___xxxxxxxx__xx__xx__x__; ++i)
                length += _xx_____xxx_x_x_x_x____x(i).Length + 1;

            // Example: start at row 2, column 3 of a 10-character row, one middle row of 4
            // characters, end at column 5 gives (10 - 3 + 1) + (4 + 1) + 5 = 18.
            length += end.___x_x___xx_x_xxxxxx__x_;

            return length;
        }

        public __xxx__xx______x_____ _xxxx_x____x_x_xxxx__xx_(__xxx__xx______x_____ start, __xxx__xx______x_____ end, _xx__xx_x__x__xx_xx___xx undoContext, out bool removed, bool force = false)
        {
            // Forwards to the shared removal with mode ___x_____xx_x_xx__xx_x_x.
            return ___xxxx_x___x_xxx__x_x(start, end, __xx_x___xxxxxxxxxxx___.___x_____xx_x_xx__xx_x_x, undoContext, out removed, force);
        }

        public __xxx__xx______x_____ _xxxx_x____x_x_xxxx__xx_(__xxx__xx______x_____ position, int index, _xx__xx_x__x__xx_xx___xx undoContext, out bool removed)  // index is character index, removed tells whether the character was actually removed
        {
            return _xxxx_x____x_x_xxxx__xx_(position, index, __xx_x___xxxxxxxxxxx___.___x_____xx_x_xx__xx_x_x, undoContext, out removed);
        }

        internal __xxx__xx______x_____ _xxxx_x____x_x_xxxx__xx_(__xxx__xx______x_____ position, int index, __xx_x___xxxxxxxxxxx___ mode, _xx__xx_x__x__xx_xx___xx undoContext, out bool removed)
        {
            // Finds the position index characters away from position; the two are then ordered so
            // the removal always receives the earlier one as its start.
            var other = _x___x_x__x_xxx_xx(position, index, true);
            if (other < position)
                return ___xxxx_x___x_xxx__x_x(other, position, mode, undoContext, out removed, false);

            return ___xxxx_x___x_xxx__x_x(position, other, mode, undoContext, out removed, false);
        }

        private __xxx__xx______x_____ ___xxxx_x___x_xxx__x_x(__xxx__xx______x_____ start, __xxx__xx______x_____ end, __xx_x___xxxxxxxxxxx___ mode, _xx__xx_x__x__xx_xx___xx undoContext, out bool removed, bool force = false)
        {
            // The whole removal, including undo recording and event raising, runs while holding
            // this lock.
            lock (_xxxxx____x_xxxxx____x_)
            {
                // Unless the mode is _xxxxxxx_xx____x__xxx__ or force is set, a range for which
                // this check returns true is left as it is, and removed is false.
                if (mode != __xx_x___xxxxxxxxxxx___._xxxxxxx_xx____x__xxx__ && _xx___xxxxxxxx_xx__xxx_(start, end, true, false) && !force)
                {
                    // the attempted change is not actually made, since it is already consistent
                    removed = false;
                    return start;
                }

                if (start == end)
                {
                    // the attempted change is not actually made, since it contains nothing
                    removed = false;
                    return start;
                }

                // Only this mode opens an undo step here; it is closed by the matching call after
                // the rows are updated.
                if (mode == __xx_x___xxxxxxxxxxx___.___x_____xx_x_xx__xx_x_x)
                    ____xxx________x___xxxxx(undoContext, __xxxxx_x__x_x__x_x_xx_("«\u0093\u0091`xvH@FHS", "Õ\u008D$h¯z²ô"), false);


                // Caches the marker rows before any row changes, so that the comparison after the
                // edit can see which rows changed state.
                _x_xxxxxxxxxx___x__xxx_();

                // The removed text is read before the rows are altered, so the undo record holds
                // the text exactly as it was.
                string removedText = _x_x_x______x_x____xxxxx(start, end, false);
                _x_x__xxx_xxxx_x__x__xx_.__xx_xx___xxxx_x_xx__xx_(____x__xx_xx__xx___x_xx.__x__xx__x__xx___x__xx_(start, removedText, undoContext), mode);


                if (start.___xxxxxxxx__xx__xx__x__ == end.___xxxxxxxx__xx__xx__x__)
                {
                    // Same-row removal splices the row: "abcdef" with start column 1 and end
                    // column 4 becomes "a" + "ef" = "aef".
                    string row = _xx_____xxx_x_x_x_x____x(start.___xxxxxxxx__xx__xx__x__);
                    row = row.Substring(0, start.___x_x___xx_x_xxxxxx__x_) +
                        row.Substring(end.___x_x___xx_x_xxxxxx__x_);
                    __xxx_xx__x___x__x__x_x(start.___xxxxxxxx__xx__xx__x__, row);

                    __xxxx__x__x___x_xxxxxxx(start.___xxxxxxxx__xx__xx__x__, mode, undoContext);
                }
                else
                {
                    // Across rows, the text before the start column and the text after the end
                    // column are joined into the start row.
                    string firstRow = _xx_____xxx_x_x_x_x____x(start.___xxxxxxxx__xx__xx__x__);
                    firstRow = firstRow.Substring(0, start.___x_x___xx_x_xxxxxx__x_);

                    string lastRow = _xx_____xxx_x_x_x_x____x(end.___xxxxxxxx__xx__xx__x__);
                    lastRow = lastRow.Substring(end.___x_x___xx_x_xxxxxx__x_);

                    __xxx_xx__x___x__x__x_x(start.___xxxxxxxx__xx__xx__x__, firstRow + lastRow);

                    // removes the rows following the merged first row, up to and including the last row
                    int numRemaining = end.___xxxxxxxx__xx__xx__x__ - start.___xxxxxxxx__xx__xx__x__;
                    if (numRemaining > 0)
                        ____xx_xx_x___x_xx_xxx__(start.___xxxxxxxx__xx__xx__x__ + 1, numRemaining, mode, undoContext);

                    // we may in the meantime have changed the number of lines
                    __xxxx__x__x___x_xxxxxxx(start.___xxxxxxxx__xx__xx__x__, mode, undoContext);
                }

                // Reports each row whose marker state differs between the cache taken before the
                // edit and the rows recomputed now.
                __xx____xxx__x__x_x_x___(mode, undoContext);

                if (mode == __xx_x___xxxxxxxxxxx___.___x_____xx_x_xx__xx_x_x)
                    _xx_x_x__x_x__x___x__xx(undoContext, __xxxxx_x__x_x__x_x_xx_("", ""));


                // now mark this modified
                _xxxxx_xxxx_xx_xxxx__xx_?.Invoke(this, _xx__xx___x_x__x_xxx___x._xx_x_xxx__xxx____xxxx(start, end));
                // A separate args object is built for each event; this second one may be deferred,
                // while the first is raised at once.
                __x__x___xxxxx______xxx(_xx__xx___x_x__x_xxx___x._xx_x_xxx__xxx____xxxx(start, end));
                removed = true;

                return start;
            }
        }

        /// <summary>
        /// When the flag on _x_x__xxx_xxxx_x__x__xx_ is set, args are queued instead of being
        /// raised.
        /// </summary>
        void __x__x___xxxxx______xxx(_xx__xx___x_x__x_xxx___x args)
        {
            // raise the event immediately or schedule it?
            if (_x_x__xxx_xxxx_x__x__xx_._x___xxx_xxxx___x_x_x_x_)
                ___x_____xx__xxx_x_xx_xx.Enqueue(args);
            else
                __x__x____x_x_x_x_xx___x?.Invoke(this, args);
        }

        internal void _xxxx__x__xxxxxx_xxxxx__()
        {
            // Count is checked on each pass, so args queued by a handler during draining are also
            // raised, in first-in, first-out order.
            while (___x_____xx__xxx_x_xx_xx.Count > 0)
            {
                var args = ___x_____xx__xxx_x_xx_xx.Dequeue();
                __x__x____x_x_x_x_xx___x?.Invoke(this, args);
            }
        }


        void _x_xxxxxxxxxx___x__xxx_()
        {
            __xxx____x__x__xxx_x___(_x_x___________xxxx__);
        }

        /// <summary>
        /// Clears the given list and then refills it from points of one kind: one variant adds the
        /// row after the point, the other adds the point's own row.
        /// </summary>
        void __xxx____x__x__xxx_x___(List<int> rows)
        {
            rows.Clear();
            foreach (var point in __x__x___x_x___xx____x__)
                if (point._x_x______x____xx_______ == _x__xx_______x_x______xx._x__x_x______x_x__x_xx_.___xxxx__xx__x_xxxx____)
                {
                    if (point._x_x_x_xxxxxx__x_x__x_ == _x__xx_______x_x______xx.__x_x_x___xxx____x__xx.___xxx_x___x__xxxx_xxx__)
                        rows.Add(point._x_______x_xx_x_xx__x__x + 1);
                    else if (point._x_x_x_xxxxxx__x_x__x_ == _x__xx_______x_x______xx.__x_x_x___xxx____x__xx._xxx___x_x__xxx_xxx_____)
                        rows.Add(point._x_______x_xx_x_xx__x__x);
                }
        }

        void __xx____xxx__x__x_x_x___(__xx_x___xxxxxxxxxxx___ mode, _xx__xx_x__x__xx_xx___xx undoContext)
        {
            // recompute the expected row markers and compare them with the cached ones
            var expectedRows = new List<int>();
            __xxx____x__x__xxx_x___(expectedRows);

            // Each list is read as toggle rows, where reaching a listed row flips the inside
            // state. For example, cached [2, 5] and expected [3, 5] differ only at row 2, where
            // cached is inside and expected is not, so only row 2 is reported.
            bool insideCached = false, insideExpected = false;
            int cachedPointer = 0, expectedPointer = 0, first = -1, last = -1;

            for (int i = 0; i < __x_x_x_xxxx_x_______; ++i)
            {
                // Each pointer moves at most one entry per row, so entries are consumed only while
                // they match increasing row numbers.
                if (cachedPointer < _x_x___________xxxx__.Count && _x_x___________xxxx__[cachedPointer] == i)
                {
                    insideCached = !insideCached;
                    cachedPointer++;
                }

                if (expectedPointer < expectedRows.Count && expectedRows[expectedPointer] == i)
                {
                    insideExpected = !insideExpected;
                    expectedPointer++;
                }

                if (insideCached != insideExpected)
                {
                    // One event of length 1 is raised for every row where the two states differ,
                    // carrying the mode and undo context of the removal.
                    _xx_x__x_x_x__x___xxx_?.Invoke(this, new _xx_xxxx___xxx_x__x____(
                        __xxx__xxxx_xx_xx__xx_.__x__xx_xx__x__x_x_x__x, i, 1, false, false,
                        mode, undoContext));
                    if (first == -1)
                        first = i;
                    last = i;
                }
            }

            if (first != -1)
                for (int i = first; i < last; i += _x_xx_x_xxx_x_x_x__xx(i))
                {
                }
        }
    }
}
