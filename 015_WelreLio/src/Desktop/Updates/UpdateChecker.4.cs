/*
 * Checks a server for a newer release of the running application, tells the user, and can download
 * and launch an installer or open a download page. Both public entry points push the work onto the
 * thread pool, where CheckForUpdatesAsync first handles a version that was already downloaded but
 * not installed. Otherwise it fetches the latest release for the saved channel and compares it
 * with the entry assembly's version. If that gives nothing to offer, it asks the connector once
 * more, this time with the final flag set. One UpdateStatus instance is changed and reported again
 * at each stage, so the UI always shows the current phase.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Results;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Updates
{
    /// <summary>
    /// Apart from the check counter, instances hold only injected collaborators; the disabled
    /// switch is static and so applies to every instance at once.
    /// </summary>
    public class UpdateChecker
    {
        /// <summary>
        /// Used when the saved channel text cannot be parsed as an UpdateChannel member, including
        /// when it is null.
        /// </summary>
        public const UpdateInfo.UpdateChannel DefaultChannel = UpdateInfo.UpdateChannel.Release;

        private readonly IPlatformUpdateLogic _platformUpdateLogic;
        private readonly UpdateUserInterface _updateUserInterface;
        private readonly UpdateSettings _updateSettings;
        private readonly IClientLogic _clientLogic;
        private readonly ServerLogic.IServerLogicConnectorFactory _serverLogicConnectorFactory;

        /// <summary>
        /// Raised only by CheckForUpdatesAsync after the pending-version branch, so a startup call
        /// is refused once any full check has run in this process.
        /// </summary>
        private int _checkCount;

        /// <summary>
        /// Checked both at startup and inside the async check, so setting it also stops a manual
        /// check that is already queued.
        /// </summary>
        public static bool IsDisabled { get; set; }

        public UpdateChecker(IPlatformUpdateLogic platformUpdateLogic, UpdateUserInterface updateUserInterface, UpdateSettings updateSettings, IClientLogic clientLogic, ServerLogic.IServerLogicConnectorFactory serverLogicConnectorFactory)
        {
            _platformUpdateLogic = platformUpdateLogic;
            _updateUserInterface = updateUserInterface;
            _updateSettings = updateSettings;
            _clientLogic = clientLogic;
            _serverLogicConnectorFactory = serverLogicConnectorFactory;
        }

        /// <summary>
        /// Automatic checks run only if updates are not managed outside the app and the user has
        /// automatic checking turned on.
        /// </summary>
        public void CheckForUpdatesOnStartup()
        {
            if (IsDisabled || _checkCount > 0)
            {
                Log.Info(LogMessage.Format(Decode("", "¢\u0088ÙYO$Y\t")));
                return;
            }

            // The inner task is wrapped separately because Task.Run over an action that discards
            // the async task would not see the inner task's exceptions.
            if (!DesktopApp.UpdatesManagedExternally && DesktopApp.UpdatePreferences.CheckAutomatically)
                TaskLogging.EnableExceptionLogging(Task.Run(() => { TaskLogging.EnableExceptionLogging(CheckForUpdatesAsync(false)); }));
        }

        /// <summary>
        /// Skips the disabled and counter guards here; CheckForUpdatesAsync still checks IsDisabled
        /// itself.
        /// </summary>
        public void CheckForUpdatesManually()
        {
            TaskLogging.EnableExceptionLogging(Task.Run(() => { TaskLogging.EnableExceptionLogging(CheckForUpdatesAsync(true)); }));
        }

        /// <summary>
        /// The manual flag bypasses the skipped-version rules, so a version the user skipped is
        /// still offered. It also changes what the status bar shows when nothing is found.
        /// </summary>
        private async Task CheckForUpdatesAsync(bool manual)
        {
            if (IsDisabled)
            {
                Log.Info(LogMessage.Format(Decode("¼\u009Bjd`pN@\u000E", ")(\u007F%Âªµ") + (manual ? Decode("ÑØ×Ë", "\u0008¤\u0092eä5û\rPìv") : Decode("ßÊÉµ\u00AD¢", "")) + Decode("", "")));
                return;
            }

            // A downloaded but uninstalled version ends every check here: an automatic check does
            // nothing, and a manual check only offers to install it.
            if (DesktopApp.UpdatePreferences.PendingVersion != null)
            {
                if (manual)
                {
                    Version pendingVersion = DesktopApp.UpdatePreferences.PendingVersion;
                    // The chosen button is matched by its localized text, so the text compared
                    // against must be localized the same way as the button labels.
                    if (_updateUserInterface.Ask(Localization.GetText(Decode("¸mj~vG\t{EX\">4v\r\u0003\u000C\u0010\u0002", "\u009D'Çp*eZ=BÖ"), 0, false),
                            Localization.GetText(Decode("", "áãö-\u0011"), 1, false),
                            new[] { Localization.GetText(Decode("\u0003=;\"2\nE+\u001Có", "ú´[6Õøy"), 0, false), Localization.GetText(Decode("{53::2M$\u001E", ""), 0, false) })
                        == Localization.GetText(Decode("ÞÖÞÅ×Ñè\u0094±¨", "M¦Ag\u008ERkëÆ³"), 0, false))
                    {
                        // The pending marker is cleared and the installing marker set before
                        // InstallUpdate, so the preferences already describe the install if that
                        // call does not return.
                        DesktopApp.UpdatePreferences.PendingVersion = null;
                        DesktopApp.UpdatePreferences.InstallingVersion = pendingVersion;
                        _platformUpdateLogic.InstallUpdate(pendingVersion, true);
                    }
                }
                return;
            }

            _checkCount++;
            // This status object is mutated and reported again at each stage rather than replaced.
            UpdateStatus status = UpdateStatus.Create(Localization.GetText(Decode("¼ifbz{\r\u007FA\\^2(z\u0018\n\u000C\u0013\u001C\u0017ëë", "Oj@%"), 0, false), UpdateStatus.StatusState.Working, StatusKind.Update);
            _updateUserInterface.ReportStatus(status);

            // load selection
            if (!Enum.TryParse(_updateSettings.Channel, out UpdateInfo.UpdateChannel channel))
                channel = DefaultChannel;

            // check for updates
            Log.Info(LogMessage.Format(Decode("7\u0013çêûþðÂ\u008CÕÕ³èº¦¹\u0085\u009F\u0097Ùnf/uuEE\\\\,g5e!M", "\u0098\u00A0¨\u0092cÄÇÛÚ"), channel));

            // The cloud server gets a fresh connector from the factory. Any other server reuses
            // the client's connector and asks for its server release, and the channel-check branch
            // later reuses the same connector.
            ServerLogic.ServerLogicConnector connector;
            Result<UpdateInfo.ReleaseFeed.Release> result;
            if (DesktopApp.CurrentServer == ServerDirectory.ServerEntry.Cloud)
            {
                connector = _serverLogicConnectorFactory.CreateConnector();
                result = connector.GetLatestRelease(channel, DesktopApp.ClientId, false);
            }
            else
            {
                connector = _clientLogic.GetServerConnector(DesktopApp.CurrentServer);
                result = connector.GetLatestServerRelease(channel);
            }

            // On failure only the first error is logged, the status turns into a notification, and
            // LastCheck is left unchanged.
            if (((IResult<Result<UpdateInfo.ReleaseFeed.Release>>)result).HasErrors())
            {
                Log.Error(LogMessage.Format(Decode("", "") + ((IResult<Result<UpdateInfo.ReleaseFeed.Release>>)result).Errors.FirstOrDefault()));
                status.Message = Localization.GetText(Decode("¿jk}wx\u0008xD_#=5y\u001D\r\t\u0010\u0011ÇéæúøÀ", ""), 0, false);
                status.State = UpdateStatus.StatusState.Notify;
                _updateUserInterface.ReportStatus(status);
                return;
            }

            UpdateInfo.ReleaseFeed.Release release = result.Item;
            Version latestVersion = release?.Version;
            // Recorded only after a successful query, even when the release turns out to be null.
            _updateSettings.LastCheck = DateTime.UtcNow;

            Log.Info(LogMessage.Format(Decode("xD_#=5w1\u000BL\u0010\u0012àæáóñ\u0084Ð\u0082Äàµ«¡®\u008A\u008F\u0087\u009Dd'xpnPC^V\u001F=|)u", "ll\u000BI§V\u0082á\u0003f"), channel, latestVersion == null ? Decode("íÿýô", "\u008Aç\u001DóÕïÝ") : latestVersion.ToString()));

            // The running version comes from the entry assembly, so the comparisons below use the
            // host executable's version.
            Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;

            // 1. Check if updated version <=> current version
            if (latestVersion != null && latestVersion != currentVersion)
            {
                status.Message = "";
                status.State = UpdateStatus.StatusState.Idle;
                _updateUserInterface.ReportStatus(status);

                // 1a. Ask user if would like to upgrade 
                if (manual
                    || DesktopApp.UpdatePreferences.SkippedVersion == null
                    || latestVersion > DesktopApp.UpdatePreferences.SkippedVersion)
                {
                    bool isNewer = latestVersion > currentVersion;
                    string title = isNewer ?
                        Localization.GetText(Decode("pR#%?0p0\u001C\u0017\u001Bõí¡ØøÓÎÀï¥µ½¼³\u008D«\u0087\u0099ikowpF", "\u0010K"), 0, false)
                        : Localization.GetText(Decode("bDUW-.~\u0002.\u0001\r\u0007\u001F¯ÍîäñÍÎÀï¥µ½¼³\u008D«\u0087\u0099ikowpF", "ckií¡"), 0, false);
                    string message = release.Message;
                    // The store page is used only for an older release on a store build when the
                    // release gives no download page of its own.
                    bool openStorePage = !isNewer
                                        && PlatformInfo.IsStoreBuild
                                        && release.DownloadPage == null;
                    if (openStorePage)
                    {
                        message = message + Decode("\u0004\u001F", "") + Localization.GetText(Decode("ÅËÍØÍ¦ß¨âø", "ßü¥\u0099\u0097Wëßs)^"), 0, false);
                    }
                    string button = Localization.GetText(Decode("ÑÐÐÍØ", "\u008D\u0085b^ò'g"), 0, false);
                    // A non-empty download page changes the button label, and that label also
                    // decides which branch runs after the dialog.
                    if (!string.IsNullOrEmpty(release.DownloadPage))
                        button = Localization.GetText(Decode("j\\]/%6v\n\u0016\t\u0015\u000Fç§Üòÿ×ÂþÕ³\u00AD", "rE\"TRàRF\u0004Í^w\u0081"), 0, false);

                    string answer = null;
                    // The dialog runs through the application thread. If answer is still null when
                    // compared, no action is taken.
                    Application.Invoke(() =>
                    {
                        using (UpdateMessageBox messageBox = new UpdateMessageBox(release.Version,
                            title, message,
                            button,
                            manual,
                            false))
                            answer = messageBox.Run(WindowManager.MainWindow);
                    }, false);
                    // Branch order matters: the store page wins over the release's download page,
                    // and an installer is downloaded only when neither applies.
                    if (answer == button)
                    {
                        // 1b : If version is different => update
                        if (openStorePage)
                        {
                            Application.ExecuteOnApplicationThread(() => BrowserLauncher.OpenUrl(Decode("½¨\u0097\u009A\u0082Â/(ybk\r^Y]]4,=5L\n\u001F\u001AQõþüþÔËÛÅ\u0092°£·»\u0092\u0086\u0087\u009BÓq{vxTB\u0003AN,?34:\u0015\u0005\u001B\u0014öàþð", "\b\r"), true), true);
                        }
                        else if (release.DownloadPage != null)
                        {
                            Application.ExecuteOnApplicationThread(() => BrowserLauncher.OpenUrl(release.DownloadPage, true), true);
                        }
                        else
                        {
                            status.Message = Localization.GetText(Decode("BduwMN\u001EbN!-'?O,\0\u0001\u0013èäóýÉÉÉ", "tVãW\\"), 0, false);
                            status.State = UpdateStatus.StatusState.Working;
                            status.Progress = 0;
                            _updateUserInterface.ReportStatus(status);

                            // Any existing file at the installer path is deleted first, so the new
                            // download never mixes with an earlier file. CreateDirectory does
                            // nothing if the folder already exists.
                            string installerPath = _platformUpdateLogic.GetInstallerPath(latestVersion);

                            if (File.Exists(installerPath))
                                File.Delete(installerPath);

                            // Ensure path exists
                            Directory.CreateDirectory(Path.GetDirectoryName(installerPath));

                            try
                            {
                                // Progress callbacks report the same status object, so the UI
                                // shows download progress in the status bar.
                                Log.Info(LogMessage.Format(Decode("ÞÎßÁÚÒ¥¯»·\u0087Ç\u009B\u0085\u0098e\u007Fw9FUAX\u001C8z,x+\tM\u000FJÿ", "h \\µ\u009DGj)³3x"), release.DownloadLink, installerPath));
                                await FileDownloader.DownloadFileAsync(release.DownloadLink, installerPath, (int progress) =>
                                {
                                    status.Progress = progress;
                                    _updateUserInterface.ReportStatus(status);
                                });
                            }
                            catch (Exception exception)
                            {
                                // A failed download resets the status to idle and shows an error
                                // that includes the exception message. PendingVersion is not set,
                                // so the next check tries again.
                                Log.Error(LogMessage.Format(Decode("\u0089É|", "ÄÇò©ÅÍ\u008beÐ0\u009fÏ"), exception));

                                status.Message = "";
                                status.State = UpdateStatus.StatusState.Idle;
                                _updateUserInterface.ReportStatus(status);

                                _updateUserInterface.ShowError(Localization.GetText(Decode("·À¢®¸¹åÈÐÉ×Ã¼ÇÏÅÎÆ¥Âªµ¼»", "æÞÄÝÏË§¼·¢\u00ad"), 0, false),
                                    Localization.GetText(Decode("æÀÑÛÑ¢â\u0086ª\u0085\u0089\u009B\u0093ÓAcdtMGNR{%\"><\u0004", "5¤~JûÉ·{ùã"), 1, false)
                                    + Decode("\u0094¯", "A\u0019å^\u000BÁ¡\u0094ØÅ¶=")
                                    + exception.Message);
                                return;
                            }

                            status.Message = "";
                            status.State = UpdateStatus.StatusState.Idle;
                            _updateUserInterface.ReportStatus(status);

                            // After a completed download the user picks between installing now and
                            // later. Only the matching localized answer starts the install.
                            answer = _updateUserInterface.Ask(Localization.GetText(Decode("\u0016fk©®¸·ÊÇ÷zyxd", "+±\u0093mëJúähL\u0006"), 0, false),
                                Localization.GetText(Decode("", "m*1+"), 1, false),
                                new[] { Localization.GetText(Decode("", "Å5\u001B=¥.\u0084Mx"), 0, false), Localization.GetText(Decode("", "\u001BÕ\u0092Q"), 0, false) });
                            if (answer == Localization.GetText(Decode("jZBI+%|\0\u0005\u0014", "Ùß\u0082ß£!/.ù\u008d\u0095"), 0, false))
                            {
                                // As in the pending branch, the installing marker is set before
                                // InstallUpdate is called.
                                DesktopApp.UpdatePreferences.InstallingVersion = latestVersion;

                                _platformUpdateLogic.InstallUpdate(latestVersion, true);
                            }
                            else
                            {
                                // Choosing later records the version so a following check takes
                                // the pending-version path. Note that it is written to the
                                // injected settings rather than to DesktopApp.UpdatePreferences.
                                _updateSettings.PendingVersion = latestVersion;
                            }
                        }
                    }
                }
                else
                {
                    // Reached only by automatic checks whose latest version is not above the
                    // skipped one.
                    Log.Info(LogMessage.Format(Decode("ØÿñÉßÝÕ¥é¥§º\u0084\u0098\u0096Úolcd\u007FBI\u0013\\.:o 8\u0016\u0018\u001B\u0016î§", "k\u0081ºé7=ÍbÉ") + $"{latestVersion}"));
                }
            }
            else
            {
                // Reached when the first query returns null or exactly the current version, so the
                // second query looks for something to offer instead.
                bool updateFound = false;
                if (!DesktopApp.IsOfflineMode)
                {
                    // Offline mode blocks this entirely, and an automatic check also needs channel
                    // checks to be enabled.
                    if (manual || !DesktopApp.UpdatePreferences.ChannelCheckDisabled)
                    {
                        UpdateStatus.Create(Localization.GetText(Decode("ÏÎÓÅÆÉÏ¥©¥£«µþ®²ª", " ½\u0082ý9ñ"), 0, false), UpdateStatus.StatusState.Working, StatusKind.Update);
                        _updateUserInterface.ReportStatus(status);

                        // The same connector is queried again with the final argument set to true,
                        // and its result replaces the first release.
                        result = connector.GetLatestRelease(channel, DesktopApp.ClientId, true);
                        if (((IResult<Result<UpdateInfo.ReleaseFeed.Release>>)result).HasErrors())
                        {
                            Log.Error(LogMessage.Format(Decode("y]I4+,3.\u0017\r\u0007\u0015\u00A0æúáùÎÚÅ\u0098Ë©í·³\u0087\u008A\u009B×\u0098i\u007F4kC@T\u0017K5(2.\u0004RO", "") + ((IResult<Result<UpdateInfo.ReleaseFeed.Release>>)result).Errors.FirstOrDefault()));
                            status.Message = Localization.GetText(Decode("2\u0014åçýþ\u008EòÞÑÝ·¯ÿ\u009B·\u0083\u008E\u009F½bc}}{", ""), 0, false);
                            status.State = UpdateStatus.StatusState.Notify;
                            _updateUserInterface.ReportStatus(status);
                            return;
                        }

                        release = result.Item;
                        latestVersion = release?.Version;

                        Log.Info(LogMessage.Format(Decode("ñÉÆÒ\u009D±»¶¸\u0094\u0082Î\u009A\u0092$hzxNIKY\u001C8z,x-\u0003\u0019\u0006\u0012çÿõó¾ÓÉÁÉ¨§¡ö¦Õ\u0096Ü", "\u0080×¢§ÝÝ×Ë"), channel, latestVersion == null ? Decode("uWE\\", "O6·Ý×H\u000EÐÊN") : latestVersion.ToString()));

                        // Only strictly newer versions count here, unlike the first branch, which
                        // also treated older ones as updates.
                        if (latestVersion != null && latestVersion > currentVersion)
                        {
                            status.Message = "";
                            status.State = UpdateStatus.StatusState.Idle;
                            _updateUserInterface.ReportStatus(status);

                            updateFound = true;
                            // Skipping is compared at major.minor level. With 2.5.1 skipped, 2.5.3
                            // becomes 2.5 against 2.5 and is not offered, while 2.6.0 becomes 2.6
                            // and is offered.
                            Version latestMinorVersion = new Version(latestVersion.Major, latestVersion.Minor);

                            Version skippedMinorVersion = null;
                            if (DesktopApp.UpdatePreferences.SkippedChannelVersion != null)
                                skippedMinorVersion = new Version(DesktopApp.UpdatePreferences.SkippedChannelVersion.Major, DesktopApp.UpdatePreferences.SkippedChannelVersion.Minor);
                            if (manual || skippedMinorVersion == null || latestMinorVersion > skippedMinorVersion)
                            {
                                string title = Localization.GetText(Decode("\u001B\u000F\u000C\u0018\u0014å§ÅçúÄØÖ\u0094\u008F\u00AD¸³¯²\u008E\u0080\u008AhgaWkEB^X\"++", "ÜCº\u0084"), 0, false);
                                string message = release.Message;
                                string button = Localization.GetText(Decode("", "©Ø{\u007fñ\u001dÏ\u0088Ð"), 0, false);
                                string answer = null;

                                Application.Invoke(() =>
                                {
                                    using (UpdateMessageBox messageBox = new UpdateMessageBox(release.Version,
                                        title, message,
                                        button,
                                        manual,
                                        true))
                                        answer = messageBox.Run(WindowManager.MainWindow);
                                }, false);

                                // 1b : If version is different => update
                                if (answer == button)
                                {
                                    // This dialog has no download path. Without a download page
                                    // the choice is only logged as a warning.
                                    if (release.DownloadPage != null)
                                    {
                                        Application.ExecuteOnApplicationThread(() =>
                                        {
                                            string query = "";
                                            if (DesktopApp.CurrentServer != ServerDirectory.ServerEntry.Cloud)
                                            {
                                                // Single throws if no server entry, or more than
                                                // one, has the current id. That exception is raised
                                                // inside the application-thread callback.
                                                ServerDirectory.ServerEntry server = DesktopApp.ServerConfiguration.Servers.Single(entry => entry.Id
                                                    == DesktopApp.CurrentServer);
                                                // The server name is appended to the download page
                                                // URL only for servers other than the cloud.
                                                query = Decode("P\u0013\u0010åâþ¤", "ùÈ\u0083)í\u0098^\t") + server.Name;
                                            }

                                            BrowserLauncher.OpenUrl(release.DownloadPage + query, true);
                                        }, true);
                                    }
                                    else
                                    {
                                        Log.Warn(LogMessage.Format(Decode("\r? 0\t\u0003\u0012\u001EÑéèó½ÓÊÁ\u0099®²¢¹ü\u0085\u0085\u0083Øpfgq<VZUYK#m 4B", "ðìâ«Ù") + $"{latestVersion}"));
                                    }
                                }
                            }
                            else
                            {
                                Log.Info(LogMessage.Format(Decode("¼®°§ºÁ¬¡¯¬ªÁ¦¨¡¿\u00987A8B{zU}tgL/C6?-V,.6&", "5ß&Ò>+í1") + $"{latestVersion}"));
                            }
                        }
                    }
                }

                // Also reached in offline mode or with channel checks disabled. There the
                // automatic path leaves the status idle, and the manual path reports using the
                // first query's version.
                if (!updateFound)
                {
                    if (manual)
                    {
                        if (latestVersion != null)
                        {
                            // Which message is shown depends on whether any release came back.
                            // With no release, the channel name is filled into the message.
                            status.Message = Localization.GetText(Decode(")\u001D\u001Aîæ÷¹ËÕÈÒÎ¤æ\u008Eº¯\u0081\u008A\u0096\u0080Hf|b|HGW]", "®×î÷e"), 0, false);
                        }
                        else
                        {
                            status.Message = Localization.GetText(Decode("ÏûøÌÈÉ\u009Bé³®°¬ºÈ£\u009B\u00ADfxbqpHlBZ+%152\0#\u001D9ééáøøÈ", "}&ï÷Céð"), new[] { channel.ToString() });
                        }
                        status.State = UpdateStatus.StatusState.Notify;
                        _updateUserInterface.ReportStatus(status);
                    }
                    else
                    {
                        status.Message = "";
                        status.State = UpdateStatus.StatusState.Idle;
                        _updateUserInterface.ReportStatus(status);
                    }
                }
            }
        }

        /// <summary>
        /// Each character is XORed with a mask from the first four key characters plus seven per
        /// position, reduced modulo 255. Running it twice with the same key gives the input back.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The sum of the four key characters is the seed, so the key must have at least four
            // characters.
            var seed = (char)(key[0] + key[1] + key[2]
                + key[3]);
            var chars = text.ToCharArray();
            // For example, with seed 100 the character at index 2 is XORed with (100 + 14) % 255 =
            // 114. Masks stay below 255, so only the low eight bits of each character change.
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i]
                                  ^
                                  (seed + i * 7) % 255);

            return new string(chars);
        }

        /// <summary>
        /// Created during static initialization of the class through the same Decode routine that
        /// builds the log messages.
        /// </summary>
        public static readonly ILogger Log =
            LogManager.GetLogger(Decode("aT&\u0008#96\u0008C0\u001Eñâäøî\u008BèÖÊ\u00AD§¶»¸\u008A\u009FÜ¬qlnbxlN^I%5", "zûñó"));
    }
}
