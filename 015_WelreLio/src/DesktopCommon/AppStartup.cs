/*
 * Runs the desktop application's startup sequence in one long async method. It first resolves
 * services into the partial class's shared members and wires event handlers. It then checks the
 * search index, the recorded version and any pending update, and may end startup early by calling
 * ExitApp and returning. With a splash window showing, it opens and upgrades the database, loads
 * the brains, installs error reporting, chooses which brain to activate, and starts sync and
 * indexing. Cloud sync for brains starts in a background task. Settings from the previous run are
 * copied into locals before they are overwritten, so later choices such as the welcome screen
 * depend on the earlier run.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Brains;
using WelreLio.Client.Storage;
using WelreLio.Client.Sync;
using WelreLio.Common;
using WelreLio.Common.Platform;
using WelreLio.DesktopCommon.Commands;
using WelreLio.DesktopCommon.Integration;
using WelreLio.Search;
using WelreLio.Sys;
using WelreLio.Sys.Utilities;

namespace WelreLio.DesktopCommon
{
    public partial class AppStartup : IAllowProProvider
    {
        /// <summary>
        /// Performs startup and returns once the main sequence is done; the cloud-sync task it
        /// starts near the end keeps running afterwards. onStarted may be null and is invoked after
        /// the welcome screen and background services have been started. Any exception that is not
        /// caught by one of the inner handlers goes to DesktopApp.HandleFatalError.
        /// </summary>
        public static async Task StartAsync(ServiceContainer container, IDependencyResolver resolver, Action onStarted)
        {
            // The entry assembly's version is placed between two fixed fragments to form the
            // banner text logged below.
            var versionBanner = string.Concat(Decrypt("ÈÒ\u00ADimMd|ME\u0012}%4%!3\u0013J'\u001D\rõäûõ\u0082", "ÅbsP³J8\u0092ñ"), $"{Assembly.GetEntryAssembly().GetName().Version}", Decrypt("\u009Eæ", ""));
            var bannerLine = new StringBuilder();
            // One fragment is appended for each character of versionBanner, so the length of the
            // rule follows the length of the banner.
            for (var i = 0; i < versionBanner.Length; i++)
            {
                bannerLine.Append(Decrypt("\u0004", ""));
            }

            AppLog.Info(StringFormatter.Format(Decrypt("\u0095¬§", "O'¸p3C'°ÔÀl") + bannerLine.ToString() + Decrypt("Ö", "ÁÕ\u0093±ä}Ua9ê¹") + versionBanner + Decrypt("D", "") + bannerLine.ToString() + Decrypt("\u0089", "¸ü\\q\r\u0012"), Array.Empty<object>()), 633);
            // These defaults stand until the real values are copied from settings further down,
            // which happens before any of them is read.
            var hasStartedBefore = false;
            var lastStartupCompleted = true;
            var welcomeDismissed = true;
            var launchCount = 0;
            SplashWindow splashWindow = null;
            var isFirstRun = false;
            try
            {
                // Every member assigned here is shared with the rest of the partial class and with
                // the event handlers subscribed below, so these assignments must come before any
                // other startup step.
                serviceContainer = container;
                nativeDesktopUtilities = resolver.Resolve<INativeDesktopUtilities>();
                platformPaths = resolver.Resolve<PlatformPaths>();
                errorReportingPolicy = resolver.Resolve<ErrorReportingPolicy>();
                integrationService = resolver.Resolve<IntegrationService>();
                settings = resolver.Resolve<DesktopSettings>();
                appDataStore = new AppDataStore(resolver.Resolve<PlatformInfo>().AppDataPath);
                clientLogic = resolver.Resolve<IClientLogic>();
                statusTracker = new StatusTracker();
                commandHistory = new CommandHistory();
                syncOrchestrator = resolver.Resolve<IClientSyncOrchestrator>();
                keyboardShortcuts = resolver.Resolve<KeyboardShortcuts>();
                windowRegistry = resolver.Resolve<WindowRegistry>();
                dialogService = resolver.Resolve<DialogService>();
                backupScheduler = new BackupScheduler();
                recentItems = new RecentItems();
                clipboardWatcher = new ClipboardWatcher();
                fileSync = resolver.Resolve<FileSyncService>();
                userInput = resolver.Resolve<UserInputService>();
                urlHandler = resolver.Resolve<UrlHandler>();
                notificationService = resolver.Resolve<NotificationService>();
                platformInfo = resolver.Resolve<PlatformInfo>();
                // The same handler receives both the opened and the closed events, so it has to
                // work out the current dialog state itself.
                dialogService.DialogOpened += OnDialogStateChanged;
                dialogService.DialogClosed += OnDialogStateChanged;
                syncOrchestrator.SyncStatusChanged += OnSyncStatusChanged;
                // Any exception while configuring or recovering the search index is caught below,
                // reported to the user, and ends startup.
                try
                {
                    searchService = resolver.Resolve<SearchService>();
                    searcher = resolver.Resolve<ISearcher>();
                    var searchConfiguration = resolver.Resolve<SearchConfiguration>();
                    searcher.Configure(searchConfiguration);
                    // Recovery is offered only when the searcher reports that it needs it. If the
                    // user picks the second button, startup continues with the index left as it
                    // is.
                    if (await searcher.NeedsRecoveryAsync())
                    {
                        var restoreButton = Localizer.GetText(Decrypt("ÎæîÕÇÁ\u0098ï¡¨½¯\u0085\u0095", ""), 0, false);
                        // AskQuestion returns the text of the chosen button, so the answer is
                        // compared with the localized restore label.
                        if (dialogService.AskQuestion(Localizer.GetText(Decrypt("", "ÏSÂÅn\u0007³'à\u0011)"), 0, false), Localizer.GetText(Decrypt("tJM)?z\u0018\r\u001B\u0002\u0002\u000EñÅýþÄÐ", "{r¦\u009CA/ÝJ\u0004\u0083ÓfO"), 1, false), new[] { restoreButton, Localizer.GetText(Decrypt("", "\u008A¡ô´¬'MúH:ø\u001D"), 0, false) }) == restoreButton)
                        {
                            // Backups are tried in the order returned, and the first one that
                            // restores successfully stops the loop; restoredBackup stays empty if
                            // none succeeds.
                            var backupPaths = await searcher.GetBackupPathsAsync(true);
                            var restoredBackup = "";
                            foreach (var path in backupPaths)
                            {
                                if (await searcher.TryRestoreBackupAsync(path))
                                {
                                    restoredBackup = path;
                                    break;
                                }
                            }

                            if (!string.IsNullOrEmpty(restoredBackup))
                            {
                                // The backup's file name must match the exact invariant-culture
                                // format. If it does not, ParseExact throws FormatException, which
                                // the catch below handles by showing an error and exiting.
                                var backupDate = DateTime.ParseExact(Path.GetFileName(restoredBackup), Decrypt("", " 2f*¢ÇCìGá\u001DÄÊ\u008B"), CultureInfo.InvariantCulture);
                                dialogService.ShowMessage(Localizer.GetText(Decrypt("KhghCNU\u0019w+(6\"3\r\u000C\u0019\u000Báù÷ý", "'\u0095Øp¦&L[Õ"), 0, false), string.Format(Localizer.GetText(Decrypt("\n+&/\u0002\r\u0014V6èéñãðÌÓØÈ\u00A0¾¶¾", "ûõ!4»:¢\u0016l"), 1, false), backupDate));
                            }
                            else
                            {
                                // When no backup could be restored, the user may delete the whole
                                // index directory instead. After deletion, ExitApp is called.
                                var deleteButton = Localizer.GetText(Decrypt("", "\u0097< ¦ùC\u0003\tÞ¶"), 0, false);
                                if (dialogService.AskQuestion(Localizer.GetText(Decrypt("¥\u0095\u009C\u009A\u008E*B|}E_|P_,<4*& \u000C\u001D\u0017çí", "G=xãÄñ\u0083"), 0, false), Localizer.GetText(Decrypt("Û×ÞÜÈï\u0081¡²¸\u009C¹\u0097\u009An~jddbJ[U%#", ""), 1, false), new[] { deleteButton, Localizer.GetText(Decrypt("", "6\u0091 skÔ"), 0, false) }) == deleteButton)
                                {
                                    var indexDirectory = await searcher.GetIndexDirectoryAsync();
                                    if (Directory.Exists(indexDirectory))
                                    {
                                        Directory.Delete(indexDirectory, true);
                                    }

                                    ExitApp(false, true, false, false, false);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logs the full exception, shows a message, and ends startup through ExitApp
                    // followed by return.
                    AppLog.Error(StringFormatter.Format(string.Concat(Decrypt("vVW))7z\u0015\u0007O\u001F\u0013íÿûøÌÎÔÐ\u009C°¯°ª¼\u008EÃÔ¾{ithkOBZ\u0001b", "Dü`\u008E2ãmâ\u0098ú+û"), $"{ex}"), Array.Empty<object>()), 708);
                    dialogService.ShowMessage(Localizer.GetText(Decrypt("ª\u0084\u008Fj~=\\@ACSY\u0010$\u001B7\t\u0013\u0007\u0014\u0010êðôÑñÂÈÌÞ°", "Ðpõ¸|\rÇÕÂäÕ\u0099õP\n¾I"), 0, false), Localizer.GetText(Decrypt("", ""), 1, false));
                    ExitApp(false, true, false, false, false);
                    return;
                }

                // TryParse leaves lastRunVersion null when the setting is missing or malformed,
                // and a null value skips the downgrade check.
                Version.TryParse(settings.LastRunVersion, out var lastRunVersion);
                var currentVersion = Assembly.GetEntryAssembly().GetName().Version;
                if (lastRunVersion != null && lastRunVersion > currentVersion)
                {
                    AppLog.Error(StringFormatter.Format(string.Concat(Decrypt("F~epJIPLV)#t2\u0011I\u001E\u0018\n¥ÿçûÓÜÆØÚêë\u009F°\u008EÇ\u0098\u0090\u008Ewb}w\0A\\ZQc'4,>F\t\u0015\u000Fãëñäû\u009F\u008C", "Q@Þ\u0096(Võ\u0085i1¿zv\u009A"), $"{lastRunVersion}", Decrypt("¬©ÆòìÖÅÜÔá", "ÑùãÒÁ\u009A\u0002"), $"{currentVersion}"), Array.Empty<object>()), 717);
                    dialogService.AskQuestion(Localizer.GetText(Decrypt("", ""), new[] { lastRunVersion.ToString() }), Localizer.GetText(Decrypt("´\u008Arh|;QJDXUJ+\u001B1)\u0011\0\u001F\u0019,àýæóÓÍË", "\u0004×½X¾´^\nF\u0015@\u0082\u0094ÒÁÈæ="), 1, new[] { currentVersion.ToString(), lastRunVersion.ToString() }), new[] { Localizer.GetText(Decrypt("åÛÁÈ¬¤ÿ\u0097\u0094", ""), 0, false) });
                    ExitApp(false, true, false, false, false);
                    return;
                }

                // The current version is recorded before the update check, and
                // PendingUpdateVersion is cleared at once, so the update prompt appears on one
                // start only.
                settings.LastRunVersion = AppVersion.ToString();
                var pendingUpdateVersion = settings.PendingUpdateVersion;
                settings.PendingUpdateVersion = null;
                if (pendingUpdateVersion != null && pendingUpdateVersion != currentVersion)
                {
                    AppLog.Error(StringFormatter.Format(string.Concat(Decrypt("cY@[W&-'3\u000E\u0006O\u0001\u001C÷«øìÓÓ\u008EÀÌ§«¥½»Æ\u008F\u0081\u008F#nx~yC_QU6i&2,\u0016\u0005\u001C\u0014¡ìêâøÇß×Ýà²¾º²Ã\u0098\u0094\u008Btf|a2\u0003fPKKf;1)\u0011\0\u001F\u0019^ðü÷ûÕÍË\u0096É«ñò", "R0¨öì\u0019û$\u0006kHE\u0019ü"), $"{pendingUpdateVersion}", Decrypt("qF.\u0001\tðìþã¾ÓÉÁÉ¨§¡ìý", "\u008C§/û\u009D"), $"{currentVersion}"), Array.Empty<object>()), 728);
                    var downloadButton = Localizer.GetText(Decrypt("\u0095¥¬\u008A\u009EÝ¹mgd~pPI", "£\u0002\u00AD}µ/"), 0, false);
                    if (dialogService.AskQuestion(Localizer.GetText(Decrypt("®\u0080\u008Bnz!P|MGW]\u0014(\u001B%8\u0002\u001E\u0014,\u0010ÈèãÍÇÛÃÞÑ«", "\u0006ÛFÃ5\u009B:"), 0, false), Localizer.GetText(Decrypt("ÀþáõÓ\u0086é×Ô¨®¶\u008D\u008F²\u009E\u0091\u009DpnFvnBYcY19871", "SA\u0099W"), 1, false), new[] { downloadButton, Localizer.GetText(Decrypt("", "\u001C}ý/õß"), 0, false) }) == downloadButton)
                    {
                        // Opening the download page and exiting are handed to the application
                        // thread. StartAsync returns right after handing them over, without
                        // waiting for them to run.
                        Xwt.Application.ExecuteOnApplicationThread(() =>
                        {
                            // The download address has a Mac-specific base and a base for other
                            // platforms; the pending version string is appended to either one.
                            if (PlatformInfo.IsMac)
                            {
                                DesktopApp.OpenUrl(Decrypt("ÄÇÎ±»õùò\u0090\u0083\u0097\u009Bsifx3GD_\u0016$(9;0\u000C\u000B\u0015U\u0012çî¹îÒÍÑÃÛúºî", "ªN°\u0003¹\tjH") + pendingUpdateVersion.ToString(), true);
                            }
                            else
                            {
                                DesktopApp.OpenUrl(Decrypt("ÄÇÎ±»õùò\u0090\u0083\u0097\u009Bsifx3GD_\u0016$(9;0\u000C\u000B\u0015U\u0008ïãðôÕÚ\u009DÂÎ¡\u00AD§¿Þ\u009EÒ", "óÃf\u008Eø\u0010!>4") + pendingUpdateVersion.ToString(), true);
                            }

                            ExitApp(false, true, false, false, false);
                        }, true);
                        return;
                    }
                }

                // A URL saved by an earlier run is passed to the URL handler for processing after
                // startup. It is not cleared here.
                if (settings.PendingUrl != null)
                {
                    urlHandler.StartupUrl = settings.PendingUrl;
                    AppLog.Warning(StringFormatter.Format(Decrypt("?ëëÿÿúÂ\u008DÃÔ°¢¹¹¹Å\u0088\u009A\u0088gjdxl\\\u000CGUa\u00134f 9", "zr0_A>x\u0017ýO:C-\u0084ñ"), new object[] { settings.PendingUrl }), 746);
                }

                // The OS version is stored on DesktopApp so that later logs and the compatibility
                // dialog can use it.
                DesktopApp.OsVersion = nativeDesktopUtilities.GetOsVersion();
                var osName = PlatformInfo.IsWindows ? Decrypt("", "\u0002µ<MX") : Decrypt("", "jJ\\ZàÚ{\u0006\u0017");
                AppLog.Info(StringFormatter.Format(osName + Decrypt("\u0015\u0011c", "É\u008FP\u008BkÃû÷ï") + DesktopApp.OsVersion, Array.Empty<object>()), 752);
                AppLog.Info(StringFormatter.Format(string.Concat(Decrypt("", "Ûè|)®"), $"{settings.DeveloperMode}"), Array.Empty<object>()), 753);
                // A compatibility warning only shows a message and logs; startup continues either
                // way.
                if (platformInfo.HasCompatibilityWarning)
                {
                    dialogService.ShowMessage(Localizer.GetText(Decrypt("", "¼fQ\u009E_"), 0, false), Localizer.GetText(Decrypt("", "·\u0080PQEÍ/Â"), 1, new[] { DesktopApp.OsVersion }));
                    AppLog.Warning(StringFormatter.Format(Decrypt("be\\W®¡¸³\u008A\u008D\u0084\u009F\u0096éàûòõÌÇÞÑ) ;25\u000C\u0007\u001E\u0011hcz}tOFYpÔÆÜÃÍôäàí\u0085\u0083î\u009A\u008C¦¸°¬III5Ozye}rf\t\u0011\u000F'*$2:\u008F", "") + DesktopApp.OsVersion + Decrypt("", ""), Array.Empty<object>()), 757);
                }

                if (PlatformInfo.IsWindows && nativeDesktopUtilities.IsRunningElevated())
                {
                    AppLog.Info(StringFormatter.Format(Decrypt("", ""), Array.Empty<object>()), 762);
                }

                // A data directory on a network path is only logged as a warning and does not stop
                // startup.
                var dataDirectory = GetDataDirectory();
                AppLog.Info(StringFormatter.Format(Decrypt("ôÂÛÏâ\u008B¢¶·\u008B\u009FÓ¾k{utjJ^J\0a", "") + dataDirectory, Array.Empty<object>()), 767);
                if (serviceContainer.Get<INativeClientUtilities>().IsNetworkPath(dataDirectory))
                {
                    AppLog.Warning(StringFormatter.Format(Decrypt("}t¯¦¹º", "|á§q\u0097§Ls") + dataDirectory + Decrypt("\"`c7z@XVY5-+v<\u0017K\u0013YòâãúèÆ\u008AÁÙË®íþñÈãÚÝÔ&Y|rQ\tYD\u001E\u000B\u0003\u0007z3-,90ÉÎÜÝåã\u008E\u009F\u0096éÀ", "#ÑU·\u007F{"), Array.Empty<object>()), 769);
                }

                // Registering the URL protocol and passing developer mode to native code happen
                // only on Windows.
                if (PlatformInfo.IsWindows)
                {
                    ShellIntegration.RegisterUrlProtocol();
                    nativeDesktopUtilities.SetDeveloperMode(settings.DeveloperMode);
                }

                // Shell integration is redone when it is pending, or when verification is on and
                // the native check finds it missing. File associations are also registered on the
                // first launch after an install.
                registerShellIntegration = settings.ShellIntegrationPending;
                if (settings.VerifyShellIntegration && nativeDesktopUtilities.IsShellIntegrationMissing())
                {
                    registerShellIntegration = true;
                }

                if (nativeDesktopUtilities.IsFirstLaunchAfterInstall() || registerShellIntegration)
                {
                    ShellIntegration.RegisterFileAssociations();
                    ShellIntegrationState.Current.Refresh();
                }

                // The values from the previous run are captured before HasStartedBefore and
                // LastStartupCompleted are overwritten. LastStartupCompleted goes back to true
                // only when the later timer fires, so a run that crashes before then leaves it
                // false, and the next start sees an incomplete previous startup.
                previousSessionState = settings.SessionState;
                hasStartedBefore = settings.HasStartedBefore;
                lastStartupCompleted = settings.LastStartupCompleted;
                welcomeDismissed = settings.WelcomeDismissed;
                launchCount = settings.LaunchCount;
                settings.HasStartedBefore = true;
                settings.LastStartupCompleted = false;
                AppLog.Info(StringFormatter.Format(Decrypt("OwsV^uQ^*\"3", "\u0013|r\u000CNQú"), Array.Empty<object>()), 796);
                // Whether a database upgrade is needed decides the splash title and is passed
                // negated as the splash window's last argument.
                var upgradeRequired = resolver.Resolve<DatabaseMaintenance>().IsUpgradeRequired();
                var splashTitle = upgradeRequired ? Localizer.GetText(Decrypt("", "ö¬\u0080è\u0011j"), 0, false) : Localizer.GetText(Decrypt("VpAKAR\u0012\u0002(>-+H$\u001A\u0012öàñû÷ßÅÝÝ", "\u0010Ëû:\u0095Ì^"), 0, false);
                splashWindow = new SplashWindow(SplashImage, settings.SplashBounds, true, splashTitle, !upgradeRequired);
                splashWindow.Show();
                AppLog.Info(StringFormatter.Format(Decrypt("×ÿóëÔÎÀÒ\u009C\u008E£¶ª¾\u0092\u0088¤\u009Aq~ ", "ó¸æðG>?4"), Array.Empty<object>()), 805);
                // Prepare runs before OpenDatabase. If the database cannot be opened, startup ends
                // through ExitApp.
                resolver.Resolve<DatabaseMaintenance>().Prepare();
                AppLog.Info(StringFormatter.Format(Decrypt("", "\u0087Èg[2\u00AD$s½î"), Array.Empty<object>()), 810);
                if (!clientLogic.OpenDatabase())
                {
                    ExitApp(false, true, false, false, false);
                    return;
                }

                // The brain count is read before the brains are loaded and is used later to decide
                // whether this is a first run, where zero brains counts as a first run.
                var brainCount = clientLogic.GetBrainCount();
                AppLog.Info(StringFormatter.Format(Decrypt("", "øÚívJ+â"), Array.Empty<object>()), 819);
                clientLogic.LoadBrains();
                // The upgrade runs on a thread-pool thread and is awaited. Its exceptions are only
                // logged, so startup continues even if the upgrade fails.
                await Task.Run(() =>
                {
                    AppLog.Info(StringFormatter.Format(Decrypt("", "\u007F\u00ADüí(U:"), Array.Empty<object>()), 826);
                    try
                    {
                        resolver.Resolve<DatabaseMaintenance>().Upgrade();
                    }
                    catch (Exception ex)
                    {
                        AppLog.Error(StringFormatter.Format(string.Concat(Decrypt("", "%RÖi$\u009B"), $"{ex}"), Array.Empty<object>()), 830);
                    }
                });
                AppLog.Info(StringFormatter.Format(Decrypt("àÜ¦µ«¦´\u00A0\u0086\u0098\u009DnsLg}JDB", "\u008CLéïÀ¯\u0001Ó~"), Array.Empty<object>()), 834);
                clientLogic.InitializeBrains();
                AppLog.Info(StringFormatter.Format(Decrypt("ÞËÆßØ®£\u0083´²\u0082\u008D\u0094\u008A.N`|hJK]QE#", "æ©ù\u0013\u0005"), Array.Empty<object>()), 837);
                DesktopServices.Initialize();
                AppLog.Info(StringFormatter.Format(Decrypt("u\\4\u0005/1\u001E\u0011\u000B\u0018\u0016;çùõßËÛÕÔÊª¾º¿\u0092", "+q%p\u0090¯¿"), Array.Empty<object>()), 840);
                // When some brain paths are missing, the splash is dismissed so the dialogs that
                // follow can be seen.
                var missingBrainPaths = clientLogic.GetMissingBrainPaths();
                if (missingBrainPaths.Count > 0)
                {
                    AppLog.Info(StringFormatter.Format(string.Concat(Decrypt("", ""), $"{missingBrainPaths.Count}", Decrypt("\u009C¡«µ", "")), Array.Empty<object>()), 844);
                    splashWindow.Dismiss();
                    // Only when every known brain is missing is the user asked to relocate the
                    // data directory or quit. For example, 2 missing out of 2 gives the prompt,
                    // while 1 missing out of 3 only lists the missing path.
                    if (missingBrainPaths.Count == clientLogic.KnownBrainPaths.Count)
                    {
                        AppLog.Error(StringFormatter.Format(Decrypt("\u000F\u0010y\u0006\u000E\u0002\u0010\u000F£éùýüÍ\u008DÇÎ¯¤±¥§ßÌ°\u0095wety9Q\u000CUS/,o73\u001DK\u0004\u0018ìîêµþÑËØÖ\u0092¢¯ô½\u008B\u0085\u0095×\u0097h-o+_\u0007\u0010vM.%==A\u001C\u0007\u0013]ñø÷ë\u0080ÓÁ\u0095Ï¦¦´»«Æ\u0099\u009C\u009E#HcyvH^\u0014W-*1#7\n\u0002]T¯", "\u0087Íz{¥d\u0091¤#´"), new object[] { GetDataDirectory() }), 851);
                        var answer = dialogService.AskQuestion(Localizer.GetText(Decrypt("àÛÑÞÐ¶\u008A¼¶\u0085\u008D\u009Dµ\u0095`ox4uA[ZX", "1ÐD\\k\u009A\u0019÷Ê¾{G"), 0, false), Localizer.GetText(Decrypt("9ðèùùíãÃßÞ¤º\u008C¾¸\u0087\u0080Ü¼o|fdxbD^]%5\u0003</\u0010\u0003\u001F\u001F", "ò\u0087ú\u0006ÙÖE"), new[] { GetDataDirectory() }), new[] { Localizer.GetText(Decrypt("", "\u0093â\rÓKút\r\u009B"), 0, false), Localizer.GetText(Decrypt("", "ñ\u0001×dvr+\u00AD"), 0, false) });
                        if (answer == Localizer.GetText(Decrypt("ÏæúËÇÃñÑ©¨¶¨¢\u0080\u008A\u0095\u0096+_vvDK[tO%\"<*&\u0008\u0002\u0011\u0019ñ", "ÕÈ×\u0017ìÀ\u007F¦Øº"), 0, false))
                        {
                            var folderDialog = new Xwt.SelectFolderDialog(Localizer.GetText(Decrypt("rT%'=>N7\u001C\u0010\u001AæøôöüÃÞ\u009Aè§¥µ´ª§\u009E\u0092\u0093lzVxrAIA~()#9:0\u0002\u0006\u0015å", ""), 0, false));
                            // Cancelling the folder dialog returns from StartAsync without calling
                            // ExitApp, so the remaining startup steps do not run.
                            if (!folderDialog.Run(BrainWindows.MainWindow))
                            {
                                return;
                            }

                            await ChangeDataDirectoryAsync(folderDialog.Folder, true);
                        }
                        else if (answer == Localizer.GetText(Decrypt("lYP)*<=N&\u001E\u0005\u0010êéðìöÉÃ\u009Aê·\u00A0¤", "H\u0008\u0007×T\\"), 0, false))
                        {
                            ExitApp(true, true, true, true, false);
                        }
                    }
                    else
                    {
                        AppLog.Error(StringFormatter.Format(Decrypt("lm\u0016[-'7*@\u0004\u0006\u0010\u001FèªâíòËÌÆÂøé«ç£Å\u0083\u0086\u008E\"fv7e\u0014Q\u0013X3)&8}\0\tR\u001Féëëæ¼ÂØÔ\u0098Ò¯¾§²\u008C\u008EÐ\u0098\u008C&c{o\u0002_Q[W!b", ""), new object[] { missingBrainPaths.Count, clientLogic.KnownBrainPaths.Count }), 865);
                        dialogService.ShowMessage(Localizer.GetText(Decrypt("", "\u0094\u008D\u0082$~jÐqòãÜ¼Sí"), 0, false), Localizer.GetText(Decrypt("", ""), new[] { string.Join(Decrypt("\u0017\t\u000B", "âa\"¶aå\tÄ-ñë·\u000B"), missingBrainPaths) }), new[] { Localizer.GetText(Decrypt("²\u008Ctbf5aF^CW+96", "Sñ-\u0085É^\u0095\u001Bý"), 0, false) });
                    }
                }

                AppLog.Info(StringFormatter.Format(Decrypt("aA_I-*>0\u001A\u0002,\u0007\u001Dêä×ñóÃàÛÕ«½¿¥", "Fdï\u008D\u0095ÊE©bÀ@ç."), Array.Empty<object>()), 870);
                // The resolved FileWatcherService instance is discarded, so that call is made only
                // for whatever resolving the service sets up.
                resolver.Resolve<INativeClientUtilities>().RegisterDataDirectory(GetDataDirectory());
                resolver.Resolve<FileWatcherService>();
                InitializeCommands();
                AppLog.Info(StringFormatter.Format(Decrypt("ÌèãìÄÏÇø´¦«º¸\u0080©\u009B\u0097`zvPtHNA", ""), Array.Empty<object>()), 878);
                // Failing to delete the legacy temporary directory is logged as a warning and does
                // not stop startup.
                CleanupTemporaryFiles();
                var legacyTempDirectory = platformPaths.GetLegacyTempDirectory();
                if (Directory.Exists(legacyTempDirectory))
                {
                    AppLog.Info(StringFormatter.Format(Decrypt("ÖüÌÂÚÜÒ¤ê¥½²\u0096Í\u0092\u0094ontj?", "") + legacyTempDirectory, Array.Empty<object>()), 884);
                    try
                    {
                        Directory.Delete(legacyTempDirectory, true);
                    }
                    catch (Exception ex)
                    {
                        AppLog.Warning(StringFormatter.Format(string.Concat(Decrypt("bVVY3>871F\u001A\u001C\u0012îì°óûÉÉÇÓ¯¯ï¢¸\u0089\u009BÒ\u009DhzjuiKYK\u0019\u001B", ""), legacyTempDirectory, Decrypt("É¡\u0082", "ºônv\u00ADý\u0010\u008Ed"), $"{ex}"), Array.Empty<object>()), 888);
                    }
                }

                AppLog.Info(StringFormatter.Format(Decrypt("Iljv>lBZN", "n¸2¨×"), Array.Empty<object>()), 892);
                // The reporter's modes are set from developer mode and the reporting policy before
                // Enabled is switched on and the crash handler is installed.
                Ixlerio.ErrorReporter.IsProduction = !settings.DeveloperMode;
                Ixlerio.ErrorReporter.SendReports = errorReportingPolicy.ShouldSendReports();
                Ixlerio.ErrorReporter.ShowExceptions = errorReportingPolicy.ShouldShowExceptions();
                Ixlerio.ErrorReporter.Enabled = true;
                Ixlerio.CrashHandler.Instance.Install();
                // Because && binds tighter than ||, slowPlatform is true when MacOsVersionIndex is
                // 0 to 7, or on Linux when LinuxVersionIndex is 0 to 7; -1 falls outside both. For
                // example, index 5 gives 5000 ms for both delays, and any other case gives 200 ms
                // and 3500 ms.
                var slowPlatform = MacOsVersionIndex < 8 && MacOsVersionIndex > -1 || IsLinux && LinuxVersionIndex < 8 && LinuxVersionIndex > -1;
                var initialDelay = slowPlatform ? 5000 : 200;
                var splashCloseDelay = slowPlatform ? 5000 : 3500;
                var brainStorage = resolver.Resolve<BrainStorage>();
                AppLog.Info(StringFormatter.Format(Decrypt("ZJDU{P4?!+\u0016\u000C\u00145\u000Cäåýé", "úÆpé\u0015=]_+¥"), Array.Empty<object>()), 904);
                // Pending brain upgrades run on a background thread, and that work takes the place
                // of the initial delay; the delay is used only when there is nothing to upgrade.
                var pendingUpgrades = clientLogic.GetPendingUpgrades();
                if (pendingUpgrades.Count > 0)
                {
                    AppLog.Info(StringFormatter.Format(string.Concat(Decrypt("\u0002$*73'\u0004\0\u000Bõ÷úðøáØÐÑÑµíùû\u0081\u0086\u0085\u0099\u008A<-", "ð\u0089Ûê%'k_\u001D5ýJ"), $"{pendingUpgrades.Count}"), Array.Empty<object>()), 907);
                    await Task.Run(() =>
                    {
                        clientLogic.RunUpgrades(pendingUpgrades, brainStorage);
                    });
                }
                else
                {
                    await Task.Delay(initialDelay);
                }

                // After splashCloseDelay, the splash is dismissed. If another instance was
                // detected, the user is told, a page is opened with the current major version
                // appended, and the app exits. Each callback here returns false.
                DesktopApp.Timeout(splashCloseDelay, () =>
                {
                    splashWindow.Dismiss();
                    if (anotherInstanceRunning)
                    {
                        dialogService.ShowMessage(Localizer.GetText(Decrypt("t%4=4;\u0006D3\u001D\u000BçÈìëËÛÕÓ", "tá¹)1®(ÆFY"), 0, false), Localizer.GetText(Decrypt("|]L5,3>L+\u0015\u0003\u001FÀôãóÓÍË", "ì¶k\"ñÔiÎ"), 1, false), new[] { Localizer.GetText(Decrypt("ÂòúáóÍ\u0084þó", ""), 0, false) });
                        DesktopApp.OpenUrl(string.Concat(Decrypt("", "\u0003Æþ1\u0088G"), $"{currentVersion.Major}"), true);
                        ExitApp(false, true, false, true, false);
                    }

                    return false;
                });
                AppLog.Info(StringFormatter.Format(Decrypt("", "") + GetDataDirectory() + Decrypt("Z", "í©dx§\\\u009A¡:4"), Array.Empty<object>()), 927);
                try
                {
                    // Opening the access-check file for read and write and closing it at once
                    // tests write access to the data directory. The test runs only when the file
                    // exists.
                    var accessCheckPath = Path.Combine(GetDataDirectory(), DataFiles.AccessCheckFileName);
                    if (File.Exists(accessCheckPath))
                    {
                        using (File.Open(accessCheckPath, FileMode.Open, FileAccess.ReadWrite))
                        {
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An access failure shows a message chosen by platform and then calls
                    // Xwt.Application.Exit directly instead of ExitApp.
                    AppLog.Error(StringFormatter.Format(string.Concat(Decrypt("", ""), GetDataDirectory(), Decrypt("", "\u0097\u000E\n*\t"), $"{ex}"), Array.Empty<object>()), 937);
                    var noAccessMessage = PlatformInfo.IsMac ? Decrypt("\u0015%,\n\u001E]<àáãóùðÄóÚ£¢½¦\u009E\u0091\u008B\u0098\u0096sAayxFX|Y\\", "ÇÑðÅð\u000E") : Decrypt("", "\u0089×Á¾¯q¥Ø");
                    dialogService.ShowMessage(Localizer.GetText(Decrypt("»t\u007F{i\u000ClBEQ7\u0018:.\r\r", "\u0089çHE¿Í\u0090D|<"), 0, false), Localizer.GetText(noAccessMessage, new[] { GetDataDirectory() }));
                    Xwt.Application.Exit();
                    return;
                }

                // A run counts as a first run when no brains existed when the database opened, or
                // when the first-run flag was never set.
                isFirstRun = brainCount == 0 || !settings.FirstRunCompleted;
                AppLog.Info(StringFormatter.Format(string.Concat(Decrypt("", ""), $"{isFirstRun}"), Array.Empty<object>()), 945);
                // The main window is preloaded except on Linux and on a first run. On a first run
                // it is shown after 100 ms, unless it has already been closed.
                if (!IsLinux && !isFirstRun)
                {
                    PreloadMainWindow(null, false);
                }

                if (isFirstRun)
                {
                    DesktopApp.Timeout(100, () =>
                    {
                        splashWindow.Dismiss();
                        if (!DockManager.MainWindowClosed)
                        {
                            ShowMainWindow(true);
                        }

                        return false;
                    });
                }

                // SingleOrDefault throws if two brains share the stored ID. The stored ID is reset
                // when no brain with that ID was left open.
                if (clientLogic.Brains.SingleOrDefault(brain => brain.Id == settings.LastActiveBrainId && brain.WasOpen) == null)
                {
                    settings.LastActiveBrainId = BrainInfo.NoBrainId;
                }

                // When there is no active brain, an open brain is chosen by its window state:
                // maximized first, then normal, then minimized, then any open brain. If no brain
                // was open, the ID stays NoBrainId.
                if (settings.LastActiveBrainId == BrainInfo.NoBrainId)
                {
                    var openBrains = clientLogic.Brains.Where(brain => brain.WasOpen).ToList();
                    var brainToActivate = openBrains.FirstOrDefault(brain => GetWindowState(brain) == WindowPlacement.WindowState.Maximized);
                    if (brainToActivate == null)
                    {
                        brainToActivate = openBrains.FirstOrDefault(brain => GetWindowState(brain) == WindowPlacement.WindowState.Normal);
                    }

                    if (brainToActivate == null)
                    {
                        brainToActivate = openBrains.FirstOrDefault(brain => GetWindowState(brain) == WindowPlacement.WindowState.Minimized);
                    }

                    if (brainToActivate == null)
                    {
                        brainToActivate = openBrains.FirstOrDefault();
                    }

                    if (brainToActivate != null)
                    {
                        settings.LastActiveBrainId = brainToActivate.Id;
                    }
                }

                AppLog.Info(StringFormatter.Format(Decrypt("\u009B³\u008F\u0088\u009A\u008FPs\u007F{PTN\\^1=\"6*\n\u001ES3ïáûÿüÈÂÈÜ", "`*»\u0092"), Array.Empty<object>()), 989);
                // The first lambda reads syncEnabled each time it is called, so later changes to
                // that member take effect. The second lambda opens the given brain on the
                // application thread and then dispatches a refresh command.
                resolver.Resolve<IClientSyncOrchestrator>().Start(() => syncEnabled, brainId =>
                {
                    Xwt.Application.ExecuteOnApplicationThread(() =>
                    {
                        BrainWindows.OpenBrain(brainId, null, out BrainView brainView);
                        DesktopServices.Get<CommandDispatcher>().Execute(new CommandRequest(CommandId.RefreshBrain));
                    }, true);
                });
                searchIndexer = resolver.Resolve<SearchIndexer>();
                searchIndexer.Start();
                // activeBrainId is read later by the background sync task to decide which cloud
                // brain gets focus.
                activeBrainId = settings.LastActiveBrainId;
                PreferenceSettings.PreferenceChanged += OnPreferenceChanged;
                // Because && binds tighter than ||, this means: the previous startup began but
                // never completed, or the welcome was not dismissed and fewer than 5 launches are
                // recorded. For example, launchCount 3 with the welcome not dismissed shows it;
                // launchCount 5 shows it only after an incomplete startup.
                var showWelcome = hasStartedBefore && !lastStartupCompleted || !welcomeDismissed && launchCount < 5;
                AppLog.Info(StringFormatter.Format(string.Concat(new[] { Decrypt("]7- 2%\r\u001B\u0013\u001Eðîö£\u0080", "iwmïZ\\)Rß\u0019\u0083üàã1Q"), $"{showWelcome}", Decrypt("â¨\u00A0§²\u008C\u008F\u0092\u008Ekf~@\u007FV~FT/!!1g", "\u008B\u0002ÊjW-m"), $"{hasStartedBefore}", Decrypt("Ë\u0093\u0089qdfu|PB]W\u00132<#5\u0015\u000F\u00155\u0016èäùúÎýÙÚÛÿì", "(Ï»8\u0012ìU"), $"{lastStartupCompleted}", Decrypt("4wCZDrF,8\u0004;\u0012&\0\u0004\u0010åç¨", ""), $"{welcomeDismissed}", Decrypt("ñ´¾\u0095\u0099¦\u008Em^xuzuHWT,-#m", "Üp\u008FôßÃº0Î"), $"{launchCount}" }), Array.Empty<object>()), 1004);
                // The splash is dismissed before the welcome screen so the two do not overlap.
                if (showWelcome)
                {
                    splashWindow.Dismiss();
                }

                WelcomeScreen.ShowIfNeeded(showWelcome, isFirstRun);
                StartBackgroundServices();
                // Startup is marked complete only after StartupCompletedDelay, so a crash within
                // that time is seen by the next run.
                DesktopApp.Timeout(StartupCompletedDelay, () =>
                {
                    settings.LastStartupCompleted = true;
                    return false;
                });
                // The notification check runs off the UI thread, and EnableExceptionLogging makes
                // sure a fault in that task is logged.
                TaskUtilities.EnableExceptionLogging(Task.Run(() =>
                {
                    NotificationChecker.CheckForNotificationMessage();
                }));
                if (onStarted != null)
                {
                    onStarted.Invoke();
                }

                Appearance.AppearanceChanged += OnAppearanceChanged;
                // This task blocks a pool thread for 10 seconds and then enables sync and
                // registers the account provider. It then starts sync for each brain with a
                // non-empty CloudId. The active brain is focused if it is a cloud brain; otherwise
                // the first cloud brain is. Exactly one brain is started with isActive true.
                TaskUtilities.EnableExceptionLogging(Task.Run(() =>
                {
                    Thread.Sleep(TimeSpan.FromSeconds(10d));
                    syncService = resolver.Resolve<SyncService>();
                    syncService.SetEnabled(true);
                    var accountService = resolver.Resolve<AccountService>();
                    accountService.RegisterAccountsProvider(new AccountService.GetAccountsInUse(ProvideAccountsInUse));
                    accountService.AccountsChanged += OnAccountsChanged;
                    var cloudBrains = clientLogic.Brains.Where(brain => brain.CloudId != Guid.Empty).ToList();
                    if (cloudBrains.Count > 0)
                    {
                        var brainToFocusId = activeBrainId;
                        if (!cloudBrains.Any(brain => brain.Id == activeBrainId))
                        {
                            brainToFocusId = cloudBrains[0].Id;
                        }

                        foreach (var brain in cloudBrains)
                        {
                            var isActive = brain.Id == brainToFocusId;
                            StartBrainSync(brain, false, isActive);
                        }
                    }
                }));
                // startupCompleted is set without waiting for the background sync task. The
                // preloader is created and disposed straight away.
                startupCompleted = true;
                var preloader = new StartupPreloader(PreloadSettings.Default, null);
                preloader.Dispose();
                AppLog.Info(StringFormatter.Format(Decrypt("", "½ò{f\u001C\u001B"), Array.Empty<object>()), 1063);
            }
            catch (Exception e)
            {
                // Any exception that escapes the steps above is passed to the fatal-error handler.
                DesktopApp.HandleFatalError(Decrypt("(öèâã", ""), e, true);
            }
        }
    }
}
