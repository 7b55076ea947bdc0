/*
 * Provides the table commands of the note editor's menu: move a row down, move cells or whole rows
 * and columns in four directions, and apply a table theme. Each action derives from ButtonAction
 * and is registered through a Menu attribute. IsEnabled reads the shared NoteEditor.Current
 * selection and document to decide whether the command can apply, and Perform then hands the
 * selection start to the matching editor move method. Every class carries its own copy of Str,
 * whose output is appended to the inherited UrlTitle and, for the row action, to Title.
 */
using Ixlerio.Text;

namespace WelreLio.Notes.Editor
{ 
    /// <summary>
    /// Moves the table row holding the caret, or the row picked from a row menu entry, one row
    /// down.
    /// </summary>
    [Menu("NotesTable.MoveRowDown")]
    public class MoveTableRowDownAction : ButtonAction
    {
        /// <summary>
        /// A row menu entry takes priority: it is enabled only when the paragraph after that row is
        /// still a table row. Otherwise the selection start decides, and a row followed by a
        /// non-table paragraph blocks the move; for rows in paragraphs 4 to 6, a caret in paragraph
        /// 6 gives last true and the action is disabled.
        /// </summary>
        public override bool IsEnabled(MenuState state)
        {
            if (!base.IsEnabled(state))
                return false;
            if (SelectedRowEntry != null)
                return NoteEditor.Current.Document.IsTableRow(SelectedRowEntry.Position.Paragraph + 1);
            var r = NoteEditor.Current.Selection.Start.Paragraph;
            bool last = NoteEditor.Current.Document.IsTableRow(r) && !NoteEditor.Current.Document.IsTableRow(r + 1);
            return SelectedView && !last;
        }
              
        /// <summary>
        /// Header rows picked from a row menu hide the command, so a header row is never offered a
        /// move down here.
        /// </summary>
        public override bool IsVisible(MenuState state)
        {
            if (SelectedRowEntry != null)
                return !SelectedRowEntry.RowHeader;
            return base.IsVisible(state);
        }       
        /// <summary>
        /// The suffix is added only when the command comes from a row menu entry.
        /// </summary>
        public override string Title => base.Title + (SelectedRowEntry != null ? Str(".\u001A\u0014åááñ", "") : "");
        public override string UrlTitle => base.UrlTitle + Str("", "");
        /// <summary>
        /// Only a menu call with a row entry uses that entry's position; other calls act on the
        /// selection start.
        /// </summary>
        public override void Perform(TextViewWrap di, bool isMenu)
        {
            var r = di.Editor.Selection.Start;
            if (isMenu && SelectedRowEntry != null)
                r = SelectedRowEntry.Position;
            di.Editor.MoveRowDown(r);
        }
        /// <summary>
        /// XORs each character with (sum + i * 7) % 255, where sum is the first four characters of
        /// key added and wrapped into a char. The mask is at most 254, so only the low eight bits
        /// of a character change, and applying the same key again restores the text. For a sum of
        /// 10, index 0 uses mask 10 and index 1 uses mask 17.
        /// </summary>
        static string Str(string text, string key)
        {
            char sum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] stringArray = text.ToCharArray();
            for (int i = 0; i < stringArray.Length; i++)
            {
                stringArray[i] = (char)((int)stringArray[i] ^ ((int)(sum + i * 7) % 255));
            }

            return new string(stringArray);
        }
    }
    /// <summary>
    /// Applies a theme picked in a dialog to the table under the caret, replacing any theme text
    /// already stored in the table's paragraph.
    /// </summary>
    [Menu("NotesTable.TableTheme")]
    public class TableThemeAction : ButtonAction
    {
        /// <summary>
        /// Returns true whatever the state, without consulting the base class.
        /// </summary>
        public override bool IsEnabled(MenuState state)
        {
            return true;
        }
              
        public override string UrlTitle => base.UrlTitle + Str("qS/,&8:", "");
        /// <summary>
        /// The table is selected before the dialog opens so the choice applies to it.
        /// </summary>
        public override void Perform(TextViewWrap di, bool isMenu)
        {
            var t = NoteEditor.Current.GetTable(NoteEditor.Current.Selection.Start.Paragraph);
            t.Select();
            TableTheme th;
            bool ask;
            // A null theme means nothing is changed. The ask flag limits the action to tables that
            // already carry theme text.
            th = TableThemeDialog.Show(out ask);

            Address first, second;
            TableThemeResult found;
            // The parser returns the existing theme text, or null, and reports its start offset
            // and length, from which the replaced span is built.
            found = TableThemeParser.Find(NoteEditor.Current.Document.GetParagraphText(t.Paragraph), out int id, out int skip);
            first = new Address(t.Paragraph, id);
            second = new Address(t.Paragraph, id + skip);

            // With ask set and no existing theme found, neither branch edits the document.
            if (th != null)
                if (ask)
                {
                    if (found != null)
                    {
                        // The theme writes into a fresh result, and its string form becomes the
                        // new theme text.
                        var result = new TableThemeResult();
                        th.Run(result, true);
                        NoteEditor.Current.ReplaceText(result.ToString(), first, second, out var add, false);
                        NoteEditor.Current.UpdateView();
                    }
                }
                else
                {
                    var result = new TableThemeResult();
                    th.Run(result, true);
                    if (found != null)
                        NoteEditor.Current.ReplaceText(result.ToString(), first, second, out var add, false);
                    else
                    {
                        // With no existing theme, the text is inserted at the end of the
                        // paragraph, at an offset equal to its current length.
                        var blank = new Address(t.Paragraph, NoteEditor.Current.Document.GetParagraphText(t.Paragraph).Length);
                        NoteEditor.Current.Document.Insert(blank, result.ToString(), NoteEditor.Current.Selection, out var add, out var cut, false);
                    }
                    NoteEditor.Current.UpdateView();
                }
        }
        static string Str(string text, string key)
        {
            char sum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] stringArray = text.ToCharArray();
            for (int i = 0; i < stringArray.Length; i++)
            {
                stringArray[i] = (char)((int)stringArray[i] ^ ((int)(sum + i * 7) % 255));
            }

            return new string(stringArray);
        }
    }
    /// <summary>
    /// Moves the selected cells, or the column they form, one step left.
    /// </summary>
    [Menu("NotesTable.MoveCellLeft")]
    public class MoveCellLeftAction : ButtonAction
    {
        /// <summary>
        /// Enabled when base allows it, the paragraph reports at least three cell offsets, the
        /// caret is at or after the third offset, and either the view is selected or the selection
        /// starts past column 1. For offsets 0, 1, 5, a caret at offset 3 disables the action.
        /// </summary>
        public override bool IsEnabled(MenuState state)
        {
            if (!base.IsEnabled(state))
                return false;
            NoteEditor.Current.GetCellRange(NoteEditor.Current.Selection.Start, NoteEditor.Current.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            var selected = startColumn > 1 && startColumn != -1;
            var data = GetCellOffsets(NoteEditor.Current.Selection.Start.Paragraph);
            if (data.Count < 3)
                return false;
            int start = data[2];
            return (SelectedView || selected) && NoteEditor.Current.Selection.Start.Offset >= start;
        }
              
        public override string UrlTitle => base.UrlTitle + Str("ÒþðÁÅÝÝ", "");
        /// <summary>
        /// A single column reaching the last row is moved as a whole column; any other range moves
        /// only its cells.
        /// </summary>
        public override void Perform(TextViewWrap di, bool isMenu)
        {
            var table = NoteEditor.Current.GetTable(NoteEditor.Current.Selection.Start.Paragraph);
            NoteEditor.Current.GetCellRange(NoteEditor.Current.Selection.Start, NoteEditor.Current.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            if (startColumn == endColumn && endRow == table.RowCount - 1)
            {
                di.Editor.MoveColumnLeft(di.Editor.Selection.Start);
            }
            else
            {
                di.Editor.MoveCellsLeft(di.Editor.Selection.Start);
            }
        }
        static string Str(string text, string key)
        {
            char sum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] stringArray = text.ToCharArray();
            for (int i = 0; i < stringArray.Length; i++)
            {
                stringArray[i] = (char)((int)stringArray[i] ^ ((int)(sum + i * 7) % 255));
            }

            return new string(stringArray);
        }
    }
    /// <summary>
    /// Moves the selected cells, or the column they form, one step right.
    /// </summary>
    [Menu("NotesTable.MoveCellRight")]
    public class MoveCellRightAction : ButtonAction
    {
        /// <summary>
        /// The range must end before column ColumnCount - 2, so with 5 columns endColumn must be
        /// below 3. The caret must also sit before the third-last cell offset: for offsets 0, 2, 6,
        /// 10, 14, 15 the limit is 10 - 1 = 9.
        /// </summary>
        public override bool IsEnabled(MenuState state)
        {
            if (!base.IsEnabled(state))
                return false;
            var table = NoteEditor.Current.GetTable(NoteEditor.Current.Selection.Start.Paragraph);
            NoteEditor.Current.GetCellRange(NoteEditor.Current.Selection.Start, NoteEditor.Current.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            var selected = table != null && endColumn < table.ColumnCount - 2 && endColumn != -1;
            var data = GetCellOffsets(NoteEditor.Current.Selection.Start.Paragraph);
            if (data.Count < 3)
                return false;
            int end = data[data.Count - 3] - 1;
            return (SelectedView || selected) && NoteEditor.Current.Selection.Start.Offset <= end;
        }
              
        public override string UrlTitle => base.UrlTitle + Str("çÅÝÞ¨¦¨", "î\u0090\r\u0019¦Ë¾¡I");
        /// <summary>
        /// Mirrors MoveCellLeftAction: a single column reaching the last row moves as a column,
        /// otherwise only the cells move.
        /// </summary>
        public override void Perform(TextViewWrap di,bool isMenu)
        {
            var table = NoteEditor.Current.GetTable(NoteEditor.Current.Selection.Start.Paragraph);
            NoteEditor.Current.GetCellRange(NoteEditor.Current.Selection.Start, NoteEditor.Current.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            if (startColumn == endColumn && endRow == table.RowCount - 1)
                di.Editor.MoveColumnRight(di.Editor.Selection.Start);
            else
                di.Editor.MoveCellsRight(di.Editor.Selection.Start);
        }
        static string Str(string text, string key)
        {
            char sum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] stringArray = text.ToCharArray();
            for (int i = 0; i < stringArray.Length; i++)
            {
                stringArray[i] = (char)((int)stringArray[i] ^ ((int)(sum + i * 7) % 255));
            }

            return new string(stringArray);
        }
    }
     /// <summary>
     /// Moves the selected cells, or the row they form, one step up.
     /// </summary>
     [Menu("NotesTable.MoveCellUp")]
    public class MoveCellUpAction : ButtonAction
    {
        /// <summary>
        /// Enabled when the range starts below row 0, or when the view is selected and the caret's
        /// paragraph is not the first table row.
        /// </summary>
        public override bool IsEnabled(MenuState state)
        {
            if (!base.IsEnabled(state))
                return false;
            NoteEditor.Current.GetCellRange(NoteEditor.Current.Selection.Start, NoteEditor.Current.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            var selected = startRow > 0;
            return (SelectedView && !IsFirstTableRow(NoteEditor.Current.Selection.Start.Paragraph)) || selected;
        }
              
        public override string UrlTitle => base.UrlTitle + Str("ôÔª¯»·\u0087", "\u0093@·+");
        /// <summary>
        /// A single row whose range ends at column ColumnCount - 2 moves as a whole row; any other
        /// range moves only its cells.
        /// </summary>
        public override void Perform(TextViewWrap di, bool isMenu)
        {
            var table = NoteEditor.Current.GetTable(NoteEditor.Current.Selection.Start.Paragraph);
            NoteEditor.Current.GetCellRange(NoteEditor.Current.Selection.Start, NoteEditor.Current.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            if (startRow == endRow && endColumn == table.ColumnCount - 2)
                di.Editor.MoveRowUp(di.Editor.Selection.Start);
            else
                di.Editor.MoveCellsUp(di.Editor.Selection.Start);
        }
        static string Str(string text, string key)
        {
            char sum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] stringArray = text.ToCharArray();
            for (int i = 0; i < stringArray.Length; i++)
            {
                stringArray[i] = (char)((int)stringArray[i] ^ ((int)(sum + i * 7) % 255));
            }

            return new string(stringArray);
        }
    }
    /// <summary>
    /// Moves the selected cells, or the row they form, one step down.
    /// </summary>
    [Menu("NotesTable.MoveCellDown")]
    public class MoveCellDownAction : ButtonAction
    {
        /// <summary>
        /// The range's end row needs another row below it, so with 4 rows endRow must be at most 2.
        /// Without that, a selected view whose caret row is followed by a further table row still
        /// enables the action.
        /// </summary>
        public override bool IsEnabled(MenuState state)
        {
            if (!base.IsEnabled(state))
                return false;
            var table = NoteEditor.Current.GetTable(NoteEditor.Current.Selection.Start.Paragraph);
            NoteEditor.Current.GetCellRange(NoteEditor.Current.Selection.Start, NoteEditor.Current.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            var selected = table != null && endRow + 1 < table.RowCount && endRow != -1;
            int row = NoteEditor.Current.Selection.Start.Paragraph;
            bool last = NoteEditor.Current.Document.IsTableRow(row) && !NoteEditor.Current.Document.IsTableRow(row + 1);
            return (SelectedView && !last) || selected;
        }
              
        public override string UrlTitle => base.UrlTitle + Str("áÃßÜÖ¨ª", "\u008D;9¡îÔ\u0004");
        /// <summary>
        /// Same choice as moving up: a single row ending at column ColumnCount - 2 moves whole,
        /// otherwise only the cells move.
        /// </summary>
        public override void Perform(TextViewWrap di, bool isMenu)
        {
            var table = NoteEditor.Current.GetTable(NoteEditor.Current.Selection.Start.Paragraph);
            NoteEditor.Current.GetCellRange(NoteEditor.Current.Selection.Start, NoteEditor.Current.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            if (startRow == endRow && endColumn == table.ColumnCount - 2)
                di.Editor.MoveRowDown(di.Editor.Selection.Start);
            else
                di.Editor.MoveCellsDown(di.Editor.Selection.Start);
        }
        static string Str(string text, string key)
        {
            char sum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] stringArray = text.ToCharArray();
            for (int i = 0; i < stringArray.Length; i++)
            {
                stringArray[i] = (char)((int)stringArray[i] ^ ((int)(sum + i * 7) % 255));
            }

            return new string(stringArray);
        }
    }
}
