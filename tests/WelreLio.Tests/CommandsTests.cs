using System;
using System.Collections.Generic;
using Xunit;

namespace WelreLio.Tests
{
    // The command system of 015: a command or action runs through its base (Run / Execute), which asks its rules first.
    [Collection("Chosen brain and desktop")] // the brain list's chosen brain, the desktop and the PDF viewer are one shared store
    public class CommandsTests
    {
        // Pdf.Thumbnails flips the shown PDF's thumbnails and keeps the choice in the configuration, which is the app's
        // preference in the meta database; with no PDF shown the command does not run.
        [Fact]
        public void PdfThumbnails_TogglesTheViewerAndStoresTheChoice()
        {
            var command = new WelreLio.Commands.Pdf.PdfThumbnailsCommand();
            var args = new WelreLio.Commands.CommandArgs();
            var preferences = new PreferencesInMetaDatabase();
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
                Assert.False(preferences.Reopen().ShowPdfThumbnails);
            }
            finally
            {
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = null;
                preferences.Dispose();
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

        // View.Normal of the main window's commands, run by name through the command manager, shows the plex of the brain in
        // front in the normal view; it is checked while the plex shows the normal or the outline view, and does not run while
        // no plex is shown.
        [Fact]
        public void CommandManager_NormalViewShowsThePlexInTheNormalView()
        {
            var plex = new PlexDouble { ViewMode = WelreLio.Model.Views.ViewMode.Mindmap };
            var brain = new BrainDouble { Plex = plex };
            try
            {
                WelreLio.Desktop.Actions.ActionBase.Brain = null;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("View.Normal", new CommandContext()));

                WelreLio.Desktop.Actions.ActionBase.Brain = brain;
                var command = WelreLio.Desktop.CommandManager.Get("View.Normal");
                Assert.False(command.IsChecked(new CommandContext()));
                Assert.True(WelreLio.Desktop.CommandManager.Execute("View.Normal", new CommandContext()));
                Assert.Equal(WelreLio.Model.Views.ViewMode.Normal, plex.ViewMode);
                Assert.True(command.IsChecked(new CommandContext()));
                plex.ViewMode = WelreLio.Model.Views.ViewMode.Outline;
                Assert.True(command.IsChecked(new CommandContext()));

                brain.IsPlexActive = false;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("View.Normal", new CommandContext()));
                Assert.Equal(WelreLio.Model.Views.ViewMode.Outline, plex.ViewMode);
            }
            finally
            {
                WelreLio.Desktop.Actions.ActionBase.Brain = null;
            }
        }

        // The app controller's key handler, to which the macOS start hands each key pressed, runs the commands bound to the key
        // and its modifiers (here Cmd+1 bound to View.Normal, from the keyboard): another modifier runs nothing, and a key held
        // down runs no command that may not repeat.
        [Fact]
        public void AppControllerHandleKey_RunsTheCommandBoundToTheKeyAndModifiers()
        {
            var plex = new PlexDouble { ViewMode = WelreLio.Model.Views.ViewMode.Mindmap };
            var brain = new BrainDouble { Plex = plex };
            var command = WelreLio.Desktop.CommandManager.Get("View.Normal");
            var one = System.Linq.Enumerable.Single(Xwt.KeyboardKey.AllKeys, key => key.ConsoleKey == ConsoleKey.D1);
            var binding = new CommandedKeyBinding(Xwt.KeyboardKeyModifiers.Command, one);
            command.InputBindings.Add(binding);
            try
            {
                WelreLio.Desktop.Actions.ActionBase.Brain = brain;
                Assert.False(WelreLio._xxxxx_xx____x___x_____.AppController._xx__x__x__x__xx_xxxxx__(one, Xwt.KeyboardKeyModifiers.Shift, false));
                Assert.False(WelreLio._xxxxx_xx____x___x_____.AppController._xx__x__x__x__xx_xxxxx__(one, Xwt.KeyboardKeyModifiers.Command, true));
                Assert.Equal(WelreLio.Model.Views.ViewMode.Mindmap, plex.ViewMode);

                Assert.True(WelreLio._xxxxx_xx____x___x_____.AppController._xx__x__x__x__xx_xxxxx__(one, Xwt.KeyboardKeyModifiers.Command, false));
                Assert.Equal(WelreLio.Model.Views.ViewMode.Normal, plex.ViewMode);
            }
            finally
            {
                command.InputBindings.Remove(binding);
                WelreLio.Desktop.Actions.ActionBase.Brain = null;
            }
        }

        // The command manager finds Brain.OpenBrainInNewTab by its name and runs it: the chosen brain opens in a new,
        // selected tab once the workspace has prepared it; while a brain's view is active, or for a brain that is already
        // open, it does not run.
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

                workspace.Prepares = true;
                WelreLio.Commands.Command.IsBrainViewActive = true;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Brain.OpenBrainInNewTab", new CommandContext()));
                WelreLio.Commands.Command.IsBrainViewActive = false;

                brain.IsOpen = true;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Brain.OpenBrainInNewTab", new CommandContext()));
                Assert.Single(workspace.Opened);
            }
            finally
            {
                WelreLio.Commands.Command.IsBrainViewActive = false;
                WelreLio.Desktop.BrainCommands.BrainCommand.ActiveWorkspace = null;
                WelreLio.Desktop.BrainCommands.BrainCommand.SelectedBrain = null;
            }
        }

        // Brain.OpenBrainInNewTabUnselected, run by name (no menu shows it), opens the chosen brain in a new tab behind the
        // tab in front once the workspace has prepared it.
        [Fact]
        public void CommandManager_RunsOpenBrainInNewTabUnselectedByName()
        {
            var workspace = new WorkspaceDouble();
            var brain = new ListedBrainDouble();
            try
            {
                WelreLio.Desktop.BrainCommands.BrainCommand.ActiveWorkspace = workspace;
                WelreLio.Desktop.BrainCommands.BrainCommand.SelectedBrain = brain;
                Assert.False(WelreLio.Desktop.CommandManager.Get("Brain.OpenBrainInNewTabUnselected").IsVisible(new CommandContext()));

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Brain.OpenBrainInNewTabUnselected", new CommandContext()));

                Assert.Equal(new[] { (brain.BrainId, false) }, workspace.Opened);
            }
            finally
            {
                WelreLio.Desktop.BrainCommands.BrainCommand.ActiveWorkspace = null;
                WelreLio.Desktop.BrainCommands.BrainCommand.SelectedBrain = null;
            }
        }

        // The brain menu's Brain.RemoveBrainIcon, run by name, removes the icon of the brain chosen in the brain list when
        // that brain is kept on this machine; a brain reached through the cloud is left as it is.
        [Fact]
        public void CommandManager_BrainMenuRemovesTheIconOfALocalBrainOnly()
        {
            var brain = new WelreLio.Model.Brain { IconPath = "icon.png" };
            brain.Connection.Kind = WelreLio.Desktop.Common.BrainConnection.ConnectionKind.Cloud;
            try
            {
                WelreLio.Desktop.BrainCommands.BrainList.SelectedBrain = brain;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Brain.RemoveBrainIcon", new CommandContext()));
                Assert.Equal("icon.png", brain.IconPath);

                brain.Connection.Kind = WelreLio.Desktop.Common.BrainConnection.ConnectionKind.Local;
                Assert.True(WelreLio.Desktop.CommandManager.Execute("Brain.RemoveBrainIcon", new CommandContext()));
                Assert.Null(brain.IconPath);
            }
            finally
            {
                WelreLio.Desktop.BrainCommands.BrainList.SelectedBrain = null;
            }
        }

        // The brain menu's Brain.RemoveBrainIcon is shown only while the brain in front is writable, kept on this machine and
        // has an icon.
        [Fact]
        public void RemoveBrainIcon_IsShownOnlyForAWritableBrainWithAnIcon()
        {
            var brain = new WelreLio.Model.Brain();
            try
            {
                WelreLio.Desktop.BrainCommands.BrainList.SelectedBrain = brain;
                var command = WelreLio.Desktop.CommandManager.Get("Brain.RemoveBrainIcon");
                Assert.False(command.IsVisible(new CommandContext()));

                brain.IconPath = "icon.png";
                Assert.True(command.IsVisible(new CommandContext()));

                brain.IsReadOnly = true;
                Assert.False(command.IsVisible(new CommandContext()));
            }
            finally
            {
                WelreLio.Desktop.BrainCommands.BrainList.SelectedBrain = null;
            }
        }

        // Brain.OpenBrainInNewWindow, run by name, opens the brain chosen in the brain list in a new window once the workspace
        // has prepared it.
        [Fact]
        public void CommandManager_OpenBrainInNewWindowOpensTheChosenBrainInANewWindow()
        {
            var workspace = new WorkspaceDouble();
            var brain = new ListedBrainDouble();
            try
            {
                WelreLio.Desktop.BrainCommands.BrainCommand.ActiveWorkspace = workspace;
                WelreLio.Desktop.BrainCommands.BrainCommand.SelectedBrain = brain;
                Assert.True(WelreLio.Desktop.CommandManager.Execute("Brain.OpenBrainInNewWindow", new CommandContext()));
                Assert.Equal(new[] { brain.BrainId }, workspace.Windows);
            }
            finally
            {
                WelreLio.Desktop.BrainCommands.BrainCommand.ActiveWorkspace = null;
                WelreLio.Desktop.BrainCommands.BrainCommand.SelectedBrain = null;
            }
        }

        // Brain.FavoriteBrain, run by name, toggles the chosen brain's favourite mark in the app's brain preferences and reads
        // the brain list again; with no brain chosen it does not run.
        [Fact]
        public void CommandManager_FavoriteBrainTogglesTheFavouriteMark()
        {
            var workspace = new WorkspaceDouble();
            var brain = new ListedBrainDouble();
            try
            {
                WelreLio.Desktop.BrainCommands.BrainCommand.ActiveWorkspace = workspace;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Brain.FavoriteBrain", new CommandContext()));

                WelreLio.Desktop.BrainCommands.BrainCommand.SelectedBrain = brain;
                Assert.True(WelreLio.Desktop.CommandManager.Execute("Brain.FavoriteBrain", new CommandContext()));
                Assert.True(WelreLio.App.BrainPreferences.IsFavorite(brain.BrainId, brain.UserId));
                Assert.Equal(new[] { "Reload" }, workspace.ListCalls);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Brain.FavoriteBrain", new CommandContext()));
                Assert.False(WelreLio.App.BrainPreferences.IsFavorite(brain.BrainId, brain.UserId));
            }
            finally
            {
                WelreLio.Desktop.BrainCommands.BrainCommand.ActiveWorkspace = null;
                WelreLio.Desktop.BrainCommands.BrainCommand.SelectedBrain = null;
            }
        }

        // Brain.HideBrain, run by name, toggles the chosen brain's hidden mark in the app's brain preferences, then reloads
        // and refilters the brain list; with no brain chosen it does not run.
        [Fact]
        public void CommandManager_HideBrainTogglesTheHiddenMark()
        {
            var workspace = new WorkspaceDouble();
            var brain = new ListedBrainDouble();
            try
            {
                WelreLio.Desktop.BrainCommands.BrainCommand.ActiveWorkspace = workspace;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Brain.HideBrain", new CommandContext()));

                WelreLio.Desktop.BrainCommands.BrainCommand.SelectedBrain = brain;
                Assert.True(WelreLio.Desktop.CommandManager.Execute("Brain.HideBrain", new CommandContext()));
                Assert.True(WelreLio.App.BrainPreferences.IsHidden(brain.BrainId, brain.UserId));
                Assert.False(WelreLio.App.BrainPreferences.IsFavorite(brain.BrainId, brain.UserId));
                Assert.True(WelreLio.Desktop.CommandManager.Get("Brain.HideBrain").IsChecked(new CommandContext()));
                Assert.Equal(new[] { "Reload", "Apply" }, workspace.ListCalls);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Brain.HideBrain", new CommandContext()));
                Assert.False(WelreLio.App.BrainPreferences.IsHidden(brain.BrainId, brain.UserId));
            }
            finally
            {
                WelreLio.Desktop.BrainCommands.BrainCommand.ActiveWorkspace = null;
                WelreLio.Desktop.BrainCommands.BrainCommand.SelectedBrain = null;
            }
        }

        // Brain.OpenBrainToHomeThought forgets the brain's kept navigation history, so it opens at its home thought, and
        // opens it in the current tab once the workspace has prepared it.
        [Fact]
        public void CommandManager_OpenBrainToHomeThoughtForgetsTheHistory()
        {
            var workspace = new WorkspaceDouble();
            var brain = new ListedBrainDouble();
            try
            {
                WelreLio.Desktop.BrainCommands.BrainCommand.ActiveWorkspace = workspace;
                WelreLio.Desktop.BrainCommands.BrainCommand.SelectedBrain = brain;
                WelreLio.App.Brains.SetHistory(brain.BrainId, brain.UserId, new List<Guid> { Guid.NewGuid() });

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Brain.OpenBrainToHomeThought", new CommandContext()));
                Assert.Null(WelreLio.App.Brains.GetHistory(brain.BrainId, brain.UserId));
                Assert.Equal(new[] { (brain.BrainId, false) }, workspace.Opened);
            }
            finally
            {
                WelreLio.Desktop.BrainCommands.BrainCommand.ActiveWorkspace = null;
                WelreLio.Desktop.BrainCommands.BrainCommand.SelectedBrain = null;
            }
        }

        // Pdf.Find shows and hides the one find panel the PDF pane hands in, and says it is checked while the panel shows.
        [Fact]
        public void PdfFind_TogglesTheFindPanelThePaneHandsIn()
        {
            var panel = new FindPanelDouble();
            var command = new WelreLio.Commands.Pdf.PdfFindCommand();
            try
            {
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = new PdfViewerDouble();
                WelreLio.Commands.Pdf.PdfCommand.ActiveSearchPanel = panel;

                Assert.True(command.Execute(new WelreLio.Commands.CommandArgs()));
                Assert.True(panel.DoVisible);
                Assert.True(command.IsChecked(new WelreLio.Commands.CommandArgs()));

                Assert.True(command.Execute(new WelreLio.Commands.CommandArgs()));
                Assert.False(panel.DoVisible);
            }
            finally
            {
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = null;
                WelreLio.Commands.Pdf.PdfCommand.ActiveSearchPanel = null;
            }
        }

        // Pdf.FitWidth fits the shown PDF to the window's width and keeps that zoom in the configuration; it is checked while
        // the viewer fits the width.
        [Fact]
        public void PdfFitWidth_FitsTheShownPdfAndKeepsTheZoom()
        {
            var command = new WelreLio.Commands.Pdf.PdfFitWidthCommand();
            var viewer = new PdfViewerDouble();
            try
            {
                WelreLio.Commands.TheWorld.Configuration.PdfZoom = WelreLio.Commands.Pdf.PdfZoom.FitPage;
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = viewer;
                Assert.True(command.Execute(new WelreLio.Commands.CommandArgs()));
                Assert.True(viewer.FitWidth);
                Assert.Equal(WelreLio.Commands.Pdf.PdfZoom.FitWidth, WelreLio.Commands.TheWorld.Configuration.PdfZoom);
                Assert.True(command.IsChecked(new WelreLio.Commands.CommandArgs()));
            }
            finally
            {
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = null;
            }
        }

        // Pdf.FitPage fits the shown PDF's page to the window and keeps that zoom in the configuration.
        [Fact]
        public void PdfFitPage_FitsThePageAndKeepsTheZoom()
        {
            var viewer = new PdfViewerDouble();
            try
            {
                WelreLio.Commands.TheWorld.Configuration.PdfZoom = WelreLio.Commands.Pdf.PdfZoom.FitWidth;
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = viewer;
                Assert.True(new WelreLio.Commands.Pdf.PdfFitPageCommand().Execute(new WelreLio.Commands.CommandArgs()));
                Assert.True(viewer.FitPage);
                Assert.Equal(WelreLio.Commands.Pdf.PdfZoom.FitPage, WelreLio.Commands.TheWorld.Configuration.PdfZoom);
            }
            finally
            {
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = null;
            }
        }

        // Pdf.RotateCounterclockwise turns the shown PDF counterclockwise.
        [Fact]
        public void PdfRotateCounterclockwise_TurnsTheShownPdf()
        {
            var viewer = new PdfViewerDouble();
            try
            {
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = viewer;
                Assert.True(new WelreLio.Commands.Pdf.PdfRotateCounterclockwiseCommand().Execute(new WelreLio.Commands.CommandArgs()));
                Assert.Equal(1, viewer.CounterclockwiseTurns);
            }
            finally
            {
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = null;
            }
        }

        private sealed class FindPanelDouble : WelreLio.Commands.Pdf.IPdfSearchPanel
        {
            public bool DoVisible { get; set; }
        }

        // The macOS PDF viewer (004 PdfPreviewView, as the viewer contract IPdfViewer): a loaded file's pages are counted,
        // the increase and decrease calls move the current page and raise PageIndexChanged, and its thumbnails show as
        // the user's preference says.
        [Fact]
        public void MacPdfViewer_LoadsAFileAndStepsThroughItsPages()
        {
            var preferences = new PreferencesInMetaDatabase();
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            try
            {
                var builder = new UglyToad.PdfPig.Writer.PdfDocumentBuilder();
                var font = builder.AddStandard14Font(UglyToad.PdfPig.Fonts.Standard14Fonts.Standard14Font.Helvetica);
                for (int page = 1; page <= 3; page++)
                    builder.AddPage(UglyToad.PdfPig.Content.PageSize.A4).AddText("Page " + page, 12, new UglyToad.PdfPig.Core.PdfPoint(25, 700), font);
                System.IO.File.WriteAllBytes(path, builder.Build());
                preferences.Settings.ShowPdfThumbnails = false;
                var viewerType = typeof(LorroTo.PointerEventView).Assembly.GetType("LorroTo.PdfPreviewView");
                var viewer = (WelreLio.Design.IPdfViewer)Activator.CreateInstance(viewerType, true);
                int changes = 0;
                viewer.PageIndexChanged += (sender, e) => changes++;

                viewer.Load(path);
                Assert.Equal(3, viewer.NumberOfPages);
                Assert.Equal(0, viewer.CurrentPageIndex);
                Assert.False((bool)viewerType.GetProperty("ThumbnailsVisible").GetValue(viewer));

                viewer.PageIndexIncrease();
                Assert.Equal(1, viewer.CurrentPageIndex);
                viewer.PageIndexDecrease();
                Assert.Equal(0, viewer.CurrentPageIndex);
                Assert.Equal(2, changes);
            }
            finally
            {
                preferences.Dispose();
                System.IO.File.Delete(path);
            }
        }

        // The client's settings in a meta database of a temporary folder, registered in the app's service container as
        // the start registers them; the container the app had comes back on Dispose.
        internal sealed class PreferencesInMetaDatabase : IDisposable
        {
            readonly string directory = System.IO.Directory.CreateTempSubdirectory("app-preferences-").FullName;
            readonly TinyIoC.TinyIoCContainer services = WelreLio.App.Services;
            readonly WelreLio.Core.CoreConfiguration configuration;

            public PreferencesInMetaDatabase()
            {
                var metaDb = System.IO.Path.Combine(directory, "MetaDB");
                System.IO.Directory.CreateDirectory(metaDb);
                using (var sqlite = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + System.IO.Path.Combine(metaDb, "WelreLioMeta.db")))
                {
                    sqlite.Open();
                    var cmd = sqlite.CreateCommand();
                    cmd.CommandText = "CREATE TABLE MetaSettings (Name TEXT PRIMARY KEY, Value TEXT);";
                    cmd.ExecuteNonQuery();
                }
                if (Ixlerio.SpellChecker.Dictionaries.Count == 0)
                    Ixlerio.SpellChecker.Dictionaries.Add("en-US");
                configuration = new WelreLio.Core.CoreConfiguration { ApplicationDataDirectory = directory, BrainDataDirectory = directory, ApplicationName = "WelreLioTests" };
                Settings = Reopen();
                WelreLio.App.Services = new TinyIoC.TinyIoCContainer();
                WelreLio.App.Services.Register(Settings);
            }

            public WelreLio.Client.CoreSettings Settings { get; }

            public WelreLio.Client.CoreSettings Reopen() => new WelreLio.Client.CoreSettings(new WelreLio.Client.Data.SqliteClientDataConnectionManager(configuration));

            public void Dispose()
            {
                WelreLio.App.Services = services;
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                System.IO.Directory.Delete(directory, true);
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

        private sealed class ListedBrainDouble : WelreLio.Commands.IListedBrain
        {
            public Guid BrainId { get; } = Guid.NewGuid();
            public Guid UserId { get; } = Guid.NewGuid();
            public bool IsOpen { get; set; }
            public bool IsOffline => false;
            public bool HasRemoteAccess => true;
        }

        private sealed class WorkspaceDouble : WelreLio.Commands.IBrainDesktop, WelreLio.Commands.IBrainDesktopTabs,
            WelreLio.Commands.IBrainDesktopList, WelreLio.Commands.IBrainListFilter
        {
            public readonly List<(Guid, bool)> Opened = new List<(Guid, bool)>();
            public readonly List<string> ListCalls = new List<string>();
            public bool Prepares = true;
            public WelreLio.Commands.IBrainDesktopTabs Tabs => this;
            public WelreLio.Commands.IBrainDesktopList BrainList => this;
            public WelreLio.Commands.IBrainListFilter Filter => this;
            public bool CanOpenBrain(Guid userId, Guid brainId, bool silent) => Prepares;
            public readonly List<Guid> Windows = new List<Guid>();
            public void OpenInNewWindow(WelreLio.Commands.IListedBrain brain, object location, object bounds) => Windows.Add(brain.BrainId);
            public void OpenInNewTab(WelreLio.Commands.IListedBrain brain, bool select) => Opened.Add((brain.BrainId, select));
            public void Open(WelreLio.Commands.IListedBrain brain) => Opened.Add((brain.BrainId, false));
            public bool IsFavorite(Guid brainId) => false;
            public bool IsHidden(WelreLio.Commands.IListedBrain brain) => WelreLio.App.BrainPreferences.IsHidden(brain.BrainId, brain.UserId);
            public void Reload() => ListCalls.Add("Reload");
            public void Apply() => ListCalls.Add("Apply");
        }

        private sealed class PdfViewerDouble : WelreLio.Commands.Pdf.IPdfCommandViewer
        {
            public bool ShowThumbnails { get; set; }
            public bool FitWidth { get; set; }
            public bool FitPage { get; set; }
            public void Print() { }
            public void RotateClockwise() { }
            public int CounterclockwiseTurns;
            public void RotateCounterclockwise() => CounterclockwiseTurns++;
        }

        internal sealed class PlexDouble : WelreLio.Desktop.Actions.IActionPlex, WelreLio.Desktop.Actions.IActionPlexSettings
        {
            public WelreLio.Model.Views.ViewMode ViewMode { get; set; }
            public WelreLio.Desktop.Actions.IActionPlexSettings Settings => this;
            public void SetViewMode(WelreLio.Model.Views.ViewMode viewMode) => ViewMode = viewMode;
            public bool CanCollapseAll() => false;
            public void CollapseAll() { }
            public void ExpandAll() { }
            public void MoveDown() { }
            public void MoveLeft() { }
            public void CancelSelection() { }
            public object SelectedItem => null;
        }

        private sealed class BrainDouble : WelreLio.Desktop.Actions.IActionBrain
        {
            public readonly List<int> Moves = new List<int>();
            public readonly List<(Guid, bool)> Navigations = new List<(Guid, bool)>();

            public BrainDouble() { History = new HistoryDouble(this); }

            public WelreLio.Desktop.Actions.IActionPlex Plex { get; set; }
            public bool IsPlexActive { get; set; } = true;
            public HistoryDouble History { get; }
            WelreLio.Desktop.Actions.IThoughtHistory WelreLio.Desktop.Actions.IActionBrain.History => History;
            public WelreLio.Desktop.Actions.IActionBrainInfo Info => null;
            public void Navigate(Guid thoughtId, bool isHome, object origin) => Navigations.Add((thoughtId, isHome));
            public void DeleteLinkType(Guid linkTypeId) => throw new NotSupportedException();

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

namespace WelreLio.Tests
{
    // The app controller's menus: its entries become the menu's items.
    [Collection("Xwt application")]
    public class AppControllerMenuTests
    {
        // A command entry gives an item with the command's label; a command that is not visible where the menu is invoked
        // gives none.
        [Fact]
        public void AddMenus_ShowsTheVisibleCommandEntriesOnly()
        {
            var menu = new Xwt.Menu();
            var entries = new List<WelreLio._xxxxx_xx____x___x_____.MenuEntry>
            {
                new WelreLio._xxxxx_xx____x___x_____.MenuEntry { Command = new EntryCommand("Shown", true) },
                new WelreLio._xxxxx_xx____x___x_____.MenuEntry { Command = new EntryCommand("Hidden", false) },
            };

            WelreLio._xxxxx_xx____x___x_____.AppController._x______x_xx_xx____x_xx(null, menu, entries, null, false);

            Assert.Single(menu.Items);
            Assert.Equal("Shown", menu.Items[0].Label);
        }

        // The command the macOS start resolves when the app is reopened with no main window (005 AppDelegate.2.cs): the
        // controller makes its commands when first used and gives it back by type; run for the start, it opens a new main
        // window in front.
        [Fact]
        public void Resolve_GivesTheReopenCommand_WhichOpensAMainWindowInFront()
        {
            Xwt.Application.Initialize();
            var command = WelreLio._xxxxx_xx____x___x_____.AppController.__xx_x__xx__xxxx_xx_xxx_<WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.NewMainWindowCommand>();
            try
            {
                Assert.Null(WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.Current);
                command.__xx___x__x_x____x_xx_x_(new WelreLio._xxxxx_xx____x___x_____._xx_xx___x_xxxxx_xx__x__(WelreLio._xxxxx_xx____x___x_____.__x_x__x_xxxxx__x__xx_.Windows));
                Assert.NotNull(WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.Current);
            }
            finally
            {
                WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.CloseAllWindows(true);
            }
        }

        private sealed class EntryCommand : WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x
        {
            private readonly string _label;
            private readonly bool _visible;

            public EntryCommand(string label, bool visible)
            {
                _label = label;
                _visible = visible;
            }

            public override string Label => _label;

            public override bool __x___xxx_xx_xx__xx_xx_x(WelreLio._xxxxx_xx____x___x_____._xx_xx___x_xxxxx_xx__x__ context) => _visible;
        }
    }
}
