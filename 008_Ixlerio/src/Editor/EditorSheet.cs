/*
 * Applies table editing commands, joins table pieces separated by blank lines, moves the caret,
 * and tests word or symbol boundaries in a text buffer. ExecuteTableCommand finds the table at a
 * position. It then either rewrites the alignment marker on that table's first line, or gathers
 * target cells and hands each one to ApplyCommand inside one TableEditor.Edit callback.
 * JoinTableParts relies on FindTableGaps to confirm that only blank lines sit between the selected
 * table lines, then pads rows, strips alignment markers and deletes those blank lines. AlignTable,
 * AppendLineEnds and JoinTableParts wrap their buffer edits in BeginUndo and EndUndo on
 * ___xx___x_x___xx_xxxx_, so each undoes as one step.
 */
namespace Ixlerio.Editor
{
    public partial class EditorSheet : IIxlerioSheet, System.IDisposable
    {
        /// <summary>
        /// Every message and undo label in these methods passes through this helper, which forwards
        /// the text and key to WelreLio.EncodedStringTable.Decode.
        /// </summary>
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Resolves the table, then takes one of two paths. It either rewrites the table-wide
        /// alignment marker and returns, or collects one or more cells and applies the command to
        /// each within a single TableEditor.Edit call anchored at table.FirstLine.
        /// </summary>
        internal void ExecuteTableCommand(Ixlerio.TextModel.TextPosition position, TableCommand command, object argument = null)
        {
            TableBlock table = TableIndex.FindTable(position.Line);
            if (table == null)
            {
                // Falling back to the previous line lets a position just below a table's last line
                // still address that table. If neither line belongs to a table,
                // InvalidOperationException is thrown with the position appended to the message.
                table = TableIndex.FindTable(position.Line - 1);
                if (table == null)
                {
                    throw new System.InvalidOperationException(DecodeString("", "3\u00ADn÷\u0017r\u0085VóçSu¾") + $"{position}");
                }
            }
            if (command == TableCommand.AlignTable)
            {
                CellAlignment newAlignment = (CellAlignment)argument;
                CellAlignment currentAlignment;
                string remainder;
                // Parse reads the alignment marker at the start of the table's first line;
                // remainder is not used here. Markers are compared as strings rather than enum
                // values, so two alignments that share a marker cause no edit at all.
                currentAlignment = Ixlerio.Text.AlignmentMarkup.Parse(TextBuffer.GetLine(table.FirstLine), out remainder);
                string currentMarker = Ixlerio.Text.AlignmentMarkup.ToMarker(currentAlignment);
                string newMarker = Ixlerio.Text.AlignmentMarkup.ToMarker(newAlignment);
                if (!string.Equals(currentMarker, newMarker))
                {
                    // Groups the delete and insert below so that a single undo restores the old
                    // marker.
                    TextBuffer.BeginUndo(___xx___x_x___xx_xxxx_, DecodeString("\u007F9-,#)\u0001?\u0013\u001BìâÍúñÎËßÜ", ""), false);
                    Ixlerio.TextModel.TextPosition lineStart = new Ixlerio.TextModel.TextPosition(table.FirstLine, 0);
                    bool changed;
                    // The old marker is deleted from column 0 by its own length, and only when the
                    // parsed alignment is neither 0 nor Default.
                    if (!((int)currentAlignment == 0 || currentAlignment == CellAlignment.Default))
                    {
                        TextBuffer.Delete(lineStart, currentMarker.Length, ___xx___x_x___xx_xxxx_, out changed);
                    }
                    // Left and Default get no marker inserted, so switching to either one only
                    // removes the old marker. Example: going from an alignment that has a marker
                    // to Left deletes that marker and inserts nothing.
                    if (newAlignment != CellAlignment.Left && newAlignment != CellAlignment.Default)
                    {
                        bool inserted;
                        TextBuffer.Insert(lineStart, newMarker, ___xx___x_x___xx_xxxx_, out changed, out inserted, false);
                    }
                    TextBuffer.EndUndo(___xx___x_x___xx_xxxx_, DecodeString("\u0012&\0\u000F\u0006\u000EäÜîôñÁèÝÔ\u00AD¦\u00A0±", "¢ÁÜ\u0016Y\u0017"));
                }
                // AlignTable always returns here, so it never reaches TableEditor.Edit or
                // ApplyCommand.
                return;
            }
            System.Collections.Generic.List<Ixlerio.Text.TableCell> cells = new System.Collections.Generic.List<Ixlerio.Text.TableCell>();
            // Only these four commands act on the whole selected cell range; every other command
            // acts on the single cell at position.
            if (command == TableCommand.RemoveCellShiftLeft || command == TableCommand.ClearCell || command == TableCommand.RemoveCellShiftUp || command == TableCommand.FormatCell)
            {
                int firstColumn, firstRow, lastColumn, lastRow;
                __xx__xxx___x__x_xx_x___.GetSelectedCellRange(__xx__xxx___x__x_xx_x___.Selection.Start, __xx__xxx___x__x_xx_x___.Selection.End, out firstColumn, out firstRow, out lastColumn, out lastRow);
                // A firstColumn of -1 means the selection yields no cell range, so the cell under
                // position is used instead.
                if (firstColumn == -1)
                {
                    cells.Add(CellAt(position, table));
                }
                else
                {
                    // Cells are collected row by row, left to right. Each x becomes column x - 1,
                    // matching the decrement in CellAt; for example, x from 2 to 3 yields columns
                    // 1 and 2. The third TableCell argument here is the selection's start line,
                    // not table.FirstLine as in CellAt.
                    for (int column, row = firstRow; row <= lastRow; row++)
                    {
                        for (int x = firstColumn; x <= lastColumn; x++)
                        {
                            column = x - 1;
                            Ixlerio.Text.TableCell cell = new Ixlerio.Text.TableCell(column, row, __xx__xxx___x__x_xx_x___.Selection.Start.Line);
                            cells.Add(cell);
                        }
                    }
                }
            }
            else
            {
                cells.Add(CellAt(position, table));
            }
            Ixlerio.Text.TableEditor.Edit(__xx__xxx___x__x_xx_x___, TableIndex, table.FirstLine, new System.Action<Ixlerio.Text.TableEditor>((Ixlerio.Text.TableEditor editor) => {
                // Sorting by descending column processes the rightmost cells first. If a removal
                // shifts cells on its right leftwards, the cells still queued lie to its left and
                // keep their indexes. The descending row sort for RemoveCellShiftUp does the same
                // for rows.
                if (command == TableCommand.RemoveCellShiftLeft)
                {
                    cells = System.Linq.Enumerable.ToList<Ixlerio.Text.TableCell>(System.Linq.Enumerable.OrderByDescending<Ixlerio.Text.TableCell, int>(cells, new System.Func<Ixlerio.Text.TableCell, int>((Ixlerio.Text.TableCell item) => {
                        return item.Column;
                    } )));
                }
                if (command == TableCommand.RemoveCellShiftUp)
                {
                    cells = System.Linq.Enumerable.ToList<Ixlerio.Text.TableCell>(System.Linq.Enumerable.OrderByDescending<Ixlerio.Text.TableCell, int>(cells, new System.Func<Ixlerio.Text.TableCell, int>((Ixlerio.Text.TableCell item) => {
                        return item.Row;
                    } )));
                }
                // Every collected cell gets the same command and argument; for the single-cell
                // commands this list holds one entry.
                foreach (Ixlerio.Text.TableCell cell in cells)
                {
                    ApplyCommand(command, editor, cell.Column, cell.Row, argument);
                }
            }));
        }
        /// <summary>
        /// Maps a command onto one TableEditor call for one cell. Insert-right and insert-below
        /// pass the index plus one and true, while insert-left and insert-above pass the index
        /// itself and false. Move commands pass a step of -1 or 1. A command not tested here, such
        /// as AlignTable, does nothing, and Unsupported throws with the command name appended.
        /// </summary>
        private void ApplyCommand(TableCommand command, Ixlerio.Text.TableEditor editor, int column, int row, object argument)
        {
            if (command == TableCommand.InsertColumnLeft)
            {
                editor.InsertColumn(column, false);
            }
            else
            {
                if (command == TableCommand.InsertColumnRight)
                {
                    editor.InsertColumn(column + 1, true);
                }
                else
                {
                    if (command == TableCommand.DeleteColumn)
                    {
                        editor.DeleteColumn(column);
                    }
                    else
                    {
                        if (command == TableCommand.InsertRowAbove)
                        {
                            editor.InsertRow(row, false);
                        }
                        else
                        {
                            if (command == TableCommand.InsertRowBelow)
                            {
                                editor.InsertRow(row + 1, true);
                            }
                            else
                            {
                                if (command == TableCommand.DeleteRow)
                                {
                                    editor.DeleteRow(row);
                                }
                                else
                                {
                                    if (command == TableCommand.MoveColumnLeft)
                                    {
                                        editor.MoveColumn(column, -1);
                                    }
                                    else
                                    {
                                        if (command == TableCommand.MoveColumnRight)
                                        {
                                            editor.MoveColumn(column, 1);
                                        }
                                        else
                                        {
                                            if (command == TableCommand.MoveRowUp)
                                            {
                                                editor.MoveRow(row, -1);
                                            }
                                            else
                                            {
                                                if (command == TableCommand.MoveRowDown)
                                                {
                                                    editor.MoveRow(row, 1);
                                                }
                                                else
                                                {
                                                    if (command == TableCommand.ClearCell)
                                                    {
                                                        editor.ClearCell(column, row);
                                                    }
                                                    else
                                                    {
                                                        if (command == TableCommand.RemoveCellShiftLeft)
                                                        {
                                                            editor.RemoveCellShiftLeft(column, row);
                                                        }
                                                        else
                                                        {
                                                            if (command == TableCommand.FormatCell)
                                                            {
                                                                editor.FormatCell(column, row);
                                                            }
                                                            else
                                                            {
                                                                if (command == TableCommand.RemoveCellShiftUp)
                                                                {
                                                                    editor.RemoveCellShiftUp(column, row);
                                                                }
                                                                else
                                                                {
                                                                    if (command == TableCommand.AlignColumn)
                                                                    {
                                                                        editor.SetColumnAlignment(column, (CellAlignment)argument);
                                                                    }
                                                                    else
                                                                    {
                                                                        if (command == TableCommand.AlignRow)
                                                                        {
                                                                            editor.SetRowAlignment(row, (CellAlignment)argument);
                                                                        }
                                                                        else
                                                                        {
                                                                            if (command == TableCommand.Unsupported)
                                                                            {
                                                                                throw new System.Exception(DecodeString("", "N\u008D+\u0098µ Q~T?") + $"{command}");
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Converts a buffer position into a 0-based TableCell for table. A column index of -1
        /// becomes 1 before the decrement, so it lands on column 0; otherwise ColumnIndexAt
        /// returning 3 gives column 2.
        /// </summary>
        private Ixlerio.Text.TableCell CellAt(Ixlerio.TextModel.TextPosition position, TableBlock table)
        {
            int column = table.ColumnIndexAt(position);
            if (column == -1)
            {
                column = 1;
            }
            column--;
            int row = table.RowIndexAt(position);
            // When RowIndexAt returns -1, the row becomes the table's line count. For FirstLine 10
            // and LastLine 14 that row is 5.
            if (row == -1)
            {
                row = table.LastLine - table.FirstLine + 1;
            }
            return new Ixlerio.Text.TableCell(column, row, table.FirstLine);
        }
        /// <summary>
        /// Inserts one string at the end of the position's line and another at the end of the
        /// following line, grouped as a single undo step.
        /// </summary>
        public void AppendLineEnds(Ixlerio.TextModel.TextPosition position)
        {
            TextBuffer.BeginUndo(___xx___x_x___xx_xxxx_, DecodeString("rXC_I\u0010*05\u0005", "4¾°}\u0084ô§"), false);
            string line = TextBuffer.GetLine(position.Line);
            string nextLine;
            bool changed, inserted;
            TextBuffer.Insert(new Ixlerio.TextModel.TextPosition(position.Line, line.Length), DecodeString("À", "ZT#ø`þ\u0017"), ___xx___x_x___xx_xxxx_, out changed, out inserted, false);
            // The next line is read only after the first insert, so its length reflects the buffer
            // as changed by that insert. Line position.Line + 1 must exist for this read.
            nextLine = TextBuffer.GetLine(position.Line + 1);
            TextBuffer.Insert(new Ixlerio.TextModel.TextPosition(position.Line + 1, nextLine.Length), DecodeString("¬", "rçúQyó(Ë#\u0093"), ___xx___x_x___xx_xxxx_, out inserted, out changed, false);
            TextBuffer.EndUndo(___xx___x_x___xx_xxxx_, DecodeString("+\u000FêäàÏÃËÜÒ", "õæ³ªìÑ\u001F"));
        }
        /// <summary>
        /// Returns true only when three conditions hold. There is a selection and it covers more
        /// than two table lines. Every non-table line from the smallest table line up to, but not
        /// including, the largest is empty or whitespace. At least one such line exists. emptyLines
        /// collects those blank lines in ascending order.
        /// </summary>
        public bool FindTableGaps(out System.Collections.Generic.List<int> tableLines, out System.Collections.Generic.List<int> emptyLines)
        {
            emptyLines = new System.Collections.Generic.List<int>();
            tableLines = new System.Collections.Generic.List<int>();
            bool found = false;
            if (___xx___x_x___xx_xxxx_.HasSelection)
            {
                TextBuffer.FindTableLines(___xx___x_x___xx_xxxx_.Start, ___xx___x_x___xx_xxxx_.End, out tableLines);
                // With two or fewer table lines, the method returns false without scanning.
                if (tableLines.Count > 2)
                {
                    for (int line = System.Linq.Enumerable.Min(tableLines); line < System.Linq.Enumerable.Max(tableLines); line++)
                    {
                        string text = TextBuffer.GetLine(line);
                        if (!tableLines.Contains(line))
                        {
                            if (text == string.Empty || string.IsNullOrWhiteSpace(text))
                            {
                                emptyLines.Add(line);
                                found = true;
                            }
                            else
                            {
                                found = false;
                                break;
                            }
                        }
                    }
                }
            }
            return found;
        }
        /// <summary>
        /// Merges the tables around the selected gap into one table, all in one undo step. It first
        /// pads short rows with '|' up to the widest column count. It then removes alignment
        /// markers from every table line but the first. Last, it deletes the blank gap lines.
        /// </summary>
        public void JoinTableParts()
        {
            System.Collections.Generic.List<int> tableLines, emptyLines;
            if (FindTableGaps(out tableLines, out emptyLines))
            {
                int columnCount = 0;
                int startLine = __xx__xxx___x__x_xx_x___.Selection.Start.Line;
                int endLine = __xx__xxx___x__x_xx_x___.Selection.End.Line;
                int firstLine = -1;
                int lastLine = -1;
                int removed;
                // The two scans widen the edit range to the whole first and last tables touched by
                // the selection, not only the selected lines.
                for (int line = startLine; line <= endLine; line++)
                {
                    if (TextBuffer.IsTableLine(line))
                    {
                        firstLine = TableAt(line).FirstLine;
                        break;
                    }
                }
                for (int line = endLine; line >= startLine; line--)
                {
                    if (TextBuffer.IsTableLine(line))
                    {
                        lastLine = TableAt(line).LastLine;
                        break;
                    }
                }
                // columnCount becomes the largest ColumnCount among the tables that contain the
                // found table lines.
                foreach (int line in tableLines)
                {
                    columnCount = System.Math.Max(TableAt(line).ColumnCount, columnCount);
                }
                TextBuffer.BeginUndo(___xx___x_x___xx_xxxx_, DecodeString("mB\\RY\u0017+34:\u0015$\u001A(çåõôêÌÃÝ", ""), false);
                for (int line = firstLine; line <= lastLine; line++)
                {
                    string text = TextBuffer.GetLine(line);
                    // cellCount is one less than the number of split parts. Example: with
                    // columnCount 4, a line that splits into 3 parts gives cellCount 2, so "||" is
                    // appended.
                    int cellCount = Ixlerio.Text.AlignmentMarkup.SplitCells(text, false).Length - 1;
                    if (columnCount > cellCount)
                    {
                        int missing = columnCount - cellCount;
                        bool replaced;
                        // Equal start and end positions make Replace an insertion at the end of
                        // the line.
                        Replace(new string('|', missing), new Ixlerio.TextModel.TextPosition(line, text.Length), new Ixlerio.TextModel.TextPosition(line, text.Length), out replaced, false);
                    }
                }
                foreach (int line in tableLines)
                {
                    string text = TextBuffer.GetLine(line);
                    CellAlignment alignment;
                    string remainder;
                    alignment = Ixlerio.Text.AlignmentMarkup.Parse(text, out remainder);
                    // The smallest table line keeps its marker, so the joined table takes its
                    // alignment from the first piece. Min is recomputed on each pass.
                    if (line != System.Linq.Enumerable.Min(tableLines))
                    {
                        if (alignment != CellAlignment.Default || (int)alignment != 0)
                        {
                            bool replaced;
                            Replace(remainder, new Ixlerio.TextModel.TextPosition(line, 0), new Ixlerio.TextModel.TextPosition(line, text.Length), out replaced, false);
                        }
                    }
                }
                removed = 0;
                foreach (int line in emptyLines)
                {
                    int target = line - removed;
                    bool replaced;
                    Replace("", new Ixlerio.TextModel.TextPosition(target, 0), new Ixlerio.TextModel.TextPosition(target + 1, 0), out replaced, false);
                    removed++;
                }
                TextBuffer.EndUndo(___xx___x_x___xx_xxxx_, DecodeString("t%5)0\u0008\u0002\u0008\u001D\u001D\u000CÏãÇþÎÌÓÃ×ª¢", "Øû▌Â"));
            }
        }
        /// <summary>
        /// Resolves position with SnapMode.Nearest and sets both Caret and Target to the result.
        /// With keepAnchor the anchor stays put, so the selection stretches from it; otherwise
        /// Anchor moves too and the selection collapses. ResetCaretState runs first and Redraw runs
        /// last, with ScrollToCaret in between only when scroll is true.
        /// </summary>
        public void MoveCaret(Ixlerio.TextModel.TextPosition position, bool keepAnchor, bool scroll)
        {
            ResetCaretState();
            Ixlerio.TextModel.TextPosition resolved = __xx__xxx___x__x_xx_x___.ResolvePosition(position, SnapMode.Nearest, _xxx___xx______x_xx_____, false, false, false);
            if (!keepAnchor)
            {
                _x_xxxxx_x__x_xx______xx.Anchor = resolved;
            }
            _x_xxxxx_x__x_xx______xx.Target = _x_xxxxx_x__x_xx______xx.Caret = resolved;
            if (scroll)
            {
                ScrollToCaret();
            }
            Redraw(false, true);
        }
        public void MoveCaretToEnd()
        {
            Ixlerio.Text.SelectionState selection = _x_xxxxx_x__x_xx______xx;
            Ixlerio.TextModel.TextPosition end;
            // Caret and Anchor both get the position of TextBuffer.Length, collapsing any
            // selection at the buffer end. Unlike MoveCaret, this neither resets caret state,
            // scrolls nor redraws.
            _x_xxxxx_x__x_xx______xx.Caret = end = _x_xxxxx_x__x_xx______xx.Anchor = TextBuffer.PositionAt(TextBuffer.Length);
            selection.Target = end;
        }
        /// <summary>
        /// Tests the characters just before and after position.Column on its line. WordStart is
        /// true when before is a word character and after is not, for example before 'o' and after
        /// ' '. WordEnd is the reverse case. The Symbol kinds apply the same pattern using
        /// IsSymbol, and any other kind returns false.
        /// </summary>
        public bool IsWordBoundary(Ixlerio.TextModel.TextPosition position, BoundaryKind kind)
        {
            char before, after;
            WelreLio.Characters.CharClass.GetCharsAround(TextBuffer.GetLine(position.Line), position.Column, out before, out after);
            if (kind == BoundaryKind.WordStart)
            {
                return WelreLio.Characters.CharClass.IsWordChar(before) && !WelreLio.Characters.CharClass.IsWordChar(after);
            }
            if (kind == BoundaryKind.WordEnd)
            {
                return !WelreLio.Characters.CharClass.IsWordChar(before) && WelreLio.Characters.CharClass.IsWordChar(after);
            }
            if (kind == BoundaryKind.SymbolStart)
            {
                return WelreLio.Characters.CharClass.IsSymbol(before) && !WelreLio.Characters.CharClass.IsSymbol(after);
            }
            return kind == BoundaryKind.SymbolEnd && (!WelreLio.Characters.CharClass.IsSymbol(before) && WelreLio.Characters.CharClass.IsSymbol(after));
        }
        /// <summary>
        /// An exact boundary returns true first. Otherwise, the Symbol kinds accept any spot with
        /// non-whitespace on both sides, so "a" before "b" gives true. The Word kinds accept before
        /// being a word character and after not, which is the WordStart test, so WordEnd also
        /// matches there.
        /// </summary>
        public bool IsNearBoundary(Ixlerio.TextModel.TextPosition position, BoundaryKind kind)
        {
            if (IsWordBoundary(position, kind))
            {
                return true;
            }
            char before, after;
            WelreLio.Characters.CharClass.GetCharsAround(TextBuffer.GetLine(position.Line), position.Column, out before, out after);
            if (kind == BoundaryKind.SymbolStart || kind == BoundaryKind.SymbolEnd)
            {
                return !WelreLio.Characters.CharClass.IsWhiteSpace(before) && !WelreLio.Characters.CharClass.IsWhiteSpace(after);
            }
            return (kind == BoundaryKind.WordStart || kind == BoundaryKind.WordEnd) && (WelreLio.Characters.CharClass.IsWordChar(before) && !WelreLio.Characters.CharClass.IsWordChar(after));
        }
    }
}
