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
        }
    }
}
