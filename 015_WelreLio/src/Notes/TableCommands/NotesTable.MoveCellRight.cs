/*
 * Decides when a cell in a table note may move right and then moves it. CanExecute needs a table,
 * checks the selection's row count against the table's rows and requires the caret to sit before
 * an offset taken from near the end of the paragraph's column offsets. Execute moves the whole
 * column in one case and a single cell otherwise.
 */
namespace WelreLio.Notes.TableCommands {
    /// <summary>
    /// Command to move the selected cell right inside a table note.
    /// </summary>
    [Command("NotesTable.MoveCellRight")]
    public class MoveCellRightCommand : TableCommand {
        public override bool CanExecute(CommandContext context) {
            if (!base.CanExecute(context))
                return false;
            var table = NotesPanel.Editor.GetTable(NotesPanel.Editor.Selection.Start.Paragraph);
            NotesPanel.Editor.GetCellRange(NotesPanel.Editor.Selection.Start, NotesPanel.Editor.Selection.End, out int rowNum, out int columnNum, out int rowCount, out int columnCount);
            // first needs a table and rowCount below table.RowCount - 2; with RowCount 6, rowCount
            // may be at most 3.
            bool first = table != null && (rowCount < table.RowCount - 2 && !(rowCount == -1));
            var range = GetColumnOffsets(NotesPanel.Editor.Selection.Start.Paragraph);
            if (range.Count < 3)
                return false;
            // The limit is the third-from-last offset minus one; with offsets [0, 5, 12, 20, 30]
            // it is 12 - 1 = 11. The Count check above keeps the index at zero or more.
            int lastColumn =
                range[range.Count - 3] - 1;
            // Parsed as (IsInTable | first) && offset <= lastColumn, so with the limit 11 the
            // caret must be at offset 11 or earlier.
            return IsInTable | first && !(NotesPanel.Editor.Selection.Start.Offset > lastColumn);
        }
        public override string ToolTip {
            get {
                return base.ToolTip + Decode("[IIJ\\R$", "");
            }
        }
        public override void Execute(ExecuteContext context, bool fromContextMenu) {
            var table = NotesPanel.Editor.GetTable(NotesPanel.Editor.Selection.Start.Paragraph);
            NotesPanel.Editor.GetCellRange(NotesPanel.Editor.Selection.Start, NotesPanel.Editor.Selection.End, out int rowNum, out int columnNum, out int rowCount, out int columnCount);
            // The same test as the left move: a matching start row and row count with columnCount
            // at table.ColumnCount - 1 moves the entire column instead of one cell.
            if (rowNum == rowCount && columnCount == table.ColumnCount - 1) {
                context.Editor.MoveColumnRight(context.Editor.Selection.Start);
                return;
            }
            context.Editor.MoveCellRight(context.Editor.Selection.Start);
        }
        /// <summary>
        /// XORs each character i with ((sum of the first four key chars) + 7i) % 255; the key must
        /// hold at least four characters.
        /// </summary>
        private static string Decode(string text, string key) {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++) {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
