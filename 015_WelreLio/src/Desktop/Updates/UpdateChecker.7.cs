/*
 * Checks whether a different client build or a newer server version is available and walks the
 * user through getting it. The startup and manual entry points both hand the async check to the
 * thread pool with exception logging. The check first honours the static disable flag and any
 * downloaded-but-uninstalled version, then asks either a fresh cloud connector or the current
 * server's connector for version info. One StatusItem is created per check and mutated and
 * re-pushed to the user interface at each step. Dialogs are run through Xwt.Application.Invoke,
 * and browser launches go through ExecuteOnApplicationThread.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Connectors;
using WelreLio.Core;
using WelreLio.Core.Results;
using WelreLio.Core.Updates;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Updates
{
    public class UpdateChecker
    {
        /// <summary>
        /// Fallback used when the channel name stored in the desktop settings does not parse as an
        /// UpdateChannel.
        /// </summary>
        public const UpdateChannel DefaultUpdateChannel = UpdateChannel.Release;

        private readonly IPlatformUpdateLogic _platformUpdateLogic;
        private readonly IUserInterface _userInterface;
        private readonly DesktopSettings _settings;
        private readonly IServerConnectorProvider _connectorProvider;
        private readonly IServerLogicConnectorFactory _connectorFactory;
        /// <summary>
        /// Incremented only after a check gets past the disabled and pending-update branches; the
        /// startup entry point skips its check once this is non-zero.
        /// </summary>
        private int _checkCount;

        /// <summary>
        /// Static, so it affects every instance; it is tested both before starting the startup
        /// check and again at the top of each async check.
        /// </summary>
        public static bool UpdatesDisabled { get; set; }

        /// <summary>
        /// XORs each character with a value built from the first four key characters: seed is their
        /// sum, and character i is XORed with (seed + 7 * i) mod 255. For example, with a seed of
        /// 100, characters 0, 1, 22 and 23 use 100, 107, 254 and 6 (261 mod 255). Because XOR
        /// undoes itself, running the result through again with the same key gives back the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // Adding chars yields an int; the cast to char keeps only its low 16 bits.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % binds tighter than ^, so the mask is always 0 to 254 and only the low
                // eight bits of each character can change.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Stores the collaborators as given; none of them is checked for null.
        /// </summary>
        public UpdateChecker(IPlatformUpdateLogic platformUpdateLogic, IUserInterface userInterface, DesktopSettings settings, IServerConnectorProvider connectorProvider, IServerLogicConnectorFactory connectorFactory)
        {
            _platformUpdateLogic = platformUpdateLogic;
            _userInterface = userInterface;
            _settings = settings;
            _connectorProvider = connectorProvider;
            _connectorFactory = connectorFactory;
        }

        /// <summary>
        /// Does nothing when updates are disabled or a check has already been counted, and only
        /// starts a check when auto-update is not disabled and automatic checking is switched on.
        /// </summary>
        public void CheckForUpdatesAtStartup()
        {
            if (UpdatesDisabled || _checkCount > 0)
            {
                Log.Info(LogMessage.Format(Decode("5\u0006\u001D\u000Bòàþð¾ÄÙÇÕ¬©»¿¾Ä\u009E\u0082\u009D`|j6~LNQRn", "¿\u008A£xD"), Array.Empty<object>()));
                return;
            }
            if (!AppState.AutoUpdateDisabled && AppState.Settings.AutoCheckForUpdates)
            {
                // Task.Run finishes as soon as the async method returns its task at its first
                // await, so that inner task is wrapped in exception logging as well; otherwise its
                // later faults would not reach the outer logging.
                TaskLogging.EnableExceptionLogging(Task.Run(new Action(() =>
                {
                    TaskLogging.EnableExceptionLogging(CheckForUpdatesAsync(false));
                })));
            }
        }

        /// <summary>
        /// Unlike the startup path, this ignores the check count and the auto-check settings, and
        /// passes userInitiated as true, which forces notifications and failure reporting later on.
        /// </summary>
        public void CheckForUpdatesNow()
        {
            TaskLogging.EnableExceptionLogging(Task.Run(new Action(() =>
            {
                TaskLogging.EnableExceptionLogging(CheckForUpdatesAsync(true));
            })));
        }

        private async Task CheckForUpdatesAsync(bool userInitiated)
        {
            if (UpdatesDisabled)
            {
                Log.Info(LogMessage.Format(Decode("CvvpTDZ\\b", "") + (userInitiated ? Decode("", "J3\u0080å(\u001Bt") : Decode("\u0082\u0081sskx", "´?\u0095h(\\Þ_|ä\"")) + Decode("Æ\u0084\u009A\u0092wcplzB\rF^3<5$*E\n\u001C\u0008¡ýÿòüÐÎ\u009C", ""), Array.Empty<object>()));
                return;
            }

            // A version that was downloaded earlier but not installed takes priority: no server is
            // queried. Automatic checks just return, while a user-initiated check asks whether to
            // install it now.
            if (AppState.Settings.PendingUpdateVersion != null)
            {
                if (userInitiated)
                {
                    Version pendingVersion = AppState.Settings.PendingUpdateVersion;
                    string answer = _userInterface.AskQuestion(
                        Localizer.GetText(Decode("})&\":;M?\u0001\u001C\u001EòèºÉÇÈÔÎ", "K\u001C¤-\u0012"), 0, false),
                        Localizer.GetText(Decode("", "É¹æDJ\u001A"), 1, false),
                        new string[]
                        {
                            Localizer.GetText(Decode("¾q\u007FfvN\twPO", "¤Ô-V©æpùpÊ"), 0, false),
                            Localizer.GetText(Decode("ÕëÑØÜÔï\u0086\u00A0", "Hªf>bøn®Ï"), 0, false)
                        });
                    // Before InstallUpdate runs, the pending version is cleared and
                    // InstallingVersion is set, so the settings already show the install under
                    // way.
                    if (answer == Localizer.GetText(Decode("", ""), 0, false))
                    {
                        AppState.Settings.PendingUpdateVersion = null;
                        AppState.Settings.InstallingVersion = pendingVersion;
                        _platformUpdateLogic.InstallUpdate(pendingVersion, true);
                    }
                }
                return;
            }

            // Counted only here, after both early returns, so a disabled check or a pending-update
            // prompt does not block the startup check.
            _checkCount++;
            StatusItem status = StatusItem.Create(Localizer.GetText(Decode("", ""), 0, false), StatusItem.StatusState.InProgress, StatusPriority.Normal);
            _userInterface.UpdateStatus(status);

            UpdateChannel channel;
            // A missing or unrecognised channel name falls back to DefaultUpdateChannel.
            if (!Enum.TryParse<UpdateChannel>(_settings.UpdateChannelName, out channel))
            {
                channel = DefaultUpdateChannel;
            }
            Log.Info(LogMessage.Format(Decode("Iy}|MDZ\\b/?%~\u0010\u001C\u0017\u001Bõí¯ùó\u0084ÈÚØ®©«¹ü\u0098Ú\u008CÖ", "Ð,ÅG\u000C9"), new object[] { channel }));

            IServerLogicConnector connector;
            Result<VersionCheck.VersionInfo> result;
            // With the cloud URL, a new connector from the factory asks for the latest client
            // version; any other server is asked for its own server version. The chosen connector
            // is reused later for the server-update query.
            if (AppState.CurrentServerUrl == ServerConfiguration.ServerEntry.CloudUrl)
            {
                connector = _connectorFactory.Create();
                result = connector.GetLatestVersion(channel, AppState.ClientInfo, false);
            }
            else
            {
                connector = _connectorProvider.GetConnector(AppState.CurrentServerUrl);
                result = connector.GetServerVersion(channel);
            }

            // On error, only the first error is logged, the status is marked Failed and the check
            // stops without updating LastUpdateCheck.
            if (result.HasErrors())
            {
                Log.Error(LogMessage.Format(Decode("", "") + result.Errors.FirstOrDefault(), Array.Empty<object>()));
                status.Text = Localizer.GetText(Decode("ôÞß©£´ô´\u0098\u008B\u0097\u0089`\"PrDKDp\\-'7=", ""), 0, false);
                status.State = StatusItem.StatusState.Failed;
                _userInterface.UpdateStatus(status);
                return;
            }

            VersionCheck.VersionInfo info = result.Item;
            Version latestVersion = info?.Version;
            // Stamped only after a successful response.
            _settings.LastUpdateCheck = DateTime.UtcNow;
            Log.Info(LogMessage.Format(Decode("", "¯'é[\nD"), new object[] { channel, latestVersion == null ? Decode("¹«\u0089\u0080", "ò\u008A`ùê^Ð") : latestVersion.ToString() }));

            Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;
            // Uses inequality, not greater-than, so an older latest version is offered too. For
            // example, current 2.1 and latest 2.0 give isNewer false, which picks the second title
            // and may require a manual install.
            if (latestVersion != null && latestVersion != currentVersion)
            {
                status.Text = "";
                status.State = StatusItem.StatusState.Completed;
                _userInterface.UpdateStatus(status);

                // Automatic checks notify only when nothing was notified before or the latest
                // version is above the last notified one. For example, last notified 3.2 and
                // latest 3.2 make an automatic check just log, while a user-initiated check still
                // shows the dialog.
                if (userInitiated || AppState.Settings.LastNotifiedVersion == null || latestVersion > AppState.Settings.LastNotifiedVersion)
                {
                    bool isNewer = latestVersion > currentVersion;
                    string title = isNewer
                        ? Localizer.GetText(Decode("¢\u0084\u0095\u0097lm?MoBL@^l\u00075 ;\u0017:\u0016\u0008òáàøÜÒÊÛÕ¡¥¢°", "\u009Eä]\u0006H£ÒÆ"), 0, false)
                        : Localizer.GetText(Decode("ÝÉÆÂÚÛí\u009F¡¼¾\u0092\u0088Ú¾bx}qzT{QI1 ?9\u001F\u0013\r\u001A\u0016àêãó", "ÓÈH´\u0085Ñi4"), 0, false);
                    string message = info.Message;
                    // True only for a version that is not newer, in a sandboxed build, with no
                    // download page; the message then gets extra localized text, and accepting
                    // opens a fixed URL instead of downloading.
                    bool needsManualInstall = !isNewer && PlatformInfo.IsSandboxed && info.DownloadPage == null;
                    if (needsManualInstall)
                    {
                        message = message + Decode("îá", " ±t\u009E³&û!´á\u0092") + Localizer.GetText(Decode("", "\u008A+G«?{,"), 0, false);
                    }
                    // The dialog returns the label of the button chosen, so this label is also the
                    // value compared after the dialog; it is swapped for different text when a
                    // download page exists.
                    string acceptLabel = Localizer.GetText(Decode("gCPTP!c\u0001+\u0006\u0008\u0004\u0012PÁãäôÍÇÎÒ", "I\u008D\u000BA¥\u009Aèt¶\u009Fë0ÂD"), 0, false);
                    if (!string.IsNullOrEmpty(info.DownloadPage))
                    {
                        acceptLabel = Localizer.GetText(Decode("", "Ç\u001CK-J"), 0, false);
                    }

                    string choice = null;
                    // The dialog is created and disposed inside the invoked action, and the user's
                    // choice is written through the closure variable and read afterwards.
                    Xwt.Application.Invoke(new Action(() =>
                    {
                        using (UpdateAvailableDialog dialog = new UpdateAvailableDialog(info.Version, title, message, acceptLabel, userInitiated, false))
                        {
                            choice = dialog.Run(WindowManager.MainWindow);
                        }
                    }), false);

                    // Any result other than the accept label, including closing the dialog, ends
                    // the check here.
                    if (choice == acceptLabel)
                    {
                        if (needsManualInstall)
                        {
                            Xwt.Application.ExecuteOnApplicationThread(new Action(() =>
                            {
                                BrowserLauncher.OpenUrl(Decode("£¦\u00AD\u0090\u0094ÔÚÓs|e7TOKWN\"#?v<\t\0[\u000BðæôâýÑß\u009CÎ©\u00AD\u00AD¤¼\u008D\u0085Ý\u008Cqlnbx\t_@V5%\"0/\u000B\u0005\u001E\u000C\u0016èê", ""), true);
                            }), true);
                        }
                        else if (info.DownloadPage != null)
                        {
                            Xwt.Application.ExecuteOnApplicationThread(new Action(() =>
                            {
                                BrowserLauncher.OpenUrl(info.DownloadPage, true);
                            }), true);
                        }
                        else
                        {
                            // In-app download path: the same status item is reset to in progress
                            // at 0 percent before the file is fetched.
                            status.Text = Localizer.GetText(Decode("îØÙÓ©ªú\u008E\u0092\u008D\u0091\u0083\u009B(I{lLE_VZ,\"4", "°nî\u009C»O7Ç½"), 0, false);
                            status.State = StatusItem.StatusState.InProgress;
                            status.Progress = 0;
                            _userInterface.UpdateStatus(status);

                            // Any existing file at the installer path is deleted so the download
                            // starts fresh; CreateDirectory does nothing if the folder already
                            // exists.
                            string installerPath = _platformUpdateLogic.GetInstallerPath(latestVersion);
                            if (File.Exists(installerPath))
                            {
                                File.Delete(installerPath);
                            }
                            Directory.CreateDirectory(Path.GetDirectoryName(installerPath));

                            try
                            {
                                Log.Info(LogMessage.Format(Decode("×õÖÆÃÙÜ\u00A0¢¼¾À\u0092\u009E\u0091\u009Dpn2\u007FRHC\u0015Gs7q,0F\u0016E\u0006", "p\t4å\u0084²iÑ*ßy"), new object[] { info.DownloadLink, installerPath }));
                                // Each progress callback writes the percentage into the shared
                                // status item and pushes it again.
                                await FileDownloader.DownloadFileAsync(info.DownloadLink, installerPath, new Action<int>(percent =>
                                {
                                    status.Progress = percent;
                                    _userInterface.UpdateStatus(status);
                                }));
                            }
                            catch (Exception ex)
                            {
                                // On a failed download the status is cleared as completed and an
                                // error dialog shows the exception message; no pending version is
                                // recorded, so a later check downloads again.
                                Log.Error(LogMessage.Format(Decode("^\u001CN", "£<Ä\u0080Ó\u0011T\u0012`EÉíìÎ"), new object[] { ex }));
                                status.Text = "";
                                status.State = StatusItem.StatusState.Completed;
                                _userInterface.UpdateStatus(status);
                                _userInterface.ShowError(
                                    Localizer.GetText(Decode("ÀâóõÏÀ\u0080àÌ§«¥½ñ¢\u0082\u0083\u0095oep|YGDX^&", ""), 0, false),
                                    Localizer.GetText(Decode("Ws@D@Q\u0013\u0011;68\u0014\u0002@1\u0013ôäý÷þÂëÕÒ®¬´", "¼küíw\u000BM"), 1, false) + Decode("ÀÛ", "") + ex.Message);
                                return;
                            }

                            status.Text = "";
                            status.State = StatusItem.StatusState.Completed;
                            _userInterface.UpdateStatus(status);

                            // Once the download is complete, the user chooses between installing
                            // now and later.
                            choice = _userInterface.AskQuestion(
                                Localizer.GetText(Decode("", "\u0015â£àÞ?\u008BÆ¾jÄ¤\u0091"), 0, false),
                                Localizer.GetText(Decode("", ""), 1, false),
                                new string[]
                                {
                                    Localizer.GetText(Decode("A\u007FelpH\u0003m^1", "\u0018+ç×ùV"), 0, false),
                                    Localizer.GetText(Decode("", ""), 0, false)
                                });
                            // Installing records InstallingVersion first. Declining stores the
                            // version as pending, so the next check takes the pending-update
                            // branch instead of querying again.
                            if (choice == Localizer.GetText(Decode("", ""), 0, false))
                            {
                                AppState.Settings.InstallingVersion = latestVersion;
                                _platformUpdateLogic.InstallUpdate(latestVersion, true);
                            }
                            else
                            {
                                _settings.PendingUpdateVersion = latestVersion;
                            }
                        }
                    }
                }
                else
                {
                    Log.Info(LogMessage.Format(Decode("", "") + string.Format("{0}", latestVersion), Array.Empty<object>()));
                }
            }
            else
            {
                // Reached when no version came back or it equals the running one.
                // serverUpdateOffered records whether a newer server version was found, which
                // decides the final status below.
                bool serverUpdateOffered = false;
                // Skipped entirely when offline; automatic checks are also skipped when server
                // updates are set to be ignored.
                if (!AppState.IsOffline)
                {
                    if (userInitiated || !AppState.Settings.IgnoreServerUpdates)
                    {
                        StatusItem.Create(Localizer.GetText(Decode("LfwqKL\u001Cl0#/!9M)\u0019\u001D\u001Cíäúü", "^G\u0006\\Òº"), 0, false), StatusItem.StatusState.InProgress, StatusPriority.Normal);
                        _userInterface.UpdateStatus(status);

                        // Same connector as the first query, but with the last flag set to true.
                        result = connector.GetLatestVersion(channel, AppState.ClientInfo, true);
                        if (result.HasErrors())
                        {
                            Log.Error(LogMessage.Format(Decode("", "ûË\u001EæñxÜA2") + result.Errors.FirstOrDefault(), Array.Empty<object>()));
                            status.Text = Localizer.GetText(Decode("", ""), 0, false);
                            status.State = StatusItem.StatusState.Failed;
                            _userInterface.UpdateStatus(status);
                            return;
                        }

                        // Overwrites info and latestVersion, so the final status text reflects
                        // this server answer whenever the query ran.
                        info = result.Item;
                        latestVersion = info?.Version;
                        Log.Info(LogMessage.Format(Decode("\t\u0001\u000E\nU\tóîðìú\u0086ÂÚ\u009B¡¡±¹°\u0080\u0080Ó\u00812t0e{Q^Z_7-+v+\u0001\u0019\u0001\u0010ïé®î\u00ADÞ\u0084", ""), new object[] { channel, latestVersion == null ? Decode("ËÙßÖ", "r!U¼!\n\u00AD\r") : latestVersion.ToString() }));

                        // Here only a strictly newer version counts.
                        if (latestVersion != null && latestVersion > currentVersion)
                        {
                            status.Text = "";
                            status.State = StatusItem.StatusState.Completed;
                            _userInterface.UpdateStatus(status);
                            serverUpdateOffered = true;

                            // Notifications compare only major.minor. For example, last notified
                            // 5.3.1 and latest 5.3.4 both reduce to 5.3, so an automatic check
                            // logs instead, while 5.4.0 would notify.
                            Version latestMinorVersion = new Version(latestVersion.Major, latestVersion.Minor);
                            Version notifiedMinorVersion = null;
                            if (AppState.Settings.LastNotifiedServerVersion != null)
                            {
                                notifiedMinorVersion = new Version(AppState.Settings.LastNotifiedServerVersion.Major, AppState.Settings.LastNotifiedServerVersion.Minor);
                            }

                            if (userInitiated || notifiedMinorVersion == null || latestMinorVersion > notifiedMinorVersion)
                            {
                                string title = Localizer.GetText(Decode("8êëý÷ø\u0088øÄß£½µù\u0090\u0080\u009B\u0096\u0088TlbdwJBrL !#7?\u0008\u000E", "É`ô]÷¼%\u0006\u000C\u008Fr"), 0, false);
                                string message = info.Message;
                                string acceptLabel = Localizer.GetText(Decode("", ""), 0, false);
                                string choice = null;
                                Xwt.Application.Invoke(new Action(() =>
                                {
                                    // Same dialog as the client path, but with the final argument
                                    // true.
                                    using (UpdateAvailableDialog dialog = new UpdateAvailableDialog(info.Version, title, message, acceptLabel, userInitiated, true))
                                    {
                                        choice = dialog.Run(WindowManager.MainWindow);
                                    }
                                }), false);

                                if (choice == acceptLabel)
                                {
                                    // Without a download page, accepting only logs a warning.
                                    if (info.DownloadPage != null)
                                    {
                                        Xwt.Application.ExecuteOnApplicationThread(new Action(() =>
                                        {
                                            string serverSuffix = "";
                                            // For a non-cloud server, Single requires exactly one
                                            // configured entry with the current URL; its Id is
                                            // appended to the download page URL after the Decode
                                            // result.
                                            if (AppState.CurrentServerUrl != ServerConfiguration.ServerEntry.CloudUrl)
                                            {
                                                ServerConfiguration.ServerEntry server = AppState.ServerConfiguration.Servers.Single(entry => entry.Url == AppState.CurrentServerUrl);
                                                serverSuffix = Decode("", "¹\u008AÁYª£\u0010CÓ") + server.Id;
                                            }
                                            BrowserLauncher.OpenUrl(info.DownloadPage + serverSuffix, true);
                                        }), true);
                                    }
                                    else
                                    {
                                        Log.Warn(LogMessage.Format(Decode("", "E\u000FÜ$\u008F1²0Y%ý") + string.Format("{0}", latestVersion), Array.Empty<object>()));
                                    }
                                }
                            }
                            else
                            {
                                Log.Info(LogMessage.Format(Decode("", "PªÊ\u0007ÒO") + string.Format("{0}", latestVersion), Array.Empty<object>()));
                            }
                        }
                    }
                }

                // With no server update offered, a user-initiated check ends in the Failed state,
                // with text chosen by whether any version was returned; when none was, the channel
                // name is passed to the localized text. An automatic check just clears the status
                // as completed.
                if (!serverUpdateOffered)
                {
                    if (userInitiated)
                    {
                        if (latestVersion != null)
                        {
                            status.Text = Localizer.GetText(Decode("ÐòÃÅßÐ\u0090\u0090¼·»\u0095\u008DÁ·\u0091wir~XaAEI%'><\u0004", "W§n'Q3î]\r!Ä{\u0014"), 0, false);
                        }
                        else
                        {
                            status.Text = Localizer.GetText(Decode("", "\u0089\u0018½wæ"), new string[] { channel.ToString() });
                        }
                        status.State = StatusItem.StatusState.Failed;
                        _userInterface.UpdateStatus(status);
                    }
                    else
                    {
                        status.Text = "";
                        status.State = StatusItem.StatusState.Completed;
                        _userInterface.UpdateStatus(status);
                    }
                }
            }
        }

        /// <summary>
        /// Static logger shared by all instances and used throughout the check.
        /// </summary>
        public static readonly ILogger Log = LogManager.GetLogger(Decode("tOKwN\"#?v\u001B\u0003\u001E\u001F\u000Fíù¾ÓûÕÀÜÃ¬\u00AD¡¢ó±\u009B\u0096\u0098umGsqTN@", "åqÓô]\u000E\u009D"));
    }
}
