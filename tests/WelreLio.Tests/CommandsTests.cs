using System;
using System.Collections.Generic;
using Xunit;

namespace WelreLio.Tests
{
    // The command system of 015: a command or action runs through its base (Run / Execute), which asks its rules first.
    public class CommandsTests
    {
        // Pdf.Thumbnails flips the shown PDF's thumbnails and keeps the choice in the configuration; with no PDF shown
        // the command does not run.
        [Fact]
        public void PdfThumbnails_TogglesTheViewerAndStoresTheChoice()
        {
            var command = new WelreLio.Commands.Pdf.PdfThumbnailsCommand();
            var args = new WelreLio.Commands.CommandArgs();
            try
            {
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = null;
                Assert.False(command.Execute(args));

                var viewer = new PdfViewerDouble();
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = viewer;
                Assert.True(command.Execute(args));
                Assert.True(viewer.ShowThumbnails);
                Assert.True(WelreLio.Commands.TheWorld.Configuration.PdfShowThumbnails);
                Assert.True(command.IsChecked(args));

                Assert.True(command.Execute(args));
                Assert.False(viewer.ShowThumbnails);
                Assert.False(WelreLio.Commands.TheWorld.Configuration.PdfShowThumbnails);
            }
            finally
            {
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = null;
            }
        }

        // Navigate.Forward runs only on an active plex whose history can go forward; it moves the history by -1 and
        // navigates to the thought now current, not as a home jump.
        [Fact]
        public void NavigateForward_MovesTheHistoryForwardAndNavigates()
        {
            var action = new WelreLio.Desktop.Actions.NavigateForwardAction();
            var context = new ActionContext();
            var brain = new BrainDouble();
            try
            {
                WelreLio.Desktop.Actions.ActionBase.Brain = brain;
                Assert.False(action.Run(context));
                Assert.Empty(brain.Moves);

                brain.History.ForwardSteps = 1;
                Assert.True(action.Run(context));
                Assert.Equal(new[] { -1 }, brain.Moves);
                Assert.Equal((brain.History.Current, false), brain.Navigations[0]);

                brain.IsPlexActive = false;
                Assert.False(action.Run(context));
                Assert.Single(brain.Navigations);
            }
            finally
            {
                WelreLio.Desktop.Actions.ActionBase.Brain = null;
            }
        }

        // The command manager finds Brain.OpenBrainInNewTab by its name and runs it: the chosen brain opens in a new,
        // selected tab once the workspace has prepared it; a brain that is already open is not opened again.
        [Fact]
        public void CommandManager_RunsOpenBrainInNewTabByName()
        {
            var workspace = new WorkspaceDouble();
            var brain = new ListedBrainDouble();
            try
            {
                WelreLio.Desktop.BrainCommands.BrainCommand.ActiveWorkspace = workspace;
                WelreLio.Desktop.BrainCommands.BrainCommand.SelectedBrain = brain;
                Assert.True(WelreLio.Desktop.CommandManager.Execute("Brain.OpenBrainInNewTab", new CommandContext()));
                Assert.Equal(new[] { (brain.BrainId, true) }, workspace.Opened);

                workspace.Prepares = false;
                Assert.True(WelreLio.Desktop.CommandManager.Execute("Brain.OpenBrainInNewTab", new CommandContext()));
                Assert.Single(workspace.Opened);

                brain.IsOpen = true;
                workspace.Prepares = true;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Brain.OpenBrainInNewTab", new CommandContext()));
                Assert.Single(workspace.Opened);
            }
            finally
            {
                WelreLio.Desktop.BrainCommands.BrainCommand.ActiveWorkspace = null;
                WelreLio.Desktop.BrainCommands.BrainCommand.SelectedBrain = null;
            }
        }

        // Edit.SearchThis runs only while a note is edited with a valid, non-blank selection; it puts the selected
        // text, trimmed, into the view's search box and focuses it.
        [Fact]
        public void SearchThis_SearchesTheTrimmedSelection()
        {
            var action = new WelreLio.Desktop.Actions.SearchThisAction();
            var key = new WelreLio.Desktop.Actions.KeyboardHandlingResult();
            var text = new TextViewDouble();
            var view = new SearchViewDouble();
            try
            {
                WelreLio.Desktop.Actions.ActionBase.TextView = text;
                WelreLio.Desktop.Actions.ActionBase.ActiveView = view;
                text.Text = "  brain map  ";
                Assert.False(action.Run(key));

                WelreLio.Desktop.Actions.ActionBase.NoteEditor = new NoteEditorDouble();
                text.Text = "   ";
                Assert.False(action.Run(key));
                Assert.Null(view.Text);

                text.Text = "  brain map  ";
                Assert.True(action.Run(key));
                Assert.Equal("brain map", view.Text);
                Assert.True(view.Focused);
            }
            finally
            {
                WelreLio.Desktop.Actions.ActionBase.TextView = null;
                WelreLio.Desktop.Actions.ActionBase.ActiveView = null;
                WelreLio.Desktop.Actions.ActionBase.NoteEditor = null;
            }
        }

        private sealed class TextViewDouble : WelreLio.Desktop.Actions.IActionTextView, WelreLio.Desktop.Actions.IActionTextBuffer
        {
            public string Text;
            public object Selection => this;
            public WelreLio.Desktop.Actions.IActionTextBuffer Buffer => this;
            public bool IsEmpty(object selection) => string.IsNullOrEmpty(Text);
            public string GetText(object range, bool includeHidden) => Text;
        }

        private sealed class SearchViewDouble : WelreLio.Desktop.Actions.IActionView, WelreLio.Desktop.Actions.IActionSearchBox
        {
            public bool Focused;
            public WelreLio.Desktop.Actions.IActionSearchBox SearchBox => this;
            public string Text { get; set; }
            public void SetFocus() => Focused = true;
        }

        private sealed class NoteEditorDouble : WelreLio.Desktop.Actions.IActionNoteEditor, WelreLio.Desktop.Actions.IActionNoteDocument, WelreLio.Desktop.Actions.IActionNoteSelection
        {
            public WelreLio.Desktop.Actions.IActionNoteDocument Document => this;
            public WelreLio.Desktop.Actions.IActionNoteSelection Selection => this;
            public bool IsValid => true;
        }

        private sealed class ListedBrainDouble : WelreLio.Desktop.BrainCommands.IBrainListEntry
        {
            public Guid BrainId { get; } = Guid.NewGuid();
            public Guid UserId { get; } = Guid.NewGuid();
            public bool IsOpen { get; set; }
        }

        private sealed class WorkspaceDouble : WelreLio.Desktop.BrainCommands.IBrainWorkspace, WelreLio.Desktop.BrainCommands.IBrainTabs
        {
            public readonly List<(Guid, bool)> Opened = new List<(Guid, bool)>();
            public bool Prepares = true;
            public bool IsBrainWindow => false;
            public WelreLio.Desktop.BrainCommands.IBrainTabs Tabs => this;
            public bool PrepareBrain(Guid userId, Guid brainId, bool silent) => Prepares;
            public void OpenInNewWindow(WelreLio.Desktop.BrainCommands.IBrainListEntry brain) { }
            public void OpenInNewTab(WelreLio.Desktop.BrainCommands.IBrainListEntry brain, bool select) => Opened.Add((brain.BrainId, select));
        }

        private sealed class PdfViewerDouble : WelreLio.Commands.Pdf.IPdfCommandViewer
        {
            public bool ShowThumbnails { get; set; }
            public bool FitWidth { get; set; }
            public bool FitPage { get; set; }
            public void Print() { }
            public void RotateClockwise() { }
            public void RotateCounterclockwise() { }
        }

        private sealed class BrainDouble : WelreLio.Desktop.Actions.IActionBrain
        {
            public readonly List<int> Moves = new List<int>();
            public readonly List<(Guid, bool)> Navigations = new List<(Guid, bool)>();

            public BrainDouble() { History = new HistoryDouble(this); }

            public WelreLio.Desktop.Actions.IActionPlex Plex => null;
            public bool IsPlexActive { get; set; } = true;
            public HistoryDouble History { get; }
            WelreLio.Desktop.Actions.IThoughtHistory WelreLio.Desktop.Actions.IActionBrain.History => History;
            public WelreLio.Desktop.Actions.IActionBrainInfo Info => null;
            public void Navigate(Guid thoughtId, bool isHome, object origin) => Navigations.Add((thoughtId, isHome));

            public sealed class HistoryDouble : WelreLio.Desktop.Actions.IThoughtHistory
            {
                private readonly BrainDouble _brain;
                public int ForwardSteps;
                public HistoryDouble(BrainDouble brain) { _brain = brain; }
                public Guid Current { get; } = Guid.NewGuid();
                public bool CanGoBack() => false;
                public bool CanGoForward() => ForwardSteps > 0;
                public void Move(int delta) { _brain.Moves.Add(delta); ForwardSteps += delta; }
            }
        }
    }
}
