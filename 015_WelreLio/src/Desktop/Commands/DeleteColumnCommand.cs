/*
 * Deletes the table column under the right-clicked cell or under the selection start. On context
 * menus it is shown only when the clicked target is a column.
 */
using Ixlerio.Text;
using WelreLio.Core.Commands;
using WelreLio.Ui.Editor;
using WelreLio.Ui.Notes;

#pragma warning disable S3776, S1481, S125, S1135

namespace WelreLio.Desktop.Commands
{
    [CommandName("NotesTable.DeleteColumn")]
    public class DeleteColumnCommand : NotesTableCommand
    {
        public override bool IsEnabled(
            CommandInvocation invocation)
        {
            // A context-menu target enables the command by itself. Otherwise the base checks must
            // pass and the whole selection range must lie inside a table.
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

            context.TableEditor.DeleteColumn(position);
        }
    }
}
