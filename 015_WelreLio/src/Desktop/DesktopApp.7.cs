/*
 * Runs desktop start-up as one asynchronous sequence. StartAsync fills the partial class's shared
 * fields from the resolver, checks the version, update and data-folder state, and then runs
 * migration, brain loading, upgrades and the Windows file-association prompt, with the splash
 * window shown meanwhile. A run-state check on the previous run decides session recovery, and a
 * lock-file check can end start-up before any brain is chosen. Last, it picks the brain to open,
 * hooks sync and license events, calls onStarted, and leaves update checks and sync connection to
 * background tasks. Any exception thrown in the sequence lands in a single catch at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Sharing;
using WelreLio.Core.Storage;
using WelreLio.Client;
using WelreLio.Client.Accounts;
using WelreLio.Client.Brains;
using WelreLio.Client.Import;
using WelreLio.Client.Sync;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Desktop.Notifications;
using WelreLio.Desktop.Services;

namespace WelreLio.Desktop
{
    public partial class DesktopApp
    {
        /// <summary>
        /// Each early return leaves the later steps undone. Exceptions thrown after any await still
        /// reach the final catch. Exceptions inside the fire-and-forget tasks near the end do not,
        /// because those tasks are never awaited here.
        /// </summary>
        public static async Task StartAsync(PlatformContext platform, IDependencyResolver resolver, Action onStarted)
        {
            // The banner is text from Reveal around the entry assembly's version. Its length sets
            // the separator's length below.
            string banner = Reveal("T^ÑäöØÓÉÆØ\u009D\u0080®¡²\u0094\u0088\u009EÕªayapOI\u000E", "¡ã\u000EãÉ|=\u008AÙT")
                            + string.Format("{0}", Assembly.GetEntryAssembly().GetName().Version)
                            + Reveal("±»", "");
            var separator = new StringBuilder();
            bool showHome;

            // One Reveal piece is appended per banner character, so the separator grows with the
            // banner. A 20-character banner gives 20 pieces.
            for (int index = 0; index < banner.Length; index++)
            {
                separator.Append(Reveal("\r", "q¯N¾È(Kþç"));
            }

            // The separator is written on both sides of the banner in a single log entry.
            Log.Info(LogEntry.Create(Reveal("íäÿ", "Î\u000B¡lM\u0013ÎNO\u001F") + separator.ToString() + Reveal("\u0094", "b±\u0016t") + banner + Reveal("\u0090", "Þ\taQ\u009C\u0005") + separator.ToString() + Reveal("I", "\"ãzÂU$=ûk"), Array.Empty<object>()), 531);

            // These defaults are overwritten from settings before recoverSession reads them. With
            // these values recoverSession would be false.
            bool previousRunStarted = false;
            bool previousRunCompleted = true;
            bool previousCleanExit = true;
            int startAttempts = 0;
            SplashWindow splash = null;
            showHome = false;

            try
            {
                _platform = platform;
                _nativeUtilities = resolver.Resolve<INativeDesktopUtilities>();
                _paths = resolver.Resolve<PathProvider>();
                _systemInfo = resolver.Resolve<SystemInfo>();
                _desktopServices = resolver.Resolve<DesktopServices>();

                _settings = resolver.Resolve<DesktopSettings>();
                // The edition is read from AppEnvironment here, and AppEnvironment is resolved a
                // second time for _environment further down.
                _features = new FeatureSet(resolver.Resolve<AppEnvironment>().Edition);
                _brains = resolver.Resolve<BrainManager>();
                _selectionState = new SelectionState();
                _dragState = new DragState();
                _syncService = resolver.Resolve<SyncService>();
                _searchIndex = resolver.Resolve<SearchIndex>();

                _dialogs = resolver.Resolve<DialogService>();
                _history = new NavigationHistory();
                _keyboardState = new KeyboardState();
                _clipboardState = new ClipboardState();

                _attachmentService = resolver.Resolve<AttachmentService>();
                _reminderService = resolver.Resolve<ReminderService>();

                _connection = resolver.Resolve<ConnectionSettings>();
                _accountService = resolver.Resolve<AccountService>();
                _environment = resolver.Resolve<AppEnvironment>();

                // One handler serves both opening and closing, so it must work out the dialog
                // state itself rather than rely on which event fired.
                _dialogs.DialogOpened += OnDialogStateChanged;
                _dialogs.DialogClosed += OnDialogStateChanged;

                _syncService.StatusChanged += OnSyncStatusChanged;

                Version lastRunVersion;
                // TryParse leaves lastRunVersion null when the stored text is missing or cannot be
                // parsed, which skips the downgrade check below.
                Version.TryParse(_settings.LastRunVersion, out lastRunVersion);

                Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;

                if (lastRunVersion != null && lastRunVersion > currentVersion && !_skipVersionCheck)
                {
                    Log.Error(LogEntry.Create(Reveal("", "") + string.Format("{0}", lastRunVersion) + Reveal("]Z×íýåôËÅ\u0092", "p;äâ\u0018á\u0087ä") + string.Format("{0}", currentVersion), Array.Empty<object>()), 570);

                    _dialogs.Ask(Strings.Translate(Reveal("", "\u00ADý\u001A¢¥í\u008CF|dK"), new string[] { lastRunVersion.ToString() }),
                                 Strings.Translate(Reveal("", ""), 1, new string[] { currentVersion.ToString(), lastRunVersion.ToString() }),
                                 new string[] { Strings.Translate(Reveal("", "\u0013«^tÌm}5"), 0, false) });

                    ExitApplication(false, true, false, false, false);

                    return;
                }

                _settings.LastRunVersion = _appVersion.ToString();

                // The update target is read and then cleared at once, so the mismatch check runs
                // for only one start after an update request.
                Version updateTarget = _settings.UpdateTargetVersion;
                _settings.UpdateTargetVersion = null;

                // The dialog opens only when an update target was recorded and differs from the
                // running version. Only the retry choice stops start-up. The other button lets
                // start-up go on with the current version.
                if (updateTarget != null && updateTarget != currentVersion)
                {
                    Log.Error(LogEntry.Create(Reveal("ÍãêÍÁÌ×É\u00AD¤¼ù\u0097\u0086\u009DÕ\u0096qxf9UWJTH&.q:*\u0012M\u0010\u0012äïõåûËØ\u0093Ì¤º¼¿²\u008AË\u0096\u009Cumlbx@\u000BGI/)n'9\u0010\u001E\u0010\n\u000B¨\u00ADØúÑÝ\u0090ÁÛ·¿ºµ\u008FÈ\u009A\u0086\u0099dxv~\u0001\\@\u000C\u001D", "") + string.Format("{0}", updateTarget) + Reveal("", "") + string.Format("{0}", currentVersion), Array.Empty<object>()), 581);

                    string retryLabel = Strings.Translate(Reveal(" \u001E\u0001\u0015ó¦ÌùóÐÂÜÌ¥", ""), 0, false);

                    if (_dialogs.Ask(Strings.Translate(Reveal("5\u0005\u000Cêþ½ÜÀÁÃÓÙ\u0090¤\u0087©\u0084\u0086\u009A\u0090¨kEwnvB\\FU,$", ""), 0, false),
                                     Strings.Translate(Reveal("\u001F\u0013\u001A\0\u0004SÂêûõÅÃúÚé³®°¬º²\u0082º\u009Et\\tjlOBZ", "Ã\tè¤Y"), 1, false),
                                     new string[] { retryLabel, Strings.Translate(Reveal("", "?lö1@JØ"), 0, false) }) == retryLabel)
                    {
                        // The error and the exit are queued onto the Xwt application thread, and
                        // StartAsync returns without waiting for them.
                        Xwt.Application.ExecuteOnApplicationThread(() =>
                        {
                            if (AppEnvironment.IsWindows)
                            {
                                Ui.ShowError(Reveal("", "") + updateTarget.ToString(), true);
                            }
                            else
                            {
                                Ui.ShowError(Reveal("ÆÁÈ³¹ë÷ð\u0092\u0085\u0091\u0099qkxv1EBY\u0014&&'92\n\r\u0017WöááòòÓØ\u009FÌ°£¯¡¹Ü\u009CÌ", "«\tÔ%¿Ín\u0011\u0095ý_¿") + updateTarget.ToString(), true);
                            }

                            ExitApplication(false, true, false, false, false);
                        }, true);

                        return;
                    }
                }

                // A stored custom address replaces the connection's server address for this run,
                // and the address goes into the warning as a log argument.
                if (_settings.CustomServerAddress != null)
                {
                    _connection.ServerAddress = _settings.CustomServerAddress;

                    Log.Warn(LogEntry.Create(Reveal("¯\u009B\u009Blnus>RCAQ(&(v9\r\u0019\u0017\u001Aôèüì¼×Å\u0091ãÄö°\u0089", ""), new object[] { _settings.CustomServerAddress }), 599);
                }

                Ui.HomeFolder = _nativeUtilities.GetHomeFolder();

                // The label in the home-folder log line depends only on whether the app runs
                // sandboxed.
                string dataLabel =
                    AppEnvironment.IsSandboxed ? Reveal("öÁÁÒÒ³¸", "z8¶8<") :
                    Reveal("V#*\u001F\u0004", "");

                Log.Info(LogEntry.Create(dataLabel + Reveal("²´\u0080", "þê\u0082&$×À") + Ui.HomeFolder, Array.Empty<object>()), 605);

                Log.Info(LogEntry.Create(Reveal("", "|¹Âf\u0082/1æ") + string.Format("{0}", _settings.TelemetryDisabled), Array.Empty<object>()), 606);

                // Preview builds show a notice that includes the home folder, then log a warning
                // with the same folder.
                if (_environment.IsPreview)
                {
                    _dialogs.ShowMessage(Strings.Translate(Reveal("\u0095¥¬\u008A\u009EÝ¯lzegnJ^G_%\u0007?3/\u0005\u001F\u001B\u0017çÔ÷æèÆÇ", "ÝÒ/ð\u008CJ"), 0, false),
                                         Strings.Translate(Reveal(">ðûÿå°ðÂÀÏ±¸\u00A0¤©\u0081\u008F½\u0089dznbtJLa@33+8", ""), 1, new string[] { Ui.HomeFolder }));

                    Log.Warn(LogEntry.Create(Reveal("\u009D\u0094\u008F\u0086\u0099\u0090ëâåü÷ÎÁØÓ+\"%<7\u000E\u0001\u0018\u0013jmd\u007FvI@[RU¬§¾±\u0088£åùí\u0090\u009C\u0083\u0095³¼ª²ÝJ\\VH`|fxzd\u0018\u000B\n4\"#U8ÆÞÔÛËãé¾", "") + Ui.HomeFolder + Reveal("", ""), Array.Empty<object>()), 610);
                }

                // Emulation is only checked and logged for sandboxed runs and changes nothing
                // else.
                if (AppEnvironment.IsSandboxed && _nativeUtilities.IsUnderEmulation())
                {
                    Log.Info(LogEntry.Create(Reveal("", "7{?í"), Array.Empty<object>()), 615);
                }

                string dataFolder = GetDataFolder();

                Log.Info(LogEntry.Create(Reveal("}YR0k\u0010+\u0001\u000E\0\u0006\\ÇããýüÒÂÆÂøé", "mB\u0090î7Þ9") + dataFolder, Array.Empty<object>()), 620);

                // An unsupported data location only produces a warning, and start-up carries on
                // with that folder.
                if (_platform.GetService<INativeClientUtilities>().IsUnsupportedLocation(dataFolder))
                {
                    Log.Warn(LogEntry.Create(Reveal("$?\u0016i`q", "") + dataFolder + Reveal("", ""), Array.Empty<object>()), 622);
                }

                // For sandboxed runs, the sandbox is prepared and the telemetry setting is passed
                // down before any data migration.
                if (AppEnvironment.IsSandboxed)
                {
                    DataMigration.PrepareSandbox();
                    _nativeUtilities.SetTelemetryDisabled(_settings.TelemetryDisabled);
                }

                // A reload is forced on the first run when legacy data exists, even if the stored
                // ReloadOnStart flag is false.
                _reloadRequired = _settings.ReloadOnStart;

                if (_settings.IsFirstRun && _nativeUtilities.HasLegacyData())
                {
                    _reloadRequired = true;
                }

                // Legacy migration and the importer run together, either when the native layer
                // asks for migration or when a reload is required.
                if (_nativeUtilities.NeedsMigration() || _reloadRequired)
                {
                    DataMigration.RunLegacyMigration();

                    LegacyImporter.Run();
                }

                // The previous run's flags are copied out before RunStarted and RunCompleted are
                // overwritten. Swapping the order would make recoverSession judge the current run
                // instead.
                _lastRunState = _settings.LastRunState;
                previousRunStarted = _settings.RunStarted;
                previousRunCompleted = _settings.RunCompleted;
                previousCleanExit = _settings.CleanExit;
                startAttempts = _settings.StartAttempts;

                // RunCompleted stays false until the delayed callback further down sets it. If
                // this run dies before then, the next start sees started-but-not-completed.
                _settings.RunStarted = true;
                _settings.RunCompleted = false;

                Log.Info(LogEntry.Create(Reveal("", ""), Array.Empty<object>()), 649);

                bool signedIn = resolver.Resolve<AccountSession>().IsSignedIn();

                // The splash text, and the last flag passed to the splash window, depend on
                // whether an account session is already signed in.
                string splashText =
                    signedIn ? Strings.Translate(Reveal("", "¢Íd\u0097\u0016\t7"), 0, false) :
                    Strings.Translate(Reveal("", ""), 0, false);

                splash = new SplashWindow(_appTitle, _settings.WindowBounds, true, splashText, !signedIn);

                splash.Show();

                Log.Info(LogEntry.Create(Reveal("\u0014('/\r\u001B\u0015:\u001Bñí×ûÕÉ", "\u0016Ð²¬\rÌ)<HîKK<þª"), Array.Empty<object>()), 658);

                // If the brain manager is not ready, start-up exits here, before the index or any
                // brain is loaded.
                if (!_brains.IsReady())
                {
                    ExitApplication(false, true, false, false, false);
                    return;
                }

                // The count is taken before LoadIndex and LoadBrains. It is used later only to
                // decide whether the home screen is shown.
                int brainCount = _brains.GetBrainCount();

                Log.Info(LogEntry.Create(Reveal("", ""), Array.Empty<object>()), 667);

                _brains.LoadIndex();

                // Refreshing the account session runs on the thread pool. Any failure is logged
                // and swallowed, so start-up goes on with whatever session state exists.
                await Task.Run(() =>
                {
                    Log.Info(LogEntry.Create(Reveal("¢\u008Cauz|rD\n|QX4, 4\u0010", "¼w\u00867¥¸ÅÊÞ\u000BÙ"), Array.Empty<object>()), 674);

                    try
                    {
                        resolver.Resolve<AccountSession>().Refresh();
                    }
                    catch (Exception refreshError)
                    {
                        Log.Error(LogEntry.Create(Reveal("", "&@*®\u001D\u001E¶") + string.Format("{0}", refreshError), Array.Empty<object>()), 678);
                    }
                });

                Log.Info(LogEntry.Create(Reveal("L@JA_2 \u000C:4\u0001\u0005\u0006;òæçûï", ""), Array.Empty<object>()), 682);

                _brains.LoadBrains();

                Log.Info(LogEntry.Create(Reveal("n[V/(>3\u0013\u0004\u0002\u0012\u001Däú¡ßóÍßÛØ¬®´°", "îp \u00AD1@?\u001C\u0008"), Array.Empty<object>()), 685);

                // AppServices is initialized after the brains load, and before FindMissingBrains
                // and the AppServices.Get call in the sync handler below.
                AppServices.Initialize();

                Log.Info(LogEntry.Create(Reveal("p[1\u000E2>#\u001A\u000E\u001F\u0013ÀêæøäÎÜÐß·¥£±º\u0095", ""), Array.Empty<object>()), 688);

                List<string> missingBrains = _brains.FindMissingBrains();

                if (missingBrains.Count > 0)
                {
                    Log.Info(LogEntry.Create(Reveal("Cnf[AClG]*$\u00159+\u0007)\u001D\tçêäøìÌÉÀ\u009A§§º¸¹Ä", "") + string.Format("{0}", missingBrains.Count) + Reveal("\tRVZ", "òð»\u0089ö\u0089"), Array.Empty<object>()), 692);

                    // When every known brain folder is missing, the data folder itself is taken to
                    // be wrong, and the user may pick another folder or quit. When only some are
                    // missing, the names are listed and start-up continues.
                    if (missingBrains.Count == _brains.KnownBrainFolders.Count)
                    {
                        Log.Error(LogEntry.Create(Reveal("âï\u0094Ý«¥µ¤þ\u0086\u0084\u0096\u0099i)cbsHMAC{h\u000C9(\u0008\u000F\u001C^ô§èüòÇ\u008AÐÖÆæ»µ·\u008B\u008DÐ\u0095\u008Cgdz6FK\u0010QW))s3\u000FH\u0014F\0ª«ÓêËÎÀÒ\u009C·¢´øª\u0095\u0088\u0086Ûwe1kzJHWOb=82~'\u001E\u0012\u0013ïû¯úòÇÊÆÐ¯©àûò", "f3¼P½á²"), new object[] { GetDataFolder() }), 697);

                        string answer = _dialogs.Ask(Strings.Translate(Reveal("ÎáûÈÆÜðÒ¨¯·«£\u008F\u008B\u0096\u0097*_{mLB", "#=éB¶ÌÜ\u0012`íó\u009B¡FÕ\u0002\u0005a"), 0, false),
                                                     Strings.Translate(Reveal("OfzKGCqQ)(6(\"\0\n\u0015\u0016ªÎüíÉÕËóÓ¯®´ª\u0092\u008F\u009E\u0087\u0092mm", ""), new string[] { GetDataFolder() }),
                                                     new string[]
                                                     {
                                                         Strings.Translate(Reveal("\u007F,'<91\u0002C5\u000BòåùôÿÑÅÜÔï\u0099º¿©", ""), 0, false),
                                                         Strings.Translate(Reveal("9ðèùùíãÃßÞ¤º\u008C¾¸\u0087\u0080ÜªddjuifYSP.4\u0008:0\u0007\u000F\u0003", "Äø2\u008B\u0015êx"), 0, false)
                                                     });

                        // The answer is matched against translated labels. An answer matching
                        // neither label leaves start-up running with the current folder.
                        if (answer == Strings.Translate(Reveal("OfzKGCqQ)(6(\"\0\n\u0015\u0016ªØ÷õÅÄÚ÷Î¢£¿«\u0099\u0089\u0081\u0090\u009Eq", "Ù\u0094ÛÂÉKm¾ë\u001A"), 0, false))
                        {
                            var folderDialog = new Xwt.SelectFolderDialog(Strings.Translate(Reveal(";ïìøôÅ\u0087àÅÛ£©¡¿\u008F\u008B\u008A\u0085ÓVi\u007F\u007FB\\mD\\-%!\u001F\u000F\u000B\n\u0010\u000EÇãðôðÁùÝÏ®¬", ""), 0, false));

                            // Cancelling the folder picker ends StartAsync here, so the later
                            // steps, including the lock check and brain selection, do not run.
                            if (!folderDialog.Run(Navigator.MainWindow))
                            {
                                return;
                            }

                            await ChangeDataFolderAsync(folderDialog.Folder, true);
                        }
                        else if (answer == Strings.Translate(Reveal("", ""), 0, false))
                        {
                            ExitApplication(true, true, true, true, false);
                        }
                    }
                    else
                    {
                        // The log gets the missing count and the known-folder count as arguments.
                        // For example, 2 of 5 missing lands here rather than in the all-missing
                        // branch.
                        Log.Error(LogEntry.Create(Reveal("", "¿?\u0006OZ"), new object[] { missingBrains.Count, _brains.KnownBrainFolders.Count }), 711);

                        _dialogs.ShowMessage(Strings.Translate(Reveal("ÂõïüòÐìÞÔÛ£¿\u0097³\u0087\u008A\u009BÙªoyx~", ""), 0, false),
                                             Strings.Translate(Reveal("ÐëÁÎÀÆú¬¦µ½\u00AD¥\u0085\u0091\u0098h$RwjJIZO\u0004 >3\u001A\u0004\u0018\u0012<îäëóï×", ""), new string[] { string.Join(Reveal("\u0002\"6", "8¿+äÐ½^W\u0094Ï "), missingBrains) }),
                                             new string[] { Strings.Translate(Reveal("", ""), 0, false) });
                    }
                }

                Log.Info(LogEntry.Create(Reveal("ÃÿñëÏÌØÒ¸¬\u0092¥¿\u008C\u0082µ\u0093nl]xpLX\\H", ""), Array.Empty<object>()), 716);

                // The native client utilities get the data folder again after the missing-brain
                // handling, which may have changed it through ChangeDataFolderAsync. The resolved
                // ThumbnailCache instance is not kept.
                resolver.Resolve<INativeClientUtilities>().SetDataFolder(GetDataFolder());
                resolver.Resolve<ThumbnailCache>();
                LoadPreferences();

                Log.Info(LogEntry.Create(Reveal("HloPHSC|0\"76\u0004\u000C-\u001F\u0013åùëßÉËËÆ", "õ\u001AÑ+Æmó.d"), Array.Empty<object>()), 724);

                RegisterCommands();

                string tempFolder = _paths.GetTempFolder();

                // The temp folder is removed recursively on every start. A failure is logged as a
                // warning and does not stop start-up.
                if (Directory.Exists(tempFolder))
                {
                    Log.Info(LogEntry.Create(Reveal("dBBPH*$6x+\u0003\0\u0004[äæüóû×\u008C", "") + tempFolder, Array.Empty<object>()), 730);

                    try
                    {
                        Directory.Delete(tempFolder, true);
                    }
                    catch (Exception deleteError)
                    {
                        Log.Warn(LogEntry.Create(Reveal("`TP_1<&93D\u001C\u001A\u0010ìâ®ñùÏÏÅÑÑ¡í\u00A0¾\u008F\u0099Ð\u0093\u0097thwoM[I\u0017e", "¦®E\u008A²n\u0019d»èÁ\u0005§") + tempFolder + Reveal("'»¨", "ìç¦þ\u008DH\u00A0xÒkÏ") + string.Format("{0}", deleteError), Array.Empty<object>()), 734);
                    }
                }

                Log.Info(LogEntry.Create(Reveal("", ""), Array.Empty<object>()), 738);

                // Analytics reporting follows the telemetry setting, and machine details are set
                // before Initialized is raised and the session started.
                Ixlerio.Analytics.ReportingEnabled = !_settings.TelemetryDisabled;
                Ixlerio.Analytics.MachineName = _systemInfo.GetMachineName();
                Ixlerio.Analytics.OperatingSystem = _systemInfo.GetOperatingSystem();
                Ixlerio.Analytics.Initialized = true;
                Ixlerio.Reporting.Session.Start();

                // && binds tighter than ||. The machine counts as slow when its performance score
                // is between 0 and 7, or when it runs from a removable drive whose speed score is
                // between 0 and 7. A score of -1 never counts. For example, _performanceScore 5
                // gives 5000 and 5000 ms, while 8 gives 200 and 3500 ms.
                bool slowMachine = _performanceScore < 8 && _performanceScore > -1 || _runningFromRemovableDrive && _driveSpeedScore < 8 && _driveSpeedScore > -1;
                int initialDelay = slowMachine ? 5000 : 200;
                int splashDelay = slowMachine ? 5000 : 3500;
                BrainUpgrader upgrader = resolver.Resolve<BrainUpgrader>();

                Log.Info(LogEntry.Create(Reveal("\u0081§»¸\u00A0\u0085\u0083\u008AuwzpxaXPQQ5", "Êk\u009Côï>¶\u000C"), Array.Empty<object>()), 750);

                List<BrainUpgradeInfo> pendingUpgrades = _brains.GetPendingUpgrades();

                // Pending brain upgrades run on the thread pool and are awaited. initialDelay is
                // spent only when there is nothing to upgrade.
                if (pendingUpgrades.Count > 0)
                {
                    Log.Info(LogEntry.Create(Reveal("ÖðÆËßûÐ´¿¡«\u0096\u008C\u0094µ\u008Cgdzh\u0002\u0004\u0010TQ0\"'`A", "\u008Ej:b\u001FÙB9") + string.Format("{0}", pendingUpgrades.Count), Array.Empty<object>()), 753);

                    await Task.Run(() =>
                    {
                        _brains.Upgrade(pendingUpgrades, upgrader);
                    });
                }
                else
                {
                    await Task.Delay(initialDelay);
                }

                if (AppEnvironment.IsWindows)
                {
                    bool associationsRegistered = _settings.FileAssociationsRegistered;

                    Log.Trace(LogEntry.Create(Reveal("î¡¿¦°\u008E\u0080\u009DÛ¸kM{uEtKTN \"4+\u007F[M", "6\u0094|v\u000E«å?\u00A0") + string.Format("{0}", associationsRegistered), Array.Empty<object>()), 763);

                    // The stored flag is cleared before registration and set back to true only
                    // after the registration task has run. A run that stops in between leaves it
                    // false.
                    _settings.FileAssociationsRegistered = false;
                    bool register = true;

                    // The user is asked only when associations were not registered before.
                    // Otherwise registration runs again without a prompt.
                    if (!associationsRegistered)
                    {
                        string registerLabel = Strings.Translate(Reveal("", "@¢ù×\u001FS*4"), 0, false);

                        register = _dialogs.Ask(Strings.Translate(Reveal("CcuyNLt^M$.??2\r\u000E\u0004\u001Eì¥ÆðÔËË", "\u0097³Sg@X8]O"), 0, false),
                                                Strings.Translate(Reveal("Ggqur@hZI *#3\u000E\u0001\n\0\u001Aè©ÃðïÐËÖÝ", ""), 0, false),
                                                new string[] { Strings.Translate(Reveal("k[]!&4\u001C6\u0015\u000C\u0016\u0017çÚõöìÆÄ\u009Dþ¨»®´±\u0081¸\u0097\u0098skg", "\u0003Ê\u0018HúåÖ"), 0, false), registerLabel }) == registerLabel;
                    }

                    if (register)
                    {
                        Log.Trace(LogEntry.Create(Reveal("", "\u0096¯jî'\u0089oP\u0008aç u"), Array.Empty<object>()), 777);

                        // Registration errors are caught and logged inside the task, so the flag
                        // below is set to true even when registration threw.
                        await Task.Run(() =>
                        {
                            try
                            {
                                string folder = GetDataFolder();
                                resolver.Resolve<INativeClientUtilities>().RegisterFileAssociations(folder, Reveal("", "\n\u0091Æ]ÌË9"), true, false);
                            }
                            catch (Exception registerError)
                            {
                                Log.Error(LogEntry.Create(Reveal("ßÙËÊÆÉ\u00AD¤¼ù\u0097\u008F\u0087\u0099\u0099$b|pTNOYU9#??\u007F\u0007\u0019\0\u001AááýòðÑ\u008CÀß\u00A0º¬¾çÄ", "®b\u001DlßiîLV") + registerError?.ToString(), Array.Empty<object>()), 785);
                            }
                        });

                        Log.Trace(LogEntry.Create(Reveal("JdxlvGA\u0014H'(\"46E\u001B\u0012\t¡ëàûíÈÎÆÜ¤é", "²\u001EáP¦\u009CO"), Array.Empty<object>()), 788);

                        _settings.FileAssociationsRegistered = true;
                    }
                    else
                    {
                        Log.Trace(LogEntry.Create(Reveal("", "¤otáª\u00194S»jP"), Array.Empty<object>()), 792);
                    }
                }

                // splashDelay, chosen above, is passed with a callback that dismisses the splash.
                // If _licenseExpired is set, the callback also shows the expiry message and an
                // error, then exits. The callback always returns false.
                Ui.RunLater(splashDelay, () =>
                {
                    splash.Dismiss();

                    if (_licenseExpired)
                    {
                        _dialogs.ShowMessage(Strings.Translate(Reveal("\u001D2-\u0016\r\u0014\u001F¯ÊêâüáÓÂÐ²¢ª", ""), 0, false),
                                             Strings.Translate(Reveal("\u008C\u00AD¼¥¼\u0083\u008EÜ»d|nSeTB@\\$", ""), 1, false),
                                             new string[] { Strings.Translate(Reveal("(\u0004\u000C\u000BéãºÔé", "ÆB½£"), 0, false) });

                        Ui.ShowError(Reveal("Õ°¿¢ªÚÈÁ\u0082\u008Bs%fqEE\\TU-d272I\u0019\u001C\u001Eàûñþð\u0094\u009E", "á¶k¹Î"), true);

                        ExitApplication(false, true, false, true, false);
                    }

                    return false;
                });

                Log.Info(LogEntry.Create(Reveal("", "\u001F)M¾u«5BçÈ\u001BÛ\u0080d") + GetDataFolder() + Reveal(">", "j7»²®ý£W\u009E"), Array.Empty<object>()), 808);

                try
                {
                    string lockFile = Path.Combine(GetDataFolder(), DataFiles.LockFileName);

                    // Opening an existing lock file with FileMode.Open and default sharing throws
                    // when another process holds it open. Any exception here ends start-up with a
                    // message naming the data folder.
                    if (File.Exists(lockFile))
                    {
                        using (File.Open(lockFile, FileMode.Open)) { }
                    }
                }
                catch (Exception lockError)
                {
                    Log.Error(LogEntry.Create(Reveal("dHY[[!l'5A\t\u000C\u0015\u0018÷ø²", "Îb³=(") + GetDataFolder() + Reveal("Ô\"Lht{UXZU/ro", "«\u009Fq>\u0013}ìKdËØ") + string.Format("{0}", lockError), Array.Empty<object>()), 818);

                    string lockMessage =
                        AppEnvironment.IsWindows ? Reveal("G{bxl\u000BjRS--+\u00022%\u0008\u0011\u001CóôÌçýÊÄÂþÐª©±©¯\u0088\u0093", "^\u0013Û´×û\u009D") :
                        Reveal("", "");

                    _dialogs.ShowMessage(Strings.Translate(Reveal("", ""), 0, false),
                                         Strings.Translate(lockMessage, new string[] { GetDataFolder() }));

                    // Here the app calls Xwt.Application.Exit directly rather than
                    // ExitApplication.
                    Xwt.Application.Exit();

                    return;
                }

                // The home screen is shown when there are no brains or when opening the last brain
                // is turned off. For example, brainCount 0 gives true whatever the setting.
                showHome = brainCount == 0 || !_settings.OpenLastBrainOnStart;

                Log.Info(LogEntry.Create(Reveal("", "\u0095Û¹F«") + string.Format("{0}", showHome), Array.Empty<object>()), 826);

                // A default brain is created only when not running from a removable drive and the
                // home screen is not being shown.
                if (!_runningFromRemovableDrive && !showHome)
                {
                    CreateDefaultBrain(null, false);
                }

                if (showHome)
                {
                    // This callback dismisses the splash and opens the home screen only if the
                    // main window is not already visible. The splash may therefore be dismissed by
                    // both callbacks.
                    Ui.RunLater(100, () =>
                    {
                        splash.Dismiss();

                        if (!MainWindowState.IsVisible)
                        {
                            ShowHome(true);
                        }

                        return false;
                    });
                }

                // The stored last brain is kept only if exactly one available brain has that id.
                // SingleOrDefault throws if more than one matches, and that exception reaches the
                // final catch.
                if (_brains.Brains.SingleOrDefault(brain => brain.Id == _settings.LastBrainId && brain.IsAvailable) == null)
                {
                    _settings.LastBrainId = BrainInfo.None;
                }

                // The fallback picks the first available brain the user owns, then one they can
                // edit, then one they can view, then any available brain. With no available
                // brains, LastBrainId stays None.
                if (_settings.LastBrainId == BrainInfo.None)
                {
                    List<BrainInfo> availableBrains = _brains.Brains.Where(brain => brain.IsAvailable).ToList();

                    BrainInfo candidate = availableBrains.Where(brain => GetAccessLevel(brain) == BrainAccess.Owner).FirstOrDefault();

                    if (candidate == null)
                    {
                        candidate = availableBrains.Where(brain => GetAccessLevel(brain) == BrainAccess.Editor).FirstOrDefault();
                    }

                    if (candidate == null)
                    {
                        candidate = availableBrains.Where(brain => GetAccessLevel(brain) == BrainAccess.Viewer).FirstOrDefault();
                    }

                    if (candidate == null)
                    {
                        candidate = availableBrains.FirstOrDefault();
                    }

                    if (candidate != null)
                    {
                        _settings.LastBrainId = candidate.Id;
                    }
                }

                Log.Info(LogEntry.Create(Reveal("ÄâüùÍÞâÁÑ¥\u0082¦¸\u008A\u008C\u0083\u0083\u008Cgy{i\u0002`^^J,-?3\u001B\r", "gpkD\u001EÁØ"), Array.Empty<object>()), 870);

                // The first handler reads _syncAllowed on every call, so later changes to the
                // field take effect. The second handler opens the given brain on the Xwt
                // application thread and then posts a brain-unavailable notification.
                resolver.Resolve<SyncService>().SetHandlers(() => _syncAllowed, brainId =>
                {
                    Xwt.Application.ExecuteOnApplicationThread(() =>
                    {
                        NavigationResult result;
                        Navigator.OpenBrain(brainId, null, out result);
                        AppServices.Get<NotificationCenter>().Post(new Notification(NotificationTexts.BrainUnavailable));
                    }, true);
                });

                // The active brain id is taken only after the fallback above has run, so it is
                // either an available brain or None.
                _activeBrainId = _settings.LastBrainId;

                LicenseManager.LicenseChanged += OnLicenseChanged;

                // && binds tighter than ||. Recovery happens when the last run started but never
                // completed, or when it did not exit cleanly with fewer than 5 start attempts. For
                // example, started true and completed false gives true even with 7 attempts.
                bool recoverSession = previousRunStarted && !previousRunCompleted || !previousCleanExit && startAttempts < 5;

                Log.Info(LogEntry.Create(Reveal("éãùìÎéÑÏ§ª¤²ºßÌ", "") + string.Format("{0}", recoverSession) + Reveal("\u001C\":!46\u0005\u000C\0\u0012íçÇöí÷ÙÝÔ¨¦¨ì", "®wa´\u000C9") + string.Format("{0}", previousRunStarted) + Reveal("\u0003KAHS/.5/\u000B\u0006\u001E$\u000B÷úúìÄÌâßÓ\u00AD¦³µ´\u008E\u0083\u0090Æ$", "") + string.Format("{0}", previousRunCompleted) + Reveal("Únhcc[]EGm ;\u00019/\t\n\u001EC", "ø\u0008þúÏ¤\u0080è¾ø") + string.Format("{0}", previousCleanExit) + Reveal("z\r\t\u001C\u0002/ñåÆðÍÂýÐß¬¤µ«å", "") + string.Format("{0}", startAttempts), Array.Empty<object>()), 882);

                StartupRecovery.Apply(recoverSession, showHome);

                // RunCompleted becomes true only in this callback, passed with _stableRunDelay. It
                // returns false.
                Ui.RunLater(_stableRunDelay, () =>
                {
                    _settings.RunCompleted = true;
                    return false;
                });

                // The update check runs in the background without being awaited, and TaskMonitor
                // takes care of logging its exceptions.
                TaskMonitor.EnableExceptionLogging(Task.Run(() =>
                {
                    UpdateChecker.CheckForUpdates();
                }));

                // onStarted may be null. It is called before the background sync setup below has
                // run.
                onStarted?.Invoke();

                NetworkStatus.Changed += OnNetworkStatusChanged;

                TaskMonitor.EnableExceptionLogging(Task.Run(() =>
                {
                    // The background task waits 10 seconds before enabling the sync scheduler, the
                    // account monitor and brain connections, so these start well after onStarted.
                    Thread.Sleep(TimeSpan.FromSeconds(10d));

                    _syncScheduler = resolver.Resolve<SyncScheduler>();
                    _syncScheduler.SetEnabled(true);

                    AccountMonitor accountMonitor = resolver.Resolve<AccountMonitor>();
                    accountMonitor.SetAccountsProvider(new AccountMonitor.GetAccountsInUse(CollectAccountsInUse));
                    accountMonitor.AccountChanged += OnAccountChanged;

                    // Only brains with a non-empty account id are connected. Ordering by a bool
                    // puts false before true, so the active brain is connected last.
                    foreach (BrainInfo brain in _brains.Brains
                                 .Where(candidateBrain => candidateBrain.AccountId != Guid.Empty)
                                 .OrderBy(candidateBrain => candidateBrain.Id == _activeBrainId)
                                 .ToList())
                    {
                        ConnectBrain(brain, false);
                    }
                }));

                // _startupComplete is set while the delayed sync task may still be waiting, so it
                // does not mean brains are connected.
                _startupComplete = true;

                // The startup marker is created and disposed at once, rather than held across any
                // work.
                var startupMarker = new UsageMarker(UsageMarkerKind.Startup, null);
                startupMarker.Dispose();

                Log.Info(LogEntry.Create(Reveal("", "Ïaá\u0013ûryúY3Ý£"), Array.Empty<object>()), 929);
            }
            catch (Exception startupError)
            {
                // Every failure thrown in the sequence, including one from an awaited step, is
                // reported here, and StartAsync then returns normally.
                Ui.ReportException(Reveal("©vhbc", "8zâeÀý"), startupError, true);
            }
        }
    }
}
