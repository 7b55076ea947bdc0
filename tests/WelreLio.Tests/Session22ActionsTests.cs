using Ixlerio;
using Ixlerio.Editing;
using WelreLio.MacroBlocks.NotesTable;
using Xunit;

namespace WelreLio.Tests
{
    // The notes-table macros share one slot for the notes editor in front (NotesTableMacro.ActiveEditor): they run one at a time here.
    public class Session22ActionsTests
    {
        private sealed class RecordingTableEditor : INotesTableEditor, INotesTableEditorView
        {
            public INotesTableEditorView View => this;
            public TextSelection Selection { get; } = new TextSelection();
            public bool IsCaretInTable { get; set; }
            public string Part;
            public TextSelection Aligned;
            public TextAlignment Alignment;
            public void AlignTable(TextSelection selection, TextAlignment alignment) => (Part, Aligned, Alignment) = ("table", selection, alignment);
            public void AlignColumn(TextSelection selection, TextAlignment alignment) => (Part, Aligned, Alignment) = ("column", selection, alignment);
            public void AlignRow(TextSelection selection, TextAlignment alignment) => (Part, Aligned, Alignment) = ("row", selection, alignment);
        }

        // Job: the notes-table macros are the notes commands under another base name; run by the command manager under
        // their id (NotesTable.JustifyColumnCenter) from the menu, the macro aligns the column at the caret of the notes in
        // front, and only while the caret stands in a table.
        [Fact]
        public void CommandManager_RunsTheJustifyMacroByItsId()
        {
            var editor = new RecordingTableEditor { IsCaretInTable = false };
            NotesTableMacro.ActiveEditor = editor;
            try
            {
                Assert.False(WelreLio.Desktop.CommandManager.Execute("NotesTable.JustifyColumnCenter", new CommandContext(CommandSource.Menu)));
                Assert.Null(editor.Part);

                editor.IsCaretInTable = true;
                Assert.True(WelreLio.Desktop.CommandManager.Execute("NotesTable.JustifyColumnCenter", new CommandContext(CommandSource.Menu)));
                Assert.Equal("column", editor.Part);
                Assert.Same(editor.Selection, editor.Aligned);
                Assert.Equal(TextAlignment.Center, editor.Alignment);
            }
            finally
            {
                NotesTableMacro.ActiveEditor = null;
            }
        }

        // Rule (was MacroBlocksNotesTableTests): a column macro chosen from a table's column header aligns the column the
        // header stood on (the selection saved with the header), not the caret's, even with the caret outside a table.
        [Fact]
        public void JustifyColumnCenter_FromColumnHeader_AlignsTheSavedColumn()
        {
            var editor = new RecordingTableEditor { IsCaretInTable = false };
            NotesTableMacro.ActiveEditor = editor;
            try
            {
                var saved = new TextSelection();
                var fromHeader = new JustifyColumnCenterMacro { State = new NotesTableHeaderState { IsColumn = true, SavedSelection = saved } };
                Assert.True(fromHeader.IsVisible(new MacroContext()));
                Assert.True(fromHeader.CanApply(new MacroContext()));
                fromHeader.Execute(new MacroInvocation { Editor = editor }, true);
                Assert.Same(saved, editor.Aligned);
                Assert.Equal(TextAlignment.Center, editor.Alignment);
            }
            finally
            {
                NotesTableMacro.ActiveEditor = null;
            }
        }
    }
}
