/*
 * Defines two table commands for the notes editor. The theme command finds the table under the
 * caret and asks a picker for a theme. It then writes that theme as a tag on the table's first
 * line, either replacing a tag already found there or appending a new one at the line end, and
 * redraws. The move-cell-left command enables itself from the caret's cell bounds and the line's
 * column offsets. On execution it moves either the whole column or only the cell, depending on
 * where the caret sits.
 */
using Ixlerio.Tables;
using Ixlerio.Text;

namespace WelreLio.Editor.Commands
{
    [EditorCommand("NotesTable.TableTheme")]
    public class TableThemeCommand : NotesTableCommand
    {
        /// <summary>
        /// Always enabled: neither base.CanExecute nor IsInTable is consulted here.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            return true;
        }

        public override string Description {
            get
            {
                return base.Description + Decode("", "»çw8ú?½");
            }
        }

        /// <summary>
        /// Each character is XORed with a mask of (seed + 7 × index) mod 255, where seed is the sum
        /// of the key's first four characters, cast to char. The key must therefore hold at least
        /// four characters. For seed 100, the character at index 2 gets mask 114.
        /// </summary>
        static string Decode(string text, string key)
        {
            char[] chars = text.ToCharArray();
            var seed = (char)(key[0] + key[1] + key[2] +
                              key[3]);
            for (var index = 0; index < chars.Length; ++index)
            {
                int value = chars[index];
                var offset = index * 7;
                // byte.MaxValue is 255, so the mask stays in 0–254. For seed 300 at index 1, 307 %
                // 255 = 52.
                var mask = (char)((seed + offset) % byte.MaxValue);
                var decoded = (char)(value ^ mask);
                chars[index] = decoded;
            }

            return new string(chars);
        }

        public override void Execute(EditorView view, bool fromContextMenu)
        {
            TextTable table =
                NotesEditorHost.ActiveEditor.GetTable(NotesEditorHost.ActiveEditor.TextArea.Caret.Line);
            // The table is parsed before its StartLine is used below to locate the theme tag.
            table.Parse();
            bool isSelected;
            // A null theme skips every edit and redraw further down; isSelected decides between
            // the replace-only path and the replace-or-append path.
            var theme = TableThemePicker.Pick(out isSelected);
            // Only the table's first line is searched, and the returned start and width mark the
            // span that a replacement overwrites.
            ThemeTag existingTag =
                ThemeTagParser.Find(
                    NotesEditorHost.ActiveEditor.Document.GetLineText(table.StartLine),
                    out int existingStartPos, out int existingWidth);
            // This span is used only when existingTag is non-null; otherwise the new tag is
            // appended at the line end instead.
            TextLocation tagStart = new TextLocation(table.StartLine,
                existingStartPos);
            TextLocation tagEnd = new TextLocation(table.StartLine,
                existingStartPos + existingWidth);
            if (theme != null)
            {
                // When isSelected is true, an existing tag is overwritten and the method returns;
                // if no tag exists, nothing is inserted and no redraw happens.
                if (isSelected)
                {
                    if (existingTag != null)
                    {
                        var tag = new ThemeTag();
                        theme.WriteTo(tag, true);
                        NotesEditorHost.ActiveEditor.ReplaceText(tag.ToString(), tagStart, tagEnd,
                            out bool _, false);
                        NotesEditorHost.ActiveEditor.Redraw();
                    }

                    return;
                }

                var newTag = new ThemeTag();
                theme.WriteTo(newTag, true);
                if (existingTag != null)
                {
                    NotesEditorHost.ActiveEditor.ReplaceText(newTag.ToString(), tagStart, tagEnd,
                        out bool _, false);
                }
                else
                {
                    // The column equals the line's length, so the new tag lands after the last
                    // character of the table's first line.
                    var lineEnd =
                        new TextLocation(table.StartLine,
                            NotesEditorHost.ActiveEditor.Document.GetLineText(
                                    table.StartLine).Length);
                    NotesEditorHost.ActiveEditor.Document.InsertText(lineEnd, newTag.ToString(),
                        NotesEditorHost.ActiveEditor.TextArea,
                        out bool _, out bool _, false);
                }

                // One redraw covers both the replace and the insert branch.
                NotesEditorHost.ActiveEditor.Redraw();
            }
        }
    }

    [EditorCommand("NotesTable.MoveCellLeft")]
    public class MoveCellLeftCommand : NotesTableCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            // Base enablement is checked first, so the cell-bound and offset queries run only when
            // it passes.
            if (!base.CanExecute(context))
                return false;
            NotesEditorHost.ActiveEditor.GetCellBounds(
                NotesEditorHost.ActiveEditor.TextArea.Caret,
                NotesEditorHost.ActiveEditor.TextArea.Selection, out int columnOffset,
                out int _, out int _, out int _);
            // Only the first out value is kept; an offset above 1 counts as having a cell to the
            // left.
            bool hasPreviousCell = columnOffset > 1 && columnOffset != -1;
            var allColumnOffsets = GetColumnOffsets(NotesEditorHost.ActiveEditor.TextArea.Caret.Line);
            // Fewer than three offsets means there is no third entry to compare against, so the
            // command stays disabled rather than indexing past the list.
            if (allColumnOffsets.Count < 3)
                return false;
            var d = allColumnOffsets[2];
            // In C#, | binds tighter than &&, so this evaluates as (IsInTable | hasPreviousCell)
            // && caret column ≥ third offset. With offsets [0, 1, 5] and the caret at column 3, 3
            // < 5 makes it false.
            return IsInTable |
                   hasPreviousCell && !(NotesEditorHost.ActiveEditor.TextArea.Caret.Column <
                               d);
        }

        public override string Description {
            get
            {
                return base.Description + Decode("", "²ÚÞã\u0006\u001D");
            }
        }

        /// <summary>
        /// Uses the same XOR scheme as the theme command's Decode, so the same four-character key
        /// precondition applies.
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
            // The table comes from the active editor at the caret line; it is needed only for
            // ColumnCount in the test below.
            TextTable table =
                NotesEditorHost.ActiveEditor.GetTable(NotesEditorHost.ActiveEditor.TextArea.Caret.Line);
            NotesEditorHost.ActiveEditor.GetCellBounds(
                NotesEditorHost.ActiveEditor.TextArea.Caret,
                NotesEditorHost.ActiveEditor.TextArea.Selection, out int columnOffset, out int _,
                out int cellOffset, out int cellIndex);
            // When the column offset equals the cell offset and the cell is the last one, the
            // whole column moves instead of the cell. With ColumnCount 4, that means cellIndex 3.
            if (columnOffset == cellOffset && cellIndex == table.ColumnCount - 1)
            {
                view.Editor.MoveColumnLeft(
                    view.Editor.TextArea.Caret);
                return;
            }

            view.Editor.MoveCellLeft(
                view.Editor.TextArea.Caret);
        }
    }
}
