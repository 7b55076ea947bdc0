using System.Collections.Generic;
using WelreLio.Desktop;
using WelreLio.Desktop.NotesCommands;
using Xunit;

namespace WelreLio.Tests
{
    // 015 Desktop/NotesCommands: the expand/collapse commands run on the notes editor in front, through the command manager.
    [Collection("Notes editor in front")] // EditorCommand.ActiveContext is one shared slot
    public class DesktopNotesFoldingCommandsTests
    {
        // Notes.CollapseAllExceptHere keeps the selected paragraphs open; with no notes editor in front it does not run.
        [Fact]
        public void CollapseAllExceptHere_KeepsTheSelectedParagraphsOpen()
        {
            var editor = new FoldingDouble();
            editor.Selection.Start = new NotesParagraphPosition { Paragraph = 3 };
            editor.Selection.End = new NotesParagraphPosition { Paragraph = 5 };
            try
            {
                EditorCommand.ActiveContext = null;
                Assert.False(CommandManager.Execute("Notes.CollapseAllExceptHere", new CommandContext()));

                EditorCommand.ActiveContext = new NotesEditorContext { Editor = editor };
                Assert.True(CommandManager.Execute("Notes.CollapseAllExceptHere", new CommandContext()));
                Assert.Equal(new List<string> { "collapse all except 3-5" }, editor.Calls);
            }
            finally
            {
                EditorCommand.ActiveContext = null;
            }
        }

        // Notes.ExpandCollapseToggle is shown active while the paragraph at the caret is expanded, and toggles that paragraph.
        [Fact]
        public void ExpandCollapseToggle_FollowsAndTogglesTheCaretParagraph()
        {
            var editor = new FoldingDouble();
            editor.Selection.Caret = new NotesParagraphPosition { Paragraph = 2 };
            var command = CommandManager.Get<ExpandCollapseToggleCommand>();
            try
            {
                EditorCommand.ActiveContext = new NotesEditorContext { Editor = editor };
                Assert.True(command.IsActive(new CommandContext()));
                Assert.True(command.Run(new CommandContext()));
                Assert.False(command.IsActive(new CommandContext()));
                Assert.Equal(new List<string> { "toggle 2" }, editor.Calls);
            }
            finally
            {
                EditorCommand.ActiveContext = null;
            }
        }

        // Notes.CollapseHere collapses the paragraph at the caret only, not the rest of the selection.
        [Fact]
        public void CollapseHere_CollapsesTheCaretParagraph()
        {
            var editor = new FoldingDouble();
            editor.Selection.Start = new NotesParagraphPosition { Paragraph = 1 };
            editor.Selection.End = new NotesParagraphPosition { Paragraph = 6 };
            editor.Selection.Caret = new NotesParagraphPosition { Paragraph = 4 };
            try
            {
                EditorCommand.ActiveContext = new NotesEditorContext { Editor = editor };
                Assert.True(CommandManager.Execute("Notes.CollapseHere", new CommandContext()));
                Assert.Equal(new List<string> { "collapse 4" }, editor.Calls);
            }
            finally
            {
                EditorCommand.ActiveContext = null;
            }
        }

        // Notes.CollapseAll collapses the whole document that the notes editor in front shows.
        [Fact]
        public void CollapseAll_CollapsesTheEditorsDocument()
        {
            var editor = new FoldingDouble();
            var document = new object();
            try
            {
                EditorCommand.ActiveContext = new NotesEditorContext { Editor = editor, Document = document };
                Assert.True(CommandManager.Execute("Notes.CollapseAll", new CommandContext()));
                Assert.Equal(new List<string> { "collapse all" }, editor.Calls);
                Assert.Same(document, editor.Document);
            }
            finally
            {
                EditorCommand.ActiveContext = null;
            }
        }

        class FoldingDouble : NotesFoldingEditor
        {
            readonly HashSet<int> collapsed = new HashSet<int>();
            public List<string> Calls { get; } = new List<string>();
            public override NotesFolding Folding => new FoldingState(collapsed);
            public override void Collapse(int paragraph) => Calls.Add("collapse " + paragraph);
            public override void Expand(int paragraph) => Calls.Add("expand " + paragraph);
            public override void ToggleExpanded(int paragraph, bool animate)
            {
                Calls.Add("toggle " + paragraph);
                if (!collapsed.Remove(paragraph))
                    collapsed.Add(paragraph);
            }
            public override void CollapseAllExcept(int firstParagraph, int lastParagraph) => Calls.Add("collapse all except " + firstParagraph + "-" + lastParagraph);
            public object Document { get; private set; }
            public override void CollapseAll(object document)
            {
                Calls.Add("collapse all");
                Document = document;
            }
            public override void ExpandAll(object document) => Calls.Add("expand all");
        }

        class FoldingState : NotesFolding
        {
            readonly HashSet<int> collapsed;
            public FoldingState(HashSet<int> collapsed) => this.collapsed = collapsed;
            public override bool IsExpanded(int paragraph) => !collapsed.Contains(paragraph);
        }
    }
}
