/*
 * Defines the table commands of the active editor: moving rows and cells, applying a table theme,
 * and left-justifying a column. Each command is registered under the identifier in its Command
 * attribute. Each one overrides availability and enabled checks that read the active editor's
 * selection, the document's table lines and, when opened from a cell menu, the inherited
 * CellContext. Execute then forwards the work to target.TableEditor. The cell-move commands switch
 * to a whole-row or whole-column move when the selection fits a single column or row at the
 * table's edge. Every class builds its caption or icon-key suffix through its own private copy of
 * the same Decode helper.
 */
using System.Collections.Generic;
using Ixlerio;
using Ixlerio.Editing;
using Ixlerio.Tables;

namespace WelreLio.Desktop.Commands
{
    /// <summary>
    /// Moves one table row down, starting from the clicked cell when invoked from a cell menu and
    /// from the caret otherwise.
    /// </summary>
    [Command("NotesTable.MoveRowDown")]
    public class MoveRowDownCommand : NotesTableCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            if (!base.IsAvailable(context))
            {
                return false;
            }

            if (CellContext != null)
            {
                return Workspace.ActiveEditor.Document.IsTableLine(CellContext.CellPosition.Line + 1);
            }

            int line = Workspace.ActiveEditor.Selection.Start.Line;
            bool isLastTableLine = Workspace.ActiveEditor.Document.IsTableLine(line) && !Workspace.ActiveEditor.Document.IsTableLine(line + 1);
            return IsCaretInTable && !isLastTableLine;
        }

        /// <summary>
        /// From a cell menu the base check is skipped entirely, and the command is disabled only on
        /// the header row.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            if (CellContext != null)
            {
                return !CellContext.IsHeaderRow;
            }

            return base.IsEnabled(context);
        }

        /// <summary>
        /// The suffixed caption is used only when a cell context is present, so the main menu keeps
        /// the plain base caption.
        /// </summary>
        public override string Caption
        {
            get
            {
                if (CellContext == null)
                {
                    return base.Caption;
                }

                return base.Caption + Decode("`@^SW++", "¨ö\x0085ü1[ävÛR");
            }
        }

        public override string IconKey
        {
            get
            {
                // The icon key is the base key extended by a suffix from Decode.
                return base.IconKey + Decode("NztEAAQ", "");
            }
        }

        /// <summary>
        /// The caret's selection start is the default. The clicked cell's position replaces it only
        /// when both fromCellMenu is set and a cell context exists.
        /// </summary>
        public override void Execute(CommandTarget target, bool fromCellMenu)
        {
            TextPosition position = target.TableEditor.Selection.Start;
            if (fromCellMenu && CellContext != null)
            {
                position = CellContext.CellPosition;
            }

            target.TableEditor.MoveRowDown(position);
        }

        /// <summary>
        /// Sums the first four characters of key into a 16-bit char, which wraps past 65535. It
        /// then XORs each character with (seed + 7 * i) % 255, a mask in the range 0 to 254. For
        /// example, with seed 300, index 0 uses mask 45 and index 1 uses mask 52. Because XOR
        /// undoes itself, running the result through again with the same key returns the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Lets the user pick a table theme in a dialog and writes it as markup on the first line of
    /// the table under the caret.
    /// </summary>
    [Command("NotesTable.TableTheme")]
    public class TableThemeCommand : NotesTableCommand
    {
        /// <summary>
        /// Always available, without consulting the base class or the caret position.
        /// </summary>
        public override bool IsAvailable(CommandContext context)
        {
            return true;
        }

        public override string IconKey
        {
            get
            {
                return base.IconKey + Decode("", "");
            }
        }

        /// <summary>
        /// If the dialog returns no theme, nothing is changed. In replace mode, only markup already
        /// present on the first line is overwritten. Otherwise, new markup either replaces the
        /// existing markup or is appended to the end of that line.
        /// </summary>
        public override void Execute(CommandTarget target, bool fromCellMenu)
        {
            NotesTable table = Workspace.ActiveEditor.GetTable(Workspace.ActiveEditor.Selection.Start.Line);
            table.Parse();
            bool replaceExisting;
            TableTheme theme = TableThemeDialog.Show(out replaceExisting);
            int offset;
            int length;
            // The offset and length found here bound the existing markup; the two positions built
            // from them are only used when a markup object was found.
            TableMarkup existingMarkup = TableMarkupParser.Find(Workspace.ActiveEditor.Document.GetLineText(table.StartLine), out offset, out length);
            TextPosition markupStart = new TextPosition(table.StartLine, offset);
            TextPosition markupEnd = new TextPosition(table.StartLine, offset + length);
            if (theme != null)
            {
                bool added;
                if (replaceExisting)
                {
                    if (existingMarkup != null)
                    {
                        TableMarkup replacement = new TableMarkup();
                        theme.WriteTo(replacement, true);
                        Workspace.ActiveEditor.ReplaceText(replacement.ToString(), markupStart, markupEnd, out added, false);
                        Workspace.ActiveEditor.Redraw();
                    }

                    // In replace mode with no existing markup, the document is left as is and no
                    // redraw happens.
                    return;
                }

                TableMarkup markup = new TableMarkup();
                theme.WriteTo(markup, true);
                if (existingMarkup != null)
                {
                    Workspace.ActiveEditor.ReplaceText(markup.ToString(), markupStart, markupEnd, out added, false);
                }
                else
                {
                    // The end position is the line's full length, so the markup goes after any
                    // text already on the table's first line.
                    TextPosition lineEnd = new TextPosition(table.StartLine, Workspace.ActiveEditor.Document.GetLineText(table.StartLine).Length);
                    bool selectionChanged;
                    // The current selection is passed so the document can adjust it. Both the
                    // added flag and the selectionChanged flag are ignored here.
                    Workspace.ActiveEditor.Document.InsertText(lineEnd, markup.ToString(), Workspace.ActiveEditor.Selection, out added, out selectionChanged, false);
                }

                Workspace.ActiveEditor.Redraw();
            }
        }

        /// <summary>
        /// Same transform as the other classes' Decode. The copies are independent, so changing one
        /// affects only this class's icon key.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Moves the selected cell left, or the whole column when the selection is one column ending on
    /// the last row.
    /// </summary>
    [Command("NotesTable.MoveCellLeft")]
    public class MoveCellLeftCommand : NotesTableCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            if (!base.IsAvailable(context))
            {
                return false;
            }

            // GetCellRange fills the selection's first and last column and row indices;
            // startColumn must exceed 1 to count as movable.
            Workspace.ActiveEditor.GetCellRange(Workspace.ActiveEditor.Selection.Start, Workspace.ActiveEditor.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            bool canMoveLeft = startColumn > 1 && startColumn != -1;
            List<int> borderOffsets = GetColumnBorderOffsets(Workspace.ActiveEditor.Selection.Start.Line);
            // With fewer than three borders on the caret line there is no index 2 to read, so the
            // command is unavailable.
            if (borderOffsets.Count < 3)
            {
                return false;
            }

            // The caret must sit at or after the third border offset. For example, borders [0, 4,
            // 9, 15] give 9, so a caret at offset 5 makes the command unavailable.
            int firstCellStart = borderOffsets[2];
            return (IsCaretInTable | canMoveLeft) && Workspace.ActiveEditor.Selection.Start.Offset >= firstCellStart;
        }

        public override string IconKey
        {
            get
            {
                return base.IconKey + Decode("SqqBDZ\\", "\nPsCüåéÌ#v\x0090J´\\");
            }
        }

        public override void Execute(CommandTarget target, bool fromCellMenu)
        {
            // A selection in one column with endRow equal to RowCount - 1 takes the column path.
            // Both paths use the table editor's selection start rather than any cell-menu
            // position.
            NotesTable table = Workspace.ActiveEditor.GetTable(Workspace.ActiveEditor.Selection.Start.Line);
            Workspace.ActiveEditor.GetCellRange(Workspace.ActiveEditor.Selection.Start, Workspace.ActiveEditor.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            if (startColumn == endColumn && endRow == table.RowCount - 1)
            {
                target.TableEditor.MoveColumnLeft(target.TableEditor.Selection.Start);
            }
            else
            {
                target.TableEditor.MoveCellLeft(target.TableEditor.Selection.Start);
            }
        }

        /// <summary>
        /// Independent copy of the shared XOR transform; it reads the first four characters of key.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }


    /// <summary>
    /// Moves the selected cell right, or the whole column when the selection is one column ending
    /// on the last row.
    /// </summary>
    [Command("NotesTable.MoveCellRight")]
    public class MoveCellRightCommand : NotesTableCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            if (!base.IsAvailable(context))
            {
                return false;
            }

            NotesTable table = Workspace.ActiveEditor.GetTable(Workspace.ActiveEditor.Selection.Start.Line);
            Workspace.ActiveEditor.GetCellRange(Workspace.ActiveEditor.Selection.Start, Workspace.ActiveEditor.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            // The selection can move right while its last column is below ColumnCount - 2. For
            // example, with ColumnCount 6, an endColumn of 3 qualifies and 4 does not.
            bool canMoveRight = table != null && (endColumn < table.ColumnCount - 2 && endColumn != -1);
            List<int> borderOffsets = GetColumnBorderOffsets(Workspace.ActiveEditor.Selection.Start.Line);
            if (borderOffsets.Count < 3)
            {
                return false;
            }

            // Reads the third border from the end, minus one, as the rightmost allowed caret
            // offset. For example, borders [0, 4, 9, 15, 20] give index 2, offset 9, so the limit
            // is 8. The earlier count check keeps this index from going negative.
            int lastCellEnd = borderOffsets[borderOffsets.Count - 3] - 1;
            return (IsCaretInTable | canMoveRight) && Workspace.ActiveEditor.Selection.Start.Offset <= lastCellEnd;
        }

        public override string IconKey
        {
            get
            {
                return base.IconKey + Decode("", "");
            }
        }

        /// <summary>
        /// Same XOR transform as the other command classes, kept as a separate copy here.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        public override void Execute(CommandTarget target, bool fromCellMenu)
        {
            NotesTable table = Workspace.ActiveEditor.GetTable(Workspace.ActiveEditor.Selection.Start.Line);
            Workspace.ActiveEditor.GetCellRange(Workspace.ActiveEditor.Selection.Start, Workspace.ActiveEditor.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            // Mirrors the left move: a single-column selection reaching row RowCount - 1 moves the
            // whole column right.
            if (startColumn == endColumn && endRow == table.RowCount - 1)
            {
                target.TableEditor.MoveColumnRight(target.TableEditor.Selection.Start);
            }
            else
            {
                target.TableEditor.MoveCellRight(target.TableEditor.Selection.Start);
            }
        }
    }

    /// <summary>
    /// Moves the selected cell up, or the whole row when the selection is one row ending on column
    /// ColumnCount - 2.
    /// </summary>
    [Command("NotesTable.MoveCellUp")]
    public class MoveCellUpCommand : NotesTableCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            if (!base.IsAvailable(context))
            {
                return false;
            }

            Workspace.ActiveEditor.GetCellRange(Workspace.ActiveEditor.Selection.Start, Workspace.ActiveEditor.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            bool canMoveUp = startRow > 0;
            // Available when the caret is in a table below its first line, or when the selection
            // starts below row 0, even if the caret check fails.
            return (IsCaretInTable && !IsFirstTableLine(Workspace.ActiveEditor.Selection.Start.Line)) || canMoveUp;
        }

        public override string IconKey
        {
            get
            {
                return base.IconKey + Decode("", "ýWzò\x0012µ");
            }
        }

        public override void Execute(CommandTarget target, bool fromCellMenu)
        {
            NotesTable table = Workspace.ActiveEditor.GetTable(Workspace.ActiveEditor.Selection.Start.Line);
            Workspace.ActiveEditor.GetCellRange(Workspace.ActiveEditor.Selection.Start, Workspace.ActiveEditor.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            // For example, with ColumnCount 5, a selection within one row whose end column is 3
            // moves the whole row; any other selection moves cells.
            if (startRow == endRow && endColumn == table.ColumnCount - 2)
            {
                target.TableEditor.MoveRowUp(target.TableEditor.Selection.Start);
            }
            else
            {
                target.TableEditor.MoveCellUp(target.TableEditor.Selection.Start);
            }
        }

        /// <summary>
        /// Same XOR transform; it reads key[0] through key[3] to form the seed.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Moves the selected cell down, or the whole row when the selection is one row ending on
    /// column ColumnCount - 2.
    /// </summary>
    [Command("NotesTable.MoveCellDown")]
    public class MoveCellDownCommand : NotesTableCommand
    {
        public override bool IsAvailable(CommandContext context)
        {
            if (!base.IsAvailable(context))
            {
                return false;
            }

            NotesTable table = Workspace.ActiveEditor.GetTable(Workspace.ActiveEditor.Selection.Start.Line);
            Workspace.ActiveEditor.GetCellRange(Workspace.ActiveEditor.Selection.Start, Workspace.ActiveEditor.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            // The selection can move down when a row exists after its last one. For example, with
            // RowCount 4, an endRow of 2 qualifies and 3 does not. An endRow of -1 from
            // GetCellRange is excluded.
            bool canMoveDown = table != null && (endRow + 1 < table.RowCount && endRow != -1);
            int line = Workspace.ActiveEditor.Selection.Start.Line;
            bool isLastTableLine = Workspace.ActiveEditor.Document.IsTableLine(line) && !Workspace.ActiveEditor.Document.IsTableLine(line + 1);
            // Like MoveRowDown's caret test, a caret on the table's last line fails the first
            // clause; canMoveDown can still make the command available.
            return (IsCaretInTable && !isLastTableLine) || canMoveDown;
        }

        public override string IconKey
        {
            get
            {
                return base.IconKey + Decode("jFXY-%5", "");
            }
        }

        public override void Execute(CommandTarget target, bool fromCellMenu)
        {
            NotesTable table = Workspace.ActiveEditor.GetTable(Workspace.ActiveEditor.Selection.Start.Line);
            Workspace.ActiveEditor.GetCellRange(Workspace.ActiveEditor.Selection.Start, Workspace.ActiveEditor.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            // Same row-or-cell choice as the up move, calling MoveRowDown or MoveCellDown on the
            // table editor's selection start.
            if (startRow == endRow && endColumn == table.ColumnCount - 2)
            {
                target.TableEditor.MoveRowDown(target.TableEditor.Selection.Start);
            }
            else
            {
                target.TableEditor.MoveCellDown(target.TableEditor.Selection.Start);
            }
        }

        /// <summary>
        /// Same XOR transform as the other command classes, duplicated in this class.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Sets the alignment of the column at the clicked cell or at the caret to left.
    /// </summary>
    [Command("NotesTable.JustifyColumnLeft")]
    public class JustifyColumnLeftCommand : NotesTableCommand
    {
        public override string Caption
        {
            get
            {
                if (CellContext == null)
                {
                    return base.Caption;
                }

                // Adds a suffix only for cell-menu use; otherwise the base caption is returned
                // unchanged.
                return base.Caption + Decode("", "\r\u007F\\î'Ô/m±,¯");
            }
        }

        public override string IconKey
        {
            get
            {
                return base.IconKey + Decode("ÐðÎÃÇÛÛ", "µJ!q\x0001");
            }
        }

        /// <summary>
        /// The reverse of MoveRowDown's check: from a cell menu, this is enabled only when the
        /// clicked cell is in the header row.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            if (CellContext != null)
            {
                return CellContext.IsHeaderRow;
            }

            return base.IsEnabled(context);
        }

        /// <summary>
        /// A cell context alone makes the command available. Without one, both the base check and
        /// the caret-in-table test must pass.
        /// </summary>
        public override bool IsAvailable(CommandContext context)
        {
            return (CellContext != null) || (base.IsAvailable(context) && IsCaretInTable);
        }

        public override void Execute(CommandTarget target, bool fromCellMenu)
        {
            // The clicked cell's position is used only when both fromCellMenu and a cell context
            // are present.
            TextPosition position = target.TableEditor.Selection.Start;
            if (fromCellMenu && CellContext != null)
            {
                position = CellContext.CellPosition;
            }

            target.TableEditor.SetColumnAlignment(position, TextAlignment.Left);
        }

        /// <summary>
        /// Last copy of the shared transform. Captions and icon keys depend on every copy keeping
        /// the same seed and mask formula.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
