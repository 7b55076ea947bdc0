/*
 * Runs the whole desktop startup in one ordered pass. It logs a framed version banner, resolves
 * services into the class's static properties, checks the search index and the stored and pending
 * versions, and picks the rendering mode. It then opens the main window and the brain database,
 * loads brains, cleans temporary files, starts logging, imports and indexing, chooses an account
 * and hands sync to a delayed background task. Settings carries state between launches:
 * StartupBegan, StartupFinished, WindowShown and StartCount from the previous run decide whether
 * the window is shown at once. Several checks end startup early through ExitApplication or
 * Xwt.Application.Exit, and any exception thrown directly in the body goes to AppHost.Fatal.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Accounts;
using WelreLio.Client.Database;
using WelreLio.Client.Sync;
using WelreLio.Core;
using WelreLio.Core.Storage;
using WelreLio.Desktop.Panels;
using WelreLio.Desktop.Windows;
using WelreLio.Search;
using WelreLio.Sys;

namespace WelreLio.Desktop
{
    public partial class DesktopApp : IAllowProProvider
    {
        /// <summary>
        /// onStarted is invoked only when startup gets past every early return, after the tray and
        /// the prefetcher are started and before background sync begins; a null delegate is
        /// allowed.
        /// </summary>
        public static async Task RunAsync(DesktopPlatform platform, IDependencyResolver resolver, Action onStarted)
        {
            // The banner puts the entry assembly's version between two Decrypt results, so its
            // length depends on the version string.
            var banner = string.Concat(Decrypt("", ""), $"{Assembly.GetEntryAssembly().GetName().Version}", Decrypt("rz", "üR\rõBÊ\\ò©"));
            var frame = new StringBuilder();
            // One Decrypt piece is appended per banner character, so the framing line grows with
            // the banner; a 20-character banner gives 20 repeated pieces above and below it.
            for (var i = 0; i < banner.Length; i++)
            {
                frame.Append(Decrypt("\u001D", "µiÎP\u0014\u0098×dFPA"));
            }
            Log.Info(StringTools.Invariant.Format(Decrypt("\u001D\u0014/", "") + frame.ToString() + Decrypt("C", "\rÀ\u0093çhr?§ú\u0010") + banner + Decrypt("/", "bß\u009EDP\u0084") + frame.ToString() + Decrypt("\u001F", "Ú¾Ã·s\u0010ö\u0017"), Array.Empty<object>()), 633);
            // These start values are always replaced from Settings before the show-window decision
            // near the end reads them.
            var previousStartupBegan = false;
            var previousStartupFinished = true;
            var previousWindowShown = true;
            var previousStartCount = 0;
            MainWindow mainWindow = null;
            var isFirstRun = false;
            try
            {
                // The services are assigned to static properties first because everything later,
                // including the index dialogs and the sync and dialog handlers subscribed just
                // below, reads them from there.
                Platform = platform;
                NativeUtilities = resolver.Resolve<INativeDesktopUtilities>();
                StoragePaths = resolver.Resolve<IStoragePaths>();
                DiagnosticsInfo = resolver.Resolve<IDiagnosticsInfo>();
                WindowRegistry = resolver.Resolve<IWindowRegistry>();
                Settings = resolver.Resolve<AppSettings>();
                // AppEnvironment is resolved here for the data folder and again below for
                // CurrentEnvironment.
                DataFolder = new DataFolder(resolver.Resolve<AppEnvironment>().DataDirectory);
                ClientLogic = resolver.Resolve<IClientLogic>();
                Hotkeys = new HotkeyController();
                Drops = new DropHandler();
                SyncOrchestrator = resolver.Resolve<IClientSyncOrchestrator>();
                Previews = resolver.Resolve<PreviewService>();
                Attachments = resolver.Resolve<IAttachmentStore>();
                Dialogs = resolver.Resolve<IDialogService>();
                ProgressDisplay = new ProgressReporter();
                Links = new LinkOpener();
                Images = new ImageCache();
                Notes = resolver.Resolve<INoteStore>();
                Reminders = resolver.Resolve<IReminderService>();
                Connection = resolver.Resolve<ServerConnection>();
                UndoHistory = resolver.Resolve<IUndoHistory>();
                CurrentEnvironment = resolver.Resolve<AppEnvironment>();
                // Both the open and the close event go to one handler, so it runs on every change
                // of dialog visibility.
                Dialogs.DialogOpened += OnDialogVisibilityChanged;
                Dialogs.DialogClosed += OnDialogVisibilityChanged;
                SyncOrchestrator.SyncFinished += OnSyncFinished;
                // Any exception in this block, including a backup name that fails to parse, ends
                // startup with an error message and an exit.
                try
                {
                    IndexStore = resolver.Resolve<IIndexStore>();
                    Searcher = resolver.Resolve<ISearcher>();
                    var searchOptions = resolver.Resolve<SearchOptions>();
                    Searcher.Configure(searchOptions);
                    // The index is checked only after Configure has applied the resolved
                    // SearchOptions. Ask returns the label of the chosen button, so the choice is
                    // found by comparing it with restoreButton; the other button leaves the
                    // damaged index in place and startup goes on.
                    if (await Searcher.IsIndexDamagedAsync())
                    {
                        var restoreButton = Localization.Get(Decrypt("", "ÇJ³\u0006W(f÷Øê"), 0, false);
                        if (Dialogs.Ask(Localization.Get(Decrypt("\u0017+\u0012\u0008\u001C[?ìøãíïÒäÚß§±", "Ì\\Aç\u0085Î$äÚ\u0017\u009EÛè"), 0, false), Localization.Get(Decrypt("!\u0019\0\u0016ò©ÍúîÑßÁÌö¨©±£", "ª³Å@i\u00A0Ø\u0083\u0008ß§"), 1, false), new[] { restoreButton, Localization.Get(Decrypt("", "ù\u0003\u0089Z/Ï'W\\Ø£¤"), 0, false) }) == restoreButton)
                        {
                            // Backups are tried in the order returned, and the first one that
                            // restores stops the loop.
                            var backups = await Searcher.GetBackupsAsync(true);
                            var restoredBackup = "";
                            foreach (var path in backups)
                            {
                                if (await Searcher.TryRestoreAsync(path))
                                {
                                    restoredBackup = path;
                                    break;
                                }
                            }
                            // restoredBackup stays empty when the list is empty or every restore
                            // fails, and that leads to the rebuild offer.
                            if (!string.IsNullOrEmpty(restoredBackup))
                            {
                                // The backup's file name must match the Decrypt format exactly
                                // under the invariant culture; otherwise ParseExact throws a
                                // FormatException, which the catch below handles.
                                var backupDate = DateTime.ParseExact(Path.GetFileName(restoredBackup), Decrypt("+ \u0019\u001EC81®îõµ×î\u0080ÙÖ", ""), CultureInfo.InvariantCulture);
                                Dialogs.ShowMessage(Localization.Get(Decrypt("\u007F\\34/29M#\u001F\u001C\u001AþßñøÍßÕÅÛ¡", "\u0084¬¦ZL\u0015"), 0, false), string.Format(Localization.Get(Decrypt("cPO0+6=q/\u0003\u0010\u001EúÛõôñÓÉÁß¥", ""), 1, false), backupDate));
                            }
                            else
                            {
                                // Rebuilding deletes the whole index directory recursively and
                                // then calls ExitApplication; declining leaves the damaged index
                                // in place.
                                var rebuildButton = Localization.Get(Decrypt("", "ª9b\u008D£ÏD"), 0, false);
                                if (Dialogs.Ask(Localization.Get(Decrypt("wK2(<{\u0015\r\u000E\u0014\0-ãîûíÇÛÉñß¬\u00A0¶¾", ""), 0, false), Localization.Get(Decrypt(" \u001E\u0001\u0015ó¦ÆøùÁÓàÜ£¨¸°®\u009A¬\u0090\u0091lbj", "\u0091¸QÉ7\u008DÕeÑ^¤ÄØ"), 1, false), new[] { rebuildButton, Localization.Get(Decrypt("", ""), 0, false) }) == rebuildButton)
                                {
                                    var indexDirectory = await Searcher.GetIndexDirectoryAsync();
                                    if (Directory.Exists(indexDirectory))
                                    {
                                        Directory.Delete(indexDirectory, true);
                                    }
                                    ExitApplication(false, true, false, false, false);
                                }
                            }
                        }
                    }
                }
                catch (Exception indexException)
                {
                    Log.Error(StringTools.Invariant.Format(string.Concat(Decrypt("", ""), $"{indexException}"), Array.Empty<object>()), 708);
                    Dialogs.ShowMessage(Localization.Get(Decrypt("", "ò\u000Eè½\u0001"), 0, false), Localization.Get(Decrypt("KgnLX\u001F~^/!1?6\u00069\u0019\u0017ñåòöÈÒÊÿÓ\u00A0®ª¼\u0092", "*\u000CD\u0093&"), 1, false));
                    ExitApplication(false, true, false, false, false);
                    return;
                }

                // TryParse leaves lastVersion null for a missing or malformed setting, and then
                // the downgrade check is skipped.
                Version.TryParse(Settings.LastVersion, out var lastVersion);
                var currentVersion = Assembly.GetEntryAssembly().GetName().Version;
                // A downgrade, for example a stored 3.2 against a running 3.1, shows a one-button
                // dialog and exits before LastVersion is overwritten, so the newer stored value
                // survives.
                if (lastVersion != null && lastVersion > currentVersion)
                {
                    Log.Error(StringTools.Invariant.Format(string.Concat(Decrypt("\u0008 '2\u000C\u000F\u0012\u000Eèçá¶ô×\u008BÜÖ´ç½¡½\u0091\u009E\u0098\u0096g).XuM\nG]M5$;5B\u000F\u0002\u0018\u0013¥áöîÀ\u0088Ë×É¥©³ª\u0085ÝÎ", "¶ì@eý"), $"{lastVersion}", Decrypt("Ð&[qiQ@_Y\u001E", "ØéëPÕÝ"), $"{currentVersion}"), Array.Empty<object>()), 717);
                    Dialogs.Ask(Localization.Get(Decrypt("", ""), new[] { lastVersion.ToString() }), Localization.Get(Decrypt("<òõáç²îÃßÑÒ³\u00A0\u0082¾\u0090\u009A\u0099\u0098\u0090ThenK[US", "òûú\u008F"), 1, new[] { currentVersion.ToString(), lastVersion.ToString() }), new[] { Localization.Get(Decrypt("a_ELP(c\u001B\u0010", "n,]+øä»ÄJ\u0089¡bùþ"), 0, false) });
                    ExitApplication(false, true, false, false, false);
                    return;
                }
                // LastVersion is written only after the downgrade check has passed.
                Settings.LastVersion = AppVersion.ToString();
                // The pending update version is cleared before it is compared, so this prompt
                // appears at most once for each stored value, whatever the user chooses.
                var pendingUpdateVersion = Settings.PendingUpdateVersion;
                Settings.PendingUpdateVersion = null;
                if (pendingUpdateVersion != null && pendingUpdateVersion != currentVersion)
                {
                    Log.Error(StringTools.Invariant.Format(string.Concat(Decrypt("E{buIDOAU,$q/>\u0015M\u001E\u000Eñý°âîÁÍÇß¥è\u00AD£©Ä\u008F\u009B\u009Fgm}ssP\u000BD\\24':2C\u000E\u0014\u000C\u001Aåùñÿ\u0082ÜÀØÐå¾¶©\u0095\u0089\u009D\u0082Ó%@riU\u0008YSO7\"=7@\u0012\u001E\u0011\u001D÷ïõ¸ëÉ\u0097\u0094", "Õ\u0088:k"), $"{pendingUpdateVersion}", Decrypt("", "\u001AÎ2øõªâ\u001B¢ß"), $"{currentVersion}"), Array.Empty<object>()), 728);
                    var downloadButton = Localization.Get(Decrypt("\u0015%,\n\u001E]9îæûÿóÑÎ", "K5þÐ;"), 0, false);
                    if (Dialogs.Ask(Localization.Get(Decrypt("", "\u000CC\u001A-"), 0, false), Localization.Get(Decrypt(" \u001E\u0001\u0015ó¦É÷ôÈÎÖí¯\u0092¾±½\u0097\u008F¥\u0097NbyCyQYXWQ", ""), 1, false), new[] { downloadButton, Localization.Get(Decrypt("OaoVF^\u0019}$\"0?\r", "¡Äk;^´\u0083æ^I E3Q¯\u001E"), 0, false) }) == downloadButton)
                    {
                        // The download page is opened on the application thread, with the URL
                        // chosen by store build and the pending version appended, and the app then
                        // exits. RunAsync returns right after queuing this, without waiting for
                        // it.
                        Xwt.Application.ExecuteOnApplicationThread(() =>
                        {
                            if (AppEnvironment.IsStoreBuild)
                            {
                                AppHost.OpenUrl(Decrypt("3\u0016\u001D\0\u0004Dª£çòÄÊÝ×Ôªå±¶\u008DÈ\u008A\u009A\u008Bjg}xD\nCT_n?!<>\u0012\u0008K\r¿", ";\u0018\nýË©ø`Ýô") + pendingUpdateVersion.ToString(), true);
                            }
                            else
                            {
                                AppHost.OpenUrl(Decrypt("ÍØÇÊ²òàù©\u008C\u008E\u0090\u008B`aa8~KF\u001D]/0 93\u0002\u000E\\\u000F\u0016èéûìÑ\u0084ÅÇÚ¤¸¶å\u0097Õ", "!ü¸Îú®7\u0001´z\u0080") + pendingUpdateVersion.ToString(), true);
                            }
                            ExitApplication(false, true, false, false, false);
                        }, true);
                        return;
                    }
                }
                // A non-null override replaces the connection's server address and is logged as a
                // warning.
                if (Settings.ServerOverride != null)
                {
                    Connection.ServerAddress = Settings.ServerOverride;
                    Log.Warn(StringTools.Invariant.Format(Decrypt("", ""), new object[] { Settings.ServerOverride }), 746);
                }
                AppHost.InstallDirectory = NativeUtilities.GetInstallDirectory();
                var buildName = AppEnvironment.IsPreview ? Decrypt("", "Þ®Ûì£oÝ\u008C\u0002") : Decrypt("\u0016ãêßÄ", "K¹a\u0015·S");
                Log.Info(StringTools.Invariant.Format(buildName + Decrypt("Z¬¨", "") + AppHost.InstallDirectory, Array.Empty<object>()), 752);
                Log.Info(StringTools.Invariant.Format(string.Concat(Decrypt("ó£»´\u00A0¿\u0097\u0089Ó\u0088ggtrlLBT\u001A%!<7?\u0008\u000E\u0016C\u00A0", "L\u008B)º²²é"), $"{Settings.TestMode}"), Array.Empty<object>()), 753);
                // Running from a temporary folder only shows a message and logs a warning; startup
                // continues.
                if (CurrentEnvironment.IsRunningFromTemporaryFolder)
                {
                    Dialogs.ShowMessage(Localization.Get(Decrypt("", "8ST½\u001B\u009AXß"), 0, false), Localization.Get(Decrypt("", ""), 1, new[] { AppHost.InstallDirectory }));
                    Log.Warn(StringTools.Invariant.Format(Decrypt("ÃÚýôÏÆÙÐ(#:=4\u000F\u0006\u0019\u0010kbe|wNAXSª\u00AD¤¿¶\u0089\u0080\u009B\u0092\u0095ìçþÑ·§£¢®VBFOgm\u0010xn\0\u001E\u0012\u000E(&(V.ÝØÆÜí\u0087êðè\u0086\u0089\u0085\u009D\u009Bì", "Ó(ÝïÒ\u0098úÏ") + AppHost.InstallDirectory + Decrypt("ùÐ(#:=4\u000F\u0006\u0019\u0010kbe|wNAXSª\u00AD¤¿¶\u0089\u0080\u009B\u0092\u0095ìçþñÈÃÚÝô", "\u0012Q[5½Ê\u0098-\t"), Array.Empty<object>()), 757);
                }
                if (AppEnvironment.IsPreview && NativeUtilities.IsRunningElevated())
                {
                    Log.Info(StringTools.Invariant.Format(Decrypt("", ""), Array.Empty<object>()), 762);
                }
                var dataDirectory = GetDataDirectory();
                Log.Info(StringTools.Invariant.Format(Decrypt("", "\u001A\u0098L±_o") + dataDirectory, Array.Empty<object>()), 767);
                // A data directory inside a synced folder is only logged as a warning.
                if (Platform.GetService<INativeClientUtilities>().IsSyncedFolder(dataDirectory))
                {
                    Log.Warn(StringTools.Invariant.Format(Decrypt("Ü×ÎÁØÙ", "J\u001A|õ©{") + dataDirectory + Decrypt("Ýl\u007F3~D\\JUI!/r8\u0013G\u000FU\u000Eæçþìú\u0086ÝÕÏªéúýôïÆÙÐ\"]x~m\u0005E@\u001A\u000F\u0007\u001Bv\u000F!(=4ÍÂÀÑÙç\u008A\u009B\u0092\u0095Ì", "/ö0§\u001AKîÎ."), Array.Empty<object>()), 769);
                }
                if (AppEnvironment.IsPreview)
                {
                    Rendering.EnableDebugOverlay();
                    NativeUtilities.AttachConsole(Settings.TestMode);
                }
                // SoftwareRendering starts from the user setting, and auto-detection can only turn
                // it on. A remote session also forces the software renderer here but leaves the
                // SoftwareRendering property unchanged.
                SoftwareRendering = Settings.UseSoftwareRendering;
                if (Settings.AutoDetectRendering && NativeUtilities.IsVirtualMachine())
                {
                    SoftwareRendering = true;
                }
                if (NativeUtilities.IsRemoteSession() || SoftwareRendering)
                {
                    Rendering.UseSoftwareRenderer();
                    GraphicsOptions.Current.DisableAcceleration();
                }
                // The previous run's flags are copied before StartupBegan and StartupFinished are
                // overwritten. StartupFinished becomes true again only in the delayed callback
                // near the end, so if this run dies in between, the next launch sees began without
                // finished.
                StartInTray = Settings.StartInTray;
                previousStartupBegan = Settings.StartupBegan;
                previousStartupFinished = Settings.StartupFinished;
                previousWindowShown = Settings.WindowShown;
                previousStartCount = Settings.StartCount;
                Settings.StartupBegan = true;
                Settings.StartupFinished = false;
                Log.Info(StringTools.Invariant.Format(Decrypt("Bh~mkbDUW-.", ""), Array.Empty<object>()), 796);
                // Whether the database exists is checked before Open, so this value reflects the
                // state before the first open. It picks the loading text and is passed negated to
                // the window.
                var databaseExists = resolver.Resolve<IBrainDatabase>().Exists();
                var loadingText = databaseExists
                    ? Localization.Get(Decrypt("ÍâýæýÄÏ\u009FêÊ¨£½µ\u0085¤\u0099\u0090\u008Cgy}tL", ""), 0, false)
                    : Localization.Get(Decrypt("\u0003'40\u000C\r_9\u001DéøàµëÇÙÃ×¤\u00A0º\u00A0\u0088\u0086\u0088", "kì\u0011Ý7â%ÉB\u00175"), 0, false);
                // The window is shown before the database is opened so that the loading text is
                // visible while Open and the brain loading run.
                mainWindow = new MainWindow(WindowOptions, Settings.WindowBounds, true, loadingText, !databaseExists);
                mainWindow.Show();
                Log.Info(StringTools.Invariant.Format(Decrypt("\u000B+\u0007\u001F\0\u0012ìî°Ú÷ÂÞÒÎ¤\u0098®¤©Õ", ""), Array.Empty<object>()), 805);
                resolver.Resolve<IBrainDatabase>().Open();
                Log.Info(StringTools.Invariant.Format(Decrypt("\"\u0012\rñãáÿìÍÛ×ù¥¿³", "Y\u0092·ÌG¢r\u0004="), Array.Empty<object>()), 810);
                // If Initialize fails, startup exits here before any brain is loaded.
                if (!ClientLogic.Initialize())
                {
                    ExitApplication(false, true, false, false, false);
                    return;
                }
                // The brain count is read before LoadBrains, and the first-run decision below
                // depends on it.
                var brainCount = ClientLogic.GetBrainCount();
                Log.Info(StringTools.Invariant.Format(Decrypt("ÍåûíáÄÍÚÉ\u00AD¾¢", ""), Array.Empty<object>()), 819);
                ClientLogic.LoadBrains();
                // Optimize runs on the thread pool and its failure is only logged; awaiting it
                // makes OpenBrains wait until it has finished.
                await Task.Run(() =>
                {
                    Log.Info(StringTools.Invariant.Format(Decrypt("àÎ\u00A0º»¿³\u0083Ë¿\u0090fznbxtJ@Mr", "8çS@\u00AD\u0017\tî"), Array.Empty<object>()), 826);
                    try
                    {
                        resolver.Resolve<IBrainDatabase>().Optimize();
                    }
                    catch (Exception optimizeException)
                    {
                        Log.Error(StringTools.Invariant.Format(string.Concat(Decrypt("\u0016\"\u0002\r\u001F\u0002\u0014ëå²úÁÒÉÝÈã½¹±³\u0083Í\u0095\u008Fwo|hkOCS\u001B6&p%+\u000BL\u001E\u0013æúîâòÖ\u0091\u0092", "y±ç@."), $"{optimizeException}"), Array.Empty<object>()), 830);
                    }
                });
                Log.Info(StringTools.Invariant.Format(Decrypt("", "Þü[FR\u001C¦N"), Array.Empty<object>()), 834);
                ClientLogic.OpenBrains();
                Log.Info(StringTools.Invariant.Format(Decrypt("~+&?8\u000E\u0003#\u0014\u0012âíôê±ïÃÝÏ«¨¼¾¤\u0080", "Az\u008Aöë¢"), Array.Empty<object>()), 837);
                PanelHost.Initialize();
                Log.Info(StringTools.Invariant.Format(Decrypt("", ""), Array.Empty<object>()), 840);
                // Missing brains bring the window forward. If every path is missing, the user can
                // pick another data folder or exit; if only some are missing, their names are
                // listed and startup continues.
                var missingBrains = ClientLogic.GetMissingBrains();
                if (missingBrains.Count > 0)
                {
                    Log.Info(StringTools.Invariant.Format(string.Concat(Decrypt("", "SZ½ë_\u0018ª"), $"{missingBrains.Count}", Decrypt("\u0001JNR", "Ñ\"7õ5H!")), Array.Empty<object>()), 844);
                    mainWindow.Present();
                    if (missingBrains.Count == ClientLogic.BrainPaths.Count)
                    {
                        Log.Error(StringTools.Invariant.Format(Decrypt("\u0003\u000Cu:\n\u0006\u0014\u000B_ååñøÉ\u0089ÃÂÓ¨\u00AD¡£ÛÈ¬\u0099\u0088ih}=U\u0008I_S k37\u0019G\u0018\u0014\u0010êî±úíÇÄÚ\u0096¦«ð±·\u0089\u0089Ó\u0093l)k'c\u000B\u000CrI*!!1}\u0010\u0003\u0017Yõôëç¼×Å\u0091ËÚª¨·¯Â\u009D\u0098\u0092ÞD\u007FurLZ\u0010[Q&-'3\u000E\u0006AXS", ""), new object[] { GetDataDirectory() }), 851);
                        var choice = Dialogs.Ask(Localization.Get(Decrypt("tO%\"<*&\u0008\u0002\u0011\u0019ñÉùýüÍ\u0083àÒ¶¥µ", "v\u008D~³!yÓ\u0002N\u000B\u0017ëö"), 0, false), Localization.Get(Decrypt("¤\u009F\u0095\u0092myWwsBHFx*,3<p \u0002\u0007\u0013óíÉùñÀÎÀô©´½¼²\u0084", "üÂ\\ÊÏæqI\u0007*"), new[] { GetDataDirectory() }), new[] { Localization.Get(Decrypt("ÁæýúÿËÈ\u009Dû±¸£¿¾\u0085\u009F\u009B\u0096o&^ctP", "\u008D¸/\r\u009BÀKP"), 0, false), Localization.Get(Decrypt("", "o3Go"), 0, false) });
                        // The choice is compared with label strings fetched again here; a result
                        // that matches neither label lets startup continue with no brains.
                        if (choice == Localization.Get(Decrypt("", "¥\u009Cøm\u0085«]Vd\\\u001B"), 0, false))
                        {
                            var folderDialog = new Xwt.SelectFolderDialog(Localization.Get(Decrypt("\0\"35\u000F\0@%\u000EæìôêúÈÎÑÈì\u009Aµ»»\u0086\u0098±\u0088c`~dXJ@W_3\u000C&71\u000B\u000C&\u0010ôëë", "\u009DÂ\u000BØ\u000E¼±"), 0, false));
                            // Cancelling the folder dialog returns from RunAsync at this point.
                            if (!folderDialog.Run(WindowManager.MainWindow))
                            {
                                return;
                            }
                            await ChangeDataDirectoryAsync(folderDialog.Folder, true);
                        }
                        else if (choice == Localization.Get(Decrypt("rWR+,:?L(\0\u0007\u0012ìïòîÈÇÁ\u0098ì±¢¦", ""), 0, false))
                        {
                            ExitApplication(true, true, true, true, false);
                        }
                    }
                    else
                    {
                        Log.Error(StringTools.Invariant.Format(Decrypt("¿A*wqsC^\u0014X*,3<~\u0016\u0019\u001E\u0017àúö¬½ß\u009BÏ\u0099¯²ºõ³\u0085Ê\u008AÉ}'lg}JD\u0011\\]f+=7\u0007\u001AP\u0016\u000Cà¬þóÒÛÆØÚä¤\u00A0ù\u008E\u0088\u009AÕ\u008Aeg{}\u000E", "\u008CZ®fæÇ\u0091"), new object[] { missingBrains.Count, ClientLogic.BrainPaths.Count }), 865);
                        Dialogs.ShowMessage(Localization.Get(Decrypt("", "\"D\u0010ëWÐ9"), 0, false), Localization.Get(Decrypt("ø³©¦¸®¢\u0084\u009E\u009DdzL~xG@\u001Cz/2\"12\u0017,\u0018\u0016\u001BÂìàúäÆÜÓÛ·¿", ""), new[] { string.Join(Decrypt("", ""), missingBrains) }), new[] { Localization.Get(Decrypt("\u008D½¤²\u0096Å±\u0096o|fxhA", "ÜjW*\\J5"), 0, false) });
                    }
                }
                Log.Info(StringTools.Invariant.Format(Decrypt("éÉÇÁÕ¢¦¸¢º¤\u009F\u0095\u0092mLxtzkBZR6&\"", ")\u0017à\u007F¿´ÎO$ø¿"), Array.Empty<object>()), 870);
                // ThumbnailService is resolved only for the side effect of creating it; the
                // instance is not kept.
                resolver.Resolve<INativeClientUtilities>().ExcludeFromBackup(GetDataDirectory());
                resolver.Resolve<ThumbnailService>();
                RegisterServices();
                Log.Info(StringTools.Invariant.Format(Decrypt("", "\u0099>W¸GÄ\u0094áY!Þ\u0013«"), Array.Empty<object>()), 878);
                // After CleanUpTemporaryFiles, the whole temp directory is also deleted
                // recursively; a failure is logged as a warning and does not stop startup.
                CleanUpTemporaryFiles();
                var tempDirectory = StoragePaths.GetTempDirectory();
                if (Directory.Exists(tempDirectory))
                {
                    Log.Info(StringTools.Invariant.Format(Decrypt("þ¤¤ª¢´\u008A\u008CÒ\u008Dde\u007F6{KGV\\2g", "¦úÙ?j\u001FÑÖáB") + tempDirectory, Array.Empty<object>()), 884);
                    try
                    {
                        Directory.Delete(tempDirectory, true);
                    }
                    catch (Exception deleteException)
                    {
                        Log.Warn(StringTools.Invariant.Format(string.Concat(Decrypt("dPLSM0\"=7@\u0010\u0006\u001C\u0010æªõýóÃÙÝÕ¥é¤²³\u0095Ì\u0097\u0093plscqWU\u0013a", "}Î\u0088L\u009EWÃ"), tempDirectory, Decrypt("!¹ª", "\u009E*ºøg"), $"{deleteException}"), Array.Empty<object>()), 888);
                    }
                }
                Log.Info(StringTools.Invariant.Format(Decrypt("lKO]c\u0003?1+", "AÄè8c£\u0097}6-[@"), Array.Empty<object>()), 892);
                // The log sink is configured before Enabled is set and the reporter is started;
                // console output is turned off in test mode.
                Ixlerio.KzLog.ConsoleOutput = !Settings.TestMode;
                Ixlerio.KzLog.LogDirectory = DiagnosticsInfo.GetLogDirectory();
                Ixlerio.KzLog.InstallationId = DiagnosticsInfo.GetInstallationId();
                Ixlerio.KzLog.Enabled = true;
                Ixlerio.KzReporter.Default.Start();
                // && binds tighter than ||: the machine counts as slow with less than 8 GB of
                // memory, or when power saving is on and it has fewer than 8 cores, and a value of
                // -1 never counts. For example, 4 GB gives true, while -1 GB with power saving off
                // gives false.
                var isSlowMachine = MachineMemoryGb < 8 && MachineMemoryGb > -1 || IsPowerSaving && MachineCoreCount < 8 && MachineCoreCount > -1;
                var importDelay = isSlowMachine ? 5000 : 200;
                var windowDelay = isSlowMachine ? 5000 : 3500;
                var importService = resolver.Resolve<IImportService>();
                Log.Info(StringTools.Invariant.Format(Decrypt("\u008F¹¹º¦\u0083\u0081\u0088wydrzg^RS/;", "Æ©W\u0002}B\\<Ú0Û"), Array.Empty<object>()), 904);
                // Pending imports run on the thread pool and are awaited; importDelay is waited
                // only when there is nothing to import.
                var pendingImports = ClientLogic.GetPendingImports();
                if (pendingImports.Count > 0)
                {
                    Log.Info(StringTools.Invariant.Format(string.Concat(Decrypt("\u0094²\u0080\u008D\u009D¹m{bbnQIWx3)&8.DFR\u001Aïòàá¦\u0083", ""), $"{pendingImports.Count}"), Array.Empty<object>()), 907);
                    await Task.Run(() => ClientLogic.ProcessPendingImports(pendingImports, importService));
                }
                else
                {
                    await Task.Delay(importDelay);
                }
                // After windowDelay (5000 ms on a slow machine, 3500 ms otherwise), the window is
                // presented. If an update is required, the user is told, a page is opened with the
                // current major version appended, and the app exits.
                AppHost.RunAfter(windowDelay, () =>
                {
                    mainWindow.Present();
                    if (UpdateRequired)
                    {
                        Dialogs.ShowMessage(Localization.Get(Decrypt("\u001D2-\u0016\r\u0014\u001F¯ÊêâüáÓÂÐ²¢ª", "\u00125z\u008Eµàå2"), 0, false), Localization.Get(Decrypt("}RM6-4?O*\n\u0002\u001CÁóâðÒÂÊ", "\u001AÑè[õì\u0080"), 1, false), new[] { Localization.Get(Decrypt("", "\u0001º×?"), 0, false) });
                        AppHost.OpenUrl(string.Concat(Decrypt(".9 +\u0011S_X\tòû½îÉÍÍÄÜ\u00AD¥üº\u008F\u008AÁ\u0081\u0094ai`xII", ""), $"{currentVersion.Major}"), true);
                        ExitApplication(false, true, false, true, false);
                    }
                    return false;
                });
                Log.Info(StringTools.Invariant.Format(Decrypt("", "¯Þ\u0005Öö¼\u001A") + GetDataDirectory() + Decrypt("f", "\u0085\u0094ö7üÖ"), Array.Empty<object>()), 927);
                // The database file is opened read-write and closed at once to see whether another
                // process holds it; when the file is absent the check is skipped. On failure, a
                // message chosen by store build is shown and the app exits, even though the window
                // timer above is already scheduled.
                try
                {
                    var databaseFile = Path.Combine(GetDataDirectory(), FileNames.Database);
                    if (File.Exists(databaseFile))
                    {
                        using (File.Open(databaseFile, FileMode.Open, FileAccess.ReadWrite)) { }
                    }
                }
                catch (Exception lockException)
                {
                    Log.Error(StringTools.Invariant.Format(string.Concat(Decrypt("\u00AD\u0093\u0090mmk6iK\u000BSZ#\"=&|", "ª\u000E|¶þ\u0081Ú"), GetDataDirectory(), Decrypt("/(Jn~A[FP/)tu", "EªU»a:0>Û"), $"{lockException}"), Array.Empty<object>()), 937);
                    var lockedMessage = AppEnvironment.IsStoreBuild
                        ? Decrypt("\u0087»¢¸¬Ëª\u0092\u0093nltCqdOP_2;\r$<\r\u0005\u0001?ïëêðîîËÒ", "\u0011C'Gìsæ")
                        : Decrypt("¬\u0082\u0085\u0091t#RzKEUSj*\r09\u0004\u001B\u001C4\u000FåâüêæÈÂÑÙ±", "");
                    Dialogs.ShowMessage(Localization.Get(Decrypt("", "+\u008A¬TÇè`Ä"), 0, false), Localization.Get(lockedMessage, new[] { GetDataDirectory() }));
                    Xwt.Application.Exit();
                    return;
                }
                // It counts as a first run when no brain existed before loading or onboarding was
                // never completed; a first run skips the update check and shows onboarding 100 ms
                // later unless it is already visible.
                isFirstRun = brainCount == 0 || !Settings.OnboardingCompleted;
                Log.Info(StringTools.Invariant.Format(string.Concat(Decrypt("", "\u0001Ú\u0018¸Ä"), $"{isFirstRun}"), Array.Empty<object>()), 945);
                if (!IsPowerSaving && !isFirstRun)
                {
                    CheckForUpdates(null, false);
                }
                if (isFirstRun)
                {
                    AppHost.RunAfter(100, () =>
                    {
                        mainWindow.Present();
                        if (!Onboarding.IsVisible)
                        {
                            ShowOnboarding(true);
                        }
                        return false;
                    });
                }

                // SingleOrDefault throws if more than one available account has the selected id;
                // when none matches, the local account is selected.
                if (System.Linq.Enumerable.SingleOrDefault(ClientLogic.Accounts, account => account.Id == Settings.SelectedAccountId && account.IsAvailable) == null)
                {
                    Settings.SelectedAccountId = Account.LocalAccountId;
                }
                // From the local account, the first available account is preferred by kind in the
                // order Cloud, Team, Personal, then any kind; with no available accounts the local
                // account stays selected.
                if (Settings.SelectedAccountId == Account.LocalAccountId)
                {
                    var availableAccounts = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(ClientLogic.Accounts, account => account.IsAvailable));
                    var preferredAccount = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Where(availableAccounts, account => GetAccountKind(account) == AccountInfo.Kind.Cloud));
                    if (preferredAccount == null)
                    {
                        preferredAccount = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Where(availableAccounts, account => GetAccountKind(account) == AccountInfo.Kind.Team));
                    }
                    if (preferredAccount == null)
                    {
                        preferredAccount = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Where(availableAccounts, account => GetAccountKind(account) == AccountInfo.Kind.Personal));
                    }
                    if (preferredAccount == null)
                    {
                        preferredAccount = System.Linq.Enumerable.FirstOrDefault(availableAccounts);
                    }
                    if (preferredAccount != null)
                    {
                        Settings.SelectedAccountId = preferredAccount.Id;
                    }
                }
                Log.Info(StringTools.Invariant.Format(Decrypt("\u000C:4\u0001\u0005\u0006*ùéíÚîÀÂÔËË´¬\u00A0´\u0090É¹\u0099\u0097rduwKSU", "2ä\u001E\u001A"), Array.Empty<object>()), 989);
                // The pause flag is passed as a delegate, so the orchestrator reads SyncPaused
                // each time instead of a copy. A conflict opens that brain's window and shows a
                // notification on the application thread.
                resolver.Resolve<IClientSyncOrchestrator>().Configure(() => SyncPaused, brainId =>
                {
                    Xwt.Application.ExecuteOnApplicationThread(() =>
                    {
                        WindowManager.OpenBrain(brainId, null, out BrainWindow _);
                        PanelHost.Get<NotificationPanel>().Show(new Notification(NotificationTexts.SyncConflict));
                    }, true);
                });
                IndexScheduler = resolver.Resolve<IndexScheduler>();
                IndexScheduler.Start();
                // InitialAccountId holds the selection as it was at this point, and the delayed
                // background task uses it to pick the primary account.
                InitialAccountId = Settings.SelectedAccountId;
                AccountEvents.StatusChanged += OnAccountStatusChanged;
                // The window is shown at once if the previous start began but never finished, or
                // if the window was not shown last time and fewer than 5 starts are counted. For
                // example, began true and finished false gives true, and shown false with a count
                // of 5 gives false.
                var showWindowNow = previousStartupBegan && !previousStartupFinished || !previousWindowShown && previousStartCount < 5;
                Log.Info(StringTools.Invariant.Format(string.Concat(new[] { Decrypt("e\u007FuhJmUC[&86>[H", "x\u0091+Ð"), $"{showWindowNow}", Decrypt("", "z\u008A/\u001EÉ02"), $"{previousStartupBegan}", Decrypt("Üe{buIDOAU,$\u0002--\u0010\u0004\u0002\u001EæÄùù÷ÈÍßî¨¥ªìý", ""), $"{previousStartupFinished}", Decrypt("ú\u008D\u0089\u009C\u0082¸}egM@[aYO)*>c", "°óÆo\u0089µ¡"), $"{previousWindowShown}", Decrypt("", ""), $"{previousStartCount}" }), Array.Empty<object>()), 1004);
                if (showWindowNow)
                {
                    mainWindow.Present();
                }
                StartupTelemetry.Record(showWindowNow, isFirstRun);
                InitializeTray();
                // StartupFinished is set only after StartupCompletionDelay, so a crash before then
                // counts as an unfinished start at the next launch.
                AppHost.RunAfter(StartupCompletionDelay, () =>
                {
                    Settings.StartupFinished = true;
                    return false;
                });
                // The prefetcher is not awaited; TaskLogging only records its exceptions.
                TaskLogging.EnableExceptionLogging(Task.Run(() => Prefetcher.Run()));
                onStarted?.Invoke();
                Licensing.LicenseChanged += OnLicenseChanged;
                // This task blocks a pool thread for 10 s and then starts background sync and the
                // account monitor. Accounts with a non-empty ServerId are connected; an account
                // counts as primary when its Id equals InitialAccountId, or the first such
                // account's Id if none matches.
                TaskLogging.EnableExceptionLogging(Task.Run(() =>
                {
                    Thread.Sleep(TimeSpan.FromSeconds(10));
                    BackgroundSync = resolver.Resolve<BackgroundSync>();
                    BackgroundSync.Start(true);
                    var accountMonitor = resolver.Resolve<AccountMonitor>();
                    accountMonitor.SetAccountsProvider(new AccountMonitor.GetAccountsInUse(CollectAccountsInUse));
                    accountMonitor.StateChanged += OnAccountStateChanged;
                    var serverAccounts = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(ClientLogic.Accounts, account => account.ServerId != Guid.Empty));
                    if (serverAccounts.Count > 0)
                    {
                        var primaryAccountId = InitialAccountId;
                        if (!System.Linq.Enumerable.Any(serverAccounts, account => account.Id == InitialAccountId))
                        {
                            primaryAccountId = serverAccounts[0].Id;
                        }
                        foreach (var account in serverAccounts)
                        {
                            var isPrimary = account.Id == primaryAccountId;
                            ConnectAccount(account, false, isPrimary);
                        }
                    }
                }));
                // IsStarted becomes true before the delayed background task has run.
                IsStarted = true;
                // The font warmup is created and disposed at once, so only its constructor's work
                // takes place.
                var fontWarmup = new FontWarmup(FontSources.Default, null);
                fontWarmup.Dispose();
                Log.Info(StringTools.Invariant.Format(Decrypt("", ""), Array.Empty<object>()), 1063);
            }
            catch (Exception startupException)
            {
                // Only exceptions thrown directly in this method reach here; those raised inside
                // the timer callbacks and background tasks started above do not.
                AppHost.Fatal(Decrypt("×ÿóëÔ", ""), startupException, true);
            }
        }
    }
}
