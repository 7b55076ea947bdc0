using Ixlerio;
using Ixlerio.Editing;
using WelreLio.MacroBlocks.NotesTable;
using Xunit;

namespace WelreLio.Tests
{
    public class MacroBlocksNotesTableTests
    {
        private class RecordingEditor : INotesTableEditor, INotesTableEditorView
        {
            public INotesTableEditorView View => this;
            public TextSelection Selection { get; } = new TextSelection();
            public bool IsCaretInTable { get; set; }
            public TextSelection Aligned;
            public TextAlignment Alignment;
            public void AlignTable(TextSelection selection, TextAlignment alignment) { }
            public void AlignColumn(TextSelection selection, TextAlignment alignment) { Aligned = selection; Alignment = alignment; }
            public void AlignRow(TextSelection selection, TextAlignment alignment) { }
        }

        // A column macro chosen from a table's column header aligns the column the header stood on (the selection saved
        // with the header), not the caret's; chosen from the menu it applies only while the caret stands in a table.
        [Fact]
        public void JustifyColumnCenter_FromColumnHeader_AlignsTheSavedColumn()
        {
            var editor = new RecordingEditor { IsCaretInTable = false };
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

                Assert.False(new JustifyColumnCenterMacro().CanApply(new MacroContext()));
                editor.IsCaretInTable = true;
                Assert.True(new JustifyColumnCenterMacro().CanApply(new MacroContext()));
            }
            finally
            {
                NotesTableMacro.ActiveEditor = null;
            }
        }
    }
}
