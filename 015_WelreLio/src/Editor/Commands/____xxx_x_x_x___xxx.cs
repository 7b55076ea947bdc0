/*
 * Declares row and column commands for notes tables: duplicate a row, move a column left or right,
 * and move a row up or down. Each command can be driven by the caret or by a HeaderTarget from a
 * header context menu. When a HeaderTarget is set, CanExecute and IsVisible answer from it, and
 * Execute uses its location only if invoked from the context menu. Column commands show only on
 * column headers and row commands only on row headers. MoveColumnRight and MoveRowDown require
 * base.CanExecute before the header check; the others check the header first. Each edit is
 * delegated to the view's editor.
 */
using Ixlerio.Text;

namespace WelreLio.Editor.Commands
{
    [EditorCommand("NotesTable.DuplicateRow")]
    public class DuplicateRowCommand : NotesTableCommand
    {
        /// <summary>
        /// With a header target, the command is enabled without consulting base.CanExecute or
        /// IsInTable.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            if (HeaderTarget != null)
                return true;
            return base.CanExecute(context) && IsInTable;
        }

        public override bool IsVisible(CommandContext context)
        {
            // Row duplication is hidden on column headers, so it appears only on row headers.
            if (HeaderTarget != null)
                return !HeaderTarget.IsColumnHeader;
            return base.IsVisible(context);
        }

        public override void Execute(EditorView view, bool fromContextMenu)
        {
            // The caret is the default target. The header location replaces it only for
            // context-menu calls, so a non-menu call uses the caret even when HeaderTarget is set.
            TextLocation thisDragInfo =
                view.Editor.TextArea.Caret;
            if (fromContextMenu && HeaderTarget != null)
                thisDragInfo = HeaderTarget.Location;
            view.Editor.DuplicateRow(thisDragInfo);
        }
    }

    [EditorCommand("NotesTable.MoveColumnLeft")]
    public class MoveColumnLeftCommand : NotesTableCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            // For a header, enablement depends only on ColumnIndex; an index of 1 or lower
            // disables the move.
            if (HeaderTarget != null)
                return HeaderTarget.Cell.ColumnIndex > 1;
            if (!base.CanExecute(context))
                return false;
            // Like the move-cell-left check, the caret must not sit left of the third column
            // offset, and fewer than three offsets disables the command.
            var allColumnOffsets = GetColumnOffsets(NotesEditorHost.ActiveEditor.TextArea.Caret.Line);
            if (allColumnOffsets.Count < 3)
                return false;
            var d = allColumnOffsets[2];
            // Here the test is a plain &&, so the caret must be inside a table.
            return IsInTable &&
                   !(NotesEditorHost.ActiveEditor.TextArea.Caret.Column <
                     d);
        }

        public override bool IsVisible(CommandContext context)
        {
            if (HeaderTarget != null)
                return HeaderTarget.IsColumnHeader;
            return base.IsVisible(context);
        }

        public override string MenuText {
            get
            {
                // Without a header target, the menu keeps the base text; with one, a suffix is
                // appended.
                if (HeaderTarget == null)
                    return base.MenuText;
                return base.MenuText + Decode("TtJO[W'", "ï(Æ7Î");
            }
        }

        public override string Description {
            get
            {
                return base.Description +
                       Decode("\u0002. 15\r\r", "");
            }
        }

        public override void Execute(EditorView view, bool fromContextMenu)
        {
            TextLocation thisDragInfo =
                view.Editor.TextArea.Caret;
            if (fromContextMenu && HeaderTarget != null)
                thisDragInfo = HeaderTarget.Location;
            view.Editor.MoveColumnLeft(thisDragInfo);
        }

        /// <summary>
        /// Uses the same XOR-with-rolling-mask scheme as the other Decode copies, so it also
        /// requires a key of at least four characters.
        /// </summary>
        static string Decode(string text, string key)
        {
            char[] chars = text.ToCharArray();
            var seed = (char)(key[0] + key[1] +
                              key[2] + key[3]);
            for (var index = 0; index < chars.Length; ++index)
            {
                int value = chars[index];
                var offset = index * 7;
                var mask = (char)((seed + offset) % byte.MaxValue);
                var decoded = (char)(value ^ mask);
                chars[index] = decoded;
            }

            return new string(chars);
        }
    }

    [EditorCommand("NotesTable.MoveColumnRight")]
    public class MoveColumnRightCommand : NotesTableCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            if (!base.CanExecute(context))
                return false;
            // For a header, the column index must be below the offset count minus 3. With 7
            // offsets, indexes 0 to 3 can move right.
            if (HeaderTarget != null)
                return HeaderTarget.Cell.ColumnIndex <
                       GetColumnOffsets(HeaderTarget.Location.Line)
                           .Count - 3;
            var allColumnOffsets = GetColumnOffsets(NotesEditorHost.ActiveEditor.TextArea.Caret.Line);
            if (allColumnOffsets.Count < 3)
                return false;
            // The limit is the third-from-last offset minus one. With offsets [0, 1, 5, 9, 13,
            // 17], d = 9 − 1 = 8, so a caret at column 10 disables the move.
            var d = allColumnOffsets[allColumnOffsets.Count - 3] - 1;
            return IsInTable &&
                   !(NotesEditorHost.ActiveEditor.TextArea.Caret.Column >
                     d);
        }

        public override bool IsVisible(CommandContext context)
        {
            // Column moves appear only on column headers.
            if (HeaderTarget != null)
                return HeaderTarget.IsColumnHeader;
            return base.IsVisible(context);
        }

        public override string MenuText {
            get
            {
                if (HeaderTarget == null)
                    return base.MenuText;
                return base.MenuText +
                       Decode("KyyzLBT", "ýõÔ@%,ðØ\u009FvÂ");
            }
        }

        public override string Description {
            get
            {
                return base.Description +
                       Decode("", "\to½\u0017A÷U¢n\u001A");
            }
        }

        public override void Execute(EditorView view, bool fromContextMenu)
        {
            TextLocation thisDragInfo =
                view.Editor.TextArea.Caret;
            // Same target rule as the other commands: the header location is used only for
            // context-menu calls.
            if (fromContextMenu && HeaderTarget != null)
                thisDragInfo = HeaderTarget.Location;
            view.Editor.MoveColumnRight(thisDragInfo);
        }

        static string Decode(string text, string key)
        {
            char[] chars = text.ToCharArray();
            var seed = (char)(key[0] + key[1] +
                              key[2] + key[3]);
            for (var index = 0; index < chars.Length; ++index)
            {
                int value = chars[index];
                var offset = index * 7;
                var mask = (char)((seed + offset) % byte.MaxValue);
                var decoded = (char)(value ^ mask);
                chars[index] = decoded;
            }

            return new string(chars);
        }
    }

    [EditorCommand("NotesTable.MoveRowUp")]
    public class MoveRowUpCommand : NotesTableCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            // For a header, the only test is that its line is not the table's first row;
            // base.CanExecute is not called on this path.
            if (HeaderTarget != null)
                return !IsFirstRow(HeaderTarget.Location
                    .Line);
            // Caret path: base enablement, being inside a table, and not being on the first row
            // must all hold.
            return base.CanExecute(context) && IsInTable &&
                   !IsFirstRow(
                       NotesEditorHost.ActiveEditor.TextArea.Caret.Line);
        }

        public override bool IsVisible(CommandContext context)
        {
            if (HeaderTarget != null)
                return !HeaderTarget.IsColumnHeader;
            return base.IsVisible(context);
        }

        public override string MenuText {
            get
            {
                if (HeaderTarget == null)
                    return base.MenuText;
                // The suffix is appended only when a header target is present.
                return base.MenuText + Decode("O}uF@^P", "\u0008W \u008D÷8'nO¦");
            }
        }

        public override string Description {
            get
            {
                return base.Description +
                       Decode(",\u001C\u0012çãÿÿ", "");
            }
        }

        public override void Execute(EditorView view, bool fromContextMenu)
        {
            TextLocation thisDragInfo =
                view.Editor.TextArea.Caret;
            if (fromContextMenu && HeaderTarget != null)
                thisDragInfo = HeaderTarget.Location;
            view.Editor.MoveRowUp(thisDragInfo);
        }

        static string Decode(string text, string key)
        {
            char[] chars = text.ToCharArray();
            var seed = (char)(key[0] + key[1] +
                              key[2] + key[3]);
            for (var index = 0; index < chars.Length; ++index)
            {
                int value = chars[index];
                var offset = index * 7;
                var mask = (char)((seed + offset) % byte.MaxValue);
                var decoded = (char)(value ^ mask);
                chars[index] = decoded;
            }

            return new string(chars);
        }
    }

    [EditorCommand("NotesTable.MoveRowDown")]
    public class MoveRowDownCommand : NotesTableCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            if (!base.CanExecute(context))
                return false;
            // For a header, the move is allowed when the line right below it is still a table
            // line.
            if (HeaderTarget != null)
                return NotesEditorHost.ActiveEditor.Document.IsTableLine(
                        HeaderTarget.Location.Line + 1);
            var line =
                NotesEditorHost.ActiveEditor.TextArea.Caret.Line;
            // The last row is a table line whose next line is not a table line. If the caret line
            // is not a table line, isLastRow is false and the result rests on IsInTable.
            var isLastRow =
                NotesEditorHost.ActiveEditor.Document.IsTableLine(line) &&
                !NotesEditorHost.ActiveEditor.Document.IsTableLine(line + 1);
            return IsInTable && !isLastRow;
        }

        public override bool IsVisible(CommandContext context)
        {
            if (HeaderTarget != null)
                return !HeaderTarget.IsColumnHeader;
            return base.IsVisible(context);
        }

        public override string MenuText {
            get
            {
                if (HeaderTarget == null)
                    return base.MenuText;
                return base.MenuText +
                       Decode("", "Ë\u00a0$N0ùr\u0081m");
            }
        }

        public override string Description {
            get
            {
                return base.Description +
                       Decode("fB\\])))", "");
            }
        }

        /// <summary>
        /// Decodes with the same scheme as the other command classes; each class keeps its own
        /// private static copy.
        /// </summary>
        static string Decode(string text, string key)
        {
            char[] chars = text.ToCharArray();
            var seed = (char)(key[0] + key[1] +
                              key[2] + key[3]);
            for (var index = 0; index < chars.Length; ++index)
            {
                int value = chars[index];
                var offset = index * 7;
                var mask = (char)((seed + offset) % byte.MaxValue);
                var decoded = (char)(value ^ mask);
                chars[index] = decoded;
            }

            return new string(chars);
        }

        public override void Execute(EditorView view, bool fromContextMenu)
        {
            // The caret is the default target; a header location replaces it only for context-menu
            // calls.
            TextLocation thisDragInfo =
                view.Editor.TextArea.Caret;
            if (fromContextMenu && HeaderTarget != null)
                thisDragInfo = HeaderTarget.Location;
            view.Editor.MoveRowDown(thisDragInfo);
        }
    }
}
