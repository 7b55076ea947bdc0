/*
 * Shared base for table actions in the notes editor. OnExecute turns the action source into a
 * context-menu flag and passes it to the subclass's ExecuteTableAction. The helpers read the panel
 * editor's document and selection to find table lines, column separators and the right-clicked
 * cell.
 */
namespace WelreLio.Desktop.Notes
{
    public abstract class NotesTableAction : BrainAction
    {
        #region Action Result
        public abstract void ExecuteTableAction(NotesView view, bool fromContextMenu);
        #endregion

        #region Properties
        internal Ixlerio.Tables.TableCellInfo ContextCell => Panel.ContextMenuTarget?.TableCell;
        #endregion

        #region Utility
        /// <summary>
        /// True only for a table line whose preceding line is not a table line, meaning the table's
        /// first row.
        /// </summary>
        internal bool IsFirstTableLine(int line) => Panel.Editor.Document.IsTableLine(line) && !Panel.Editor.Document.IsTableLine(line - 1);

        /// <summary>
        /// Separator offsets are copied into a list so callers can index them and read Count, as
        /// the column-move checks do.
        /// </summary>
        internal System.Collections.Generic.List<int> GetColumnSeparators(int line) => System.Linq.Enumerable.ToList(Ixlerio.Text.TableSyntax.FindColumnSeparators(Panel.Editor.Document.GetLineText(line), false));
        #endregion

        #region Logic
        internal bool IsSelectionInTable => Panel.Editor.Document.IsRangeInTable(Panel.Editor.Selection.Start, Panel.Editor.Selection.End);
        #endregion

        #region Execution
        protected override void OnExecute(ActionContext context)
        {
            var fromContextMenu = context.Source == ActionSource.ContextMenu;
            ExecuteTableAction(View, fromContextMenu);
        }
        #endregion

        #region Menu
        /// <summary>
        /// Visible when the caret line is a table line or sits directly above or below one, so the
        /// item appears next to a table. IsEnabled still requires the caret line itself to be a
        /// table line.
        /// </summary>
        public override bool IsVisible(ActionContext context)
        {
            var line = Panel.Editor.Selection.Start.Line;
            var inTable = Panel.Editor.Document.IsTableLine(line);
            var tableBelow = !inTable && Panel.Editor.Document.IsTableLine(line + 1);
            var tableAbove = !inTable && Panel.Editor.Document.IsTableLine(line - 1);
            return inTable || tableAbove || tableBelow;
        }

        public override bool IsEnabled(ActionContext context) => base.IsEnabled(context) && Panel.Editor.Document.IsTableLine(Panel.Editor.Selection.Start.Line);
        #endregion
    }
}
