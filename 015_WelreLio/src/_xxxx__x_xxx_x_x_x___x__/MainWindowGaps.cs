// Gap: what the scrambled main window DesktopMainWindow.cs, its tab selector MainWindowTabSelector.cs, tab bar
// MainWindowTabBar.cs and title bar (WelreLio._xxxx__x_xxx_x_x_x___x__.TitleBar.cs) call and nobody
// declares. The readable twin Desktop/WindowManager.cs (and Desktop/TabStrip.cs for the tab bar)
// names each member at the same place; the readable names are given beside them. Where a built class is the thing, it is joined: the saved
// window and tab state (SearchTabs/SearchTabsState.cs, SearchTabState.cs, their scrambled copies), the brain in a window
// (WelreLio.Core.Brain), the brain view of the notes toggles (WelreLio.BrainView), the selection (Controllers.ThoughtSelection),
// the splitter (Gui.CollapsingLine), the app facade (WelreLio.App, DesktopApp.ExitApplication), the host platform
// (PlatformServices.UiPlatform) and the title-bar widgets (Design.ITitleBarWidget). The rest is written from its callers:
// - a tab's content (TabContent) holds the brain view of the brain it opened (the brain's info: id, owner, availability);
//   the dialog, search and note-editor panels that the readable twin also hangs on it are not built, so none is open;
// - sign-in is not rebuilt: the account list holds the one cloud account (the title bar looks it up), nobody is signed
//   in, no brain of an account is listed, sync and update checks do nothing, no sign-in or import dialog opens;
// - the session saver, main menu, command registry and embedded host of the twin hold what the window hands them;
// - three of these stand, fuller, in files of this folder that do not build yet (the search panel TabSearchPanel.xwt.cs,
//   the note editor __xxx___xxx____xxx____xx/__xx_xxx__xxxx____x_.cs, the main menu's partials MainMenu*.cs):
//   the type and the members the window calls are written here until those build, and then leave.
// Values: the brain-link prefix is the core's hidden literal handed to the project's decoder; the extensions of a brain
// file and an archive, the window title and the server's web address stand nowhere readable (only as hidden text or not at
// all) and are left empty; the title bar's colours are the plain system ones.
global using ____xx_x_x__x_x___xx_xx = WelreLio.Design.EmbeddedMouseEventType;
global using __xxxxxxxx__xx___xx_____ = WelreLio.CommandSource;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Gui;

namespace WelreLio._x_x_xx___xxx_xxxxxxx_._x_xxxxx__x_x__x.Api._xxxxxxx__x_xxxxx______x._xxx_xx__xx_xx___x____ { }

namespace WelreLio._xx_x_____x___x
{
    /// <summary>BrainInfo: a brain an account can open (its id, its owner, whether it is at hand).</summary>
    public class __x_xxxxx_x_x____x_xxxx_
    {
        public Guid ____xxx______x_xx______x { get; set; }
        public Guid UserId { get; set; }
        public string Name { get; set; }
        public BrainAvailability Availability { get; set; }
    }

    /// <summary>BrainAvailability: at hand (0), pending (still to be fetched: Pending in the twin) or only on the server; the
    /// window passes -1 for tabs that hold no brain.</summary>
    public enum BrainAvailability
    {
        __xxx_xxx__xxx______xx = 1,
        __xxxxxxx__x_xxxxx_ = 2,
    }
}

namespace WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__
{
    /// <summary>Server: the server an account signs in to; the cloud server and the test server (the title bar labels a
    /// window of the test server). Its web address is not held in the tree.</summary>
    public class _x_x_xxxxxxx___xxx__
    {
        public static readonly _x_x_xxxxxxx___xxx__ CloudServer = new _x_x_xxxxxxx___xxx__();
        public static readonly _x_x_xxxxxxx___xxx__ TestServer = new _x_x_xxxxxxx___xxx__();
        public static string _xxxx__xx__x_x_x__x_x__ => string.Empty;

        /// <summary>The server this one stands for (the cloud server unless set).</summary>
        public _x_x_xxxxxxx___xxx__ ____xx_x__x_xxx___xx__ { get; set; } = CloudServer;

        /// <summary>The server's name (logged).</summary>
        public string Name { get; set; } = string.Empty;
    }

    /// <summary>An account on a server (the twin's GetServers entries, cast to the account to read its server).</summary>
    public class ServerAccount : _x_x_xxxxxxx___xxx__
    {
        public _x_x_xxxxxxx___xxx__ ___xxx_x___x_xx____x_ { get; set; } = CloudServer;
    }

    /// <summary>UserAccount: the user id of nobody signed in (GuestUserId in the twin).</summary>
    public static class ___x____xxxx_x_xxx____xx
    {
        public static readonly Guid GuestUserId = Guid.Empty;
    }

    /// <summary>A user known to the program (App.Brains.Accounts in the twin): id, signed in, server.</summary>
    public class AccountUser
    {
        public Guid UserId { get; set; }
        public bool IsSignedIn { get; set; }
        public _x_x_xxxxxxx___xxx__ _________x_xxxxxx__x____ { get; set; }
    }
}

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    using Account = WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.ServerAccount;
    using BrainInfo = WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_;
    using Server = WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__;

    /// <summary>The app facade's members the main window calls (App.* in the twin).</summary>
    public static partial class _x_xx__xx__x_xxx___x_xx_
    {
        /// <summary>App.ActiveUserId: the user of the tab in front (nobody signed in: none).</summary>
        public static Guid ActiveUserId { get; set; }
        public static MainWindowDialogs Dialogs { get; } = new MainWindowDialogs();
        public static AccountBrains _x_x_xx___x_xx_xxxx_x__x { get; } = new AccountBrains();
        public static BrainSync _x__xxx_x__x____x_x__x { get; } = new BrainSync();
        public static WindowSettings Settings { get; } = new WindowSettings();
        public static UpdateCheck _xx____x__xx__x__xx__xxx { get; } = new UpdateCheck();
        public static BrainService __xx___xxxx__xxx__x_ { get; } = new BrainService();
        public static AvatarCache _xx_x_xxxx____xx_x__xx_x { get; } = new AvatarCache();

        /// <summary>App.PopupWindow: the popup open over the window (the tab selector closes it on a tab change).</summary>
        public static Xwt.WindowFrame PopupWindow { get; set; }

        /// <summary>App.IsQuitting: the program is ending.</summary>
        public static bool IsQuitting { get; set; }

        /// <summary>A version given on the command line that the version checks use instead of the program's own: none.</summary>
        public static bool HasVersionOverride => VersionOverride != null;
        public static string VersionOverride { get; set; }

        /// <summary>App.Quit: ends the program (the start's exit: DesktopApp.ExitApplication).</summary>
        public static bool Quit(bool resetSession, bool cleanExit, bool saveBrains, bool saveSettings, bool saveSession)
        {
            IsQuitting = true;
            return WelreLio.Desktop.DesktopApp.ExitApplication(resetSession, cleanExit, saveBrains, saveSettings, saveSession);
        }

        /// <summary>Quits after the unsupported-system message (the argument says whether the session is kept).</summary>
        public static void ___xx_____x__xxxx_xx__x(bool saveSession) => Quit(false, true, true, true, saveSession);
    }

    /// <summary>App.Dialogs: messages and questions over the window in front.</summary>
    public class MainWindowDialogs
    {
        /// <summary>ShowMessage: a message with one button.</summary>
        public void ShowMessage(string title, string message) => Ask(title, message, new[] { Xwt.Command.Ok.Label });

        /// <summary>Ask: the buttons' texts; the one chosen comes back.</summary>
        public string Ask(string title, string message, string[] buttons)
        {
            using (var dialog = new WelreLio._xx__xxx_x__x__xxx_xx_xx._x___x_xx_x_xxxxx_xx_xx())
            {
                dialog.Title = title;
                dialog.Content = new Xwt.Label(message) { Margin = 10, Wrap = Xwt.WrapMode.Word, WidthRequest = 500 };
                dialog.___x__x___x_x_xx__x__(buttons[0], buttons.Skip(1).ToArray());
                return dialog.RunModal(DesktopMainWindow.Current);
            }
        }

        /// <summary>ShowNotification: the notifications shown, newest last.</summary>
        public List<WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_> Notifications { get; } = new List<WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_>();

        public void ShowNotification(WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_ notification) => Notifications.Add(notification);
    }

    /// <summary>App.Brains: the accounts and their brains. Sign-in is not rebuilt: the one account is the cloud account's,
    /// nobody is signed in, no account lists brains or the versions its brains need.</summary>
    public class AccountBrains
    {
        private readonly List<Server> servers = new List<Server> { new Account() };

        public List<WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.AccountUser> _x_x___x_xx___x__xxx__x { get; } = new List<WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.AccountUser>();

        public List<Server> GetServers() => servers;

        public List<BrainInfo> _xx_x_xxx__xx_xxxx__xx_(Guid userId, bool includeShared, bool includeArchived, bool includePending) => new List<BrainInfo>();

        public void GetRequiredVersions(Guid userId, Guid brainId, out string minVersion, out string requiredVersion)
        {
            minVersion = null;
            requiredVersion = null;
        }
    }

    /// <summary>App.Sync: synchronising a brain with its server; no account is signed in, so there is nothing to fetch
    /// and no share state is known.</summary>
    public class BrainSync
    {
        public void ____x_xx_x_x_x_xx__x_x__(BrainInfo brain, bool force, bool silent, Guid? thoughtId)
        {
        }

        public WelreLio.Client.ClientPreSyncStatus _x_xxx__x_x_xxxxxx_x__x_(BrainInfo brain) => null;
    }

    /// <summary>App.Settings members of the window: its last bounds, the update versions, the screen layout logged, the
    /// brains whose version the user accepted, whether tabs hide the brain's name.</summary>
    public class WindowSettings
    {
        public string ____x_____x___xxx_x__x_x { get; set; }
        public Version __xx____x____xx___xx__xx { get; set; }
        public Version _xx___xxx__x__xx___xx__ { get; set; }
        public object ____x__xxx_xx_xxxx__x__x { get; set; }
        public HashSet<Guid> _x_xx_x___xx___x__x__ { get; } = new HashSet<Guid>();

        /// <summary>The tabs show no brain name (Window.HideBrainNameInTab toggles it).</summary>
        public bool _xxxxxx_____xx___xxxx__ { get; set; }
    }

    /// <summary>App.Updater: the update check runs against the program's server, which no run here calls.</summary>
    public class UpdateCheck
    {
        public void ___xx____x_x_xxx_xx___xx()
        {
        }
    }

    /// <summary>App.BrainService: asks a user's brains to sync (nobody signed in: no request goes out) and gives the
    /// client that runs operations on a user's brains.</summary>
    public class BrainService
    {
        public UserBrainsClient __x_x_x_x_x____x_xxx_xx_(Guid userId) => new UserBrainsClient(userId);

        public List<Guid> SyncRequests { get; } = new List<Guid>();

        public void _xxx_xxxx_xx_x__xx______(Guid userId) => SyncRequests.Add(userId);
    }

    /// <summary>Runs an operation on a user's brains. No user is signed in, so none succeeds.</summary>
    public class UserBrainsClient
    {
        public UserBrainsClient(Guid userId) => UserId = userId;

        public Guid UserId { get; }

        /// <summary>InboxFolderPath: the user's inbox folder, the inbox thought's folder of the user's meta brain as the
        /// client's brain folders lay it (Client/ClientBrainFilePathResolverFactory.cs: BrainBox in the account's folder;
        /// Client/Migration/Migrator.cs finds it the same way).</summary>
        public string InboxFolderPath
        {
            get
            {
                var context = new WelreLio.Core.Model.AccessContext(UserId, WelreLio.App.Services.Resolve<WelreLio.Client.ClientLogic>().GetAccountKey(UserId),
                    WelreLio.Core.UserMetaBrainHelper.GetBrainId(UserId), string.Empty, WelreLio.Core.Model.AccessType.Admin, true);
                return WelreLio.App.Services.Resolve<WelreLio.Core.FileSystem.IBrainFilePathResolverFactory>().CreateWithAccessContext(context)
                    .GetSourceFolderPath(WelreLio.Core.UserMetaBrainAccess.GetInboxThoughtId(UserId));
            }
        }

        public object _____x__x__xx_xxx_xx_xx_(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__ operation, string[] files) =>
            new WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___>();
    }

    /// <summary>The users' pictures in the title bar: none is loaded (no account), so each is the default picture.</summary>
    public class AvatarCache
    {
        public Xwt.Drawing.Image _xx_x_xx____xxx__xxx_xxx(int size) => null;

        public Xwt.Drawing.Image __x____xx_x__xx_xxx__(object user, int size, Action loaded) => _xx_x_xx____xxx__xxx_xxx(size);
    }
}

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    using BrainInfo = WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_;

    /// <summary>TabContent: what a tab of the main window shows: a brain (its brain view), or the brain list of a user
    /// (the root and inbox tabs, which hold no brain view). The readable twin also hangs a dialog view and a search panel
    /// on it; neither is built, so none is open.</summary>
    public class TabContent : Xwt.Canvas
    {
        public TabContent(Guid userId, bool isRoot, bool isDefault)
        {
            UserId = userId;
            IsRoot = isRoot;
        }

        /// <summary>UserId: the user whose brains the tab shows.</summary>
        public Guid UserId { get; private set; }

        /// <summary>The root tab of the window (the tab selector keeps the window open on it).</summary>
        public bool IsRoot { get; }

        /// <summary>BrainView: the view of the brain the tab opened; none in a brain-list tab.</summary>
        public WelreLio.BrainView BrainView { get; private set; }

        public DialogView __x_x__xx_xxx____xxxxx_x => null;

        public TabSearchPanel SearchPanel => null;

        /// <summary>IsLoaded: the tab's content was loaded.</summary>
        public bool IsLoaded { get; private set; }

        /// <summary>Load.</summary>
        public void Load() => IsLoaded = true;

        /// <summary>InitializeInbox: the user's inbox (a brain-list tab of that user).</summary>
        public void InitializeInbox(Guid userId) => UserId = userId;

        /// <summary>Initialize: the brain the tab shows, with the map state saved for it.</summary>
        public void Initialize(BrainInfo brain, WelreLio.Client.Plex.PlexPersistentUserState userState)
        {
            BrainView = new WelreLio.BrainView
            {
                Brain = new WelreLio.Core.Brain { Id = brain.____xxx______x_xx______x, Name = brain.Name, UserId = brain.UserId },
                PlexState = userState,
            };
        }

        /// <summary>OpenBrain: shows the brain in this tab.</summary>
        public void OpenBrain(BrainInfo brain)
        {
            Initialize(brain, null);
            Load();
            Attach();
        }

        /// <summary>OpenSignedInUser: the tab shows the brains of the user just signed in.</summary>
        public void OpenSignedInUser(Guid userId) => UserId = userId;

        /// <summary>Attach: the tab came to the front; its brain becomes the brain in front (App.Brain), which the
        /// commands act on.</summary>
        public void Attach()
        {
            if (BrainView != null)
                WelreLio.App.Brain = BrainView.Brain;
        }

        /// <summary>Closes the content: its brain is no longer the brain in front.</summary>
        public void Close()
        {
            if (BrainView != null && WelreLio.App.Brain == BrainView.Brain)
                WelreLio.App.Brain = null;
        }
    }

    /// <summary>DialogView: a dialog shown in a tab (not built: no tab holds one); the tab selector hides its widget and
    /// focuses its panel.</summary>
    public class DialogView
    {
        public Xwt.Widget _____xxx_x_xx_xx__xx_xx { get; set; }
        public FocusPanel _xxxxx___xx_x__x___x___ { get; set; }
    }

    /// <summary>SearchPanel of a tab: its query editor and its box with the entry to focus, the two members the main window and
    /// the tab selector read. The project's class of this full name (TabSearchPanel.xwt.cs) is not built: it makes
    /// the split panel _x_xxx_xx___xxxx__x__xx_ as a widget (declared nowhere; only its enums stand, static, below), its side
    /// panel, header and result view (____x__x_x__xx__xx___x__, _xx__xxx_x_xxx_xx_xxxx__, ___xx__xx____x_xx_x___x: declared
    /// nowhere) and the note editor below.</summary>
    public class TabSearchPanel
    {
        public WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xx_xxx__xxxx____x_ _xx__xx_xx___x_xxx_xx_ { get; set; }
        public FocusPanel _xx_x__xxx_x_xxx__x_xx__ { get; set; }
    }

    /// <summary>A panel of a view that takes the keyboard: its entry widget, and the call that activates it.</summary>
    public class FocusPanel
    {
        public Xwt.Widget FocusTarget { get; set; }

        public void __x_xx___x_x_x_xxx___x() => FocusTarget?.SetFocus();
    }

    /// <summary>BaseWindow (the twin's BaseWindow.GetAll): the open tool windows; NoteWindow and ReportWindow derive from
    /// it. None is built, so none is open.</summary>
    public class ToolWindow : Xwt.Window
    {
        private static readonly List<ToolWindow> open = new List<ToolWindow>();

        public ToolWindow()
        {
            open.Add(this);
            Closed += (sender, e) => open.Remove(this);
        }

        public static IEnumerable<ToolWindow> GetAll() => open.ToList();

        /// <summary>A tool window is open (Window.CloseTab closes it before any tab), and the call that closes the last one.</summary>
        public static bool IsAnyOpen => open.Count > 0;

        public static void CloseLast() => open.LastOrDefault()?.Close();

        /// <summary>Brings the open tool windows over the main window after a tab change.</summary>
        public static void BringToFront()
        {
            foreach (var window in open.ToList())
                window.Present();
        }
    }

    /// <summary>NoteWindow: a note in a window of its own, with its editor.</summary>
    public class NoteWindow : ToolWindow
    {

        /// <summary>The user's inbox note in a window of its own, by the window it was opened from (View.OpenInbox).</summary>
        public NoteWindow(Xwt.Widget owner, Guid userId)
        {
            UserId = userId;
        }

        public Guid UserId { get; }

        public WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xx_xxx__xxxx____x_ NoteEditor { get; set; }
    }

    /// <summary>ReportWindow: a report in a window of its own, with its editor.</summary>
    public class ReportWindow : ToolWindow
    {
        public WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xx_xxx__xxxx____x_ NoteEditor { get; set; }
    }

    /// <summary>MainMenu members of its partials (MainMenu.cs, .2.cs, .4.cs, not built yet: the menus they
    /// build wait on some hundred names): its commands reached by type through the command manager, the window in front
    /// for which it rebuilds the menu, and the time since the user last acted (a window coming to the front counts).</summary>
    public partial class MainMenu
    {
        private static DateTime lastActivity = DateTime.UtcNow;

        public static T Get<T>() where T : WelreLio.Desktop.Commands.AppCommand => WelreLio.Desktop.CommandManager.Get<T>();

        public static TimeSpan IdleTime => DateTime.UtcNow - lastActivity;

        /// <summary>UpdateFor (the main partial, not built yet, rebuilds the menu for the window): the window in front.</summary>
        public static DesktopMainWindow MenuWindow { get; private set; }

        public static void UpdateFor(DesktopMainWindow window)
        {
            MenuWindow = window;
            lastActivity = DateTime.UtcNow;
        }
    }

    /// <summary>WindowSession: the windows' session is saved a while after each change (ScheduleSave), or at once
    /// (SaveNow, before the last window closes); it keeps the state of the windows open at that moment.</summary>
    public static class WindowSession
    {
        public static bool IsSavePending { get; private set; }

        public static List<Xwt.Rectangle> SavedWindows { get; } = new List<Xwt.Rectangle>();

        public static void ScheduleSave() => IsSavePending = true;

        /// <summary>GetTabState: the saved state of a tab (its user, its brain and the layout of its brain view).</summary>
        public static WelreLio.BrainTabState GetTabState(TabItem tab)
        {
            var content = tab.Content as TabContent;
            var state = new WelreLio.BrainTabState { TabTitle = tab.Title, UserId = content?.UserId ?? Guid.Empty, SelectBrain = content?.BrainView == null };
            WelreLio.BrainView view = content?.BrainView;
            if (view != null)
            {
                state.BrainId = view.Brain.Id;
                state.PlexPersistentUserState = view.PlexState;
                state.MainSplitterIsHorizontal = view.MainSplitter.___x__xxxx____x_x_x_x_ == _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x._x_xxxx_x__x_x__x__x__;
                state.MainSplitterPosition = view.MainSplitter.Position;
                state.MainSplitterState = view.MainSplitter.Collapsed;
                state.MainSplitterSwapped = view.MainSplitter.IsSwapped;
                state.RightPanelIsOpen = view.RightPanelIsOpen;
                state.RightPanelSelectedTab = view.RightPanelSelectedTab;
                state.RightPanelSpitterPosition = view.RightSplitter.Position;
                state.TimelinePanelIsOpen = view.TimelinePanelIsOpen;
                state.NotesEditorTextZoomRatio = view.Brain.NotesZoom;
                state.ShowForgottenThoughts = view.Brain.ShowsForgotten;
                state.ShouldHidePrivateThoughts = view.Brain.HidesPrivate;
                state.SelectedThoughtIds = new List<Guid>(view.Brain.Selection.SelectedIds);
            }
            return state;
        }

        public static void SaveNow()
        {
            SavedWindows.Clear();
            SavedWindows.AddRange(DesktopMainWindow.Windows.Select(window => window.ScreenBounds));
            IsSavePending = false;
        }
    }

    /// <summary>DesktopConstants: the double-click time (Desktop/Metrics.cs DoubleClickInterval, 500 ms, in ticks) and
    /// the program's window title, which the tree holds only as hidden text: none is given.</summary>
    public static class DesktopConstants
    {
        public static readonly long DoubleClickTicks = TimeSpan.FromMilliseconds(WelreLio.Desktop.Metrics.DoubleClickInterval).Ticks;
        public static readonly string __xx_xx__x_________xxxx_ = string.Empty;
    }

    /// <summary>TitleBarDoubleClickAction: what a double click on the title bar does.</summary>
    public enum TitleBarDoubleClickAction
    {
        None,
        _x___xxx____x_xx_x____,
        _xxxx_xxx_xx___x_x_xxx,
    }

    /// <summary>LayoutHelper: the title-bar widget under a point, and a rectangle scaled (Ui/WidgetExtensions.cs).</summary>
    public static class TitleBarLayoutHelper
    {
        public static WelreLio.Design.ITitleBarWidget TitleBarWidgetAt(Xwt.Canvas canvas, double x, double y) => WelreLio.Ui.WidgetExtensions.TitleBarWidgetAt(canvas, x, y);

        public static Xwt.Rectangle Scale(Xwt.Rectangle rectangle, double factor) => WelreLio.Ui.WidgetExtensions.Scale(rectangle, factor);
    }

    /// <summary>EmbeddedHost: the host of the brain shown embedded in another program; none runs here.</summary>
    public static class EmbeddedHost
    {
        public static EmbeddedPresenter __x_x_xx__x_xx__xxxx { get; set; }
    }

    /// <summary>The presenter of the embedded brain: it opens a thought and refreshes.</summary>
    public abstract class EmbeddedPresenter
    {
        public abstract void _____x___x___xx__xxxx__x(WelreLio.Core.Model.Thought thought, bool select);

        public abstract void _xxx_x_x___xxx_x___xx_xx();
    }

    /// <summary>GuiColors: the window frame's colours (title bar background, its text, the window borders); no palette of
    /// the tree holds them, so they are the system's plain ones.</summary>
    public static class GuiColors
    {
        public static readonly Xwt.Drawing.Color __xxxx_x_xx__xxxx_____xx = Xwt.Drawing.Colors.White;
        public static readonly Xwt.Drawing.Color __xx_____xx_xx__x___xx_x = Xwt.Drawing.Colors.Black;
        public static readonly Xwt.Drawing.Color __xxxx_xx_xxxxx____x_x__ = Xwt.Drawing.Colors.Gray;
    }
}

namespace WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx
{
    /// <summary>NoteEditor: the editor a tool window or a search panel holds; the main window only hands it on (no member).
    /// The project's class of this full name (__xx_xxx__xxxx____x_.cs) is not built: it does not meet the built
    /// AttachmentSelectionInfoProvider contract it names (no GetSelectionInfos), and waits on some ten types declared nowhere
    /// (____x__x_x__xx__xx___x__, __x___x_xx_____xxx_x___, __xxxxxx_x__xxxx_xx___xx ...).</summary>
    public class __xx_xxx__xxxx____x_
    {
    }
}

namespace WelreLio
{
    using BrainInfo = WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_;

    /// <summary>The brain view's members the main window and its tab selector call (BrainView in the twin).</summary>
    public partial class BrainView
    {
        /// <summary>Brain: the brain shown.</summary>
        public WelreLio.Core.Brain Brain { get; set; }

        /// <summary>The map state saved with the tab.</summary>
        public WelreLio.Client.Plex.PlexPersistentUserState PlexState { get; set; }

        /// <summary>MainSplitter and RightSplitter.</summary>
        public WelreLio.Gui.CollapsingLine MainSplitter { get; } = new WelreLio.Gui.CollapsingLine();
        public WelreLio.Gui.CollapsingLine RightSplitter { get; } = new WelreLio.Gui.CollapsingLine();

        /// <summary>RightPanelIsOpen, RightPanelSelectedTab, TimelinePanelIsOpen, ShowForgotten.</summary>
        public bool RightPanelIsOpen { get; set; }
        public int RightPanelSelectedTab { get; set; }
        public bool TimelinePanelIsOpen { get; set; }
        public bool ShowForgotten { get; set; }

        /// <summary>The view's panels: its editor, its map and its notes view (hidden while the tab changes, focused).</summary>
        public ViewPanel __xx_xxx____x_xx_x_x__x_ { get; } = new ViewPanel();
        public ViewPanel __x_x_x_x__x_x_xx_xx_xxx { get; } = new ViewPanel();
        public ViewPanel _xxx__xxxxx_xxx___x_x__x { get; } = new ViewPanel();
        public _xxxx__x_xxx_x_x_x___x__.FocusPanel _x____xx_x______xx_x_x_x { get; } = new _xxxx__x_xxx_x_x_x___x__.FocusPanel();

        /// <summary>The view's area: its main splitter fills it.</summary>
        public Xwt.Rectangle Bounds => MainSplitter.Bounds;

        /// <summary>ActivateNotes: the keyboard goes to the notes (Window.FocusNotes).</summary>
        public void ActivateNotes() => IsNotesFocused = true;

        /// <summary>NotesEditor: the view's notes panel.</summary>
        public BrainViewNotesPanel NotesEditor => NotesPanel;

        /// <summary>UpdateLayout: lays the view out again.</summary>
        public void UpdateLayout() => RefreshLayout();

        /// <summary>Redraw: the view's panels are drawn again.</summary>
        public void Redraw()
        {
            __xx_xxx____x_xx_x_x__x_.QueueDraw();
            __x_x_x_x__x_x_xx_xx_xxx.QueueDraw();
            _xxx__xxxxx_xxx___x_x__x.QueueDraw();
        }
    }

    /// <summary>SelectAll of the notes editor, under the name Window.FocusNotes calls it.</summary>
    public static class BrainViewNotesPanelNames
    {
        extension(BrainViewNotesPanel panel)
        {
            public void ____xx_xxx____xxxxx_x_x_() => panel.SelectAll();
        }
    }

    /// <summary>A panel of the brain view: a widget that saves its pending edits and refreshes its tiles.</summary>
    public class ViewPanel : Xwt.Canvas
    {
        public int Refreshes { get; private set; }

        /// <summary>The search box's reset (it ends the search; the search box, 015 ___xx_______x_xx__.cs, is not built).</summary>
        public void ResetSearch()
        {
        }

        /// <summary>Refresh of the tiles (forced or not).</summary>
        public void RefreshTiles(bool force) => Refreshes++;
    }

    /// <summary>Members of the runtime brain that the main window calls, under its names (the twin's Brain).</summary>
    public static class MainWindowBrainMembers
    {
        private sealed class State
        {
            public readonly WelreLio.Controllers.ThoughtSelection Selection = new WelreLio.Controllers.ThoughtSelection();
            public double NotesZoom = 1;
            public bool ShowForgotten;
            public bool HidePrivate;
        }

        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<WelreLio.Core.Brain, State> states = new System.Runtime.CompilerServices.ConditionalWeakTable<WelreLio.Core.Brain, State>();

        extension(WelreLio.Core.Brain brain)
        {
            /// <summary>UrlPrefix: the prefix of brain links, the core's (014 ___xx_xxx_________xx_x__/WelreLio.cs
            /// Utilities.UrlPrefix: hidden text, handed to the project's decoder as that file does).</summary>
            public static string _xxxx_x_xx____x__xxxx_xx => WelreLio.EncodedStringTable.Decode("|WMZT{g`", "\u0010çí8µá");

            /// <summary>Id.</summary>
            public Guid ___x__x_xxxx__x__xxx__x_ => brain.Id;

            /// <summary>Info: the brain's id, owner and name.</summary>
            public BrainInfo _xx_x_xx___xx____xxxxx => new BrainInfo { ____xxx______x_xx______x = brain.Id, UserId = brain.UserId, Name = brain.Name };

            /// <summary>Selection: the selected thoughts of the brain.</summary>
            public WelreLio.Controllers.ThoughtSelection Selection => StateOf(brain).Selection;

            /// <summary>NotesZoom: the zoom of the notes editor.</summary>
            public double NotesZoom
            {
                get => StateOf(brain).NotesZoom;
                set => StateOf(brain).NotesZoom = value;
            }

            public bool ShowsForgotten => StateOf(brain).ShowForgotten;

            public bool HidesPrivate => StateOf(brain).HidePrivate;

            /// <summary>SetShowForgotten, SetHidePrivate.</summary>
            public void SetShowForgotten(bool show) => StateOf(brain).ShowForgotten = show;

            public void SetHidePrivate(bool hide) => StateOf(brain).HidePrivate = hide;

            /// <summary>FindThought: the thought's info.</summary>
            public WelreLio.Core.ThoughtInfo FindThought(Guid thoughtId) => brain.GetThoughtInfo(thoughtId);

            /// <summary>Activate: the thought becomes the brain's active thought (an unknown id is refused).</summary>
            public void ActivateThought(Guid thoughtId, bool select)
            {
                var thought = brain.GetThoughts().Find(thoughtId) ?? throw new ArgumentException("thought not in brain", nameof(thoughtId));
                brain.ActiveThought = thought;
                if (select)
                    StateOf(brain).Selection.FocusThought = thought;
            }
        }

        extension(WelreLio.Controllers.ThoughtSelection selection)
        {
            /// <summary>Selects the given thoughts (adding to the selection or replacing it).</summary>
            public void Select(List<Guid> thoughtIds, bool add, bool focus)
            {
                if (!add)
                    selection.SelectedIds.Clear();
                selection.SelectedIds.AddRange(thoughtIds);
            }
        }

        private static State StateOf(WelreLio.Core.Brain brain) => states.GetValue(brain, key => new State());
    }
}

namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        /// <summary>Execute, as the main menu runs a command it reached by type: run when its rules allow.</summary>
        public bool _xx____x___x___xxxx(WelreLio.CommandContext context) => Run(context);

        /// <summary>CanExecute under the name the title bar asks it (the scrambled commands override it).</summary>
        public virtual bool _xxx____xxx__x_xxx_xxxx_(WelreLio.CommandContext context) => CanExecute(context);
    }
}

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    /// <summary>The main window's names for members of built types: the host platform (App.Platform in the twin), the
    /// title-bar widgets, the saved window and tab state, the command sources and the embedded mouse events.</summary>
    public static class MainWindowJoinedMembers
    {
        extension(global::PlatformServices.UiPlatform platform)
        {
            /// <summary>Register: the widget takes part in the host's pointer handling (as Register does).</summary>
            public void Register(Xwt.Widget widget) => platform.Register(widget);

            /// <summary>InstallCustomTitleBar and UpdateTitleBarRegion: the host draws no title bar of its own here.</summary>
            public void InstallCustomTitleBar(Xwt.Window window, Xwt.Widget titleBar, int left, int top, Func<WelreLio.Design.EmbeddedMouseEventType, double, double, Xwt.PointerButton, bool> handler, Func<Xwt.Rectangle> buttonArea)
            {
            }

            public void UpdateTitleBarRegion(Xwt.Window window, Func<Xwt.Rectangle> buttonArea)
            {
            }

            /// <summary>GetTitleBarDoubleClickAction: the system's choice; maximise, as the twin does by default.</summary>
            public TitleBarDoubleClickAction GetTitleBarDoubleClickAction() => TitleBarDoubleClickAction._x___xxx____x_xx_x____;

            /// <summary>ToggleFullScreen.</summary>
            public void ToggleFullScreen(Xwt.Window window) =>
                window.WindowState = window.WindowState == Xwt.WindowState.FullScreen ? Xwt.WindowState.Normal : Xwt.WindowState.FullScreen;

            /// <summary>SetTitleBarVisible: the window's frame shows the title bar or not.</summary>
            public void SetTitleBarVisible(Xwt.Window window, bool visible) => window.Decorated = visible;

            /// <summary>OnWindowBoundsChanged: nothing of the host follows the window here.</summary>
            public void OnWindowBoundsChanged()
            {
            }

            /// <summary>GetFrameBounds: the window's bounds on the screen.</summary>
            public Xwt.Rectangle GetWindowRect(Xwt.Window window) => window.ScreenBounds;

            /// <summary>IsMinimized, ZoomWindow (the window's own Window.Zoom call: maximised and back, as the macOS utilities'
            /// ZoomWindow), Minimize, MoveWindow.</summary>
            public bool IsMinimized(Xwt.Window window) => window.WindowState == Xwt.WindowState.Minimized || window.WindowState == Xwt.WindowState.Iconified;

            public void ZoomWindow(Xwt.Window window) =>
                window.WindowState = window.WindowState == Xwt.WindowState.Maximized ? Xwt.WindowState.Normal : Xwt.WindowState.Maximized;

            public void Minimize(Xwt.Window window) => window.WindowState = Xwt.WindowState.Minimized;

            public void MoveWindow(Xwt.Window window, Xwt.Rectangle bounds) => window.ScreenBounds = bounds;

            /// <summary>ShowSystemMenu: the host's window menu; the host here has none to show.</summary>
            public void ShowSystemMenu(Xwt.Window window)
            {
            }

            /// <summary>The bounds of a tab's content on the screen.</summary>
            public Xwt.Rectangle __xx__x___xx_xxxx___xx_(Xwt.Widget widget) => platform.GetScreenBounds(widget);
        }

        extension(WelreLio.Design.ITitleBarWidget widget)
        {
            public Xwt.Widget __x__x__xxxx_xxx_xxx__x => widget.TitlebarWidget;

            public void _x__xx_x____xx__xxxxx_x(object sender, Xwt.ButtonEventArgs e) => widget.TitlebarWidget_MouseCaptured(sender, e);

            public void _x_____x_x__xxxx____(object sender, Xwt.ButtonEventArgs e) => widget.TitlebarWidget_MouseButtonReleased(sender, e);

            public void ___x_xx____xx___xxx_x_x_(object sender, Xwt.MouseMovedEventArgs e) => widget.TitlebarWidget_MouseMoved(sender, e);
        }

        extension(WelreLio.SearchTabs.SearchTabsState state)
        {
            /// <summary>The saved window's bounds (X, Y, Width, Height), state, tabs and selected tab.</summary>
            public double X => state.WindowBounds.X;
            public double Y => state.WindowBounds.Y;
            public double Width => state.WindowBounds.Width;
            public double Height => state.WindowBounds.Height;
            public Xwt.WindowState _xxx_x_x________x_x__x__ => state.WindowState;
            public List<WelreLio.SearchTabs.SearchTabState> ____xxxx__xx____x_____x => state.SearchTabs ?? new List<WelreLio.SearchTabs.SearchTabState>();
            public int _____xxx_xx__x_x_x__xx__ => state.SelectedTabIndex;
        }

        extension(WelreLio.SearchTabs.SearchTabState state)
        {
            /// <summary>Brain: the saved tab's brain (its id and owner).</summary>
            public WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_ Brain
            {
                get => new WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_ { ____xxx______x_xx______x = state.BrainId, UserId = state.UserId, Name = state.TabTitle };
                set
                {
                    state.SelectBrain = value == null;
                    state.BrainId = value?.____xxx______x_xx______x ?? Guid.Empty;
                    if (value != null)
                        state.UserId = value.UserId;
                }
            }
        }

        extension(WelreLio.CommandContext context)
        {
            /// <summary>Source: where the command came from.</summary>
            public WelreLio.CommandSource Source => context.Source;
        }

        extension(WelreLio.CommandSource)
        {
            /// <summary>The main menu (a command from it waits for the menu to close before it moves the focus).</summary>
            public static WelreLio.CommandSource MainMenu => WelreLio.CommandSource.MainMenu;
            /// <summary>The command sources of the title bar and the tab bar (Mouse, Tab, Default).</summary>
            public static WelreLio.CommandSource Mouse => WelreLio.CommandSource.Mouse;
            public static WelreLio.CommandSource Tab => WelreLio.CommandSource.Tab;
        }

        extension(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__)
        {
            /// <summary>The operation kind of an import of dropped files.</summary>
            public static WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__ Import => (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__)1;
        }

        extension(WelreLio.Design.EmbeddedMouseEventType)
        {
            public static WelreLio.Design.EmbeddedMouseEventType ButtonPressed => WelreLio.Design.EmbeddedMouseEventType.ButtonPressed;
            public static WelreLio.Design.EmbeddedMouseEventType ButtonReleased => WelreLio.Design.EmbeddedMouseEventType.ButtonReleased;
        }
    }
}

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    /// <summary>A tab of the tab bar: its title, the content it shows, whether it is the selected one and hovered.</summary>
    public partial class TabItem
    {
        public TabItem(string title, MainWindowTabBar strip, Xwt.Widget content, WelreLio._xx_x_____x___x.BrainAvailability kind)
        {
            Title = title;
            TabBar = strip;
            Content = content;
            Kind = kind;
        }

        public string Title { get; set; }

        public WelreLio._xx_x_____x___x.BrainAvailability Kind { get; }

        /// <summary>Content: what the tab shows (the widget the tab selector lays out is the same).</summary>
        public Xwt.Widget Content { get; }

        public Xwt.Widget ___xxxx_x_x______x_xx__ => Content;

        /// <summary>The tab bar holding the tab.</summary>
        public MainWindowTabBar TabBar { get; set; }

        /// <summary>IsSelected; IsHovered follows the pointer over the tab.</summary>
        public bool IsSelected { get; set; }

        public bool IsHovered { get; private set; }

        // The tab bar calls this one when the pointer is not over the tab (leave) and the next when it is (enter).
        public void _x__x_xx__xx__xxxxx_xx__(object sender, EventArgs e)
        {
            IsHovered = false;
            QueueDraw();
        }

        public void _x____xx_xx_xx_xx__xxxx(object sender, EventArgs e)
        {
            IsHovered = true;
            QueueDraw();
        }

        /// <summary>Clone: a new tab with this one's title, content and kind (moved to another window in its place).</summary>
        public TabItem Clone() => new TabItem(Title, null, Content, Kind);

        /// <summary>Close: the tab asks its tab selector to close it (Window.CloseTab and CloseOtherTabs close tabs so; the
        /// readable twin reloads at these places instead).</summary>
        public void Close() => TabBar?.TabSelector.CloseTab(this);
    }
}

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    /// <summary>The tab bar's add button (TabsDropDownButton in the twin): an icon button; a click raises its event.</summary>
    public class TabsDropDownButton : Xwt.Button
    {
        public TabsDropDownButton(string iconName, Xwt.ButtonStyle style)
        {
            Style = style;
            if (!string.IsNullOrEmpty(iconName))
                Image = WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.GetImage(iconName, true);
        }

        public event EventHandler ___xx___xx__xxx______x
        {
            add => Clicked += value;
            remove => Clicked -= value;
        }
    }
}

namespace WelreLio._____x__x__x__xxx_______
{
    /// <summary>A notification shown to a user (the dropped files' import notice): its text, user, kind and priority.</summary>
    public class __xx__x_x__x_xxx_x____x_
    {
        public enum _xx__x__xxxxxxx_xxxx__x
        {
            Information,
            Success,
            Error,
        }

        public string Text { get; private set; }
        public Guid UserId { get; private set; }
        public _xx__x__xxxxxxx_xxxx__x Kind { get; private set; }
        public NotificationPriority Priority { get; private set; }

        public static __xx__x_x__x_xxx_x____x_ ___x___x__xxxx___x___x_(string text, Guid userId, _xx__x__xxxxxxx_xxxx__x kind, NotificationPriority priority) =>
            new __xx__x_x__x_xxx_x____x_ { Text = text, UserId = userId, Kind = kind, Priority = priority };
    }

    /// <summary>A notification's priority.</summary>
    public enum NotificationPriority
    {
        Normal,
        High,
    }
}

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    /// <summary>Util members of the main window: links opened, images loaded, the window's bounds kept as text.</summary>
    public static partial class _xx_x_x______x____xx__
    {
        public static void LaunchUrl(string url, bool openAsFile) => WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.LaunchUrl(url, openAsFile);

        public static Xwt.Drawing.Image LoadImage(string name, bool adaptToTheme) => WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.GetImage(name, adaptToTheme);

        /// <summary>SerializeRectangle: "x,y,width,height" (invariant culture); read back by its counterpart, which gives
        /// an empty rectangle for a missing or broken text.</summary>
        public static string SerializeRectangle(Xwt.Rectangle bounds) =>
            string.Join(",", new[] { bounds.X, bounds.Y, bounds.Width, bounds.Height }.Select(value => value.ToString(System.Globalization.CultureInfo.InvariantCulture)));

        public static Xwt.Rectangle ParseRectangle(string text)
        {
            string[] parts = (text ?? string.Empty).Split(',');
            var values = new double[4];
            if (parts.Length != 4 || parts.Where((part, index) => !double.TryParse(part, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out values[index])).Any())
                return Xwt.Rectangle.Zero;
            return new Xwt.Rectangle(values[0], values[1], values[2], values[3]);
        }
    }

    /// <summary>SplitPanel: the main splitter's orientation as the saved tab gives it (0 horizontal, 1 vertical) and its
    /// collapsed states, on the built splitter (Gui.CollapsingLine).</summary>
    public static class _x_xxx_xx___xxxx__x__xx_
    {
        /// <summary>Horizontal (0: the panels side by side; Window.ResetWindow picks it for a wide view) and vertical (1).</summary>
        public enum _x__x_x_xxx____xxxxx___x
        {
            _x_xxxx_x__x_x__x__x__,
            _x_____xxxx__x_x_______,
        }

        public static class _x____x__x_x___________x
        {
            public const CollapsingLine.CollapsedPanel FirstCollapsed = CollapsingLine.CollapsedPanel.First;
            public const CollapsingLine.CollapsedPanel SecondCollapsed = CollapsingLine.CollapsedPanel.Second;
            public const CollapsingLine.CollapsedPanel __xx____x_xxxxxxxx__x_x_ = CollapsingLine.CollapsedPanel.None;
        }
    }

    /// <summary>The splitter's members under the main window's names (Orientation, Position, CollapseFirst/Second, Swap).</summary>
    public static class SplitterJoinedMembers
    {
        extension(CollapsingLine line)
        {
            public _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x ___x__xxxx____x_x_x_x_
            {
                get => line.Orientation == CollapsingLine.SplitOrientation.Vertical ? _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x._x_____xxxx__x_x_______ : _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x._x_xxxx_x__x_x__x__x__;
                set => line.Orientation = value == _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x._x_____xxxx__x_x_______ ? CollapsingLine.SplitOrientation.Vertical : CollapsingLine.SplitOrientation.Horizontal;
            }

            public double Position
            {
                get => line.Position;
                set => line.Position = value;
            }

            public void CollapseFirst() => line.Collapsed = CollapsingLine.CollapsedPanel.First;

            public void CollapseSecond() => line.Collapsed = CollapsingLine.CollapsedPanel.Second;

            public void Swap() => line.Swap();

            /// <summary>The splitter's collapsed panel (the splitter commands step it).</summary>
            public CollapsingLine.CollapsedPanel Collapsed
            {
                get => line.Collapsed;
                set => line.Collapsed = value;
            }
        }
    }

    /// <summary>UrlRouter: a brain link without its prefix is a command of the URL handler.</summary>
    public static class UrlRouter
    {
        public static bool HandleCommand(string link) => WelreLio.UrlHandling.UrlCommandHandler.HandleCommand(link);
    }

    /// <summary>BrainArchive: reads the brain header of an archive file (none when the file is not a brain archive); no
    /// archive reader is built, so none is read.</summary>
    public static class BrainArchiveReader
    {
        public static WelreLio.Core.Brains.BrainHeader __xxx_x_x_x_xxxxxxx____x(string file) => null;
    }

    /// <summary>The dialogs the main window opens for dropped files, sign-in and an outdated program. Importing a brain
    /// file or an archive, signing in and upgrading are not rebuilt: each dialog shows its question over the window with
    /// the one answer it can give (close), and nothing is imported or signed in.</summary>
    public abstract class MainWindowDialog
    {
        /// <summary>RunModal over the window: the answer chosen; none (closed without one).</summary>
        public string RunModal(Xwt.WindowFrame parent) => null;
    }

    /// <summary>BrainImportDialog: imports the brain file set on it into the brain; import is not rebuilt, so it holds only
    /// the constructor and the file setter the main window calls. The project's class of this full name
    /// (BrainImportDialog.cs, the import window with its seven importers, made from a view context) is not built: it waits
    /// on Xwt.Constraint, its analysis result, importer base, import service and view context, declared nowhere.</summary>
    public class BrainImportDialog : MainWindowDialog
    {
        public BrainImportDialog(WelreLio.Core.Brain brain)
        {
        }

        public void SetFile(string file)
        {
        }
    }

    /// <summary>ImportWizard: adds files to the brain in the given mode.</summary>
    public class ImportWizard : MainWindowDialog
    {
        public enum ImportWizardMode
        {
            None,
            __xxx_xxx__xxx______xx,
        }

        public ImportWizard(WelreLio.Core.Brain brain, ImportWizardMode mode, string[] files)
        {
            Brain = brain;
            Mode = mode;
        }

        public WelreLio.Core.Brain Brain { get; }

        public ImportWizardMode Mode { get; }
    }

    /// <summary>SignInDialog: signs in to the account's server; sign-in is not rebuilt, so nobody signs in. It holds only the
    /// constructor and the signed-in user the main window reads. The project's class of this full name
    /// (SignInDialog.cs, the paged sign-in window) is not built: it waits on some eight names of the
    /// WelreLio._xx_x_____x___x namespaces and on its page direction _xx__x__xxxxx_xx__xxx___, declared nowhere.</summary>
    public class SignInDialog : MainWindowDialog
    {
        public SignInDialog(WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__ account)
        {
        }

        /// <summary>The user signed in: none.</summary>
        public Guid SignedInUserId => Guid.Empty;
    }

    /// <summary>UpgradeRequiredDialog: the brain needs a newer program; the user may open it anyway or not.</summary>
    public class UpgradeRequiredDialog : MainWindowDialog
    {
        public UpgradeRequiredDialog(Guid brainId, string minVersion)
        {
            BrainId = brainId;
            MinVersion = minVersion;
        }

        public Guid BrainId { get; }

        public string MinVersion { get; }
    }

    /// <summary>The account popup of the title bar (the user's picture, sign-out ...): a small window by the title bar.</summary>
    public class AccountPopup : Xwt.Window
    {
        public AccountPopup(Xwt.Widget owner, Guid userId)
        {
            UserId = userId;
            Decorated = false;
        }

        public Guid UserId { get; }

        /// <summary>Lays the popup's content out for its user (no account: nothing to list).</summary>
        public void _xx_x__xx___x_x_xxxxx_xx()
        {
        }
    }

    /// <summary>The title bar's secondary (logo) button: hidden (the title bar's IsSecondaryHidden); its command stands
    /// nowhere under another name, so it runs nothing.</summary>
    public sealed class TitleBarSecondaryCommand : WelreLio.Desktop.Commands.AppCommand
    {
        protected override void Execute(WelreLio.CommandContext context)
        {
        }
    }
}

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    /// <summary>PendingBrainOpener: a brain still to be fetched opens once it is there; the brains waiting are kept.</summary>
    public static class PendingBrainOpener
    {
        public static List<WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_> Waiting { get; } = new List<WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_>();

        public static void _xxxxxx_x_______x_xxx__x(WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_ brain) => Waiting.Add(brain);
    }
}

namespace WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_
{
    /// <summary>LinkKind of a link to the program: show it, a brain, a tab, a thought of a brain, a thought of the brain in front.</summary>
    public enum ProgramLinkKind
    {
        None,
        Activate,
        ActivateBrain,
        ActivateTab,
        BrainThought,
        Thought,
    }

}

namespace WelreLio._____x__x__x__xxx_______
{
    /// <summary>UrlParser: a program link is "prefix/brainId/thoughtId" (the core's unbuilt Utils.ParseLink splits it so);
    /// other links are no program link.</summary>
    public static class _x_x_x_______x____x__xx
    {
        public static __xxxx___x_xx___x_xx_xx_.ProgramLinkKind __xx_x_x_x____xx__xxxxxx(string link, ref Guid brainId, ref Guid thoughtId)
        {
            string[] parts = (link ?? string.Empty).TrimEnd('/').Split('/');
            if (parts.Length >= 3 && Guid.TryParse(parts[parts.Length - 2], out Guid brain) && Guid.TryParse(parts[parts.Length - 1], out Guid thought))
            {
                brainId = brain;
                thoughtId = thought;
                return __xxxx___x_xx___x_xx_xx_.ProgramLinkKind.BrainThought;
            }
            return __xxxx___x_xx___x_xx_xx_.ProgramLinkKind.None;
        }
    }
}

namespace WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_
{
    /// <summary>The result of an operation on a user's brains: whether it succeeded.</summary>
    public class ServiceResult<T>
    {
        public bool Succeeded { get; set; }

        public bool IsSuccess() => Succeeded;
    }

    /// <summary>The files an import took in.</summary>
    public class ___xx__x_xx___x__x_xx___
    {
        public List<string> Files { get; } = new List<string>();
    }
}

namespace WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___
{
    /// <summary>FileTypes: the extensions of a brain file and a brain archive (hidden in the tree: none known, so no dropped
    /// file is taken for one), and the
    /// release of the files the program holds open at the last window's close.</summary>
    public class _xxx__xx_xxxxx__xxx_x_
    {
        public static readonly string _xx_x_xx_xxx_x_xxxx__x_x = null;
        public static readonly string _x__xxx__x__xxxxx_x_x = null;

        public int Releases { get; private set; }

        public void ____xxx_x__x_x__x_x__xxx() => Releases++;
    }
}

namespace WelreLio._____x__x__x_xx___x_x_
{
    /// <summary>Formats a brain id for messages.</summary>
    public static class _____xxxx_xx___xxx____
    {
        public static string _x__x_xx_x_x_x_xxxx__xx_(Guid brainId) => brainId.ToString();
    }
}

namespace WelreLio._xx_x_____x___x
{
    /// <summary>The brain-change notifier that the last window's close tells to send what changed.</summary>
    public class BrainChangeNotifier
    {
        public int Notifications { get; private set; }

        public void ____xx_xx____xx_xxxxxx_x() => Notifications++;
    }
}
