using System;
using System.Linq;
using Xunit;
using BrainInfo = WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_;
using MainWindow = WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow;
using TabContent = WelreLio._xxxx__x_xxx_x_x_x___x__.TabContent;

namespace WelreLio.Tests
{
    // The main window's commands (_____xx_xx_x__x_x__xx), each run by name through the
    // command manager as the menus and keys run it.
    [Collection("Xwt application")]
    public class UiMainWindowCommandsTests
    {
        // View.Timeline, run by name, opens and closes the timeline of the brain view in front, its tick following; with no
        // brain view in front it is refused.
        [Fact]
        public void TimelineByName_TogglesTheTimelineOfTheBrainViewInFront()
        {
            Xwt.Application.Initialize();
            try
            {
                Assert.False(WelreLio.Desktop.CommandManager.Execute("View.Timeline", new CommandContext()));
                MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                WelreLio.BrainView view = window.BrainView;
                Assert.False(view.TimelinePanelIsOpen);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("View.Timeline", new CommandContext()));
                Assert.True(view.TimelinePanelIsOpen);
                Assert.True(WelreLio.Desktop.CommandManager.Get("View.Timeline").IsChecked(new CommandContext()));

                Assert.True(WelreLio.Desktop.CommandManager.Execute("View.Timeline", new CommandContext()));
                Assert.False(view.TimelinePanelIsOpen);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.NewWindow, run by name, opens a second main window showing the brain list of the app's user in its one tab,
        // and that window comes to the front.
        [Fact]
        public void NewWindowByName_OpensAWindowWithTheBrainListInFront()
        {
            Xwt.Application.Initialize();
            try
            {
                MainWindow first = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.NewWindow", new CommandContext()));

                MainWindow opened = Assert.Single(MainWindow.Windows, window => window != first);
                Assert.Same(opened, MainWindow.Current);
                Assert.Equal(1, opened.TabSelector.TabCount);
                var content = Assert.IsType<TabContent>(opened.TabSelector.SelectedTab.Content);
                Assert.Null(content.BrainView);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.FocusNotes, run by name, puts the keyboard into the notes of the brain view in front: the view's notes are
        // focused and its notes panel takes the focus; with no brain view in front it is refused.
        [Fact]
        public void FocusNotesByName_PutsTheKeyboardIntoTheNotesOfTheBrainViewInFront()
        {
            Xwt.Application.Initialize();
            try
            {
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Window.FocusNotes", new CommandContext()));
                MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                WelreLio.BrainView view = window.BrainView;

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.FocusNotes", new CommandContext()));

                Assert.True(view.IsNotesFocused);
                Assert.True(view._xxx__xxxxx_xxx___x_x__x.HasFocus);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.FocusSearch, run by name, refreshes the notes panel of the brain view in front and moves the focus to the
        // view's search panel; with no brain view in front it is refused.
        [Fact]
        public void FocusSearchByName_MovesTheFocusToTheSearchPanelOfTheBrainViewInFront()
        {
            Xwt.Application.Initialize();
            try
            {
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Window.FocusSearch", new CommandContext()));
                MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                WelreLio.BrainView view = window.BrainView;
                int refreshes = view._xxx__xxxxx_xxx___x_x__x.Refreshes;

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.FocusSearch", new CommandContext()));

                Assert.Equal(refreshes + 1, view._xxx__xxxxx_xxx___x_x__x.Refreshes);
                Assert.True(view.__xx_xxx____x_xx_x_x__x_.HasFocus);
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.Minimize, run by name, minimizes the window in front, and is refused while that window is minimized or no
        // window is in front.
        [Fact]
        public void MinimizeByName_MinimizesTheWindowInFrontOnce()
        {
            Xwt.Application.Initialize();
            try
            {
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Window.Minimize", new CommandContext()));
                MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.Minimize", new CommandContext()));

                Assert.Equal(Xwt.WindowState.Minimized, window.WindowState);
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Window.Minimize", new CommandContext()));
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.BringAllToFront, run by name, brings every main window that is not minimized back on screen, the window in
        // front last so that it stays in front; while every window is minimized it is refused.
        [Fact]
        public void BringAllToFrontByName_ShowsEveryWindowAndKeepsTheOneInFront()
        {
            Xwt.Application.Initialize();
            try
            {
                MainWindow behind = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                MainWindow front = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                behind.Hide();
                Assert.False(behind.Visible);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.BringAllToFront", new CommandContext()));

                Assert.True(behind.Visible);
                Assert.Same(front, MainWindow.Current);
                Assert.True(front.HasFocus);

                behind.WindowState = Xwt.WindowState.Minimized;
                front.WindowState = Xwt.WindowState.Minimized;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Window.BringAllToFront", new CommandContext()));
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // View.OpenInbox, run by name on the window of a user's brain list, opens the user's inbox note in a window of its own
        // at the right end of the window's title bar, one title bar's height below its top, and asks the user's brains to
        // sync; on a window of no user (the empty user id) it is refused.
        [Fact]
        public void OpenInboxByName_OpensTheUsersInboxWindowUnderTheTitleBarAndSyncsTheUsersBrains()
        {
            Xwt.Application.Initialize();
            var userId = Guid.NewGuid();
            var requests = WelreLio._xxxx__x_xxx_x_x_x___x__._x_xx__xx__x_xxx___x_xx_.__xx___xxxx__xxx__x_.SyncRequests;
            Guid appUser = WelreLio._xxxx__x_xxx_x_x_x___x__._x_xx__xx__x_xxx___x_xx_.ActiveUserId;
            try
            {
                WelreLio._xxxx__x_xxx_x_x_x___x__._x_xx__xx__x_xxx___x_xx_.ActiveUserId = Guid.Empty;
                MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                Assert.False(WelreLio.Desktop.CommandManager.Execute("View.OpenInbox", new CommandContext()));
                MainWindow window = MainWindow.CreateForUser(userId);
                window.Show();

                Assert.True(WelreLio.Desktop.CommandManager.Execute("View.OpenInbox", new CommandContext()));

                var inbox = Assert.Single(Xwt.WindowFrame.OpenWindows.OfType<WelreLio._xxxx__x_xxx_x_x_x___x__.NoteWindow>());
                Assert.Equal(userId, inbox.UserId);
                Xwt.Rectangle titleBar = WelreLio.App.Platform.GetScreenBounds(window._xxx_____xxxx__xx_xx__);
                Assert.Equal(new Xwt.Point(titleBar.Right - inbox.Width, titleBar.Top + WelreLio._xxxx__x_xxx_x_x_x___x__.TitleBar.__x_x_x_xxx_xx____xx___), inbox.Location);
                Assert.Equal(userId, requests.Last());
            }
            finally
            {
                WelreLio._xxxx__x_xxx_x_x_x___x__._x_xx__xx__x_xxx___x_xx_.ActiveUserId = appUser;
                foreach (var window in Xwt.WindowFrame.OpenWindows.OfType<WelreLio._xxxx__x_xxx_x_x_x___x__.NoteWindow>().ToList())
                    window.Close();
                requests.Remove(userId);
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // View.OpenInboxInNewTab, run by name on the window of a user's brain list, opens the inbox of the app's user in a
        // new tab of that window, in front and focused, once the UI loop comes round (at once here; later from the main
        // menu); on a window of no user (the empty user id) it is refused.
        [Fact]
        public void OpenInboxInNewTabByName_OpensTheUsersInboxInANewFocusedTab()
        {
            Xwt.Application.Initialize();
            var userId = Guid.NewGuid();
            Guid appUser = WelreLio._xxxx__x_xxx_x_x_x___x__._x_xx__xx__x_xxx___x_xx_.ActiveUserId;
            try
            {
                WelreLio._xxxx__x_xxx_x_x_x___x__._x_xx__xx__x_xxx___x_xx_.ActiveUserId = Guid.Empty;
                MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);
                Assert.False(WelreLio.Desktop.CommandManager.Execute("View.OpenInboxInNewTab", new CommandContext()));
                MainWindow window = MainWindow.CreateForUser(userId);
                window.Show();
                var tabs = window.TabSelector;
                int before = tabs.TabCount;

                Assert.True(WelreLio.Desktop.CommandManager.Execute("View.OpenInboxInNewTab", new CommandContext()));
                DateTime deadline = DateTime.UtcNow.AddSeconds(5);
                while (tabs.TabCount == before && DateTime.UtcNow < deadline)
                {
                    System.Threading.Thread.Sleep(10);
                    Xwt.Application.MainLoop();
                }

                Assert.Equal(before + 1, tabs.TabCount);
                var content = Assert.IsType<TabContent>(tabs.SelectedTab.Content);
                Assert.Equal(userId, content.UserId);
                Assert.True(((Xwt.Widget)tabs.SelectedTab).HasFocus);
            }
            finally
            {
                WelreLio._xxxx__x_xxx_x_x_x___x__._x_xx__xx__x_xxx___x_xx_.ActiveUserId = appUser;
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }

        // Window.Zoom, run by name, zooms the window in front to fill the screen and back, as the macOS window's zoom does;
        // it is refused while that window is minimized.
        [Fact]
        public void ZoomByName_MaximizesTheWindowInFrontAndBack()
        {
            Xwt.Application.Initialize();
            try
            {
                MainWindow window = MainWindow.__xxxx_x_xxxxxxx__x_x___(new BrainInfo { ____xxx______x_xx______x = Guid.NewGuid() }, null);

                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.Zoom", new CommandContext()));
                Assert.Equal(Xwt.WindowState.Maximized, window.WindowState);
                Assert.True(window.Visible);
                Assert.True(WelreLio.Desktop.CommandManager.Execute("Window.Zoom", new CommandContext()));
                Assert.Equal(Xwt.WindowState.Normal, window.WindowState);

                window.WindowState = Xwt.WindowState.Minimized;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Window.Zoom", new CommandContext()));
            }
            finally
            {
                MainWindow.CloseAllWindows(true);
                WelreLio.App.Brain = null;
            }
        }
    }
}
