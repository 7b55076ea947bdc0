/*
 * Holds two duplication commands. One copies the column at the clicked cell or at the selection
 * start. The other decides from the selected block of cells whether to copy a column or a row. The
 * second command recomputes the same whole-column and whole-row tests in IsEnabled and in
 * ExecuteOnTable, reading the table and cell range of the current selection each time, so the two
 * tests must be kept in step.
 */
using Ixlerio.Tables;
using Ixlerio.Text;
using WelreLio.Core.Commands;
using WelreLio.Ui.Editor;
using WelreLio.Ui.Notes;

#pragma warning disable S3776, S1481, S125, S1135

namespace WelreLio.Desktop.Commands
{
    [CommandName("NotesTable.DuplicateColumn")]
    public class DuplicateColumnCommand : NotesTableCommand
    {
        public override bool IsEnabled(
            CommandInvocation invocation)
        {
            return (MenuTarget != null) ||
                   (base.IsEnabled(invocation) &&
                    IsSelectionInTable);
        }

        public override bool IsVisible(
            CommandInvocation invocation)
        {
            if (MenuTarget != null)
                return MenuTarget.IsColumn;

            return base.IsVisible(invocation);
        }

        public override void ExecuteOnTable(NotesEditorContext context, bool fromContextMenu)
        {
            TextPosition position = context.TableEditor.Selection.Start;

            if (fromContextMenu && MenuTarget != null)
                position =
                    MenuTarget.Position;

            context.TableEditor.DuplicateColumn(position);
        }
    }

    [CommandName("NotesTable.DuplicateColumnOrRow")]
    public class DuplicateColumnOrRowCommand : NotesTableCommand
    {
        public override bool IsEnabled(
            CommandInvocation invocation)
        {
            if (!base.IsEnabled(invocation))
                return false;

            TableInfo table =
                Editor.Document.GetTable(
                    Editor.Document.Selection.Start.Line);

            // GetCellRange fills the four indices for the cells spanned by the selection's start
            // and end positions.
            int startColumn, startRow, endColumn, endRow;
            Editor.
                Document.GetCellRange(
                    Editor.Document
                        .Selection.Start, Editor.
                        Document.Selection.End,
                    out startColumn, out startRow, out endColumn, out endRow);
            // Enabled only for a full column (one column, rows 0 through RowCount - 1) or a full
            // row (one row, columns 1 through ColumnCount - 2). For example, with ColumnCount 5 a
            // row selection must span columns 1 to 3, so column indices 0 and 4 are outside the
            // row test.
            return ((startColumn == endColumn) &&
                    startRow == 0 &&
                    endRow ==
                    table.RowCount -
                    1) ||
                   (startRow == endRow &&
                    startColumn == 1 &&
                    endColumn ==
                    table.ColumnCount - 2);
        }

        public override void ExecuteOnTable(NotesEditorContext context, bool fromContextMenu)
        {
            TableInfo table =
                Editor.Document.GetTable(
                    Editor.Document.Selection.Start.Line);

            int startColumn, startRow, endColumn, endRow;
            Editor.
                Document.GetCellRange(
                    Editor.Document
                        .Selection.Start, Editor.
                        Document.Selection.End,
                    out startColumn, out startRow, out endColumn, out endRow);
            bool isWholeColumn =
                ((startColumn == endColumn) &&
                 startRow == 0 &&
                 endRow ==
                 table.RowCount - 1);
            bool isWholeRow =
                (startRow == endRow &&
                 startColumn == 1 &&
                 endColumn ==
                 table.ColumnCount - 2);

            // When a selection passes both tests, the whole-column case wins. Duplication uses the
            // selection start and ignores any context-menu target.
            if (isWholeColumn)
            {
                // Duplicate the current column
                context.TableEditor.DuplicateColumn(
                    context.TableEditor.Selection.Start);
                return;
            }

            // If neither test holds, nothing is duplicated.
            if (isWholeRow)
                context.TableEditor.DuplicateRow(
                    context.TableEditor.Selection.Start);
        }
    }
}
