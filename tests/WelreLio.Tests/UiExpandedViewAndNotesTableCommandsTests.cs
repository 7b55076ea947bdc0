using System;
using System.Linq;
using WelreLio._xxxx__x_xxx_x_x_x___x__;
using Xunit;
using BrainInfo = WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_;
using MainWindow = WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow;

namespace WelreLio.Tests
{
    // Commands and windows built in place of their fuller, unbuilt versions.
    [Collection("Xwt application")]
    public class UiExpandedViewCommandTests
    {
        // View.Expanded of the main window's commands, run by name, is offered and runs only while the app's flag that its
        // readable twin calls ExpandedViewEnabled holds (_x_xx__xx__x_xxx___x_xx_.HasVersionOverride, set while the app
        // is given a version of its own); it then shows the plex of the brain in front in the expanded view and ticks, and
        // the unlicensed app's Undo notice takes the plex back to the normal view.
        [Fact]
        public void ExpandedViewByName_RunsOnlyWhileOffered_AndShowsThePlexExpanded()
        {
            Xwt.Application.Initialize();
            var plex = new CommandsTests.PlexDouble { ViewMode = WelreLio.Model.Views.ViewMode.Normal };
            try
            {
                MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                WelreLio.Desktop.Actions.ActionBase.Brain = new ViewBrainDouble { Plex = plex };
                var command = WelreLio.Desktop.CommandManager.Get("View.Expanded");

                Assert.False(command.IsVisible(new CommandContext()));
                Assert.False(WelreLio.Desktop.CommandManager.Execute("View.Expanded", new CommandContext()));
                Assert.Equal(WelreLio.Model.Views.ViewMode.Normal, plex.ViewMode);

                _x_xx__xx__x_xxx___x_xx_.VersionOverride = "10.0";
                int windowsBefore = Xwt.WindowFrame.OpenWindows.Count;
                Assert.True(WelreLio.Desktop.CommandManager.Execute("View.Expanded", new CommandContext()));
                Assert.Equal(WelreLio.Model.Views.ViewMode.Expanded, plex.ViewMode);
                Assert.True(command.IsChecked(new CommandContext()));

                var notice = Assert.IsType<Xwt.Window>(Xwt.WindowFrame.OpenWindows[windowsBefore]);
                Assert.Single(((Xwt.HBox)notice.Content).Children.OfType<Xwt.Button>()).Click();
                Assert.Equal(WelreLio.Model.Views.ViewMode.Normal, plex.ViewMode);
            }
            finally
            {
                _x_xx__xx__x_xxx___x_xx_.VersionOverride = null;
                foreach (var window in Xwt.WindowFrame.OpenWindows.OfType<Xwt.Window>().Where(window => !(window is MainWindow)).ToList())
                    window.Close();
                WelreLio.Desktop.Actions.ActionBase.Brain = null;
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        private sealed class ViewBrainDouble : WelreLio.Desktop.Actions.IActionBrain
        {
            public WelreLio.Desktop.Actions.IActionPlex Plex { get; set; }
            public bool IsPlexActive => true;
            public WelreLio.Desktop.Actions.IThoughtHistory History => null;
            public WelreLio.Desktop.Actions.IActionBrainInfo Info => null;
            public void Navigate(Guid thoughtId, bool isHome, object origin) { }
            public void DeleteLinkType(Guid linkTypeId) { }
        }
    }

    // Notes.RemoveInline (Workflow/Actions/RemoveInlineCommand.cs), run by name through the command manager on the notes editor
    // in front: it takes every inline style off the selected text, and does not run while no notes editor is in front.
    [Collection("Notes editor in front")] // EditorCommand.ActiveContext is one shared slot
    public class UiRemoveInlineCommandTests
    {
        [Fact]
        public void RemoveInline_TakesEveryInlineStyleOffTheSelection()
        {
            var editor = new EditorDouble();
            editor.SelectionTextStyles.Add(Ixlerio.TextStyle.Bold);
            editor.SelectionTextStyles.Add(Ixlerio.TextStyle.Italic);
            try
            {
                WelreLio.Desktop.NotesCommands.EditorCommand.ActiveContext = null;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Notes.RemoveInline", new CommandContext()));

                WelreLio.Desktop.NotesCommands.EditorCommand.ActiveContext = new WelreLio.Desktop.NotesCommands.NotesEditorContext { Editor = editor };
                Assert.True(WelreLio.Desktop.CommandManager.Execute("Notes.RemoveInline", new CommandContext()));
                Assert.Empty(editor.SelectionTextStyles);
            }
            finally
            {
                WelreLio.Desktop.NotesCommands.EditorCommand.ActiveContext = null;
            }
        }

        private sealed class EditorDouble : WelreLio.Desktop.NotesCommands.NotesFoldingEditor
        {
            public override WelreLio.Desktop.NotesCommands.NotesFolding Folding => null;
            public override void Collapse(int paragraph) { }
            public override void Expand(int paragraph) { }
            public override void ToggleExpanded(int paragraph, bool animate) { }
            public override void CollapseAllExcept(int firstParagraph, int lastParagraph) { }
            public override void CollapseAll(object document) { }
            public override void ExpandAll(object document) { }
        }
    }

    // NotesTable.MoveRowDown (Ui/Windows/NotesTable/Menu/MoveRowDownCommand.cs), run by name through the command manager on the
    // notes editor in front: it moves the caret's table row down, but not the last row of the table; chosen from a row
    // header, it moves that header's row while the row below it is a table line.
    [Collection("Notes table editor in front")] // NoteEditors.Active and the chosen header cell are shared slots
    public class UiNotesTableRowAndColumnCommandsTests
    {
        [Fact]
        public void MoveRowDown_MovesTheCaretsOrTheChosenHeadersRowButNotTheLastRow()
        {
            var editor = new TableEditorDouble(firstTableLine: 2, lastTableLine: 4);
            try
            {
                WelreLio.UI.Windows.NotesTable.Menus.NoteEditors.Active = editor;
                editor.Selection.Start = new Ixlerio.TextModel.TextPosition(3, 0);
                Assert.True(WelreLio.Desktop.CommandManager.Execute("NotesTable.MoveRowDown", new CommandContext()));
                Assert.Equal(new[] { 3 }, editor.MovedRows);

                editor.Selection.Start = new Ixlerio.TextModel.TextPosition(4, 0);
                Assert.False(WelreLio.Desktop.CommandManager.Execute("NotesTable.MoveRowDown", new CommandContext()));

                WelreLio.UI.Windows.NotesTable.Menus.NotesTableCommand.ContextCell =
                    new WelreLio.UI.Windows.NotesTable.Menus.NotesTableCell { Position = new Ixlerio.TextModel.TextPosition(2, 0) };
                Assert.True(WelreLio.Desktop.CommandManager.Execute("NotesTable.MoveRowDown", new CommandContext()));
                Assert.Equal(new[] { 3, 2 }, editor.MovedRows);
            }
            finally
            {
                WelreLio.UI.Windows.NotesTable.Menus.NotesTableCommand.ContextCell = null;
                WelreLio.UI.Windows.NotesTable.Menus.NoteEditors.Active = null;
            }
        }

        // NotesTable.InsertColumn (Desktop/Commands/InsertColumnCommand.cs) inserts a column at the caret, or at the cell whose
        // header menu it was chosen from.
        [Fact]
        public void InsertColumn_InsertsAtTheCaretOrAtTheChosenHeadersCell()
        {
            var editor = new TableEditorDouble(firstTableLine: 2, lastTableLine: 4);
            try
            {
                WelreLio.UI.Windows.NotesTable.Menus.NoteEditors.Active = editor;
                editor.Selection.Start = new Ixlerio.TextModel.TextPosition(3, 5);
                Assert.True(WelreLio.Desktop.CommandManager.Execute("NotesTable.InsertColumn", new CommandContext()));
                Assert.Equal(new[] { (3, 5) }, editor.InsertedColumns);

                WelreLio.UI.Windows.NotesTable.Menus.NotesTableCommand.ContextCell =
                    new WelreLio.UI.Windows.NotesTable.Menus.NotesTableCell { Position = new Ixlerio.TextModel.TextPosition(2, 1), IsColumn = true };
                Assert.True(WelreLio.Desktop.CommandManager.Execute("NotesTable.InsertColumn", new CommandContext()));
                Assert.Equal(new[] { (3, 5), (2, 1) }, editor.InsertedColumns);
            }
            finally
            {
                WelreLio.UI.Windows.NotesTable.Menus.NotesTableCommand.ContextCell = null;
                WelreLio.UI.Windows.NotesTable.Menus.NoteEditors.Active = null;
            }
        }

        // NotesTable.MoveRowUp (Desktop/Commands/MoveRowUpCommand.cs) moves the caret's table row up, but not the table's first
        // row; chosen from a row header, it moves that header's row unless it is the first.
        [Fact]
        public void MoveRowUp_MovesTheCaretsOrTheChosenHeadersRowButNotTheFirstRow()
        {
            var editor = new TableEditorDouble(firstTableLine: 2, lastTableLine: 4);
            try
            {
                WelreLio.UI.Windows.NotesTable.Menus.NoteEditors.Active = editor;
                editor.Selection.Start = new Ixlerio.TextModel.TextPosition(3, 0);
                Assert.True(WelreLio.Desktop.CommandManager.Execute("NotesTable.MoveRowUp", new CommandContext()));
                Assert.Equal(new[] { 3 }, editor.MovedUpRows);

                editor.Selection.Start = new Ixlerio.TextModel.TextPosition(2, 0);
                Assert.False(WelreLio.Desktop.CommandManager.Execute("NotesTable.MoveRowUp", new CommandContext()));

                WelreLio.UI.Windows.NotesTable.Menus.NotesTableCommand.ContextCell =
                    new WelreLio.UI.Windows.NotesTable.Menus.NotesTableCell { Position = new Ixlerio.TextModel.TextPosition(4, 0) };
                Assert.True(WelreLio.Desktop.CommandManager.Execute("NotesTable.MoveRowUp", new CommandContext()));
                Assert.Equal(new[] { 3, 4 }, editor.MovedUpRows);
            }
            finally
            {
                WelreLio.UI.Windows.NotesTable.Menus.NotesTableCommand.ContextCell = null;
                WelreLio.UI.Windows.NotesTable.Menus.NoteEditors.Active = null;
            }
        }

        private sealed class TableEditorDouble : WelreLio.UI.Windows.NotesTable.Menus.INotesTableEditor, WelreLio.UI.Windows.NotesTable.Menus.INotesTableDocument
        {
            private readonly int _firstTableLine;
            private readonly int _lastTableLine;

            public TableEditorDouble(int firstTableLine, int lastTableLine)
            {
                _firstTableLine = firstTableLine;
                _lastTableLine = lastTableLine;
            }

            public System.Collections.Generic.List<int> MovedRows { get; } = new System.Collections.Generic.List<int>();
            public WelreLio.UI.Windows.NotesTable.Menus.INotesTableDocument Document => this;
            public Ixlerio.Editing.TextSelection Selection { get; } = new Ixlerio.Editing.TextSelection();
            public bool IsTableLine(int line) => line >= _firstTableLine && line <= _lastTableLine;
            public void MoveRowDown(Ixlerio.TextModel.TextPosition position) => MovedRows.Add(position.Line);
            public System.Collections.Generic.List<int> MovedUpRows { get; } = new System.Collections.Generic.List<int>();
            public void MoveRowUp(Ixlerio.TextModel.TextPosition position) => MovedUpRows.Add(position.Line);
            public System.Collections.Generic.List<(int, int)> InsertedColumns { get; } = new System.Collections.Generic.List<(int, int)>();
            public void InsertColumn(Ixlerio.TextModel.TextPosition position) => InsertedColumns.Add((position.Line, position.Column));
        }
    }
}
