/*
 * Loads the text lines of one matrix block from the organizer's text buffer into a dictionary of
 * cell strings keyed by column and row. Callers then reshape the grid: insert, delete, move and
 * swap cells, rows and columns, and set alignment prefixes. Commit rebuilds the text and writes it
 * over the original range in one replacement. The static Edit runs the required order: a call on
 * the buffer, construction with markSelection true, the callback, Commit, then a second call on
 * the buffer. Caret and anchor markers are written into the buffer text before the cells load, so
 * they travel with the cell contents and let Commit restore the selection. Row and column counts
 * are cached and refreshed only by UpdateSize; the structural methods call it themselves, but
 * SetCell, ClearCell and PlaceCaret do not.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;

namespace Ixlerio._xxx_x__xxx___x___x_xxx
{
    /// <summary>
    /// Handles math inside a 2D grid
    /// </summary>
    class MatrixEditor
    {
        // The matrix being edited
        private readonly Ixlerio.__xxxxx__x______x____xx.___xxx__x________x__xx_x _matrix;
        // The organizer that holds the document of the matrix
        private readonly Ixlerio.IIxlerioOrganizer _organizer;
        // Cached width and height of the grid
        private int _columnCount;
        /// <summary>
        /// UpdateSize derives both counts from the largest column and row in the stored keys, so
        /// they can exceed the number of cells actually stored.
        /// </summary>
        private int _rowCount;
        // Whether the edit can still be written back
        private bool _isOpen;
        // Start and end of the matrix text
        private readonly __xx___xxxx____x_x_xx_x_ _startPosition;
        /// <summary>
        /// Taken after the constructor has inserted the markers, so its column also counts the
        /// marker text on the last line.
        /// </summary>
        private readonly __xx___xxxx____x_x_xx_x_ _endPosition;
        // Alignment of the whole matrix
        private readonly ____x_xxxxxx___x__xxxx _alignment;
        // Per-column settings of the matrix
        private readonly _xxx_xx__xxxxx__xxx___x_ _columnSettings;
        // Text access of the document
        private _xx_____xxxxxxx__x_xxx TextBuffer
        {
            // Each read goes through the organizer rather than a cached reference.
            get { return _organizer._xx_x_x__xxx_x___xxx_x__; }
        }

        private __x__x___x_xxxxx_xxx__x_ Document
        {
            get
            {
                return _organizer._x_x__xxxxxxx_x__xx__x__;
            }
        }

        public int ColumnCount
        {
            get
            {
                return _columnCount;
            }
        }

        public int RowCount
        {
            get
            {
                return _rowCount;
            }
        }

        /// <summary>
        /// Set once at the end of construction, after the markers were inserted and the cells
        /// loaded. It is false when the caret marker fell into a part of a line that LoadCells
        /// drops.
        /// </summary>
        public bool HadCaretMarker { get; internal set; }

        public bool HasCaretMarker
        {
            get
            {
                // Checks every stored cell, so the cost grows with the cell count; cells removed
                // with ClearCell are not seen.
                foreach (string cell in _cells.Values)
                {
                    if (cell.Contains(_xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        internal static void Edit(Ixlerio.IIxlerioOrganizer organizer, Ixlerio.__xxxxx__x______x____xx._xx___xxx_____xx____xxx_ source, int lineIndex,
            Action<MatrixEditor> edit)
        {
            // Resolves the matrix at lineIndex from source, then follows the same sequence as the
            // other overload.
            Edit(organizer, source.____xx__xxxxx__x______xx(lineIndex), lineIndex, edit);
        }

        internal static void Edit(Ixlerio.IIxlerioOrganizer organizer, Ixlerio.__xxxxx__x______x____xx.___xxx__x________x__xx_x matrix, int lineIndex,
            Action<MatrixEditor> edit)
        {
            // Paired with the buffer call after Commit. That second call runs only if the callback
            // and Commit return normally, because an exception from either skips it.
            organizer._xx_x_x__xxx_x___xxx_x__._______x______x_____xx__(organizer._x_x__xxxxxxx_x__xx__x__, Unscramble("JDZIYO)\n1-\t\u0008\0", "\"'Üói\u001C\u0090"), false);
            // markSelection true inserts the selection markers and opens the editor, which Commit
            // requires.
            MatrixEditor editor = new MatrixEditor(lineIndex, organizer, matrix, true);
            edit.Invoke(editor);
            editor.Commit();
            organizer._xx_x_x__xxx_x___xxx_x__.__xx_xx__x_xxxx_xxxx___(organizer._x_x__xxxxxxx_x__xx__x__, Unscramble("", "ò^¤ÔLÞ4TÇ"));
        }

        // Text of each cell
        private Dictionary<_x__x__xx___x___x_xxxx_x, string> _cells = new Dictionary<_x__x__xx___x___x_xxxx_x, string>();

        internal MatrixEditor(int lineIndex, Ixlerio.IIxlerioOrganizer organizer, Ixlerio.__xxxxx__x______x____xx.___xxx__x________x__xx_x matrix, bool markSelection)
        {
            _organizer = organizer;
            // Construction fails with InvalidOperationException, carrying lineIndex in the
            // message, when the buffer check on the line fails; no field but _organizer is set by
            // then.
            if (!TextBuffer.__x_____x__x_x_xxxx_x_xx(lineIndex))
            {
                throw new InvalidOperationException(Unscramble("¦¸\u0082\u008B\u008B¹\u0093cbqxLkG[Yc", "\u009A¡Y=L®\u009A[") + lineIndex + Unscramble("s3\u0012H\u0001\u0019\t¤âü¹Á\u0087ÚÔÞ¯¯", "ª[³\u0099"));
            }

            _matrix = matrix;
            _columnSettings = matrix._x_x_x_______xxxx__x_xx_();

            // The alignment of the whole matrix comes from the text of its first line, which is
            // the same line used for _startPosition and as row 0 in LoadCells.
            _alignment = _x_x_x__xxxx_xx__x_x____._x_x____xx__xxx_xxx__xxx(
                TextBuffer.__x_xxxx_xx_xxx__x_x___(
                    matrix.__xx___xxx___xx__xxxxxx), out string headerText);

            // The markers must go into the buffer before _endPosition is measured and before
            // LoadCells. Otherwise they would not end up inside the cell strings or inside the
            // replaced range.
            if (markSelection)
            {
                // Mark the selection inside the matrix text
                if (Document._xx_x_xx____xx_____x__x_ != Document._x__xxxxx_xxxxxxx_xx)
                {
                    // With a real selection, the anchor marker goes at one document position and
                    // the caret marker at the other. Each is inserted only when the matrix method
                    // returns something other than -1 for that position.
                    if (matrix._x___xxx_xx____x__x____x(Document._x__xxxxx_xxxxxxx_xx) != -1)
                    {
                        TextBuffer.__x_xxxx____x__x__xx__x_(
                            Document._x__xxxxx_xxxxxxx_xx,
                            _xx_____xxxxxxx__x_xxx.___xxxx_xx____x_xxx_xxx, organizer._x_x__xxxxxxx_x__xx__x__, out _, out _, false);
                    }
                    if (matrix._x___xxx_xx____x__x____x(Document._xx_x_xx____xx_____x__x_) != -1)
                    {
                        TextBuffer.__x_xxxx____x__x__xx__x_(
                            Document._xx_x_xx____xx_____x__x_,
                            _xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx, Document, out _, out _, false);
                    }
                }
                else
                {
                    // With no selection, both markers go together at the single position, caret
                    // first, so Commit gets equal caret and anchor offsets.
                    if (matrix._x___xxx_xx____x__x____x(Document._xx_x_xx____xx_____x__x_) != -1)
                    {
                        TextBuffer.__x_xxxx____x__x__xx__x_(
                            Document._xx_x_xx____xx_____x__x_,
                            _xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx + _xx_____xxxxxxx__x_xxx.___xxxx_xx____x_xxx_xxx,
                            organizer._x_x__xxxxxxx_x__xx__x__, out _, out _, false);
                    }
                }
            }

            _startPosition = new __xx___xxxx____x_x_xx_x_(
                matrix.__xx___xxx___xx__xxxxxx, 0);

            _endPosition = new __xx___xxxx____x_x_xx_x_(
                matrix.__x__x___x_xxx_x_xx_x_,
                TextBuffer.__x_xxxx_xx_xxx__x_x___(matrix.__x__x___x_xxx_x_xx_x_).Length);
            LoadCells();

            // HasCaretMarker scans the freshly loaded cells, so this records the state before any
            // edit.
            HadCaretMarker = HasCaretMarker;

            // An editor built with markSelection false has no markers and cannot be committed.
            _isOpen = markSelection;
        }

        // Make a dictionary index
        private _x__x__xx___x___x_xxxx_x CellKey(
            int column,
            int row
        ) => new _x__x__xx___x___x_xxxx_x(
            column, row, _matrix.__xx___xxx___xx__xxxxxx);

        // Set a cell's custom string
        internal void SetCell(int column, int row, string value)
        {
            // A null value removes the cell
            if (value == null)
            {
                // Null means "no cell", which is distinct from an empty string. BuildText writes a
                // stored empty string but may skip a missing cell.
                ClearCell(column, row);
                return;
            }
            // The counts are not updated here; the caller must call UpdateSize if the key lies
            // outside the current grid.
            _cells[CellKey(column, row)]
                = value;
        }

        // Clear a cell, remove its custom value
        internal void ClearCell(int column, int row)
        {
            // The key includes the matrix start line, which is constant for one editor, so only
            // column and row select the entry.
            if (_cells.ContainsKey(CellKey(column, row)))
            {
                _cells.Remove(CellKey(column, row));
            }
        }

        // Get the text of a cell
        internal string GetCell(int column, int row)
        {
            if (_cells.ContainsKey(CellKey(column, row)))
            {
                return _cells[CellKey(column, row)];
            }
            // Missing cells read as null, never as an empty string.
            return null;
        }

        // Returns if every cell of the first row is empty
        internal bool IsEmpty
        {
            get
            {
                // Only row 0 is examined, and only up to the cached column count.
                for (int column = 0; column < ColumnCount; column++)
                {
                    string text = GetCell(column, 0);
                    if (!string.IsNullOrEmpty(text))
                    {
                        // The alignment prefix is removed first, so a cell holding only a prefix
                        // still counts as empty.
                        _x_x_x__xxxx_xx__x_x____._x_x____xx__xxx_xxx__xxx(text, out text);
                        if (text.Length > 0)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        // Put the caret marker at the start of a cell
        internal void PlaceCaret(int column, int row)
        {
            // A missing cell reads as null, and string concatenation with null yields just the
            // marker. This creates the cell without updating the grid size.
            string text = GetCell(column, row);
            // Markers already in other cells stay; Commit uses only the first caret marker it
            // finds in the built text.
            SetCell(column, row, _xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx + text);
        }



        // Recalculate the size from the cells
        internal void UpdateSize()
        {
            // No cells, the grid is empty
            if (_cells.Keys.Count == 0)
            {
                _columnCount = 0;
                _rowCount = 0;
                return;
            }

            // Example: keys at (0,0) and (3,1) give 4 columns and 2 rows, even though only two
            // cells exist.
            _columnCount = _cells.Keys.Max(key => key._xx__xx_x_xxx_xxx_xx) + 1;
            _rowCount = _cells.Keys.Max(key => key.___x_xxx__x_x______x_xx) + 1;
        }

        private void LoadCells()
        {
            // Both the start and end lines are included; each line becomes one row, counted from
            // the start line.
            for (int line = _matrix.__xx___xxx___xx__xxxxxx;
                 line <= _matrix.__x__x___x_xxx_x_xx_x_; line++)
            {
                // Each line of the matrix is a row
                int row = line - _matrix.__xx___xxx___xx__xxxxxx;
                // The first and last parts of each split line are dropped. With four parts, parts
                // 1 and 2 become columns 0 and 1. A line with fewer than three parts adds no cells
                // to its row.
                string[] cells = _x_x_x__xxxx_xx__x_x____.__x_____xx_xxxx___xx___x(TextBuffer.__x_xxxx_xx_xxx__x_x___(line), false);
                for (int index = 1; index < cells.Length - 1; index++)
                {
                    SetCell(index - 1, row, cells[index]);
                }
            }

            // The counts come from the loaded keys, so a trailing line without cells adds no row.
            UpdateSize();
        }

        private string BuildText()
        {
            StringBuilder text = new StringBuilder();
            // Append pre-text
            if (_alignment != ____x_xxxxxx___x__xxxx.Default)
            {
                // The whole-matrix alignment prefix goes once, before the first row, and only when
                // it is not Default.
                text.Append(_x_x_x__xxxx_xx__x_x____.__x__x_x__xx___xxx_xxx_(_alignment));
            }
            for (int row = 0; row < _rowCount; row++)
            {
                StringBuilder line = new StringBuilder();
                for (int column = 0; column < _columnCount; column++)
                {
                    // The row's leading text is appended before any cell is checked, so a row
                    // whose cells are all missing still gets it.
                    if (column == 0)
                    {
                        line.Append(Unscramble("\u001A", "ÜÈ5\u008Bæ¢\""));
                    }
                    string cell = GetCell(column, row);
                    // Basic whitespace handler, it leaves out the content of
                    // empty middle cells
                    if (cell == null)
                    {
                        // Looks ahead for any stored cell further right in this row.
                        int next = column + 1;
                        for (; next < _columnCount; next++)
                        {
                            if (GetCell(next, row) != null)
                            {
                                break;
                            }
                        }
                        // Example: for cells "a", missing, "b", the row becomes the leading text
                        // plus "a  b ". For "a", missing, missing, it stops after "a ".
                        if (next >= _columnCount)
                        {
                            // End of the row, just exit without appending anything
                            break;
                        }
                    }
                    else
                    {
                        line.Append(cell);
                    }

                    // Add a trailing space
                    line.Append(" ");
                }
                text.Append(line);
                // Only separate rows, no separator after the last one
                if (row < _rowCount - 1)
                {
                    // The row separator is placed between rows only.
                    text.Append(Unscramble("(", "\r\u009EÃ²«îùª£@"));
                }
            }

            return text.ToString();
        }
        // Inserting content into the grid
        internal void InsertColumn(int column, bool copyNeighbour)
        {
            // Move all cells to the right
            for (int current = _columnCount; current >= column; current--)
            {
                for (int row = 0; row < _rowCount; row++)
                {
                    // The loop runs from the old column count down to the insert point, so no cell
                    // is overwritten before it is copied. The final step copies column - 1 into
                    // column, which is the neighbour copy. At column 0 it reads column -1, which
                    // is null, and clears the cell.
                    SetCell(current, row, GetCell(current - 1, row));
                }
                // Column settings are indexed one higher than columns, so the setting for column c
                // sits at c + 1 and is shifted along with the cells.
                _columnSettings._xxxx_xxxx_x_____x_____x(current + 1,
                    _columnSettings.__x__xx_xx_x_x_xxx_xx__x(current));
            }
            if (!copyNeighbour)
            {
                // Fill the new column with empty cells
                for (int row = 0; row < _rowCount; row++)
                {
                    // Stored empty strings keep the new column present in every row, so BuildText
                    // emits it.
                    SetCell(column, row, "");
                }
                // The new column's setting is reset to -1. In the copy case it instead keeps the
                // left neighbour's setting from the last loop step.
                _columnSettings._xxxx_xxxx_x_____x_____x(column + 1, -1);
            }
            else
            {
                // Keep the copied cells, without the markers
                for (int row = 0; row < _rowCount; row++)
                {
                    string cell = GetCell(column, row);
                    // The copy of the left neighbour loses both markers, so each marker still
                    // occurs once. Otherwise Commit could pick up the copy's marker first.
                    if (cell.Contains(_xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx)
                        || cell.Contains(_xx_____xxxxxxx__x_xxx.___xxxx_xx____x_xxx_xxx))
                    {
                        cell = cell.Replace(_xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx, "");
                        cell = cell.Replace(_xx_____xxxxxxx__x_xxx.___xxxx_xx____x_xxx_xxx, "");
                        SetCell(column, row, cell);
                    }
                }
            }

            // Example: with 3 columns, inserting at 1 moves 2 to 3 and 1 to 2, fills 1, and the
            // grid becomes 4 wide.
            UpdateSize();
        }

        // Deleting content from the grid
        internal void DeleteColumn(int column)
        {
            for (int current = column; current < _columnCount - 1; current++)
            {
                for (int row = 0; row < _rowCount; row++)
                {
                    // Each column from the deleted one to the second last takes the cells of its
                    // right neighbour. A marker in the deleted column is lost, and Commit then
                    // sets no selection.
                    SetCell(current, row, GetCell(current + 1, row));
                }
                // The setting offset is the same as in InsertColumn: column current's setting at
                // current + 1 takes the one at current + 2.
                _columnSettings._xxxx_xxxx_x_____x_____x(current + 1,
                    _columnSettings.__x__xx_xx_x_x_xxx_xx__x(current + 2));
            }
            for (int row = 0; row < _rowCount; row++)
            {
                // Clearing rather than emptying the old last column lets UpdateSize shrink the
                // width.
                ClearCell(_columnCount - 1, row);
            }
            // The setting of the vacated last column, at index _columnCount, is reset to -1.
            _columnSettings._xxxx_xxxx_x_____x_____x(_columnCount, -1);

            UpdateSize();
        }

        internal void InsertRow(int row, bool copyNeighbour)
        {
            for (int current = _rowCount; current >= row; current--)
            {
                for (int column = 0; column < _columnCount; column++)
                {
                    // Copies rows downward from the old row count, so the final step copies row -
                    // 1 into row; at row 0 this clears the row. Rows have no settings to shift.
                    SetCell(column, current, GetCell(column, current - 1));
                }
            }
            if (!copyNeighbour)
            {
                for (int column = 0; column < _columnCount; column++)
                {
                    SetCell(column, row, "");
                }
            }
            else
            {
                for (int column = 0; column < _columnCount; column++)
                {
                    // As with columns, the copied row keeps the content of the row above but
                    // without its markers.
                    string cell = GetCell(column, row);
                    if (cell.Contains(_xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx)
                        || cell.Contains(_xx_____xxxxxxx__x_xxx.___xxxx_xx____x_xxx_xxx))
                    {
                        cell = cell.Replace(_xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx, "");
                        cell = cell.Replace(_xx_____xxxxxxx__x_xxx.___xxxx_xx____x_xxx_xxx, "");
                        SetCell(column, row, cell);
                    }
                }
            }

            UpdateSize();
        }

        internal void DeleteRow(int row)
        {
            for (int current = row;
                 current < _rowCount - 1; current++)
            {
                for (int column = 0; column < _columnCount; column++)
                {
                    // Each row from the deleted one to the second last takes the cells of the row
                    // below.
                    SetCell(column, current, GetCell(column, current + 1));
                }
            }
            for (int column = 0; column < _columnCount; column++)
            {
                // Removing the old last row lets UpdateSize drop it from the height.
                ClearCell(column, _rowCount - 1);
            }

            UpdateSize();
        }

        internal void MoveColumn(int column, int offset)
        {
            // A negative offset moves left and a positive one moves right; zero does nothing.
            // Math.Abs throws OverflowException for int.MinValue.
            bool left = offset < 0;
            offset = Math.Abs(offset);

            for (int step = 0; step < offset; step++)
            {
                // Steps are applied one by one without rollback. If a step goes past an edge,
                // ShiftColumn throws after the earlier steps have already moved the column.
                ShiftColumn(column, left);
                if (left)
                {
                    // The index follows the moved column. Example: column 3 with offset -2 swaps 3
                    // with 2, then 2 with 1, and ends at 1.
                    column--;
                }
                else
                {
                    column++;
                }
            }
        }

        internal void MoveRow(int row, int offset)
        {
            bool up = offset < 0;
            offset = Math.Abs(offset);

            for (int step = 0; step < offset; step++)
            {
                // Same stepwise scheme as MoveColumn, with up for negative offsets.
                ShiftRow(row, up);
                if (up)
                {
                    row--;
                }
                else
                {
                    row++;
                }
            }
        }

        private void SwapCells(int firstColumn, int firstRow,
            int secondColumn, int secondRow)
        {
            // Both positions must lie inside the cached grid, otherwise InvalidOperationException
            // is thrown before anything changes.
            if (firstColumn < 0 || firstRow < 0
                || secondColumn < 0 || secondRow < 0)
            {
                throw new InvalidOperationException();
            }
            if (firstColumn >= _columnCount
                || firstRow >= _rowCount
                || secondColumn >= _columnCount
                || secondRow >= _rowCount)
            {
                throw new InvalidOperationException();
            }

            string first = GetCell(firstColumn,
                firstRow);
            // Missing cells swap as missing: SetCell with null removes the target cell.
            SetCell(firstColumn, firstRow,
                GetCell(secondColumn, secondRow));

            SetCell(secondColumn, secondRow,
                first);

            // Horizontal swaps move prefixes with the cells, because a column's alignment travels
            // with the column.
            if (firstRow != secondRow
                && firstColumn == secondColumn)
            {
                // The first row holds the column's alignment, keep it in place
                if (firstRow == 0 || secondRow == 0)
                {
                    // Called after the swap, so row 0 gets back its own prefix with the new
                    // content. Example: row 0 holds prefix P plus "x" and row 2 holds "y". After
                    // the swap, row 0 is "y" and row 2 is P plus "x"; this step turns them into P
                    // plus "y" and "x". Missing cells become empty strings here.
                    SwapAlignment(
                        GetCell(firstColumn,
                            firstRow),
                        GetCell(secondColumn,
                            secondRow),
                        out string newFirst,
                        out string newSecond);
                    SetCell(firstColumn, firstRow, newFirst);
                    SetCell(secondColumn, secondRow, newSecond);
                }
            }
        }

        private void ShiftColumn(int column, bool left)
        {
            if (column < 0 || column >= _columnCount)
            {
                // The column must lie inside the cached width.
                throw new InvalidOperationException(Unscramble("", "m\u0004Å¶") + column + Unscramble("I\u0014\u0018\u001Bö¬ýõÕ\u0088ÊÎÔ·¿", "\u0016¨ö³>ñrUéq"));
            }
            // Moving the first column left or the last column right is refused.
            if ((column == 0 && left)
                || (column == _columnCount - 1
                    && !left))
            {
                throw new InvalidOperationException(Unscramble("J\u007F{kHB\u0013", "") + column + Unscramble("", "K|Ó\"\u0080÷&\u008BÑA£=b") +
                                                    (left ? Unscramble("", "¢\u0004Évú") : Unscramble("\u0008èïçâ", "¤år}\u00ADEØb")));
            }
            int target = left ? column - 1 : column + 1;

            for (int row = 0; row < _rowCount; row++)
            {
                // Every row is swapped at the same column pair. Row 0 is included, so the
                // alignment prefix moves with the column.
                SwapCells(column, row, target, row);
            }

            // The settings for both columns, at column + 1 and target + 1, are exchanged after the
            // cells.
            int sourceSetting = _columnSettings.__x__xx_xx_x_x_xxx_xx__x(column + 1);
            int targetSetting = _columnSettings.__x__xx_xx_x_x_xxx_xx__x(target + 1);

            _columnSettings._xxxx_xxxx_x_____x_____x(column + 1, targetSetting);
            _columnSettings._xxxx_xxxx_x_____x_____x(target + 1, sourceSetting);
        }

        private void ShiftRow(int row, bool up)
        {
            // The row must lie inside the cached height, and it cannot move past the top or bottom
            // edge.
            if (row < 0 || row >= _rowCount)
            {
                throw new InvalidOperationException("Column " + row + Unscramble("\u000CWU$;o82\u0010K\u0017\u0001éôú", ""));
            }
            if ((row == 0 && up)
                || (row == _rowCount - 1
                    && !up))
            {
                throw new InvalidOperationException(Unscramble("Vde9", "\raÏÅs") + row + Unscramble("Ñ\u009Bai`zh\u0003HT\u0018R);1?B", "1\u008Ex¹©zÅø÷U") +
                                                     (up ? Unscramble("\u0015\u0017", "6Ë\nT\u0096ý¡*\u0083°Qô\u0014") : Unscramble("H\\M/", "õciií\u0006")));
            }
            int target = up ?
                row - 1 : row + 1;

            for (int column = 0; column < _columnCount; column++)
            {
                // Swapping with row 0 makes SwapCells keep each column's prefix in row 0.
                SwapCells(column, row, column, target);
            }
        }

        internal void MoveCellLeft(int column, int row)
        {
            // Bounds are checked by SwapCells, so moving out of the grid throws; for example,
            // MoveCellLeft at column 0 targets column -1.
            SwapCells(column, row,
                column - 1, row);
        }

        internal void MoveCellRight(int column, int row)
        {
            SwapCells(column, row,
                column + 1, row);
        }

        internal void MoveCellUp(int column, int row)
        {
            SwapCells(column, row,
                column, row - 1);
        }

        internal void MoveCellDown(int column, int row)
        {
            SwapCells(column, row,
                column, row + 1);
        }

        private void SwapAlignment(string first,
            string second, out string newFirst,
            out string newSecond)
        {
            // Missing cells are treated as empty, so the results are never null.
            if (first == null)
            {
                first = "";
            }
            if (second == null)
            {
                second = "";
            }

            string firstPrefix, firstContent;
            firstPrefix = _x_x_x__xxxx_xx__x_x____.__x__x_x__xx___xxx_xxx_(SplitAlignment(
                first, out firstContent));
            string secondPrefix, secondContent;
            secondPrefix = _x_x_x__xxxx_xx__x_x____.__x__x_x__xx___xxx_xxx_(SplitAlignment(second, out secondContent));
            // Each cell's content is kept, and the two prefixes are exchanged.
            newFirst = secondPrefix + firstContent;
            newSecond = firstPrefix + secondContent;
        }

        internal void SetColumnAlignment(int column, ____x_xxxxxx___x__xxxx alignment)
        {
            // The prefix is computed once and reused for row 0 below.
            string prefix = _x_x_x__xxxx_xx__x_x____.__x__x_x__xx___xxx_xxx_(alignment);
            for (int row = 0; row < _rowCount; row++)
            {
                string cell = GetCell(column, row);
                if (cell != null)
                {
                    // Prefixes are stripped from every present cell in the column, so per-cell
                    // alignments in it are dropped; SplitAlignment keeps any markers.
                    SplitAlignment(cell, out string content);
                    SetCell(column, row, content);
                }
            }
            SplitAlignment(GetCell(column, 0), out string firstContent);
            // Left is written as a bare row 0, so no prefix means Left for the column.
            if (alignment == ____x_xxxxxx___x__xxxx.Left)
            {
                SetCell(column,
                    0,
                    firstContent);
            }
            else
            {
                SetCell(column,
                    0,
                    prefix + firstContent);
            }
        }

        internal void SetRowAlignment(int row, ____x_xxxxxx___x__xxxx alignment)
        {
            _x_x_x__xxxx_xx__x_x____.__x__x_x__xx___xxx_xxx_(alignment);
            // Delegates to SetCellAlignment for each column within the cached width; row 0 of a
            // column also sets that column's alignment.
            for (int column = 0; column < _columnCount; column++)
            {
                SetCellAlignment(column, row, alignment);
            }
        }

        internal void SetCellAlignment(int column, int row, ____x_xxxxxx___x__xxxx alignment)
        {
            // The column alignment is read from row 0, and a missing cell or Default both count as
            // Left.
            string firstCell = GetCell(column, 0);
            ____x_xxxxxx___x__xxxx columnAlignment = ____x_xxxxxx___x__xxxx.Left;
            if (firstCell != null)
            {
                columnAlignment = SplitAlignment(firstCell, out _);
                if (columnAlignment == ____x_xxxxxx___x__xxxx.Default)
                {
                    columnAlignment = ____x_xxxxxx___x__xxxx.Left;
                }
            }
            // A cell that already has an explicit alignment different from the column's needs no
            // change.
            if (SplitAlignment(GetCell(column, row),
                out string content) == alignment && columnAlignment != alignment)
            {
                // The cell already has the wanted alignment, nothing to do
                return;
            }
            // Bare content is written for a non-header cell that matches its column, since it
            // inherits, and for row 0 set to Left. Example: in a Center column, setting row 2 to
            // Center strips its prefix, while setting it to Left adds the Left prefix.
            if ((alignment == columnAlignment && (row != 0
                                        || columnAlignment == ____x_xxxxxx___x__xxxx.Left))
                || (row == 0 && alignment == ____x_xxxxxx___x__xxxx.Left))
            {
                SetCell(column, row, content);
                return;
            }
            string prefix = _x_x_x__xxxx_xx__x_x____.__x__x_x__xx___xxx_xxx_(alignment);
            SetCell(column, row, prefix + content);
        }

        public static ____x_xxxxxx___x__xxxx SplitAlignment(string text,
            out string content)
        {
            // text must be non-null, since Contains is called on it first.
            int caretIndex = 0;
            int anchorIndex = 0;
            bool hasCaret = false;
            bool hasAnchor = false;
            // The markers are removed before the prefix is parsed so they cannot disturb it.
            // Replace removes every occurrence, but only the index of the first one is kept.
            if (text.Contains(_xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx))
            {
                caretIndex = text.IndexOf(_xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx);
                text = text.Replace(_xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx, "");
                hasCaret = true;
            }
            if (text.Contains(_xx_____xxxxxxx__x_xxx.___xxxx_xx____x_xxx_xxx))
            {
                anchorIndex = text.IndexOf(_xx_____xxxxxxx__x_xxx.___xxxx_xx____x_xxx_xxx);
                text = text.Replace(_xx_____xxxxxxx__x_xxx.___xxxx_xx____x_xxx_xxx, "");
                hasAnchor = true;
            }
            // The out value is the text after the prefix; prefix.Length is used below to shift the
            // marker positions.
            ____x_xxxxxx___x__xxxx alignment = _x_x_x__xxxx_xx__x_x____._x_x____xx__xxx_xxx__xxx(text, out string rest);
            string prefix = _x_x_x__xxxx_xx__x_x____.__x__x_x__xx___xxx_xxx_(alignment);
            // Make the marker indexes relative to the text after the prefix
            caretIndex = caretIndex <= prefix.Length ? 0 : caretIndex - prefix.Length;
            // Example: with a 2-character prefix and the caret at index 3, the caret lands at 1 in
            // the rest. A marker inside or right after the prefix moves to 0.
            anchorIndex = anchorIndex <= prefix.Length ? 0 : anchorIndex - prefix.Length;

            // Insert these backwards so they don't affect each other's indexes
            if (hasAnchor)
            {
                // The anchor is reinserted first. Its index was measured with the caret already
                // removed, while the caret's index still counts the anchor.
                rest = rest.Insert(anchorIndex, _xx_____xxxxxxx__x_xxx.___xxxx_xx____x_xxx_xxx);
            }
            if (hasCaret)
            {
                rest = rest.Insert(caretIndex, _xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx);
            }

            content = rest;

            return alignment;
        }

        // Write the cells back into the document
        internal void Commit()
        {
            // Only an open edit can be written back
            if (!_isOpen)
            {
                // Only an editor built with markSelection true can commit, and only once, because
                // the end of this method closes it.
                throw new InvalidOperationException();
            }

            string text = BuildText();

            // Only the first occurrence of each marker is removed. The anchor index is taken after
            // the caret is removed, so both offsets refer to the text as it is written.
            int caret = text.IndexOf(_xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx);
            if (caret != -1)
            {
                text = text.Substring(0, caret) + text.Substring(caret + _xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx.Length);
            }
            int anchor = text.IndexOf(_xx_____xxxxxxx__x_xxx.___xxxx_xx____x_xxx_xxx);
            if (anchor != -1)
            {
                text = text.Substring(0, anchor) + text.Substring(anchor + _xx_____xxxxxxx__x_xxx.___xxxx_xx____x_xxx_xxx.Length);
            }

            // The whole range from the start of the first line to the end of the last line is
            // replaced by the rebuilt text.
            _organizer.__x_xx_xxxx__xx_xx_x___(text, _startPosition,
                _endPosition, out _, false);

            // With only one marker found, the selection collapses onto it.
            if (anchor != -1 && caret == -1)
            {
                caret = anchor;
            }
            else if (anchor == -1 && caret != -1)
            {
                anchor = caret;
            }

            if (caret != -1)
            {
                // Character offsets in the written text are converted into buffer positions
                // counted from _startPosition.
                __xx___xxxx____x_x_xx_x_ selectionStart = TextBuffer._xx___x_xx___x_x_xxxx_x(_startPosition, caret, true);
                __xx___xxxx____x_x_xx_x_ selectionEnd = TextBuffer._xx___x_xx___x_x_xxxx_x(_startPosition, anchor, true);
                _organizer._xxx__xxxxxx________x_x_(selectionStart, selectionEnd, false);
            }

            // Column settings are written back only when their flag is false.
            if (!_columnSettings.__xxxx_xxx____x______x_)
            {
                _columnSettings.__xxxx__xxxxxx_xxxxxx_x_(_organizer, Document,
                        _matrix.__xx___xxx___xx__xxxxxx);
            }

            _isOpen = false;
        }
        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the first four key characters wrapped to a char, so key must
            // have at least four characters. Indexing throws otherwise.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        	char[] chars = text.ToCharArray();
        	for (int index = 0; index < chars.Length; index++)
        	{
        		// The % binds tighter than ^, so each character is XORed with (seed + 7 * index)
        		// mod 255. Example: with seed 100, the character at index 2 is XORed with 114.
        		// Applying the same key twice restores the input.
        		chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        	}
            // The result has the same length as text, so an empty text gives an empty result.
            return new string(chars);
        }
    }
}
