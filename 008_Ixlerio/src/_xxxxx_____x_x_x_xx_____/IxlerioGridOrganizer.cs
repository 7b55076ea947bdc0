/*
 * Loads a range of document lines into a dictionary of cells keyed by column and row, lets callers
 * rearrange those cells, and writes the whole range back as one text replacement. The static Edit
 * entry points construct a grid in editing mode, hand it to a callback and then call Commit, with
 * two document calls around that work. In editing mode the constructor first writes the
 * selection's marker strings into the document. Those markers are loaded inside cells, move along
 * with cell text during edits, and are found again in the rebuilt text so the selection can be
 * placed after the write. Column operations keep the block's column settings in step, using index
 * column + 1 for each column.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixlerio._x_xx_x____x_x_x_xx__xx;
using System.Linq;

namespace Ixlerio._xxxxx_____x_x_x_xx_____
{
    // Edits a block of lines as a grid of cells
    internal class IxlerioGridOrganizer
    {
        /// <summary>
        /// The block being edited; its start and end line numbers bound the rows LoadCells reads,
        /// and its start line is also part of every cell key.
        /// </summary>
        private readonly _xx___xxxx_x_xx__x__x__x _block;

        private readonly IIxlerioOrganizer _organizer;

        /// <summary>
        /// Fixed replacement range, from column 0 of the block's first line to the end of its last
        /// line. It is measured after the constructor has written any marker strings, so the
        /// replacement in Commit covers them.
        /// </summary>
        private readonly __xxx__xx______x_____ _start;

        private readonly __xxx__xx______x_____ _end;

        /// <summary>
        /// Prefix value parsed from the start of the block's first line; BuildText writes its text
        /// back before the first row unless it is Default.
        /// </summary>
        private readonly _xxx_xx_xxxx_xxx_xxxx_x _prefix;

        /// <summary>
        /// Column settings taken from the block. Entries are read and written at column + 1, which
        /// matches the split part index LoadCells takes each column from (part i becomes column i -
        /// 1). Commit applies them to the document unless their flag `___xx_x______x___xxx_xx` is
        /// set.
        /// </summary>
        private readonly _x_xx_x____x_xxxxxx__xxx _columnSettings;

        /// <summary>
        /// Read through the organizer on every access rather than stored, as is Selection below.
        /// </summary>
        private _x__xx_______x_x______xx Document
        {
            get
            {
                return _organizer.__xxx_x_____xx__xx___x_;
            }
        }

        private _xx__xx_x__x__xx_xx___xx Selection
        {
            get
            {
                return _organizer.___xxxx_x_x___x___xx;
            }
        }

        // The number of rows and columns in the grid
        private int _columnCount;

        public int ColumnCount
        {
            get
            {
                return _columnCount;
            }
        }

        private int _rowCount;

        public int RowCount
        {
            get
            {
                return _rowCount;
            }
        }

        /// <summary>
        /// Set by the constructor to whether any loaded cell held the first marker, before callers
        /// make changes; ContainsCursor reflects the cells as they are now.
        /// </summary>
        public bool HadCursor
        {
            get;
            internal set;
        }

        /// <summary>
        /// True only for grids built with editing set; Commit requires it and clears it, so a grid
        /// can be committed at most once.
        /// </summary>
        private bool _isEditing;

        public bool ContainsCursor
        {
            get {
                // Checks only for `_x__xx_______x_x______xx._x_xxxxx___xx___x___x___`, the marker
                // the constructor writes at `___xxxxxx___x___xx__x_x_`; a cell holding only the
                // other marker does not count.
                foreach (var value in _cells.Values) {
                    if (value.Contains(_x__xx_______x_x______xx._x_xxxxx___xx___x___x___)) {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Looks up the block that contains the line through `___xx__xxxx__x_xx____xx_` and
        /// continues with the overload below.
        /// </summary>
        internal static void Edit(   IIxlerioOrganizer organizer, 
                                                        _x____xx____x__xxx_x_x__ blocks,
                                                        int line, 
                                                        Action<IxlerioGridOrganizer> edit)
        {
            Edit(organizer, blocks.___xx__xxxx__x_xx____xx_(line), 
                                    line, edit);
        }

        /// <summary>
        /// Runs one complete edit. The opening document call comes before the grid is constructed,
        /// so the marker writes done by the constructor and the replacement done by Commit both
        /// fall between it and the closing call. If the callback throws, Commit and the closing
        /// call are skipped.
        /// </summary>
        internal static void Edit(   IIxlerioOrganizer organizer, 
                                                      _xx___xxxx_x_xx__x__x__x block,
                                                        int line, 
                                                        Action<IxlerioGridOrganizer> edit)
        {
            var document = organizer.__xxx_x_____xx__xx___x_;
            document.____xxx________x___xxxxx(organizer.___xxxx_x_x___x___xx, 
                                                             Decode("", "\u0080s!È\u008A"),
                                                             false);
            // Passing true makes the constructor write the selection markers and is what lets
            // Commit run.
            var grid = new IxlerioGridOrganizer(  line,
                                                        organizer,
                                                         block,
                                                         true);
            edit(grid);
            // Commit must follow the callback; it is the step that writes the rebuilt text and
            // places the selection.
            grid.Commit();
            document._xx_x_x__x_x__x___x__xx(organizer.___xxxx_x_x___x___xx, 
                                                             Decode("LFXWWM+\u000C7/\u000B\u0006\u001E", ""));
        }

        // The cells of the grid
        private Dictionary<__x__xxx_xx_x__x______xx, string> _cells = new Dictionary<__x__xxx_xx_x__x______xx, string>();

        /// <summary>
        /// Order matters here: markers are written before _start and _end are taken and before
        /// LoadCells runs, so the cells and the replacement range both include them. With editing
        /// false the document is only read.
        /// </summary>
        internal IxlerioGridOrganizer(int line,  IIxlerioOrganizer organizer, 
                                                _xx___xxxx_x_xx__x__x__x block, bool editing)
        {
            _organizer = organizer;
            // Validate the line, we want to fail on impossible grid definitions
            if (! Document._xxx_x__x__x______x_xx_(line)) {
                // Throws when Document's `_xxx_x__x__x______x_xx_` check rejects the line, before
                // any field other than _organizer is set.
                throw new InvalidOperationException(Decode("\u000C\u001Eäáñ×ÍÎÙÔß©\u0080º´\u0084È", "Ôqö;\u0086qw\t") + string.Format("{0}", line) + Decode("<JY\u0011VP2m=5B\u0008P\u0003\u001Fçàö", ""));
            }

            _block = block;
            _columnSettings = block._xx_x_xx_x____xx__xxx_();
            // Parses the block's first line text for its prefix value.
            _prefix = _________x_xx_xx_x____x_.__x___xxx_x___xxxx_x_x__(Document._xx_____xxx_x_x_x_x____x(block._x_xx___xx_____x____xx), out string firstLine);
            if (editing) {
                bool firstResult, secondResult;
                // A non-empty selection has two different positions. Each one that lies inside the
                // block (`_xxxxx___x_x_xx___x__x` returns something other than -1) gets its own
                // marker written at it, the second position before the first. An empty selection
                // is handled in the else branch.
                if (Selection.___xxxxxx___x___xx__x_x_ != Selection.__x_x_xxx_x_xxx__x_x_) {
                    if (block._xxxxx___x_x_xx___x__x(Selection.__x_x_xxx_x_xxx__x_x_) != -1) {
                        Document._x___x_x____x____x_xx___(Selection.__x_x_xxx_x_xxx__x_x_,
                                                                        _x__xx_______x_x______xx.___xx_xx_xxx_xx___x__x_,
                                                                        organizer.___xxxx_x_x___x___xx,
                                                                        out firstResult, out secondResult, false
                                                                        );
                    }
                    if (block._xxxxx___x_x_xx___x__x(Selection.___xxxxxx___x___xx__x_x_) != -1) {
                        Document._x___x_x____x____x_xx___(Selection.___xxxxxx___x___xx__x_x_,
                                                                        _x__xx_______x_x______xx._x_xxxxx___xx___x___x___,
                                                                        Selection,
                                                                        out secondResult, out firstResult, false
                                                                        );
                    }
                } else {
                    // For an empty selection both markers are written together at that one
                    // position, first marker then second. Commit later finds the same offset for
                    // both and passes that position twice.
                    if (block._xxxxx___x_x_xx___x__x(Selection.___xxxxxx___x___xx__x_x_) != -1) {
                        Document._x___x_x____x____x_xx___(Selection.___xxxxxx___x___xx__x_x_,
                                                                        _x__xx_______x_x______xx._x_xxxxx___xx___x___x___ +
                                                                        _x__xx_______x_x______xx.___xx_xx_xxx_xx___x__x_,
                                                                        organizer.___xxxx_x_x___x___xx,
                                                                        out firstResult, out secondResult, false
                                                                        );
                    }
                }
            }
            // Captured after the markers were written, so the end column includes their length.
            _start = new __xxx__xx______x_____(block._x_xx___xx_____x____xx, 0);
            _end = new __xxx__xx______x_____(block._xxx_x__xxx_xxx_xxx_____, Document._xx_____xxx_x_x_x_x____x(block._xxx_x__xxx_xxx_xxx_____).Length);
            LoadCells();
            // HadCursor is fixed here; later edits only change ContainsCursor.
            HadCursor = ContainsCursor;
            _isEditing = editing;
        }

        /// <summary>
        /// Keys also carry the block's start line, so every key of this grid shares that value and
        /// only column and row vary.
        /// </summary>
        private __x__xxx_xx_x__x______xx CreateKey(int column, int row)
        {
            return new __x__xxx_xx_x__x______xx(column, row, _block._x_xx___xx_____x____xx);
        }

        /// <summary>
        /// A null value removes the cell instead of storing null, so a null from GetCell always
        /// means there is no cell.
        /// </summary>
        internal void SetCell(int column, int row, string value)
        {
            if (value == null) {
                ClearCell(column, row);
                return;
            }
            _cells[CreateKey(column, row)] = value;
        }

        /// <summary>
        /// Removing a cell can shrink the grid, but only once UpdateSize recomputes ColumnCount and
        /// RowCount from the remaining keys.
        /// </summary>
        internal void ClearCell(int column, int row)
        {
            if (_cells.ContainsKey(CreateKey(column, row))) {
                _cells.Remove(CreateKey(column, row));
            }
        }

        /// <summary>
        /// Returns null for a missing cell, which differs from an empty string: BuildText ends a
        /// row at a trailing run of missing cells but keeps empty ones.
        /// </summary>
        internal string GetCell(int column, int row)
        {
            if (_cells.ContainsKey(CreateKey(column, row))) {
                return _cells[CreateKey(column, row)];
            }
            return null;
        }

        /// <summary>
        /// A cell counts as empty when nothing is left after its leading prefix is parsed off, so a
        /// row-0 cell holding only a prefix does not make the row non-empty.
        /// </summary>
        internal bool IsFirstRowEmpty
        {
            get {
                for (int column = 0; column < ColumnCount; column++) {
                    string text = GetCell(column, 0);
                    if (!string.IsNullOrEmpty(text)) {
                        _________x_xx_xx_x____x_.__x___xxx_x___xxxx_x_x__(text, out text);
                        if (text.Length > 0) {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Prepends the first marker; a missing cell becomes a cell holding only the marker, since
        /// concatenating null yields the marker alone.
        /// </summary>
        internal void PlaceCursor(int column, int row)
        {
            string text = GetCell(column, row);
            SetCell(column, row, _x__xx_______x_x______xx._x_xxxxx___xx___x___x___ + text);
        }

        /// <summary>
        /// The size comes from the highest keys, not from a count: keys (0,0) and (2,1) give 3
        /// columns and 2 rows even though column 1 has no cells. Removing an inner cell therefore
        /// never shrinks it.
        /// </summary>
        internal void UpdateSize()
        {
            if (_cells.Keys.Count == 0) {
                _columnCount = 0;
                _rowCount = 0;
                return;
            }
            _columnCount = _cells.Keys.Max(key => key.__xxxxx___xxxxxx_xxx_x_) + 1;
            _rowCount = _cells.Keys.Max(key => key._xxx___xxx_x__xx_xx_xxx_) + 1;
        }

        /// <summary>
        /// Row numbers are offsets from the block's first line. Only parts between the first and
        /// last split part become cells: a line that splits into 5 parts yields columns 0 to 2, and
        /// one with fewer than 3 parts adds no cells for that row.
        /// </summary>
        private void LoadCells()
        {
            for (int line = _block._x_xx___xx_____x____xx; line <= _block._xxx_x__xxx_xxx_xxx_____; line++) {
                int row = line - _block._x_xx___xx_____x____xx;
                string[] parts = _________x_xx_xx_x____x_.___x_x_x____xxxxxxxx(Document._xx_____xxx_x_x_x_x____x(line), false);
                for (int i = 1; i < parts.Length - 1; i++) {
                    SetCell(i - 1, row, parts[i]);
                }
            }
            UpdateSize();
        }

        /// <summary>
        /// Writes the prefix text, then each row as a decoded opening string followed, for each
        /// cell, by its text and a decoded closing string. A third decoded string goes between rows
        /// but not after the last one.
        /// </summary>
        private string BuildText()
        {
            var sb = new StringBuilder();
            if (_prefix != _xxx_xx_xxxx_xxx_xxxx_x.Default) {
                sb.Append(_________x_xx_xx_x____x_._x__x_xx__xx_xx__xxx_x(_prefix));
            }
            for (int y = 0; y < _rowCount; y++) {
                var row = new StringBuilder();
                for (int x = 0; x < _columnCount; x++) {
                    if (x == 0) {
                        row.Append(Decode("Æ", ""));
                    }
                    string charString = GetCell(x, y);
                    // Missing cells are skipped, the row ends after the last cell that exists
                    if (charString == null) {
                        // Looks ahead for any later cell in this row. If one exists, the missing
                        // cell is written as an empty slot with only the closing string; if none
                        // exists, the row stops here. Example with 4 columns and cells only at 0
                        // and 2: cell 0, closing, closing for the gap, cell 2, closing, then
                        // column 3 ends the row. The opening string is still written when column 0
                        // is missing.
                        int nextX = x + 1;
                        while (nextX < _columnCount) {
                            if (GetCell(nextX, y) != null) {
                                break;
                            }
                            nextX++;
                        }
                        if (nextX >= _columnCount) {
                            break;
                        }
                    } else {
                        row.Append(charString);
                    }
                    row.Append(Decode("Å", "Þ\u0002ucÀ\u0012Ê|"));
                }
                sb.Append(row.ToString());
                if (y < _rowCount - 1) {
                    sb.Append(Decode("Ì", "?Å ¡\u0086\u0001\"äú\u0097åw¿"));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Shifts columns from `column` onward one place right, walking from the far end so no cell
        /// is overwritten before it has been copied. At the last step `column` takes the cells of
        /// column - 1, so with copy set the new column is a duplicate of the column to its left.
        /// </summary>
        internal void InsertColumn(int column, bool copy)
        {
            for (int i = _columnCount; i >= column; i--) {
                for (int j = 0; j < _rowCount; j++) {
                    SetCell(i, j, GetCell(i - 1, j));
                }
                // Settings move with their columns: column i + 1 takes the setting of column i,
                // both stored one index higher.
                _columnSettings.___x___xx_xx__xx_x_x(i + 1, _columnSettings._x__x__x_x___xxxx_xxxx_x(i));
            }

            // A plain insert leaves an empty string in every row and resets the setting to -1; a
            // copy keeps the duplicated cells and setting.
            if (!copy) {
                for (int k = 0; k < _rowCount; k++) {
                    SetCell(column, k, "");
                }
                _columnSettings.___x___xx_xx__xx_x_x(column + 1, -1);
            } else {
                for (int m = 0; m < _rowCount; m++) {
                    string text = GetCell(column, m);

                    // Both markers are removed from the duplicate, so only the original cells
                    // still carry the selection.
                    if (text.Contains(_x__xx_______x_x______xx._x_xxxxx___xx___x___x___) || text.Contains(_x__xx_______x_x______xx.___xx_xx_xxx_xx___x__x_)) {
                        text = text.Replace(_x__xx_______x_x______xx._x_xxxxx___xx___x___x___, "");
                        text = text.Replace(_x__xx_______x_x______xx.___xx_xx_xxx_xx___x__x_, "");
                        SetCell(column, m, text);

                    }
                }
            }
            // Needed because ColumnCount grows only through this recomputation.
            UpdateSize();
        }

        /// <summary>
        /// Moves each column after `column` one place left together with its setting, then clears
        /// the last column and sets its settings entry, at index _columnCount, to -1. Example: with
        /// 4 columns, removing column 1 copies 2 to 1 and 3 to 2, then clears column 3.
        /// </summary>
        internal void RemoveColumn(int column)
        {
            for (int i = column; i < _columnCount - 1; i++) {
                for (int j = 0; j < _rowCount; j++) {
                    SetCell(i, j, GetCell(i + 1, j));
                }
                _columnSettings.___x___xx_xx__xx_x_x(i + 1, _columnSettings._x__x__x_x___xxxx_xxxx_x(i + 2));
            }
            for (int k = 0; k < _rowCount; k++) {
                ClearCell(_columnCount - 1, k);
            }
            _columnSettings.___x___xx_xx__xx_x_x(_columnCount, -1);
            UpdateSize();
        }

        /// <summary>
        /// Works like InsertColumn on rows, without settings: rows are shifted down starting at the
        /// bottom. With copy set, the new row duplicates the row above it minus its markers;
        /// otherwise its cells become empty strings.
        /// </summary>
        internal void InsertRow(int row, bool copy)
        {
            for (int y = _rowCount; y >= row; y--) {
                for (int x = 0; x < _columnCount; x++) {
                    SetCell(x, y, GetCell(x, y - 1));
                }
            }

            if (!copy) {
                for (int n = 0; n < _columnCount; n++) {
                    SetCell(n, row, "");
                }
            } else {
                for (int num2 = 0; num2 < _columnCount; num2++) {
                    string text5 = GetCell(num2, row);

                    if (text5.Contains(_x__xx_______x_x______xx._x_xxxxx___xx___x___x___) || text5.Contains(_x__xx_______x_x______xx.___xx_xx_xxx_xx___x__x_)) {
                        text5 = text5.Replace(_x__xx_______x_x______xx._x_xxxxx___xx___x___x___, "");
                        text5 = text5.Replace(_x__xx_______x_x______xx.___xx_xx_xxx_xx___x__x_, "");
                        SetCell(num2, row, text5);

                    }
                }
            }
            UpdateSize();
        }

        /// <summary>
        /// Moves every row after `row` up by one and clears the last row; UpdateSize then
        /// recomputes RowCount from the cells that remain.
        /// </summary>
        internal void RemoveRow(int row)
        {
            for (int y = row; y < _rowCount - 1; y++) {
                for (int x = 0; x < _columnCount; x++) {
                    SetCell(x, y, GetCell(x, y + 1));
                }
            }
            
            for (int n = 0; n < _columnCount; n++) {
                ClearCell(n, _rowCount - 1);
            }
            UpdateSize();
        }

        /// <summary>
        /// Moves the column one step at a time, following it with the index, so count 2 from column
        /// 1 swaps 1 with 2 and then 2 with 3. A negative count moves toward column 0, and zero
        /// does nothing. If a step would pass an edge it throws, leaving the earlier steps applied.
        /// </summary>
        internal void MoveColumn(int column, int count)
        {
            bool towardsStart = count < 0;
            count = Math.Abs(count);
            for (int i = 0; i < count; i++) {
                MoveColumn(column, towardsStart);

                if (towardsStart) {
                    column--;
                } else {
                    column++;
                }
            }
            
        }


        /// <summary>
        /// Same stepwise scheme as MoveColumn, applied to rows.
        /// </summary>
        internal void MoveRow(int row, int count)
        {
            bool towardsStart = count < 0;
            count = Math.Abs(count);
            for (int i = 0; i < count; i++) {
                MoveRow(row, towardsStart);

                if (towardsStart) {
                    row--;
                }
                else {
                    row++;
                }
            }

        }

        /// <summary>
        /// Both positions must lie inside the current size, otherwise it throws before changing
        /// anything. Missing cells swap as missing, since SetCell with null clears.
        /// </summary>
        private void SwapCells(int firstColumn, int firstRow, int secondColumn, int secondRow)
        {
            if (firstColumn < 0 || firstRow < 0 || secondColumn < 0 || secondRow < 0)
            {
                throw new InvalidOperationException();
            }

            if (firstColumn >= _columnCount || firstRow >= _rowCount || secondColumn >= _columnCount || secondRow >= _rowCount)
            {
                throw new InvalidOperationException();
            }

            string first = GetCell(firstColumn, firstRow);
            SetCell(firstColumn, firstRow, GetCell(secondColumn, secondRow));
            SetCell(secondColumn, secondRow, first);

            // SwapPrefixes runs on the already swapped cells, which puts each prefix back on its
            // original row. Only vertical swaps that touch row 0 do this, so horizontal swaps
            // carry a row-0 prefix along with its content.
            if (firstRow != secondRow && firstColumn == secondColumn)
            {
                // When the first row takes part in the swap, the prefixes stay where they were
                if (firstRow == 0 || secondRow == 0)
                {
                    string newFirst, newSecond;
                    SwapPrefixes(GetCell(firstColumn, firstRow), GetCell(secondColumn, secondRow), out newFirst, out newSecond);
                    SetCell(firstColumn, firstRow, newFirst);
                    SetCell(secondColumn, secondRow, newSecond);
                }
            }
        }

        /// <summary>
        /// Swaps every row of the column with its neighbour, then exchanges their two settings at
        /// index + 1, so cells, row-0 prefixes and settings move together. Throws when the column
        /// is out of range or already at the edge it moves toward.
        /// </summary>
        private void MoveColumn(int column, bool towardsStart)
        {
            if (column < 0 || column >= _columnCount)
            {
                throw new InvalidOperationException(Decode(">ëççôÎ\u0087", "ùÁ\u000B¶,O\u001Fùü\u001C") + string.Format("{0}", column) + Decode("«ööÅÔ\u008EÛÓ·ê´\u00A0¶\u0095\u0099", "ûnq¯Z?"));
            }

            if ((column == 0 && towardsStart) || (column == _columnCount - 1 && !towardsStart))
            {
                throw new InvalidOperationException(Decode("K`zhIE\u0012", "Ñ\u0093è¹ºÒ\u0007N3æÍÂ") + string.Format("{0}", column) + Decode("", "<\u0085Ùøy³\u0002Wñ") + (towardsStart ? Decode("))5.", "") : Decode("tdssV", "")));
            }

            int target = towardsStart ? column - 1 : column + 1;

            for (int j = 0; j < _rowCount; j++)
            {
                SwapCells(column, j, target, j);
            }
            var columnSetting = _columnSettings._x__x__x_x___xxxx_xxxx_x(column + 1);
            var targetSetting = _columnSettings._x__x__x_x___xxxx_xxxx_x(target + 1);

            _columnSettings.___x___xx_xx__xx_x_x(column + 1, targetSetting);
            _columnSettings.___x___xx_xx__xx_x_x(target + 1, columnSetting);
        }

        /// <summary>
        /// Row counterpart without settings. Because each swap goes through SwapCells, moving a row
        /// into or out of row 0 leaves row 0's prefixes in place.
        /// </summary>
        private void MoveRow(int row, bool towardsStart)
        {
            if (row < 0 || row >= _rowCount)
            {
                throw new InvalidOperationException(Decode("Ðæç·", "Ýº\u0006ãá¼°sh¨") + string.Format("{0}", row) + Decode("q<0\u0003\u001ET\u0015íý°òæÌßÇ", "È×t<\u001BÙÄc\u0011Ö\""));
            }

            if ((row == 0 && towardsStart) || (row == _rowCount - 1 && !towardsStart))
            {
                throw new InvalidOperationException(Decode("Bxi\u0005", ")ºÜOH\u009D.`\u0006l.`²-D") + string.Format("{0}", row) + Decode("0t\u007FKB\\Na**v0\u000B\u001D\u0017\u001D\u00A0", "") + (towardsStart ? Decode("0<", "Â\u0090B¯¦ë\u0089?N") : Decode("", "}ÕÎÍê\u001F")));
            }

            int target = towardsStart ? row - 1 : row + 1;

            for (int j = 0; j < _columnCount; j++)
            {
                SwapCells(j, row, j, target);
            }
        }

        /// <summary>
        /// The four neighbour swaps rely on SwapCells for range checks, so swapping column 0 left
        /// or the last row down throws.
        /// </summary>
        internal void SwapWithLeft(int column, int row)
        {
            SwapCells(column, row, column - 1, row);
        }
        internal void SwapWithRight(int column, int row)
        {
            SwapCells(column, row, column + 1, row);
        }

        internal void SwapWithAbove(int column, int row)
        {
            SwapCells(column, row, column, row - 1);
        }

        internal void SwapWithBelow(int column, int row)
        {
            SwapCells(column, row, column, row + 1);
        }

        /// <summary>
        /// Missing cells count as empty text. SplitPrefix keeps the markers in the rest, so the
        /// markers stay with the content rather than moving with the prefix.
        /// </summary>
        private void SwapPrefixes(string first, string second, out string newFirst, out string newSecond)
        {
            if (first == null)
            {
                first = "";
            }

            if (second == null)
            {
                second = "";
            }

            string firstPrefix, firstRest;
            // Each prefix is re-rendered from its parsed value rather than copied as it was
            // written.
            firstPrefix = _________x_xx_xx_x____x_._x__x_xx__xx_xx__xxx_x(SplitPrefix(first, out firstRest));
            string secondPrefix, secondRest;
            secondPrefix = _________x_xx_xx_x____x_._x__x_xx__xx_xx__xxx_x(SplitPrefix(second, out secondRest));
            newFirst = secondPrefix + firstRest;
            newSecond = firstPrefix + secondRest;
        }

        /// <summary>
        /// Removes the prefix from every existing cell of the column, then sets it on row 0 only,
        /// where Left is stored as no prefix text at all.
        /// </summary>
        internal void SetColumnPrefix(int column, _xxx_xx_xxxx_xxx_xxxx_x prefix)
        {
            string prefixText = _________x_xx_xx_x____x_._x__x_xx__xx_xx__xxx_x(prefix);
            for (int i = 0; i < _rowCount; i++) {
                string text2 = GetCell(column, i);
                if (text2 != null) {
                    string stripped;
                    SplitPrefix(text2, out stripped);
                    SetCell(column, i, stripped);
                }
            }
            string rest;
            SplitPrefix(GetCell(column, 0), out rest);
            if (prefix == _xxx_xx_xxxx_xxx_xxxx_x.Left) {
                SetCell(column, 0, rest);
            }
            else {
                SetCell(column, 0, prefixText + rest);
            }
        }

        /// <summary>
        /// The rendered text at the start is discarded; each cell's prefix is decided by
        /// SetCellPrefix against its column's row-0 prefix.
        /// </summary>
        internal void SetRowPrefix(int row, _xxx_xx_xxxx_xxx_xxxx_x prefix)
        {

            _________x_xx_xx_x____x_._x__x_xx__xx_xx__xxx_x(prefix);
            for (int i = 0; i < _columnCount; i++) {
                SetCellPrefix(i, row, prefix);
            }
        }
        /// <summary>
        /// Decides whether a cell needs prefix text relative to its column's prefix in row 0, where
        /// a missing or Default row-0 prefix counts as Left. A body cell whose requested prefix
        /// matches the column's prefix is written bare, as is row 0 set to Left; every other case
        /// writes the rendered prefix before the rest. Example: column prefix Left and row 2 asked
        /// for Left gives row 2 without prefix.
        /// </summary>
        internal void SetCellPrefix(int column, int row, _xxx_xx_xxxx_xxx_xxxx_x prefix)
        {
            string firstCell = GetCell(column, 0);
            _xxx_xx_xxxx_xxx_xxxx_x lastOperation = _xxx_xx_xxxx_xxx_xxxx_x.Left;
            if (firstCell != null)
            {
                lastOperation = SplitPrefix(firstCell, out string firstRest);
                if (lastOperation == _xxx_xx_xxxx_xxx_xxxx_x.Default) {
                    lastOperation = _xxx_xx_xxxx_xxx_xxxx_x.Left;
                }
            }

            // Returns early when the cell already has the requested prefix and that prefix differs
            // from the column's, since the text would not change.
            if (SplitPrefix(GetCell(column, row), out string rest) == prefix && lastOperation != prefix) {
                return;
            }
                if ((prefix == lastOperation && (row != 0 || lastOperation == _xxx_xx_xxxx_xxx_xxxx_x.Left)) || (row == 0 && prefix == _xxx_xx_xxxx_xxx_xxxx_x.Left)) {
                    SetCell(column, row, rest);
                    return;
                }
            string prefixText = _________x_xx_xx_x____x_._x__x_xx__xx_xx__xxx_x(prefix);
                SetCell(column, row, prefixText + rest);
        }
        /// <summary>
        /// Parses the prefix while keeping the two markers out of the way. Their first positions
        /// are noted, all copies are removed, the prefix is parsed, and one copy of each is put
        /// back into the rest, shifted left by the rendered prefix length. A marker inside or right
        /// after the prefix lands at position 0. Example: a prefix of length 2, then "ab", then the
        /// first marker at index 4 gives rest "ab" with the marker at index 2.
        /// </summary>
        public static _xxx_xx_xxxx_xxx_xxxx_x SplitPrefix(string text, out string rest)
        {
            int lArrow = 0;
            int rArrow = 0;
            bool removedLeft = false;
            bool removedRight = false;
            if (text.Contains(_x__xx_______x_x______xx._x_xxxxx___xx___x___x___))
            {
                lArrow = text.IndexOf(_x__xx_______x_x______xx._x_xxxxx___xx___x___x___);
                text = text.Replace(_x__xx_______x_x______xx._x_xxxxx___xx___x___x___, "");
                removedLeft = true;
            }

            // The second marker's index is taken after the first marker is removed. Reinserting
            // the second marker before the first undoes the removals in reverse order, so each
            // index is applied to text in the state it was measured in.
            if (text.Contains(_x__xx_______x_x______xx.___xx_xx_xxx_xx___x__x_))
            {
                rArrow = text.IndexOf(_x__xx_______x_x______xx.___xx_xx_xxx_xx___x__x_);
                text = text.Replace(_x__xx_______x_x______xx.___xx_xx_xxx_xx___x__x_, "");
                removedRight = true;
            }

            var op = _________x_xx_xx_x____x_.__x___xxx_x___xxxx_x_x__(text, out string reduced);
            string arrowText = _________x_xx_xx_x____x_._x__x_xx__xx_xx__xxx_x(op);
            lArrow = lArrow <= arrowText.Length ? 0 : lArrow - arrowText.Length;
            rArrow = rArrow <= arrowText.Length ? 0 : rArrow - arrowText.Length;

            if (removedRight)
            {
                reduced = reduced.Insert(rArrow, _x__xx_______x_x______xx.___xx_xx_xxx_xx___x__x_);
            }

            if (removedLeft)
            {
                reduced = reduced.Insert(lArrow, _x__xx_______x_x______xx._x_xxxxx___xx___x___x___);
            }

            rest = reduced;
            return op;
        }

        /// <summary>
        /// Throws unless the grid was built for editing and has not been committed. Rebuilds the
        /// text, removes one occurrence of each marker, and replaces the range from _start to _end
        /// with the result. It then turns the marker offsets into document positions counted from
        /// _start and passes them to the organizer.
        /// </summary>
        internal void Commit()
        {
            if (!_isEditing)
            {
                throw new InvalidOperationException();
            }
            string str2 = BuildText();

            // Take the left and right arrows out of the text
            int lArrow = str2.IndexOf(_x__xx_______x_x______xx._x_xxxxx___xx___x___x___);
            if (lArrow != -1) {
                str2 = str2.Substring(0, lArrow) + str2.Substring(lArrow + _x__xx_______x_x______xx._x_xxxxx___xx___x___x___.Length);
            }

            // Taken after the first marker was removed, so this offset refers to the text that is
            // actually written.
            int rArrow = str2.IndexOf(_x__xx_______x_x______xx.___xx_xx_xxx_xx___x__x_);
            if (rArrow != -1) {
                str2 = str2.Substring(0, rArrow) + str2.Substring(rArrow + _x__xx_______x_x______xx.___xx_xx_xxx_xx___x__x_.Length);
            }
            // Replaces the whole block in one call; the marker offsets found above are offsets
            // into this text.
            _organizer. ___xxx__x_xxxx_xxxx__xx_(str2, _start, _end, out bool result, false);

            // Fix the arrows
            if (rArrow != -1 && lArrow == -1) {
                // With only one marker found, both ends use its offset, giving an empty selection
                // there.
                lArrow = rArrow;
            }
            else if (rArrow == -1 && lArrow != -1) {
                rArrow = lArrow;
            }

            if (lArrow != -1) {
                var leftCell = Document._x___x_x__x_xxx_xx(_start, lArrow, true);
                var rightCell = Document._x___x_x__x_xxx_xx(_start, rArrow, true);
                _organizer.__x__x_xxxxxxx____xx_x_x(leftCell, rightCell, false);
            }

            // Settings are applied after the text write, starting at the block's first line.
            if (!_columnSettings.___xx_x______x___xxx_xx) {
                _columnSettings._xx_x_x_xx__xxx_x_xxx_x(_organizer, Selection, _block._x_xx___xx_____x____xx);
            }

            // Marks the grid as committed; a second Commit throws.
            _isEditing = false;
        }

        /// <summary>
        /// XORs each character with (seed + 7 × index) mod 255, where seed is the character sum of
        /// the key's first four characters; only those four are read. Example: seed 300 gives mask
        /// 45 for the first character and 52 for the second. Running it again with the same key
        /// restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char[] chars = text.ToCharArray();
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            for (var i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
