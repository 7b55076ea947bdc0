/*
 * Runs the desktop client's asynchronous startup sequence, from a logged banner to a running UI
 * with sync, search and chat providers. StartAsync pulls every service from the resolver into the
 * class's shared fields, then checks the search index, version history and data folder, opens the
 * databases and brains, shows a splash window, and decides between the last brain and the start
 * screen. Several settings flags are read before they are overwritten, so the next launch can tell
 * whether this one finished. Work that can wait, such as the database warm-up, imports, the local
 * server and account tracking, runs on background tasks or timeouts. Any exception that escapes is
 * passed to UiHelper.ReportException.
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
using WelreLio.Client.Chat;
using WelreLio.Client.ClientSync;
using WelreLio.Client.Data;
using WelreLio.Client.Notifications;
using WelreLio.Client.Sync;
using WelreLio.Core;
using WelreLio.Core.Chat;
using WelreLio.Core.Logging;
using WelreLio.Core.Storage;
using WelreLio.Desktop.Commands;
using WelreLio.Desktop.Hosting;
using WelreLio.Search;
using WelreLio.Sys;
using WelreLio.Sys.Text;
using TaskHelper = WelreLio.TaskLogging;

namespace WelreLio.Desktop {
    public partial class DesktopApp : IAllowProProvider {
        public static async Task StartAsync(IPlatformServices platform, IDependencyResolver resolver, Action onStarted) {
            // The banner is built from the entry assembly's version. It is logged framed between
            // two border lines.
            var banner = string.Concat(DecodeText("NT/êìÒåÿÌÂ\u0093þ¤»¤¢²\u0094Ë¤\u009Cs{fys\u0004", ""), $"{Assembly.GetEntryAssembly().GetName().Version}", DecodeText("<\0", ""));
            var border = new StringBuilder();
            bool showStartScreen;
            // One border unit is appended per banner character, so each border line is exactly as
            // long as the banner it frames.
            for (var i = 0; i < banner.Length; i++) {
                border.Append(DecodeText("*", "Ðq\u008D9:ò÷§e"));
            }
            Log.Info(StringFormatter.Format(DecodeText("¼·Î", "") + border.ToString() + DecodeText("\u008F", "~øAÌ)") + banner + DecodeText("ñ", "+°~¡á\u0082ì") + border.ToString() + DecodeText("Ï", "3ÌäàO#aGv'¶»Pa8Ü")));
            // These locals hold the previous run's flags, read further down. The defaults only
            // apply if startup fails before the flags are read.
            var wasRunning = false;
            var startupCompleted = true;
            var welcomeShown = true;
            var launchCount = 0;
            SplashWindow splash = null;
            showStartScreen = false;
            try {
                // The shared fields are filled before any event is hooked or any dialog is shown,
                // because the handlers and later steps read them.
                platformServices = platform;
                desktopUtilities = resolver.Resolve<INativeDesktopUtilities>();
                fileLocations = resolver.Resolve<FileLocations>();
                credentials = resolver.Resolve<CredentialStore>();
                desktopServices = resolver.Resolve<DesktopServiceHost>();
                settings = resolver.Resolve<AppSettings>();
                appPaths = new AppPaths(resolver.Resolve<AppEnvironment>().DataFolder);
                clientLogic = resolver.Resolve<IClientLogic>();
                selectionHistory = new SelectionHistory();
                clipboardManager = new ClipboardManager();
                syncOrchestrator = resolver.Resolve<IClientSyncOrchestrator>();
                notificationService = resolver.Resolve<NotificationService>();
                updateChecker = resolver.Resolve<UpdateChecker>();
                dialogs = resolver.Resolve<DialogService>();
                keyboardState = new KeyboardState();
                thumbnailCache = new ThumbnailCache();
                recentFiles = new RecentFileList();
                licenseService = resolver.Resolve<LicenseService>();
                attachmentService = resolver.Resolve<AttachmentService>();
                errorReporter = resolver.Resolve<ErrorReporter>();
                reminderService = resolver.Resolve<ReminderService>();
                appEnvironment = resolver.Resolve<AppEnvironment>();
                // Both dialog events share one handler, so opening and closing a dialog both
                // report a change of dialog state.
                dialogs.DialogOpened += OnDialogStateChanged;
                dialogs.DialogClosed += OnDialogStateChanged;
                syncOrchestrator.SyncStatusChanged += OnSyncStatusChanged;
                // Any exception from index setup, checking or repair lands in the catch below. The
                // catch shows a message and exits instead of continuing without search.
                try {
                    searchIndexManager = resolver.Resolve<SearchIndexManager>();
                    searcher = resolver.Resolve<ISearcher>();
                    var indexStore = resolver.Resolve<SearchIndexStore>();
                    // The searcher must be given its index store before the damage check can run.
                    searcher.Initialize(indexStore);
                    if (await searcher.IsIndexDamagedAsync()) {
                        var restoreButton = Localization.GetText(DecodeText("", "I\u0006Ø£Áð"), 0, false);
                        // Ask returns the text of the chosen button, so the answer is matched
                        // against the localized restore label. If the user declines, startup
                        // carries on with the index as it is.
                        if (dialogs.Ask(Localization.GetText(DecodeText("", ""), 0, false), Localization.GetText(DecodeText("", "'}º¯íoJÈ\n"), 1, false), new[] { restoreButton, Localization.GetText(DecodeText("µ\u008Bry{u\u000CjQY]  ", "\u0082AÒa\u0006ô"), 0, false) }) == restoreButton) {
                            var backupPaths = await searcher.GetBackupPathsAsync(true);
                            var restoredPath = "";
                            // Backups are tried in the order GetBackupPathsAsync returns them, and
                            // the first one that restores wins. If none succeeds, restoredPath
                            // stays empty.
                            foreach (var path in backupPaths) {
                                if (await searcher.TryRestoreBackupAsync(path)) {
                                    restoredPath = path;
                                    break;
                                }
                            }
                            if (!string.IsNullOrEmpty(restoredPath)) {
                                // The restore date is taken from the backup's file name using an
                                // exact invariant-culture format, then shown to the user.
                                var backupDate = DateTime.ParseExact(Path.GetFileName(restoredPath), DecodeText("âÛÐÉ\u009Aó\u0088á·¾Ì\u00A0§Û\u0090h", "ÄÏê\u001Cî\u0093"), CultureInfo.InvariantCulture);
                                dialogs.ShowMessage(Localization.GetText(DecodeText("çÔËÌ§ª±õ«\u0087\u0094\u0092\u0086ThwtTLBRZ", "°Ðo¹G%NRRc÷"), 0, false), string.Format(Localization.GetText(DecodeText("¸\u0099wxs~E\tg[X&2\u0003=<\t\u001B\u0011\tçí", "\u001B\u009AÁ~\u0084±"), 1, false), backupDate));
                            } else {
                                var rebuildButton = Localization.GetText(DecodeText("", "?!¸\u0004´ÊÀ¨»"), 0, false);
                                if (dialogs.Ask(Localization.GetText(DecodeText("\u008C¢¥±\u0097Âº\u0094flhE{FCE_31\t74\u0008\u000E\u0016", "oÀ y["), 0, false), Localization.GetText(DecodeText("Ìâåñ×\u0082úÔ¥\u00AD·\u0084¸\u0087\u0084\u0084\u009CsqIwtHNV", ""), 1, false), new[] { rebuildButton, Localization.GetText(DecodeText("9÷ýäøð\u008BåÔÔ®ºª", "UÔA\u0010Vu\u0015w\u0095¢ÃÔÉk1\u0083á"), 0, false) }) == rebuildButton) {
                                    var indexFolder = await searcher.GetIndexFolderAsync();
                                    // The index folder is deleted only if it exists, and the app
                                    // then exits. If the user declines the rebuild, startup
                                    // continues.
                                    if (Directory.Exists(indexFolder)) {
                                        Directory.Delete(indexFolder, true);
                                    }
                                    ExitApplication(false, true, false, false, false);
                                }
                            }
                        }
                    }
                } catch (Exception ex) {
                    Log.Error(StringFormatter.Format(string.Concat(DecodeText("`L]W'-p#1E\u0005\u001D\u0013õáîúôÞÎ\u0092Ê¥¦¼¶´ÍÊ´\u0080cb~auLD\u000B\u0018", ""), $"{ex}")));
                    dialogs.ShowMessage(Localization.GetText(DecodeText("\u009D\u00AD\u0094\u0082\u0086ÕEkxtzBy[r, $>?\t\u0005\t\u001FÈæëóåÁÙ", "µ¬P&@\u009CKÛhùYµÆ"), 0, false), Localization.GetText(DecodeText("ÀþáõÓ\u0086é×Ô¨®¶\u008D\u008F®\u0080\u009C\u0088mj~pZBg[X&24*", "G»v\u000C¦"), 1, false));
                    ExitApplication(false, true, false, false, false);
                    return;
                }
                // If the stored value does not parse, lastRunVersion stays null and the downgrade
                // check is skipped.
                Version.TryParse(settings.LastRunVersion, out var lastRunVersion);
                var currentVersion = Assembly.GetEntryAssembly().GetName().Version;
                // Running an older build over data last used by a newer one is refused. For
                // example, a last run of 3.2 with a current build of 3.1 shows the dialog and
                // exits.
                if (lastRunVersion != null && lastRunVersion > currentVersion) {
                    Log.Error(StringFormatter.Format(string.Concat(DecodeText("", ""), $"{lastRunVersion}", DecodeText("", "[1TÞ\u0089\u0013¹½"), $"{currentVersion}")));
                    dialogs.Ask(Localization.GetText(DecodeText("¿p{\u007Fe0hE]S,=\"\08\u0016\u0018\u001B\u0016îÕëäéÊØÔÜ", "KC\u0001k,\u0099Yo"), new[] { lastRunVersion.ToString() }), Localization.GetText(DecodeText("\u008C¢¥±\u0097Â¾\u0093l`}bssIAI('!\u00048\u0015\u001E\u001B\u000Båã", "¹´\u009AÀr*3¸"), 1, new[] { currentVersion.ToString(), lastRunVersion.ToString() }), new[] { Localization.GetText(DecodeText("", "üµMb¸¥nR\u001F\u001Ai"), 0, false) });
                    ExitApplication(false, true, false, false, false);
                    return;
                }
                // The last-run version is written only after the downgrade check. This way a
                // refused launch leaves the stored newer version in place.
                settings.LastRunVersion = AppVersion.ToString();
                var previousVersion = settings.PreviousVersion;
                // PreviousVersion is cleared as soon as it is read, so the reinstall prompt
                // appears on one launch only, whatever the user answers.
                settings.PreviousVersion = null;
                if (previousVersion != null && previousVersion != currentVersion) {
                    Log.Error(StringFormatter.Format(string.Concat(DecodeText("", ""), $"{previousVersion}", DecodeText("", "'\u000FÙ½"), $"{currentVersion}")));
                    var reinstallButton = Localization.GetText(DecodeText("", "\u00ADd\u001A¶Ð>¤ú¡\u0083C"), 0, false);
                    if (dialogs.Ask(Localization.GetText(DecodeText("\u0012,\u0017\u0003\u0001TÇéæúøÀÿÝì°£¯¡¹·\u0085¿\u009DwQkgoJE_", ""), 0, false), Localization.GetText(DecodeText("ÁùàöÒ\u0089èÔÕ¯¯µ\u008C°³\u009D\u0090\u009AwoEwQCZb^0:980", "vró§"), 1, false), new[] { reinstallButton, Localization.GetText(DecodeText("GygnNF\u0001u\\*(75", ""), 0, false) }) == reinstallButton) {
                        // Opening the link and exiting are marshalled onto the application thread.
                        // The return stops the rest of startup while that happens.
                        Xwt.Application.ExecuteOnApplicationThread(() => {
                            if (AppEnvironment.IsWindows) {
                                UiHelper.OpenLink(DecodeText("", "") + previousVersion.ToString(), true);
                            } else {
                                UiHelper.OpenLink(DecodeText("ÍØÇÊ²òàù©\u008C\u008E\u0090\u008B`aa8~KF\u001D]/0 93\u0002\u000E\\\u000F\u0016èéûìÑ\u0084ÅÇÚ¤¸¶å\u0097Õ", "\u0093²B\u001DÇ\u000Ch?") + previousVersion.ToString(), true);
                            }
                            ExitApplication(false, true, false, false, false);
                        }, true);
                        return;
                    }
                }
                // A pending error text from settings is handed to the error reporter and logged as
                // a warning. It is not cleared here.
                if (settings.PendingErrorText != null) {
                    errorReporter.LastErrorText = settings.PendingErrorText;
                    Log.Warn(StringFormatter.Format(DecodeText("æÄÒÔ¦\u00AD«öª\u008B\u0099\u0099\u0090oo/rtVNQM/57u(\u000CJ*\u0003OûÐ", ""), settings.PendingErrorText));
                }
                UiHelper.VersionText = desktopUtilities.GetVersionString();
                var edition = AppEnvironment.IsProEdition ? DecodeText("FqqBBCH", "\u008AKrÈu\u000B,8") : DecodeText("ÅÎÕò\u0097", "\u0093Ï\u0099«Ëî©");
                Log.Info(StringFormatter.Format(edition + DecodeText("µ±\u0083", "5%Äv") + UiHelper.VersionText));
                Log.Info(StringFormatter.Format(string.Concat(DecodeText("", "ä¹Uk¬"), $"{settings.ConnectAutomatically}")));
                // An expired build only shows a message and logs a warning; startup continues.
                if (appEnvironment.IsExpired) {
                    dialogs.ShowMessage(Localization.GetText(DecodeText("ü²µ¡§ò¶\u0084\u0082\u008DpwaghFN~HZ4, 2\u000C\u000E#\u000E\rñéþ", "Sô\u009FÑ»/Ûþ"), 0, false), Localization.GetText(DecodeText("LbeqW\u0002fT2=?&2\u0016\u001F\u0017\u001DÏ÷ëçý×Ãßßì¿¾\u00A0¾\u008F", ""), 1, new[] { UiHelper.VersionText }));
                    Log.Warn(StringFormatter.Format(DecodeText("", "") + UiHelper.VersionText + DecodeText("¤\u009F\u0096éàûòõÌÇÞÑ) ;25\u000C\u0007\u001E\u0011hcz}tOFYP«¢¥¼·\u008E\u0081\u0098³", "DÝf&\u0014")));
                }
                if (AppEnvironment.IsProEdition && desktopUtilities.HasPendingUpdate()) {
                    Log.Info(StringFormatter.Format(DecodeText("", "½ý¡Z,d£")));
                }
                var dataFolder = GetDataFolder();
                Log.Info(StringFormatter.Format(DecodeText("\\zsW\nsJ^/#'{&\0\u0002\u0012\u001Dñãáã\u009B\u0088", "2ræ\u0082I_") + dataFolder));
                // A data folder on a network path is only logged as a warning. It is not rejected.
                if (platformServices.Get<INativeClientUtilities>().IsNetworkPath(dataFolder)) {
                    Log.Warn(StringFormatter.Format(DecodeText("HCz}tE", "ãÑ\u0010|\u0085YJ") + dataFolder + DecodeText("[ëú°óûÑÉÐÎ¤¬ï·®Ä\u008AÒ\u008Bde`bx\u0004[SM(gd\u007Fvi@[R_Òåýè\u0082ÀÃ\u0097ð\u008A\u0098ó\u0088¤«\u00A0»°@BW_e\u0008\u0005\u001C\u0017N", "·×ñù3á7\u009E¯ð\u0019")));
                }
                if (AppEnvironment.IsProEdition) {
                    ProFeatureCache.Reset();
                    desktopUtilities.ApplyProSettings(settings.ConnectAutomatically);
                }
                // Safe mode is on if settings force it. It can also come from the safe-mode key
                // being held at launch, which counts only when settings allow that key.
                safeMode = settings.ForceSafeMode;
                if (settings.AllowSafeModeKey && desktopUtilities.IsSafeModeKeyPressed()) {
                    safeMode = true;
                }
                // Debug mode or safe mode clears the cached pro settings and turns on diagnostics
                // mode.
                if (desktopUtilities.IsDebugModeRequested() || safeMode) {
                    ProFeatureCache.ClearCachedSettings();
                    DiagnosticsMode.Current.Enable();
                }
                // The previous run's flags are captured before AppRunning and StartupCompleted are
                // overwritten. Reading them afterwards would always give true and false.
                lastSessionState = settings.LastSessionState;
                wasRunning = settings.AppRunning;
                startupCompleted = settings.StartupCompleted;
                welcomeShown = settings.WelcomeShown;
                launchCount = settings.LaunchCount;
                // Marking the app as running but not yet started up lets the next launch spot a
                // run that died during startup. StartupCompleted becomes true only after
                // startupGracePeriod, in the timeout set further down.
                settings.AppRunning = true;
                settings.StartupCompleted = false;
                Log.Info(StringFormatter.Format(DecodeText("", "")));
                // Readiness is checked before Initialize. The result picks the splash text and is
                // passed, negated, as the splash window's last argument.
                var databaseReady = resolver.Resolve<DatabaseEngine>().IsReady();
                var splashText = databaseReady ? Localization.GetText(DecodeText("ÍâýæýÄÏ\u009FêÊ¨£½µ\u0085¤\u0099\u0090\u008Cgy}tL", "\u0081*J\u008Aw½J\u000B"), 0, false) : Localization.GetText(DecodeText("øª«½·¸È¬\u0096\u0094v~?QqOY]Z. *>0\u0002", "¡5\u001EÇ @Ö«s¿ÍÆ¨Jó¬º"), 0, false);
                splash = new SplashWindow(splashImage, settings.Theme, true, splashText, !databaseReady);
                splash.Show();
                Log.Info(StringFormatter.Format(DecodeText("}A]1>868F \u001D\u001CðèäòÎÄÞÇ\u008B", "Ùâ¼´\u0097")));
                resolver.Resolve<DatabaseEngine>().Initialize();
                Log.Info(StringFormatter.Format(DecodeText("", "\u0002©Ö«¶ä÷")));
                // If the databases fail to open, the app exits without loading brains.
                if (!clientLogic.OpenDatabases()) {
                    ExitApplication(false, true, false, false, false);
                    return;
                }
                // The open-brain count is taken before LoadBrains. Later, a count of zero forces
                // the start screen.
                var openBrainCount = clientLogic.GetOpenBrainCount();
                Log.Info(StringFormatter.Format(DecodeText("Aa\u007FieHQV5):&", "\u0087¼Ûçyz")));
                clientLogic.LoadBrains();
                // Warm-up runs on a background thread. Its failures are logged and swallowed, so a
                // failed warm-up never stops startup.
                await Task.Run(() => {
                    Log.Info(StringFormatter.Format(DecodeText("", "")));
                    try {
                        resolver.Resolve<DatabaseEngine>().Warmup();
                    } catch (Exception ex) {
                        Log.Error(StringFormatter.Format(string.Concat(DecodeText("", "ªE\u008A·ÊOE³P"), $"{ex}")));
                    }
                });
                Log.Info(StringFormatter.Format(DecodeText("", "x°fo")));
                clientLogic.CompleteStartup();
                Log.Info(StringFormatter.Format(DecodeText("SxsHM]^\u000C)!7:\u0001\u0019\\0îîúüýÏÃËÝ", "HÐh\u008EcÅÔÃ\u009C")));
                ServiceRegistry.InitializeDeferred();
                Log.Info(StringFormatter.Format(DecodeText("0\u001BñÎòþãÚÎßÓ\u0080ª¦¸¤\u008E\u009C\u0090\u009Fpd`pET", "+°æ´¯^")));
                var unavailableBrains = clientLogic.GetUnavailableBrainPaths();
                // The splash is dismissed before any dialog, so the dialog is not hidden behind
                // it.
                if (unavailableBrains.Count > 0) {
                    Log.Info(StringFormatter.Format(string.Concat(DecodeText("", "ä²,g\u00817\u009EÆ"), $"{unavailableBrains.Count}", DecodeText("¥îòþ", "Ô1ï\u008FScäÜ\u001F÷"))));
                    splash.Dismiss();
                    // When every brain is unavailable, the user picks between choosing another
                    // data folder and exiting. Both answers are matched against localized button
                    // texts, and any other answer lets startup continue.
                    if (unavailableBrains.Count == clientLogic.Brains.Count) {
                        Log.Error(StringFormatter.Format(DecodeText("\u0098¡Ê\u0097\u0091lb}5\u007FKORS\u001F5896\u0003\u001B\tM^ÆãæöÅÆ\u0088Â\u009D¢¢¼½À\u0086\u0080\u008CÜrj~pD\u0007LG]*$|<=F\u000B\u001D\u0017ç©ùù¾Þ\u009CÎ\u0094á\u0089¼½´\u008A\u008CÒ\u008Dim/cnAY\u0012M/g=00\u0006\t\u0005X\u000Bîè´ÙÐÈÙÙÍå\u00A0¼¹\u0080\u009C\u0086\u0099\u0093+\"=", "ºèxÀH"), GetDataFolder()));
                        var answer = dialogs.Ask(Localization.GetText(DecodeText("àÛÑÞÐ¶\u008A¼¶\u0085\u008D\u009Dµ\u0095`ox4uA[ZX", "\u0082z\n\u009B"), 0, false), Localization.GetText(DecodeText(".\u0001\u001BèæüÐòÈÏ×Ë\u0083¯«¶·Í¯\u009F\u008CiukSsONTJr/>'2\u000C\u000E", "U*V\u0096"), new[] { GetDataFolder() }), new[] { Localization.GetText(DecodeText("Gd\u007FtAIJ\u001B}3:=1<\u0007\u0019\u001D\u0014ì§Áâ÷Ñ", "Iã\u0097?NÞ(ÎÒdRùðA"), 0, false), Localization.GetText(DecodeText("!\u0018\u0010\u0011\u0011õËû÷ÆÌÂôÖ\u00A0¯¸ô²\u008D\u0083\u0093\u009EqNa{HF\\pR(/7+", ""), 0, false) });
                        if (answer == Localization.GetText(DecodeText("\n=74\n\u00184\u0016ìãëçßËÏÒÓ\u0091\u0095¨¸¾\u0081\u009D²\u0085\u009Focg]METRL", "\u0006\u00121þ·"), 0, false)) {
                            var folderDialog = new Xwt.SelectFolderDialog(Localization.GetText(DecodeText("", "ß¹\u0093\u0011ÎxÉãÏ«¨©}g"), 0, false));
                            // Cancelling the folder picker returns out of StartAsync, so none of
                            // the later startup steps run.
                            if (!folderDialog.Run(MainWindow.Current)) {
                                return;
                            }
                            await ChangeDataFolderAsync(folderDialog.Folder, true);
                        } else if (answer == Localization.GetText(DecodeText("QvMJO[Xm\u000B!(3\u000F\u000E\u0015\u000Fëæþ¹ÏÐÅÇ", "\u0017áè0\u000Cvñ\u0002àâ"), 0, false)) {
                            ExitApplication(true, true, true, true, false);
                        }
                    } else {
                        // When only some brains are missing, the log gets the missing and total
                        // counts, and the dialog lists the missing paths joined by a separator.
                        Log.Error(StringFormatter.Format(DecodeText("pyb/9;;\u0016L\u0010\u0012äëä¶îÑÆßØ²¾ôõ§Ó\u0097Ñ\u0097us.zz\u0003Q\0E\u001F$?52\u000CI\u0014\u0015^ãåÿÿÒ\u0088ÎÄØä¦»ª\u0093\u008E\u0080\u0092Üky2wOS\u000EC]/#5v", ""), unavailableBrains.Count, clientLogic.Brains.Count));
                        dialogs.Ask(Localization.GetText(DecodeText("nA[(&<\u00102\u0008\u000F\u0017\u000BÃïëö÷\u008DþØÌÓ£", "Úýrà\tHqa¿#¾Áä$ø"), 0, false), Localization.GetText(DecodeText("åÜÔÕ\u00AD¹\u0097·³\u0082\u0088\u0086¸kors1eBAW&'$\u00117\u000B\u00087\u001BõéÉùñÀÎÀÊ", ""), new[] { string.Join(DecodeText("ò-'", "²ä_\u0002ë\u0005"), unavailableBrains) }), new[] { Localization.GetText(DecodeText("", "\u0002jhðGXô',Þ"), 0, false) });
                    }
                }
                Log.Info(StringFormatter.Format(DecodeText("×ËÅÇÓ\u00A0¤¦¬¸¦\u0099\u0093\u0090oNfzxiD\\P4(<", "ÞçàöIL\u001A\u001A")));
                resolver.Resolve<INativeClientUtilities>().RegisterDataFolder(GetDataFolder());
                // The notification center is only resolved here; its instance is not kept.
                resolver.Resolve<NotificationCenter>();
                InitializeHotkeys();
                Log.Info(StringFormatter.Format(DecodeText("", "ö´rÀvL\u0017Ä\u0096]")));
                RestoreWindowLayout();
                var tempFolder = fileLocations.GetTempFolder();
                // The temp folder is wiped at each start. A failed delete is only logged, and
                // startup continues.
                if (Directory.Exists(tempFolder)) {
                    Log.Info(StringFormatter.Format(DecodeText("\u0017?\r\r\u001B\u001F\u0013ã«æüÍ×\u008EÓÓ¯®´ªÿ", "k\u0092\u0098¼\"") + tempFolder));
                    try {
                        Directory.Delete(tempFolder, true);
                    } catch (Exception ex) {
                        Log.Warn(StringFormatter.Format(string.Concat(DecodeText(";ýïöêÕÁÀØ\u009D³£»µ\u0085Ç\u008A\u0090\u0090a\u007F{wG\u0007ZPQ3j51-\u0003\u000E\0\u0014ðð°Ì", ""), tempFolder, DecodeText("3O\\", ""), $"{ex}")));
                    }
                }
                Log.Info(StringFormatter.Format(DecodeText("áÔÂÞæ\u0084º²\u0096", "")));
                // The chat settings are assigned before Connection.Instance.Initialize.
                // Auto-connect is the inverse of ConnectAutomatically, and a local connection is
                // always preferred.
                Ixlerio.ChatSettings.DoNotAutoConnect = !settings.ConnectAutomatically;
                Ixlerio.ChatSettings.UserName = credentials.GetUserName();
                Ixlerio.ChatSettings.Password = credentials.GetPassword();
                Ixlerio.ChatSettings.PreferLocalConnection = true;
                Ixlerio.Connection.Instance.Initialize();
                // && binds tighter than ||, so a startup document exists when startupFileKind is 0
                // to 7. It also exists when there is a startup file whose secondaryFileKind is 0
                // to 7. For example, kind 3 gives delays of 5000 and 5000 ms, while kind -1 with
                // no startup file gives 200 and 3500 ms.
                var hasStartupDocument = startupFileKind < 8 && startupFileKind > -1 || hasStartupFile && secondaryFileKind < 8 && secondaryFileKind > -1;
                var initialDelay = hasStartupDocument ? 5000 : 200;
                var resyncDelay = hasStartupDocument ? 5000 : 3500;
                var importProcessor = resolver.Resolve<ImportProcessor>();
                Log.Info(StringFormatter.Format(DecodeText("äÀÞÓýª¾¡¯\u0091\u009C\u008A\u0092¿wmztR", "\u001C7ÜrF")));
                var pendingImports = clientLogic.GetPendingImports();
                // Pending imports run on a background task and are awaited. Only when there are
                // none does startup wait the initial delay instead.
                if (pendingImports.Count > 0) {
                    Log.Info(StringFormatter.Format(string.Concat(DecodeText("", "%)Ô»\u008D@q\u008Aóõ"), $"{pendingImports.Count}")));
                    await Task.Run(() => {
                        clientLogic.RunImports(pendingImports, importProcessor);
                    });
                } else {
                    await Task.Delay(initialDelay);
                }
                // After the resync delay the splash is dismissed. If versionBlocked has been set
                // by then, the user is told, a link built from the current major version is
                // opened, and the app exits.
                UiHelper.AddTimeout(resyncDelay, () => {
                    splash.Dismiss();
                    if (versionBlocked) {
                        dialogs.ShowMessage(Localization.GetText(DecodeText("\u008C\u00AD¼¥¼\u0083\u008EÜ»d|nSeTB@\\$", ""), 0, false), Localization.GetText(DecodeText("", "}{à¯²/5"), 1, false), new[] { Localization.GetText(DecodeText("²\u0082\u008Arbz5mb", ""), 0, false) });
                        UiHelper.OpenLink(string.Concat(DecodeText("ÙÌË¶¾îôÍ\u009E\u0087\u0080ÐreqyPHYY\u0010&#>u\u0015\0\n\u0014\u000Fåâü", "Uü\u0002]÷´30¤N"), $"{currentVersion.Major}"), true);
                        ExitApplication(false, true, false, true, false);
                    }
                    return false;
                });
                Log.Info(StringFormatter.Format(DecodeText("", "\u0082S©FI¥Ø\u001C@C¶î¾") + GetDataFolder() + DecodeText("\u00A0", "î\u0002ÐÌ øe4AÃ¡")));
                try {
                    // Opening the lock file for read and write, then closing it at once, tests
                    // whether another process holds it. The check only runs when the file already
                    // exists.
                    var lockFile = Path.Combine(GetDataFolder(), FileNames.LockFile);
                    if (File.Exists(lockFile)) {
                        using (File.Open(lockFile, FileMode.Open, FileAccess.ReadWrite)) {
                        }
                    }
                } catch (Exception ex) {
                    Log.Error(StringFormatter.Format(string.Concat(DecodeText(" \u000C\u001D\u0017çí°ãñ\u0085ÍÐÙ¤»¼ö", ""), GetDataFolder(), DecodeText("", "ì=\u0099\u009E\"g=mN"), $"{ex}")));
                    // The locked-folder message key depends on the platform. The data folder path
                    // is passed in as its argument.
                    var lockedMessage = AppEnvironment.IsWindows ? DecodeText("hFI-;~\u0011?\u000C\0\u0016\u001EÕçÎõþÁØÁû²¦§»¯¥\u0085\u009D\u009CeuCt\u007F", "") : DecodeText("", "");
                    dialogs.ShowMessage(Localization.GetText(DecodeText("z4?;)L,\u0002\u0005\u0011÷ØúîÍÍ", "-\u0002ºU&=Äy·xô·"), 0, false), Localization.GetText(lockedMessage, new[] { GetDataFolder() }));
                    // Here startup ends by exiting the Xwt application directly rather than
                    // through ExitApplication.
                    Xwt.Application.Exit();
                    return;
                }
                // The start screen is shown when no brain was open or when settings do not ask to
                // reopen the last brain. Otherwise the last brain is opened, unless a startup file
                // was given.
                showStartScreen = openBrainCount == 0 || !settings.OpenLastBrainOnStart;
                Log.Info(StringFormatter.Format(string.Concat(DecodeText("", ""), $"{showStartScreen}")));
                if (!hasStartupFile && !showStartScreen) {
                    OpenBrain(null, false);
                }
                if (showStartScreen) {
                    // A short timeout dismisses the splash for the start screen. Startup tips are
                    // shown only when no tutorial is active.
                    UiHelper.AddTimeout(100, () => {
                        splash.Dismiss();
                        if (!TutorialState.IsActive) {
                            ShowStartupTips(true);
                        }
                        return false;
                    });
                }
                // The selected provider is kept only if it is one of the default providers. Any
                // other id, including a non-default provider, is reset to the default-provider id.
                if (clientLogic.ChatProviders.SingleOrDefault(provider => provider.Id == settings.SelectedChatProviderId && provider.IsDefault) == null) {
                    settings.SelectedChatProviderId = ChatProvider.DefaultProviderId;
                }
                if (settings.SelectedChatProviderId == ChatProvider.DefaultProviderId) {
                    var defaultProviders = clientLogic.ChatProviders.Where(provider => provider.IsDefault).ToList();
                    // Among the default providers the highest model tier wins, in the order
                    // Advanced, Standard, Basic, then any. For example, with one Standard and one
                    // Basic default, the Standard one is chosen.
                    var chosenProvider = defaultProviders.FirstOrDefault(provider => GetModelTier(provider) == ModelTier.Advanced);
                    if (chosenProvider == null) {
                        chosenProvider = defaultProviders.FirstOrDefault(provider => GetModelTier(provider) == ModelTier.Standard);
                    }
                    if (chosenProvider == null) {
                        chosenProvider = defaultProviders.FirstOrDefault(provider => GetModelTier(provider) == ModelTier.Basic);
                    }
                    if (chosenProvider == null) {
                        chosenProvider = defaultProviders.FirstOrDefault();
                    }
                    // If there are no default providers at all, SelectedChatProviderId stays the
                    // default-provider id.
                    if (chosenProvider != null) {
                        settings.SelectedChatProviderId = chosenProvider.Id;
                    }
                }
                Log.Info(StringFormatter.Format(DecodeText("", "0\u008B:\u009D\r2B")));
                // The first delegate reads syncEnabled on each call, so the orchestrator sees its
                // current value. The per-account callback is marshalled to the application thread,
                // where it looks up the account's client and issues a sync refresh command.
                resolver.Resolve<IClientSyncOrchestrator>().Start(() => syncEnabled, accountId => {
                    Xwt.Application.ExecuteOnApplicationThread(() => {
                        MainWindow.FindClient(accountId, null, out ClientSession _);
                        ServiceRegistry.Get<CommandHandler>().Handle(new RefreshCommand(RefreshTarget.Sync));
                    }, true);
                });
                searchScheduler = resolver.Resolve<SearchScheduler>();
                searchScheduler.Start();
                // The chosen provider id is copied into activeChatProviderId before
                // ProviderChanged is hooked. The background task below reads it.
                activeChatProviderId = settings.SelectedChatProviderId;
                ChatEvents.ProviderChanged += OnChatProviderChanged;
                // The welcome is shown after a run that died during startup, or while the welcome
                // has never been shown and fewer than five launches have happened. For example,
                // wasRunning true with startupCompleted false gives true. With welcomeShown false,
                // launchCount 4 gives true and 5 gives false.
                var showWelcome = wasRunning && !startupCompleted || !welcomeShown && launchCount < 5;
                Log.Info(StringFormatter.Format(string.Concat(new[] { DecodeText("\u0018ðèãÿÚÀØÖÙµ\u00AD«ìý", "ñ¡k|bnM\u008Fy@\u0093"), $"{showWelcome}", DecodeText("«óéÐËÇÖÝ·£¾¶\u0088\u0087\u009E¦\u008Emdxvx\u001C", ""), $"{wasRunning}", DecodeText("", ""), $"{startupCompleted}", DecodeText("", ""), $"{welcomeShown}", DecodeText("Ñ\u0094atzGiM~XUZ\u0015(74\u000C\r\u0003M", "K¿]\u0089,¹\u007F"), $"{launchCount}" })));
                if (showWelcome) {
                    splash.Dismiss();
                }
                StartupLayout.Apply(showWelcome, showStartScreen);
                UpdateMenus();
                // StartupCompleted is set only after the grace period. A crash before then makes
                // the next launch treat this run as unfinished.
                UiHelper.AddTimeout(startupGracePeriod, () => {
                    settings.StartupCompleted = true;
                    return false;
                });
                // The local server starts on a background task. EnableExceptionLogging records any
                // exception from it instead of letting it pass unseen.
                TaskHelper.EnableExceptionLogging(Task.Run(() => {
                    LocalServer.Start();
                }));
                // onStarted is optional. It is called once the UI-side startup steps above have
                // been set up.
                if (onStarted != null) {
                    onStarted();
                }
                UiEvents.LoadCompleted += OnUiLoadCompleted;
                // Account tracking and registration of account-bound providers run on a background
                // task after a ten-second sleep.
                TaskHelper.EnableExceptionLogging(Task.Run(() => {
                    Thread.Sleep(TimeSpan.FromSeconds(10));
                    offlineCache = resolver.Resolve<OfflineCache>();
                    offlineCache.SetEnabled(true);
                    var accountTracker = resolver.Resolve<AccountTracker>();
                    accountTracker.SetAccountsProvider(new AccountTracker.GetAccountsInUse(CollectAccountsInUse));
                    accountTracker.AccountsChanged += OnAccountsChanged;
                    // Only providers with a non-empty account id are registered. The one matching
                    // activeChatProviderId is marked active, or the first of them if none matches.
                    // For example, if providers A and B have accounts and the active id is C, A is
                    // registered as active.
                    var accountProviders = clientLogic.ChatProviders.Where(provider => provider.AccountId != Guid.Empty).ToList();
                    if (accountProviders.Count > 0) {
                        var activeId = activeChatProviderId;
                        if (!accountProviders.Any(provider => provider.Id == activeChatProviderId)) {
                            activeId = accountProviders[0].Id;
                        }
                        foreach (var provider in accountProviders) {
                            var isActive = provider.Id == activeId;
                            RegisterChatProvider(provider, false, isActive);
                        }
                    }
                }));
                // startupFinished is set while the delayed background work may still be running.
                startupFinished = true;
                // The preloader is created and disposed straight away; only its constructor and
                // Dispose run.
                var preloader = new NotePreloader(PreloadMode.Default, null);
                preloader.Dispose();
                Log.Info(StringFormatter.Format(DecodeText("", "JË\u0010¯D¾ôG")));
            } catch (Exception ex) {
                UiHelper.ReportException(DecodeText("", "~»}\u0093ï=òyæ"), ex, true);
            }
        }
    }
}
