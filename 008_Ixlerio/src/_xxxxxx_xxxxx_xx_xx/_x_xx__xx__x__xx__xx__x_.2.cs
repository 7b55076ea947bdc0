/*
 * Carries out structural edits on the tables found in the document text. The dispatch method finds
 * the table at a position or on the line above it. It then either swaps the marker at the start of
 * the table's first line, or collects cells and applies one operation to each cell inside a
 * callback that supplies the sheet object. The other methods append text to a line and to the line
 * after it, and merge a selection that skips blank lines. Further methods set the three position
 * fields and check the text on each side of a column. Each text edit is wrapped between an opening
 * call and a closing call on ____x_xxx_xxx__xx_____x_ that both pass _x_xxx_x_xxx_xx_xx_xxx; the
 * merge also needs the selection check, which fills the line lists it uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.__x__x_xx__xx___x_x__xx;
using WelreLio.___xx______x___xx_xxx_x_;

namespace Ixlerio._xxxxxx_xxxxx_xx_xx
{
    public partial class _x_xx__xx__x__xx__xx__x_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Applies operation to the table at position; argument is only read for the operations
        /// that cast it to the alignment enum.
        /// </summary>
        internal void _x_x__x___x__x_xxxxx___x(_xxxx__xxxx_x_xxx_xxx___ position, ______x__x_xx_xxx___x_x_ operation, object argument = null)
        {
            var table = ___x___xx____xx__x__x.__xxx_x__x_xx_x__x___xxx(position._x_____x_xxxxxxxxx____xx);
            // A null lookup on the position's line is retried one line up. The call throws only
            // when neither line belongs to a table.
            if (table == null)
            {
                table = ___x___xx____xx__x__x.__xxx_x__x_xx_x__x___xxx(position._x_____x_xxxxxxxxx____xx - 1);
                if (table == null)
                {
                    throw new InvalidOperationException(____x___xxxx___xx___x_xx("", "\u0017{>_þ-\u0086") + $"{position}");
                }
            }
            // The marker operation works directly on the text of the table's first line and
            // returns before any cells are collected.
            if (operation == ______x__x_xx_xxx___x_x_._______xxxx_x____xxxx_x_)
            {
                var alignment = (_x__xxxxxx___xxxx___xxxx)argument;
                // Reads the current alignment from the first line's text, so the old marker and
                // the new marker can be compared.
                var currentAlignment = _xx____x__x_x_x___x_x_x_.__xx_xxx_x__x_x__xx__x(____x_xxx_xxx__xx_____x_._x__xx_x_xx_x_____xxx_x(table._xxxx__x_x_x__xxxx__x_xx), out _);
                var currentMarker = _xx____x__x_x_x___x_x_x_._x___x__x_x__xxx_xx_xxxx(currentAlignment);
                var newMarker = _xx____x__x_x_x___x_x_x_._x___x__x_x__xxx_xx_xxxx(alignment);
                // If the old and new markers are equal, nothing is edited and the method still
                // returns.
                if (!string.Equals(currentMarker, newMarker))
                {
                    ____x_xxx_xxx__xx_____x_._xx_x___x_________xxx_x_(_x_xxx_x_xxx_xx_xx_xxx, ____x___xxxx___xx___x_xx("¼ymlciA\u007FS[,\"\r:1\u000E\u000B\u001F\u001C", "ó×y´ªBraí"), false);
                    // Both the removal and the insertion act at column 0 of the table's first
                    // line, so the new marker replaces the old one in the same spot.
                    var start = new _xxxx__xxxx_x_xxx_xxx___(table._xxxx__x_x_x__xxxx__x_xx, 0);
                    bool changed;
                    // Old text is removed only when the current alignment is neither the enum's
                    // zero value nor Default; its length is that of the current marker.
                    if (currentAlignment != default && currentAlignment != _x__xxxxxx___xxxx___xxxx.Default)
                    {
                        ____x_xxx_xxx__xx_____x_._x_x__xx__xx_x_xxxx_xxx(start, currentMarker.Length, _x_xxx_x_xxx_xx_xx_xxx, out changed);
                    }
                    // No marker is inserted for Left or Default. Switching to one of them
                    // therefore only removes the old marker.
                    if (alignment != _x__xxxxxx___xxxx___xxxx.Left && alignment != _x__xxxxxx___xxxx___xxxx.Default)
                    {
                        ____x_xxx_xxx__xx_____x_._x_xx_x_x_x_xx_xxx__xxxx(start, newMarker, _x_xxx_x_xxx_xx_xx_xxx, out changed, out var inserted, false);
                    }
                    ____x_xxx_xxx__xx_____x_.____xxx_xx_x______x(_x_xxx_x_xxx_xx_xx_xxx, ____x___xxxx___xx___x_xx("", "%ç\u009A%áOS,\u0010"));
                }
                return;
            }
            var cells = new List<_xx_x_x_x_x_x_x_x_x_____>();
            // Only these four operations use the selection rectangle; every other operation acts
            // on the single cell at position.
            if (operation == ______x__x_xx_xxx___x_x_._x_x____xx_x_xxxx_xxx__x || operation == ______x__x_xx_xxx___x_x_._xxx_xxxx_x___xxxx_xx___ || operation == ______x__x_xx_xxx___x_x_.__x_xxxxxx_x_xxx_x_x_xxx || operation == ______x__x_xx_xxx___x_x_._xx_xxxxxx_x____xxx_)
            {
                var organizer = __xx_x___x__xxx_xx_xxxxx;
                // A firstColumn of -1 means there is no rectangle, and the code falls back to the
                // cell at position.
                organizer.__x___xx_x__x__xx_xxx__x(organizer._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_, organizer._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x, out var firstColumn, out var firstRow, out var lastColumn, out var lastRow);
                if (firstColumn == -1)
                {
                    cells.Add(__xxx__xx_____xx___x___x(position, table));
                }
                else
                {
                    for (int row = firstRow; row <= lastRow; row++)
                    {
                        for (int column = firstColumn; column <= lastColumn; column++)
                        {
                            // Rectangle columns are shifted down by one, matching the zero-based
                            // column made by the single-cell helper. For example, columns 2..3
                            // become 1..2.
                            var columnIndex = column - 1;
                            // Every cell is tied to the line of the selection's start, not to the
                            // table's first line.
                            var cell = new _xx_x_x_x_x_x_x_x_x_____(columnIndex, row, organizer._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx);
                            cells.Add(cell);
                        }
                    }
                }
            }
            else
            {
                cells.Add(__xxx__xx_____xx___x___x(position, table));
            }
            // Collecting cells happens before this call, so the lambda only sorts the list and
            // then applies the operation to each cell with the sheet it receives.
            _xxxxxx_x__x__x_xxxx_x.__x___xx__xx_x__x_x___x_(__xx_x___x__xxx_xx_xxxxx, ___x___xx____xx__x__x, table._xxxx__x_x_x__xxxx__x_xx, sheet =>
            {
                if (operation == ______x__x_xx_xxx___x_x_._x_x____xx_x_xxxx_xxx__x)
                {
                    // These two operations handle cells in descending order of one coordinate, so
                    // the largest index is processed first. For example, cells at 1, 3 and 2 run
                    // as 3, 2, 1.
                    cells = cells.OrderByDescending(cell => cell.___x_xx_xxxx___xxx___x__).ToList();
                }
                if (operation == ______x__x_xx_xxx___x_x_.__x_xxxxxx_x_xxx_x_x_xxx)
                {
                    cells = cells.OrderByDescending(cell => cell._x__xxxxx_x_x_xxx_x__).ToList();
                }
                foreach (_xx_x_x_x_x_x_x_x_x_____ cell in cells)
                {
                    // The cell's ___x_xx_xxxx___xxx___x__ is passed as the row and
                    // _x__xxxxx_x_xxx_x__ as the column.
                    __xxxxx_xx_x__x_x__xx_(operation, sheet, cell.___x_xx_xxxx___xxx___x__, cell._x__xxxxx_x_x_xxx_x__, argument);
                }
            });
        }

        /// <summary>
        /// Turns one operation into one call on the sheet for a single row and column. Operations
        /// with no case here do nothing, and the last case throws.
        /// </summary>
        private void __xxxxx_xx_x__x_x__xx_(______x__x_xx_xxx___x_x_ operation, _xxxxxx_x__x__x_xxxx_x sheet, int row, int column, object argument)
        {
            switch (operation)
            {
                case ______x__x_xx_xxx___x_x_._xx___xx_xxx__xxx___xx_:
                    sheet._xxxxxx__xxx__xx__x____x(row, false);
                    break;
                // The "after" variants add one to the index and pass true, while the paired cases
                // pass the index unchanged with false. For example, row 4 becomes (5, true).
                case ______x__x_xx_xxx___x_x_._x_x____xx__xxx_xx_:
                    sheet._xxxxxx__xxx__xx__x____x(row + 1, true);
                    break;
                case ______x__x_xx_xxx___x_x_.__xx_xxx__x_xx___xxxxx_x:
                    sheet._xx__xxx_xx_xxx___xxx_xx(row);
                    break;
                case ______x__x_xx_xxx___x_x_.__x_x_xxxxx_xx_xxxx__:
                    sheet._xx__x_x_xxx_x__xx(column, false);
                    break;
                case ______x__x_xx_xxx___x_x_._xxxx_x__x____xxxxx__xx_:
                    sheet._xx__x_x_xxx_x__xx(column + 1, true);
                    break;
                case ______x__x_xx_xxx___x_x_._xx_xxx______xxx_x__:
                    sheet._xxxxxxx__x_x_____xx__x(column);
                    break;
                // The two move cases in each pair differ only in the sign of the step: -1 in one
                // case, +1 in the other.
                case ______x__x_xx_xxx___x_x_.____xxxx__xx_xxx_x__xx__:
                    sheet._x__x__x___x________x(row, -1);
                    break;
                case ______x__x_xx_xxx___x_x_._xx_x_xx_xx___x___xx_:
                    sheet._x__x__x___x________x(row, 1);
                    break;
                case ______x__x_xx_xxx___x_x_._x_xx_x_x______xxx_x_xx:
                    sheet._x___x_xx___xx____xx___x(column, -1);
                    break;
                case ______x__x_xx_xxx___x_x_.____x_xxx_x__xx_x_xx__x:
                    sheet._x___x_xx___xx____xx___x(column, 1);
                    break;
                case ______x__x_xx_xxx___x_x_._xxx_xxxx_x___xxxx_xx___:
                    sheet._xxxxx_xxxxxxx____x_x_x(row, column);
                    break;
                case ______x__x_xx_xxx___x_x_._x_x____xx_x_xxxx_xxx__x:
                    sheet._x__xx__xxxx_xxx____xxx(row, column);
                    break;
                case ______x__x_xx_xxx___x_x_._xx_xxxxxx_x____xxx_:
                    sheet._x_x__xx___x___x_xxx_x__(row, column);
                    break;
                case ______x__x_xx_xxx___x_x_.__x_xxxxxx_x_xxx_x_x_xxx:
                    sheet._____x________xxx___xx_(row, column);
                    break;
                case ______x__x_xx_xxx___x_x_.___x___xx__x___xxx_x_:
                    // argument must be an alignment enum value here; any other type makes the cast
                    // throw InvalidCastException.
                    sheet._xxx___x_xxxx_xx_xxxx(row, (_x__xxxxxx___xxxx___xxxx)argument);
                    break;
                case ______x__x_xx_xxx___x_x_.___x_xxx_xxx_____x__x_x_:
                    sheet.___x_x______x_xxx______(column, (_x__xxxxxx___xxxx___xxxx)argument);
                    break;
                case ______x__x_xx_xxx___x_x_._xx_xxxxx__xxx_x_x__x_x_:
                    // This operation always throws, and the operation's name is added to the
                    // message.
                    throw new Exception(____x___xxxx___xx___x_xx("\u000B\u000B\r\u0011\u0016ä¨ûù½ÁÓ×Úµ³«õ¨\u0082\u0088\u009D\u009D bj|h\u0003I^UR'#0{OI$\u0016\u001CééÖþÈÜìÙÐ©ª¼½ÚÇ", "i]½Ù\u0083þ9Ã\u009FjÃÄBµÅÕ") + $"{operation}");
            }
        }

        /// <summary>
        /// Builds the cell for position, with a zero-based column and with the row defaulting to
        /// one past the table's last row.
        /// </summary>
        private _xx_x_x_x_x_x_x_x_x_____ __xxx__xx_____xx___x___x(_xxxx__xxxx_x_xxx_xxx___ position, ___x_______x__x_x_xxxx__ table)
        {
            var column = table._xxx__xx_x_xx_x__xxx_x_x(position);
            // When the position has no column (-1), the column is treated as 1, so after the
            // decrement it becomes 0.
            if (column == -1)
            {
                column = 1;
            }
            column--;
            var row = table._________x_xx_x__xxx____(position);
            if (row == -1)
            {
                row = table.__x_xxx___x_xxxx______x - table._xxxx__x_x_x__xxxx__x_xx + 1;
            }
            return new _xx_x_x_x_x_x_x_x_x_____(column, row, table._xxxx__x_x_x__xxxx__x_xx);
        }

        /// <summary>
        /// Appends one string to the end of the position's line and a second string to the end of
        /// the following line, as a single bracketed edit.
        /// </summary>
        public void _xx__xxxx__xx_xx____xx_x(_xxxx__xxxx_x_xxx_xxx___ position)
        {
            ____x_xxx_xxx__xx_____x_._xx_x___x_________xxx_x_(_x_xxx_x_xxx_xx_xx_xxx, ____x___xxxx___xx___x_xx("", "áåY3m"), false);
            var lineText = ____x_xxx_xxx__xx_____x_._x__xx_x_xx_x_____xxx_x(position._x_____x_xxxxxxxxx____xx);
            ____x_xxx_xxx__xx_____x_._x_xx_x_x_x_xx_xxx__xxxx(new _xxxx__xxxx_x_xxx_xxx___(position._x_____x_xxxxxxxxx____xx, lineText.Length), ____x___xxxx___xx___x_xx("ª", "]ûXîS>"), _x_xxx_x_xxx_xx_xx_xxx, out var first, out var second, false);
            var nextLineText = ____x_xxx_xxx__xx_____x_._x__xx_x_xx_x_____xxx_x(position._x_____x_xxxxxxxxx____xx + 1);
            // The end of the next line is read again after the first insert. Because the two
            // inserts are on different lines, the first one does not move the second insertion
            // point.
            ____x_xxx_xxx__xx_____x_._x_xx_x_x_x_xx_xxx__xxxx(new _xxxx__xxxx_x_xxx_xxx___(position._x_____x_xxxxxxxxx____xx + 1, nextLineText.Length), ____x___xxxx___xx___x_xx("a", "qåö\u001DT+\u0080§"), _x_xxx_x_xxx_xx_xx_xxx, out second, out first, false);
            ____x_xxx_xxx__xx_____x_.____xxx_xx_x______x(_x_xxx_x_xxx_xx_xx_xxx, ____x___xxxx___xx___x_xx("", "ûb\u008AÐ1\u009Amd±"));
        }

        /// <summary>
        /// Returns true when a selection of more than two lines has gaps and every gap line up to
        /// the first non-blank one is blank. The gap lines go into emptyLines in ascending order.
        /// </summary>
        public bool _x_x__xxx_xxxx_xxxxx_xx(out List<int> selectedLines, out List<int> emptyLines)
        {
            emptyLines = new List<int>();
            selectedLines = new List<int>();
            var result = false;
            // If that flag is false, or two or fewer lines are selected, the method returns false
            // with both lists left empty.
            if (_x_xxx_x_xxx_xx_xx_xxx.___x______xx__xxx____xx_)
            {
                ____x_xxx_xxx__xx_____x_._x__x_xx_x_____x_x_x__x_(_x_xxx_x_xxx_xx_xx_xxx.__xxx__x__xx_x___x___x_, _x_xxx_x_xxx_xx_xx_xxx._x_xx__x__xxxxx_xx___x_x, out selectedLines);
                if (selectedLines.Count > 2)
                {
                    // Scans from the smallest to the largest selected line; the largest line
                    // itself is never read. Lines in the selection are skipped.
                    for (int line = selectedLines.Min(); line < selectedLines.Max(); line++)
                    {
                        var lineText = ____x_xxx_xxx__xx_____x_._x__xx_x_xx_x_____xxx_x(line);
                        if (!selectedLines.Contains(line))
                        {
                            if (lineText == string.Empty || string.IsNullOrWhiteSpace(lineText))
                            {
                                emptyLines.Add(line);
                                result = true;
                            }
                            else
                            {
                                // A gap line with text makes the result false and stops the scan.
                                // Blank lines already added stay in emptyLines.
                                result = false;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Merges a selection with blank gaps. It pads the separator counts in the table range,
        /// rewrites every selected line except the first, and then deletes the blank gap lines.
        /// </summary>
        public void _x___xx__x___xx_x_xxx__x()
        {
            if (_x_x__xxx_xxxx_xxxxx_xx(out var selectedLines, out var emptyLines))
            {
                var maxCount = 0;
                var startLine = __xx_x___x__xxx_xx_xxxxx._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx;
                var endLine = __xx_x___x__xxx_xx_xxxxx._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x._x_____x_xxxxxxxxx____xx;
                var firstLine = -1;
                var lastLine = -1;
                // firstLine is the start line of the table that contains the first matching line
                // in the selection. The backward loop finds lastLine the same way, from the last
                // matching line.
                for (int line = startLine; line <= endLine; line++)
                {
                    if (____x_xxx_xxx__xx_____x_.___xxxxx_x__x__x_xx__(line))
                    {
                        firstLine = __xxx_x___xx__x___xx_x__(line)._xxxx__x_x_x__xxxx__x_xx;
                        break;
                    }
                }
                for (int line = endLine; line >= startLine; line--)
                {
                    if (____x_xxx_xxx__xx_____x_.___xxxxx_x__x__x_xx__(line))
                    {
                        lastLine = __xxx_x___xx__x___xx_x__(line).__x_xxx___x_xxxx______x;
                        break;
                    }
                }
                foreach (int line in selectedLines)
                {
                    // maxCount is the largest count reported by the tables of the selected lines,
                    // and every line in the range is padded up to it.
                    maxCount = Math.Max(__xxx_x___xx__x___xx_x__(line)._xx_xx_xxx_x____x__xxxx, maxCount);
                }
                ____x_xxx_xxx__xx_____x_._xx_x___x_________xxx_x_(_x_xxx_x_xxx_xx_xx_xxx, ____x___xxxx___xx___x_xx("", "\u009AÂI¸v\u000FY"), false);
                bool replaced;
                for (int line = firstLine; line <= lastLine; line++)
                {
                    var lineText = ____x_xxx_xxx__xx_____x_._x__xx_x_xx_x_____xxx_x(line);
                    // The count is the number of pieces from the split minus one. For example, 4
                    // pieces with a maxCount of 5 give a count of 3, so "||" is appended at the
                    // end of the line.
                    var count = _xx____x__x_x_x___x_x_x_._____x_x_xx_xxx__xx__x__(lineText, false).Length - 1;
                    if (maxCount > count)
                    {
                        var missing = maxCount - count;
                        _____x__xx_xx_xx_xxx(new string('|', missing), new _xxxx__xxxx_x_xxx_xxx___(line, lineText.Length), new _xxxx__xxxx_x_xxx_xxx___(line, lineText.Length), out replaced, false);
                    }
                }
                foreach (int line in selectedLines)
                {
                    var lineText = ____x_xxx_xxx__xx_____x_._x__xx_x_xx_x_____xxx_x(line);
                    var alignment = _xx____x__x_x_x___x_x_x_.__xx_xxx_x__x_x__xx__x(lineText, out var content);
                    if (line != selectedLines.Min())
                    {
                        if (alignment != _x__xxxxxx___xxxx___xxxx.Default || alignment != default)
                        {
                            // The whole line, from column 0 to its end, is replaced by the content
                            // the parse returned. This removes the marker in front of that
                            // content.
                            _____x__xx_xx_xx_xxx(content, new _xxxx__xxxx_x_xxx_xxx___(line, 0), new _xxxx__xxxx_x_xxx_xxx___(line, lineText.Length), out replaced, false);
                        }
                    }
                }
                var removed = 0;
                foreach (int line in emptyLines)
                {
                    var target = line - removed;
                    // Deleting from column 0 of target to column 0 of the next line removes the
                    // line together with its line break.
                    _____x__xx_xx_xx_xxx("", new _xxxx__xxxx_x_xxx_xxx___(target, 0), new _xxxx__xxxx_x_xxx_xxx___(target + 1, 0), out replaced, false);
                    removed++;
                }
                ____x_xxx_xxx__xx_____x_.____xxx_xx_x______x(_x_xxx_x_xxx_xx_xx_xxx, ____x___xxxx___xx___x_xx("ð¡¹µ¼´\u0086\u008C\u0099\u0099wB|JEKKVH*%?", "ÁãHÏ×¥)\u0084ù"));
            }
        }

        /// <summary>
        /// Moves the position fields to the target that the organizer computes for position. The
        /// third field is updated only when keepAnchor is false, so otherwise it keeps its earlier
        /// value.
        /// </summary>
        public void __x__xx___x_xxx_x____x(_xxxx__xxxx_x_xxx_xxx___ position, bool keepAnchor, bool refresh)
        {
            __xx__xxx_x_x_xxxx_();
            var target = __xx_x___x__xxx_xx_xxxxx._xx_x__xx_x_xx_xxx_xx_x(position, ___x_______xx___x__x__x.__xxx__x__xxxxxxxx_xxxx, _xx_x__xxx____x____x_x_, false, false, false);
            if (!keepAnchor)
            {
                __x___x___x_xx___xx_xx__._x_x_xxxxxxx__xxxxxxxx__ = target;
            }
            __x___x___x_xx___xx_xx__._x__x_xxx_x__x_xxxx__ = __x___x___x_xx___xx_xx__.__x______xx___xx__xxx__ = target;
            if (refresh)
            {
                _x_xxx_x__x_____x_x_xxx();
            }
            // This follow-up call runs whether or not refresh was requested.
            _xx__xxx_x__xx_xx___xx_(false, true);
        }

        public void ____x___xxx_____xxx__xx()
        {
            // Sets all three position fields to one value derived from the buffer, so all three
            // end up equal.
            __x___x___x_xx___xx_xx__._x__x_xxx_x__x_xxxx__ = __x___x___x_xx___xx_xx__.__x______xx___xx__xxx__ = __x___x___x_xx___xx_xx__._x_x_xxxxxxx__xxxxxxxx__ = ____x_xxx_xxx__xx_____x_.___xxxxx_xxxx__x__x__xxx(____x_xxx_xxx__xx_____x_._xxx_xx__x___xx_xxx_xx__);
        }

        /// <summary>
        /// Splits the line at the position's column. It reports a boundary when one predicate holds
        /// on one side and fails on the other; which side must hold depends on direction, and any
        /// direction not listed returns false.
        /// </summary>
        public bool _xxxx__xxx_x_xx_x__xx_x(_xxxx__xxxx_x_xxx_xxx___ position, ___xxx___xxxxx__x_xx_x__ direction)
        {
            ___x___xxxx___xxx___xx__._xxxx___xxxx_xxx____xxx_(____x_xxx_xxx__xx_____x_._x__xx_x_xx_x_____xxx_x(position._x_____x_xxxxxxxxx____xx), position._x_x_xxx__xx__xx___x____, out var before, out var after);
            if (direction == ___xxx___xxxxx__x_xx_x__._x____x_x_xx_xx___x___xx)
            {
                return ___x___xxxx___xxx___xx__._x___x_____x_xxxxxx__x_(before) && !___x___xxxx___xxx___xx__._x___x_____x_xxxxxx__x_(after);
            }
            if (direction == ___xxx___xxxxx__x_xx_x__.__x_xxxx___xx_x_xx_xxx_)
            {
                return !___x___xxxx___xxx___xx__._x___x_____x_xxxxxx__x_(before) && ___x___xxxx___xxx___xx__._x___x_____x_xxxxxx__x_(after);
            }
            if (direction == ___xxx___xxxxx__x_xx_x__.____xxx_xxxx___x__xx_x_)
            {
                return ___x___xxxx___xxx___xx__._xxxxx__x____x_xx_xxx_x(before) && !___x___xxxx___xxx___xx__._xxxxx__x____x_xx_xxx_x(after);
            }
            return direction == ___xxx___xxxxx__x_xx_x__._____x_xx_xx_x___xx__x_ && !___x___xxxx___xxx___xx__._xxxxx__x____x_xx_xxx_x(before) && ___x___xxxx___xxx___xx__._xxxxx__x____x_xx_xxx_x(after);
        }

        /// <summary>
        /// Accepts the first method's boundary. For two directions it also accepts positions where
        /// neither side satisfies a third predicate.
        /// </summary>
        public bool ___x_x_xx___xx__x_xx_x__(_xxxx__xxxx_x_xxx_xxx___ position, ___xxx___xxxxx__x_xx_x__ direction)
        {
            if (_xxxx__xxx_x_xx_x__xx_x(position, direction))
            {
                return true;
            }
            ___x___xxxx___xxx___xx__._xxxx___xxxx_xxx____xxx_(____x_xxx_xxx__xx_____x_._x__xx_x_xx_x_____xxx_x(position._x_____x_xxxxxxxxx____xx), position._x_x_xxx__xx__xx___x____, out var before, out var after);
            if (direction == ___xxx___xxxxx__x_xx_x__.____xxx_xxxx___x__xx_x_ || direction == ___xxx___xxxxx__x_xx_x__._____x_xx_xx_x___xx__x_)
            {
                return !___x___xxxx___xxx___xx__._xx__x_x__xx__x_x______x(before) && !___x___xxxx___xxx___xx__._xx__x_x__xx__x_x______x(after);
            }
            // Both remaining directions use the same before-true, after-false test. Any other
            // direction returns false.
            return (direction == ___xxx___xxxxx__x_xx_x__._x____x_x_xx_xx___x___xx || direction == ___xxx___xxxxx__x_xx_x__.__x_xxxx___xx_x_xx_xxx_) && ___x___xxxx___xxx___xx__._x___x_____x_xxxxxx__x_(before) && !___x___xxxx___xxx___xx__._x___x_____x_xxxxxx__x_(after);
        }
    }
}
