using System;
using System.Collections.Generic;
using Ixlerio;
using Ixlerio.Editing;
using WelreLio.MacroBlocks.NotesTable;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Chosen brain and desktop")] // the actions' brain in front is one shared store
    public class CommandManagerActionsAndMacrosTests
    {
        private sealed class HomeBrain : WelreLio.Desktop.Actions.IActionBrain, WelreLio.Desktop.Actions.IActionBrainInfo, WelreLio.Desktop.Actions.IActionBrainSettings
        {
            public readonly List<(Guid, bool)> Navigations = new List<(Guid, bool)>();
            public WelreLio.Desktop.Actions.IActionPlex Plex => null;
            public bool IsPlexActive { get; set; }
            public WelreLio.Desktop.Actions.IThoughtHistory History => null;
            public WelreLio.Desktop.Actions.IActionBrainInfo Info => this;
            public WelreLio.Desktop.Actions.IActionBrainSettings Settings => this;
            public Guid HomeThoughtId { get; } = Guid.NewGuid();
            public void Navigate(Guid thoughtId, bool isHome, object origin) => Navigations.Add((thoughtId, isHome));
            public void DeleteLinkType(Guid linkTypeId) => throw new NotSupportedException();
        }

        // Job: the desktop's actions are commands under another base name; a key press bound to Navigate.Home runs the
        // action the command manager holds under that id: on an active plex only, it goes to the home thought of the
        // brain's settings as a home jump.
        [Fact]
        public void CommandManager_RunsNavigateHomeByItsIdFromAKeyPress()
        {
            var brain = new HomeBrain { IsPlexActive = false };
            try
            {
                WelreLio.Desktop.Actions.ActionBase.Brain = brain;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Navigate.Home", new CommandContext(CommandSource.Keyboard)));
                Assert.Empty(brain.Navigations);

                brain.IsPlexActive = true;
                Assert.True(WelreLio.Desktop.CommandManager.Execute("Navigate.Home", new CommandContext(CommandSource.Keyboard)));
                Assert.Equal(new[] { (brain.HomeThoughtId, true) }, brain.Navigations);
            }
            finally
            {
                WelreLio.Desktop.Actions.ActionBase.Brain = null;
            }
        }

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

        // Rule: a column macro chosen from a table's column header aligns the column the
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
