/*
 * Edits tables held as plain text lines and answers caret-placement questions for a text position.
 * One entry point finds the table at or just above a line. It then either rewrites the alignment
 * marker at the start of the table's first line, or turns the position or a stored range into
 * zero-based column and row cells and runs one table-editor call per cell inside a callback.
 * Another pair of methods checks whether the tables between two stored positions are split only by
 * blank lines, and joins them by padding short lines with '|', stripping alignment from later
 * table lines and deleting the blank lines. Text edits are wrapped between an opening and a
 * closing call on the same object with the same first argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using WelreLio._x__xx_________xxx___x_;
using WelreLio._x__xx_________xxx___x_._xx_xxx__xx___xx__x___;
using WelreLio.Core;

namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx
{
    public partial class _xxxx___x_xx_x__x_xxx_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Applies one operation to the table at a position, with argument carrying extra data such
        /// as an alignment value.
        /// </summary>
        internal void __x__xxxx_x____x_x_x__x_(__xx_x____xxxxxx_xx___x_ position, _x_xx_xxx_xxx________xx operation, object argument = null)
        {
            // The table is looked up by the position's line, then by the line above; if neither
            // lookup yields a table the method throws, so callers must pass a line that reaches a
            // table one way or the other.
            var table = __x__x_x_____x_xxxx___.___x__xx____xxxxxxxx_x_(position.__xx__xxx___x__x_x_____);
            if (table == null)
            {
                table = __x__x_x_____x_xxxx___.___x__xx____xxxxxxxx_x_(position.__xx__xxx___x__x_x_____ - 1);
                if (table == null)
                {
                    throw new InvalidOperationException(nameof(position) + $", {position}");
                }
            }

            if (operation == _x_xx_xxx_xxx________xx._xxx__x_____x__xxx_xx_xx)
            {
                var newAlignment = (_x__x__xxxxxx_x__xxxx___)(argument);
                _x__x__xxxxxx_x__xxxx___ currentAlignment;
                string text;
                // The current alignment is parsed from the text of the table's first line, and the
                // stripped text is not used here. Both alignments are mapped to marker strings,
                // and the text is changed only when the two markers differ.
                currentAlignment = _xxxxx_x___xx___xx_____x._x__xxxxxx_xxx__xx__x_x_(_xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(table._x_x___x_xxxxxx_xx_x_x__), out text);
                var currentMarker = _xxxxx_x___xx___xx_____x._x____xx_x____x_xx_____x(currentAlignment);
                var newMarker = _xxxxx_x___xx___xx_____x._x____xx_x____x_xx_____x(newAlignment);
                if (!string.Equals(currentMarker, newMarker))
                {
                    // The edits below sit between this call and the closing call on the same
                    // object at the end of this block.
                    _xx_xx_x_x_x_xxxx_xx_x_._xxx_x_xxx___xx___xxxx(__x__xxxxx_xxxxxx_xxx___, _xxx__x___x__xxx____x___("ÉëÿÂÝÛÓé¥©¾¼£\u0088\u0083\u0098\u009Djo", ""), false);
                    var lineStart = new __xx_x____xxxxxx_xx___x_(table._x_x___x_xxxxxx_xx_x_x__, 0);
                    bool changed;
                    // An existing marker is removed by deleting its length in characters from
                    // column 0 of the first line, but only when the current alignment is neither
                    // No nor Default.
                    if (currentAlignment != _x__x__xxxxxx_x__xxxx___.No &&
                        currentAlignment != _x__x__xxxxxx_x__xxxx___.Default)
                    {
                        _xx_xx_x_x_x_xxxx_xx_x_._xx__xxx__xx_xx_xxx__x_x(lineStart, currentMarker.Length, __x__xxxxx_xxxxxx_xxx___, out changed);
                    }

                    // The new marker is inserted at column 0 unless the new alignment is Left or
                    // Default. The removal above runs first, so the insertion lands where the old
                    // marker began.
                    if (newAlignment != _x__x__xxxxxx_x__xxxx___.Left &&
                        newAlignment != _x__x__xxxxxx_x__xxxx___.Default)
                    {
                        _xx_xx_x_x_x_xxxx_xx_x_._______xx__x___x___xx_x_(lineStart, newMarker, __x__xxxxx_xxxxxx_xxx___, out changed, out var inserted, false);
                    }

                    _xx_xx_x_x_x_xxxx_xx_x_._x_xxxxx_xxxx___x_____x_(__x__xxxxx_xxxxxx_xxx___, _xxx__x___x__xxx____x___("", "3o\t*¨æRµè|)²'\u007F"));
                }
            }
            else
            {
                List<_x___x__x_x_xx_x__xxxx> cells = new();
                // These four operations work on the stored range: its two positions give the first
                // and last column and row. A first column of -1 means there is no range, so only
                // the cell at the position is used.
                if (operation is _x_xx_xxx_xxx________xx._______x____________xxx or _x_xx_xxx_xxx________xx._xx_xx__xx___xxxxxxxxx__ or _x_xx_xxx_xxx________xx._x_x_xxxx_xxx____xx_x___ or _x_xx_xxx_xxx________xx._x_x_x_x__xx___xx___xx_x)
                {
                    _x_xxx_xxxxxxxx_x_xx_x._xx___x_xx_xxxx__xxxx_x(_x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_, _x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x, out var firstColumn, out var firstRow, out var lastColumn, out var lastRow);
                    if (firstColumn == -1)
                    {
                        cells.Add(_xx___x_xxx__xx__x_x_(position, table));
                    }
                    else
                    {
                        // Every cell of the rectangle is added row by row. Columns come back
                        // one-based and are stored zero-based, and each cell records the line of
                        // the range's start position.
                        for (int row = firstRow; row <= lastRow; row++)
                        {
                            for (int column = firstColumn; column <= lastColumn; column++)
                            {
                                int columnIndex = column - 1;
                                cells.Add(new _x___x__x_x_xx_x__xxxx(columnIndex, row, _x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____));
                            }
                        }
                    }
                } else
                {
                    cells.Add(_xx___x_xxx__xx__x_x_(position, table));
                }

                // The per-cell work runs in a callback that receives the editor for the table
                // beginning at its first line. The captured cells list may be reordered inside it
                // before use.
                _x_x______xxxxx_x_xxxxxx.___x_xxxx_x__xxxxx__x_x_(_x_xxx_xxxxxxxx_x_xx_x, __x__x_x_____x_xxxx___, table._x_x___x_xxxxxx_xx_x_x__, (tableEditor) =>
                {
                    // For one operation the cells are sorted by column, highest first, and for
                    // another by row, highest first. Higher indices are then handled before lower
                    // ones, so a change that shifts later columns or rows cannot move a cell still
                    // waiting in the list.
                    if (operation is _x_xx_xxx_xxx________xx._______x____________xxx)
                    {
                        cells = cells.OrderByDescending(cell => cell.__xx___xxx___xxx___xx).ToList();
                    }

                    if (operation == _x_xx_xxx_xxx________xx._x_x_xxxx_xxx____xx_x___)
                    {
                        cells = cells.OrderByDescending(cell => cell.__x_xx_xx__x_xxxx_____).ToList();
                    }

                    foreach (_x___x__x_x_xx_x__xxxx cell in cells)
                    {
                        _____xxx___x__xx_x__x(operation, tableEditor, cell.__xx___xxx___xxx___xx, cell.__x_xx_xx__x_xxxx_____, argument);
                    }
                });
            }
        }

        /// <summary>
        /// Maps one operation to a single table-editor call for one cell. Paired operations call
        /// the same editor method either at the cell's index with false or at index + 1 with true,
        /// and the move operations pass -1 or 1 as the step. The two alignment cases cast argument,
        /// so it must hold an alignment value. One case throws with the operation's name appended
        /// to its message, and an operation with no case does nothing.
        /// </summary>
        private void _____xxx___x__xx_x__x(_x_xx_xxx_xxx________xx operation, _x_x______xxxxx_x_xxxxxx tableEditor, int column, int row, object argument)
        {
            switch (operation)
            {
                case _x_xx_xxx_xxx________xx._x_xx___xx_x_x__xxxx_:
                {
                    tableEditor._xxx_____xx_xx__x_xxx__x(column, false);
                    break;
                }

                case _x_xx_xxx_xxx________xx.__xx__xxx___xx_xx___xx_:
                {
                    tableEditor._xxx_____xx_xx__x_xxx__x(column + 1, true);
                    break;
                }

                case _x_xx_xxx_xxx________xx.__xxxxxxxx_xxxx_xxxxxxx_:
                {
                    tableEditor._xxxxx___xx_x_xxx___x_x_(column);
                    break;
                }

                case _x_xx_xxx_xxx________xx.__x___xx_x_xxxxxx___xxxx:
                {
                    tableEditor.__x__x_x__xxxx__xxx(row, false);
                    break;
                }

                case _x_xx_xxx_xxx________xx.___xxx__xx_xxx_x___xx:
                {
                    tableEditor.__x__x_x__xxxx__xxx(row + 1, true);
                    break;
                }

                case _x_xx_xxx_xxx________xx.____xxxx_xx____xx_x:
                {
                    tableEditor.__xx__x_x_xx_x__xxx_x__(row);
                    break;
                }

                case _x_xx_xxx_xxx________xx._____x_x_x___xx_x__xxxx:
                {
                    tableEditor._xx___xx__xxx_x__xxx__x_(column, -1);
                    break;
                }

                case _x_xx_xxx_xxx________xx._xx_x_x_x_x_xxxxxxxxxxx:
                {
                    tableEditor._xx___xx__xxx_x__xxx__x_(column, 1);
                    break;
                }

                case _x_xx_xxx_xxx________xx._x_xx__x__xx____xxxx__:
                {
                    tableEditor.__xxx_x_x_xxx_xxxxxxx___(row, -1);
                    break;
                }

                case _x_xx_xxx_xxx________xx.__x__xx___x__x___x___:
                {
                    tableEditor.__xxx_x_x_xxx_xxxxxxx___(row, 1);
                    break;
                }

                case _x_xx_xxx_xxx________xx._xx_xx__xx___xxxxxxxxx__:
                {
                    tableEditor.__x____x_x__x_xx_xxxx(column, row);
                    break;
                }

                case _x_xx_xxx_xxx________xx._______x____________xxx:
                {
                    tableEditor._xxxxx______xx_x__xxx_x(column, row);
                    break;
                }

                case _x_xx_xxx_xxx________xx._x_x_x_x__xx___xx___xx_x:
                {
                    tableEditor._xx_xxxxx_xxxx__xx_xxx__(column, row);
                    break;
                }

                case _x_xx_xxx_xxx________xx._x_x_xxxx_xxx____xx_x___:
                {
                    tableEditor.__xxxx_xx_xx___x_xx__x_x(column, row);
                    break;
                }

                case _x_xx_xxx_xxx________xx.__xx_x_x______x_x_xxxxxx:
                {
                    tableEditor.___xxxxxxxx_xx___xxx__x(column, (_x__x__xxxxxx_x__xxxx___)argument);
                    break;
                }

                case _x_xx_xxx_xxx________xx._xx__x_x___x____xx_xx_x_:
                {
                    tableEditor.___xx__xx_x__xx_xxxx_x(row, (_x__x__xxxxxx_x__xxxx___)argument);
                    break;
                }

                case _x_xx_xxx_xxx________xx.__x_xx_xxx____x_x_xxx___:
                {
                    throw new Exception(_xxx__x___x__xxx____x___("ÑåóûÌÂ\u008EÁÓã¯©½¼\u0093\u0099\u0091Ûwkstz\u0006HPR6i383\u0008\r\u001D\u001E¡¥¯ÂüÆÇ×ü¤®º\u0096³\u008E\u0087\u0090\u0096d=.", "\u008FËYÏis\u0087") + $"{operation}");
                }
            }
        }

        /// <summary>
        /// Builds a zero-based cell for a position within the given table, tagged with the table's
        /// start line.
        /// </summary>
        private _x___x__x_x_xx_x__xxxx _xx___x_xxx__xx__x_x_(__xx_x____xxxxxx_xx___x_ position, _x_x_x_____xx_x_x_x__x table)
        {
            int column = table._x__xxx___x______x__x_x_(position);
            if (column == -1)
            {
                // The column lookup is one-based, and -1 becomes 1 before the decrement, so an
                // unknown column ends up as 0.
                column = 1;
            }

            column--;
            int row = table._xxx_x___xx_x_xx__xxx__(position);
            if (row == -1)
            {
                row = table.__x_x__xxx___x___xx_xx - table._x_x___x_xxxxxx_xx_x_x__ + 1;
            }

            return new _x___x__x_x_xx_x__xxxx(column, row, table._x_x___x_xxxxxx_xx_x_x__);
        }

        /// <summary>
        /// Appends one string at the end of the position's line and another at the end of the
        /// following line, between an opening and a closing call on the same object.
        /// </summary>
        public void _xx_xx___x_x_x___xx(__xx_x____xxxxxx_xx___x_ position)
        {
            _xx_xx_x_x_x_xxxx_xx_x_._xxx_x_xxx___xx___xxxx(__x__xxxxx_xxxxxx_xxx___, _xxx__x___x__xxx____x___("¯tg{mtFLYY", ""), false);
            var line = _xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(position.__xx__xxx___x__x_x_____);
            _xx_xx_x_x_x_xxxx_xx_x_._______xx__x___x___xx_x_(new __xx_x____xxxxxx_xx___x_(position.__xx__xxx___x__x_x_____, line.Length), _xxx__x___x__xxx____x___("\u0091", "ú/D-£±©x\u001EÃïéÊ"), __x__xxxxx_xxxxxx_xxx___, out var changed, out var inserted, false);
            // The next line's length is read after the first insert, so the second insert lands at
            // that line's current end.
            var nextLine = _xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(position.__xx__xxx___x__x_x_____ + 1);
            _xx_xx_x_x_x_xxxx_xx_x_._______xx__x___x___xx_x_(new __xx_x____xxxxxx_xx___x_(position.__xx__xxx___x__x_x_____ + 1, nextLine.Length), _xxx__x___x__xxx____x___("ï", ""), __x__xxxxx_xxxxxx_xxx___, out inserted, out changed, false);
            _xx_xx_x_x_x_xxxx_xx_x_._x_xxxxx_xxxx___x_____x_(__x__xxxxx_xxxxxx_xxx___, _xxx__x___x__xxx____x___("", ""));
        }

        /// <summary>
        /// Reports whether the tables between the two stored positions are separated only by blank
        /// lines. tableLines gets the lines that belong to tables, and emptyLines gets the blank
        /// lines between the lowest and highest of them. If the flag is false or there are two or
        /// fewer table lines, the result is false.
        /// </summary>
        public bool __xx_xxxxx___x__x___x(out List<int> tableLines, out List<int> emptyLines)
        {
            emptyLines = new List<int>();
            tableLines = new List<int>();
            bool result = false;
            if (__x__xxxxx_xxxxxx_xxx___._xxx_x_x__xxxxx___xx__)
            {
                _xx_xx_x_x_x_xxxx_xx_x_._x_xx_xxxxx_x_____xx_xxx(__x__xxxxx_xxxxxx_xxx___._xx_x_x_xx_xx_x___xx_, __x__xxxxx_xxxxxx_xxx___._x_xxx__xx___xxxx__x__x, out tableLines);
                if (tableLines.Count > 2)
                {
                    for (int line = tableLines.Min(); line < tableLines.Max(); line++)
                    {
                        var text = _xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(line);
                        if (!tableLines.Contains(line))
                        {
                            if (text == "" || string.IsNullOrWhiteSpace(text))
                            {
                                emptyLines.Add(line);
                                result = true;
                            }
                            else
                            {
                                // The first non-blank line that is not part of a table stops the
                                // scan and makes the result false, even if blank lines were
                                // already found.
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
        /// Joins tables split by blank lines into one table, and acts only when the check above
        /// succeeds.
        /// </summary>
        public void ___xx__xx_xxxxx_xx_x_x_()
        {
            if (__xx_xxxxx___x__x___x(out var tableLines, out var emptyLines))
            {
                int maxColumns = 0;
                int firstLine = _x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____;
                int lastLine = _x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____;
                int startLine = -1, endLine = -1;
                // startLine is the start line of the first table met scanning down from the
                // range's first line. endLine is the end line of the last table met scanning up
                // from the range's last line.
                for (int line = firstLine; line <= lastLine; line++)
                {
                    if (_xx_xx_x_x_x_xxxx_xx_x_._____xx____x______x__x_x(line))
                    {
                        startLine = _x_x_x_xxx__x___x__x_(line)._x_x___x_xxxxxx_xx_x_x__;
                        break;
                    }
                }

                for (int line = lastLine; line >= firstLine; line--)
                {
                    if (_xx_xx_x_x_x_xxxx_xx_x_._____xx____x______x__x_x(line))
                    {
                        endLine = _x_x_x_xxx__x___x__x_(line).__x_x__xxx___x___xx_xx;
                        break;
                    }
                }

                // maxColumns is the largest column count among the tables found at the table
                // lines.
                foreach (var line in tableLines)
                {
                    maxColumns = Math.Max(_x_x_x_xxx__x___x__x_(line)._x_________xxx_xxxxx_xxx, maxColumns);
                }

                // The padding, stripping and deletions below all run between this opening call and
                // the closing call at the end.
                _xx_xx_x_x_x_xxxx_xx_x_._xxx_x_xxx___xx___xxxx(__x__xxxxx_xxxxxx_xxx___, _xxx__x___x__xxx____x___("\u0084µ¥¹\u0080¸\u0092\u0098nlc^pvI__\"<&93", "ýu\u001F7[ì\u007F¹uç£ß\u00A0"), false);
                for (int line = startLine; line <= endLine; line++)
                {
                    var text = _xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(line);
                    // The column count of a line is one less than the number of parts the split
                    // returns. A line with fewer than maxColumns gets the missing number of '|'
                    // characters, added by replacing the empty range at its end. Blank gap lines
                    // in the span are padded too, and are then deleted later by their stored line
                    // numbers.
                    int columnCount = _xxxxx_x___xx___xx_____x._xx_xx__xx_xx_____x_x(text, false).Length - 1;
                    if (maxColumns > columnCount)
                    {
                        int missing = maxColumns - columnCount;
                        __x___x__x_xx___xx__xx__(new string('|', missing), new __xx_x____xxxxxx_xx___x_(line, text.Length), new __xx_x____xxxxxx_xx___x_(line, text.Length), out var replaced, false);
                    }
                }

                // Each table line except the lowest-numbered one has its whole text replaced by
                // the text that the alignment parse returns with the marker stripped.
                foreach (int line in tableLines)
                {
                    string text = _xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(line);
                    var alignment = _xxxxx_x___xx___xx_____x._x__xxxxxx_xxx__xx__x_x_(text, out var strippedText);
                    if (line != tableLines.Min())
                    {
                        if (alignment != _x__x__xxxxxx_x__xxxx___.Default || alignment != _x__x__xxxxxx_x__xxxx___.No)
                        {
                            __x___x__x_xx___xx__xx__(strippedText, new __xx_x____xxxxxx_xx___x_(line, 0), new __xx_x____xxxxxx_xx___x_(line, text.Length), out var replaced, false);
                        }
                    }
                }

                int removed = 0;
                foreach (int emptyLine in emptyLines)
                {
                    int line = emptyLine - removed;
                    __x___x__x_xx___xx__xx__("", new __xx_x____xxxxxx_xx___x_(line, 0), new __xx_x____xxxxxx_xx___x_(line + 1, 0), out var replaced, false);
                    removed++;
                }

                _xx_xx_x_x_x_xxxx_xx_x_._x_xxxxx_xxxx___x_____x_(__x__xxxxx_xxxxxx_xxx___, _xxx__x___x__xxx____x___("", "äÉocé\n"));
            }
        }

        /// <summary>
        /// Snaps the position with the given snap mode after a preliminary call, and writes the
        /// result into the state object. Unless keepAnchor is true, the first state field also
        /// takes the snapped position; the other two take it on every call. The parameterless call
        /// runs only when refresh is true, and the final call runs each time.
        /// </summary>
        public void __xxxx_xxx______xx__x(__xx_x____xxxxxx_xx___x_ position, bool keepAnchor, bool refresh)
        {
            _x___x___xxxx_x_xx_x____();
            var caret = _x_xxx_xxxxxxxx_x_xx_x.___xx_x__xxxx__xxxx____(position, SnapMode.______x_x__x___x_xxx, _xxx_xx__x_xx_x_xx_xx_, false, false, false);
            if (!keepAnchor)
            {
                __xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ = caret;
            }

            __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ = __xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____ = caret;
            if (refresh)
            {
                ___xx_xxxxxxxxx__xx___x_();
            }

            __xxxxx__x_xxx____x___x(false, true);
        }

        /// <summary>
        /// Converts a position read from the text object's property and writes it to three fields
        /// of the state object, so all three hold the same position.
        /// </summary>
        public void _x__xxxxx__xx_x__xxxx__x()
        {
            _xx___xx_xxx____x___ state = __xxx__xxxxxx_xx__xxxx_;
            __xx_x____xxxxxx_xx___x_ caret;
            __xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____ = caret = __xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ = _xx_xx_x_x_x_xxxx_xx_x_._xx_x__xxx_xxxxx_xx_x_xx(_xx_xx_x_x_x_xxxx_xx_x_._x___x_xxx_x__x_x____x__);
            state._x___xx_x_xx_xx__x_x____ = caret;
        }

        /// <summary>
        /// Tests the characters just before and after the position in its line. Two directions use
        /// one character test and the other two use a second test. In each pair, one direction
        /// needs before to pass and after to fail, and the other needs the reverse. Any other
        /// direction returns false.
        /// </summary>
        public bool ___x__xxxx___x______xxx_(__xx_x____xxxxxx_xx___x_ position, CaretDirection direction)
        {
            char before, after;
            _x________xxx_xx_x_xx_x_._xx_xx___x__xx_x_xx_x_xx(_xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(position.__xx__xxx___x__x_x_____), position._xx___x__x___x__x_x_____, out before, out after);
            if (direction == CaretDirection._x_xx_xx_x____xx_xxxxx_)
            {
                return _x________xxx_xx_x_xx_x_.___x___x_xx_xx__x__x_x__(before) && !_x________xxx_xx_x_xx_x_.___x___x_xx_xx__x__x_x__(after);
            }

            if (direction == CaretDirection._xx__x_xxx_xx__xx_x__x_)
            {
                return !_x________xxx_xx_x_xx_x_.___x___x_xx_xx__x__x_x__(before) && _x________xxx_xx_x_xx_x_.___x___x_xx_xx__x__x_x__(after);
            }

            if (direction == CaretDirection.__x_xxxx__x_xxxxxxx_x)
            {
                return _x________xxx_xx_x_xx_x_._xxx__xxxxxxx___xx_x_(before) && !_x________xxx_xx_x_xx_x_._xxx__xxxxxxx___xx_x_(after);
            }

            return direction == CaretDirection._x_xx___x__x_x_xxxxx___ && (!_x________xxx_xx_x_xx_x_._xxx__xxxxxxx___xx_x_(before) && _x________xxx_xx_x_xx_x_._xxx__xxxxxxx___xx_x_(after));
        }

        /// <summary>
        /// Widens the boundary test above: it returns true whenever that test does.
        /// </summary>
        public bool ___x____x_xx__xxxx_x_xxx(__xx_x____xxxxxx_xx___x_ position, CaretDirection direction)
        {
            if (___x__xxxx___x______xxx_(position, direction))
            {
                return true;
            }

            char before, after;
            _x________xxx_xx_x_xx_x_._xx_xx___x__xx_x_xx_x_xx(_xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(position.__xx__xxx___x__x_x_____), position._xx___x__x___x__x_x_____, out before, out after);
            // For the pair of directions that use the second test, it otherwise returns true when
            // neither neighbouring character passes a third test.
            if (direction == CaretDirection.__x_xxxx__x_xxxxxxx_x || direction == CaretDirection._x_xx___x__x_x_xxxxx___)
            {
                return !_x________xxx_xx_x_xx_x_.____xxxx_xxxxxxxxx_xxxx_(before) && !_x________xxx_xx_x_xx_x_.____xxxx_xxxxxxxxx_xxxx_(after);
            }

            // For the other pair, it returns true only when before passes and after fails the
            // first test, whichever of the two directions is given.
            return (direction == CaretDirection._x_xx_xx_x____xx_xxxxx_ || direction == CaretDirection._xx__x_xxx_xx__xx_x__x_) && (_x________xxx_xx_x_xx_x_.___x___x_xx_xx__x__x_x__(before) && !_x________xxx_xx_x_xx_x_.___x___x_xx_xx__x__x_x__(after));
        }
    }
}
