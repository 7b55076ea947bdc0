// Gap: the types the UI's readable start names (Desktop/DesktopApp.cs StartAsync, Desktop/DesktopApp.DataFolder.cs ChangeDataFolderAsync)
// and that stand nowhere under these names. The start's other versions (Desktop/AppConfig.cs, StartupManager.cs,
// DesktopApp.2/.4/.5/.6/.7.cs, GUI/DesktopApp.cs, the scrambled _xxxxx_xx____x___x_____/_x_xxx____x___x__x_____x*.cs) call the
// same things in the same places under other names, declared nowhere either, or in unbuilt files; where a built class is the
// same thing it is joined (the platform flag, the UI helpers, the dialog base, the confirmation dialog, the progress window,
// the scrambled main window, the file-system event processor). Each type holds only what the start calls:
// - licence: AppEnvironment.IsProEdition and IsExpired, ProFeatureCache answer unlicensed (no pro, expired);
// - sign-in and accounts are not rebuilt: DatabaseEngine is the account service the start waits on (AppConfig.cs
//   CloudService: IsSignedIn, Initialize, Connect): nobody is signed in, nothing connects; CredentialStore holds no user,
//   AccountTracker, Ixlerio.ChatSettings and Connection keep what they are given;
// - the data folder: BrainList lists the brains of the data folder and finds those of another folder (a sub-folder holding a
//   brain database, 011 BrainConstants.FileNames.Database), FileOps moves and deletes, FolderUtil tells an empty folder;
// - the user's start settings (AppSettings) are kept for the session only, as App.Settings is;
// - the services the start only resolves or creates (selection history, clipboard, keyboard, thumbnails, recent files,
//   notifications, attachments, reminders, index manager, import processor, update checker ...) have no member it calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace WelreLio.Desktop {
    /// <summary>The program's environment: the platform (the UI's platform flags), the data folder the platform gives, and the
    /// licence state: no pro edition, expired. (Where the start reads IsProEdition and IsExpired, Desktop/AppConfig.cs reads
    /// the Windows flag and an unsupported-system flag; under these names they are licence queries and answer so.)</summary>
    public class AppEnvironment {
        public static bool IsWindows => WelreLio.Common.PlatformInfo.IsWindows;

        public static bool IsProEdition => App.IsProEdition;

        public AppEnvironment(WelreLio.Core.IPlatformServices platform) {
            DataFolder = platform.DataDirectory;
        }

        public string DataFolder { get; }

        public bool IsExpired => true;
    }

    /// <summary>The program's paths under its data folder.</summary>
    public class AppPaths {
        public AppPaths(string dataFolder) {
            DataFolder = dataFolder;
        }

        public string DataFolder { get; }
    }

    /// <summary>The user's start settings, kept for the session (the data folder moved to and the brain chosen among them,
    /// the last run's version and state, the safe-mode and connection choices, the chat provider in use).</summary>
    public class AppSettings {
        public static string DataFolder { get; set; }
        public static int SelectedBrainIndex { get; set; }

        public string LastRunVersion { get; set; }
        public Version PreviousVersion { get; set; }
        public string PendingErrorText { get; set; }
        public bool ConnectAutomatically { get; set; }
        public bool ForceSafeMode { get; set; }
        public bool AllowSafeModeKey { get; set; }
        public string LastSessionState { get; set; }
        public bool AppRunning { get; set; }
        public bool StartupCompleted { get; set; }
        public bool WelcomeShown { get; set; }
        public int LaunchCount { get; set; }
        public string Theme { get; set; }
        public bool OpenLastBrainOnStart { get; set; }
        public Guid SelectedChatProviderId { get; set; }
    }

    /// <summary>The UI helpers the start calls, handed on to the built ones (DistribHelpers: links, timers, crash reports);
    /// the version text shown in the UI is kept here.</summary>
    public static class UiHelper {
        public static string VersionText { get; set; }

        public static void OpenLink(string url, bool openAsFile) => WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.LaunchUrl(url, openAsFile);

        public static void AddTimeout(int milliseconds, Func<bool> callback) => WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.StartTimer(milliseconds, callback);

        public static void ReportException(string context, Exception exception, bool isFatal) => WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.ReportException(context, exception, isFatal);
    }

    /// <summary>The start's dialog requests: a titled message or question with its buttons, raised to the UI's handler
    /// (DesktopApp.OnDialogStateChanged), which shows it and gives back the label of the button chosen; null while none
    /// answers. Messages and questions go out as two events, which the start hands to one handler, as the core's user
    /// interaction raises MessageRequested and QuestionRequested to the UI (Desktop/AppConfig.cs OnMessageRequested).</summary>
    public class DialogService {
        public event EventHandler<WelreLio.Core.MessageEventArgs> DialogOpened;
        public event EventHandler<WelreLio.Core.MessageEventArgs> DialogClosed;

        public void ShowMessage(string title, string message, params string[] buttons) =>
            DialogOpened?.Invoke(this, new WelreLio.Core.MessageEventArgs(title, message, buttons.Length > 0 ? buttons : new[] { Xwt.Command.Ok.Label }));

        public string Ask(string title, string message, string[] buttons) {
            var args = new WelreLio.Core.MessageEventArgs(title, message, buttons);
            DialogClosed?.Invoke(this, args);
            return args.Answer;
        }

        public string AskQuestion(string title, string message, string[] buttons) => Ask(title, message, buttons);
    }

    /// <summary>The pro features' cached answers: reset and cleared, they answer unlicensed.</summary>
    public static class ProFeatureCache {
        private static bool proEnabled;

        public static void Reset() => proEnabled = false;

        public static void ClearCachedSettings() => proEnabled = false;
    }

    public class LicenseService {
    }

    /// <summary>Diagnostics for a safe-mode or debug start: the program's log (configured by the start's first log line,
    /// 014 Sys/Logging/LogManager.cs) writes its debug lines from then on.</summary>
    public class DiagnosticsMode {
        public static DiagnosticsMode Current { get; } = new DiagnosticsMode();

        public void Enable() {
            foreach (var rule in NLog.LogManager.Configuration.LoggingRules) {
                rule.EnableLoggingForLevels(NLog.LogLevel.Debug, NLog.LogLevel.Fatal);
            }
            NLog.LogManager.ReconfigExistingLoggers();
        }
    }

    /// <summary>The program's folders: its temporary folder, which the start empties, lies in the system's temporary folder
    /// under the program's name.</summary>
    public class FileLocations {
        public string GetTempFolder() => Path.Combine(Path.GetTempPath(), typeof(FileLocations).Assembly.GetName().Name);
    }

    /// <summary>The signed-in user's credentials: nobody is signed in.</summary>
    public class CredentialStore {
        public string GetUserName() => null;

        public string GetPassword() => null;
    }

    /// <summary>The account service the start waits on before it opens the brains (AppConfig.cs CloudService: IsSignedIn,
    /// Initialize, Connect): sign-in is not rebuilt, so nobody is signed in and nothing connects.</summary>
    public class DatabaseEngine {
        public bool IsReady() => false;

        public void Initialize() {
        }

        public void Warmup() {
        }
    }

    /// <summary>The start's splash: its status text while the start runs (the unbuilt copies, Splash/SplashWindow.2.cs and
    /// its twins, draw the licensee and a background image around it), closed by the start. It holds only the constructor and
    /// Dismiss the start calls. The project's class of this full name (Desktop/SplashWindow.cs) is not built: it is another
    /// splash, the about splash (constructor (aboutData, animate), CloseSplash, its licence text read from a resource under a
    /// hidden name), and waits on its count-down popup _x_____xxxx_xxxx______xx, declared nowhere, and on an override its base
    /// does not hold; the splash the start's call matches, ___x____x_x__x_x_x__xxx_/SplashWindow.cs, waits on ISkiaTestView and
    /// some forty names declared nowhere.</summary>
    public class SplashWindow : Xwt.Window {
        public SplashWindow(string licensedTo, string organization, bool showProgress, string statusText, bool closeOnClick) {
            Decorated = false;
            Resizable = false;
            Content = new Xwt.Label(statusText);
        }

        public void Dismiss() => Dispose();
    }

    /// <summary>The desktop's service host, which the start only resolves (no member). The project's class of this full name
    /// (Desktop/DesktopServiceHost.cs) is not built: it waits on its base ServiceHostBase, StringResources, the account and
    /// sync-status types it takes and the DesktopApp members it calls (Updates, Sync, Ui, SystemInfo, ForcedLogin ...), declared
    /// nowhere.</summary>
    public class DesktopServiceHost {
    }

    public class SelectionHistory {
    }

    public class ClipboardManager {
    }

    public class KeyboardState {
    }

    public class ThumbnailCache {
    }

    public class RecentFileList {
    }

    public class NotificationService {
    }

    public class AttachmentService {
    }

    public class ReminderService {
    }

    public class ErrorReporter {
        public string LastErrorText { get; set; }
    }

    public class SearchIndexManager {
    }

    public class SearchIndexStore {
        /// <summary>The folder the index backups are kept in, one folder each, named by their date.</summary>
        public string BackupFolder { get; set; }
    }

    /// <summary>The indexing schedule, started by the start and stopped when the program exits.</summary>
    public class SearchScheduler {
        private bool running;

        public void Start() => running = true;

        public void Stop() => running = false;
    }

    public class ImportProcessor {
    }

    public class OfflineCache {
        private bool enabled;

        public void SetEnabled(bool enabled) => this.enabled = enabled;
    }

    /// <summary>Tracks the accounts of the brains in use (asked of the start's provider); nobody is signed in.</summary>
    public class AccountTracker {
        public delegate List<Guid> GetAccountsInUse();

        private GetAccountsInUse accountsProvider;

        public event EventHandler AccountsChanged;

        public void SetAccountsProvider(GetAccountsInUse provider) => accountsProvider = provider;
    }

    /// <summary>Loads notes ahead of their use; the start makes one with no notes and disposes of it.</summary>
    public class NotePreloader : IDisposable {
        public NotePreloader(PreloadMode mode, IEnumerable<Guid> noteIds) {
        }

        public void Dispose() {
        }
    }

    public enum PreloadMode {
        Default
    }

    public enum ModelTier {
        Unknown,
        Basic,
        Standard,
        Advanced
    }

    /// <summary>An assistant (chat) provider of the client: the default one, or one of an account.</summary>
    public class ChatProvider {
        public static readonly Guid DefaultProviderId = Guid.Empty;

        public Guid Id { get; set; }
        public bool IsDefault { get; set; }
        public Guid AccountId { get; set; }
    }

    /// <summary>Raised when the chat provider in use changes.</summary>
    public static class ChatEvents {
        public static event EventHandler ProviderChanged;
    }

    /// <summary>Raised once the UI has loaded.</summary>
    public static class UiEvents {
        public static event EventHandler LoadCompleted;
    }

    /// <summary>The first layout of the start: the main window shown, in front unless the start offers its welcome.</summary>
    public static class StartupLayout {
        public static void Apply(bool showWelcome, bool showStartScreen) => App.ShowMainWindow(true, false, true, !showWelcome, false);
    }

    /// <summary>The desktop's services as the start reaches them once the brains are loaded: the program's container
    /// (App.Services). The services it would start late stand nowhere yet, so there are none to start.</summary>
    public static class ServiceRegistry {
        public static void InitializeDeferred() {
        }

        public static T Get<T>() where T : class => App.Services.Resolve<T>();
    }

    /// <summary>The local server other programs reach the desktop through: not rebuilt (no run calls out or listens).</summary>
    public static class LocalServer {
        public static void Start() {
        }
    }

    /// <summary>Whether a tutorial runs (the start shows no tips over one); no tutorial runner is built, so none does.</summary>
    public static class TutorialState {
        public static bool IsActive { get; set; }
    }

    /// <summary>The confirmation the data-folder move asks before it uses a cloud-synced folder: the built two-checkbox
    /// confirmation with no title given, Desktop/ConfirmUpdateDialog.cs (Startup/Writability.cs and Desktop/Program.2.cs run
    /// it for the same check as ConfirmationDialog(), whose copy _xxx__xx_x_xx__xx___x_x/ConfirmationDialog.cs it is; the
    /// answer the move compares is as long as its confirm button's label); the label of the button chosen, none when closed.</summary>
    public class CloudFolderConfirmationDialog : ConfirmUpdateDialog {
        public string Run(Xwt.Window parent) => RunModal(parent);
    }

    /// <summary>A brain folder found in a folder the data folder may move to.</summary>
    public class BrainFolderInfo {
        public BrainFolderInfo(string path) {
            Path = path;
        }

        public string Path { get; }
    }

    /// <summary>The brain database file of a brain folder found there.</summary>
    public class BrainFileInfo {
        public BrainFileInfo(string path) {
            Path = path;
        }

        public string Path { get; }
    }

    /// <summary>A brain of the data folder, by the folder it lies in.</summary>
    public class BrainEntry {
        public string FolderName { get; set; }
        public Guid AccountId { get; set; }
    }

    /// <summary>The brains of the data folder (the client logic lists them as it loads them), those open, and the brains of
    /// another folder: its sub-folders that hold a brain database.</summary>
    public static class BrainList {
        public static List<BrainEntry> Entries { get; } = new List<BrainEntry>();

        public static List<BrainEntry> OpenBrains { get; } = new List<BrainEntry>();

        public static void Remove(BrainEntry brain) {
            Entries.Remove(brain);
            OpenBrains.Remove(brain);
        }

        public static bool TryFindBrains(string folder, ref List<BrainFolderInfo> folders, ref List<BrainFileInfo> files) {
            if (!Directory.Exists(folder)) {
                return false;
            }
            folders = new List<BrainFolderInfo>();
            files = new List<BrainFileInfo>();
            foreach (var brainFolder in Directory.EnumerateDirectories(folder)) {
                var database = Path.Combine(brainFolder, WelreLio.Data.Sqlite.BrainConstants.FileNames.Database);
                if (File.Exists(database)) {
                    folders.Add(new BrainFolderInfo(brainFolder));
                    files.Add(new BrainFileInfo(database));
                }
            }
            return true;
        }
    }

    /// <summary>An existing folder with nothing in it.</summary>
    public static class FolderUtil {
        public static bool IsEmptyFolder(string folder) => Directory.Exists(folder) && !Directory.EnumerateFileSystemEntries(folder).Any();
    }

    /// <summary>Moves and deletes entries of the data folder; a move that fails is reported as such.</summary>
    public class FileOps {
        public static FileOps Current { get; } = new FileOps();

        /// <summary>The program's settings file, which stays in the data folder it was written in.</summary>
        public string SettingsFileName => WelreLio.Common.WelreLioParameters.SettingsFileName;

        public bool Move(string source, string target, bool overwrite, bool copyOnly, bool ignoreErrors) {
            try {
                if (Directory.Exists(source)) {
                    Directory.Move(source, target);
                } else {
                    File.Move(source, target, overwrite);
                }
                return true;
            } catch (IOException) {
                return false;
            }
        }

        public void DeleteDirectory(string folder, bool recursive) => Directory.Delete(folder, recursive);
    }

    /// <summary>Restarts the program after the data folder has moved: the native desktop utilities the start resolved
    /// restart it (AppConfig.cs calls them for this, as TryRestart; the contract and the macOS implementer, 005
    /// NativeDesktopUtilities.cs, name it Restart: the restart helper is launched and the program quits); false when
    /// none are there or they cannot, and the move then ends the program.</summary>
    public static class Restarter {
        public static bool TryRestart(bool keepSession) => DesktopApp.NativeUtilities != null && DesktopApp.NativeUtilities.Restart(keepSession);
    }

    public enum UsageEvent {
        DataFolderMoveFailed
    }

    /// <summary>The usage events the program would report; reporting is not rebuilt (no run calls out), so none is sent.</summary>
    public class UsageTracker {
        public static UsageTracker Current { get; } = new UsageTracker();

        public void Track(UsageEvent usageEvent) {
        }
    }

    public class NotificationCenter {
    }

    public class UpdateChecker {
    }

    public static class FileNames {
        /// <summary>The data folder's lock file (a value chosen here: no file of the tree names it).</summary>
        public const string LockFile = "lock";
    }

    public class ClientSession {
    }

    /// <summary>The desktop's command handler as the sync callback asks it for a refresh; only a signed-in account's sync
    /// calls it, and nobody is signed in.</summary>
    public class CommandHandler {
        private RefreshCommand lastCommand;

        public void Handle(RefreshCommand command) => lastCommand = command;
    }

    public class ProgressWindow : WelreLio.__x_x__xxx_x_______xxx_.BusyNoticeWindow {
        public ProgressWindow(string message) : base(message) {
        }

        /// <summary>Shows the window (the data-folder move gives it no parent).</summary>
        public void Present(Xwt.Window parent) => Show();
    }

    /// <summary>The main window as the start names it (DesktopApp.MainWindow.Current, .FindClient).</summary>
    public static class MainWindowStart {
        extension(Xwt.Window window) {
            public Xwt.Window Current => window;

            /// <summary>The signed-in client of an account in the window's tabs: nobody is signed in, so none.</summary>
            public bool FindClient(Guid accountId, string brainPath, out ClientSession session) {
                session = null;
                return false;
            }
        }
    }

    public class RefreshCommand {
        public RefreshCommand(RefreshTarget target) {
            Target = target;
        }

        public RefreshTarget Target { get; }
    }

    public enum RefreshTarget {
        Sync
    }
}

namespace Ixlerio {
    public static class ChatSettings {
        public static bool DoNotAutoConnect { get; set; }
        public static string UserName { get; set; }
        public static string Password { get; set; }
        public static bool PreferLocalConnection { get; set; }
    }

    public class Connection {
        public static Connection Instance { get; } = new Connection();

        public void Initialize() {
        }
    }
}

// Gap: what the start calls on the contracts it resolves and that none of their versions declares (no built class
// implements the client logic, client utilities, desktop utilities or sync orchestrator contracts; the searcher's members
// are implemented by the built searcher, 012 Search/Indexing/LuceneSearcherStartGaps.cs).
namespace WelreLio.Client {
    public partial interface IClientLogic {
        bool OpenDatabases();
        int GetOpenBrainCount();
        void LoadBrains();
        void CompleteStartup();
        List<string> GetUnavailableBrainPaths();
        IReadOnlyCollection<WelreLio.Desktop.BrainEntry> Brains { get; }
        List<string> GetPendingImports();
        void RunImports(List<string> pendingImports, WelreLio.Desktop.ImportProcessor processor);
        IReadOnlyCollection<WelreLio.Desktop.ChatProvider> ChatProviders { get; }
    }

    public partial interface INativeClientUtilities {
        bool IsNetworkPath(string path);
        void RegisterDataFolder(string folder);
        bool IsCloudSyncedFolder(string folder);
    }
}

namespace WelreLio.Client.ClientSync {
    public partial interface IClientSyncOrchestrator {
        event EventHandler SyncStatusChanged;

        /// <summary>Runs the sync requests while syncEnabled says so, handing each synced account to onSynced.</summary>
        void Start(Func<bool> syncEnabled, Action<Guid> onSynced);
    }
}

namespace WelreLio.Design {
    public partial interface INativeDesktopUtilities {
        string GetVersionString();
        bool HasPendingUpdate();
        void ApplyProSettings(bool connectAutomatically);
        bool IsSafeModeKeyPressed();
        bool IsDebugModeRequested();
    }
}

namespace WelreLio {
    public partial interface ISearcher {
        void Initialize(WelreLio.Desktop.SearchIndexStore store);
        Task<bool> IsIndexDamagedAsync();
        Task<List<string>> GetBackupPathsAsync(bool newestFirst);
        Task<bool> TryRestoreBackupAsync(string backupPath);
        Task<string> GetIndexFolderAsync();
    }
}

// Join: the data-folder move's AppWindows (Desktop/DesktopApp.DataFolder.cs, through the alias at its top) is the main window class of
// the scrambled start (015 _xxxxx_xx____x___x_____/MainWindowGap.cs: the built main window), which its scrambled twin
// (_x_xxx____x___x__x_____x.2.cs) calls in the same places: the window in front, a new one, all closed. Under the names the
// move calls them.
namespace WelreLio.Desktop {
    public static class MainWindowStartNames {
        extension(WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow) {
            public static WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow MainWindow => WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.Current;

            public static WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow CreateMainWindow(Guid? userId) => WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.CreateForUser(userId);

            /// <summary>Closes the main windows (CloseAll).</summary>
            public static void CloseAll(bool closingAll) => WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.CloseAllWindows(closingAll);
        }
    }
}
