using System;
using System.Collections.Generic;
using WelreLio.Commands;
using WelreLio.Desktop;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Chosen brain and desktop")] // the PDF viewer, the chosen brain, the desktop and the notes in front are one shared store
    public class CommandManagerPrintOpenBrainAndFindTests
    {
        private sealed class PdfViewer : WelreLio.Commands.Pdf.IPdfCommandViewer
        {
            public int Prints;
            public bool ShowThumbnails { get; set; }
            public bool FitWidth { get; set; }
            public bool FitPage { get; set; }
            public void Print() => Prints++;
            public void RotateClockwise() { }
            public void RotateCounterclockwise() { }
        }

        // Job: the PDF commands of Commands/Pdf are commands under another base name; run by the command manager under
        // Pdf.Print from the menu, it does not run with no PDF shown, and prints the shown PDF once per run.
        [Fact]
        public void CommandManager_RunsPdfPrintByItsId()
        {
            var viewer = new PdfViewer();
            try
            {
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = null;
                Assert.False(CommandManager.Execute("Pdf.Print", new CommandContext(CommandSource.Menu)));

                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = viewer;
                Assert.True(CommandManager.Execute("Pdf.Print", new CommandContext(CommandSource.Menu)));
                Assert.Equal(1, viewer.Prints);
            }
            finally
            {
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = null;
            }
        }

        private sealed class ListedBrain : IListedBrain
        {
            public Guid BrainId { get; } = Guid.NewGuid();
            public Guid UserId { get; } = Guid.NewGuid();
            public bool IsOpen => false;
            public BrainLocation Location => BrainLocation.Synced;
        }

        private sealed class BrainDesktop : IBrainDesktop, IBrainDesktopTabs
        {
            public readonly List<Guid> Opened = new List<Guid>();
            public IBrainDesktopTabs Tabs => this;
            public IBrainDesktopList BrainList => null;
            public bool CanOpenBrain(Guid userId, Guid brainId, bool silent) => true;
            public void OpenInNewWindow(IListedBrain brain, object location, object bounds) { }
            public void OpenInNewTab(IListedBrain brain, bool select) { }
            public void Open(IListedBrain brain) => Opened.Add(brain.BrainId);
        }

        // Job: Brain.OpenBrain of Commands/Brains is a command under another base name; run by the command manager under its
        // id, it opens the brain chosen in the brain list in the current tab, and is off while a brain's view is the active
        // view.
        [Fact]
        public void CommandManager_RunsOpenBrainByItsId()
        {
            var desktop = new BrainDesktop();
            var brain = new ListedBrain();
            try
            {
                BrainCommand.ActiveDesktop = desktop;
                BrainCommand.SelectedBrain = brain;
                Assert.True(CommandManager.Execute("Brain.OpenBrain", new CommandContext(CommandSource.Menu)));
                Assert.Equal(new[] { brain.BrainId }, desktop.Opened);

                Command.IsBrainViewActive = true;
                Assert.False(CommandManager.Execute("Brain.OpenBrain", new CommandContext(CommandSource.Menu)));
                Assert.Single(desktop.Opened);
            }
            finally
            {
                Command.IsBrainViewActive = false;
                BrainCommand.ActiveDesktop = null;
                BrainCommand.SelectedBrain = null;
            }
        }

        private sealed class Assistant : WelreLio.CoreUi.TextAssistant
        {
            public int Prints;
            public override WelreLio.CoreUi.ITextAssistantBuffer textBuffer => null;
            public override void Print() => Prints++;
            public override void OpenInPropertyBrowser(bool forFirstTarget) { }
            public override void OpenInExternalBrowser() { }
        }

        // Job: the note commands of Commands/Notes are commands under another base name; run by the command manager under
        // Notes.Print, it prints the note of the text assistant in front, and does not run while none is shown.
        [Fact]
        public void CommandManager_RunsNotesPrintByItsId()
        {
            var assistant = new Assistant();
            try
            {
                WelreLio.CoreUi.TextAssistant.Active = null;
                Assert.False(CommandManager.Execute("Notes.Print", new CommandContext(CommandSource.Menu)));

                WelreLio.CoreUi.TextAssistant.Active = assistant;
                Assert.True(CommandManager.Execute("Notes.Print", new CommandContext(CommandSource.Menu)));
                Assert.Equal(1, assistant.Prints);
            }
            finally
            {
                WelreLio.CoreUi.TextAssistant.Active = null;
            }
        }

        private sealed class NoteEditorWindow : INoteEditorWindow
        {
            public readonly List<string> Calls = new List<string>();
            public void Find(bool forward) => Calls.Add("Find " + forward);
            public void FindReplaceWhole() => Calls.Add("FindReplaceWhole");
            public void ReplaceFind(bool forward) => Calls.Add("ReplaceFind " + forward);
            public void InsertImageFromFile() => Calls.Add("InsertImageFromFile");
            public void InsertToC() => Calls.Add("InsertToC");
            public void DisplayMathEditor() => Calls.Add("DisplayMathEditor");
        }

        // Job: the notes editor's actions ([RegisterControl]) are commands under another base name; key presses bound to
        // Notes.FindNext and Notes.ReplacePrevious run them on the notes editor in front: find forward, replace backward; with no
        // notes editor in front they do not run.
        [Fact]
        public void CommandManager_RunsTheNotesFindActionsByTheirIds()
        {
            var window = new NoteEditorWindow();
            try
            {
                WelreLio.Desktop.Notes.NoteEditorAction.ActiveEditor = null;
                Assert.False(CommandManager.Execute("Notes.FindNext", new CommandContext(CommandSource.Keyboard)));

                WelreLio.Desktop.Notes.NoteEditorAction.ActiveEditor = new NoteEditorContext { MainWindow = window };
                Assert.True(CommandManager.Execute("Notes.FindNext", new CommandContext(CommandSource.Keyboard)));
                Assert.True(CommandManager.Execute("Notes.ReplacePrevious", new CommandContext(CommandSource.Keyboard)));
                Assert.Equal(new[] { "Find True", "ReplaceFind False" }, window.Calls);
            }
            finally
            {
                WelreLio.Desktop.Notes.NoteEditorAction.ActiveEditor = null;
            }
        }
    }
}
