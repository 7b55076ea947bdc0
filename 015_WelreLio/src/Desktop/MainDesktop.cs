/*
 * Runs the desktop application's startup as one static async method. It resolves services into
 * static fields, checks the search index, the version history and the platform, then upgrades and
 * loads storage behind a splash window. After that it opens either the last brain or the brain
 * chooser and starts sync, indexing and account connections. Order matters: some settings are read
 * before they are overwritten, and the database upgrade runs before client logic initializes and
 * loads brains. Several branches call ExitApplication or Application.Exit and return early, so no
 * later step runs. Slow work goes to Task.Run, while UI work is posted through
 * Application.ExecuteOnApplicationThread or App.RunAfter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Graphics;
using WelreLio.Client.Maintenance;
using WelreLio.Client.Model;
using WelreLio.Client.Sync;
using WelreLio.Core;
using WelreLio.Core.Storage;
using WelreLio.Desktop.Events;
using WelreLio.Desktop.Layout;
using WelreLio.Search;
using WelreLio.Sys;
using WelreLio.Sys.Diagnostics;
using Xwt;

namespace WelreLio.Desktop
{
    public partial class MainDesktop : IAllowProProvider
    {
        /// <summary>
        /// Completes once the synchronous and awaited startup steps are done; timed callbacks and
        /// background tasks are only scheduled and may still be running. onStarted is optional and
        /// is invoked near the end, before the delayed account connection task has run. Any
        /// exception escaping the outer try is passed to App.ReportException instead of propagating
        /// to the caller.
        /// </summary>
        public static async Task StartAsync(DesktopAppContext appContext, IDependencyResolver resolver, Action onStarted)
        {
            // The banner text includes the entry assembly's version, so its length changes from
            // build to build.
            string banner = Decode("·»öÁÕõÌ¤¥½ú¥\u008D\u009C\u009D\u0089j|3LDZ\\_R*k", "") + Assembly.GetEntryAssembly().GetName().Version + Decode("ÂÊ", "");
            StringBuilder border = new StringBuilder();
            // Appends one border character per banner character, so the border lines always match
            // the banner's width.
            for (int i = 0; i < banner.Length; i++)
            {
                border.Append(Decode("ù", ""));
            }
            Log.Info(LogFormatter.Format(Decode("\u0097®¡", "") + border.ToString() + Decode("'", "ùÂg\txT\"\\\u001C") + banner + Decode("ó", "") + border.ToString() + Decode("0", "")), 642);
            try
            {
                // Every field is filled before any dialog, event handler or check below runs,
                // because those steps read these fields rather than the resolver.
                _appContext = appContext;
                _nativeDesktop = resolver.Resolve<INativeDesktopUtilities>();
                _appFolders = resolver.Resolve<AppFolders>();
                _connectionSettings = resolver.Resolve<ConnectionSettings>();
                _windowLayouts = resolver.Resolve<WindowLayoutStore>();
                _settings = resolver.Resolve<DesktopSettings>();
                // The brain path provider is built from the data folder of the resolved
                // PlatformInfo, not from AppFolders.
                _brainPaths = new BrainPathProvider(resolver.Resolve<PlatformInfo>().DataFolder);
                _clientLogic = resolver.Resolve<IClientLogic>();
                _shortcutManager = new ShortcutManager();
                _clipboardWatcher = new ClipboardWatcher();
                _syncOrchestrator = resolver.Resolve<IClientSyncOrchestrator>();
                _recentItems = resolver.Resolve<RecentItemsStore>();
                _attachmentStore = resolver.Resolve<AttachmentStore>();
                _dialogs = resolver.Resolve<IDialogService>();
                _thumbnailCache = new ThumbnailCache();
                _fontCatalog = new FontCatalog();
                _dropHandler = new DropHandler();
                _reminderService = resolver.Resolve<ReminderService>();
                _notesService = resolver.Resolve<NotesService>();
                _serverConfig = resolver.Resolve<ServerConfig>();
                _licenseService = resolver.Resolve<LicenseService>();
                _platformInfo = resolver.Resolve<PlatformInfo>();
                // Showing and closing a dialog share one handler, which is subscribed before any
                // dialog below can appear.
                _dialogs.DialogShown += OnDialogVisibilityChanged;
                _dialogs.DialogClosed += OnDialogVisibilityChanged;
                _syncOrchestrator.SyncStatusChanged += OnSyncStatusChanged;
                // Any failure while resolving the search services, checking the index or restoring
                // it lands in the catch below. That catch shows an error and exits, so it never
                // reaches the outer handler.
                try
                {
                    _searchIndex = resolver.Resolve<SearchIndex>();
                    _searcher = resolver.Resolve<ISearcher>();
                    IndexStore indexStore = resolver.Resolve<IndexStore>();
                    // The searcher gets its index store before the damage check, since
                    // IsIndexDamagedAsync and the backup calls below run against it.
                    _searcher.SetIndexStore(indexStore);
                    if (await _searcher.IsIndexDamagedAsync())
                    {
                        string restoreButton = Strings.Get(Decode("»t|{ys\nyWZ/1+'", "Ó\tDØ_ä\u001A-R"), 0, false);
                        // Ask returns the text of the button the user picked, so the result is
                        // compared against the restore label. Choosing the other button skips
                        // recovery and startup goes on with the damaged index.
                        if (_dialogs.Ask(Strings.Get(Decode("ú´¿»©Ìª\u009F\u0085\u008Cs}`RLMUO", ""), 0, false), Strings.Get(Decode("ÍýäòÖ\u0085ñÖ²µ»¥¨ª\u0084\u0095\u009Dx", "¤}\u0083âB\u0008¼/Â"), 1, false), new string[] { restoreButton, Strings.Get(Decode("\\PXGU/f\u000C73\u0007\u000E\u001E", "Í\u009EbOâvWæÊÐ"), 0, false) }) == restoreButton)
                        {
                            // Backups are tried in the order returned, and the first one that
                            // restores successfully ends the loop. Any remaining folders are not
                            // touched.
                            List<string> backupFolders = await _searcher.GetBackupFoldersAsync(true);
                            // An empty string means no backup could be restored; it is replaced by
                            // the folder path only on success.
                            string restoredBackup = "";
                            foreach (string path in backupFolders)
                            {
                                if (await _searcher.TryRestoreBackupAsync(path))
                                {
                                    restoredBackup = path;
                                    break;
                                }
                            }
                            if (!string.IsNullOrEmpty(restoredBackup))
                            {
                                // The restored folder's name must match the exact date format in
                                // invariant culture. A name that doesn't match makes ParseExact
                                // throw, which the inner catch turns into an error message and an
                                // exit.
                                DateTime backupDate = DateTime.ParseExact(Path.GetFileName(restoredBackup), Decode("", "U¢y\u0097-X\u0081"), CultureInfo.InvariantCulture);
                                _dialogs.ShowMessage(Strings.Get(Decode("oLCD_\")}\u0013\u000F\u000C\n\u000E/áèýïÅÕËÑ", "C\u0092òYÆúô,\u0016\ry\u000Eú"), 0, false), string.Format(Strings.Get(Decode("áÖÉ²©¨³ó\u00AD\u0085\u0096\u009CyZjurRN@\\$", "Ç<=k(L76\u0003"), 1, false), backupDate));
                            }
                            else
                            {
                                // This path is reached only when every backup failed or none
                                // exist. Declining the rebuild lets startup continue.
                                string rebuildButton = Strings.Get(Decode("", "@3£Ìà"), 0, false);
                                if (_dialogs.Ask(Strings.Get(Decode("ÞÐÛßÅ\u0090\u008C¢·¿\u0099º\u008A\u0095\u0092siacgIFZX ", "ò¹h\u0086]ó"), 0, false), Strings.Get(Decode("\u00A0\u009E\u0081\u0095p'Yyz@Ta_\"'93/\u001D-\u0013\u0010ìâê", "J_GôÊTó"), 1, false), new string[] { rebuildButton, Strings.Get(Decode("", "Í:Krè"), 0, false) }) == rebuildButton)
                                {
                                    string indexFolder = await _searcher.GetIndexFolderAsync();
                                    if (Directory.Exists(indexFolder))
                                    {
                                        // Removes the whole index folder recursively before
                                        // exiting, so the damaged index is not reused on the next
                                        // run.
                                        Directory.Delete(indexFolder, true);
                                    }
                                    ExitApplication(false, true, false, false, false);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(LogFormatter.Format(Decode("", "ôQé®\u0086ôu&ùù°Öñ\u008B[") + ex), 717);
                    _dialogs.ShowMessage(Strings.Get(Decode("TjmI_\u001A}# <2:1\u0003:\u0014èüæ÷ñÍÑ×ð®£«\u00AD¹\u0091", ""), 0, false), Strings.Get(Decode("(\u0006\tíû¾ÑÿÌÀÖÞ\u0095§\u0086¸´\u0090\u0082\u0093\u0095hrj_s@NJ\\2", "ØÚÇñp\u0086®\u0016½Uä"), 1, false));
                    ExitApplication(false, true, false, false, false);
                    return;
                }
                // TryParse leaves lastRunVersion null when the stored value is missing or
                // malformed, which skips the downgrade check. For example, last run 3.2.0 against
                // current 3.1.0 refuses to start, while last run 3.1.0 against current 3.2.0
                // passes.
                Version.TryParse(_settings.LastRunVersion, out Version lastRunVersion);
                Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;
                if (lastRunVersion != null && lastRunVersion > currentVersion)
                {
                    Log.Error(LogFormatter.Format(Decode("¼u|\u007FsBI[_R*k;*@\t\u0001\u0001\\ðþðêëÏÃÓ\u0095â\u0084¹¹þ\u0093\u0089\u0081\u0089kf~7xWC^\u001A,-;7}\0\n\u0006\u0018âæýð¦\u0083", "\u0006ýq\u0088vÚ") + lastRunVersion + Decode("¾·ÈÀÞÀÓ®¦ï", "") + currentVersion), 726);
                    // A single-button Ask serves here as a message box; its return value is
                    // ignored.
                    _dialogs.Ask(Strings.Get(Decode("Dz}yo\nf[W)*;8\n\u0006\u0018\u0002\u0011\u0010èßñê×ÀÂÒÚ", "¤Ý\u00ADÐ"), new string[] { lastRunVersion.ToString() }), Strings.Get(Decode("fXCWMh\0=5\u000B\u0004\u0005\u001A(àþàóÎÆýÓÌ±¢\u00A0¼\u0084", "\u009C Ð\u0095"), 1, new string[] { currentVersion.ToString(), lastRunVersion.ToString() }), new string[] { Strings.Get(Decode("", "Æ\u0089«a\u0019@æ7"), 0, false) });
                    ExitApplication(false, true, false, false, false);
                    return;
                }
                // Stores _appVersion as the last-run version. This runs only after the downgrade
                // check has passed, so a refused downgrade leaves the newer recorded version in
                // place.
                _settings.LastRunVersion = _appVersion.ToString();
                // The expected update version is read and then cleared at once, so the mismatch
                // prompt can appear at most once for each recorded update.
                Version expectedUpdateVersion = _settings.ExpectedUpdateVersion;
                _settings.ExpectedUpdateVersion = null;
                // A non-null expected version that differs from the running one means the update
                // that was recorded did not take effect.
                if (expectedUpdateVersion != null && expectedUpdateVersion != currentVersion)
                {
                    Log.Error(LogFormatter.Format(Decode("ÀøÿúôÇÊÆÐ¯©î¢½\u0090Ê\u009B\u008Dss.`lGKE][f/!/B\r\u0019\u0011\u0018àþöôÕ\u0088ÙÓÏ·¢½·À\u0083\u008B\u0081\u0099g\u007Fw}\0R^ZRc84++\u0007\u001F\0U¢Åñäê\u0085ÚÖÈ²¡\u00A0¸ý\u0091\u009B\u0096\u0098umk6iK\u0011\u0012", "$Ìd,S\u00A0!@\u0005ÉP²öÅ") + expectedUpdateVersion + Decode("9>fYAH$&;v+\u0001\u0019\u0001\u0010ïé´µ", ";x\u000BXü\u0092 Z") + currentVersion), 737);
                    string downloadButton = Strings.Get(Decode("", ":&[á\u0097îJW"), 0, false);
                    if (_dialogs.Ask(Strings.Get(Decode("\u0090®\u0091\u0085\u0083ÖFfgyyG~^mO\", >6\u0006>\u0012\tÓéáéÈÇÁ", ""), 0, false), Strings.Get(Decode("", ""), 1, false), new string[] { downloadButton, Strings.Get(Decode("¥\u009B\u0081\u0088ke<ZAIMPP", "\u0094e\u001BÒ\u0099\u000B\u00A0 *y·"), 0, false) }) == downloadButton)
                    {
                        // The URL is opened and the app exits on the application thread. The
                        // return below stops StartAsync straight away, so nothing past this point
                        // runs in that case.
                        Application.ExecuteOnApplicationThread(() =>
                        {
                            if (PlatformInfo.IsMac)
                            {
                                App.OpenUrl(Decode("i|{fn\u001E\u0004\u001DM(\",'=\n\u0004_\u001B\u0010ë¢ðôÕÇÜØß¡á¾»\u0082Å\u009A\u0086\u0099dxv%W\u0015", "Kr<\u0007") + expectedUpdateVersion.ToString(), true);
                            }
                            else
                            {
                                App.OpenUrl(Decode("6\u0011\u0018\u0003\t»§\u00A0âõÁÉÀØ©©à¶³\u008EÅ\u0095\u0097wibz}G\u0007FQQ\"\"#(O\u001C\0\u0013\u001Fñé¬ì\u009C", "°_uØÞ\u009D\u0010t") + expectedUpdateVersion.ToString(), true);
                            }
                            ExitApplication(false, true, false, false, false);
                        }, true);
                        return;
                    }
                }
                // A custom server address from settings overrides the resolved server
                // configuration and is logged as a warning.
                if (_settings.CustomServerAddress != null)
                {
                    _serverConfig.ServerAddress = _settings.CustomServerAddress;
                    Log.Warning(LogFormatter.Format(Decode("òÐÞ¨ª±¿Â\u009E\u009F\u0085\u0095ocs;F@BR]1#!#A\u001C\0V&ÿ»ïÄ", "\u0010k5\u0001"), _settings.CustomServerAddress), 755);
                }
                // The OS name is kept on App because the unsupported-OS message and the logs below
                // both use it.
                App.OperatingSystemName = _nativeDesktop.GetOperatingSystemName();
                string platformName = PlatformInfo.IsWindows ? Decode("", "\u0006BI¸PPk\u0081¸\u000E#®o") : Decode("\u009F\u0098bG\\", "");
                Log.Info(LogFormatter.Format(platformName + Decode("\r\u0019\u001B", "³\u0096\nØ´") + App.OperatingSystemName), 761);
                Log.Info(LogFormatter.Format(Decode("úØ²£¹´®\u0086Ê\u0083\u009DnckguMM\u0011\\V5,67\u0007\rJW", "ìèewÄ\u001C") + _settings.DebugLogging), 762);
                // An unsupported OS only shows a message and logs a warning; startup still
                // continues.
                if (_platformInfo.IsOsUnsupported)
                {
                    _dialogs.ShowMessage(Strings.Get(Decode("", "\u009Dà¦.P+[áU="), 0, false), Strings.Get(Decode("TjmI_\u001An,:%'.\n\u001E\u0007\u001FåÇÿóïÅßÛ×§\u0094·¦¨\u0086\u0087", "¶\u0090\u000E»~qoòÈÜ\u0092¹ýYÒ©"), 1, new string[] { App.OperatingSystemName }));
                    Log.Warning(LogFormatter.Format(Decode("", "Ä$¤eY\u009D*môdë") + App.OperatingSystemName + Decode(";\u0012\u0015lg~qHCZ]T¯¦¹°\u008B\u0082\u0085\u009C\u0097îáøóÊÍÄßÖ.!83\n\r\u0004\u001F6", "Hdé\u009A©i\u0098UÔ^x")), 766);
                }
                if (PlatformInfo.IsWindows && _nativeDesktop.IsElevated())
                {
                    Log.Info(LogFormatter.Format(Decode("", "")), 771);
                }
                string brainsFolder = GetBrainsFolder();
                Log.Info(LogFormatter.Format(Decode("î¬¥¥ø\u009D\u0094\u008C\u009D\u0095p*UqmCN@T00jw", "å¯âDv{\u008A\u0001CµÓ") + brainsFolder), 776);
                // A brains folder inside a synced cloud folder only logs a warning; startup still
                // continues.
                if (_appContext.GetService<INativeClientUtilities>().IsInSyncedCloudFolder(brainsFolder))
                {
                    Log.Warning(LogFormatter.Format(Decode("!8\u0013jmn", ")t#jx°Ê") + brainsFolder + Decode("\tYD\u001E!)'?\u0002\u001C\n\u0012]åø²ø\u0080ÕËØÓ·¯ñ¨¾\u0092\u0085ÔÑ) \u001B25\u000C\r`S+:p>-E\"<.¡ÚÊÕÒéæ÷÷\u0084\u0082\u008AõöÉÀû", "X5z!¶8\u0002+")), 778);
                }
                if (PlatformInfo.IsWindows)
                {
                    Rendering.EnableDpiAwareness();
                    _nativeDesktop.ApplyDiagnosticsSetting(_settings.DebugLogging);
                }
                // Software rendering is turned on by the user setting or by auto-detected
                // rendering issues. A remote session also forces the hardware-acceleration
                // fallback below, even when this flag stays false.
                _useSoftwareRendering = _settings.UseSoftwareRendering;
                if (_settings.AutoDetectRenderingIssues && _nativeDesktop.HasRenderingIssues())
                {
                    _useSoftwareRendering = true;
                }
                if (_nativeDesktop.IsRemoteSession() || _useSoftwareRendering)
                {
                    Rendering.DisableHardwareAcceleration();
                    GraphicsSettings.UseSoftwareRenderer();
                }
                _interfaceTheme = _settings.InterfaceTheme;
                // The previous run's startup flags are captured before being overwritten. If this
                // run crashes before StartupCompleted is set later, the next run sees began
                // without completed.
                bool previousStartBegan = _settings.StartupBegan;
                bool previousStartCompleted = _settings.StartupCompleted;
                bool welcomeDismissed = _settings.WelcomeDismissed;
                int launchCount = _settings.LaunchCount;
                _settings.StartupBegan = true;
                _settings.StartupCompleted = false;
                Log.Info(LogFormatter.Format(Decode("W\u007FK^F})&\":;", "Á\u000FúJ\u001FÐËïÖ¸c-")), 805);
                // Whether an upgrade is needed picks the splash message and sets the splash's last
                // constructor argument.
                bool upgradeRequired = resolver.Resolve<DatabaseMaintenance>().IsUpgradeRequired();
                string splashMessage = upgradeRequired ? Strings.Get(Decode("ýÒÍ¶\u00AD´¿Ïº\u009A\u0098\u0093lbtWHO]WI-$<", ""), 0, false) : Strings.Get(Decode("", "\u00A0ö!1\u00162C>"), 0, false);
                SplashWindow splash = new SplashWindow(_splashImage, _settings.SplashStyle, true, splashMessage, !upgradeRequired);
                splash.Show();
                Log.Info(LogFormatter.Format(Decode("", "½\u0008BÚR,'\r\u008Cß5ª")), 814);
                // The database upgrade runs synchronously while the splash is visible, and it must
                // finish before client logic initializes.
                resolver.Resolve<DatabaseMaintenance>().Upgrade();
                Log.Info(LogFormatter.Format(Decode("l ?'5\u0013\r\"\u0013\tåÏóíÁ", "{éüÛ^\u0016;\u001F")), 819);
                // If client logic fails to initialize, the app exits and no brains are loaded.
                if (!_clientLogic.Initialize())
                {
                    ExitApplication(false, true, false, false, false);
                    return;
                }
                // The loaded brain count decides later whether the brain chooser is shown.
                int brainCount = _clientLogic.LoadBrains();
                Log.Info(LogFormatter.Format(Decode("\r%;-!\u0004\r\u001A\tíþâ", "\u008EÌ\u00A0H.Zydæ")), 828);
                _clientLogic.LoadAccounts();
                // Compaction runs on the thread pool but is awaited, so services start only after
                // it ends. Its failures are logged and otherwise ignored.
                await Task.Run(() =>
                {
                    Log.Info(LogFormatter.Format(Decode("OWKCLV(*t\u0016\u000B\u000E\u0002\u0016\nàÜòèÕ\u009A", "Ù~¢!÷qêPH")), 835);
                    try
                    {
                        resolver.Resolve<DatabaseMaintenance>().Compact();
                    }
                    catch (Exception ex)
                    {
                        Log.Error(LogFormatter.Format(Decode("Asq|PSGZRc)0-8\u000E\u0019T\u000Cêàüò¾ÄØÇß¬¸»¿³\u0083Ë\u0086\u0096!zzx=IBUK!3!'fC", "\u0089\u001Agøý") + ex), 839);
                    }
                });
                Log.Info(LogFormatter.Format(Decode("Ù÷ÿÒÂÝÝÿ¯£´¶«¤\u009F\u0095\u0092my", "q«86Ý^\u007F\u0011")), 843);
                _clientLogic.StartServices();
                Log.Info(LogFormatter.Format(Decode("8íäýöðÁáÒÔ\u00A0¯ª¤ó\u00AD\u0085\u009B\u008Dhic\u007FgA", "ç\u0005ÄÉL")), 846);
                Messenger.Initialize();
                Log.Info(LogFormatter.Format(Decode("bIGx ,\r$<\r\u00056\u0018ôæÊüîÆÉÅ×Í¯¨§", "\u0081nÉk÷\u001D0")), 849);
                List<string> missingBrains = _clientLogic.GetMissingBrainPaths();
                if (missingBrains.Count > 0)
                {
                    Log.Info(LogFormatter.Format(Decode("", "Â¯cb\u0019") + missingBrains.Count + Decode("»ÀÈÔ", "åñª\u0019J")), 853);
                    splash.Dismiss();
                    // When every known brain is missing, the whole brains folder is treated as
                    // lost and the user chooses a folder or exits. For example, 3 of 3 missing
                    // leads to the folder prompt, while 1 of 3 missing only lists the missing
                    // path.
                    if (missingBrains.Count == _clientLogic.KnownBrains.Count)
                    {
                        Log.Error(LogFormatter.Format(Decode("", "CîôZD"), GetBrainsFolder()), 860);
                        string choice = _dialogs.Ask(Strings.Get(Decode("¬\u0087\u009Dmea_OKJPN\0\"4;4H9\u001D\u000Fîì", "|\u009CH\u008D-"), 0, false), Strings.Get(Decode("y0(99-#\u0003\u001F\u001EäúÌþøÇÀ\u009Cü®³§§¹¥\u0085\u009D\u009CeuC|oPC__", "ÌÀM`¡'Ð³Ô\u0091ý¥"), new string[] { GetBrainsFolder() }), new string[] { Strings.Get(Decode("", "§E\u000Cj®¡ågÇP"), 0, false), Strings.Get(Decode("D\u007FurLZvXR!)!\u0019\t\r\u000C\u001DS×îþüÃÓìÇÝª¤¢\u009E°\u008A\u0089\u0091\u0089", "\u001BdºËÑ&Ó\u00AD"), 0, false) });
                        if (choice == Strings.Get(Decode("bUO\\R0\u000C>4;\u0003\u001F7\u0013çêû¹ÍÀÀÖÙµ\u008A½·´\u008A\u0098´\u0096mljd", ""), 0, false))
                        {
                            SelectFolderDialog folderDialog = new SelectFolderDialog(Strings.Get(Decode("4\u001E\u001Féãô´ñÚÊÐØ¶®¼º\u0085\u0094À¦\u0099hnqmbUO\\R0\u000C>4;\u0003\u001F0\u0012ãåÿðÊÌØßß", "Í\u001B\\+Ç\u009B\u0095"), 0, false));
                            // Cancelling the folder dialog returns from StartAsync, which leaves
                            // the remaining startup steps undone.
                            if (!folderDialog.Run(BrainWindows.MainWindow))
                            {
                                return;
                            }
                            await OpenBrainsFolderAsync(folderDialog.Folder, true);
                        }
                        else if (choice == Strings.Get(Decode("", ""), 0, false))
                        {
                            ExitApplication(true, true, true, true, false);
                        }
                    }
                    else
                    {
                        Log.Error(LogFormatter.Format(Decode("Ûä\u008DÒÒ®¬£÷½\u008D\u0089\u0090\u0091\"zezsD^J\0a3\u007F+}\u000B\u001E\u0006Yïá®î\u00ADÞ\u008AÓÊÞ¯£ô¿\u0080É\u0096\u009E\u0092c~4zPL\u0010ZW6?:4\u0006H\0\u0004]êäæ¹ÖÆÂÜØí", ""), missingBrains.Count, _clientLogic.KnownBrains.Count), 874);
                        // The missing paths are joined into one string and shown in a single
                        // message.
                        _dialogs.ShowMessage(Strings.Get(Decode("~1+86, \u0002\u0018\u001FçûÓÿûÆÇ\u009Dî¨¼£³", ""), 0, false), Strings.Get(Decode("", "+ºz¡\u001Dð"), new string[] { string.Join(Decode("øÔ!", "\tUNF \u0006ßï"), missingBrains) }), new string[] { Strings.Get(Decode("\u008B§®\u008C\u0098ß»oiz|rVO", ""), 0, false) });
                    }
                }
                Log.Info(LogFormatter.Format(Decode("·hd`rCEYM[\u0007>23\u000F.\u0006\u001A\u0018ÉäüðÔÈÜ", ";\u0084&\u0019+LêýÒ·*\ny")), 879);
                resolver.Resolve<INativeClientUtilities>().ExcludeFromIndexing(GetBrainsFolder());
                resolver.Resolve<ExternalLinkHandler>();
                InitializeIntegrations();
                Log.Info(LogFormatter.Format(Decode("ëÍÈ±«²¬\u009D\u0093\u0083\u0090\u0097fnSqqG_M}+%5$", "\u0092ÙeÜ\u0017}\rßª")), 887);
                CleanUpWorkspace();
                // A leftover legacy temp folder is deleted recursively. Failure is only logged as
                // a warning and does not stop startup.
                string legacyTempFolder = _appFolders.GetLegacyTempFolder();
                if (Directory.Exists(legacyTempFolder))
                {
                    Log.Info(LogFormatter.Format(Decode("", "ïð74\u0087Ü,\u0085ÀÍÔj") + legacyTempFolder), 893);
                    try
                    {
                        Directory.Delete(legacyTempFolder, true);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(LogFormatter.Format(Decode("Asq|PSGZRc=913\u0003M\u0010\u001EîìäþðÂ\u008CÇß¬¸ï²´\u0096\u008E\u0091\u008Dnzv6F", "") + legacyTempFolder + Decode("\u009Còï", "") + ex), 897);
                    }
                }
                Log.Info(LogFormatter.Format(Decode("", "Èq1g£¼9áã\u0080Ë")), 901);
                // The Ixlerio network settings (debug log, proxy, client flag) are assigned before
                // IxlerioNetwork.Initialize, which comes after them.
                Ixlerio.IxlerioConfig.SuppressDebugLog = !_settings.DebugLogging;
                Ixlerio.IxlerioConfig.ProxyUri = _connectionSettings.GetProxyUri();
                Ixlerio.IxlerioConfig.ProxyCredentials = _connectionSettings.GetProxyCredentials();
                Ixlerio.IxlerioConfig.IsClientApp = true;
                Ixlerio.Net.IxlerioNetwork.Initialize();
                // Startup counts as slow when the performance tier, or a pending file's tier, is
                // between 0 and 7. Values of -1 or 8 and above don't count. For example, tier 5
                // gives delays of 5000/5000 ms, while tier 8 gives 200/3500 ms.
                bool slowStart = _performanceTier < 8 && _performanceTier > -1 || _hasPendingFile && _pendingFileTier < 8 && _pendingFileTier > -1;
                int preloadDelay = slowStart ? 5000 : 200;
                int splashTimeout = slowStart ? 5000 : 3500;
                ImportService importService = resolver.Resolve<ImportService>();
                Log.Info(LogFormatter.Format(Decode("ÚÊÄÕûÐ´¿¡«\u0096\u008C\u0094µ\u008Cgdzh", "¸ç«PT\u0005«")), 913);
                // When imports are pending, processing them on the thread pool replaces the fixed
                // preload delay; otherwise startup waits preloadDelay milliseconds.
                List<PendingImport> pendingImports = _clientLogic.GetPendingImports();
                if (pendingImports.Count > 0)
                {
                    Log.Info(LogFormatter.Format(Decode("\r99\u0002\u00042\u0017\rôøäïÇÍòÅß¬¢\u00A0úÌÈ\u008C\u0099\u0088kx):", "") + pendingImports.Count), 916);
                    await Task.Run(() =>
                    {
                        _clientLogic.ProcessPendingImports(pendingImports, importService);
                    });
                }
                else
                {
                    await Task.Delay(preloadDelay);
                }
                // The splash is dismissed after splashTimeout milliseconds at the latest. The
                // expired-version check runs inside the same timed callback, where it opens a URL
                // built from the current major version and exits.
                App.RunAfter(splashTimeout, () =>
                {
                    splash.Dismiss();
                    if (_versionExpired)
                    {
                        _dialogs.ShowMessage(Strings.Get(Decode("ª\u008B\u0086\u008Felw7bBZTy;:8*:\u0002", "ÇÝ2\u0010R&\u0015ú#5h\u0015,"), 0, false), Strings.Get(Decode("", ""), 1, false), new string[] { Strings.Get(Decode("èÄÌË©£ú\u0094©", ""), 0, false) });
                        App.OpenUrl(Decode("÷ÒÙÄÈøæÿ\u00A0©\u0092Â\u0087\u0092gkbvwK\u0002PU,g;>8\u0006\u0019\u0013\u0010î", "\u008Dâ²|\u0016ó") + currentVersion.Major, true);
                        ExitApplication(false, true, false, true, false);
                    }
                    return false;
                });
                Log.Info(LogFormatter.Format(Decode("ûÑÉ«¯©¾°\u0082Ì\u0092\u0099alcd>QC\u0013", "â\u009AbÍ¸") + GetBrainsFolder() + Decode("p", "\tØå\u0096*\u0098")), 936);
                try
                {
                    // The lock file is opened for read/write and closed at once only to test
                    // access. If the open throws, for example because another process holds the
                    // file, the user is told the folder is locked and the application exits.
                    string lockFilePath = Path.Combine(GetBrainsFolder(), FileNames.LockFile);
                    if (File.Exists(lockFilePath))
                    {
                        using (File.Open(lockFilePath, FileMode.Open, FileAccess.ReadWrite))
                        {
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(LogFormatter.Format(Decode("²\u009Ajft|?RB\u0014Z!*5$-E", "õfß¸/ðfÒ#Gòß") + GetBrainsFolder() + Decode("", "¡¤AUÕ\u000F¶ËlÝ") + ex), 946);
                    // The message key depends on the platform, and the brains folder path is
                    // passed in as its argument.
                    string lockedMessageKey = PlatformInfo.IsMac ? Decode("\u0092¬\u0097\u0083\u0081ÔDhy{{Ax\\{\"+*%.&\u0019\u0013\u0010îôÈúðÇÏÃõÞ¥", "") : Decode("ø¶¹½«Î¡\u008F\u009C\u0090aoFvaDMPO0\u0008#96\u0008\u001E2\u0014îíõå", "ûdO\u000EÑ\u0011_z\u00ADÂ");
                    _dialogs.ShowMessage(Strings.Get(Decode("", ""), 0, false), Strings.Get(lockedMessageKey, new string[] { GetBrainsFolder() }));
                    Application.Exit();
                    return;
                }
                // The chooser is shown when no brains were loaded or when reopening the last brain
                // is turned off.
                bool showBrainChooser = brainCount == 0 || !_settings.ReopenLastBrain;
                Log.Info(LogFormatter.Format(Decode("_[U4$+\u00055\u000B\u001C3\u000CôïëûèÊÉÐÌÖ©£\u0090²\u0083\u0085\u009F\u0090Þ", "£ê\u0083\u001ABî'G°") + showBrainChooser), 954);
                // The last brain is reopened only when there is no pending file and the chooser is
                // not shown.
                if (!_hasPendingFile && !showBrainChooser)
                {
                    OpenLastBrain(null, false);
                }
                if (showBrainChooser)
                {
                    // The chooser appears after 100 ms, and only if no brain window has opened by
                    // then.
                    App.RunAfter(100, () =>
                    {
                        splash.Dismiss();
                        if (!BrainWindowState.IsBrainOpen)
                        {
                            ShowBrainChooser(true);
                        }
                        return false;
                    });
                }
                // A saved account id that doesn't belong to a signed-in account falls back to the
                // local account.
                if (_clientLogic.Accounts.SingleOrDefault(account => account.Id == _settings.LastAccountId && account.IsSignedIn) == null)
                {
                    _settings.LastAccountId = Account.LocalAccountId;
                }
                // Starting from the local account, a signed-in account is picked by tier: Pro,
                // then Plus, then Basic, then any signed-in account. With one Basic and one Plus
                // account signed in, the Plus account is chosen. With none signed in, the local
                // account stays.
                if (_settings.LastAccountId == Account.LocalAccountId)
                {
                    List<Account> signedInAccounts = _clientLogic.Accounts.Where(account => account.IsSignedIn).ToList();
                    Account preferredAccount = signedInAccounts.FirstOrDefault(account => GetAccountTier(account) == LicenseInfo.Tier.Pro);
                    if (preferredAccount == null)
                    {
                        preferredAccount = signedInAccounts.FirstOrDefault(account => GetAccountTier(account) == LicenseInfo.Tier.Plus);
                    }
                    if (preferredAccount == null)
                    {
                        preferredAccount = signedInAccounts.FirstOrDefault(account => GetAccountTier(account) == LicenseInfo.Tier.Basic);
                    }
                    if (preferredAccount == null)
                    {
                        preferredAccount = signedInAccounts.FirstOrDefault();
                    }
                    if (preferredAccount != null)
                    {
                        _settings.LastAccountId = preferredAccount.Id;
                    }
                }
                Log.Info(LogFormatter.Format(Decode("s[W \"'\t\u0018\u0006\u000C9\u000Fçã÷êÔÕÏÁÓ±ê\u0098¶¶\u0092\u0084\u0095\u0097jpt", "y\u001A\u009EýÎpîQÄ")), 998);
                // Sync is given a predicate that reports shutdown and a per-brain callback. That
                // callback posts to the application thread and publishes a sync-sourced content
                // change.
                resolver.Resolve<IClientSyncOrchestrator>().Start(() => _isShuttingDown, brainId =>
                {
                    Application.ExecuteOnApplicationThread(() =>
                    {
                        BrainWindows.TryGetBrain(brainId, null, out BrainSession session);
                        Messenger.Get<BrainContentChangedEvent>().Publish(new ContentChange(ChangeSource.Sync));
                    }, true);
                });
                _searchIndexer = resolver.Resolve<SearchIndexer>();
                _searchIndexer.Start();
                _activeAccountId = _settings.LastAccountId;
                ClientEvents.ActiveAccountChanged += OnActiveAccountChanged;
                // Tips appear when the previous start began but never completed, or when the
                // welcome was not dismissed and fewer than 5 launches have occurred. For example,
                // launchCount 4 with the welcome still open shows tips, while launchCount 5 does
                // not unless the last start failed.
                bool showStartupTips = previousStartBegan && !previousStartCompleted || !welcomeDismissed && launchCount < 5;
                Log.Info(LogFormatter.Format(Decode("", "¥9\u000Eñ") + showStartupTips + Decode("&ldkN@SVJ,#=\r\0\u001B=\u0003\u0013êâüþ\u009A", "") + previousStartBegan + Decode("", "ä¶ÓG") + previousStartCompleted + Decode("]èêáíåßÇÁë¢¹\u009F·\u00AD\u008B\u008C\u0098Á", "") + welcomeDismissed + Decode("", "") + launchCount), 1013);
                if (showStartupTips)
                {
                    splash.Dismiss();
                }
                StartupGuide.Run(showStartupTips, showBrainChooser);
                ScheduleUpdateCheck();
                // StartupCompleted is set only after _startupCompletedDelay, so a crash before
                // then makes the next run count as an incomplete start.
                App.RunAfter(_startupCompletedDelay, () =>
                {
                    _settings.StartupCompleted = true;
                    return false;
                });
                // Warmup runs in the background, and exceptions from that task are logged rather
                // than lost.
                TaskLogging.EnableExceptionLogging(Task.Run(() =>
                {
                    BackgroundWarmup.Run();
                }));
                onStarted?.Invoke();
                NetworkStatus.StatusChanged += OnNetworkStatusChanged;
                // This task waits 10 seconds on a pool thread, then enables the sync scheduler,
                // registers the accounts-in-use provider and connects server accounts.
                TaskLogging.EnableExceptionLogging(Task.Run(() =>
                {
                    Thread.Sleep(TimeSpan.FromSeconds(10d));
                    _syncScheduler = resolver.Resolve<SyncScheduler>();
                    _syncScheduler.SetEnabled(true);
                    AccountService accountService = resolver.Resolve<AccountService>();
                    accountService.SetAccountsInUseProvider(new AccountService.GetAccountsInUse(CollectAccountsInUse));
                    accountService.AccountStateChanged += OnAccountStateChanged;
                    // Only accounts with a non-empty ServerId are connected. If the current active
                    // account isn't among them, the first one in the list becomes the active
                    // connection.
                    List<Account> serverAccounts = _clientLogic.Accounts.Where(account => account.ServerId != Guid.Empty).ToList();
                    if (serverAccounts.Count > 0)
                    {
                        Guid activeId = _activeAccountId;
                        if (!serverAccounts.Any(account => account.Id == _activeAccountId))
                        {
                            activeId = serverAccounts[0].Id;
                        }
                        foreach (Account account in serverAccounts)
                        {
                            bool isActive = account.Id == activeId;
                            ConnectAccount(account, false, isActive);
                        }
                    }
                }));
                // The finished flag is set once every step above has run or been scheduled, before
                // the delayed account task has necessarily completed.
                _startupFinished = true;
                // The probe is created and disposed immediately; no reference to it is kept.
                StartupProbe probe = new StartupProbe(ProbeTarget.Default, null);
                probe.Dispose();
                Log.Info(LogFormatter.Format(Decode("", "Á1h}î1")), 1072);
            }
            catch (Exception ex)
            {
                App.ReportException(Decode("", ""), ex, true);
            }
        }
    }
}
