/*
 * Runs the desktop client's startup as one async method: it logs a version banner, resolves
 * services into static fields, and then passes a series of gates. A gate can end startup early
 * through Shutdown, Xwt.Application.Exit or a plain return: a data version newer than the running
 * build, an accepted offer to view changes after an update, a failed repository load, a cancelled
 * folder choice when every brain folder is missing, or a locked storage. Between the gates it sets
 * up rendering and shows a splash window. It loads and opens the brain repository, refreshes the
 * license and applies brain upgrades off the UI thread, and starts timers that later dismiss the
 * splash and mark the launch complete. It ends by choosing the start brain or the brain manager,
 * registering the link handler and scheduling deferred background work. Several settings are read
 * into locals and overwritten at once, so later steps and the next start see the new values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Account;
using WelreLio.Client.Brains;
using WelreLio.Client.Connection;
using WelreLio.Client.Rendering;
using WelreLio.Core;
using WelreLio.Core.Storage;
using WelreLio.Core.Sync;
using WelreLio.Desktop.Platform;
using WelreLio.Desktop.ViewModels;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop
{
    public partial class DesktopApp
    {
        /// <summary>
        /// Must be called once, before any other member that reads the static service fields it
        /// fills. Nothing is thrown to the caller: every failure inside goes to
        /// AppServices.HandleException, and onInitialized runs only on the path that passes all
        /// gates.
        /// </summary>
        public static async Task InitializeAsync(PlatformServices platformServices, IDependencyResolver dependencyResolver, Action onInitialized)
        {
            // The version comes from the entry assembly, so this assumes a managed entry point.
            string versionLine = Decrypt("", "Øé§ËãBü") + Assembly.GetEntryAssembly().GetName().Version + Decrypt("\u0081\u008B", "");
            StringBuilder separator = new StringBuilder();
            // Appends one unit per character of versionLine, so the separator grows with the
            // length of the version text it frames.
            for (int i = 0; i < versionLine.Length; i++)
            {
                separator.Append(Decrypt("\u009A", "ò¿\u0003\u0004uù»¼"));
            }
            _logger.LogInfo(LogMessage.Format(Decrypt("", "") + separator + Decrypt("r", "") + versionLine + Decrypt("µ", "") + separator + Decrypt(",", "")));
            // These defaults stay in place only if an exception occurs before the settings are
            // read. Their real values come from the settings further down and feed the welcome
            // decision.
            bool hadLaunched = false;
            bool launchCompleted = true;
            bool welcomeDismissed = true;
            int launchCount = 0;
            SplashWindow splashWindow = null;
            bool showBrainManager = false;

            try
            {
                // All later steps and the event handlers wired below use these static fields, so
                // they are filled first.
                _platformServices = platformServices;
                _desktopUtilities = dependencyResolver.ActivateGetInstance<INativeDesktopUtilities>();
                _storagePaths = dependencyResolver.ActivateGetInstance<StoragePaths>();
                _clientEnvironment = dependencyResolver.ActivateGetInstance<ClientEnvironment>();
                _desktopPlatform = dependencyResolver.ActivateGetInstance<DesktopPlatform>();
                _settings = dependencyResolver.ActivateGetInstance<UserSettings>();
                _localStore = new LocalStore(dependencyResolver.ActivateGetInstance<PlatformInfo>().DataDirectory);
                _brainRepository = dependencyResolver.ActivateGetInstance<BrainRepository>();
                _recentItems = new RecentItems();
                _clipboardService = new ClipboardService();
                _connectionMonitor = dependencyResolver.ActivateGetInstance<ConnectionMonitor>();
                _notificationService = dependencyResolver.ActivateGetInstance<NotificationService>();
                _dialogService = dependencyResolver.ActivateGetInstance<DialogService>();
                _commandManager = new CommandManager();
                _shortcutManager = new ShortcutManager();
                _dragDropManager = new DragDropManager();
                _attachmentService = dependencyResolver.ActivateGetInstance<AttachmentService>();
                _searchService = dependencyResolver.ActivateGetInstance<SearchService>();
                _networkSettings = dependencyResolver.ActivateGetInstance<NetworkSettings>();
                _themeService = dependencyResolver.ActivateGetInstance<ThemeService>();
                _platformInfo = dependencyResolver.ActivateGetInstance<PlatformInfo>();
                // Opening and closing a dialog both go to one handler.
                _dialogService.DialogOpened += OnDialogStateChanged;
                _dialogService.DialogClosed += OnDialogStateChanged;
                _connectionMonitor.StateChanged += OnConnectionStateChanged;

                // Check that we are not older than the version that last used the data
                Version lastUsedVersion;
                // On a missing or unparsable value, TryParse leaves lastUsedVersion null, and the
                // guard below then lets startup continue.
                Version.TryParse(_settings.LastUsedVersion, out lastUsedVersion);
                Version runningVersion = Assembly.GetEntryAssembly().GetName().Version;
                // Example: data last used by 2.1 while 2.0 is running gives 2.1 > 2.0, so the user
                // is told and the app shuts down before touching the data. _ignoreVersionCheck
                // skips this.
                if (lastUsedVersion != null && lastUsedVersion > runningVersion && !_ignoreVersionCheck)
                {
                    _logger.LogError(LogMessage.Format(Decrypt("d\\CV(+.\"4\u000B\u0005R\u0010ó§àúè\u0083ÙÅÙÍ²¤º¼ÌÉ½\u009E\u0090&{qiQ@_Y\u001E#><7A\u0005\n\u0002\u001C¤ïóíÁÅÏÆÙùê", "\"1s^Ã\u008Cb\u0017\u00A0") + lastUsedVersion + Decrypt("", "x\u000BñÑ\u009A") + runningVersion));
                    _dialogService.Ask(
                            Localizer.Translate(Decrypt("", "\u001FQnú½ÇSª\u0014"), new string[] { lastUsedVersion.ToString() }),
                            Localizer.Translate(Decrypt("0\u000Eñåã¶ÒÏÃÝÖ·¤\u0086²¬\u0096\u0085\u009C\u0094PlabwWIW", "Å\u0015ÆÓ"), 1, new string[] { runningVersion.ToString(), lastUsedVersion.ToString() }),
                            new string[] { Localizer.Translate(Decrypt("=óùàôÌ\u0087ÿü", ""), 0, false) });
                    Shutdown(false, true, false, false, false);
                    return;
                }

                // The running version is recorded as soon as the check passes, so the next start
                // compares against this build.
                _settings.LastUsedVersion = ApplicationVersion.ToString();
                // The value is kept in a local and cleared at once. The update branch uses the
                // local copy, and the stored setting no longer holds the earlier version.
                Version previousVersion = _settings.PreviousVersion;
                _settings.PreviousVersion = null;

                // The application was updated since the last start
                if (previousVersion != null && previousVersion != runningVersion)
                {
                    _logger.LogError(LogMessage.Format(Decrypt("®\u0086\u008Diep{UA@X\u001D3*!y\n\u0012\u001D\u0001\\öúõùëÃÉ\u0094Ù·½ð³·\u0083\u008A\u0096\u0088ggd7h@^@S.&o28\u0010\u000E\u0011\råã®àìÌÄ\u0091ÊÚµ¹µ©\u0096ÇÐ»\u009Fuy4mG[C^Q+l&*\u0005\t\u001B\u0013\u0019¤ÿý£\u0080", "eb~©u") + previousVersion + Decrypt("", "§uhª\u0084`") + runningVersion));

                    string showChanges = Localizer.Translate(Decrypt("", "\u0018Ã\u0005×\tP;\u0081Æ7Coá"), 0, false);
                    if (_dialogService.Ask(
                            Localizer.Translate(Decrypt("", "áXI3ºù£¸"), 0, false),
                            Localizer.Translate(Decrypt("\u0012,\u0017\u0003\u0001TÇéæúøÀÿÝì°£¯¡¹·\u0085¿\u009DwQkgoJE_", "1#\u009Cf\u0002Ä:"), 1, false),
                            new string[] { showChanges, Localizer.Translate(Decrypt("", "û~ò1TQ\u001AT\u008Dëé"), 0, false) }) == showChanges)
                    {
                        // The URL opens and the shutdown runs inside the UI-thread callback. The
                        // return that follows ends InitializeAsync right away, so none of the
                        // remaining startup runs after the user picks to see the changes.
                        Xwt.Application.ExecuteOnApplicationThread(() =>
                        {
                            if (PlatformInfo.IsMac)
                            {
                                // The platform decides which of the two URLs gets the old version
                                // appended.
                                AppServices.OpenUrl(Decrypt("£¦\u00AD\u0090\u0094ÔÚÓpcw{RFG[\u0012 %<w;\t\u001A\u001A\u0017íèôºóÄÏ\u009EÏ±¬®¢¸Û\u009DÏ", "Q\u0084\u0094aÄ3=ïm ") + previousVersion, true);
                            }
                            else
                            {
                                AppServices.OpenUrl(Decrypt("\u0092v}`d$\n\u0003GR$*=74\nE\u0011\u0016í¨êúëÍÆÞÙÛëº½µ\u0086\u0086\u0087\u0084Ós}pzVL\u000FA\u0003", "m¸íæÄ\u008D") + previousVersion, true);
                            }

                            Shutdown(false, true, false, false, false);
                        }, true);
                        return;
                    }
                }

                // The proxy is copied into the network settings before any network use later in
                // startup, such as the license refresh and brain connections.
                if (_settings.ProxyAddress != null)
                {
                    _networkSettings.ProxyAddress = _settings.ProxyAddress;
                    _logger.LogWarning(LogMessage.Format(Decrypt("", ""), _settings.ProxyAddress));
                }

                AppServices.OperatingSystemName = _desktopUtilities.GetOperatingSystemName();
                string platformName = PlatformInfo.IsWindows ? Decrypt("ýØÖÛ©º§", "") : Decrypt("\u000C\t\u000C9.", "2\u0085ÕÓÓ°f»3");
                _logger.LogInfo(LogMessage.Format(platformName + Decrypt("", "\u00A0rá³") + AppServices.OperatingSystemName));
                _logger.LogInfo(LogMessage.Format(Decrypt("s#;4 ?\u0017\tS\u0008äæëóïÍÅÕ\u0099¤®½´¾\u008F\u008F\u0095Â ", "\u0097\tæ³&Á{") + _settings.OfflineMode));

                if (_platformInfo.IsUnsupportedOperatingSystem)
                {
                    _dialogService.ShowMessage(
                            Localizer.Translate(Decrypt("rL7#!t4\u0006\u001C\u0003\rôäàíÅÃáÅÙ±«¥±±\u0081¾\u008D\u0088wo|", "}lÝo²\u0006_j "), 0, false),
                            Localizer.Translate(Decrypt("\u007F3: $s1\u0005\u0001\u000Cð÷áçèÆÎþÈÚ´¬\u00A0²\u008C\u008E£\u008E\u008Drhy", "²d¨zÜ\u0080û\u0099+èªW"), 1, new string[] { AppServices.OperatingSystemName }));
                    _logger.LogWarning(LogMessage.Format(Decrypt("áøÓ+\"%<7\u000E\u0001\u0018\u0013jmd\u007FvI@[RU¬§¾±\u0088\u0083\u009A\u009D\u0094ïæùðËÂÅÜ÷PB@Oqx`di\u0001\u000Fr\u00160\"<4(ÊÄÖ¸Ìÿþàþ\u008Fé\u0094\u0092\u008A\u00A0¯§¿F\u0003", "o«\u0096:i#\u0088") + AppServices.OperatingSystemName + Decrypt("þÑ) ;25\u000C\u0007\u001E\u0011hcz}tOFYP«¢¥¼·\u008E\u0081\u0098\u0093êíäÿöÉÀÛÒ\n", "G#$f'3áÕ\u008Dµ\u0014h")));
                }

                if (PlatformInfo.IsWindows && _desktopUtilities.IsRunningAsAdministrator())
                {
                    _logger.LogInfo(LogMessage.Format(Decrypt("Aig\u007FB\\JR\u001D7?3+\u0014\u0012\u001EU\u001DðªðüòÏÃÝÈ¶»±£±\u0097ÂÓ³eg\u007FewKK\u001D", "eô\u0095\u0015-»")));
                }

                string dataFolder = GetDataFolder();
                _logger.LogInfo(LogMessage.Format(Decrypt("\u0099½¶\u0094Ç¬\u0087\u009Dmea9dN\\P_7%#!eF", "\u00969±JÅ9û2\u0014WU4") + dataFolder));
                if (_platformServices.GetService<INativeClientUtilities>().IsNetworkPath(dataFolder))
                {
                    _logger.LogWarning(LogMessage.Format(Decrypt("ÆÙðËÂÏ", "Ú\ra\u0083Üô'+\u0090") + dataFolder + Decrypt("\u0091ÑÌæ©±¯\u0087\u008A\u0084\u0092\u009A&lg;C\tBRS*86z\u0011\t\u001B\u001E]®¡¸\u0093\u008A\u008D\u0084\u0095è«£¢ø¶\u0095Íº´W*C]\\i`y~\u000C\r\u0015\u0013~OFYp", "")));
                }

                // DPI awareness and the native offline mode are applied only on Windows.
                if (PlatformInfo.IsWindows)
                {
                    RenderingSetup.ConfigureDpiAwareness();
                    _desktopUtilities.SetOfflineMode(_settings.OfflineMode);
                }

                // Software rendering starts from the user setting. It is also turned on inside a
                // virtual machine when that option is set, or when the native utility reports it
                // is forced. This runs before the splash window, the first window created here, is
                // built.
                _useSoftwareRendering = _settings.UseSoftwareRendering;
                if (_settings.SoftwareRenderingInVirtualMachines && _desktopUtilities.IsRunningInVirtualMachine())
                {
                    _useSoftwareRendering = true;
                }
                if (_desktopUtilities.IsSoftwareRenderingForced() || _useSoftwareRendering)
                {
                    RenderingSetup.UseSoftwareRendering();
                    RenderOptions.DisableHardwareAcceleration();
                }

                // The launch flags are copied into locals before they are overwritten. HasLaunched
                // becomes true and LaunchCompleted false until the LaunchCompletedDelay timer sets
                // it, so a run that ends earlier leaves LaunchCompleted false for the next start.
                _autoOpenLastBrain = _settings.AutoOpenLastBrain;
                hadLaunched = _settings.HasLaunched;
                launchCompleted = _settings.LaunchCompleted;
                welcomeDismissed = _settings.WelcomeDismissed;
                launchCount = _settings.LaunchCount;
                _settings.HasLaunched = true;
                _settings.LaunchCompleted = false;

                _logger.LogInfo(LogMessage.Format(Decrypt("\\FDGM\u0004./93\u0004", "")));

                // The sign-in state picks the splash status text and also makes the last splash
                // argument true only for a signed-out user.
                bool isSignedIn = dependencyResolver.ActivateGetInstance<AccountService>().IsSignedIn();
                string splashStatus = isSignedIn
                        ? Localizer.Translate(Decrypt("¶fybyxC\u0003fN,'999(\u0005\u0014\u0008àüæùó", "¶ô\u008CÃÃ\u0082Ézh"), 0, false)
                        : Localizer.Translate(Decrypt("Ó÷ÄÀÜÝï\u0089\u00AD¹¨\u0090Å»\u0097h|fwqMQ[W'", "\u0017çê\u00AD\u009B¦Û"), 0, false);
                splashWindow = new SplashWindow(_splashImage, _settings.SplashStyle, true, splashStatus, !isSignedIn);
                splashWindow.Show();
                _logger.LogInfo(LogMessage.Format(Decrypt("", "°t\u009C\u001Fª\u000Cêá2×Í")));

                // A failed repository load is fatal, and startup shuts down before any brain is
                // opened.
                if (!_brainRepository.Load())
                {
                    Shutdown(false, true, false, false, false);
                    return;
                }

                // The count is taken before Open. It later decides whether the brain manager is
                // shown, since zero brains forces it.
                int brainCount = _brainRepository.GetBrainCount();
                _logger.LogInfo(LogMessage.Format(Decrypt("", "")));
                _brainRepository.Prepare();
                // The license refresh runs on the thread pool and is awaited, so later steps still
                // run after it. A failure is logged and does not stop startup.
                await Task.Run(() =>
                {
                    _logger.LogInfo(LogMessage.Format(Decrypt("1\u001D\u0011\u0005\nìâôºìÁÈÄÜ°¤\u00A0", "")));
                    try
                    {
                        dependencyResolver.ActivateGetInstance<AccountService>().RefreshLicense();
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(LogMessage.Format(Decrypt("", "È*#¶\u0098\u008C´ó") + ex));
                    }
                });

                _logger.LogInfo(LogMessage.Format(Decrypt("ZjpoAXZz,.+;(!\u0018\u0010\u0011\u0011õ", "ýSù¼ Xn0")));
                _brainRepository.Open();
                _logger.LogInfo(LogMessage.Format(Decrypt("ÊÿúóÄÂ×÷\u00A0¦®±¸\u0096Å»\u0097h|fwqMQW", "\"[ù\u0012ó³\u0006h\"\u00A0")));
                ViewModelLocator.Initialize();
                _logger.LogInfo(LogMessage.Format(Decrypt("HsifJV{2&';\u0018\u0002\u001E\u0010<\u0016ôè÷ïÍÛÙÒÍ", "")));

                // Brain folders that could not be found
                List<string> missingFolders = _brainRepository.GetMissingBrainFolders();
                // The splash is dismissed before either dialog so it doesn't cover them.
                if (missingFolders.Count > 0)
                {
                    _logger.LogInfo(LogMessage.Format(Decrypt("qX0\t3=\"\u0015\u000F\u001C\u0012ÇëåùÛÏßÑØ¶¦¢¾»\u0096Ì\u0095\u0095wgt7", "µVeÄ£å\u008CÓÖµ") + missingFolders.Count + Decrypt("¬ñûÅ", "¾Õ-Ê\u0016uïø§Ä")));
                    splashWindow.Dismiss();
                    // When every folder is missing, the user either picks a new data folder or
                    // takes the option that leads to Shutdown. When only some are missing, a
                    // message lists them and startup goes on.
                    if (missingFolders.Count == _brainRepository.BrainFolders.Count)
                    {
                        _logger.LogError(LogMessage.Format(Decrypt("", "¢\u0083De¢I\u009FíµXX"), GetDataFolder()));
                        string choice = _dialogService.Ask(
                                Localizer.Translate(Decrypt("", ""), 0, false),
                                Localizer.Translate(Decrypt("\u0086¹³°\u008E\u0094¨\u009A\u0090`n`ZHBM^\u0012\u0006$%1-\u0003+\u001B\u0017æìâÚ÷ÖßÚÔ¦", "p¡©\tW"), new string[] { GetDataFolder() }),
                                new string[]
                                {
                                    Localizer.Translate(Decrypt("z/*#42\u0007D0\u0008\u000Fêä÷úÖÀßÙ\u0090\u0094¹º®", "4\u0081\u001EeT"), 0, false),
                                    Localizer.Translate(Decrypt("", "ö\u0006Ñß(7"), 0, false)
                                });
                        // Ask returns the label of the chosen button, so the choice is matched
                        // against the translated labels, not an index.
                        if (choice == Localizer.Translate(Decrypt("0\u000BáîàæÚÌÆÕÝÍ\u0085¥±¸\u0089Ç£\u0092\u0092cn`YPHYYM\u0003#?>\u0004\u001A", "÷\u008Fñø'4ü"), 0, false))
                        {
                            SelectFolderDialog folderDialog = new SelectFolderDialog(Localizer.Translate(Decrypt("DnoysD\u0004aJZ (&>\u000C\n\u0015\u0004PÖéÿÿÂÜíÄÜ\u00AD¥¡\u009F\u008F\u008B\u008A\u0090\u008E@bsuO@z\\H//", ""), 0, false));
                            // Cancelling the folder dialog returns from InitializeAsync without
                            // shutting down, and the remaining startup is skipped.
                            if (!folderDialog.Run(MainWindowController.Window))
                            {
                                return;
                            }
                            // After the data folder is switched, startup goes on with the steps
                            // below.
                            await ChangeDataFolderAsync(folderDialog.Folder, true);
                        }
                        else if (choice == Localizer.Translate(Decrypt("", "fÂ<69\u0097"), 0, false))
                        {
                            Shutdown(true, true, true, true, false);
                        }
                    }
                    else
                    {
                        _logger.LogError(LogMessage.Format(Decrypt("ÄÅ®óõÏÏÂ\u0098Ü®¨·°Â\u009A\u0085\u009A\u0093g\u007Fm!\u0002R\0J\u001E*9'z\u000E\u000EO\rLù«ðëÁÎÀ\u0095Ø¡ê·±³\u0083\u009EÔ\u009Aqo1uvU^]U%i?%~\u000B\u0003\u0007Z÷éãÿù\u008A", ""), missingFolders.Count, _brainRepository.BrainFolders.Count));
                        _dialogService.ShowMessage(
                                Localizer.Translate(Decrypt("", "å_õ!\u009A-(oò\u001E"), 0, false),
                                Localizer.Translate(Decrypt("ÛÒÆÇÛÏ\u0085¥½¼º\u0094®\u009C\u009E`a?[pSAPU6\u000F99:!\r\u0007\u001BÇçãòøÖØ", "´üts\u008B"), new string[] { string.Join(Decrypt("êÊÎ", ""), missingFolders) }),
                                new string[] { Localizer.Translate(Decrypt("", ""), 0, false) });
                    }
                }

                _logger.LogInfo(LogMessage.Format(Decrypt("", "")));
                // The native utilities are told the data folder after any change of folder above.
                dependencyResolver.ActivateGetInstance<INativeClientUtilities>().SetDataFolder(GetDataFolder());
                // The BackupScheduler instance is resolved here but not kept by this method.
                dependencyResolver.ActivateGetInstance<BackupScheduler>();
                RegisterCommands();
                _logger.LogInfo(LogMessage.Format(Decrypt("", "")));
                ApplyTheme();

                // The temporary directory is deleted recursively at every start. A failure, for
                // example a file still in use, is only logged.
                string temporaryDirectory = _storagePaths.GetTemporaryDirectory();
                if (Directory.Exists(temporaryDirectory))
                {
                    _logger.LogInfo(LogMessage.Format(Decrypt("", "8>~ç³") + temporaryDirectory));
                    try
                    {
                        Directory.Delete(temporaryDirectory, true);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogWarning(LogMessage.Format(Decrypt("ÄðìóíÐÂÝ×à°¦¼°\u0086Ê\u0095\u009Dlbz|rD\nE]R6m02\u0010\u000C\u0013\u0003\u0011÷õ³Á", "") + temporaryDirectory + Decrypt("/C\u00A0", "¯6\u00A0ëº\u001DÀ\u0087Cã\u0094GÍÙ") + ex));
                    }
                }

                _logger.LogInfo(LogMessage.Format(Decrypt("³e}o5UMCE", "")));
                // Ixlerio is configured fully, with online state, device name and id and
                // IsConfigured, before its host is started on the next lines.
                Ixlerio.IxlerioSettings.IsOnline = !_settings.OfflineMode;
                Ixlerio.IxlerioSettings.DeviceName = _clientEnvironment.GetDeviceName();
                Ixlerio.IxlerioSettings.DeviceId = _clientEnvironment.GetDeviceId();
                Ixlerio.IxlerioSettings.IsConfigured = true;
                Ixlerio.Runtime.IxlerioHost.Start();

                // Example: _startupLevel 3, or a brain requested by the command line with
                // _commandLineLevel 3, gives slowStart, with a 5000 ms splash delay and a 5000 ms
                // dismiss delay. Level -1 or 8 and above gives 200 ms and 3500 ms.
                bool slowStart = _startupLevel < 8 && _startupLevel > -1
                        || _brainRequestedByArguments && _commandLineLevel < 8 && _commandLineLevel > -1;
                int splashDelay = slowStart ? 5000 : 200;
                int dismissDelay = slowStart ? 5000 : 3500;

                BrainUpgrader brainUpgrader = dependencyResolver.ActivateGetInstance<BrainUpgrader>();
                _logger.LogInfo(LogMessage.Format(Decrypt("", "ùÅ¬\u0008'{")));
                List<BrainUpgrade> pendingUpgrades = _brainRepository.GetPendingUpgrades();
                // Pending upgrades run on the thread pool and are awaited. Without upgrades,
                // startup waits splashDelay instead, so the splash stays visible for a short time.
                if (pendingUpgrades.Count > 0)
                {
                    _logger.LogInfo(LogMessage.Format(Decrypt("", "") + pendingUpgrades.Count));
                    await Task.Run(() =>
                    {
                        _brainRepository.ApplyUpgrades(pendingUpgrades, brainUpgrader);
                    });
                }
                else
                {
                    await Task.Delay(splashDelay);
                }

                if (PlatformInfo.IsMac)
                {
                    // The flag is read and cleared before the request, and set again only once the
                    // request call returns. If it was set, access is requested without asking. If
                    // not, the user is asked first.
                    bool folderAccessRequested = _settings.FolderAccessRequested;
                    _logger.LogDebug(LogMessage.Format(Decrypt("", "") + folderAccessRequested));
                    _settings.FolderAccessRequested = false;

                    bool requestAccess = true;
                    if (!folderAccessRequested)
                    {
                        string allow = Localizer.Translate(Decrypt("²\u0090gox~f@CV\\))\0?\0\u001A\u000C\u001ESÁåóûÌÂýÐÝ±©¹", ""), 0, false);
                        requestAccess = _dialogService.Ask(
                                Localizer.Translate(Decrypt("SsEI^\\\u0004.=4>\u000F\u000F\"\u001D\u001EôîüµöÀÄÛÛ", "m\u001Bo\u001E*3{á\u0087Â"), 0, false),
                                Localizer.Translate(Decrypt("]qGOX^\u0006 #6<\t\t \u001Fàúìþ³éÎÁÊ¡\u00A0«", "\u00A0§*¥ïÊ"), 0, false),
                                new string[] { Localizer.Translate(Decrypt("", "ÅO\u009CùÃ"), 0, false), allow }) == allow;
                    }

                    if (requestAccess)
                    {
                        _logger.LogDebug(LogMessage.Format(Decrypt("°\u0094jdv8vHD@R#%p$;\u0004\u001E\u0010\u0012¯¦¡", "")));
                        await Task.Run(() =>
                        {
                            try
                            {
                                string folder = GetDataFolder();
                                // Any failure of the native folder-access request is logged, and
                                // the flag is still set afterward.
                                dependencyResolver.ActivateGetInstance<INativeClientUtilities>().RequestFolderAccess(folder, Decrypt("MHBlG]*$\u0002=>\u0014\u000E\u001C2ìàäþÿÉÅÉÛµ¡\u00A0¸", "¸5\u0005&Ê\u0001,["), true, false);
                            }
                            catch (Exception ex)
                            {
                                _logger.LogError(LogMessage.Format(Decrypt("", "°\u0005k\u001C\u00AD") + ex));
                            }
                        });

                        _logger.LogDebug(LogMessage.Format(Decrypt("¹\u0099\u0097rduw\u0002ZUVL&$s-\0\u001BO\u0015\u0012éûþüÔÂÊ\u009B", "8§\r\u0004Á\u009Dâ¬\u001Bß")));
                        _settings.FolderAccessRequested = true;
                    }
                    else
                    {
                        _logger.LogDebug(LogMessage.Format(Decrypt("", "`5\u001E¯")));
                    }
                }

                // This timer dismisses the splash even on paths that never show the brain manager.
                // If _updateRequired is set when it fires, the user is told, the URL is opened and
                // the app shuts down.
                AppServices.StartTimer(dismissDelay, () =>
                {
                    splashWindow.Dismiss();
                    if (_updateRequired)
                    {
                        _dialogService.ShowMessage(
                                Localizer.Translate(Decrypt("]rmVMT_o\n*\"<!\u0013\u0002\u0010òâê", ""), 0, false),
                                Localizer.Translate(Decrypt("", ""), 1, false),
                                new string[] { Localizer.Translate(Decrypt("gYGN.&a\u0019\u0016", ""), 0, false) });
                        AppServices.OpenUrl(Decrypt("", "Óc¹±òßÌ"), true);
                        Shutdown(false, true, false, true, false);
                    }
                    return false; // one shot
                });

                _logger.LogInfo(LogMessage.Format(Decrypt("LDZFPD-%5y\u0001\u0004\r\u0010\u000Fðªå÷¿", "") + GetDataFolder() + Decrypt("\u0007", "?ÐØ@")));

                // The storage is locked by another instance
                try
                {
                    // File.Open with only a FileMode asks for read-write access with no sharing.
                    // If another process holds the lock file open, it throws and the catch below
                    // stops startup. An absent lock file passes without a check.
                    string lockFile = Path.Combine(GetDataFolder(), StorageFileNames.LockFileName);
                    if (File.Exists(lockFile))
                    {
                        using (File.Open(lockFile, FileMode.Open))
                        {
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogError(LogMessage.Format(Decrypt("", "}²õ!Aæ·\u0094ä\u008D r") + GetDataFolder() + Decrypt("", "_ñG\u0017¢\u009EvOèÌ") + ex));
                    string lockedMessage = PlatformInfo.IsMac
                            ? Decrypt("Æøã÷í\u0088ëÕÒ®¬´\u0083±¤\u008F\u0090\u009FqzRe\u007FLB@|.$+3/)\n\u0011", "ðìcBÐ#\u009Db\u0094bú@å\u0002")
                            : Decrypt("\u008A¤¯\u008B\u0099Ü¿`acsypDsZ#\"=&\u001E\u0011\u000B\u0018\u0016\u000CÀâøÿÇÛ", "");
                    _dialogService.ShowMessage(
                            Localizer.Translate(Decrypt("", "svZ\u009C\u000Cµ&"), 0, false),
                            Localizer.Translate(lockedMessage, new string[] { GetDataFolder() }));
                    // This path exits through Xwt.Application.Exit directly rather than Shutdown.
                    Xwt.Application.Exit();
                    return;
                }

                // The brain manager is shown when there are no brains or when reopening the last
                // brain is turned off. A brain is opened here only when none was requested on the
                // command line.
                showBrainManager = brainCount == 0 || !_settings.ReopenLastBrain;
                _logger.LogInfo(LogMessage.Format(Decrypt("~|tWETdV*;\u0012/\u0015\0\n\u0018\tíèóíÉÈÀñÕ¢¦¾¿ÿ", "l\u0004r* æïë-ì=") + showBrainManager));
                if (!_brainRequestedByArguments && !showBrainManager)
                {
                    OpenBrain(null, false);
                }

                if (showBrainManager)
                {
                    // The manager appears on a 100 ms one-shot timer that also dismisses the
                    // splash. StartupOptions.HideBrainManager can suppress the manager but not the
                    // dismissal.
                    AppServices.StartTimer(100, () =>
                    {
                        splashWindow.Dismiss();
                        if (!StartupOptions.HideBrainManager)
                        {
                            ShowBrainManager(true);
                        }
                        return false;
                    });
                }

                // Pick welrelio to start with
                if (_brainRepository.Brains.SingleOrDefault(brain => brain.Id == _settings.LastOpenedBrainId && brain.IsAvailable) == null)
                {
                    _settings.LastOpenedBrainId = BrainInfo.NoneId;
                }

                if (_settings.LastOpenedBrainId == BrainInfo.NoneId)
                {
                    List<BrainInfo> availableBrains = _brainRepository.Brains.Where(brain => brain.IsAvailable).ToList();
                    // The fallback order is the first available brain that is Synced, then
                    // Syncing, then LocalOnly, then any available brain. If none is available,
                    // LastOpenedBrainId stays NoneId.
                    BrainInfo startBrain = availableBrains.FirstOrDefault(brain => GetSyncState(brain) == SyncState.Synced)
                            ?? availableBrains.FirstOrDefault(brain => GetSyncState(brain) == SyncState.Syncing)
                            ?? availableBrains.FirstOrDefault(brain => GetSyncState(brain) == SyncState.LocalOnly)
                            ?? availableBrains.FirstOrDefault();
                    if (startBrain != null)
                    {
                        _settings.LastOpenedBrainId = startBrain.Id;
                    }
                }

                _logger.LogInfo(LogMessage.Format(Decrypt("S{w@BGi8&,\u0019/\u0007\u0003\u0017\nôõïáóÑ\u008AøÖÖ²¤µ·\u008B\u0093\u0095", "9÷\u0094J\u0008\u0092jvâ|¡á¡Å$³Ud")));
                // The first delegate is read on each link, so _canHandleLinks can switch link
                // handling at any time. Each thought is opened and its window activated on the UI
                // thread.
                dependencyResolver.ActivateGetInstance<ConnectionMonitor>().RegisterLinkHandler(
                        () => _canHandleLinks,
                        thoughtId =>
                        {
                            Xwt.Application.ExecuteOnApplicationThread(() =>
                            {
                                BrainTab openedTab;
                                MainWindowController.OpenThought(thoughtId, null, out openedTab);
                                ViewModelLocator.Resolve<MainViewModel>().Execute(new ViewCommand(ViewCommandKind.ActivateWindow));
                            }, true);
                        });

                // Captured after the fallback choice, so the deferred connection order below uses
                // the brain that was actually chosen.
                _startupBrainId = _settings.LastOpenedBrainId;
                BrainEvents.BrainOpened += OnBrainOpened;

                // && binds tighter than ||. Example: hadLaunched true and launchCompleted false,
                // meaning the last run ended before its launch-completed timer, shows the welcome.
                // So does welcomeDismissed false with launchCount 4, but not with launchCount 5.
                bool showWelcome = hadLaunched && !launchCompleted || !welcomeDismissed && launchCount < 5;
                _logger.LogInfo(LogMessage.Format(
                        Decrypt("\u009FvjaqdBZP_7/5b\u007F", "é¾\u000EFF½Ñö¶°\u0085\\") + showWelcome
                        + Decrypt("3{QXC_^%?;6\u000E0\u000F\u0006.öäÿññÁ\u0097", "") + hadLaunched
                        + Decrypt("", "") + launchCompleted
                        + Decrypt("n9=\u0010\u001E4\0\u0016òÚõèìÆÂÚß©ö", "") + welcomeDismissed
                        + Decrypt("C\u0006\u0010\u000B\u000BÔøúÏËÄÕäÛ¦£½¾\u0092Ò", "") + launchCount));
                WelcomeScreen.Open(showWelcome, showBrainManager);

                AppServices.StartTimer(LaunchCompletedDelay, () =>
                {
                    _settings.LaunchCompleted = true;
                    return false;
                });

                // The resource warmup runs in the background, and TaskLogging logs its exceptions
                // instead of leaving them unobserved.
                TaskLogging.EnableExceptionLogging(Task.Run(() =>
                {
                    ResourceCache.Warmup();
                }));

                // The callback runs before the deferred work below, so its work can run while
                // presence and connections have not started yet.
                onInitialized?.Invoke();

                ErrorReporter.ErrorReported += OnErrorReported;

                // Thread.Sleep holds a thread-pool thread for ten seconds, putting presence,
                // account monitoring and brain connections after the rest of startup.
                TaskLogging.EnableExceptionLogging(Task.Run(() =>
                {
                    Thread.Sleep(TimeSpan.FromSeconds(10));
                    _presenceService = dependencyResolver.ActivateGetInstance<PresenceService>();
                    _presenceService.SetEnabled(true);

                    AccountsMonitor accountsMonitor = dependencyResolver.ActivateGetInstance<AccountsMonitor>();
                    accountsMonitor.SetAccountsProvider(new AccountsMonitor.GetAccountsInUse(CollectAccountsInUse));
                    accountsMonitor.AccountsChanged += OnAccountsChanged;

                    // OrderBy on a bool puts false before true and keeps the existing order among
                    // equals. With brains A as the startup brain, then B and C, the order is B, C,
                    // A, so the startup brain connects last.
                    List<BrainInfo> serverBrains = _brainRepository.Brains
                            .Where(brain => brain.ServerId != Guid.Empty)
                            .OrderBy(brain => brain.Id == _startupBrainId)
                            .ToList();
                    foreach (BrainInfo brain in serverBrains)
                    {
                        ConnectBrain(brain, false);
                    }
                }));

                // This is set once the background tasks are scheduled, not once they finish.
                _isInitialized = true;

                // A canvas is created and disposed at once, with no other use here.
                WarmupCanvas warmupCanvas = new WarmupCanvas(CanvasStyles.Default, null);
                warmupCanvas.Dispose();

                _logger.LogInfo(LogMessage.Format(Decrypt("", "")));
            }
            catch (Exception ex)
            {
                // Every exception from the steps above ends up here, including those from the
                // awaited background tasks.
                AppServices.HandleException(Decrypt("Òüîäé", "·DÄÀ°"), ex, true);
            }
        }
    }
}
