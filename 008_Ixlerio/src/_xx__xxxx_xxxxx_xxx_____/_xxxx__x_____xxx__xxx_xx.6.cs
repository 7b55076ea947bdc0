/*
 * Lays out and draws a vertical run of document rows inside a rectangle, starting at the row that
 * the top edge maps to. It stops at the bottom edge, the line count, a row limit, a cell that
 * overflows or a cell that stops the pass. Each row's cell groups are measured cell by cell and
 * their text runs are placed left to right. Style spans and block spans are flushed whenever they
 * change, and table rows also get cell backgrounds and editing handles. All work runs under the
 * document's SyncRoot lock, and the first row, last row and next-row fit reported back let the
 * caller continue in the next rectangle.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
    public partial class _xxxx__x_____xxx__xxx_xx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Returns the y reached by the rows laid out. A rowLimit of -1 means no limit, since row
        /// starts at a non-negative index and never equals -1; any other value stops the loop
        /// before that row. With clipToBounds the bottom is pulled in, and cells outside bounds are
        /// skipped or end the pass. Without it, a top margin shifts the start upward and extends
        /// the bottom by the same amount.
        /// </summary>
        private float LayoutRows(SKRect bounds, bool clipToBounds, bool splitTallRows, bool retryOnBadBreak, out int firstRow, out int lastRow, out bool? nextRowFits, int rowLimit)
        {
            // The lock keeps the row count, line text and blocks consistent for the whole pass.
            // The retry at the end calls this method again while the lock is held, which a C# lock
            // allows on the same thread.
            lock (___x_xxx___xxx_x_x___x__.SyncRoot)
            {
                // When this flag is off, nothing is laid out: both rows are 0, the next row is
                // reported to fit, and bounds.Top is returned unchanged.
                if (!_xxx_____xxx_____x_xx__x)
                {
                    firstRow = 0;
                    lastRow = 0;
                    nextRowFits = true;
                    return bounds.Top;
                }

                var topMargin = !clipToBounds ? MarkdownLayoutMetrics._x_x__x_xxxx_xxx____xxx : 0f;
                // The lookup receives the top edge shifted up by the offset field and the margin,
                // and returns the starting row plus an offset. After topMargin is subtracted,
                // bounds.Top plus that offset is where the first row is drawn, so it can start
                // above the visible top.
                firstRow = __xx__x_xxxxx__x__xx__._xx__x___x_xxxxx_x_x__x_(bounds.Top - _xx_xx_x___xxxx_xxxx_xx - topMargin, out var rowOffset, true);
                var row = firstRow;
                rowOffset -= topMargin;
                var y = bounds.Top + rowOffset;
                _x_x_x_xxxx____x_x_x____._x____x___x_x_xx__x_xx();
                _x__xx___xxxxx_xx_____x_._x_xxxxx__x__x_xxx_x_x_x();
                // The open style span runs from styleStartY. It is closed only when a column's
                // first cell changes style or level, and once more after the loop ends.
                var currentStyle = LineType.Normal;
                var currentLevel = 0;
                var styleStartY = y;
                // The open block span runs from groupStartY. It is closed when a row with cells
                // belongs to another block, and finally at bounds.Bottom.
                var currentGroup = ___x_xxx___xxx_x_x___x__.GetLineBlock(firstRow);
                var groupStartY = bounds.Top;
                // With clipping, the bottom moves up by a field, so a cell must end that far above
                // bounds.Bottom. Without clipping, it moves down by topMargin to match the shift
                // applied at the top.
                var bottomAdjust = clipToBounds ? -__x________xxx__x_xxx_ : topMargin;
                var bottom = bounds.Bottom + bottomAdjust;
                var overflowed = false;
                // lastStyle holds the style of the last drawn cell that lacks the flag tested
                // below. lastGoodRow is the last row where such a cell passed the style test, and
                // -1 means none did; the retry at the end depends on both.
                var lastStyle = LineType.Unknown;
                var lastGoodRow = -1;
                _xxx__x___xx_x_xx____xx.___x_____xxxx___x__xx_xx();
                _xxx__x___xx_x_xx____xx.__x_xx_x_xx__x__x_xx___(bounds);
                _xxx__x___xx_x_xx____xx.___xx_xx___x__xxx_x_(bounds);
                var stopped = false;
                float rowBottom;
                // Each pass places one row, and the increment moves y to rowBottom, the lowest
                // column end of that row. A break skips the increment, so row stays on the row
                // being handled and lastRow later names it.
                for (; y < bottom && row < ___x_xxx___xxx_x_x___x__.LineCount && row != rowLimit && !overflowed && !stopped; y = rowBottom, row++)
                {
                    _xxx__x___xx_x_xx____xx._x_x_xxx_x_xx__x_____xx_(row);
                    var splitPart = -1;
                    // For a row with several parts, part heights are summed from y, and
                    // fittingParts counts the parts that end at or above bottom. Example: five
                    // parts of 20 each, y 450 and bottom 530 give ends 470, 490, 510, 530 and 550,
                    // so four fit. That is all but one with at least four parts, so splitPart
                    // becomes 4. With three parts and two fitting, or with only one fitting, the
                    // row waits for the next rectangle. Any other partial count, including none
                    // fitting, draws the whole row.
                    if (splitTallRows)
                    {
                        var rowInfo = __xx__x_xxxxx__x__xx__._x__xx_x_x__xx_____xxxx(row);
                        var partCount = rowInfo._x_x______xx_xx_____x___;
                        if (partCount > 1)
                        {
                            var partY = y;
                            var fittingParts = 0;
                            for (var part = 0; part < partCount; part++)
                            {
                                partY += rowInfo._xxx_xxx__xxxxxxxxxxx_x_(part);
                                if (partY > bottom)
                                {
                                    break;
                                }

                                fittingParts = part + 1;
                            }

                            if (fittingParts < partCount)
                            {
                                if (fittingParts == 1)
                                {
                                    break;
                                }

                                if (fittingParts == partCount - 1)
                                {
                                    if (partCount < 4)
                                    {
                                        break;
                                    }

                                    splitPart = partCount - 1;
                                }
                            }
                        }
                    }

                    // The cell groups are copied into lists so they can be indexed and counted
                    // repeatedly. Each inner list serves as a column, and the read of cells[0]
                    // below requires every list to be non-empty.
                    var cellGroups = __xx__x_xxxxx__x__xx__._x_xxx_xxx_xx_x_xxxxxxxx(row, false);
                    var columns = new List<List<____x_x_xxx__xx_xxxx_x_>>();
                    foreach (var cellGroup in cellGroups)
                    {
                        var groupCells = new List<____x_x_xxx__xx_xxxx_x_>();
                        foreach (var cell in cellGroup)
                        {
                            groupCells.Add(cell);
                        }

                        columns.Add(groupCells);
                    }

                    rowBottom = y;
                    // When this flag is on, every cell of the row is passed to the method together
                    // with the row, in column order.
                    if (_x_____xxxx_xxx_xxx____)
                    {
                        var allCells = new List<____x_x_xxx__xx_xxxx_x_>();
                        foreach (var columnCells in columns)
                        {
                            foreach (var cell in columnCells)
                            {
                                allCells.Add(cell);
                            }
                        }

                        _xxx__x____x__xxx_x__x(allCells, row);
                    }

                    var group = ___x_xxx___xxx_x_x___x__.GetLineBlock(row);
                    // A block change is recognized only on a row that has cells. The block that
                    // ends spans from groupStartY to this row's top.
                    if (group != currentGroup && columns.Count > 0)
                    {
                        __x__xxx_xxxxxxxx_xx_x_(currentGroup, groupStartY, y);
                        currentGroup = group;
                        groupStartY = y;
                    }

                    var splitReached = false;
                    for (var columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                    {
                        var cells = columns[columnIndex];
                        var cellY = y;
                        // These calls happen only on the row that holds the field's Start line.
                        // They apply only to cells whose range contains that position, meaning
                        // start <= Start <= end.
                        if (___xx_xxx_xx_x_xx_x_x__x.Start.Line == row)
                        {
                            if (__xxx___x_xx__x_x_x___x_ && _xx_____x_x______x_x_x != null)
                            {
                                foreach (var cell in cells)
                                {
                                    if (cell.___xxxx__xxx_x_x___x_xxx <= ___xx_xxx_xx_x_xx_x_x__x.Start && cell.__x_x__xxxxxxxxx_xx_xx_ >= ___xx_xxx_xx_x_xx_x_x__x.Start)
                                    {
                                        cell.__x_x_____x_xxx____xxxx(_xx_____x_x______x_x_x, ___xx_xxx_xx_x_xx_x_x__x);
                                    }
                                }
                            }

                            if (_____xx__x_x_xx__x__x___ != null && ___x_xxx___xxx_x_x___x__.__xx_xxx____x_xx__xxxx_(row))
                            {
                                foreach (var cell in cells)
                                {
                                    if (cell.___xxxx__xxx_x_x___x_xxx <= ___xx_xxx_xx_x_xx_x_x__x.Start && cell.__x_x__xxxxxxxxx_xx_xx_ >= ___xx_xxx_xx_x_xx_x_x__x.Start)
                                    {
                                        cell._____xx_xxxx_xxxxxxx_x(_____xx__x_x_xx__x__x___, ___xx_xxx_xx_x_xx_x_x__x, true);
                                    }
                                }
                            }
                        }

                        var style = cells[0].___xxxx__xx_x_x_x_x___x;
                        var level = cells[0]._x_______xxx_xx_x_xxx__x;
                        // Style and level come from the first cell of each column. A change closes
                        // the previous span at this column's top, cellY, which still equals y
                        // here.
                        if (style != currentStyle || currentLevel != level)
                        {
                            __x___xx_x_____x__xx__x_(currentStyle, currentLevel, styleStartY, cellY);
                            currentStyle = style;
                            currentLevel = level;
                            styleStartY = cellY;
                        }

                        for (var cellIndex = 0; cellIndex < cells.Count; cellIndex++)
                        {
                            // splitPart stays -1 unless a split was chosen above. When set, the
                            // cells from that index onward are not drawn in any column, and
                            // splitReached is passed on to the table drawing.
                            if (cellIndex == splitPart)
                            {
                                splitReached = true;
                                break;
                            }

                            var cell = cells[cellIndex];
                            if (clipToBounds)
                            {
                                // In clip mode, each cell receives the bounds height truncated to
                                // an int before it is measured; for example, 612.7 becomes 612.
                                cell.____x__xxx___x_x_x__x_x = (int)bounds.Height;
                            }

                            var cellHeight = cell.______xxx_xx_x_x___xxx_x(___x_xxx___xxx_x_x___x__);
                            cellY += cellHeight;
                            var skip = false;
                            if (clipToBounds)
                            {
                                // A cell that crosses bottom is backed out of cellY, which ends
                                // this column. Through overflowed, it also ends the row loop after
                                // this row; rowBottom still takes cellY without that cell.
                                if (cellY > bottom)
                                {
                                    cellY -= cellHeight;
                                    overflowed = true;
                                    break;
                                }

                                // A cell that starts above bounds.Top is measured but not drawn,
                                // so a partly scrolled first row keeps its full height.
                                if (cellY - cellHeight < bounds.Top)
                                {
                                    skip = true;
                                }
                                else if (cell._x__x_xxx__x_xx_____xxxx)
                                {
                                    // A cell inside bounds that carries this flag is not drawn. y
                                    // moves down by its height so the returned y counts it, and
                                    // both loops end after this column.
                                    stopped = true;
                                    skip = true;
                                    y += cellHeight;
                                }
                            }

                            if (!skip)
                            {
                                // Cells carrying this flag leave lastStyle and lastGoodRow
                                // untouched. For other cells, the style is recorded, and the row
                                // counts as good when the style test returns false.
                                if (!cell._xx_xx_xxx__x___x__xx_x)
                                {
                                    lastStyle = cell.___xxxx__xx_x_x_x_x___x;
                                    if (!____x__x__xxxx__x__x_x(cell.___xxxx__xx_x_x_x_x___x))
                                    {
                                        lastGoodRow = row;
                                    }
                                }

                                // Runs start at the cell's x. Every run gets the same y: cellY
                                // minus a cell field plus the baseline offset. After each run, x
                                // advances by the placed width, and that placed run is handed to
                                // the next one.
                                var x = __x_xx_xx_x____x_xx____x.__xx__xxxx__x_________x_(cell, true);
                                var baselineOffset = cell._xx_x_xxxx_xx_x_x_xx_x_(__xx_xx___xx_x__xx__x_x_._xxxx_x_xx__x____x____);
                                ______x__x_x__x_xxxx_x_x.__x_xxxxx_x____xx_xxxx__ previousRun = null;
                                // ToList takes the whole run sequence before any run is placed.
                                foreach (var run in cell._____x_xxxxxxxx__x_xx_().ToList())
                                {
                                    var runY = cellY - cell._xx_xxxx_xx_x___xxx____ + baselineOffset;
                                    var placedRun = _x_x_x_xxxx____x_x_x____.____x__x__xx_xxxxx__xxx_(run, x, runY, cell, previousRun);
                                    _xxx__x___xx_x_xx____xx._x____xx_xxxxxx__x_xxxx(run, placedRun._____xxx_xxx_x___xxx__x_, __x__xxx_________x__x_xx);
                                    x += placedRun._x_xxxxxx__xx_x___xx_xx;
                                    previousRun = placedRun;
                                }

                                var isSelected = __xx_xx___xx_x__xx__x_x_._xxx_______xxx____xx____(cell.___xxxx__xxx_x_x___x_xxx.Line);
                                // Only flagged cells can get a mark. The mark is drawn when the
                                // line is selected, or when the field is on and the document test
                                // passes for the line, because && binds tighter than ||.
                                if (cell._xxxxx___x__xx_xx____x)
                                {
                                    if (isSelected || ___xx_x_x_x_xx_x_xxxx__x && ___x_xxx___xxx_x_x___x__.__x_x__x__xxxxxxxxx__x_x(cell.___xxxx__xxx_x_x___x_xxx.Line))
                                    {
                                        var markRect = _xxxxx____xx_xx____xxxx(cell.___xxxx__xxx_x_x___x_xxx.Line);
                                        _xxx__x___xx_x_xx____xx._xx___xx_xxxxx_xx__xxxx(cell.___xxxx__xxx_x_x___x_xxx.Line, markRect, isSelected);
                                    }
                                }
                            }
                        }

                        // Breaking here skips the rowBottom update, so the stopped column does not
                        // extend the row.
                        if (stopped)
                        {
                            break;
                        }

                        // The tallest column decides where the next row starts. For example,
                        // columns ending at 480 and 510 put the next row at 510.
                        rowBottom = Math.Max(cellY, rowBottom);
                    }

                    if (stopped)
                    {
                        break;
                    }

                    if (___x_xxx___xxx_x_x___x__.IsTableLine(row) && columns.Count > 0)
                    {
                        var table = __xx__x_xxxxx__x__xx__.__x_xxx_x_x____xx_____x(row);
                        if (table != null)
                        {
                            var tableStyle = table._xxxx__xxxxxxxx_____xxx_();
                            // tableLeft is the first cell's x, taken from the position method with
                            // false, minus a padding field. cellX then walks right by each
                            // column's width.
                            var tableLeft = __x_xx_xx_x____x_xx____x.__xx__xxxx__x_________x_(columns[0][0], false) - ___xxx_xxx__x_xx_xx_xxxx;
                            var cellX = tableLeft;
                            for (var tableColumn = 0; tableColumn < columns.Count; tableColumn++)
                            {
                                var columnWidth = table._xx___x_xxx______x_xx(tableColumn);
                                // Only interior entries get a background. The first and last
                                // entries are skipped, although cellX still advances by their
                                // widths.
                                if (tableColumn != 0 && tableColumn != columns.Count - 1)
                                {
                                    var cellRect = new SKRect(cellX, y, cellX + columnWidth, rowBottom);
                                    var fill = tableStyle._x__xx_x_x____x_x__xxxx;
                                    var border = tableStyle._____x___x__x___xx_x___x;
                                    // Later assignments win, so the precedence is: base values,
                                    // then alternating rows at even offsets from StartLine, then
                                    // column 1, then the header row. Example: on the header row in
                                    // column 1, with every value set, both the fill and the border
                                    // come from the header values.
                                    if ((row - table.StartLine) % 2 == 0 && tableStyle._x_xx_x__xxx_xx_xx_x__xx.HasValue)
                                    {
                                        fill = tableStyle._x_xx_x__xxx_xx_xx_x__xx;
                                    }

                                    if (tableColumn == 1 && tableStyle._x_x____xxxx_xx__xxxx_.HasValue)
                                    {
                                        fill = tableStyle._x_x____xxxx_xx__xxxx_;
                                    }

                                    if (tableColumn == 1 && tableStyle.__x_xxxx__x______xx__x__.HasValue)
                                    {
                                        border = tableStyle.__x_xxxx__x______xx__x__;
                                    }

                                    if (row == table.StartLine && tableStyle.__x__x__xxx__xxx_xxx_xx.HasValue)
                                    {
                                        fill = tableStyle.__x__x__xxx__xxx_xxx_xx;
                                    }

                                    if (row == table.StartLine && tableStyle._x_____x____xx___xx_x_.HasValue)
                                    {
                                        border = tableStyle._x_____x____xx___xx_x_;
                                    }

                                    // overflowed | splitReached tells the cell drawing whether
                                    // this row was cut at the bottom.
                                    _x__xx___xxxxx_xx_____x_._xxx__x__xxxx_x_x__xx__x(cellRect, table._x___xxx_xx__x____x_xxxx(row), tableColumn, ___x_xxx___xxx_x_x___x__._x___xx__x_xxxxxxxx_x__x(row, true), overflowed | splitReached, fill, border);
                                }

                                cellX += columnWidth;
                            }

                            // Handles are added only when the setting is off and the table's start
                            // line passes the check. separators holds the text offsets of the cell
                            // boundaries in this row.
                            if (!___x_xx_xxx__xx__xx__._x____x__x_xx_____xx___x && __xx_xx___xx_x__xx__x_x_._xx_x_xxx_x_xxxx__xx_(table.StartLine))
                            {
                                cellX = tableLeft;
                                var separators = _x__xx__xx__x_x___xx_x_x.MarkdownLineParser.GetCellOffsets(___x_xxx___xxx_x_x___x__.GetLineText(row), false).ToList();
                                for (var tableColumn = 0; tableColumn < table.ColumnCount; tableColumn++)
                                {
                                    var columnWidth = table._xx___x_xxx______x_xx(tableColumn);
                                    var cellRef = new _x__xx__xx__x_x___xx_x_x._x_x__x_xxxx_xxxx____xx(tableColumn, row - table.StartLine, table.StartLine);
                                    var isLastTableRow = row == table.EndLine;
                                    var isLastColumn = tableColumn == table.ColumnCount - 1;
                                    // A handle size of 5 fixes the offsets used below: corner and
                                    // row handles sit 2.5 left of the column edge, and handles
                                    // above or below a row sit 10 away.
                                    var handleSize = 5f;
                                    var rowHeight = _xx__x_x_xxx_x__x_xx_x_(row)._xx_xxxx______x_x___xx;
                                    _x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ target;
                                    // On the header row, column 0 gets a corner handle above the
                                    // row's top-left, targeting the start of the row.
                                    if (tableColumn == 0 && row == table.StartLine)
                                    {
                                        target = new(row, 0);
                                        var hovered = _xxx__x__x_x_xx_____xxx?._x_x___x_____x_xxxx_xx_ == cellRef && _xxx__x__x_x_xx_____xxx?.___xx_x__x_xx__x_x_x_x_x == __x___x_x_xx_x_xx_x_xx__._x__x_x_xx___x__x_x__x__;
                                        var handleX = cellX - handleSize / 2f;
                                        var handleY = y - handleSize * 2f;
                                        _xxx__x___xx_x_xx____xx.__x_xx___x__x_xxxx_x__x_(handleX, handleY, cellRef, target, true, hovered || MarkdownParserSettings._xx____xx____x__x___xx_x, __x___x_x_xx_x_xx_x_xx__._x__x_x_xx___x__x_x__x__);
                                    }

                                    // Every interior column gets a handle on its right edge at the
                                    // row's top, targeting the start of the row.
                                    if (tableColumn > 0 && tableColumn < table.ColumnCount - 1)
                                    {
                                        target = new(row, 0);
                                        var hovered = _xxx__x__x_x_xx_____xxx?._x_x___x_____x_xxxx_xx_ == cellRef && _xxx__x__x_x_xx_____xxx?.___xx_x__x_xx__x_x_x_x_x == __x___x_x_xx_x_xx_x_xx__._xxxxx_x_xxxx_xxxx_xx_x;
                                        _xxx__x___xx_x_xx____xx.__x_xx___x__x_xxxx_x__x_(cellX + columnWidth, y, cellRef, target, true, hovered || MarkdownParserSettings._xx____xx____x__x___xx_x, __x___x_x_xx_x_xx_x_xx__._xxxxx_x_xxxx_xxxx_xx_x);
                                    }

                                    // This covers column 0 on every row, and the header row for
                                    // every column except the last. A column handle sits 10 above
                                    // the column's center, with its target taken from the method.
                                    // A row handle sits at the left edge, halfway down the row,
                                    // targeting separators[1]; for example, y 100 and rowHeight 24
                                    // give handleY 112.
                                    if (tableColumn == 0 || row == table.StartLine && !isLastColumn)
                                    {
                                        var isColumnHandle = tableColumn != 0;
                                        float handleX;
                                        float handleY;
                                        if (isColumnHandle)
                                        {
                                            handleX = cellX + columnWidth / 2f;
                                            handleY = y - handleSize * 2f;
                                            target = _x___xxxx_xx_xx_xxx_x_(cellRef._xx__x_xx_xx__xxxx__xx_, row, table, false);
                                        }
                                        else
                                        {
                                            handleX = cellX - handleSize / 2f;
                                            handleY = y + rowHeight / 2f;
                                            target = new(row, separators[cellRef._xx__x_xx_xx__xxxx__xx_ + 1]);
                                        }

                                        // A handle is drawn only when it has a target other than
                                        // None.
                                        if (target != _x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____.None)
                                        {
                                            var hovered = _xxx__x__x_x_xx_____xxx?._x_x___x_____x_xxxx_xx_ == cellRef && _xxx__x__x_x_xx_____xxx?.___xx_x__x_xx__x_x_x_x_x == __x___x_x_xx_x_xx_x_xx__.__x_x____xxxx_xx__xxx;
                                            _xxx__x___xx_x_xx____xx.__x_xx___x__x_xxxx_x__x_(handleX, handleY, cellRef, target, isColumnHandle, hovered || MarkdownParserSettings._xx____xx____x__x___xx_x, __x___x_x_xx_x_xx_x_xx__.__x_x____xxxx_xx__xxx);
                                        }
                                    }
                                    else
                                    {
                                        // This branch handles non-first columns on body rows, plus
                                        // the last column on the header row.
                                        var hovered = _xxx__x__x_x_xx_____xxx?._x_x___x_____x_xxxx_xx_ == cellRef && _xxx__x__x_x_xx_____xxx?.___xx_x__x_xx__x_x_x_x_x == __x___x_x_xx_x_xx_x_xx__.____x__x_____x_xxxx_____;
                                        if (isLastColumn)
                                        {
                                            // The last column gets a handle 10 to the right of
                                            // cellX at the row's top, targeting the second-to-last
                                            // separator offset.
                                            var handleX = cellX + handleSize * 2f;
                                            target = new(row, separators[separators.Count - 2]);
                                            _xxx__x___xx_x_xx____xx.__x_xx___x__x_xxxx_x__x_(handleX, y, cellRef, target, false, hovered || MarkdownParserSettings._xx____xx____x__x___xx_x, __x___x_x_xx_x_xx_x_xx__.____x__x_____x_xxxx_____);
                                            if (isLastTableRow)
                                            {
                                                // On the last table row, cellRef moves one row past
                                                // the table so hover can match it. A handle at the
                                                // row's bottom is drawn only when the next row is
                                                // not a table line. A third handle sits 10 lower and
                                                // refers to the previous column; it targets the last
                                                // non-zero offset of the first full-width row and is
                                                // drawn only when such a row exists.
                                                cellRef = new _x__xx__xx__x_x___xx_x_x._x_x__x_xxxx_xxxx____xx(cellRef._xx__x_xx_xx__xxxx__xx_, cellRef._xxxxx______xxxxx_x_x_x + 1, table.StartLine);
                                                hovered = _xxx__x__x_x_xx_____xxx?._x_x___x_____x_xxxx_xx_ == cellRef;
                                                var handleY = y + rowHeight;
                                                var nextRow = row + 1;
                                                if (!___x_xxx___xxx_x_x___x__._x___xx__x_xxxxxxxx_x__x(nextRow, false))
                                                {
                                                    target = new(nextRow, 0);
                                                    _xxx__x___xx_x_xx____xx.__x_xx___x__x_xxxx_x__x_(handleX, handleY, cellRef, target, false, hovered, __x___x_x_xx_x_xx_x_xx__.____x__x_____x_xxxx_____);
                                                    cellRef = new _x__xx__xx__x_x___xx_x_x._x_x__x_xxxx_xxxx____xx(cellRef._xx__x_xx_xx__xxxx__xx_ - 1, cellRef._xxxxx______xxxxx_x_x_x, table.StartLine);
                                                    hovered = _xxx__x__x_x_xx_____xxx?._x_x___x_____x_xxxx_xx_ == cellRef;
                                                    handleY = y + rowHeight + handleSize * 2f;
                                                    var fullWidthRow = FindFullWidthRow(table);
                                                    if (fullWidthRow != -1)
                                                    {
                                                        var lastSeparator = _x__xx__xx__x_x___xx_x_x.MarkdownLineParser.GetCellOffsets(___x_xxx___xxx_x_x___x__.GetLineText(fullWidthRow), false).ToList().Last(separator => separator != 0);
                                                        target = new(fullWidthRow, lastSeparator);
                                                        _xxx__x___xx_x_xx____xx.__x_xx___x__x_xxxx_x__x_(cellX, handleY, cellRef, target, true, hovered, __x___x_x_xx_x_xx_x_xx__.____x__x_____x_xxxx_____);
                                                    }
                                                }
                                            }
                                        }
                                        else if (isLastTableRow)
                                        {
                                            // On the last table row, interior columns get a handle
                                            // 10 below the row's bottom, drawn only when the
                                            // method called with true returns a target.
                                            var handleY = y + rowHeight + handleSize * 2f;
                                            target = _x___xxxx_xx_xx_xxx_x_(cellRef._xx__x_xx_xx__xxxx__xx_, row, table, true);
                                            if (target != _x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____.None)
                                            {
                                                _xxx__x___xx_x_xx____xx.__x_xx___x__x_xxxx_x__x_(cellX, handleY, cellRef, target, true, hovered || MarkdownParserSettings._xx____xx____x__x___xx_x, __x___x_x_xx_x_xx_x_xx__.____x__x_____x_xxxx_____);
                                            }
                                        }
                                    }

                                    cellX += columnWidth;
                                }
                            }
                        }
                        else
                        {
                            // When the table lookup returns null, a message with the row number
                            // appended is passed to the reporting call along with a numeric code.
                            __x_x______x_xx_x_xxxx__.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_________xx_x_x__x__x__x("TIT]\\R$j%9=\n\u0008T\u0012ìïÿ·ÿÑ\u008CßÓ¯\u00ADï", "") + $"{row}", Array.Empty<object>()), 2452);
                        }
                    }
                }

                // The final flushes close the block span at bounds.Bottom and the style span at
                // the y reached.
                __x__xxx_xxxxxxxx_xx_x_(currentGroup, groupStartY, bounds.Bottom);
                __x___xx_x_____x__xx__x_(currentStyle, currentLevel, styleStartY, y);
                // row is the first row the loop did not finish, clamped to the last line and to
                // rowLimit - 1. Example: with 40 lines and the loop running to the end, row 40
                // becomes 39; with rowLimit 12, the result is at most 11.
                lastRow = row;
                lastRow = Math.Min(lastRow, ___x_xxx___xxx_x_x___x__.LineCount - 1);
                if (rowLimit != -1)
                {
                    lastRow = Math.Min(lastRow, rowLimit - 1);
                }

                // There is no fit answer (null) when lastRow has no info. Otherwise the answer is
                // true when y plus that row's height stays at or above bottom; for example, y 500
                // and height 30 against bottom 520 gives false.
                var lastRowInfo = __xx__x_xxxxx__x__xx__._x__xx_x_x__xx_____xxxx(lastRow);
                if (lastRowInfo == null)
                {
                    nextRowFits = null;
                }
                else
                {
                    var nextRowBottom = y + lastRowInfo._xx_xxxx______x_x___xx;
                    nextRowFits = bottom >= nextRowBottom;
                }

                // The single & evaluates both sides. A retry is considered when the last drawn
                // style fails the test. With no good row, a message is reported and y is returned.
                // Otherwise the whole layout is redone with the limit just past lastGoodRow, and
                // its results replace these; for example, lastGoodRow 17 lays out rows up to 17.
                if (____x__x__xxxx__x__x_x(lastStyle) & retryOnBadBreak)
                {
                    if (lastGoodRow == -1)
                    {
                        __x_x______x_xx_x_xxxx__._xxxxx_xxxx___x__xxx__(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_________xx_x_x__x__x__x("", "·\u008D\u0085,å\u0013WÒk[ï\n«["), Array.Empty<object>()), 2490);
                    }
                    else
                    {
                        var newRowLimit = lastGoodRow + 1;
                        __x_x______x_xx_x_xxxx__._xxxxx_xxxx___x__xxx__(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_________xx_x_x__x__x__x("çÌ\u00A0º¶´\u0095\u0081\u0081\u0091Ýj~cr@F\u000F^X%/7+@\u0005\u0017U\u0019íîøöø\u0086ÝÕÜ§é±£þ\u0089\u0083\u0094\u0093ah|7rLBV\u001A/=\"48\u0016K", "W\u0015gão\u0008`") + $"{newRowLimit}", Array.Empty<object>()), 2494);
                        return LayoutRows(bounds, clipToBounds, splitTallRows, retryOnBadBreak, out firstRow, out lastRow, out nextRowFits, newRowLimit);
                    }
                }

                return y;
            }
        }

        /// <summary>
        /// Scans the table's rows from top to bottom and returns the first row whose text gives
        /// exactly one more cell offset than ColumnCount; for example, four offsets match three
        /// columns. Returns -1 when no row matches, and the caller draws no handle in that case.
        /// </summary>
        private int FindFullWidthRow(__xxx___xxx_xx______x table)
        {
            for (var row = table.StartLine; row <= table.EndLine; row++)
            {
                if (_x__xx__xx__x_x___xx_x_x.MarkdownLineParser.GetCellOffsets(___x_xxx___xxx_x_x___x__.GetLineText(row), false).Count() - 1 == table.ColumnCount)
                {
                    return row;
                }
            }

            return -1;
        }
    }
}
