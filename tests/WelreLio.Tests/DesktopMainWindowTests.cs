using System;
using System.Linq;
using WelreLio._xxxx__x_xxx_x_x_x___x__;
using WelreLio._xxxxx_xx____x___x_____;
using Xunit;
using BrainInfo = WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_;
using MainWindow = WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow;
using TabContent = WelreLio._xxxx__x_xxx_x_x_x___x__.TabContent;

namespace WelreLio.Tests
{
    [Collection("Xwt application")]
    public class DesktopMainWindowTests
    {
        // The main window opened with a brain (OpenInNewWindow) comes to the front and shows the brain in its selected tab,
        // which hands it to the app as the brain in front; Window.CloseTab, run by name through the command manager,
        // reaches that window and closes the tab: the brain is no longer in front, and as it was the window's only tab
        // (not its root brain list), the window closes with it.
        [Fact]
        public void MainWindow_OpensABrainInATab_AndCloseTabByNameClosesIt()
        {
            Xwt.Application.Initialize();
            var brain = new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid(), UserId = Guid.NewGuid(), Name = "Plans" };
            MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(brain, null);
            try
            {
                Assert.Same(window, MainWindow.Current);
                var content = Assert.IsType<TabContent>(window.TabSelector.SelectedTab.Content);
                Assert.Equal(brain.____xxx______x_xx______x, content.BrainView.Brain.Id);
                Assert.Same(content.BrainView.Brain, WelreLio.App.Brain);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.CloseTab", new CommandContext()));

                Assert.Null(WelreLio.App.Brain);
                Assert.DoesNotContain(window, MainWindow.Windows);
                Assert.Null(MainWindow.Current);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.DuplicateTab of the main window's commands, run by name, opens the brain of the tab in front once more in a
        // second tab of the same window, which is then the tab in front.
        [Fact]
        public void DuplicateTabByName_OpensTheSameBrainInASecondTab()
        {
            Xwt.Application.Initialize();
            var brain = new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid(), Name = "Plans" };
            try
            {
                MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(brain, null);
                var first = window.TabSelector.SelectedTab;
                Assert.Equal(1, window.TabSelector.TabCount);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.DuplicateTab", new CommandContext()));

                Assert.Equal(2, window.TabSelector.TabCount);
                Assert.NotSame(first, window.TabSelector.SelectedTab);
                var content = Assert.IsType<TabContent>(window.TabSelector.SelectedTab.Content);
                Assert.Equal(brain.____xxx______x_xx______x, content.BrainView.Brain.Id);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.MoveTabToNewWindow, run by name, is refused while the window in front holds one tab only; with two, the tab
        // in front leaves the window and opens alone in a new window of the same size, 20 px right and down.
        [Fact]
        public void MoveTabToNewWindowByName_MovesTheTabInFrontIntoANewWindow()
        {
            Xwt.Application.Initialize();
            var moved = new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() };
            try
            {
                MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null, new Xwt.Rectangle(100, 100, 800, 600));
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Window.MoveTabToNewWindow", new CommandContext()));
                window.OpenTab(moved, null, Guid.Empty, true);
                Assert.Equal(2, window.TabSelector.TabCount);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.MoveTabToNewWindow", new CommandContext()));

                Assert.Equal(1, window.TabSelector.TabCount);
                MainWindow other = Assert.Single(MainWindow.Windows, w => w != window);
                var content = Assert.IsType<TabContent>(other.TabSelector.SelectedTab.Content);
                Assert.Equal(moved.____xxx______x_xx______x, content.BrainView.Brain.Id);
                Assert.Equal(new Xwt.Rectangle(window.X + 20, window.Y + 20, window.Width, window.Height), other.ScreenBounds);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.CloseOtherTabs, run by name, closes every tab of the window in front but the one in front.
        [Fact]
        public void CloseOtherTabsByName_KeepsOnlyTheTabInFront()
        {
            Xwt.Application.Initialize();
            var kept = new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() };
            try
            {
                MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Window.CloseOtherTabs", new CommandContext()));
                var tab = window.OpenTab(kept, null, Guid.Empty, true);
                Assert.Equal(2, window.TabSelector.TabCount);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.CloseOtherTabs", new CommandContext()));

                Assert.Equal(1, window.TabSelector.TabCount);
                Assert.Same(tab, window.TabSelector.SelectedTab);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.MergeAll, run by name, moves the tabs of every other window into the window in front; the windows left
        // without tabs close.
        [Fact]
        public void MergeAllByName_GathersTheTabsOfEveryWindowInTheWindowInFront()
        {
            Xwt.Application.Initialize();
            var behind = new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() };
            try
            {
                MainWindow.__xxxx_x_xxxxxxx__x_x___(behind, null);
                MainWindow front = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                Assert.Equal(2, MainWindow.Windows.Count());

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.MergeAll", new CommandContext()));

                Assert.Same(front, Assert.Single(MainWindow.Windows));
                Assert.Equal(2, front.TabSelector.TabCount);
                Assert.Contains(front.TabSelector.TabBar.Tabs,
                    t => (t.Content as TabContent)?.BrainView?.Brain.Id == behind.____xxx______x_xx______x);
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Window.MergeAll", new CommandContext()));
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.ResetWindow, run by name, puts the brain view's splitter of the window in front back in the middle, opens
        // both of its panels and closes the right panel and the timeline.
        [Fact]
        public void ResetWindowByName_PutsTheSplitterBackAndClosesThePanels()
        {
            Xwt.Application.Initialize();
            try
            {
                MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                WelreLio.BrainView view = window.BrainView;
                view.MainSplitter.Position = 0.2;
                view.MainSplitter.Collapsed = WelreLio.Gui.CollapsingLine.CollapsedPanel.First;
                view.RightPanelIsOpen = true;
                view.TimelinePanelIsOpen = true;

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.ResetWindow", new CommandContext()));

                Assert.Equal(0.5, view.MainSplitter.Position);
                Assert.Equal(WelreLio.Gui.CollapsingLine.CollapsedPanel.None, view.MainSplitter.Collapsed);
                Assert.False(view.RightPanelIsOpen);
                Assert.False(view.TimelinePanelIsOpen);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.SplitterRotate, run by name, turns the brain view's splitter between side by side and one above the other,
        // and is refused while one of its panels is collapsed.
        [Fact]
        public void SplitterRotateByName_TurnsTheSplitter_OnlyWhileBothPanelsShow()
        {
            Xwt.Application.Initialize();
            try
            {
                MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                var line = window.BrainView.MainSplitter;
                line.Orientation = WelreLio.Gui.CollapsingLine.SplitOrientation.Horizontal;

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.SplitterRotate", new CommandContext()));
                Assert.Equal(WelreLio.Gui.CollapsingLine.SplitOrientation.Vertical, line.Orientation);
                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.SplitterRotate", new CommandContext()));
                Assert.Equal(WelreLio.Gui.CollapsingLine.SplitOrientation.Horizontal, line.Orientation);

                line.Collapsed = WelreLio.Gui.CollapsingLine.CollapsedPanel.Second;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Window.SplitterRotate", new CommandContext()));
                Assert.Equal(WelreLio.Gui.CollapsingLine.SplitOrientation.Horizontal, line.Orientation);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.NewTab, run by name, opens the brain list of the app's user in a new tab of the window in front and brings
        // it to the front; with no window open it opens a window.
        [Fact]
        public void NewTabByName_OpensTheBrainListInANewTabInFront()
        {
            Xwt.Application.Initialize();
            try
            {
                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.NewTab", new CommandContext()));
                MainWindow window = Assert.Single(MainWindow.Windows);
                window.OpenTab(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null, Guid.Empty, true);
                int tabs = window.TabSelector.TabCount;

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.NewTab", new CommandContext()));

                Assert.Same(window, Assert.Single(MainWindow.Windows));
                Assert.Equal(tabs + 1, window.TabSelector.TabCount);
                var content = Assert.IsType<TabContent>(window.TabSelector.SelectedTab.Content);
                Assert.Null(content.BrainView);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // View.RightPanel, run by name, opens and closes the right panel of the brain view in front, its tick following;
        // with no brain view in front it is refused.
        [Fact]
        public void RightPanelByName_TogglesTheRightPanelOfTheBrainViewInFront()
        {
            Xwt.Application.Initialize();
            try
            {
                Assert.False(WelreLio.Desktop.CommandManager.Execute("View.RightPanel", new CommandContext()));
                MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                WelreLio.BrainView view = window.BrainView;
                Assert.False(view.RightPanelIsOpen);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("View.RightPanel", new CommandContext()));
                Assert.True(view.RightPanelIsOpen);
                Assert.True(WelreLio.Desktop.CommandManager.Get("View.RightPanel").IsChecked(new CommandContext()));

                Assert.True(WelreLio.Desktop.CommandManager.Execute("View.RightPanel", new CommandContext()));
                Assert.False(view.RightPanelIsOpen);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.SplitterMore, run by name, collapses the first panel of the brain view's splitter and is then refused;
        // Window.SplitterSwap swaps the two panels only while neither is collapsed.
        [Fact]
        public void SplitterMoreAndSwapByName_CollapseOnceAndSwapOnlyBothPanelsShown()
        {
            Xwt.Application.Initialize();
            try
            {
                MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                var line = window.BrainView.MainSplitter;
                Assert.False(line.IsSwapped);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.SplitterSwap", new CommandContext()));
                Assert.True(line.IsSwapped);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.SplitterMore", new CommandContext()));
                Assert.Equal(WelreLio.Gui.CollapsingLine.CollapsedPanel.First, line.Collapsed);
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Window.SplitterMore", new CommandContext()));
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Window.SplitterSwap", new CommandContext()));
                Assert.True(line.IsSwapped);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.HideBrainNameInTab, run by name, turns the tabs' brain names off and on in the app's settings, its tick
        // following, over every tab of every window.
        [Fact]
        public void HideBrainNameInTabByName_FlipsTheSettingOverEveryWindow()
        {
            Xwt.Application.Initialize();
            var settings = WelreLio._xxxx__x_xxx_x_x_x___x__._x_xx__xx__x_xxx___x_xx_.Settings;
            bool hidden = settings._xxxxxx_____xx___xxxx__;
            try
            {
                MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.HideBrainNameInTab", new CommandContext()));
                Assert.Equal(!hidden, settings._xxxxxx_____xx___xxxx__);
                Assert.Equal(!hidden, WelreLio.Desktop.CommandManager.Get("Window.HideBrainNameInTab").IsChecked(new CommandContext()));

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.HideBrainNameInTab", new CommandContext()));
                Assert.Equal(hidden, settings._xxxxxx_____xx___xxxx__);
            }
            finally
            {
                settings._xxxxxx_____xx___xxxx__ = hidden;
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.CloseWindow, run by name, closes the window in front with its tabs: its brain is no longer the brain in
        // front and the window behind stays open; with no window in front it is refused.
        [Fact]
        public void CloseWindowByName_ClosesTheWindowInFrontOnly()
        {
            Xwt.Application.Initialize();
            try
            {
                MainWindow behind = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                MainWindow front = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                Assert.NotNull(WelreLio.App.Brain);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.CloseWindow", new CommandContext()));

                Assert.Same(behind, Assert.Single(MainWindow.Windows));
                Assert.Null(WelreLio.App.Brain);
                Assert.Null(MainWindow.Current);
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Window.CloseWindow", new CommandContext()));
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // View.PresenationMode, run by name, puts the window in front into full screen and back on any platform, its tick
        // following; with no window in front it is refused.
        [Fact]
        public void PresentationModeByName_TogglesFullScreenOfTheWindowInFront()
        {
            Xwt.Application.Initialize();
            try
            {
                Assert.False(WelreLio.Desktop.CommandManager.Execute("View.PresenationMode", new CommandContext()));
                MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("View.PresenationMode", new CommandContext()));
                Assert.True(window.IsFullScreen);
                Assert.True(WelreLio.Desktop.CommandManager.Get("View.PresenationMode").IsChecked(new CommandContext()));

                Assert.True(WelreLio.Desktop.CommandManager.Execute("View.PresenationMode", new CommandContext()));
                Assert.False(window.IsFullScreen);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // View.Mindmap of the main window's commands, run by name, shows the plex of the brain in front as a mind map and ticks;
        // as the app is not licensed, a notice with an Undo button opens over the window's brain view, and Undo goes back
        // to the normal view. View.Outline then shows the outline view and takes the tick.
        [Fact]
        public void MindmapViewByName_ShowsTheMindmap_AndTheUnlicensedNoticeUndoesIt()
        {
            Xwt.Application.Initialize();
            var plex = new CommandsTests.PlexDouble { ViewMode = WelreLio.Model.Views.ViewMode.Normal };
            try
            {
                MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                WelreLio.Desktop.Actions.ActionBase.Brain = new ViewBrainDouble { Plex = plex };
                int windowsBefore = Xwt.WindowFrame.OpenWindows.Count;

                Assert.True(WelreLio.Desktop.CommandManager.Execute("View.Mindmap", new CommandContext()));
                Assert.Equal(WelreLio.Model.Views.ViewMode.Mindmap, plex.ViewMode);
                Assert.True(WelreLio.Desktop.CommandManager.Get("View.Mindmap").IsChecked(new CommandContext()));

                var notice = Assert.IsType<Xwt.Window>(Xwt.WindowFrame.OpenWindows[windowsBefore]);
                var undo = Assert.Single(((Xwt.HBox)notice.Content).Children.OfType<Xwt.Button>());
                undo.Click();
                Assert.Equal(WelreLio.Model.Views.ViewMode.Normal, plex.ViewMode);
                Assert.DoesNotContain(notice, Xwt.WindowFrame.OpenWindows);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("View.Outline", new CommandContext()));
                Assert.Equal(WelreLio.Model.Views.ViewMode.Outline, plex.ViewMode);
                Assert.True(WelreLio.Desktop.CommandManager.Get("View.Outline").IsChecked(new CommandContext()));
                Assert.False(WelreLio.Desktop.CommandManager.Get("View.Mindmap").IsChecked(new CommandContext()));
            }
            finally
            {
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

        // A window opened from the one in front takes its place and is moved 30 px right and down, so neither hides the
        // other; saved bounds that lie off every screen give way to the default: 80% of the primary screen's visible area,
        // centred.
        [Fact]
        public void MainWindow_CascadesFromTheWindowInFront_AndFallsBackToDefaultBoundsOffScreen()
        {
            Xwt.Application.Initialize();
            var bounds = new Xwt.Rectangle(100, 100, 800, 600);
            try
            {
                MainWindow first = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null, bounds);
                MainWindow second = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                Assert.Equal(bounds, first.ScreenBounds);
                Assert.Equal(new Xwt.Rectangle(130, 130, 800, 600), second.ScreenBounds);

                var saved = new WelreLio.SearchTabs.SearchTabsState(new WelreLio.BrainTabsState { WindowBounds = new Xwt.Rectangle(5000, 5000, 800, 600) });
                MainWindow restored = MainWindow.Create(saved);
                Assert.Equal(new Xwt.Rectangle(192, 130, 1536, 844), restored.ScreenBounds);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // A link handed to the app through the macOS start's app model (OpenUrl) reaches the main window's link handler: a
        // link to a thought of a brain open in a window behind brings that window to the front with the thought active;
        // a link that is no program link is refused.
        [Fact]
        public void AppModelOpenUrl_BringsTheWindowOfTheLinkedBrainToTheFrontOnTheThought()
        {
            Xwt.Application.Initialize();
            var brainId = Guid.NewGuid();
            var thought = new WelreLio.Core.Model.Thought { Id = Guid.NewGuid(), BrainId = brainId };
            try
            {
                MainWindow first = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = brainId }, null);
                WelreLio.Core.Brain brain = first.BrainView.Brain;
                brain.GetThoughts().Add(thought);
                MainWindow second = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                Assert.Same(second, MainWindow.Current);

                Assert.True(MainWindow.OpenUrl("app/" + brainId + "/" + thought.Id));

                Assert.Same(first, MainWindow.Current);
                Assert.Same(thought, brain.ActiveThought);
                Assert.False(MainWindow.OpenUrl("https://example.org/page"));
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // View.FullScreen of the main window's commands is the macOS toggle: it is offered and runs only where the platform
        // flags say macOS, so here, run by name, it is refused and the window keeps its state; its tick follows the state
        // of the window in front.
        [Fact]
        public void FullScreenByName_IsRefusedOffMacOS_AndItsTickFollowsTheWindowInFront()
        {
            Xwt.Application.Initialize();
            try
            {
                MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                var command = WelreLio.Desktop.CommandManager.Get("View.FullScreen");
                Assert.IsType<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.FullScreenCommand>(command);

                Assert.False(WelreLio.Desktop.CommandManager.Execute("View.FullScreen", new CommandContext()));
                Assert.NotEqual(Xwt.WindowState.FullScreen, window.WindowState);
                Assert.False(command._____x_x_____x_x____xx__);

                window.WindowState = Xwt.WindowState.FullScreen;
                Assert.True(command.IsChecked(new CommandContext()));
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // View.OpenInboxFolder of the main window's commands, run by name on the window of a user's brain list, makes the
        // user's inbox folder and hands it to the native utilities to open: the inbox (BrainBox) lies in the user's account
        // folder of the brains folder, under the account key the meta database gives the user.
        [Fact]
        public void OpenInboxFolderByName_MakesTheUsersInboxFolder_AndOpensIt()
        {
            Xwt.Application.Initialize();
            var services = WelreLio.App.Services;
            string directory = System.IO.Directory.CreateTempSubdirectory("inbox-folder-").FullName;
            var userId = Guid.NewGuid();
            try
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(directory, "MetaDB"));
                using (var sqlite = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + System.IO.Path.Combine(directory, "MetaDB", "WelreLioMeta.db")))
                {
                    sqlite.Open();
                    var cmd = sqlite.CreateCommand();
                    cmd.CommandText =
                        "CREATE TABLE Accounts (Id TEXT PRIMARY KEY, UserId TEXT, Username TEXT, FirstName TEXT, LastName TEXT, EmailAddress TEXT, OfflineAccessToken TEXT, EndpointId TEXT, AccountKey INTEGER, IsAuthenticated INTEGER, AuthenticationTokenId TEXT, SessionId TEXT, GroupIds TEXT);" +
                        "CREATE TABLE MetaSettings (Name TEXT PRIMARY KEY, Value TEXT);" +
                        "INSERT INTO Accounts (Id, UserId, Username, EndpointId, AccountKey, IsAuthenticated, AuthenticationTokenId) VALUES ($u, $u, 'someone', $u, 4, 1, $u);";
                    cmd.Parameters.AddWithValue("$u", userId.ToString());
                    cmd.ExecuteNonQuery();
                }
                if (Ixlerio.SpellChecker.Dictionaries.Count == 0)
                    Ixlerio.SpellChecker.Dictionaries.Add("en-US");
                var manager = new WelreLio.Client.Data.SqliteClientDataConnectionManager(new WelreLio.Core.CoreConfiguration { ApplicationDataDirectory = directory });
                var folders = new WelreLio.Core.IO.BrainFilePathResolverFactory(new WelreLio.Core.IO.BrainStorageSettings { BrainsFolderPath = System.IO.Path.Combine(directory, "Brains") });
                var container = new TinyIoC.TinyIoCContainer();
                container.Register(new WelreLio.Client.ClientLogic(new WelreLio.Client.Connections.DataConnectionManager(),
                    new WelreLio.Data.Sqlite.SqliteBrainDataConnectionManager(new WelreLio.Data.Sqlite.BrainDataSettings(), folders),
                    new WelreLio.Client.Connections.FolderResolver(new WelreLio.Core.CoreConfiguration { ApplicationDataDirectory = directory }),
                    folders, WelreLio.Desktop.MessageService.Default, null, manager, null, null, new WelreLio.Client.Connections.ApplicationFolderResolver()));
                container.Register(new WelreLio.Client.CoreSettings(manager));
                container.Register<WelreLio.Core.FileSystem.IBrainFilePathResolverFactory>(new WelreLio.Client.ClientBrainFilePathResolverFactory(
                    new WelreLio.Core.TinyIoCDependencyResolver(container), new WelreLio.Core.CoreConfiguration { BrainDataDirectory = System.IO.Path.Combine(directory, "Brains") }));
                var opener = new OpenedFolders();
                container.Register<WelreLio.Core.INativeCoreUtilities>(opener);
                WelreLio.App.Services = container;

                MainWindow.CreateForUser(userId).Show();
                Assert.True(WelreLio.Desktop.CommandManager.Execute("View.OpenInboxFolder", new CommandContext()));

                string inbox = System.IO.Path.Combine(directory, "Brains", "U04", "BrainBox");
                Assert.True(System.IO.Directory.Exists(inbox));
                Assert.Equal(new[] { inbox }, opener.Opened);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Services = services;
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                System.IO.Directory.Delete(directory, true);
            }
        }

        private sealed class OpenedFolders : WelreLio.Core.INativeCoreUtilities
        {
            public readonly System.Collections.Generic.List<string> Opened = new System.Collections.Generic.List<string>();

            public bool FileExists(string path) => System.IO.File.Exists(path);

            public void SetReadOnly(string path, bool readOnly) => new System.IO.FileInfo(path).IsReadOnly = readOnly;

            public long GetFileSize(string path) => new System.IO.FileInfo(path).Length;

            public void OpenFolder(string path) => Opened.Add(path);

            public long GetFreeSpace(string path) => new System.IO.DriveInfo(path).AvailableFreeSpace;
        }
    }
}
