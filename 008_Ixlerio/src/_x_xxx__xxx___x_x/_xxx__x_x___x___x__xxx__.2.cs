/*
 * Runs cell-text formatting and structural edits on tables over the sheet's selection, with each
 * edit done inside a callback that _x___x___xxx_x_x__x_x_xx.__xx_xx_x__x_x__x_x___xx opens for one
 * table id. Text formatting uses a two-pass helper: the first pass reads a boolean per cell from
 * an organizer for the requested format and stops at the first false, and the second pass rewrites
 * every cell through a fresh organizer that receives that verdict. Row, column and per-cell
 * commands go through _x_xxx_xx_xx___xx_xx_xx_, which builds a cell list and hands each cell to a
 * switch over the action. Selection bounds report columns one higher than the table's column
 * index, so every loop and cell constructor subtracts one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio.__x_xxxxx___xxxxxxxx_x__;
using SkiaSharp;

namespace Ixlerio._x_xxx__xxx___x_x
{
    public partial class _xxx__x_x___x___x__xxx__ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Runs in two passes over the selected cells of the table that holds the selection start.
        /// The first pass (only when format is non-null) computes allSet, and the second pass calls
        /// apply on each non-empty cell and writes the organizer's output back to that cell.
        /// </summary>
        private void __xx_xx_xx______x_x_x_x_(__x_xx__xx__xxxxxxx__xx? format,
            Action<IIxlerioOrganizer, bool?> apply)
        {
            int minCol, minRow, maxCol, maxRow;
            _______xxxx_x_x____x___.______x___xx_x__xxxxxx_(___x_x_xx___xxxxxxx_x_.__xxx___x_x____xxxx__, 
                ___x_x_xx___xxxxxxx_x_._x__x__x_x__x_x__x__xxx_,
                out minCol, out minRow, out maxCol, out maxRow);
            var tableId = ___x_x_xx___xxxxxxx_x_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_;
            
            _x___x___xxx_x_x__x_x_xx.__xx_xx_x__x_x__x_x___xx(_______xxxx_x_x____x___, 
                ________xxx_x_____xx____, 
                tableId,
                table =>
                {
                    {
                        // Stays null when format is null or when every cell is skipped, so apply
                        // must handle null as well as true and false.
                        bool? allSet = null;
                        if (format != null)
                        {
                            // Bounds columns are one-based here: minCol 2 and maxCol 4 visit table
                            // columns 1, 2 and 3, while rows run inclusively from minRow to
                            // maxRow.
                            for (var col = minCol - 1; col < maxCol; col++)
                            {
                                for (var row = minRow; row <= maxRow; row++)
                                {
                                    // The stored text is converted before the markers are stripped
                                    // here, whereas the second pass moves the markers first and
                                    // converts afterwards.
                                    var text = 
                                        _x_xxxx_x_x__x__xx___.___x_xxxx_____xx___xxxx_(
                                        table.__x_x__xx__x_x___xx____(col, row), null);
                                    // Empty cells and cells whose whole text is one of the two
                                    // marker constants take no part in the check.
                                    if (String.IsNullOrEmpty(text) ||
                                        text == _x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x ||
                                        text == _x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__) continue;
                                    // Every occurrence of both markers is removed, so the
                                    // organizer sees only the text between them.
                                    text = text.Replace(
                                        _x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x, "");
                                    text =
                                        text.Replace(_x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__, "");
                                    __x_x_x_xx__x_xx__xxx._xx_____xxxxx_x_x_x__x(text, false, organizer =>
                                    {
                                        var items = 
                                            organizer._xx_x_x_xxx__xxxxxxxxx_x._x_x____xx_x___xxxx____x(
                                                organizer._xx_x_x_xxx__xxxxxxxxx_x._x_xxx___xxx_____xx_x_(
                                                    organizer.____x__xxxxxx__x__x__xx_, false, false, false),
                                                    !organizer.____x__xxxxxx__x__x__xx_.______x__xx_xx__x____xx);
                                        var states = organizer._xx_x_x_xxx__xxxxxxxxx_x._x_x_xxx__x___xxx_xxx_xx(
                                            items, organizer.____x__xxxxxx__x__x__xx_, null);
                                        // A format missing from the returned states counts as
                                        // false, so one such cell makes allSet false.
                                        allSet = states.ContainsKey(format.Value) 
                                            ? states[format.Value] 
                                            : false;
                                    });
                                    // Once any cell reports false, the inner break and the outer
                                    // break below end the scan, leaving allSet false.
                                    if (allSet.HasValue && !allSet.Value) break;
                                }
                                if (allSet.HasValue && !allSet.Value) break;
                            }
                        }
                        {
                            // The second pass always runs, also when format is null, and every
                            // apply call sees the same allSet.
                            for (var col = minCol - 1; col < maxCol; col++)
                            {
                                for (var row = minRow; row <= maxRow; row++)
                                {
                                    // The raw cell text is read here, unconverted, so marker
                                    // handling works on the stored form.
                                    var text = table.__x_x__xx__x_x___xx____(col, row);
                                    if (String.IsNullOrEmpty(text) ||
                                        text == _x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x ||
                                        text == _x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__) continue;
                                    // Every occurrence of this marker is collapsed into one copy
                                    // at the start: with marker M, "aMb" becomes "ab" and then
                                    // "Mab".
                                    var hasPrefix = text.Contains(
                                        _x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x);
                                    if (hasPrefix)
                                    {
                                        text = 
                                            text.Replace(_x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x, "");
                                        text =
                                            text.Insert(0, _x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x);
                                    }
                                    // The second marker is handled the same way but is moved to
                                    // the end of the text.
                                    var hasSuffix = text.Contains(
                                        _x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__);
                                    if (hasSuffix)
                                    {
                                        text =
                                            text.Replace(_x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__, "");
                                        text =
                                            text.Insert(text.Length, _x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__);
                                    }
                                    text = _x_xxxx_x_x__x__xx___.___x_xxxx_____xx___xxxx_(text, null);
                                    // The flag passed in is true whenever either marker was found
                                    // in the cell.
                                    __x_x_x_xx__x_xx__xxx._xx_____xxxxx_x_x_x__x(text, hasPrefix || hasSuffix, organizer =>
                                    {
                                        apply(organizer, allSet);
                                        // The organizer's text is read back after apply runs, and
                                        // one decoded string in it is replaced by the converter's
                                        // constant before the cell is written.
                                        var result = organizer._x___xxxxxx_xx_xxx_x_x._x_xx__xxxxxxx__xx____x(organizer._x___xxxxxx_xx_xxx_x_x.__xxxxxxxx__x______xx___)
                                            .Replace(__xxxxxxxx__xxxx__x_x__("\u008A", ""), _x_xxxx_x_x__x__xx___.______x_x_xxxx__x_x_x__);
                                        // The markers are added again to the output, at the start
                                        // and end, for the cells where they were found.
                                        if (hasPrefix) result = 
                                            result.Insert(0, _x_x___xxx_xx_xxx_xx____._xx_x_xxx____xx_xxx_x_x);
                                        if (hasSuffix) result = 
                                            result.Insert(result.Length, _x_x___xxx_xx_xxx_xx____.___x_xx_x____x_xxxxx__);
                                        // The result goes back to the same col and row that were
                                        // read, inside the same table callback.
                                        table._xxxx___x_x_x_x_x__xx_x(col, row, result);
                                    });
                                }
                            }
                        }
                    }
                }
            );
        }
        
        /// <summary>
        /// Passes the format straight to ___x___xx_____x_x_x__x_ without checking it.
        /// </summary>
        public void ___xxx________xxx_x_x__(__x_xx__xx__xxxxxxx__xx format)
        {
            ___x___xx_____x_x_x__x_(format);
        }

        public void _x_x_xxx__xxx_x_xxx_xxxx()
        {
            // Called with false before either branch below runs.
            _x_x__xxx__xx_xx___x_x_(false);
            if (__xxxx_xx_x__xxx__xx_xx)
            {
                // A null format skips the first pass, so each cell's organizer gets the call below
                // with fixed arguments and allSet null.
                __xx_xx_xx______x_x_x_x_(null, (organizer, allSet) =>
                {
                    organizer._xx_x_x_xxx__xxxxxxxxx_x._x____x____x_xx_x_x__xx(
                        organizer.____x__xxxxxx__x__x__xx_,
                        __x_xx__xx__xxxxxxx__xx.___xxxx__xxxx_xx_x__x_x,
                        __x_xxxx_xx__x.Normal,
                        _xx_x_xxx___xx____xxxxxx.Default, 0, 0, "", "", SKColor.Empty, SKColor.Empty, null);
                });
                // Returning here keeps the range-wide call at the end from running as well.
                return;
            }
            var defaultFormat = __x_xx__xx__xxxxxxx__xx.___xxxx__xxxx_xx_x__x_x;
            // Outside the table case the same argument set is applied once to
            // ___x_x_xx___xxxxxxx_x_ instead of cell by cell.
            _______xxxx_x_x____x___._xx_x_x_xxx__xxxxxxxxx_x._x____x____x_xx_x_x__xx(___x_x_xx___xxxxxxx_x_,
                defaultFormat, __x_xxxx_xx__x.Normal, _xx_x_xxx___xx____xxxxxx.Default, 0, 0, "", "", SKColor.Empty, SKColor.Empty, null);
        }

        /// <summary>
        /// True or false as the static helper reports for the selection's start and end positions,
        /// and it picks the branch in _x_x_xxx__xxx_x_xxx_xxxx.
        /// </summary>
        public bool __xxxx_xx_x__xxx__xx_xx 
            => __x____xxxx__xxx__x_xx_._xx____xx____x_x_x__x_(___x_x_xx___xxxxxxx_x_.__xxx___x_x____xxxx__, 
                ___x_x_xx___xxxxxxx_x_._x__x__x_x__x_x__x__xxx_);

        /// <summary>
        /// Builds one string from the selected cells: a header, then rows in order, with a
        /// separator between rows and a terminator after each cell. For two rows of three cells the
        /// output holds the header, six cell texts each with its terminator, and one separator.
        /// </summary>
        internal string ___xxxx__xxxxx__x__x_xx()
        {
            var s = new StringBuilder();
	        string header = __xxxxxxxx__xxxx__x_x__("ò", "");
            s.Append(header);
	        var table = new _x___x___xxx_x_x__x_x_xx(___x_x_xx___xxxxxxx_x_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_, _______xxxx_x_x____x___,
		        ____x___x__x_xx_x_xx(___x_x_xx___xxxxxxx_x_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_), false);
	        _______xxxx_x_x____x___.______x___xx_x__xxxxxx_(___x_x_xx___xxxxxxx_x_.__xxx___x_x____xxxx__, ___x_x_xx___xxxxxxx_x_._x__x__x_x__x_x__x__xxx_,
		        out var minCol, out var minRow, out var maxCol, out var maxRow);
	        for (var row = minRow; row <= maxRow; row++)
	        {
		        // The separator goes only between rows, never before the first or after the last.
		        if (row != minRow)
		        {
			        string separator = __xxxxxxxx__xxxx__x_x__("#L", "\x001E" + "K" + "\x00FB" + "Ã" + "ó" + "~" + "(");
			        s.Append(separator);
		        }
		        // The same one-based to zero-based column shift as in the formatting loops.
		        for (var col = minCol - 1; col < maxCol; col++)
		        {
			        // The terminator follows every cell, including the last cell of a row.
			        s.Append(table.__x_x__xx__x_x___xx____(col, row) + 
			                 __xxxxxxxx__xxxx__x_x__("ö", "N" + "¬" + "û" + "\x0093" + "Ö" + "\x00AD" + "g" + "½" + "\x001F" + "â" +
			                                                                "%" + "®" + "¶" + "J"));
		        }
	        }
	        return s.ToString();
        }

        /// <summary>
        /// Calls the table's row method with the given row and offset; the switch below calls the
        /// same method with an offset of -1 or 1.
        /// </summary>
        internal void _x___x_x_x__xx____xxx__(_x__xxx_xxx_xx____xx___ position, int row, int offset)
        {
            _x___x___xxx_x_x__x_x_xx.__xx_xx_x__x_x__x_x___xx(_______xxxx_x_x____x___, 
                ________xxx_x_____xx____, 
                position._xxx_x__x_xx_xx_x_x_x_,
                table =>
                {
                    table._xxx_xx_x__xx_x_xx_x___x(row, offset);
                }
            );
        }

        /// <summary>
        /// The column counterpart: calls the table's column method with the given column and
        /// offset, which the switch also calls with -1 or 1.
        /// </summary>
        internal void __xx_____xxxx_x_xxx__xx(_x__xxx_xxx_xx____xx___ position, int column, int offset)
        {
            _x___x___xxx_x_x__x_x_xx.__xx_xx_x__x_x__x_x___xx(_______xxxx_x_x____x___, 
                ________xxx_x_____xx____, 
                position._xxx_x__x_xx_xx_x_x_x_,
                table =>
                {
                    table.____xx_xxx__x____x__x__x(column, offset);
                }
            );
        }

        /// <summary>
        /// Finds the table for position, then handles one action either as a whole-table change or
        /// by collecting cells and running the switch on each.
        /// </summary>
        internal void _x_xxx_xx_xx___xx_xx_xx_(_x__xxx_xxx_xx____xx___ position, _x________x_x_x_x____ action, object argument = null)
        {
            var tableInfo = ________xxx_x_____xx____._xxxxx______x__x_x_xxx__(position._xxx_x__x_xx_xx_x_x_x_);
            if (tableInfo == null)
            {
                // If no table matches the position's id, the id one lower is tried before giving
                // up.
                tableInfo = ________xxx_x_____xx____._xxxxx______x__x_x_xxx__(position._xxx_x__x_xx_xx_x_x_x_ - 1);
                if (tableInfo == null)
                {
                    // The exception message carries the position text.
                    throw new InvalidOperationException(__xxxxxxxx__xxxx__x_x__("", "") + 
                                                        $"{position}");
                }
            }

            // This action works on the table as a whole and returns before any cell list is built,
            // so the switch never sees it.
            if (action == _x________x_x_x_x____.______x___xx___x_xxxx__x)
            {
                var target = (_xx_x_xxx___xx____xxxxxx)argument;
                // The current value is parsed from the text found through the table's id; the
                // remainder output is not used here.
                var current = 
                    _x_xxxx_x_x__x__xx___.___xxx__x_xx__x_xxx___x(___x__x_x_x__xx_xxx_x__x.__x___x_x___xx_x_x_x_xxx(tableInfo._xxxxx_x__xx__xxx_x_x__), out var remainder);
                var currentName = _x_xxxx_x_x__x__xx___.__x__xx__x_xx___x_____xx(current);
                var targetName = _x_xxxx_x_x__x__xx___.__x__xx__x_xx___x_____xx(target);
                // Nothing changes when the current and target values give the same name.
                if (!string.Equals(currentName, targetName))
                {
                    ___x__x_x_x__xx_xxx_x__x.___x________x_x__xx_x_x(___x_x_xx___xxxxxxx_x_, __xxxxxxxx__xxxx__x_x__(
                        "h" + "L" + "^" + "!" + "<" + "$" + "2" + "\n" + "\x0004" + "\x000E" + "\x001F" + "\x001F" + "Â" + "ç" + "â" + "û" + "ü" +
                        "Ê" + "Ï", "!" + "¨" + "\x008F" + "Ó" + "(" + "æ" + "\x00A0" + "ö" + "ß" + "\x0090" + "Þ" + "£"), false);

                    // Both calls below start at column 0 of the table identified by tableInfo.
                    var start = new _x__xxx_xxx_xx____xx___(tableInfo._xxxxx_x__xx__xxx_x_x__, 0);
                    bool updated;
                    // The call that takes the current name's length is skipped when the current
                    // value is default or Default.
                    if (current != default(_xx_x_xxx___xx____xxxxxx) &&
                        current != _xx_x_xxx___xx____xxxxxx.Default)
                        ___x__x_x_x__xx_xxx_x__x.__x_x_xxx__x___xxx__xxxx(start, 
                            currentName.Length, ___x_x_xx___xxxxxxx_x_, out updated);
                    // Target values Left and Default both skip the call that takes the target
                    // name.
                    if (target != _xx_x_xxx___xx____xxxxxx.Left &&
                        target != _xx_x_xxx___xx____xxxxxx.Default)
                        ___x__x_x_x__xx_xxx_x__x._x_xxxx____x____x_x___(start,
                            targetName, ___x_x_xx___xxxxxxx_x_, out updated, out var inserted, false);
                    ___x__x_x_x__xx_xxx_x__x._xx____x__x_x__x_xxxx(___x_x_xx___xxxxxxx_x_, 
                        __xxxxxxxx__xxxx__x_x__("", "Qï\x001Eç" + "R" + "¯" + "\x0019" + "Á" + "×" + "ñ"));
                }

                return;
            }
            // Each entry holds a table id and the two values later passed to the switch as row and
            // column.
            var cells = new List<_xx__x_x___xx_xxxxxxx_x_>();
            // Only these four actions use the whole selection; all other actions act on the single
            // cell at position.
            if (action == _x________x_x_x_x____.___x_x_xxx_____x____xx_x ||
                action == _x________x_x_x_x____._x______xxxx__x____xxxxx ||
                action == _x________x_x_x_x____._x_x__x__xxx____xx_x___ ||
                action == _x________x_x_x_x____.__x______xxx_xxxxxx_x_x_)
            {
                _______xxxx_x_x____x___.______x___xx_x__xxxxxx_(_______xxxx_x_x____x___.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__,
                    _______xxxx_x_x____x___.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_, out var firstCol, out var firstRow, out var lastCol, out var lastRow);
                // A first column of -1 is taken to mean no selection range, so only the cell at
                // position is used.
                if (firstCol == -1)
                {
                    cells.Add(_x_____xxx___x_xx__x_x(position, tableInfo));
                }
                else
                {
                    for (int row = firstRow; row <= lastRow; row++)
                    {
                        for (var col = firstCol; col <= lastCol; col++)
                        {
                            // Bounds columns are one-based here as well, so the cell gets col - 1.
                            var index = col - 1;
                            var cell = new _xx__x_x___xx_xxxxxxx_x_(index, row, _______xxxx_x_x____x___.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_);
                            cells.Add(cell);
                        }
                    }
                }
            }
            else
            {
                cells.Add(_x_____xxx___x_xx__x_x(position, tableInfo));
            }
            // The cells are handled inside the callback for the table found above.
            _x___x___xxx_x_x__x_x_xx.__xx_xx_x__x_x__x_x___xx(_______xxxx_x_x____x___,
                ________xxx_x_____xx____,
                tableInfo._xxxxx_x__xx__xxx_x_x__,
                table =>
                {
                    // For this action the cells run from the highest value of the property passed
                    // as row down to the lowest.
                    if (action == _x________x_x_x_x____.___x_x_xxx_____x____xx_x)
                        cells = cells.OrderByDescending(cell => cell._x__xx_x__x_xx____x_x_).ToList();
                    // For this action the cells run from the highest value of the property passed
                    // as column down to the lowest.
                    if (action == _x________x_x_x_x____._x_x__x__xxx____xx_x___)
                        cells = cells.OrderByDescending(cell => cell._xxx___x_x_xx___xx_xx_).ToList();
                    foreach (var cell in cells)
                    {
                        _xx______x__xx__x______(action, table, cell._x__xx_x__x_xx____x_x_, cell._xxx___x_x_xx___xx_xx_, argument);
                    }
                }
            );
        }

        /// <summary>
        /// Maps one action to one call on the table. Actions not listed do nothing, and the
        /// whole-table action handled earlier never reaches here.
        /// </summary>
        private void _xx______x__xx__x______(_x________x_x_x_x____ action, _x___x___xxx_x_x__x_x_xx table, int row, int column, object argument)
        {
            switch (action)
            {
                // This pair calls the same table method: one at row with false, the other at row +
                // 1 with true.
                case _x________x_x_x_x____._xxx_xx____xxxxx__x___x_:
                    table.____xxxxx_xx_xx___xxx__x(row, false);
                    break;
                case _x________x_x_x_x____.__x_x_x__________xxxx__x:
                    table.____xxxxx_xx_xx___xxx__x(row + 1, true);
                    break;
                case _x________x_x_x_x____._x__xxx_x_xxx___xx_xx_:
                    table._x__xxx_xxxxxx_xxx_xxxx_(row);
                    break;
                // This pair is the column counterpart: column with false, or column + 1 with true.
                case _x________x_x_x_x____.___xx_x_x___x_xxx_x__x_x:
                    table.___xxxx______x__x_xx____(column, false);
                    break;
                case _x________x_x_x_x____._x__x_x__xx__x__x__xxx_x:
                    table.___xxxx______x__x_xx____(column + 1, true);
                    break;
                case _x________x_x_x_x____.__xx_xx____xxx_x_xxxxx:
                    table._xx__x____xxx_x_xxx__x(column);
                    break;
                // These four cases call the row and column methods with offsets -1 and 1.
                case _x________x_x_x_x____._x_x__xx_xxx_x__xxxx__xx:
                    table._xxx_xx_x__xx_x_xx_x___x(row, -1);
                    break;
                case _x________x_x_x_x____.__x____x__xxx_x_xxx__xxx:
                    table._xxx_xx_x__xx_x_xx_x___x(row,  1);
                    break;
                case _x________x_x_x_x____.__x_xxxx__xxx_xxx_x_xx__:
                    table.____xx_xxx__x____x__x__x(column, -1);
                    break;
                case _x________x_x_x_x____.__x_xxx_x_x__x__xxx_x__x:
                    table.____xx_xxx__x____x__x__x(column,  1);
                    break;

                // These four per-cell cases pass both row and column to the table.
                case _x________x_x_x_x____._x______xxxx__x____xxxxx:
                    table._xx_x_xx___xxx__xx_xx__(row, column);
                    break;
                case _x________x_x_x_x____.___x_x_xxx_____x____xx_x:
                    table._x_x_xxxxxxxx_xxx__x_(row, column);
                    break;
                case _x________x_x_x_x____.__x______xxx_xxxxxx_x_x_:
                    table._x__x_xxx__x_x_xx_xx_xx(row, column);
                    break;
                case _x________x_x_x_x____._x_x__x__xxx____xx_x___:
                    table._xxx___xx_xxxxxxx_x__x_(row, column);
                    break;

                // In these two cases argument must hold a _xx_x_xxx___xx____xxxxxx value; one
                // applies it to a row, the other to a column.
                case _x________x_x_x_x____._xx_x_xx__xx__x_x___xxx_:
                    table._x_xxx_x_xx__xxxxxxxx(row, (_xx_x_xxx___xx____xxxxxx)argument);
                    return;
                case _x________x_x_x_x____._x_xxx___xxxxx__x__xx_xx:
                    table._xx_xx_xxx_x__xxx__xx_xx(column, (_xx_x_xxx___xx____xxxxxx)argument);
                    return;

                // This action always throws, with the action name added to the message.
                case _x________x_x_x_x____.__x__x_x__xx_xxxxx_x__xx:
                    throw new Exception(__xxxxxxxx__xxxx__x_x__("6" + "\x0004" + "\x0010" + "\x001A" + "\x0013" + "ã" + "\x00AD" + "à" + "ô" + "\x0082" + "Ì" + "È" + "Ò" + "\x00DD" + "°" + "¸" + "¶" +
                                                                            "ú" + "\x0095" + "\x0089" + "\x008D" + "\x009A" + "\x0098" + "%" + "i" + "w" + "s" + "U" + "\b" + "L" + "Y" + "P" + ")" + "*" + "<" + "=" + "@" + "J" + "N" + "!" + "\x001D" +
                                                                            "á" + "æ" + "ô" + "Ý" + "û" + "Ï" + "Ù" + "÷" + "Ô" + "¯" + "¤" + "±" + "¹" + "º" + "ß" + "Ì",
                                                                            "J" + "V" + "\x001B" + "§" + "\x008A" + "î" + "y" + "¬" + "\x001B") + $"{action}");
            }
        }
    }
}
