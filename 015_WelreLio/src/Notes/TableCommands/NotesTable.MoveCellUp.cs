/*
 * Decides when a cell in a table note may move up and then moves it. The enable test mixes a
 * first-row check on the selection's paragraph with the column that GetCellRange reports. Execute
 * turns the request into a whole-row move in one layout and a single-cell move otherwise.
 */
namespace WelreLio.Notes.TableCommands {
    /// <summary>
    /// Command to move the selected cell up inside a table note.
    /// </summary>
    [Command("NotesTable.MoveCellUp")]
    public class MoveCellUpCommand : TableCommand {
        public override bool CanExecute(CommandContext context) {
            if (!base.CanExecute(context))
                return false;
            NotesPanel.Editor.GetCellRange(NotesPanel.Editor.Selection.Start, NotesPanel.Editor.Selection.End, out int rowNum, out int columnNum, out int rowCount, out int columnCount);
            // first holds for any column number above zero.
            bool first = columnNum > 0;
            // The outer `|` does not short-circuit and sits outside the parenthesis, so a positive
            // columnNum enables the command even when IsInTable is false or the row is the first.
            return (IsInTable
                   && !IsFirstRow(NotesPanel.Editor.Selection
                       .Start.Paragraph))
                   | first;
        }
        public override string ToolTip {
            get {
                return base.ToolTip + Decode("_MEVP. ", "ùßßcì");
            }
        }
        public override void Execute(ExecuteContext context, bool fromContextMenu) {
            var table = NotesPanel.Editor.GetTable(NotesPanel.Editor.Selection.Start.Paragraph);
            NotesPanel.Editor.GetCellRange(NotesPanel.Editor.Selection.Start, NotesPanel.Editor.Selection.End, out int rowNum, out int columnNum, out int rowCount, out int columnCount);
            // When columnNum equals columnCount and rowCount is table.RowCount - 2, MoveRowUp
            // moves the whole row and the cell move is skipped; with RowCount 5 that needs
            // rowCount 3.
            if (columnNum == columnCount && rowCount == table.RowCount - 2) {
                context.Editor.MoveRowUp(context.Editor.Selection.Start);
                return;
            }
            context.Editor.MoveCellUp(context.Editor.Selection.Start);
        }
        /// <summary>
        /// The mask for character i is (c + 7i) % 255, with c the sum of the key's first four
        /// characters.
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
