using Ixlerio;
using WelreLio.Desktop;
using WelreLio.Desktop.NotesCommands;
using Xunit;

namespace WelreLio.Tests
{
    // 015 Desktop/NotesCommands: the style commands run on the notes editor in front, through the command manager.
    [Collection("Notes editor in front")] // EditorCommand.ActiveContext is one shared slot
    public class DesktopNotesStyleCommandsTests
    {
        // Notes.Heading2 gives every selected paragraph the Heading2 style and leaves the others as they are.
        [Fact]
        public void Heading2_StylesTheSelectedParagraphs()
        {
            var editor = new EditorDouble();
            editor.Selection.Start = new NotesParagraphPosition { Paragraph = 1 };
            editor.Selection.End = new NotesParagraphPosition { Paragraph = 2 };
            try
            {
                EditorCommand.ActiveContext = new NotesEditorContext { Editor = editor };
                Assert.True(CommandManager.Execute("Notes.Heading2", new CommandContext()));
                Assert.Equal(ParagraphStyle.Normal, editor.GetParagraphStyle(0));
                Assert.Equal(ParagraphStyle.Heading2, editor.GetParagraphStyle(1));
                Assert.Equal(ParagraphStyle.Heading2, editor.GetParagraphStyle(2));
                Assert.Equal(ParagraphStyle.Normal, editor.GetParagraphStyle(3));
            }
            finally
            {
                EditorCommand.ActiveContext = null;
            }
        }

        // Notes.Bold switches bold on the selection on and off again; the command shows checked while the selection is bold.
        [Fact]
        public void Bold_TogglesTheSelectionAndShowsItsState()
        {
            var command = CommandManager.Get("Notes.Bold");
            try
            {
                EditorCommand.ActiveContext = new NotesEditorContext { Editor = new EditorDouble() };
                Assert.False(command.IsChecked(new CommandContext()));
                Assert.True(command.Run(new CommandContext()));
                Assert.True(command.IsChecked(new CommandContext()));
                Assert.True(command.Run(new CommandContext()));
                Assert.False(command.IsChecked(new CommandContext()));
            }
            finally
            {
                EditorCommand.ActiveContext = null;
            }
        }

        class EditorDouble : NotesFoldingEditor
        {
            public override NotesFolding Folding => null;
            public override void Collapse(int paragraph) { }
            public override void Expand(int paragraph) { }
            public override void ToggleExpanded(int paragraph, bool animate) { }
            public override void CollapseAllExcept(int firstParagraph, int lastParagraph) { }
            public override void CollapseAll(object document) { }
            public override void ExpandAll(object document) { }
        }
    }
}
