/*
 * Menu command that selects the body of the table holding the caret, from the first cell of the
 * second row to the last cell of the second-to-last row.
 */
using System.Linq;
using WelreLio.Commands;
using WelreLio.Notes;
namespace WelreLio.Desktop.NotesCommands
{
    [MenuCommand("NotesTable.SelectAllInTable")]
    public class SelectAllInTableCommand : NotesCommand
    {
        public override bool IsEnabled(MenuItem item) {
            // The null check comes first so that short-circuiting never reads IsInTable on a null
            // CaretInfo.
            return !(CaretInfo is null) && CaretInfo.IsInTable && IsNotesFocused;
        }
        public override bool IsVisible(MenuItem item) {
            return IsEnabled(item);
        }
        public override void Execute(ItemMenuArg arg, bool singleOnly) {
            Ixlerio.Tables.Table table = NotesPanel.ActiveEditor.GetTable(NotesPanel.ActiveEditor.Selection.Start.Block);
            // Rows 1 and RowCount - 2 are the bounds, so the first and last rows stay out of the
            // selection; in a table of 5 rows and 3 columns the selection runs from cell (1, 0) to
            // cell (3, 2).
            Ixlerio.TextModel.TextPosition start = table.GetCell(1, 0).Start;
            Ixlerio.TextModel.TextPosition end = table.GetCell(table.RowCount - 2, table.ColumnCount - 1).End;
            NotesPanel.ActiveEditor.Select(start, end, true);
        }
    }
}
