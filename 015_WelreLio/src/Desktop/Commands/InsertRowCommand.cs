/*
 * Inserts a table row at the context-menu target or at the selection start. It also counts the
 * first line after a table as a place where it is enabled.
 */
using Ixlerio.Text;
using WelreLio.Core.Commands;
using WelreLio.Ui.Editor;
using WelreLio.Ui.Notes;

#pragma warning disable S3776, S1481, S125, S1135

namespace WelreLio.Desktop.Commands
{
    [CommandName("NotesTable.InsertRow")]
    public class InsertRowCommand : NotesTableCommand
    {
        public override bool IsEnabled(
            CommandInvocation invocation)
        {
            if (!base.IsEnabled(invocation))
                return false;

            int line =
                Editor.Document.Selection.Start.Line;
            // True on the line directly after a table's last line, where the start line is not a
            // table line but line - 1 is.
            bool isBelowTable =
                (!Editor.Document
                    .TableLayout.IsTableLine(
                        line) &&
                 Editor.Document
                     .TableLayout.IsTableLine(
                         line - 1));

            return IsSelectionInTable || isBelowTable;
        }

        public override void ExecuteOnTable(NotesEditorContext context, bool fromContextMenu)
        {
            TextPosition position = context.TableEditor.Selection.Start;

            if (fromContextMenu && MenuTarget != null)
                position =
                    MenuTarget.Position;

            context.TableEditor.InsertRow(position);
        }
    }
}
