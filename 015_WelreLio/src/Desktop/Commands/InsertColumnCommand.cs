/*
 * Inserts a column at the context cell's position when invoked from the context menu with a cell
 * present, and at the editor's selection start otherwise. Enabling and visibility come from the
 * base class.
 */
using Ixlerio.Text;
using WelreLio.Core.Commands;
using WelreLio.Ui.Editor;
using WelreLio.Ui.Notes;
using WelreLio.UI.Windows.NotesTable.Menus;

#pragma warning disable S3776, S1481, S125, S1135

namespace WelreLio.Desktop.Commands
{
    [CommandName("NotesTable.InsertColumn")]
    public class InsertColumnCommand : NotesTableCommand
    {
        public override void Execute(CommandTarget context, bool fromContextMenu)
        {
            TextPosition position = context.Editor.Selection.Start;

            if (fromContextMenu && ContextCell != null)
                position =
                    ContextCell.Position;

            context.Editor.InsertColumn(position);
        }
    }
}
