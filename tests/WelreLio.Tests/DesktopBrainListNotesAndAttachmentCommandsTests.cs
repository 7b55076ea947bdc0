using System;
using System.Collections.Generic;
using WelreLio.Desktop;
using WelreLio.Desktop.NotesCommands;
using Xunit;
using BrainInfo = WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_;
using MainWindow = WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow;

namespace WelreLio.Tests
{
    // 015 commands of the brain list, the notes, the attachments and PDFs, run by name through the command manager.
    [Collection("Chosen brain and desktop")] // the app's services, the notes in front and the brain list are one shared store
    public class DesktopBrainListNotesAndAttachmentCommandsTests
    {
        private sealed class BrainsListDouble : IBrainsList
        {
            public readonly List<string> Calls = new List<string>();

            public void Reload(bool force) => Calls.Add("Reload");

            public void SortItems() => Calls.Add("Sort " + App.Preferences.BrainsListSort);

            public void RefreshView() => Calls.Add("Refresh");

            public void SavePreferences() => Calls.Add("Save");
        }

        // View.SortBrainsByDate / View.SortBrainsByName (Desktop/Commands/SortBrains*Command.cs) keep the chosen order in the
        // app's preferences before the brain list sorts, shows and keeps it; the order in force is the one checked. With no
        // brain list shown the order stays as it was.
        [Fact]
        public void SortBrainsCommands_KeepTheOrderThenSortTheShownList()
        {
            var preferences = new CommandsTests.PreferencesInMetaDatabase();
            var list = new BrainsListDouble();
            try
            {
                DesktopApp.BrainsList = null;
                Assert.True(CommandManager.Execute("View.SortBrainsByDate", new CommandContext()));
                Assert.Equal(WelreLio.Model.BrainSortOrder.ByName, App.Preferences.BrainsListSort);

                DesktopApp.BrainsList = list;
                Assert.True(CommandManager.Execute("View.SortBrainsByDate", new CommandContext()));
                Assert.Equal(new[] { "Sort ByDate", "Refresh", "Save" }, list.Calls);
                Assert.Equal(WelreLio.Model.BrainSortOrder.ByDate, preferences.Reopen().BrainsListSort);
                Assert.True(CommandManager.Get("View.SortBrainsByDate").IsChecked(new CommandContext()));
                Assert.False(CommandManager.Get("View.SortBrainsByName").IsChecked(new CommandContext()));

                list.Calls.Clear();
                Assert.True(CommandManager.Execute("View.SortBrainsByName", new CommandContext()));
                Assert.Equal(new[] { "Sort ByName", "Refresh", "Save" }, list.Calls);
                Assert.True(CommandManager.Get("View.SortBrainsByName").IsChecked(new CommandContext()));
                Assert.False(CommandManager.Get("View.SortBrainsByDate").IsChecked(new CommandContext()));
            }
            finally
            {
                DesktopApp.BrainsList = null;
                preferences.Dispose();
            }
        }

        // Notes.ShowMappedLinks, Notes.ShowUnlinkedMentions and Notes.CompactToolbar (Desktop/NotesCommands) each flip their
        // own notes setting, and only theirs, and show it as their check mark.
        [Fact]
        public void NotesToggles_FlipTheirOwnSettingAndShowIt()
        {
            var notes = UserSettings.Notes;
            var saved = (notes.ShowMappedLinks, notes.ShowUnlinkedMentions, notes.CompactToolbar);
            try
            {
                notes.ShowMappedLinks = notes.ShowUnlinkedMentions = notes.CompactToolbar = false;

                Assert.True(CommandManager.Execute("Notes.ShowMappedLinks", new CommandContext()));
                Assert.Equal((true, false, false), (notes.ShowMappedLinks, notes.ShowUnlinkedMentions, notes.CompactToolbar));
                Assert.True(CommandManager.Get("Notes.ShowMappedLinks").IsChecked(new CommandContext()));

                Assert.True(CommandManager.Execute("Notes.ShowUnlinkedMentions", new CommandContext()));
                Assert.Equal((true, true, false), (notes.ShowMappedLinks, notes.ShowUnlinkedMentions, notes.CompactToolbar));
                Assert.True(CommandManager.Get("Notes.ShowUnlinkedMentions").IsChecked(new CommandContext()));

                Assert.True(CommandManager.Execute("Notes.CompactToolbar", new CommandContext()));
                Assert.Equal((true, true, true), (notes.ShowMappedLinks, notes.ShowUnlinkedMentions, notes.CompactToolbar));

                Assert.True(CommandManager.Execute("Notes.ShowMappedLinks", new CommandContext()));
                Assert.False(notes.ShowMappedLinks);
                Assert.False(CommandManager.Get("Notes.ShowMappedLinks").IsChecked(new CommandContext()));
            }
            finally
            {
                (notes.ShowMappedLinks, notes.ShowUnlinkedMentions, notes.CompactToolbar) = saved;
            }
        }

        private sealed class NotesDouble : NotesController
        {
            public readonly List<string> Calls = new List<string>();
            private object copied;
            public override void CopyTheme() { Calls.Add("Copy"); copied = new object(); }
            public override object GetCopiedTheme() => copied;
            public override void PasteTheme() => Calls.Add("Paste");
            public override void PasteThemeColors() => Calls.Add("PasteColors");
            public override void ImportTheme(string theme) => Calls.Add("Import");
            public override string ExportTheme() => "";
        }

        // NotesTheme.PasteColors (Desktop/Options/PasteColorsNotesCommand.cs), run from a menu, runs only once a notes theme
        // was copied, and then pastes only its colours on the notes in front.
        [Fact]
        public void NotesThemePasteColors_PastesTheCopiedThemesColoursOnly()
        {
            var notes = new NotesDouble();
            var menu = new CommandContext(WelreLio.CommandSource.Menu);
            try
            {
                Workspace.ActiveNotes = notes;
                Assert.False(CommandManager.Execute("NotesTheme.PasteColors", menu));
                Assert.Empty(notes.Calls);

                Assert.True(CommandManager.Execute("NotesTheme.Copy", menu));
                Assert.True(CommandManager.Execute("NotesTheme.PasteColors", menu));
                Assert.Equal(new[] { "Copy", "PasteColors" }, notes.Calls);
            }
            finally
            {
                Workspace.ActiveNotes = null;
            }
        }

        private sealed class AttachmentPanel : WelreLio.Desktop.Commands.IAttachmentPanel
        {
            public Handler Adding { get; } = new Handler();
            public WelreLio.Desktop.Commands.AttachmentHandler Handler => Adding;
        }

        private sealed class Handler : WelreLio.Desktop.Commands.AttachmentHandler
        {
            public readonly List<(WelreLio.Core.Model.IAttachmentSource, Xwt.Widget)> Added = new List<(WelreLio.Core.Model.IAttachmentSource, Xwt.Widget)>();
            public override void AddAttachment(WelreLio.Core.Model.IAttachmentSource source, Xwt.Widget target) => Added.Add((source, target));
        }

        // Attachment.AddAttachment (Desktop/Commands/AddAttachmentCommand.cs) runs only while a thought is chosen, and has the
        // attachment panel's handler add to the panel's source from the panel's add button.
        [Fact]
        public void AddAttachment_AddsToThePanelsSourceWhileAThoughtIsChosen()
        {
            var panel = new AttachmentPanel();
            var thought = new WelreLio.Core.Model.Thought { Id = Guid.NewGuid(), Name = "plan" };
            panel.Adding.Source = thought;
            panel.Adding.Target = new Xwt.Label();
            try
            {
                WelreLio.Desktop.Commands.AppCommand.AttachmentPanel = panel;
                WelreLio.Desktop.Commands.AppCommand.Brain = new WelreLio.Core.Brain();
                Assert.False(CommandManager.Execute("Attachment.AddAttachment", new CommandContext()));
                Assert.Empty(panel.Adding.Added);

                WelreLio.Desktop.Commands.AppCommand.Brain.ActiveThought = thought;
                Assert.True(CommandManager.Execute("Attachment.AddAttachment", new CommandContext()));
                Assert.Equal(new[] { (panel.Adding.Source, panel.Adding.Target) }, panel.Adding.Added);
            }
            finally
            {
                WelreLio.Desktop.Commands.AppCommand.AttachmentPanel = null;
                WelreLio.Desktop.Commands.AppCommand.Brain = null;
            }
        }

        private sealed class PdfViewer : WelreLio.Commands.Pdf.IPdfCommandViewer
        {
            public readonly List<string> Turns = new List<string>();
            public bool ShowThumbnails { get; set; }
            public bool FitWidth { get; set; }
            public bool FitPage { get; set; }
            public void Print() { }
            public void RotateClockwise() => Turns.Add("clockwise");
            public void RotateCounterclockwise() => Turns.Add("counterclockwise");
        }

        // Pdf.RotateClockwise (Desktop/Actions/PdfRotateClockwiseAction.cs) turns the shown PDF clockwise; with no PDF shown
        // it does not run.
        [Fact]
        public void PdfRotateClockwiseAction_TurnsTheShownPdfClockwise()
        {
            var action = new WelreLio.Desktop.Actions.PdfRotateClockwiseAction();
            var viewer = new PdfViewer();
            try
            {
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = null;
                Assert.False(action.Run(new ActionContext()));

                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = viewer;
                Assert.True(action.Run(new ActionContext()));
                Assert.Equal(new[] { "clockwise" }, viewer.Turns);
            }
            finally
            {
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = null;
            }
        }
    }

    // 015 window commands, run by name on a main window of the Xwt stand-in.
    [Collection("Xwt application")]
    public class DesktopSplitterCommandTests
    {
        // Window.SplitterLess collapses the second panel of the brain view's splitter, and is then refused; Window.SplitterMore
        // is still allowed from there.
        [Fact]
        public void SplitterLessByName_CollapsesTheSecondPanelOnce()
        {
            Xwt.Application.Initialize();
            try
            {
                MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                var line = window.BrainView.MainSplitter;
                Assert.Equal(WelreLio.Gui.CollapsingLine.CollapsedPanel.None, line.Collapsed);

                Assert.True(CommandManager.Execute("Window.SplitterLess", new CommandContext()));
                Assert.Equal(WelreLio.Gui.CollapsingLine.CollapsedPanel.Second, line.Collapsed);
                Assert.False(CommandManager.Execute("Window.SplitterLess", new CommandContext()));
                Assert.Equal(WelreLio.Gui.CollapsingLine.CollapsedPanel.Second, line.Collapsed);
                Assert.True(CommandManager.Get("Window.SplitterMore").CanExecute(new CommandContext()));
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }
    }

    // The notes table's justify macros (MacroBlocks/NotesTable/Justify*Macro.cs), chosen from a table header's menu: each
    // aligns its own part of the table (the row or column the header stood on, or the whole table at the caret) its own
    // way, and the row macros are offered on a row's header, not on a column's.
    public class NotesTableJustifyMacroTests
    {
        private sealed class RecordingEditor : WelreLio.MacroBlocks.NotesTable.INotesTableEditor, WelreLio.MacroBlocks.NotesTable.INotesTableEditorView
        {
            public readonly List<(string, Ixlerio.Editing.TextSelection, Ixlerio.TextAlignment)> Calls = new List<(string, Ixlerio.Editing.TextSelection, Ixlerio.TextAlignment)>();
            public WelreLio.MacroBlocks.NotesTable.INotesTableEditorView View => this;
            public Ixlerio.Editing.TextSelection Selection { get; } = new Ixlerio.Editing.TextSelection();
            public bool IsCaretInTable { get; set; } = true;
            public void AlignTable(Ixlerio.Editing.TextSelection selection, Ixlerio.TextAlignment alignment) => Calls.Add(("table", selection, alignment));
            public void AlignColumn(Ixlerio.Editing.TextSelection selection, Ixlerio.TextAlignment alignment) => Calls.Add(("column", selection, alignment));
            public void AlignRow(Ixlerio.Editing.TextSelection selection, Ixlerio.TextAlignment alignment) => Calls.Add(("row", selection, alignment));
        }

        [Theory]
        [InlineData(typeof(WelreLio.MacroBlocks.NotesTable.JustifyRowLeftMacro), "row", Ixlerio.TextAlignment.Left)]
        [InlineData(typeof(WelreLio.MacroBlocks.NotesTable.JustifyRowCenterMacro), "row", Ixlerio.TextAlignment.Center)]
        [InlineData(typeof(WelreLio.MacroBlocks.NotesTable.JustifyRowRightMacro), "row", Ixlerio.TextAlignment.Right)]
        [InlineData(typeof(WelreLio.MacroBlocks.NotesTable.JustifyColumnLeftMacro), "column", Ixlerio.TextAlignment.Left)]
        [InlineData(typeof(WelreLio.MacroBlocks.NotesTable.JustifyColumnRightMacro), "column", Ixlerio.TextAlignment.Right)]
        [InlineData(typeof(WelreLio.MacroBlocks.NotesTable.JustifyTableLeftMacro), "table", Ixlerio.TextAlignment.Left)]
        [InlineData(typeof(WelreLio.MacroBlocks.NotesTable.JustifyTableCenterMacro), "table", Ixlerio.TextAlignment.Center)]
        [InlineData(typeof(WelreLio.MacroBlocks.NotesTable.JustifyTableRightMacro), "table", Ixlerio.TextAlignment.Right)]
        public void JustifyMacro_AlignsItsPartOfTheTable(Type macroType, string part, Ixlerio.TextAlignment alignment)
        {
            var editor = new RecordingEditor();
            var saved = new Ixlerio.Editing.TextSelection();
            var macro = (WelreLio.MacroBlocks.NotesTable.NotesTableMacro)Activator.CreateInstance(macroType);
            macro.State = new WelreLio.MacroBlocks.NotesTable.NotesTableHeaderState { IsColumn = part == "column", SavedSelection = saved };

            Assert.True(macro.IsVisible(new WelreLio.MacroBlocks.NotesTable.MacroContext()));
            macro.Execute(new WelreLio.MacroBlocks.NotesTable.MacroInvocation { Editor = editor }, true);
            Assert.Equal(new[] { (part, part == "table" ? editor.Selection : saved, alignment) }, editor.Calls);

            if (part == "row")
            {
                macro.State.IsColumn = true;
                Assert.False(macro.IsVisible(new WelreLio.MacroBlocks.NotesTable.MacroContext()));
            }
        }
    }
}
