/*
 * The partial Sheet class turns table-editing commands into text edits on sheet lines, and also
 * places the caret and tests word and separator boundaries. EditCell finds the table at or just
 * above a line. Alignment changes rewrite the marker on the table's start line directly, between a
 * Select and ApplyValueTo pair. Every other mode builds a list of target cells and runs
 * EditCellWithData on each inside an FsEventHandler.Run callback. SetSiblingSize uses
 * GetSiblingRows to pad tables around a selection to one width and delete the blank lines between
 * them, and IsStopPosition builds on IsBoundary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using WelreLio.Text;

namespace CalsaVia
{
    public partial class Sheet :IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Passes text and key straight to EncodedStringTable.Decode; the results are used as
        /// exception text and as the strings given to Select and ApplyValueTo.
        /// </summary>
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// For the alignment modes editMod must box an Alignment, because it is cast without a
        /// check; other cell modes ignore it.
        /// </summary>
        internal void EditCell(IxlerioDTO.IxlerioCoordonate position, EditMode mode, object editMod = null)
        {
            IxlerioTable sheetCell = Tables.GetTableAt(position.Line);
            if (sheetCell == null)
            {
                sheetCell = Tables.GetTableAt(position.Line - 1);
                if (sheetCell == null)
                    throw new InvalidOperationException(DecryptString("", "æS¹³\u0014\t!S") + $"{position}");
            }
            // Align mode never goes through FsEventHandler: it edits only the table's start line
            // and returns here, whether or not anything changed.
            if (mode == EditMode.Align)
            {
                Alignment rule = (Alignment)editMod;
                Alignment currentAlign;
                string rest;
                currentAlign = IxlerioDTO.IxlerioSyntax.ParseAlignment(IxlerioUtils.GetContentOfSheet(sheetCell.StartLine), out rest);
                string currentMarker = IxlerioDTO.IxlerioSyntax.GetAlignmentMarker(currentAlign);
                string ruleMarker = IxlerioDTO.IxlerioSyntax.GetAlignmentMarker(rule);
                // Markers are compared rather than enum values, so two alignments that share a
                // marker leave the text untouched and skip the Select/ApplyValueTo pair.
                if (!string.Equals(currentMarker, ruleMarker))
                {
                    IxlerioUtils.Select(___x_x____xx__xxxxxxxxx_, DecryptString("cUQX7=5\u0003?\u0007\0\u00169îåâ÷óÀ", "jÙ\u008BVbÊ"), false);
                    IxlerioDTO.IxlerioCoordonate tableStart = new IxlerioDTO.IxlerioCoordonate(sheetCell.StartLine, 0);
                    bool topOut;
                    // The old marker is selected at column 0 of the start line only when the
                    // current alignment is explicit, that is neither None nor Default.
                    if (currentAlign != Alignment.None && currentAlign != Alignment.Default)
                    {
                        IxlerioUtils.SelectCell(tableStart, currentMarker.Length, ___x_x____xx__xxxxxxxxx_, out topOut);
                    }
                    // No new marker is inserted for Left or Default, so those rules leave the
                    // start line without a marker.
                    if (rule != Alignment.Left && rule != Alignment.Default)
                    {
                        bool leftOut; IxlerioUtils.InsertText(tableStart, ruleMarker, ___x_x____xx__xxxxxxxxx_, out topOut, out leftOut, false);
                    }
                    IxlerioUtils.ApplyValueTo(___x_x____xx__xxxxxxxxx_, DecryptString("[]IPO5-\u001B7?\u0008\u000E1\u0016íêïûø", "²$zÌû>ÌM"));
                }
                return;
            }
            List<IxlerioDTO.IxlerioCell> cellsToSelect = new List<IxlerioDTO.IxlerioCell>();
            // Only these four modes act on the whole selected rectangle; row and column operations
            // always use the single cell under the position.
            if (mode == EditMode.DeleteCellsShiftLeft || mode == EditMode.ClearCells || mode == EditMode.DeleteCellsShiftUp || mode == EditMode.InsertCells)
            {
                int minCol, minRow, maxCol, maxRow;
                __x_x__xx____xxx__x_x_x_.GetSelectedCoordonates(__x_x__xx____xxx__x_x_x_.Editor.SelectionStart, __x_x__xx____xxx__x_x_x_.Editor.SelectionEnd, out minCol, out minRow, out maxCol, out maxRow);
                // A minCol of -1 from GetSelectedCoordinates is treated as having no cell range,
                // so the cell under the position is used instead.
                if (minCol == -1)
                {
                    cellsToSelect.Add(NormalizeCell(position, sheetCell));
                }
                else
                {
                    for (int y = minRow; y <= maxRow; y++)
                    {
                        for (int x = minCol; x <= maxCol; x++)
                        {
                            // Selection columns are one higher than the cell columns passed on: a
                            // selection over columns 2 to 3 yields cells 1 and 2, while rows are
                            // used as given.
                            int codeCol = x - 1;
                            // These cells take the selection start line as their third argument,
                            // whereas NormalizeCell uses the table's start line.
                            IxlerioDTO.IxlerioCell cell = new IxlerioDTO.IxlerioCell(codeCol, y, __x_x__xx____xxx__x_x_x_.Editor.SelectionStart.Line);
                            cellsToSelect.Add(cell);
                        }
                    }
                }
            }
            else
            {
                cellsToSelect.Add(NormalizeCell(position, sheetCell));
            }
            // All per-cell edits happen inside the callback, which is handed the table's start
            // line; the list is built before Run is entered.
            IxlerioDTO.FsEventHandler.Run(__x_x__xx____xxx__x_x_x_, Tables, sheetCell.StartLine, delegate (IxlerioDTO.FsEventHandler edit)
            {
                // Deleting from the highest column down keeps the indexes of cells still waiting
                // valid; in ascending order, deleting column 1 would shift column 2 into column 1
                // before it was processed.
                if (mode == EditMode.DeleteCellsShiftLeft)
                {
                    cellsToSelect = (from cell in cellsToSelect
                                     orderby cell.Col descending
                                     select cell).ToList();
                }
                if (mode == EditMode.DeleteCellsShiftUp)
                {
                    cellsToSelect = (from cell in cellsToSelect
                                     orderby cell.Row descending
                                     select cell).ToList();
                }
                // InsertCells and ClearCells keep the row-by-row order in which the cells were
                // collected.
                foreach (IxlerioDTO.IxlerioCell cell in cellsToSelect)
                {
                    EditCellWithData(mode, edit, cell.Col, cell.Row, editMod);
                }
            });
        }

        /// <summary>
        /// Maps one edit mode to one FsEventHandler call for one cell. Modes without a case, Align
        /// among them, return without editing.
        /// </summary>
        private void EditCellWithData(EditMode mode, IxlerioDTO.FsEventHandler org, int col, int row, object editMod)
        {
            switch (mode)
            {
                default:
                    return;
                // Insert-left passes the cell's own column with false, while insert-right passes
                // the next column with true; rows follow the same pattern.
                case EditMode.InsertColumnLeft:
                    org.InsertColumn(col, false);
                    return;
                case EditMode.InsertColumnRight:
                    org.InsertColumn(col + 1, true);
                    return;
                case EditMode.DeleteColumn:
                    org.DeleteColumn(col);
                    return;
                case EditMode.InsertRowAbove:
                    org.InsertRow(row, false);
                    return;
                case EditMode.InsertRowBelow:
                    org.InsertRow(row + 1, true);
                    return;
                case EditMode.DeleteRow:
                    org.DeleteRow(row);
                    return;
                // Moves pass a step of -1 or +1, so each call shifts a column or row by one place.
                case EditMode.MoveColumnLeft:
                    org.MoveColumn(col, -1);
                    return;
                case EditMode.MoveColumnRight:
                    org.MoveColumn(col, 1);
                    return;
                case EditMode.MoveRowUp:
                    org.MoveRow(row, -1);
                    return;
                case EditMode.MoveRowDown:
                    org.MoveRow(row, 1);
                    return;
                case EditMode.ClearCells:
                    org.ClearCell(col, row);
                    return;
                case EditMode.DeleteCellsShiftLeft:
                    org.DeleteCellShiftLeft(col, row);
                    return;
                case EditMode.InsertCells:
                    org.InsertCell(col, row);
                    return;
                case EditMode.DeleteCellsShiftUp:
                    org.DeleteCellShiftUp(col, row);
                    return;
                // editMod is unboxed as an Alignment here as well, so callers of the align modes
                // must supply one.
                case EditMode.AlignColumn:
                    org.AlignColumn(col, (Alignment)editMod);
                    return;
                case EditMode.AlignRow:
                    org.AlignRow(row, (Alignment)editMod);
                    return;
                // InsertPoint is rejected with an exception whose message ends with the mode name.
                case EditMode.InsertPoint:
                    throw new Exception(DecryptString("\u0014&.41\u0001K\u0006\u0016\u00A0âöðÿÖÞÔ\u0098Ë§¯¸¾Â\u008C\u0094\u009E\u008A&n{vOH^S\u001Ehl\u0007;\u0003\u0004\n3\u0019íÿÑöÍÊÏÛØùê", "2\u0099\u001FVN") + $"{mode}");
            }
        }

        /// <summary>
        /// Turns a position into a zero-based cell of the given table, with fallbacks for positions
        /// outside its columns or rows.
        /// </summary>
        private IxlerioDTO.IxlerioCell NormalizeCell(IxlerioDTO.IxlerioCoordonate position, IxlerioTable sheetCell)
        {
            int cellCol = sheetCell.GetColumnIndex(position);
            // An unknown column becomes 1 and is then decremented, so it maps to cell column 0; a
            // found index k maps to k-1.
            if (cellCol == -1)
            {
                cellCol = 1;
            }
            cellCol--;
            int cellRow = sheetCell.GetRowIndex(position);
            // An unknown row becomes the table's line count: for StartLine 5 and EndLine 8 that is
            // 4, one past the last line index.
            if (cellRow == -1)
            {
                cellRow = sheetCell.EndLine - sheetCell.StartLine + 1;
            }
            return new IxlerioDTO.IxlerioCell(cellCol, cellRow, sheetCell.StartLine);
        }

        /// <summary>
        /// Appends one string to the end of the position's line and another to the end of the
        /// following line, both inside one Select/ApplyValueTo pair.
        /// </summary>
        public void Close(IxlerioDTO.IxlerioCoordonate rule)
        {
            IxlerioUtils.Select(___x_x____xx__xxxxxxxxx_, DecryptString("©reycJDN__", ""), false);
            string v = IxlerioUtils.GetContentOfSheet(rule.Line);
            string v1;
            bool b, b1;
            IxlerioUtils.InsertText(new IxlerioDTO.IxlerioCoordonate(rule.Line, v.Length), DecryptString("2", "³7ëaåE®ôAè\u007F\u0005¡"), ___x_x____xx__xxxxxxxxx_, out b, out b1, false);
            // The next line is read only after the first insertion, and its current length is used
            // so the text goes at its end.
            v1 = IxlerioUtils.GetContentOfSheet(rule.Line + 1);
            IxlerioUtils.InsertText(new IxlerioDTO.IxlerioCoordonate(rule.Line + 1, v1.Length), DecryptString("!", ""), ___x_x____xx__xxxxxxxxx_, out b1, out b, false);
            IxlerioUtils.ApplyValueTo(___x_x____xx__xxxxxxxxx_, DecryptString("", "\u0099ç\u001E'óçåZTçì"));
        }

        public bool GetSiblingRows(out List<int> selectedRows, out List<int> notEmpty)
        {
            notEmpty = new List<int>();
            selectedRows = new List<int>();
            bool ret = false;
            if (___x_x____xx__xxxxxxxxx_.HasSelection)
            {
                IxlerioUtils.GetSelectionAreaEdges(___x_x____xx__xxxxxxxxx_.SelectionStart, ___x_x____xx__xxxxxxxxx_.SelectionEnd, out selectedRows);
                if (selectedRows.Count > 2)
                {
                    for (int r = System.Linq.Enumerable.Min(selectedRows); r < System.Linq.Enumerable.Max(selectedRows); r++)
                    {
                        string rs = IxlerioUtils.GetContentOfSheet(r);
                        if (!selectedRows.Contains(r))
                        {
                            if (rs == string.Empty || string.IsNullOrWhiteSpace(rs))
                            {
                                notEmpty.Add(r);
                                ret = true;
                            }
                            else
                            {
                                // A single gap line with text clears the result and stops the
                                // scan, leaving any lines already collected in notEmpty.
                                ret = false;
                                break;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Runs only when GetSiblingRows succeeds, then edits from the start of the first table
        /// line in the selection to the end of the last one.
        /// </summary>
        public void SetSiblingSize()
        {
            List<int> selectedRows, notEmpty;
            if (GetSiblingRows(out selectedRows, out notEmpty))
            {
                int maxSize = 0;
                int selectionStartLine = __x_x__xx____xxx__x_x_x_.Editor.SelectionStart.Line;
                int selectionEndLine = __x_x__xx____xxx__x_x_x_.Editor.SelectionEnd.Line;
                int firstLine = -1;
                int lastLine = -1;
                for (int l = selectionStartLine; l <= selectionEndLine; l++)
                {
                    if (IxlerioUtils.IsTableLine(l))
                    {
                        firstLine = TableAt(l).StartLine;
                        break;
                    }
                }
                for (int l = selectionEndLine; l >= selectionStartLine; l--)
                {
                    if (IxlerioUtils.IsTableLine(l))
                    {
                        lastLine = TableAt(l).EndLine;
                        break;
                    }
                }
                // maxSize becomes the widest MaxWidth of the tables that hold the selected rows.
                foreach (int r in selectedRows)
                {
                    maxSize = Math.Max(TableAt(r).MaxWidth, maxSize);
                }
                IxlerioUtils.Select(___x_x____xx__xxxxxxxxx_, DecryptString("ÊëçûÆþÐÚÓ£¾\u009Dµ±\u008C\u009C\u0092\u009Drd{u", ""), false);
                for (int sr = firstLine; sr <= lastLine; sr++)
                {
                    string rs = IxlerioUtils.GetContentOfSheet(sr);
                    // A line is padded with maxSize - len '|' characters at its end when it is
                    // shorter: with maxSize 4 and a normalized length of 3 (len 2), "||" is
                    // appended.
                    int len = IxlerioDTO.IxlerioSyntax.NormalizeRow(rs, false).Length - 1;
                    if (maxSize > len)
                    {
                        int lenth = maxSize - len;
                        ReplaceText(new string('|', lenth), new IxlerioDTO.IxlerioCoordonate(sr, rs.Length), new IxlerioDTO.IxlerioCoordonate(sr, rs.Length), out _, false);
                    }
                }
                // Every selected row except the lowest-numbered one is rewritten with the clean
                // text that ParseAlignment returns, so only the first row keeps its alignment
                // marker.
                foreach (int r in selectedRows)
                {
                    string rs = IxlerioUtils.GetContentOfSheet(r);
                    Alignment align = IxlerioDTO.IxlerioSyntax.ParseAlignment(rs, out string clean);
                    if (r != System.Linq.Enumerable.Min(selectedRows))
                    {
                        if (align != Alignment.Default || align != Alignment.None)
                        {
                            ReplaceText(clean, new IxlerioDTO.IxlerioCoordonate(r, 0), new IxlerioDTO.IxlerioCoordonate(r, rs.Length), out _, false);
                        }
                    }
                }
                int dot = 0;
                foreach (int r in notEmpty)
                {
                    int ri = r - dot;
                    ReplaceText("", new IxlerioDTO.IxlerioCoordonate(ri, 0), new IxlerioDTO.IxlerioCoordonate(ri + 1, 0), out _, false);
                    dot++;
                }
                IxlerioUtils.ApplyValueTo(___x_x____xx__xxxxxxxxx_, DecryptString("", "\u0091Vº0µ×tï1§"));
            }
        }

        /// <summary>
        /// Input is reset before the position is snapped to the nearest valid one. The anchor moves
        /// only when the selection is not being extended, and Caret and Preferred always take the
        /// snapped target before the view updates.
        /// </summary>
        public void SetCaret(IxlerioDTO.IxlerioCoordonate position, bool extendSelection, bool scrollToCaret)
        {
            ResetInput();
            IxlerioDTO.IxlerioCoordonate target = __x_x__xx____xxx__x_x_x_.GetValidPosition(position, SnapMode.Nearest, _x_x_xx_x_x_x_x_xxx__xx_, false, false, false);
            if (!extendSelection)
            {
                _x__xx_x___x______xxx_.Anchor = target;
            }
            _x__xx_x___x______xxx_.Caret = _x__xx_x___x______xxx_.Preferred = target;
            if (scrollToCaret)
            {
                ScrollToCaret();
            }
            UpdateView(false, true);
        }

        /// <summary>
        /// Sets Anchor, Preferred and Caret to the position derived from IxlerioUtils.CaretOffset,
        /// so the caret state follows the underlying offset.
        /// </summary>
        public void ResetCaret()
        {
            IxlerioDTO.CaretState state = _x__xx_x___x______xxx_;
            IxlerioDTO.IxlerioCoordonate position = IxlerioUtils.GetPosition(IxlerioUtils.CaretOffset);
            _x__xx_x___x______xxx_.Anchor = position;
            _x__xx_x___x______xxx_.Preferred = position;
            state.Caret = position;
        }

        /// <summary>
        /// Looks only at the characters just before and after the column: in "ab cd" at column 2,
        /// before is 'b' and after is a space, so WordEnd is true and WordStart is false.
        /// </summary>
        public bool IsBoundary(IxlerioDTO.IxlerioCoordonate position, BoundaryKind kind)
        {
            char before, after;
            CharClass.GetNeighbours(IxlerioUtils.GetContentOfSheet(position.Line), position.Column, out before, out after);
            if (kind == BoundaryKind.WordEnd)
            {
                return CharClass.IsWordChar(before) && !CharClass.IsWordChar(after);
            }
            if (kind == BoundaryKind.WordStart)
            {
                return !CharClass.IsWordChar(before) && CharClass.IsWordChar(after);
            }
            if (kind == BoundaryKind.SeparatorEnd)
            {
                return CharClass.IsSeparator(before) && !CharClass.IsSeparator(after);
            }
            return kind == BoundaryKind.SeparatorStart && !CharClass.IsSeparator(before) && CharClass.IsSeparator(after);
        }

        /// <summary>
        /// Any boundary is a stop. Separator kinds also stop between two characters that are not
        /// whitespace, and either word kind also stops at a word end.
        /// </summary>
        public bool IsStopPosition(IxlerioDTO.IxlerioCoordonate position, BoundaryKind kind)
        {
            if (IsBoundary(position, kind))
            {
                return true;
            }
            char before, after;
            CharClass.GetNeighbours(IxlerioUtils.GetContentOfSheet(position.Line), position.Column, out before, out after);
            if (kind == BoundaryKind.SeparatorEnd || kind == BoundaryKind.SeparatorStart)
            {
                return !CharClass.IsWhiteSpace(before) && !CharClass.IsWhiteSpace(after);
            }
            return (kind == BoundaryKind.WordEnd || kind == BoundaryKind.WordStart) && CharClass.IsWordChar(before) && !CharClass.IsWordChar(after);
        }
    }
}
