/*
 * Concrete table commands, each bound by its BrainAction attribute. Every ExecuteTableAction picks
 * a target position and calls one TextEditor table operation. The right-clicked cell is the target
 * only when the command came from the context menu and a cell was hit; otherwise the selection
 * start is used. IsEnabled and IsVisible follow the same split. Column commands show only on
 * header cells and row commands only on non-header cells. Without a context cell, they fall back
 * to the caret line and selection checks in NotesTableAction.
 */
namespace WelreLio.Desktop.Notes
{
    [BrainAction("NotesTable.InsertColumn")]
    public class InsertColumnAction : NotesTableAction
    {
        public override void ExecuteTableAction(NotesView view, bool fromContextMenu)
        {
            var position = view.TextEditor.Selection.Start;
            // A stale ContextCell is ignored for keyboard or toolbar invocations, because
            // fromContextMenu is false then.
            if (fromContextMenu && ContextCell != null) position = ContextCell.Position;
            view.TextEditor.InsertColumn(position);
        }
    }

    [BrainAction("NotesTable.DeleteColumn")]
    public class DeleteColumnAction : NotesTableAction
    {
        /// <summary>
        /// &amp;&amp; binds tighter than ||, so a right-clicked cell enables the command without
        /// consulting base.IsEnabled.
        /// </summary>
        public override bool IsEnabled(ActionContext context) =>
            ContextCell != null || base.IsEnabled(context) && IsSelectionInTable;

        public override bool IsVisible(ActionContext context)
        {
            // On a right-clicked cell, visibility depends only on whether it is a column header,
            // regardless of the caret line.
            if (ContextCell != null) return ContextCell.IsColumnHeader;
            return base.IsVisible(context);
        }

        public override void ExecuteTableAction(NotesView view, bool fromContextMenu)
        {
            var position = view.TextEditor.Selection.Start;
            if (fromContextMenu && ContextCell != null) position = ContextCell.Position;
            view.TextEditor.DeleteColumn(position);
        }
    }

    [BrainAction("NotesTable.DuplicateColumn")]
    public class DuplicateColumnAction : NotesTableAction
    {
        public override bool IsEnabled(ActionContext context) =>
            ContextCell != null || base.IsEnabled(context) && IsSelectionInTable;

        public override bool IsVisible(ActionContext context)
        {
            if (ContextCell != null) return ContextCell.IsColumnHeader;
            return base.IsVisible(context);
        }

        public override void ExecuteTableAction(NotesView view, bool fromContextMenu)
        {
            var position = view.TextEditor.Selection.Start;
            if (fromContextMenu && ContextCell != null) position = ContextCell.Position;
            view.TextEditor.DuplicateColumn(position);
        }
    }

    [BrainAction("NotesTable.DuplicateColumnOrRow")]
    public class DuplicateColumnOrRowAction : NotesTableAction
    {
        /// <summary>
        /// Enabled only when the selection covers exactly one whole column or one whole row. A
        /// whole column means rows 0 through RowCount - 1 in a single column. A whole row means
        /// columns 1 through ColumnCount - 2 in a single row. For example, with ColumnCount 5, a
        /// row counts as whole when columns 1 to 3 are selected.
        /// </summary>
        public override bool IsEnabled(ActionContext context)
        {
            if (!base.IsEnabled(context)) return false;
            var table = Panel.Editor.GetTable(Panel.Editor.Selection.Start.Line);
            int startColumn, startRow, endColumn, endRow;
            Panel.Editor.GetCellRange(Panel.Editor.Selection.Start, Panel.Editor.Selection.End, out startColumn, out startRow, out endColumn, out endRow);
            // These conditions must match wholeColumn and wholeRow in ExecuteTableAction, or the
            // command could be enabled yet do nothing.
            return (startColumn == endColumn && startRow == 0 && endRow == table.RowCount - 1) || (startRow == endRow && startColumn == 1 && endColumn == table.ColumnCount - 2);
        }

        public override void ExecuteTableAction(NotesView view, bool fromContextMenu)
        {
            // This command always works from the selection and ignores fromContextMenu and
            // ContextCell.
            var table = Panel.Editor.GetTable(Panel.Editor.Selection.Start.Line);
            int startColumn, startRow, endColumn, endRow;
            Panel.Editor.GetCellRange(Panel.Editor.Selection.Start, Panel.Editor.Selection.End, out startColumn, out startRow, out endColumn, out endRow);

            var wholeColumn = (startColumn == endColumn && startRow == 0 && endRow == table.RowCount - 1);
            var wholeRow = (startRow == endRow && startColumn == 1 && endColumn == table.ColumnCount - 2);

            // The column case is tested first. If neither case holds, the method returns without
            // changing the table.
            if (wholeColumn)
            {
                view.TextEditor.DuplicateColumn(view.TextEditor.Selection.Start);
                return;
            }
            if (wholeRow)
            {
                view.TextEditor.DuplicateRow(view.TextEditor.Selection.Start);
                return;
            }
        }
    }

    [BrainAction("NotesTable.InsertRow")]
    public class InsertRowAction : NotesTableAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            if (!base.IsEnabled(context)) return false;
            var line = Panel.Editor.Selection.Start.Line;
            bool belowTable = !Panel.Editor.Document.IsTableLine(line) &&
                              Panel.Editor.Document.IsTableLine(line - 1);
            return IsSelectionInTable || belowTable;
        }

        public override void ExecuteTableAction(NotesView view, bool fromContextMenu)
        {
            // Rows are inserted relative to the chosen position, so a right-click inserts at the
            // clicked cell rather than at the caret.
            var position = view.TextEditor.Selection.Start;
            if (fromContextMenu && ContextCell != null) position = ContextCell.Position;
            view.TextEditor.InsertRow(position);
        }
    }

    [BrainAction("NotesTable.DeleteRow")]
    public class DeleteRowAction : NotesTableAction
    {
        public override bool IsEnabled(ActionContext context) =>
            ContextCell != null || base.IsEnabled(context) && IsSelectionInTable;

        public override bool IsVisible(ActionContext context)
        {
            // Row commands are hidden on header cells, the reverse of the column commands.
            if (ContextCell != null) return !ContextCell.IsColumnHeader;
            return base.IsVisible(context);
        }

        public override void ExecuteTableAction(NotesView view, bool fromContextMenu)
        {
            var position = view.TextEditor.Selection.Start;
            if (fromContextMenu && ContextCell != null) position = ContextCell.Position;
            view.TextEditor.DeleteRow(position);
        }
    }

    [BrainAction("NotesTable.DuplicateRow")]
    public class DuplicateRowAction : NotesTableAction
    {
        public override bool IsEnabled(ActionContext context) =>
            ContextCell != null || base.IsEnabled(context) && IsSelectionInTable;

        public override bool IsVisible(ActionContext context)
        {
            if (ContextCell != null) return !ContextCell.IsColumnHeader;
            return base.IsVisible(context);
        }

        public override void ExecuteTableAction(NotesView view, bool fromContextMenu)
        {
            var position = view.TextEditor.Selection.Start;
            if (fromContextMenu && ContextCell != null) position = ContextCell.Position;
            view.TextEditor.DuplicateRow(position);
        }
    }

    [BrainAction("NotesTable.MoveColumnLeft")]
    public class MoveColumnLeftAction : NotesTableAction
    {
        /// <summary>
        /// A right-clicked cell can move left only when its ColumnIndex is above 1. Without a cell,
        /// the line needs at least three separators and the caret must not lie before
        /// separators[2]. For example, with separators [0, 5, 10, 15], a caret at column 7 is
        /// disabled and one at column 12 is enabled.
        /// </summary>
        public override bool IsEnabled(ActionContext context)
        {
            if (ContextCell != null) return ContextCell.Location.ColumnIndex > 1;
            if (!base.IsEnabled(context)) return false;
            var separators = GetColumnSeparators(Panel.Editor.Selection.Start.Line);
            if (separators.Count < 3) return false;
            var firstColumnEnd = separators[2];
            return IsSelectionInTable && !(Panel.Editor.Selection.Start.Column < firstColumnEnd);
        }

        public override bool IsVisible(ActionContext context)
        {
            if (ContextCell != null) return ContextCell.IsColumnHeader;
            return base.IsVisible(context);
        }

        /// <summary>
        /// The suffix is appended only when a context cell exists, so menu and non-menu captions
        /// differ.
        /// </summary>
        public override string Caption => ContextCell == null ?
            base.Caption : base.Caption + DecodeText("◘☻╥☺┤◄♪", "");

        public override string ToolTip => base.ToolTip + DecodeText("\u000B99:\u000C\u0002\u0014", "\u0002\u0009");

        public override void ExecuteTableAction(NotesView view, bool fromContextMenu)
        {
            var position = view.TextEditor.Selection.Start;
            if (fromContextMenu && ContextCell != null) position = ContextCell.Position;
            view.TextEditor.MoveColumnLeft(position);
        }
        
        /// <summary>
        /// The seed is the sum of the first four key characters. Each character is XORed with (seed
        /// + 7 * i) % 255; % binds tighter than ^, so the modulo applies before the XOR. For
        /// example, with seed 100, index 0 uses mask 100 and index 23 uses mask 261 % 255 = 6.
        /// Applying the method twice with the same key restores the input.
        /// </summary>
        private static string DecodeText(string text, string key) {
            var seed = (char)(key [0] + key [1] + key [2] + key [3]);
            var chars = text.ToCharArray ();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string (chars);
        }
    }

    [BrainAction("NotesTable.MoveColumnRight")]
    public class MoveColumnRightAction : NotesTableAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            // Unlike MoveColumnLeftAction, base.IsEnabled is checked before the context cell. A
            // right-click therefore also needs the caret line to be a table line.
            if (!base.IsEnabled(context)) return false;
            System.Collections.Generic.List<int> separators; if (ContextCell != null)
            {
                separators = GetColumnSeparators(ContextCell.Position.Line);
                // For example, with 5 separators on the clicked line, only ColumnIndex 0 or 1
                // passes, because the test is ColumnIndex < 2.
                return ContextCell.Location.ColumnIndex < separators.Count - 3;
            }
            separators = GetColumnSeparators(Panel.Editor.Selection.Start.Line);
            if (separators.Count < 3) return false;
            // The caret must not pass one before separators[Count - 3]. For example, with [0, 5,
            // 10, 15, 20], lastColumnStart is 9: column 9 is enabled and column 10 is not.
            var lastColumnStart = separators[separators.Count - 3] - 1;
            return IsSelectionInTable && !(Panel.Editor.Selection.Start.Column > lastColumnStart);
        }

        public override bool IsVisible(ActionContext context)
        {
            if (ContextCell != null) return ContextCell.IsColumnHeader;
            return base.IsVisible(context);
        }

        public override string Caption => ContextCell == null ?
            base.Caption : base.Caption + DecodeText("ÛÉÉÊÜÒ¤", "");

        public override string ToolTip => base.ToolTip + DecodeText("Õ÷ËÈÚÔ¦", "9\u0010ùTÇîzYM\u008C");

        public override void ExecuteTableAction(NotesView view, bool fromContextMenu)
        {
            var position = view.TextEditor.Selection.Start;
            if (fromContextMenu && ContextCell != null) position = ContextCell.Position;
            view.TextEditor.MoveColumnRight(position);
        }        

        /// <summary>
        /// Same XOR scheme as MoveColumnLeftAction.DecodeText: the seed is the sum of four key
        /// characters, and each character's mask is (seed + 7 * i) % 255.
        /// </summary>
        private static string DecodeText(string text, string key) {
            var seed = (char)(key [0] + key [1] + key [2] + key [3]);
            var chars = text.ToCharArray ();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string (chars);
        }
    }

    [BrainAction("NotesTable.MoveRowUp")]
    public class MoveRowUpAction : NotesTableAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            // A right-clicked cell skips base.IsEnabled and only rules out the table's first line.
            // The selection path also requires the caret line to be inside the table.
            if (ContextCell != null) return !IsFirstTableLine(ContextCell.Position.Line);
            return base.IsEnabled(context) && IsSelectionInTable && !IsFirstTableLine(Panel.Editor.Selection.Start.Line);
        }

        public override bool IsVisible(ActionContext context)
        {
            if (ContextCell != null) return !ContextCell.IsColumnHeader;
            return base.IsVisible(context);
        }

        public override string Caption => ContextCell == null ?
            base.Caption : base.Caption + DecodeText("", "!huê÷\u0010\u0088");

        public override string ToolTip => base.ToolTip + DecodeText("ÌüòÇÃßß", "Ì\u001Cü\u001Fò\u001E\u0015");

        public override void ExecuteTableAction(NotesView view, bool fromContextMenu)
        {
            var position = view.TextEditor.Selection.Start;
            if (fromContextMenu && ContextCell != null) position = ContextCell.Position;
            view.TextEditor.MoveRowUp(position);
        }

        /// <summary>
        /// Same XOR scheme as the column actions: the seed is the sum of four key characters, and
        /// each character is XORed with (seed + 7 * i) % 255.
        /// </summary>
        private static string DecodeText(string text, string key) {
            var seed = (char)(key [0] + key [1] + key [2] + key [3]);
            var chars = text.ToCharArray ();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string (chars);
        }
    }
}
