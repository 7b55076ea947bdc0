/*
 * Provides notes-editor table commands that insert, delete or duplicate columns, or duplicate a
 * row. NotesTableCommand turns each Execute into an ExecuteOnTable call, passing the panel and
 * whether the command came from the context menu. The column commands act at the right-clicked
 * table cell when one is available from the context menu, and otherwise at the selection start.
 * Menus show these commands on a table line or on a line just above or below one, but by default
 * they run only when the selection starts on a table line.
 */
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Messages;
using WelreLio.Model;
using WelreLio.Model.Base;
using WelreLio.Services;
using WelreLio.Window;
using Xwt;

namespace WelreLio.Desktop.Commands
{
    public abstract class NotesTableCommand : NotesCommand
    {
        /// <summary>
        /// fromContextMenu is true only when the command source is ContextMenu; subclasses use it
        /// to decide whether ContextCell or the selection gives the target position.
        /// </summary>
        public abstract void ExecuteOnTable(NotesPanel panel, bool fromContextMenu);

        /// <summary>
        /// Null when there is no context-menu target or that target has no table cell; the
        /// null-conditional keeps the getter from throwing in either case.
        /// </summary>
        internal Ixlerio.Tables.TableCellTarget ContextCell
        {
            get
            {
                return AppCommand.ContextMenuTarget?.TableCell;
            }
        }

        /// <summary>
        /// True for the top row of a table: the line is a table line and the line above it is not.
        /// </summary>
        internal bool IsFirstTableLine(int line)
        {
            return AppCommand.NotesEditor.Document.IsTableLine(line) && !AppCommand.NotesEditor.Document.IsTableLine(line - 1);
        }

        /// <summary>
        /// Parses the text of one document line with NotesTableParser and returns the cell offsets
        /// as a list, with false passed as the parser's second argument.
        /// </summary>
        internal List<int> GetCellOffsets(int line)
        {
            return Ixlerio.Text.NotesTableParser.GetCellOffsets(AppCommand.NotesEditor.Document.GetLine(line), false).ToList();
        }

        internal bool HasTableSelection
        {
            get
            {
                // Decided by the document from the full selection, start and end, not just the
                // line the start is on.
                return AppCommand.NotesEditor.Document.IsTableSelection(AppCommand.NotesEditor.Selection.Start, AppCommand.NotesEditor.Selection.End);
            }
        }

        protected override void Execute(CommandContext context)
        {
            bool fromContextMenu = context.Source == CommandSource.ContextMenu;
            ExecuteOnTable(Panel, fromContextMenu);
        }

        public override bool IsVisible(CommandContext context)
        {
            int line = AppCommand.NotesEditor.Selection.Start.Line;
            bool onTable = AppCommand.NotesEditor.Document.IsTableLine(line);
            bool beforeTable = !onTable && AppCommand.NotesEditor.Document.IsTableLine(line + 1);
            bool afterTable = !onTable && AppCommand.NotesEditor.Document.IsTableLine(line - 1);
            // Visibility is wider than CanExecute: a caret one line above or below a table shows
            // the command, but CanExecute still requires the selection start to be on a table
            // line.
            return onTable | afterTable | beforeTable;
        }

        public override bool CanExecute(CommandContext context)
        {
            return base.CanExecute(context) && AppCommand.NotesEditor.Document.IsTableLine(AppCommand.NotesEditor.Selection.Start.Line);
        }
    }

    [Command("NotesTable.InsertColumn")]
    public class NotesTableInsertColumnCommand : NotesTableCommand
    {
        public override void ExecuteOnTable(NotesPanel panel, bool fromContextMenu)
        {
            Ixlerio.TextModel.TextPosition where = panel.Editor.Selection.Start;
            if (fromContextMenu && ContextCell != null)
            {
                where = ContextCell.Position;
            }
            // No CanExecute override, so this uses the base rule of a selection that starts on a
            // table line.
            panel.Editor.InsertColumn(where);
        }
    }

    [Command("NotesTable.DeleteColumn")]
    public class NotesTableDeleteColumnCommand : NotesTableCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            // && binds tighter than ||, so a context-menu cell alone enables the command; without
            // one it also needs the base test and a table selection.
            return ContextCell != null || base.CanExecute(context) && HasTableSelection;
        }
        
        public override bool IsVisible(CommandContext context)
        {
            // When a context cell exists, its CanEditColumn alone decides visibility and the
            // caret-based rule is skipped.
            if (ContextCell != null)
            {
                return ContextCell.CanEditColumn;
            }
            return base.IsVisible(context);
        }

        public override void ExecuteOnTable(NotesPanel panel, bool fromContextMenu)
        {
            Ixlerio.TextModel.TextPosition where = panel.Editor.Selection.Start;
            if (fromContextMenu && ContextCell != null)
            {
                where = ContextCell.Position;
            }
            panel.Editor.DeleteColumn(where);
        }
    }

    [Command("NotesTable.DuplicateColumn")]
    public class NotesTableDuplicateColumnCommand : NotesTableCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return ContextCell != null || base.CanExecute(context) && HasTableSelection;
        }
        
        public override bool IsVisible(CommandContext context)
        {
            if (ContextCell != null)
            {
                return ContextCell.CanEditColumn;
            }
            return base.IsVisible(context);
        }

        public override void ExecuteOnTable(NotesPanel panel, bool fromContextMenu)
        {
            Ixlerio.TextModel.TextPosition where = panel.Editor.Selection.Start;
            if (fromContextMenu && ContextCell != null)
            {
                where = ContextCell.Position;
            }
            panel.Editor.DuplicateColumn(where);
        }
    }

    [Command("NotesTable.DuplicateColumnOrRow")]
    public class NotesTableDuplicateColumnOrRowCommand : NotesTableCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            if (!base.CanExecute(context))
            {
                return false;
            }
            
            Ixlerio.Tables.TableRange range = AppCommand.NotesEditor.GetTableRange(AppCommand.NotesEditor.Selection.Start.Line);
            int startColumn, startRow, endColumn, endRow;
            AppCommand.NotesEditor.GetCellBounds(AppCommand.NotesEditor.Selection.Start, AppCommand.NotesEditor.Selection.End, out startColumn, out startRow, out endColumn, out endRow);
            // Two shapes qualify: a whole single column, with rows 0 through RowCount-1, or a
            // single row spanning columns 1 through ColumnCount-2. With ColumnCount 5 and RowCount
            // 3, selecting row 1 across columns 1 to 3 qualifies as a row.
            return (startColumn == endColumn && startRow == 0 && endRow == range.RowCount - 1) ||
                (startRow == endRow && startColumn == 1 && endColumn == range.ColumnCount - 2);
        }
        
        public override void ExecuteOnTable(NotesPanel panel, bool fromContextMenu)
        {
            Ixlerio.Tables.TableRange range = AppCommand.NotesEditor.GetTableRange(AppCommand.NotesEditor.Selection.Start.Line);
            int startColumn, startRow, endColumn, endRow;
            AppCommand.NotesEditor.GetCellBounds(AppCommand.NotesEditor.Selection.Start, AppCommand.NotesEditor.Selection.End, out startColumn, out startRow, out endColumn, out endRow);
            // Repeats the tests from CanExecute because ExecuteOnTable receives no result from it.
            bool isEndCol = (startColumn == endColumn && startRow == 0 && endRow == range.RowCount - 1);
            bool isEndRow = (startRow == endRow && startColumn == 1 && endColumn == range.ColumnCount - 2);

            // The column case is checked first, so it wins when both shapes hold. With RowCount 1,
            // ColumnCount 3 and a selection of column 1, row 0, the column is duplicated. When
            // neither shape holds, nothing changes.
            if (isEndCol)
            {
                // Always uses the selection start, even when invoked from the context menu.
                panel.Editor.DuplicateColumn(panel.Editor.Selection.Start);
                return;
            }
            if (isEndRow)
            {
                panel.Editor.DuplicateRow(panel.Editor.Selection.Start);
            }
        }        
    }
}
