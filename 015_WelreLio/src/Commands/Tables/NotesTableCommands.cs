/*
 * Defines the notes-editor table commands that insert, delete and duplicate rows, move columns
 * left or right, move rows up or down, and apply a table theme from the clipboard. Each command
 * decides in CanExecute whether it applies, using the command's Section when one is set and the
 * editor's current selection cell otherwise. Execute makes the same choice when called with
 * fromSection and passes the chosen cell to the matching editor method. Several commands extend
 * their Keywords and Synonyms with text built by a private DecodeString helper, which each class
 * repeats. TableTheme reads a serialized theme from TableThemeClipboard and either restyles the
 * table found in the selected row's notes or inserts a new table.
 */
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Notes;
using Ixlerio.Tables;

namespace WelreLio.Commands.Tables
{
    #region Row

    /// <summary>
    /// Inserts a row at the Section's cell or at the selection cell.
    /// </summary>
    [Command("NotesTable.InsertRow")]
    public class InsertRowCommand : NotesTableCommand
    {
        /// <summary>
        /// Enabled when a table is selected, or when the selection row lies just past the table.
        /// For example, if rows 3 to 5 are table rows and the selection is on row 6, then
        /// IsTableRow(6) is false and IsTableRow(5) is true, so the command is enabled.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            if (!base.CanExecute(context)) return false;
            int row = NotesEditor.Current.Selection.Cell.Row;
            bool isValidRow = !NotesEditor.Current.Table.IsTableRow(row) && NotesEditor.Current.Table.IsTableRow(row - 1);
            return IsTableSelected || isValidRow;
        }

        public override void Execute(CommandExecutionContext context, bool fromSection)
        {
            TableCell cell = context.Editor.Selection.Cell;
            // The Section's cell replaces the selection cell only when the call comes from a
            // section and a Section exists.
            if (fromSection && Section != null) cell = Section.Cell;
            context.Editor.InsertRow(cell);
        }
    }
    
    [Command("NotesTable.DeleteRow")]
    public class DeleteRowCommand : NotesTableCommand
    {
        public DeleteRowCommand() { }
        
        public override bool CanExecute(CommandContext context)
        {
            // Because && binds tighter than ||, a Section alone enables deletion without calling
            // base.CanExecute. Without a Section, both the base check and a table selection are
            // required.
            return Section != null || base.CanExecute(context) && IsTableSelected;
        }

        public override bool IsVisible(CommandContext context)
        {
            // Row commands are hidden when the section is a column section.
            if (Section != null) return !Section.IsColumn;
            return base.IsVisible(context);
        }

        public override void Execute(CommandExecutionContext context, bool fromSection)
        {
            TableCell cell = context.Editor.Selection.Cell;
            if (fromSection && Section != null) cell = Section.Cell;
            context.Editor.DeleteRow(cell);
        }
    }
    
    [Command("NotesTable.DuplicateRow")]
    public class DuplicateRowCommand : NotesTableCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return Section != null || base.CanExecute(context) && IsTableSelected;
        }

        public override bool IsVisible(CommandContext context)
        {
            if (Section != null) return !Section.IsColumn;
            return base.IsVisible(context);
        }

        public override void Execute(CommandExecutionContext context, bool fromSection)
        {
            TableCell cell = context.Editor.Selection.Cell;
            if (fromSection && Section != null) cell = Section.Cell;
            context.Editor.DuplicateRow(cell);
        }
    }
    #endregion

    #region Column

    [Command("NotesTable.MoveColumnLeft")]
    public class MoveColumnLeftCommand : NotesTableCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            // With a Section, the column header index must be greater than 1, and the base check
            // is skipped.
            if (Section != null) return Section.ColumnHeader.Index > 1;

            if (!base.CanExecute(context)) return false;
            List<int> columns = GetColumnPositions(NotesEditor.Current.Selection.Cell.Row);
            // Fewer than three column positions in the row disables the command.
            if (columns.Count < 3) return false;
            int maximumOfColumns = columns[2];
            // The selection column must be at or beyond the third position. For example, with
            // positions [0,4,8,12] the column must be at least 8.
            return IsTableSelected && NotesEditor.Current.Selection.Cell.Column >= maximumOfColumns;
        }

        public override bool IsVisible(CommandContext context)
        {
            if (Section != null) return Section.IsColumn;
            return base.IsVisible(context);
        }

        public override string Keywords
        {
            get
            {
                if (Section == null) return base.Keywords;
                // Extra keyword text is appended only when a Section is set.
                return base.Keywords + DecodeString("8èæëÿóÃ", "\u00A0\r\u009D/«í1¯");
            }
        }

        public override string Synonyms
        {
            get
            {
                // Synonyms are extended even when no Section is set.
                return base.Synonyms + DecodeString("Éû÷ÄÎÀÒ", "");
            }
        }

        public override void Execute(CommandExecutionContext context, bool fromSection)
        {
            TableCell cell = context.Editor.Selection.Cell;
            if (fromSection && Section != null) cell = Section.Cell;
            context.Editor.MoveColumnLeft(cell);
        }

        /// <summary>
        /// The key is the sum of the first four characters of keyText truncated to a char, and any
        /// further characters are ignored. Each character is XORed with (key + 7*i) mod 255, so the
        /// mask changes with the position and stays within 0 to 254. For example, a key of 400 at i
        /// = 2 gives (400 + 14) % 255 = 159. Running the same transform again with the same key
        /// restores the input.
        /// </summary>
        private static string DecodeString(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            return new string(chars);
        }
    }

    [Command("NotesTable.MoveColumnRight")]
    public class MoveColumnRightCommand : NotesTableCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            if (!base.CanExecute(context)) return false;

            List<int> columns;
            if (Section != null) {
                columns = GetColumnPositions(Section.Cell.Row);
                // Unlike MoveColumnLeft, this path runs the base check first. The header index
                // must be below Count - 3, so with 7 positions the index must be under 4.
                return Section.ColumnHeader.Index < columns.Count - 3;
            }

            columns = GetColumnPositions(NotesEditor.Current.Selection.Cell.Row);
            if (columns.Count < 3) return false;
            // The limit is the third-from-last position minus one. For example, positions
            // [0,4,8,12,16] give columns[2] = 8 and a limit of 7, so the selection column must be
            // 7 or less.
            int minimumOfColumns = columns[columns.Count - 3] - 1;
            return IsTableSelected && NotesEditor.Current.Selection.Cell.Column <= minimumOfColumns;
        }

        public override bool IsVisible(CommandContext context)
        {
            if (Section != null) return Section.IsColumn;
            return base.IsVisible(context);
        }

        public override string Keywords
        {
            get
            {
                if (Section == null) return base.Keywords;
                return base.Keywords + DecodeString("ÿ\u00AD¥¶°\u008E\u0080", "£jÆèFýç");
            }
        }

        public override string Synonyms
        {
            get
            {
                return base.Synonyms + DecodeString("vR,-999", "×¦\u000C©¿¤¤Þ");
            }
        }

        public override void Execute(CommandExecutionContext context, bool fromSection)
        {
            TableCell cell = context.Editor.Selection.Cell;
            if (fromSection && Section != null) cell = Section.Cell;
            context.Editor.MoveColumnRight(cell);
        }

        /// <summary>
        /// Uses the same XOR transform as the helper in MoveColumnLeftCommand.
        /// </summary>
        private static string DecodeString(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            return new string(chars);
        }
    }
    #endregion

    #region Move rows up/down

    [Command("NotesTable.MoveRowUp")]
    public class MoveRowUpCommand : NotesTableCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            // With a Section, only the first-row test applies and base.CanExecute is not
            // consulted.
            if (Section != null) return !IsFirstRow(Section.Cell.Row);
            return base.CanExecute(context) && IsTableSelected && !IsFirstRow(NotesEditor.Current.Selection.Cell.Row);
        }

        public override bool IsVisible(CommandContext context)
        {
            if (Section != null) return !Section.IsColumn;
            return base.IsVisible(context);
        }

        public override string Keywords
        {
            get
            {
                if (Section == null) return base.Keywords;
                // Keywords gain text only with a Section, and Synonyms always do.
                return base.Keywords + DecodeString("o]U& >0", "åyåçm!¦Ç");
            }
        }

        public override string Synonyms
        {
            get
            {
                return base.Synonyms + DecodeString("", "î·ÇR\u0008&");
            }
        }

        public override void Execute(CommandExecutionContext context, bool fromSection)
        {
            TableCell cell = context.Editor.Selection.Cell;
            if (fromSection && Section != null) cell = Section.Cell;
            context.Editor.MoveRowUp(cell);
        }

        /// <summary>
        /// Uses the same XOR transform as the other command classes.
        /// </summary>
        private static string DecodeString(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            return new string(chars);
        }
    }
    
    [Command("NotesTable.MoveRowDown")]
    public class MoveRowDownCommand : NotesTableCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            if (!base.CanExecute(context)) return false;

            // With a Section, the row after the section's row must still belong to the table.
            if (Section != null)
                return NotesEditor.Current.Table.IsTableRow(Section.Cell.Row + 1);

            int row = NotesEditor.Current.Selection.Cell.Row;
            // A row counts as last only when it is a table row and the next row is not. A
            // selection outside the table is therefore not last, and only IsTableSelected decides.
            bool isLastRow = NotesEditor.Current.Table.IsTableRow(row) && !NotesEditor.Current.Table.IsTableRow(row + 1);
            return IsTableSelected && !isLastRow;
        }

        public override bool IsVisible(CommandContext context)
        {
            if (Section != null) return !Section.IsColumn;
            return base.IsVisible(context);
        }

        public override string Keywords
        {
            get
            {
                if (Section == null) return base.Keywords;
                return base.Keywords + DecodeString("Eg{xJDV", "[HxêÕ\u0095²´µ_ü");
            }
        }

        public override string Synonyms
        {
            get
            {
                return base.Synonyms + DecodeString("ø¨¦«¿³\u0083", "\u00030\u0094òµ1B");
            }
        }

        public override void Execute(CommandExecutionContext context, bool fromSection)
        {
            TableCell cell = context.Editor.Selection.Cell;
            if (fromSection && Section != null) cell = Section.Cell;
            context.Editor.MoveRowDown(cell);
        }

        /// <summary>
        /// Uses the same XOR transform as the other command classes.
        /// </summary>
        private static string DecodeString(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            return new string(chars);
        }
    }
    #endregion

    #region Theme

    [Command("NotesTable.TableTheme")]
    public class TableThemeCommand : NotesTableCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            // Always enabled, with no base or selection check.
            return true;
        }

        public override string Synonyms
        {
            get
            {
                return base.Synonyms + DecodeString("YKGT^P\"", "8ñ¬Dô");
            }
        }

        public override void Execute(CommandExecutionContext context, bool fromSection)
        {
            // The contents come from the selection's row and are loaded before TableId is read.
            NotesContents tables = NotesEditor.Current.GetNotesContents(NotesEditor.Current.Selection.Cell.Row);
            tables.EnsureLoaded();

            SerializedTable theme; bool themeOnly;
            // themeOnly reports whether the clipboard holds only styling or a whole table. A null
            // theme makes Execute do nothing.
            theme = TableThemeClipboard.GetTheme(out themeOnly);
            TableNode existingTable;
            int index, rowCount;
            // FindTable returns the existing table or null, together with its start index and row
            // count. The applied range runs from index to index + rowCount, so index 2 with 3 rows
            // spans rows 2 to 5.
            existingTable = TableRange.FindTable(NotesEditor.Current.Table.GetRows(tables.TableId), out index, out rowCount);
            TableCell firstCell = new TableCell(tables.TableId, index);
            TableCell lastCell = new TableCell(tables.TableId, index + rowCount);
            
            if (theme != null)
            {
                bool applied;
                // A style-only theme only restyles an existing table. With no table, the method
                // returns without inserting anything or refreshing the view.
                if (themeOnly)
                {
                    if (existingTable != null)
                    {
                        TableNode themeNode = new TableNode();
                        theme.DeserializeToParent(themeNode, true);
                        NotesEditor.Current.ApplyTableTheme(themeNode.ToString(), firstCell, lastCell, out applied, false);
                        NotesEditor.Current.RefreshView();
                    }
                    return;
                }

                // A full table is deserialized into a fresh node, then it either restyles the
                // existing table or is inserted as a new one.
                TableNode tableNode = new TableNode();
                theme.DeserializeToParent(tableNode, true);

                if (existingTable != null)
                {
                    NotesEditor.Current.ApplyTableTheme(tableNode.ToString(), firstCell, lastCell, out applied, false);
                }
                else
                {
                    // The end cell's row equals the number of rows under this TableId, so the new
                    // table goes after the last existing row.
                    TableCell endCell = new TableCell(tables.TableId, NotesEditor.Current.Table.GetRows(tables.TableId).Length);
                    bool inserted;
                    NotesEditor.Current.Table.InsertTable(endCell, tableNode.ToString(), NotesEditor.Current.Selection, out applied, out inserted, false);
                }

                // The view is refreshed after either the restyle or the insert.
                NotesEditor.Current.RefreshView();
            }
        }

        /// <summary>
        /// Uses the same XOR transform as the other command classes.
        /// </summary>
        private static string DecodeString(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            return new string(chars);
        }
    }
    #endregion
}
