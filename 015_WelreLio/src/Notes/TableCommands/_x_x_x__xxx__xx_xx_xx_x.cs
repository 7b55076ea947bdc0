/*
 * Table alignment and table editing commands for the notes editor, each registered under a
 * CommandId and built on the NotesCommand overrides Title, IconName, IsVisible, IsEnabled and
 * Execute. The six row and column justify commands share one pattern: a TableHandle, when present,
 * picks whether the command shows for a column or a row, and a context-menu call aligns at the
 * handle's position instead of the selection start. The three table justify commands always use
 * the selection start and keep the base visibility and enablement. Each justify class holds its
 * own private copy of the same DecodeString routine, which builds the text appended to Title and
 * IconName.
 */
using Ixlerio;
using Ixlerio.Documents;
using Ixlerio.Tables;
using System.Collections.Generic;

namespace WelreLio.Notes.TableCommands
{
    /// <summary>
    /// Left-aligns a table column through the editor, at the handle's position when invoked from
    /// the context menu and at the selection start otherwise.
    /// </summary>
    [CommandId("NotesTable.JustifyColumnLeft")]
    public class JustifyColumnLeftCommand : NotesCommand
    {
        /// <summary>
        /// With no table handle the base title is returned unchanged; the extra suffix is added
        /// only when a handle is present.
        /// </summary>
        public override string Title
        {
            get
            {
                if (TableHandle == null)
                {
                    return base.Title;
                }
                return base.Title + DecodeString("ZvHI]U%", "");
            }
        }

        /// <summary>
        /// The suffix is appended whether or not a table handle exists, unlike Title.
        /// </summary>
        public override string IconName
        {
            get
            {
                return base.IconName + DecodeString("", "Ü±kfoÚY\t©\u00826");
            }
        }

        /// <summary>
        /// With a handle the command shows only when the handle marks a column, so it stays hidden
        /// on row handles; with no handle, base visibility decides.
        /// </summary>
        public override bool IsVisible(CommandContext context)
        {
            if (TableHandle != null)
            {
                return TableHandle.IsColumn;
            }
            return base.IsVisible(context);
        }

        /// <summary>
        /// With a handle present the command is always enabled and IsEditable is not consulted;
        /// only the handle-free path also requires the base check and IsEditable to both be true.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            if (TableHandle == null)
            {
                return base.IsEnabled(context) && IsEditable;
            }
            return true;
        }

        /// <summary>
        /// Turns the first argument into a new string of the same length by XOR-ing each character
        /// with a mask derived from the second argument; only the first four characters of the
        /// second argument count.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            // The four character codes are summed as an int and cast to char, which keeps only the
            // low 16 bits of the sum.
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // The cast binds before %, and % before ^, so each character is XOR-ed with (c +
                // i*7) % 255, a mask between 0 and 254 that grows by 7 per position. For example,
                // with c equal to 300, position 2 uses (300 + 14) % 255 = 59.
                array[i] = (char)(array[i] ^ (int)(c + i * 7) % 255);
            }
            return new string(array);
        }

        /// <summary>
        /// Passes a TextPosition and TextAlignment.Left to JustifyColumn; the editor works out the
        /// column from that position.
        /// </summary>
        public override void Execute(NotesView view, bool fromContextMenu)
        {
            TextPosition position = view.Editor.Selection.Start;
            // Both conditions are needed: a keyboard or toolbar call keeps the caret position even
            // when a handle exists, and a context-menu call without a handle falls back to the
            // selection start.
            if (fromContextMenu && TableHandle != null)
            {
                position = TableHandle.Position;
            }
            view.Editor.JustifyColumn(position, TextAlignment.Left);
        }
    }
    /// <summary>
    /// Same logic as the left-column command, but Execute passes TextAlignment.Center.
    /// </summary>
    [CommandId("NotesTable.JustifyColumnCenter")]
    public class JustifyColumnCenterCommand : NotesCommand
    {
        public override string Title
        {
            get
            {
                if (TableHandle == null)
                {
                    return base.Title;
                }
                return base.Title + DecodeString("àÀÞÓ×««", "");
            }
        }

        public override string IconName
        {
            get
            {
                return base.IconName + DecodeString("¿lbwsOO", "");
            }
        }

        /// <summary>
        /// Visible for column handles only, matching the other column commands.
        /// </summary>
        public override bool IsVisible(CommandContext context)
        {
            if (TableHandle != null)
            {
                return TableHandle.IsColumn;
            }
            return base.IsVisible(context);
        }

        public override bool IsEnabled(CommandContext context)
        {
            if (TableHandle == null)
            {
                return base.IsEnabled(context) && IsEditable;
            }
            return true;
        }

        /// <summary>
        /// The handle position wins only for context-menu calls that have a handle.
        /// </summary>
        public override void Execute(NotesView view, bool fromContextMenu)
        {
            TextPosition position = view.Editor.Selection.Start;
            if (fromContextMenu && TableHandle != null)
            {
                position = TableHandle.Position;
            }
            view.Editor.JustifyColumn(position, TextAlignment.Center);
        }

        private static string DecodeString(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (int)(c + i * 7) % 255);
            }
            return new string(array);
        }
    }
    /// <summary>
    /// Same logic as the left-column command, but Execute passes TextAlignment.Right.
    /// </summary>
    [CommandId("NotesTable.JustifyColumnRight")]
    public class JustifyColumnRightCommand : NotesCommand
    {
        public override string Title
        {
            get
            {
                if (TableHandle == null)
                {
                    return base.Title;
                }
                return base.Title + DecodeString("", "í¬;öË¨5");
            }
        }

        public override string IconName
        {
            get
            {
                return base.IconName + DecodeString("", "\u00A0}xÅ|");
            }
        }

        public override bool IsVisible(CommandContext context)
        {
            if (TableHandle != null)
            {
                return TableHandle.IsColumn;
            }
            return base.IsVisible(context);
        }

        public override bool IsEnabled(CommandContext context)
        {
            if (TableHandle == null)
            {
                return base.IsEnabled(context) && IsEditable;
            }
            return true;
        }

        /// <summary>
        /// The column is found from the chosen position, which then goes to JustifyColumn with
        /// TextAlignment.Right.
        /// </summary>
        public override void Execute(NotesView view, bool fromContextMenu)
        {
            TextPosition position = view.Editor.Selection.Start;
            if (fromContextMenu && TableHandle != null)
            {
                position = TableHandle.Position;
            }
            view.Editor.JustifyColumn(position, TextAlignment.Right);
        }

        private static string DecodeString(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (int)(c + i * 7) % 255);
            }
            return new string(array);
        }
    }
    /// <summary>
    /// Row counterpart of the column commands: the same position choice, but Execute calls
    /// JustifyRow, and visibility is inverted for handles.
    /// </summary>
    [CommandId("NotesTable.JustifyRowLeft")]
    public class JustifyRowLeftCommand : NotesCommand
    {
        public override string Title
        {
            get
            {
                if (TableHandle == null)
                {
                    return base.Title;
                }
                return base.Title + DecodeString("\\LBWS//", "UGÆº;)");
            }
        }

        public override string IconName
        {
            get
            {
                return base.IconName + DecodeString("", "!'¢ñp\u0091");
            }
        }

        /// <summary>
        /// Shows only when the handle is not a column handle, so each handle offers exactly one of
        /// the row and column command sets.
        /// </summary>
        public override bool IsVisible(CommandContext context)
        {
            if (TableHandle != null)
            {
                return !TableHandle.IsColumn;
            }
            return base.IsVisible(context);
        }

        public override bool IsEnabled(CommandContext context)
        {
            if (TableHandle == null)
            {
                return base.IsEnabled(context) && IsEditable;
            }
            return true;
        }

        /// <summary>
        /// The context-menu handle position is used when present; otherwise the selection start
        /// picks the row.
        /// </summary>
        public override void Execute(NotesView view, bool fromContextMenu)
        {
            TextPosition position = view.Editor.Selection.Start;
            if (fromContextMenu && TableHandle != null)
            {
                position = TableHandle.Position;
            }
            view.Editor.JustifyRow(position, TextAlignment.Left);
        }

        private static string DecodeString(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (int)(c + i * 7) % 255);
            }
            return new string(array);
        }
    }
    /// <summary>
    /// Same logic as the left-row command, but Execute passes TextAlignment.Center.
    /// </summary>
    [CommandId("NotesTable.JustifyRowCenter")]
    public class JustifyRowCenterCommand : NotesCommand
    {
        public override string Title
        {
            get
            {
                if (TableHandle == null)
                {
                    return base.Title;
                }
                return base.Title + DecodeString("àÖ¯ª±˜ì", "Á²ÂÈè§Æ");
            }
        }

        public override string IconName
        {
            get
            {
                return base.IconName + DecodeString("Éû÷ÄÎÀÒ", "\nóâª\u0083");
            }
        }

        /// <summary>
        /// Negated IsColumn check, as in the other row commands.
        /// </summary>
        public override bool IsVisible(CommandContext context)
        {
            if (TableHandle != null)
            {
                return !TableHandle.IsColumn;
            }
            return base.IsVisible(context);
        }

        public override bool IsEnabled(CommandContext context)
        {
            if (TableHandle == null)
            {
                return base.IsEnabled(context) && IsEditable;
            }
            return true;
        }

        private static string DecodeString(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (int)(c + i * 7) % 255);
            }
            return new string(array);
        }

        public override void Execute(NotesView view, bool fromContextMenu)
        {
            TextPosition position = view.Editor.Selection.Start;
            if (fromContextMenu && TableHandle != null)
            {
                position = TableHandle.Position;
            }
            view.Editor.JustifyRow(position, TextAlignment.Center);
        }
    }
    /// <summary>
    /// Same logic as the left-row command, but Execute passes TextAlignment.Right.
    /// </summary>
    [CommandId("NotesTable.JustifyRowRight")]
    public class JustifyRowRightCommand : NotesCommand
    {
        public override string Title
        {
            get
            {
                if (TableHandle == null)
                {
                    return base.Title;
                }
                return base.Title + DecodeString("Bn`quMM", "");
            }
        }

        public override string IconName
        {
            get
            {
                return base.IconName + DecodeString("ôÔª¯»·\u0087", "Û\t¿\u0012di");
            }
        }

        /// <summary>
        /// Shown for row handles and hidden for column handles.
        /// </summary>
        public override bool IsVisible(CommandContext context)
        {
            if (TableHandle != null)
            {
                return !TableHandle.IsColumn;
            }
            return base.IsVisible(context);
        }

        public override bool IsEnabled(CommandContext context)
        {
            if (TableHandle == null)
            {
                return base.IsEnabled(context) && IsEditable;
            }
            return true;
        }

        public override void Execute(NotesView view, bool fromContextMenu)
        {
            TextPosition position = view.Editor.Selection.Start;
            if (fromContextMenu && TableHandle != null)
            {
                position = TableHandle.Position;
            }
            view.Editor.JustifyRow(position, TextAlignment.Right);
        }

        private static string DecodeString(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (int)(c + i * 7) % 255);
            }
            return new string(array);
        }
    }
    /// <summary>
    /// Aligns the whole table that contains the selection start; IsVisible, IsEnabled and Title
    /// come unchanged from NotesCommand.
    /// </summary>
    [CommandId("NotesTable.JustifyTableLeft")]
    public class JustifyTableLeftCommand : NotesCommand
    {
        public override string IconName
        {
            get
            {
                return base.IconName + DecodeString("", "hA^Êu¸");
            }
        }

        /// <summary>
        /// Neither fromContextMenu nor TableHandle is read, so even a context-menu call works at
        /// the caret's table.
        /// </summary>
        public override void Execute(NotesView view, bool fromContextMenu)
        {
            view.Editor.JustifyTable(view.Editor.Selection.Start, TextAlignment.Left);
        }

        private static string DecodeString(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (int)(c + i * 7) % 255);
            }
            return new string(array);
        }
    }
    /// <summary>
    /// Same as the left-table command, but with TextAlignment.Center.
    /// </summary>
    [CommandId("NotesTable.JustifyTableCenter")]
    public class JustifyTableCenterCommand : NotesCommand
    {
        public override string IconName
        {
            get
            {
                return base.IconName + DecodeString("ü¬¢·³\u008F\u008F", "");
            }
        }

        public override void Execute(NotesView view, bool fromContextMenu)
        {
            view.Editor.JustifyTable(view.Editor.Selection.Start, TextAlignment.Center);
        }

        private static string DecodeString(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (int)(c + i * 7) % 255);
            }
            return new string(array);
        }
    }
    /// <summary>
    /// Same as the left-table command, but with TextAlignment.Right.
    /// </summary>
    [CommandId("NotesTable.JustifyTableRight")]
    public class JustifyTableRightCommand : NotesCommand
    {
        public override string IconName
        {
            get
            {
                return base.IconName + DecodeString("ÊæøùÍÅÕ", "Ñ\u009Bº`Ñ\u0088JËiè");
            }
        }

        public override void Execute(NotesView view, bool fromContextMenu)
        {
            view.Editor.JustifyTable(view.Editor.Selection.Start, TextAlignment.Right);
        }

        private static string DecodeString(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (int)(c + i * 7) % 255);
            }
            return new string(array);
        }
    }
    /// <summary>
    /// Selects the content of a table's cells from the second row through the second-to-last row,
    /// across all columns.
    /// </summary>
    [CommandId("NotesTable.SelectAllInTable")]
    public class SelectAllInTableCommand : NotesCommand
    {
        public override bool IsVisible(CommandContext context)
        {
            // Visibility needs an editor context that reports the caret inside a table, and then
            // also needs IsEditable.
            if (EditorContext != null && EditorContext.IsInTable)
            {
                return IsEditable;
            }
            return false;
        }

        /// <summary>
        /// Enablement is the same test as visibility, so the command is never shown while disabled.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            return IsVisible(context);
        }

        public override void Execute(NotesView view, bool fromContextMenu)
        {
            // Works on Notes.ActiveEditor rather than view.Editor, and finds the table from the
            // paragraph holding the selection start.
            Table table = Notes.ActiveEditor.GetTable(Notes.ActiveEditor.Selection.Start.Paragraph);
            // Cell indices are row then column, zero-based: the range starts at row 1, column 0,
            // so the first row is left out.
            TextPosition start = table.GetCell(1, 0).ContentStart;
            // Ends at row RowCount-2 in the last column, so the last row is left out too; with 5
            // rows and 3 columns the selection runs from cell (1,0) to cell (3,2).
            TextPosition end = table.GetCell(table.RowCount - 2, table.ColumnCount - 1).ContentEnd;
            // The selection runs from the start content position to the end content position of
            // those two cells, passing true as the third argument.
            Notes.ActiveEditor.Select(start, end, true);
        }
    }
    /// <summary>
    /// Splits the table at the selection start, using the base visibility.
    /// </summary>
    [CommandId("NotesTable.SplitTable")]
    public class SplitTableCommand : NotesCommand
    {
        /// <summary>
        /// Enabled only when the base check passes and the notes are editable.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            if (base.IsEnabled(context))
            {
                return IsEditable;
            }
            return false;
        }

        public override void Execute(NotesView view, bool fromContextMenu)
        {
            view.Editor.SplitTable(view.Editor.Selection.Start);
        }
    }
    /// <summary>
    /// Offered only when the active editor reports that tables can be merged.
    /// </summary>
    [CommandId("NotesTable.MergeTables")]
    public class MergeTablesCommand : NotesCommand
    {
        public override bool IsVisible(CommandContext context)
        {
            // Both List<int> outputs of CanMergeTables are discarded; only the boolean result is
            // used.
            return Notes.ActiveEditor.CanMergeTables(out List<int> _, out List<int> _);
        }

        /// <summary>
        /// Runs the merge check again through IsVisible and then adds the Notes.CanEdit
        /// requirement.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            if (IsVisible(context))
            {
                return Notes.CanEdit;
            }
            return false;
        }

        /// <summary>
        /// Takes no position; MergeTables is called on view.Editor with no arguments.
        /// </summary>
        public override void Execute(NotesView view, bool fromContextMenu)
        {
            view.Editor.MergeTables();
        }
    }
    /// <summary>
    /// Flips the table toolbar setting on each run, so two runs restore the original state.
    /// </summary>
    [CommandId("NotesTable.ToggleTableToolbar")]
    public class ToggleTableToolbarCommand : NotesCommand
    {
        public override void Execute(NotesView view, bool fromContextMenu)
        {
            // Reads the current value and stores its negation in the view's settings.
            view.Settings.ShowTableToolbar = !view.Settings.ShowTableToolbar;
        }
    }
}
