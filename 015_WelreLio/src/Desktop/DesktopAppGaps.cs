// Gap: the partial of the UI's readable start DesktopApp that holds its state and helpers, which stands nowhere; its two
// files (Desktop/DesktopApp.cs StartAsync, Desktop/DesktopApp.DataFolder.cs ChangeDataFolderAsync) call what is written here.
// - The core's licence queries (WelreLio.Core.IAllowProProvider), which the class declares and holds nowhere, are handed on
//   to the app class's fields piece DesktopServices (DesktopServices.cs, the same class under another name: its answers,
//   DesktopServicesGaps.cs, are unlicensed: no pro, no editing, expired).
// - The decoders both files call on their literals (DecodeText, Decode) are joined to the project's decoder (010 EncodedStringTable).
// - Log, Dialogs and Services fall on namespaces of those names inside WelreLio: here they are the class's logger (the
//   program's logger, as each class of Desktop/ holds one), the dialog service the start resolves, and the platform
//   services the start hands in (whose Get<T> resolves from the start's container).
// - The fields the start sets and reads: the data-folder path limit (50 characters on Windows, else 100) and the version
//   written as the last run's (10.0.56.0) are DesktopServices.cs's ItemLimit and MinimumVersion (the class's fields piece,
//   as in its other versions Desktop/AppConfig.cs, StartupManager.cs and _xxxxx_xx____x___x_____/_x_xxx____x___x__x_____x.cs
//   the start and these fields are one class), handed on; the time after which a start counts as completed (60 s,
//   StartupManager.cs StableRunDelay).
// - The helper methods, written from the start's other versions where they hold them (ExitApplication and Shutdown:
//   AppConfig.cs Exit/Cleanup; CollectAccountsInUse: GetBrainsInUse; OnSyncStatusChanged; MoveDataFolderContents: the
//   move step of AppConfig.cs MoveDataFolder and StartupManager.cs ChangeBrainsFolderAsync), else from their callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Client;
using WelreLio.Client.ClientSync;
using WelreLio.Core;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop {
    public partial class DesktopApp {
        private static readonly ILogger Log = LogManager.GetLogger(typeof(DesktopApp));

        private static int MaxDataFolderPathLength => DesktopServices.DataFolderPathLimit;
        private static Version AppVersion => DesktopServices.RunVersion;
        private const int startupGracePeriod = 60000;

        private static IPlatformServices platformServices;
        private static INativeDesktopUtilities desktopUtilities;
        private static FileLocations fileLocations;
        private static CredentialStore credentials;
        private static DesktopServiceHost desktopServices;
        private static AppSettings settings;
        private static AppPaths appPaths;
        private static IClientLogic clientLogic;
        private static SelectionHistory selectionHistory;
        private static ClipboardManager clipboardManager;
        private static IClientSyncOrchestrator syncOrchestrator;
        private static NotificationService notificationService;
        private static UpdateChecker updateChecker;
        private static DialogService dialogs = new DialogService();
        private static KeyboardState keyboardState;
        private static ThumbnailCache thumbnailCache;
        private static RecentFileList recentFiles;
        private static LicenseService licenseService;
        private static AttachmentService attachmentService;
        private static ErrorReporter errorReporter;
        private static ReminderService reminderService;
        private static AppEnvironment appEnvironment;
        private static SearchIndexManager searchIndexManager;
        private static WelreLio.ISearcher searcher;
        private static SearchScheduler searchScheduler;
        private static OfflineCache offlineCache;
        private static bool safeMode;
        private static string lastSessionState;
        private static string splashImage;
        private static int startupFileKind = -1;
        private static int secondaryFileKind = -1;
        private static bool hasStartupFile;
        private static bool versionBlocked;
        private static bool syncEnabled = true;
        private static Guid activeChatProviderId;
        private static bool startupFinished;

        /// <summary>The start has finished (the app facade's started flag that the Windows start's single-instance listener waits on).</summary>
        internal static bool StartupFinished => startupFinished;

        internal static DialogService Dialogs => dialogs;

        /// <summary>The user's start settings and the program's paths that the start resolved (the Windows start, 006
        /// SELREREX/WelreLioApp.cs, reads them as Bootstrapper.Preferences and .Paths once the start has run).</summary>
        public static AppSettings Preferences => settings;

        public static AppPaths Paths => appPaths;

        /// <summary>The native desktop utilities the start resolved (the restart after a data-folder move asks them).</summary>
        internal static INativeDesktopUtilities NativeUtilities => desktopUtilities;

        // Join: the services the start hands StartAsync first (platformServices), as the start's other versions keep them
        // (Desktop/DesktopApp.4.cs AppServices = appServices, PERSONAL/ValviDexApp.cs Services = services), not App.Services,
        // which no start sets; DesktopApp.DataFolder.cs and MoveDataFolderContents ask them for the client utilities and the file watch.
        private static IPlatformServices Services => platformServices;

        public bool IsProAllowed(Guid brainId) => DesktopServices.Licence.IsProAllowed(brainId);

        public bool IsEditingAllowed(Guid brainId) => DesktopServices.Licence.IsEditingAllowed(brainId);

        public DateTime GetExpirationDate(Guid brainId) => DesktopServices.Licence.GetExpirationDate(brainId);

        private static string DecodeText(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        private static string Decode(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>The data folder: the one the user moved it to, else the one the platform gives.</summary>
        public static string GetDataFolder() => AppSettings.DataFolder ?? appPaths?.DataFolder;

        /// <summary>Leaves the program (AppConfig.cs Exit and FinishShutdown): the indexing schedule stops, the settings note
        /// that the program no longer runs and whether it ended cleanly (read back at the next start as AppRunning and
        /// WelcomeShown, where AppConfig.cs reads IsRunning and ExitedCleanly), and the UI loop ends.</summary>
        public static bool ExitApplication(bool resetSession, bool cleanExit, bool saveBrains, bool saveSettings, bool saveSession) {
            searchScheduler?.Stop();
            if (settings != null) {
                settings.AppRunning = false;
                settings.WelcomeShown = cleanExit;
            }
            Xwt.Application.Exit();
            return true;
        }

        /// <summary>The data-folder move ends the program this way when it cannot restart it.</summary>
        public static bool Shutdown(bool resetSession, bool cleanExit, bool saveBrains, bool saveSettings, bool saveSession) =>
            ExitApplication(resetSession, cleanExit, saveBrains, saveSettings, saveSession);

        /// <summary>A provider's tier comes with its account's details from the account server (AppConfig.cs GetAccountType):
        /// nobody is signed in, so none is known.</summary>
        private static ModelTier GetModelTier(ChatProvider provider) => ModelTier.Unknown;

        /// <summary>Shows a message or question of the dialog service over the main window and gives back the button chosen
        /// (AppConfig.cs OnMessageRequested; its branch for the sign-in window is left out: sign-in is not rebuilt).</summary>
        private static void OnDialogStateChanged(object sender, MessageEventArgs args) {
            using (var dialog = new WelreLio._xx__xxx_x__x__xxx_xx_xx._x___x_xx_x_xxxxx_xx_xx()) {
                dialog.Title = args.Title;
                dialog.Content = new Xwt.Label(args.Message) { Margin = 10, Wrap = Xwt.WrapMode.Word, WidthRequest = 500 };
                dialog.___x__x___x_x_xx__x__(args.Buttons[0], args.Buttons.Skip(1).ToArray());
                args.Answer = dialog.RunModal(MainWindow);
            }
        }

        /// <summary>Opens the brain last chosen in the brain list (the start passes none).</summary>
        private static void OpenBrain(BrainEntry brain, bool inNewWindow) {
            brain ??= BrainList.Entries.ElementAtOrDefault(AppSettings.SelectedBrainIndex);
            if (brain != null && !BrainList.OpenBrains.Contains(brain)) {
                BrainList.OpenBrains.Add(brain);
            }
        }

        /// <summary>The menus follow the start's state; the desktop's menus (Desktop/Menus.cs, MenuBuilder*.cs) are not built
        /// yet, so there are none to update.</summary>
        private static void UpdateMenus() {
        }

        /// <summary>Shows the main window as it was laid out (once the start has made one).</summary>
        private static void RestoreWindowLayout() => App.ShowMainWindow(true, false, true, true, false);

        /// <summary>The desktop's global keys; no key registry of the desktop is built yet, so there is none to fill.</summary>
        private static void InitializeHotkeys() {
        }

        /// <summary>Registers an account's chat provider; the active one becomes the one in use.</summary>
        private static void RegisterChatProvider(ChatProvider provider, bool isNew, bool isActive) {
            if (isActive) {
                activeChatProviderId = provider.Id;
            }
        }

        /// <summary>The accounts of the brains open (AppConfig.cs GetBrainsInUse: the brains shown in the windows).</summary>
        private static List<Guid> CollectAccountsInUse() =>
            BrainList.OpenBrains.Where(brain => brain.AccountId != Guid.Empty).Select(brain => brain.AccountId).Distinct().ToList();

        private static void OnAccountsChanged(object sender, EventArgs args) => UpdateMenus();

        private static void OnChatProviderChanged(object sender, EventArgs args) => activeChatProviderId = settings.SelectedChatProviderId;

        private static void OnUiLoadCompleted(object sender, EventArgs args) => UpdateMenus();

        private static void OnSyncStatusChanged(object sender, EventArgs args) => Xwt.Application.ExecuteOnApplicationThread(UpdateMenus, true);

        /// <summary>Moves the data folder's brains (or the whole folder) to the new one, the folder watch held off meanwhile.</summary>
        private static bool MoveDataFolderContents(string oldFolder, string newFolder) {
            using (Services.Get<IFileSystemEventProcessor>().SetPending(null)) {
                var brainFolders = BrainList.Entries.Select(brain => Path.Combine(oldFolder, brain.FolderName)).ToList();
                var hasOtherEntries = Directory.EnumerateFileSystemEntries(oldFolder).Except(brainFolders).Any();
                if (hasOtherEntries && brainFolders.Count > 0) {
                    foreach (var brainFolder in brainFolders) {
                        if (!FileOps.Current.Move(brainFolder, Path.Combine(newFolder, Path.GetFileName(brainFolder)), true, false, false)) {
                            return false;
                        }
                    }
                    return true;
                }
                return FileOps.Current.Move(oldFolder, newFolder, true, false, false);
            }
        }

        /// <summary>The start screen's tips once the splash is gone; no tips window of the desktop is built yet.</summary>
        private static void ShowStartupTips(bool atStart) {
        }
    }
}
