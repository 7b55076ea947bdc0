/*
 * Defines the table commands that move cells, rows and columns, and the commands that set column
 * or row alignment. Each is registered with a TableAction attribute and built on NotesTableAction.
 * The move actions read the selection's cell range from Context.Document through GetCellRange. In
 * Execute they then pick either a whole-row or whole-column move or a single-cell move on
 * target.Editor. The alignment actions change behaviour when SourceCell is set: they appear only
 * for the matching handle kind, skip the usual enable checks and may take their position from that
 * cell. Each class builds its label or description suffix with its own copy of the same private
 * Decode routine.
 */
using System;
using Xwt;
using WelreLio;
using System.Linq;
using Ixlerio;
using Ixlerio.Text;
using Ixlerio.Documents;

namespace WelreLio.Desktop.Tables
{
    /// <summary>
    /// Moves the selected cell one step right, or the whole column when the selection is one column
    /// that reaches the table's last row.
    /// </summary>
    [TableAction("NotesTable.MoveCellRight")]
    public class MoveCellRightAction : NotesTableAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            if (!base.IsEnabled(context))
                return false;
            // The table info may be null when the line is not part of a table, so can_move tests
            // it before reading ColumnCount.
            var info = Context.Document.GetTableInfo(Context.Document.Selection.Start.LineIndex);
            int start_col, start_row, end_col, end_row;
            // GetCellRange fills all four bounds from the selection's start and end positions; an
            // end_col of -1 is treated below as having no usable cell.
            Context.Document.GetCellRange(Context.Document.Selection.Start, Context.Document.Selection.End, out start_col, out start_row, out end_col, out end_row);

            // The limit is ColumnCount - 2, so with a ColumnCount of 5 only end_col values 0, 1
            // and 2 allow a move.
            var can_move = info != null && end_col < info.ColumnCount - 2 && end_col != -1;
            var separators = GetCellSeparators(Context.Document.Selection.Start.LineIndex);
            // Returning here when fewer than three separators exist keeps the index Count - 3
            // below from going negative.
            if (separators.Count < 3)
                return false;
            // The boundary sits one column before the third-to-last separator. With separators at
            // 0, 5, 10 and 15, Count - 3 is index 1, giving 5 and a boundary of 4.
            var right_boundary = separators[separators.Count - 3] - 1;

            // Edit mode can stand in for can_move, but the caret test applies either way. In the
            // example above, a caret at column 5 or later disables the action.
            return (IsInEditMode || can_move) && !(Context.Document.Selection.Start.Column > right_boundary);
        }

        public override string Description
        {
            get
            {
                return base.Description + Decode("UwKHZT&", "\u008F-P\n¢7§BlD\r");
            }
        }

        public override void Execute(EditorTarget target, bool use_selection)
        {
            var info = Context.Document.GetTableInfo(Context.Document.Selection.Start.LineIndex);
            int start_col, start_row, end_col, end_row;
            Context.Document.GetCellRange(Context.Document.Selection.Start, Context.Document.Selection.End, out start_col, out start_row, out end_col, out end_row);
            // A single-column selection whose last row equals RowCount - 1 moves the column. With
            // RowCount 4 that means end_row 3; any other range moves only the cell at the caret.
            if (start_col == end_col && end_row == info.RowCount - 1)
                target.Editor.MoveColumnRight(target.Editor.Selection.Start);
            else
                target.Editor.MoveCellRight(target.Editor.Selection.Start);
        }

        /// <summary>
        /// Each character is XORed with a value that starts at a key-derived seed and grows by 7
        /// per position. Only the first four key characters affect the result, and any later ones
        /// are ignored.
        /// </summary>
        private static string Decode(string x, string key)
        {
            // The four code units are summed in int arithmetic and cast to char, so a sum above
            // 65535 wraps.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = x.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

    /// <summary>
    /// Moves the selected cell up, or the whole row when the selection is one row whose end column
    /// is ColumnCount - 2.
    /// </summary>
    [TableAction("NotesTable.MoveCellUp")]
    public class MoveCellUpAction : NotesTableAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            if (!base.IsEnabled(context))
                return false;

            int start_col, start_row, end_col, end_row;
            Context.Document.GetCellRange(Context.Document.Selection.Start, Context.Document.Selection.End, out start_col, out start_row, out end_col, out end_row);

            // Any selection starting below the first row can move up, whatever the edit mode.
            var can_move = start_row > 0;

            // In edit mode the action also stays enabled when the caret line is not the table's
            // first row, even if start_row is 0.
            return (IsInEditMode && !IsFirstTableRow(Context.Document.Selection.Start.LineIndex)) || can_move;
        }

        public override string Description
        {
            get
            {
                return base.Description + Decode("\\LBWS//", "\u001Aó\u0006\nèíàU»");
            }
        }

        public override void Execute(EditorTarget target, bool use_selection)
        {
            var info = Context.Document.GetTableInfo(Context.Document.Selection.Start.LineIndex);
            int start_col, start_row, end_col, end_row;
            Context.Document.GetCellRange(Context.Document.Selection.Start, Context.Document.Selection.End, out start_col, out start_row, out end_col, out end_row);
            // info is read without a null check here. The row move applies when start and end row
            // match and end_col equals ColumnCount - 2, the same limit the right move uses.
            if (start_row == end_row && end_col == info.ColumnCount - 2)
                target.Editor.MoveRowUp(target.Editor.Selection.Start);
            else
                target.Editor.MoveCellUp(target.Editor.Selection.Start);
        }

        /// <summary>
        /// Same transform as the other Decode copies in this file.
        /// </summary>
        private static string Decode(string x, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = x.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

    /// <summary>
    /// Moves the selected cell down, or the whole row under the same single-row test the up move
    /// uses.
    /// </summary>
    [TableAction("NotesTable.MoveCellDown")]
    public class MoveCellDownAction : NotesTableAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            if (!base.IsEnabled(context))
                return false;
            var info = Context.Document.GetTableInfo(Context.Document.Selection.Start.LineIndex);
            int start_col, start_row, end_col, end_row;
            Context.Document.GetCellRange(Context.Document.Selection.Start, Context.Document.Selection.End, out start_col, out start_row, out end_col, out end_row);

            // end_row + 1 < RowCount allows a move only when a row exists below. With RowCount 3,
            // end_row must be 0 or 1, and -1 is rejected separately.
            var can_move = info != null && end_row + 1 < info.RowCount && end_row != -1;

            var line_index = Context.Document.Selection.Start.LineIndex;
            // The last row is detected from the document lines: the caret line is a table row and
            // the next line is not.
            var is_last_row = Context.Document.Lines.IsTableRow(line_index) && !Context.Document.Lines.IsTableRow(line_index + 1);

            // In edit mode the action is enabled on any row but the last; outside edit mode it
            // depends on can_move alone.
            return (IsInEditMode && !is_last_row) || can_move;
        }

        public override string Description
        {
            get
            {
                return base.Description + Decode("tT*/;7\u0007", "ï\u0091èË");
            }
        }

        /// <summary>
        /// Same transform as the other Decode copies in this file.
        /// </summary>
        private static string Decode(string x, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = x.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        public override void Execute(EditorTarget target, bool use_selection)
        {
            var info = Context.Document.GetTableInfo(Context.Document.Selection.Start.LineIndex);
            int start_col, start_row, end_col, end_row;
            Context.Document.GetCellRange(Context.Document.Selection.Start, Context.Document.Selection.End, out start_col, out start_row, out end_col, out end_row);

            // This mirrors MoveCellUpAction.Execute but calls the downward editor methods.
            if (start_row == end_row && end_col == info.ColumnCount - 2)
                target.Editor.MoveRowDown(target.Editor.Selection.Start);
            else
                target.Editor.MoveCellDown(target.Editor.Selection.Start);
        }
    }

    /// <summary>
    /// Sets the column alignment to CellAlignment.Start, either from a column handle in SourceCell
    /// or from the caret in edit mode.
    /// </summary>
    [TableAction("NotesTable.JustifyColumnLeft")]
    public class JustifyColumnLeftAction : NotesTableAction
    {
        public override string Label
        {
            get
            {
                // The suffix is added only when the action was raised from a source cell.
                // Otherwise the base label is used unchanged.
                if (SourceCell != null)
                    return base.Label + Decode("æÂÜÝ©©©", "®\u0005ûôÀ-Ñ\u0016");
                return base.Label;
            }
        }

        public override string Description
        {
            get
            {
                return base.Description + Decode("", "2a\u0098\u00A0»t^\u0092>3");
            }
        }

        public override bool IsVisible(ActionContext context)
        {
            // With a source cell, only column handles show this action, which keeps it apart from
            // the row alignment actions that need the opposite.
            if (SourceCell != null)
                return SourceCell.IsColumnHandle;
            return base.IsVisible(context);
        }

        public override bool IsEnabled(ActionContext context)
        {
            // A source cell enables the action at once, without the base check or edit mode.
            // Without one, both must hold.
            if (SourceCell != null)
                return true;
            return base.IsEnabled(context) && IsInEditMode;
        }

        public override void Execute(EditorTarget target, bool use_selection)
        {
            var position = target.Editor.Selection.Start;
            // The source cell position is used only when use_selection is true. Otherwise the
            // caret's selection start picks the column even if SourceCell is set.
            if (use_selection && SourceCell != null)
                position = SourceCell.Position;
            // The position only picks the column; the editor applies the alignment to that column.
            target.Editor.SetColumnAlignment(position, CellAlignment.Start);
        }

        /// <summary>
        /// Same transform as the other Decode copies in this file.
        /// </summary>
        private static string Decode(string x, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = x.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

    /// <summary>
    /// Same rules as JustifyColumnLeftAction, but it applies CellAlignment.Center.
    /// </summary>
    [TableAction("NotesTable.JustifyColumnCenter")]
    public class JustifyColumnCenterAction : NotesTableAction
    {
        public override string Label
        {
            get
            {
                if (SourceCell != null)
                    return base.Label + Decode("", "\u0003UL»aÝtL,\u0014");
                return base.Label;
            }
        }

        public override string Description
        {
            get
            {
                return base.Description + Decode("ù«§´¾°\u0082", "pë=\"Lþ");
            }
        }

        public override bool IsVisible(ActionContext context)
        {
            if (SourceCell != null)
                return SourceCell.IsColumnHandle;
            return base.IsVisible(context);
        }

        public override bool IsEnabled(ActionContext context)
        {
            if (SourceCell != null)
                return true;
            return base.IsEnabled(context) && IsInEditMode;
        }

        public override void Execute(EditorTarget target, bool use_selection)
        {
            var position = target.Editor.Selection.Start;
            // use_selection and SourceCell must both be set before the handle's position replaces
            // the caret position.
            if (use_selection && SourceCell != null)
                position = SourceCell.Position;
            target.Editor.SetColumnAlignment(position, CellAlignment.Center);
        }

        /// <summary>
        /// Same transform as the other Decode copies in this file.
        /// </summary>
        private static string Decode(string x, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = x.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

    /// <summary>
    /// Same rules as JustifyColumnLeftAction, but it applies CellAlignment.End.
    /// </summary>
    [TableAction("NotesTable.JustifyColumnRight")]
    public class JustifyColumnRightAction : NotesTableAction
    {
        public override string Label
        {
            get
            {
                if (SourceCell != null)
                    return base.Label + Decode("\\LBWS//", "E.ý¬\u0005½\\!");
                return base.Label;
            }
        }

        public override string Description
        {
            get
            {
                return base.Description + Decode("", "î^_µÛ\u0081\u009C ");
            }
        }

        public override bool IsVisible(ActionContext context)
        {
            if (SourceCell != null)
                return SourceCell.IsColumnHandle;
            return base.IsVisible(context);
        }

        /// <summary>
        /// Same transform as the other Decode copies in this file.
        /// </summary>
        private static string Decode(string x, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = x.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        public override bool IsEnabled(ActionContext context)
        {
            if (SourceCell != null)
                return true;
            return base.IsEnabled(context) && IsInEditMode;
        }

        public override void Execute(EditorTarget target, bool use_selection)
        {
            var position = target.Editor.Selection.Start;
            if (use_selection && SourceCell != null)
                position = SourceCell.Position;
            target.Editor.SetColumnAlignment(position, CellAlignment.End);
        }
    }

    /// <summary>
    /// Sets the row alignment to CellAlignment.Start from a row handle in SourceCell or from the
    /// caret in edit mode.
    /// </summary>
    [TableAction("NotesTable.JustifyRowLeft")]
    public class JustifyRowLeftAction : NotesTableAction
    {
        public override string Label
        {
            get
            {
                if (SourceCell != null)
                    return base.Label + Decode("?íåöðÎÀ", "YMÌ\nÄüD");
                return base.Label;
            }
        }

        public override string Description
        {
            get
            {
                return base.Description + Decode("", "ÑjÜ¹NÁ©d");
            }
        }

        public override bool IsVisible(ActionContext context)
        {
            // The negated test shows row actions for any source cell that is not a column handle.
            if (SourceCell != null)
                return !SourceCell.IsColumnHandle;
            return base.IsVisible(context);
        }

        public override bool IsEnabled(ActionContext context)
        {
            if (SourceCell != null)
                return true;
            return base.IsEnabled(context) && IsInEditMode;
        }

        public override void Execute(EditorTarget target, bool use_selection)
        {
            var position = target.Editor.Selection.Start;
            // Position selection follows the column actions: the handle's position is used only
            // when use_selection is true.
            if (use_selection && SourceCell != null)
                position = SourceCell.Position;
            // SetRowAlignment takes the row from the given position rather than the column.
            target.Editor.SetRowAlignment(position, CellAlignment.Start);
        }

        /// <summary>
        /// Same transform as the other Decode copies in this file.
        /// </summary>
        private static string Decode(string x, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = x.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

    /// <summary>
    /// Same rules as JustifyRowLeftAction, but it applies CellAlignment.Center.
    /// </summary>
    [TableAction("NotesTable.JustifyRowCenter")]
    public class JustifyRowCenterAction : NotesTableAction
    {
        public override string Label
        {
            get
            {
                if (SourceCell != null)
                    return base.Label + Decode("ÂîàñõÍÍ", "");
                return base.Label;
            }
        }

        public override string Description
        {
            get
            {
                return base.Description + Decode("", "ÈU0\u0004î");
            }
        }

        public override bool IsVisible(ActionContext context)
        {
            if (SourceCell != null)
                return !SourceCell.IsColumnHandle;
            return base.IsVisible(context);
        }

        public override bool IsEnabled(ActionContext context)
        {
            // A source cell enables the action directly; otherwise it needs both the base check
            // and edit mode.
            if (SourceCell != null)
                return true;
            return base.IsEnabled(context) && IsInEditMode;
        }

        public override void Execute(EditorTarget target, bool use_selection)
        {
            var position = target.Editor.Selection.Start;
            if (use_selection && SourceCell != null)
                position = SourceCell.Position;
            target.Editor.SetRowAlignment(position, CellAlignment.Center);
        }

        /// <summary>
        /// Same transform as the other Decode copies in this file.
        /// </summary>
        private static string Decode(string x, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = x.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
