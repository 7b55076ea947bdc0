using System.Collections.Generic;
using WelreLio.Desktop;
using WelreLio.Desktop.NotesCommands;
using WelreLio.Notes;
using Xunit;

namespace WelreLio.Tests
{
    // 015 Desktop/NotesCommands: the notes table commands run on the editor of the notes panel in front, through the command
    // manager; the notes panel in front is one shared slot, used by this class only.
    public class DesktopNotesTableCommandsTests
    {
        // NotesTable.SplitTable splits the table at the selection's start, and only while the notes have the keyboard.
        [Fact]
        public void SplitTable_SplitsAtTheSelectionStart_WhileTheNotesHaveTheKeyboard()
        {
            var editor = new TableEditorDouble();
            editor.Selection.Start = new NotesParagraphPosition { Paragraph = 4 };
            try
            {
                NotesPanel.ActiveEditor = editor;
                NotesPanel.IsFocused = false;
                Assert.False(CommandManager.Execute("NotesTable.SplitTable", new CommandContext()));
                Assert.Empty(editor.Calls);

                NotesPanel.IsFocused = true;
                Assert.True(CommandManager.Execute("NotesTable.SplitTable", new CommandContext()));
                Assert.Equal(new List<string> { "split at 4" }, editor.Calls);
            }
            finally
            {
                NotesPanel.ActiveEditor = null;
                NotesPanel.IsFocused = false;
            }
        }

        // NotesTable.MergeTables merges the selected tables when the editor finds tables to merge and the notes can be edited;
        // read-only notes keep their tables, and with no notes panel in front nothing runs.
        [Fact]
        public void MergeTables_MergesOnlyMergeableTablesOfEditableNotes()
        {
            var editor = new TableEditorDouble { Mergeable = true };
            try
            {
                NotesPanel.ActiveEditor = null;
                NotesPanel.IsEditable = true;
                Assert.False(CommandManager.Execute("NotesTable.MergeTables", new CommandContext()));

                NotesPanel.ActiveEditor = editor;
                NotesPanel.IsEditable = false;
                Assert.False(CommandManager.Execute("NotesTable.MergeTables", new CommandContext()));

                NotesPanel.IsEditable = true;
                editor.Mergeable = false;
                Assert.False(CommandManager.Execute("NotesTable.MergeTables", new CommandContext()));
                Assert.Empty(editor.Calls);

                editor.Mergeable = true;
                Assert.True(CommandManager.Execute("NotesTable.MergeTables", new CommandContext()));
                Assert.Equal(new List<string> { "merge" }, editor.Calls);
            }
            finally
            {
                NotesPanel.ActiveEditor = null;
                NotesPanel.IsEditable = false;
            }
        }

        // NotesTable.ToggleTableToolbar shows and hides the notes' table toolbar.
        [Fact]
        public void ToggleTableToolbar_ShowsAndHidesTheTableToolbar()
        {
            bool shown = UserSettings.Notes.ShowTableToolbar;
            try
            {
                NotesPanel.ActiveEditor = new TableEditorDouble();
                Assert.True(CommandManager.Execute("NotesTable.ToggleTableToolbar", new CommandContext()));
                Assert.Equal(!shown, UserSettings.Notes.ShowTableToolbar);
                Assert.True(CommandManager.Execute("NotesTable.ToggleTableToolbar", new CommandContext()));
                Assert.Equal(shown, UserSettings.Notes.ShowTableToolbar);
            }
            finally
            {
                NotesPanel.ActiveEditor = null;
                UserSettings.Notes.ShowTableToolbar = shown;
            }
        }

        // NotesTable.SelectAllInTable selects the table the selection starts in, from the first cell after the header row to
        // the last cell of the next-to-last row; it runs only while the caret is in a table of the notes that have the keyboard.
        [Fact]
        public void SelectAllInTable_SelectsTheTableBody_WhileTheCaretIsInATable()
        {
            var editor = new TableEditorDouble();
            editor.Selection.Start = new NotesParagraphPosition { Paragraph = 2 };
            try
            {
                NotesPanel.ActiveEditor = editor;
                NotesPanel.IsFocused = true;
                NotesPanel.Caret = new NotesCaretInfo { IsInTable = false };
                Assert.False(CommandManager.Execute("NotesTable.SelectAllInTable", new CommandContext()));
                Assert.Empty(editor.Calls);

                NotesPanel.Caret.IsInTable = true;
                Assert.True(CommandManager.Execute("NotesTable.SelectAllInTable", new CommandContext()));
                Assert.Equal(new List<string> { "table of block 2", "select 11/0 to 12/5" }, editor.Calls);
            }
            finally
            {
                NotesPanel.ActiveEditor = null;
                NotesPanel.IsFocused = false;
                NotesPanel.Caret = null;
            }
        }

        // A table of four rows and three columns whose cell (row, column) holds the text of line 10 + row, from column
        // 2 * column to 2 * column + 1.
        class TableDouble : Ixlerio.Tables.Table
        {
            public override int RowCount => 4;

            public override int ColumnCount => 3;

            public override Ixlerio.Tables.TableCell GetCell(int row, int column) => new Ixlerio.Tables.TableCell
            {
                Start = new Ixlerio.TextModel.TextPosition(10 + row, 2 * column),
                End = new Ixlerio.TextModel.TextPosition(10 + row, 2 * column + 1),
            };
        }

        class TableEditorDouble : NotesTableEditor
        {
            public bool Mergeable { get; set; }

            public List<string> Calls { get; } = new List<string>();

            public override void SplitTable(NotesParagraphPosition position) => Calls.Add("split at " + position.Paragraph);

            public override void MergeTables() => Calls.Add("merge");

            public override bool CanMergeTables(out List<int> selectedTables, out List<int> tableIds)
            {
                selectedTables = new List<int>();
                tableIds = new List<int>();
                return Mergeable;
            }

            public override Ixlerio.Tables.Table GetTable(int block)
            {
                Calls.Add("table of block " + block);
                return new TableDouble();
            }

            public override void Select(Ixlerio.TextModel.TextPosition start, Ixlerio.TextModel.TextPosition end, bool scrollToSelection) =>
                Calls.Add("select " + start.Line + "/" + start.Column + " to " + end.Line + "/" + end.Column);
        }
    }
}
