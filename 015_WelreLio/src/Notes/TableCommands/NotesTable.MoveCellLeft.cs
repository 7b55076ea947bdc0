/*
 * Decides when a cell in a table note may move left and then moves it. CanExecute reads the
 * selection from NotesPanel.Editor, gets its row from GetCellRange and compares the caret offset
 * with the paragraph's column offsets. Execute reads the same selection, then either moves a whole
 * column or just the cell through context.Editor.
 */
namespace WelreLio.Notes.TableCommands {
    /// <summary>
    /// Command to move the selected cell left inside a table note.
    /// </summary>
    [Command("NotesTable.MoveCellLeft")]
    public class MoveCellLeftCommand : TableCommand {
        public override bool CanExecute(CommandContext context) {
            if (!base.CanExecute(context))
                return false;
            // GetCellRange fills the row, column and counts for the span from selection start to
            // end; only rowNum is used below.
            NotesPanel.Editor.GetCellRange(NotesPanel.Editor.Selection.Start, NotesPanel.Editor.Selection.End, out int rowNum, out int columnNum, out int rowCount, out int columnCount);
            // True only for rowNum of 2 or more.
            bool first = rowNum > 1 && !(rowNum == -1);
            var range = GetColumnOffsets(NotesPanel.Editor.Selection.Start.Paragraph);
            // With fewer than three offsets there is no range[2] to read, so the command stays
            // disabled.
            if (range.Count < 3)
                return false;
            int lastColumn = range[2];
            // `|` binds tighter than `&&`, so this is (IsInTable | first) && offset >= range[2];
            // with offsets [0, 5, 12] the caret must sit at 12 or later.
            return IsInTable | first && !(NotesPanel.Editor.Selection.Start.Offset < lastColumn);
        }
        public override string ToolTip {
            get {
                return base.ToolTip + Decode("", "9´\nÙà");
            }
        }
        public override void Execute(ExecuteContext context, bool fromContextMenu) {
            var table = NotesPanel.Editor.GetTable(NotesPanel.Editor.Selection.Start.Paragraph);
            NotesPanel.Editor.GetCellRange(NotesPanel.Editor.Selection.Start, NotesPanel.Editor.Selection.End, out int rowNum, out int columnNum, out int rowCount, out int columnCount);
            // When the selection's start row equals its row count and columnCount is
            // table.ColumnCount - 1, the whole column moves left and the single-cell move is
            // skipped.
            if (rowNum == rowCount && columnCount == table.ColumnCount - 1) {
                context.Editor.MoveColumnLeft(context.Editor.Selection.Start);
                return;
            }
            context.Editor.MoveCellLeft(context.Editor.Selection.Start);
        }
        /// <summary>
        /// Sums the first four key characters into one char c, so the key needs at least four, then
        /// XORs character i with (c + 7i) % 255, since % binds before ^; with c = 100 the first
        /// three masks are 100, 107 and 114.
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
