/*
 * Queries a server for the latest application version and walks the user through the result: an
 * update dialog, a download page in the browser, or an in-app installer download followed by an
 * install prompt. Both public entry points run CheckForUpdatesInternal on a thread-pool task. One
 * UpdateStatus object is changed in place and pushed through updater.ReportStatus at each stage,
 * so the UI sees busy, progress, message and idle states in order. Shared state lives in the
 * static IsSuspended flag, the per-instance checkCount and the pending, installing and skipped
 * version fields of AppState.Settings. When no differing version is found, a second query with the
 * upgrade flag set looks for a newer major/minor release. Every literal is passed through
 * DecodeText before use.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.ServerConnection;
using WelreLio.Client.Servers;
using WelreLio.Core;
using WelreLio.Core.Services;
using WelreLio.Core.Updates;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Updates
{
    public class UpdateChecker
    {
        public const UpdateChannel DefaultChannel = UpdateChannel.Release;
        /// <summary>
        /// Static, so setting it stops checks on every instance; CheckForUpdatesInternal tests it
        /// again because a check may already be queued when it is set.
        /// </summary>
        public static bool IsSuspended { get; set; }
        /// <summary>
        /// Each character is XORed with a mask built from one seed, the sum of the first four key
        /// characters, plus seven times the character's index, reduced mod 255. For example, with a
        /// seed of 300, index 2 gets the mask (300 + 14) % 255 = 59. XOR is its own inverse, so
        /// applying the same key again restores the input.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
                array[i] ^= (char)((c + (i * 7)) % 255);
            return new string(array);
        }
        private readonly IPlatformUpdateLogic platformUpdateLogic;
        private readonly Updater updater;
        private readonly UpdaterOptions settings;
        private readonly IClientLogic clientLogic;
        private readonly IServerLogicConnectorFactory serverLogicConnectorFactory;
        /// <summary>
        /// Counts checks that got past the suspension and pending-update guards, manual ones
        /// included; the automatic check is refused once it is above zero.
        /// </summary>
        private int checkCount;
        public UpdateChecker(IPlatformUpdateLogic platformUpdateLogic, Updater updater, UpdaterOptions settings, IClientLogic clientLogic, IServerLogicConnectorFactory serverLogicConnectorFactory)
        {
            this.platformUpdateLogic = platformUpdateLogic;
            this.updater = updater;
            this.settings = settings;
            this.clientLogic = clientLogic;
            this.serverLogicConnectorFactory = serverLogicConnectorFactory;
        }
        /// <summary>
        /// Runs at most one automatic check per instance. It does nothing when update checks are
        /// disabled app-wide or the user turned off automatic checking.
        /// </summary>
        public void CheckForUpdatesAutomatically()
        {
            // A suspended or already-run check is only logged and never scheduled.
            if (IsSuspended || checkCount > 0)
            {
                logger.LogInfo(LogMessage.Format(DecodeText("", "\u008C\u0092]«>©Ë")));
            }
            else
            {
                if (!AppState.UpdateChecksDisabled && AppState.Settings.CheckAutomatically)
                {
                    // The outer task and the inner check task are each passed to TaskLogging, so
                    // an exception from either one is logged rather than lost.
                    TaskLogging.EnableExceptionLogging(Task.Run(delegate ()
                    {
                        TaskLogging.EnableExceptionLogging(CheckForUpdatesInternal(false));
                    }));
                }
            }
        }
        /// <summary>
        /// Manual checks skip the suspension, checkCount and settings gates used by the automatic
        /// path. Suspension is still honoured inside CheckForUpdatesInternal.
        /// </summary>
        public void CheckForUpdates()
        {
            TaskLogging.EnableExceptionLogging(Task.Run(delegate ()
            {
                TaskLogging.EnableExceptionLogging(CheckForUpdatesInternal(true));
            }));
        }
        /// <summary>
        /// The manual flag widens the user-facing behaviour. Skipped-version filters are bypassed,
        /// a pending update can be installed, and "nothing found" is shown as a message instead of
        /// silently going idle.
        /// </summary>
        private async Task CheckForUpdatesInternal(bool manual)
        {
            if (IsSuspended)
            {
                logger.LogInfo(LogMessage.Format(DecodeText("*\r\u001F\u0017\rïãó»", "ºdÂ\u0081\u0081") + (manual ? DecodeText("ÇÊ¥µ", "") : DecodeText("47&(\u0006\u0007", "Ëlb¬\u0092\u008DØ6")) + DecodeText("¸öÈÄÀÒ£½µ³þ\u0097\u0089\u0082\u008Fgzd7xJ^\u0013O1,.\"8J", ";\u00067 ÷wÈÐ")));
                return;
            }
            // A downloaded but uninstalled update blocks any network check. An automatic check
            // just returns, and checkCount is not incremented.
            if (AppState.Settings.PendingUpdateVersion != null)
            {
                if (manual)
                {
                    Version pendingVersion = AppState.Settings.PendingUpdateVersion;
                    // The reply is compared against a localized button label, so the dialog must
                    // return the label text of the button pressed.
                    if (updater.AskQuestion(Localization.GetText(DecodeText("", "ºùm²UHÐ"), 0, false), Localization.GetText(DecodeText("ëßÜ¨¤µ÷µ\u0097\u008A\u0094\u0088a%@|ACW", ""), 1, false), new string[] { Localization.GetText(DecodeText("5\u000Bñøüô\u008FñÊÅ", "É]zÕÓt$"), 0, false), Localization.GetText(DecodeText("ZjRY[Ul\u0007?", "ìfÝæ\u0008\rK\u001EJ"), 0, false) }) == Localization.GetText(DecodeText("", "\u0005ø¬¶k8WE?\u0006ý\u0081#\u00ADß¬(þ"), 0, false))
                    {
                        // The pending marker is cleared and the installing marker set before
                        // InstallUpdate runs, so the settings already show the install in
                        // progress.
                        AppState.Settings.PendingUpdateVersion = null;
                        AppState.Settings.InstallingUpdateVersion = pendingVersion;
                        platformUpdateLogic.InstallUpdate(pendingVersion, true);
                    }
                }
                return;
            }
            checkCount++;
            // This status object is reused and updated for the rest of the method; each later
            // change takes effect in the UI only when ReportStatus is called again.
            UpdateStatus status = UpdateStatus.Create(Localization.GetText(DecodeText("û¯¬¸´\u0085Ç¥\u0087\u009Agyq5aAUTU,\"4", ""), 0, false), UpdateStatus.UpdateState.Busy, StatusScope.Application);
            updater.ReportStatus(status);
            UpdateChannel channel;
            // An unrecognised or missing channel name in the options falls back to the Release
            // channel.
            if (!Enum.TryParse<UpdateChannel>(settings.UpdateChannel, out channel))
            {
                channel = UpdateChannel.Release;
            }
            logger.LogInfo(LogMessage.Format(DecodeText("Û÷ÃÎßÒ¬®ð±±\u0097Ì\u0086\u008Afhdr>JB\u0013Y))!88\u0008K\tIý©", "\u0099zÂÁÕâ¿\u0085\u000BJWè"), channel));
            IServerLogicConnector connector;
            ServiceResult<VersionCheck.VersionInfo> result;
            // The default server gets a fresh connector that also sends the installation id. Any
            // other server goes through the client logic's connector and a plain version query.
            // The chosen connector is reused later for the upgrade query.
            if (AppState.CurrentServer == ServerInfo.Default)
            {
                connector = serverLogicConnectorFactory.Create();
                result = connector.CheckLatestVersion(channel, AppState.InstallationId, false);
            }
            else
            {
                connector = clientLogic.GetServerLogic(AppState.CurrentServer);
                result = connector.GetLatestVersion(channel);
            }
            // Only the first error is logged. The status switches to a message so the busy
            // indicator does not stay up.
            if (result.HasErrors())
            {
                logger.LogError(LogMessage.Format(DecodeText("DvlSNW^1:6\"2E\r\u0007\u000Eäåÿâ½ÐÄ\u0092Ú¨¢\u00AD¾ü\u0085\u0085\u0083ØuwjthF\u0010\u0011", "ú}\u001A~\\\u0087U*\ro") + result.Errors.FirstOrDefault()));
                status.Message = Localization.GetText(DecodeText("mYVR*+}\u000F\u0011\u000C\u000E\u0002\u0018ªÈúüÃÌèÔÕ¯¯µ", ""), 0, false);
                status.State = UpdateStatus.UpdateState.ShowMessage;
                updater.ReportStatus(status);
                return;
            }
            VersionCheck.VersionInfo latest = result.Item;
            Version latestVersion = latest?.Version;
            // The time of the last check is recorded only after a successful response, whether or
            // not a version came back.
            settings.LastUpdateCheck = DateTime.UtcNow;
            logger.LogInfo(LogMessage.Format(DecodeText("¿\u0081\u009Cask5sM\nRP^(#17B\u0012@\n^÷éçèÈÍÙÓÙä½·«\u0093\u008E\u0081\u009BÜ\u007F:o7", "Ã\u001Eå#\u008E"), channel, latestVersion == null ? DecodeText("tTDC", "ßìÅ\u0087ù!èñ=r") : latestVersion.ToString()));
            // The running version is taken from the entry assembly. Any difference, newer or
            // older, counts as an update to offer below.
            Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;
            if (latestVersion != null && latestVersion != currentVersion)
            {
                status.Message = "";
                status.State = UpdateStatus.UpdateState.Idle;
                updater.ReportStatus(status);
                // An automatic check stays quiet for versions at or below the skipped version. For
                // example, with 2.1.0 skipped, 2.1.0 is suppressed but 2.1.1 is offered; a manual
                // check always offers.
                if (manual || AppState.Settings.SkippedVersion == null || latestVersion > AppState.Settings.SkippedVersion)
                {
                    bool isNewer = latestVersion > currentVersion;
                    string title = isNewer ? Localization.GetText(DecodeText("«\u009F\u009Cict4tXKWI!e\u001C<\u0017\u0002\u001C#\u0019ñùø÷ñçÛÕÒ®¨²»»", "6SÑ\u0094ulÜq¬"), 0, false) : Localization.GetText(DecodeText("éÝÚ®¦·ù\u008B\u0095\u0088\u0092\u008Eg'UvlIEVH\u0017-=%4\u000B\u00053\u000FáîâôþÏÏ", "x¥r\u001DÂ\u008E(üi¶<"), 0, false);
                    string message = latest.Message;
                    // The package page is offered only when the server version is not newer, the
                    // app runs as a package and the server gave no download page.
                    bool offerPackagePage = !isNewer && PlatformInfo.IsPackaged && latest.DownloadPage == null;
                    if (offerPackagePage)
                    {
                        message = message + DecodeText("5L", "åàÑ¦\\®Ëü") + Localization.GetText(DecodeText("", ""), 0, false);
                    }
                    string acceptButton = Localization.GetText(DecodeText("dNOYS$d\u0004(;\u0007\u0019\u0011UÆæçùòÊÍ×", "\u001EþMµ¿G\\}ëÁ"), 0, false);
                    // A non-empty download page swaps the accept label, and the later label
                    // comparison depends on that same string.
                    if (!string.IsNullOrEmpty(latest.DownloadPage))
                    {
                        acceptButton = Localization.GetText(DecodeText("ñÕ¢¦¾¿ñ³\u009D\u0090\u009Awo?TzG_Zv-;5", "\u0087Üìdñ\u001D÷qÉaìÔ"), 0, false);
                    }
                    string answer = null;
                    // The answer is read once this call returns. If the dialog has not produced an
                    // answer by then, answer stays null and matches no button.
                    Application.Invoke(delegate ()
                    {
                        using (UpdateDialog dialog = new UpdateDialog(latest.Version, title, message, acceptButton, manual, false))
                        {
                            answer = dialog.Run(MainWindow.Instance);
                        }
                    }, false);
                    // Order of choices: package page first, then the server's download page, and
                    // only without either an in-app download.
                    if (answer == acceptButton)
                    {
                        if (offerPackagePage)
                        {
                            Application.ExecuteOnApplicationThread(delegate ()
                            {
                                BrowserLauncher.OpenUrl(DecodeText("~iP[A\u0003oh9\"+M\u001E\u0019\u001D\u001Dôìýõ\u008CÊßÚ\u0091µ¾¼¾\u0094\u008B\u009B\u0085ÒqdvxSIFX\u00121;68\u0014\u0002C\u0001\u000EìÿóôúÕÅÛÔ¶\u00A0¾°", "\u0019ØßD\u0089\u000CJZ"), true);
                            }, true);
                        }
                        else if (latest.DownloadPage != null)
                        {
                            Application.ExecuteOnApplicationThread(delegate ()
                            {
                                BrowserLauncher.OpenUrl(latest.DownloadPage, true);
                            }, true);
                        }
                        else
                        {
                            status.Message = Localization.GetText(DecodeText("ZLM_U&f\u001A&9\u0005\u001F\u0017WÄèùûðÌËÕÑÑ¡", "\"_<`Û\u0082³\u0093M]Ý-lÉ"), 0, false);
                            status.State = UpdateStatus.UpdateState.Busy;
                            status.Progress = 0;
                            updater.ReportStatus(status);
                            // Any file already at the installer path is deleted before
                            // downloading, and the parent directory is created, so the download
                            // starts from an empty target.
                            string installerPath = platformUpdateLogic.GetInstallerPath(latestVersion);
                            if (File.Exists(installerPath))
                            {
                                File.Delete(installerPath);
                            }
                            Directory.CreateDirectory(Path.GetDirectoryName(installerPath));
                            try
                            {
                                logger.LogInfo(LogMessage.Format(DecodeText("BbcuNFQSW++s/\u0011\u000C\u000E\u0002\u0018¤íàöÍ\u0087Õ\u0085Áã¾¾ø¤×\u0090", "î\u0080\u0018~Àõù¥çè"), latest.DownloadLink, installerPath));
                                // Each progress callback writes into the shared status and reports
                                // it again, so progress shows in the same status entry.
                                await FileDownloader.DownloadAsync(latest.DownloadLink, installerPath, (int progress) =>
                                {
                                    status.Progress = progress;
                                    updater.ReportStatus(status);
                                });
                            }
                            catch (Exception ex)
                            {
                                // A failed download resets the status to idle before showing the
                                // error with the exception text appended, then ends the check.
                                logger.LogError(LogMessage.Format(DecodeText("\u0090Â\u0084", ""), ex));
                                status.Message = "";
                                status.State = UpdateStatus.UpdateState.Idle;
                                updater.ReportStatus(status);
                                updater.ShowError(Localization.GetText(DecodeText("", ""), 0, false), Localization.GetText(DecodeText("\r962\n\u000B]/ñìîâø\u008AïÝÎ®«¡´¸¥\u008B\u0098\u0094ec", ""), 1, false) + DecodeText("åü", "") + ex.Message);
                                return;
                            }
                            // Idle is reported before the install prompt so the progress display
                            // is cleared while the user decides.
                            status.Message = "";
                            status.State = UpdateStatus.UpdateState.Idle;
                            updater.ReportStatus(status);
                            answer = updater.AskQuestion(Localization.GetText(DecodeText("ñÕ¢¦¾¿ñ³\u009D\u0090\u009Awo?JzGIM", ""), 0, false), Localization.GetText(DecodeText("\u0087£°´°\u0081Ã¡\u008Bgke}1tHU_;", "E\u009DÍ\u0013þû´×c"), 1, false), new string[] { Localization.GetText(DecodeText("ÝÓÙÀÔ¬ç\u0089²\u00AD", "H¡èÌ.Öò\u0003®%E"), 0, false), Localization.GetText(DecodeText("", "gã\u001AúætÒf"), 0, false) });
                            if (answer == Localization.GetText(DecodeText("MciPD\\\u0017\u0019\"=", "CíÜ\u0001ý"), 0, false))
                            {
                                // Installing now records the installing version. Declining stores
                                // the version as pending, which makes the next check offer it
                                // instead of querying the server.
                                AppState.Settings.InstallingUpdateVersion = latestVersion;
                                platformUpdateLogic.InstallUpdate(latestVersion, true);
                            }
                            else
                            {
                                settings.PendingUpdateVersion = latestVersion;
                            }
                        }
                    }
                }
                else
                {
                    // An automatic check that hits a skipped version only logs it and leaves the
                    // status idle, as set above.
                    logger.LogInfo(LogMessage.Format(string.Concat(DecodeText("\u0014\u0003\u0005\u001D\u000BéééµéÓÎÐÌÚæ\u00A0±¨\u0091\u0088\u0097\u0092Þ`bf;TLBDW*\"s", "Ã\u0081§pðñ³Ô\u0085\t¢¥\u0010 "), $"{latestVersion}")));
                }
            }
            else
            {
                // Stays false unless the second query returns a version newer than the running
                // one. It decides whether the "nothing found" handling below runs.
                bool upgradeFound = false;
                // The upgrade query runs only if upgrade checks are not disabled, and on automatic
                // checks only if the user has not chosen to ignore upgrades.
                if (!AppState.UpgradeChecksDisabled)
                {
                    if (manual || !AppState.Settings.IgnoreUpgrades)
                    {
                        // A new status object replaces the earlier one, so later reports in this
                        // branch update the upgrade status.
                        status = UpdateStatus.Create(Localization.GetText(DecodeText("\u00151>\n\u0002\u0013U×ùôöêÀ\u0082ðÒ¤«¤¿³\u0083", ""), 0, false), UpdateStatus.UpdateState.Busy, StatusScope.Application);
                        updater.ReportStatus(status);
                        // The same connector is queried again with the upgrade flag set. The
                        // result overwrites latest and latestVersion, which the messages after
                        // this block then read.
                        result = connector.CheckLatestVersion(channel, AppState.InstallationId, true);
                        if (result.HasErrors())
                        {
                            logger.LogError(LogMessage.Format(DecodeText("n,:%4=\0\u001F\0\u001Côä¯÷éÐÎßÉ´çººü\u0080\u0082\u0094\u009Bk'hzn\u0003ZPQ[f8$?\u0003\u001D\u0015M^", "°¼'¦(Ú\u0089Üé·É\u0097") + result.Errors.FirstOrDefault()));
                            status.Message = Localization.GetText(DecodeText("¯\u009B\u0098mgh8HTOSM%i\r=9\0\u00017\u0019\u0016êèð", ""), 0, false);
                            status.State = UpdateStatus.UpdateState.ShowMessage;
                            updater.ReportStatus(status);
                            return;
                        }
                        latest = result.Item;
                        latestVersion = latest?.Version;
                        logger.LogInfo(LogMessage.Format(DecodeText("", "::·\u00152ÁÃ"), channel, latestVersion == null ? DecodeText("m\u007F}t", "pö_<\u0086\u000B") : latestVersion.ToString()));
                        // Unlike the first query, only a strictly newer version counts here, so an
                        // older or equal upgrade result is treated as none found.
                        if (latestVersion != null && latestVersion > currentVersion)
                        {
                            status.Message = "";
                            status.State = UpdateStatus.UpdateState.Idle;
                            updater.ReportStatus(status);
                            upgradeFound = true;
                            // Skipping is compared at major.minor level. If 3.4.0 was skipped, a
                            // later 3.4.2 becomes 3.4 against 3.4 and stays suppressed, while
                            // 3.5.0 is offered.
                            Version upgradeRelease = new Version(latestVersion.Major, latestVersion.Minor);
                            Version skippedRelease = null;
                            if (AppState.Settings.SkippedUpgradeVersion != null)
                            {
                                skippedRelease = new Version(AppState.Settings.SkippedUpgradeVersion.Major, AppState.Settings.SkippedUpgradeVersion.Minor);
                            }
                            if (manual || skippedRelease == null || upgradeRelease > skippedRelease)
                            {
                                string title = Localization.GetText(DecodeText("¥\u0081\u008E\u009A\u0092b\"FjEI[S\u0013\n.%<\u00121\u000B\u0007\u000FêåÿÙéÇÄØÚ\u00A0¥µ", "{åã\u009C.[\u0017¦"), 0, false);
                                string message = latest.Message;
                                string acceptButton = Localization.GetText(DecodeText("", "x{$´\\$bl÷"), 0, false);
                                string answer = null;
                                Application.Invoke(delegate ()
                                {
                                    using (UpdateDialog dialog = new UpdateDialog(latest.Version, title, message, acceptButton, manual, true))
                                    {
                                        answer = dialog.Run(MainWindow.Instance);
                                    }
                                }, false);
                                if (answer == acceptButton)
                                {
                                    // An upgrade can only be taken through a download page.
                                    // Without one, accepting just logs a warning.
                                    if (latest.DownloadPage != null)
                                    {
                                        Application.ExecuteOnApplicationThread(delegate ()
                                        {
                                            // For a non-default server, the server's code is
                                            // appended to the page address. Single requires
                                            // exactly one configured entry for the current server,
                                            // or it throws.
                                            string serverQuery = "";
                                            if (AppState.CurrentServer != ServerInfo.Default)
                                            {
                                                ServerInfo server = AppState.Configuration.Servers.Single(s => s.Server == AppState.CurrentServer);
                                                serverQuery = DecodeText("\u009BÎßØ©«ó", "") + server.Code;
                                            }
                                            BrowserLauncher.OpenUrl(latest.DownloadPage + serverQuery, true);
                                        }, true);
                                    }
                                    else
                                    {
                                        logger.LogWarning(LogMessage.Format(string.Concat(DecodeText("÷Õ¶¦£¹¼\u0080»\u0093\u009Ed(xwn\u0004EGU,g(:.C\u001A\u0010\u0011\u001B¦øäÿÃÝÕ\u0097Êªì", ""), $"{latestVersion}")));
                                    }
                                }
                            }
                            else
                            {
                                logger.LogInfo(LogMessage.Format(string.Concat(DecodeText("fQS+9;7\u0007G\u001B\u0005\u0018âþô¸òÃÞÇÚ¥¬ð±±\u0097Ì\u0085\u009Fpzyxp\u0005", "\u0011÷Ê[\u0094B*"), $"{latestVersion}")));
                            }
                        }
                    }
                }
                // Reached both when the upgrade query was not made and when it found nothing
                // newer.
                if (!upgradeFound)
                {
                    if (manual)
                    {
                        // A manual check whose query returned a version gets one message. A null
                        // version gets a different message that includes the channel name.
                        if (latestVersion != null)
                        {
                            status.Message = Localization.GetText(DecodeText("pR#%?0p0\u001C\u0017\u001Bõí¡×ñÖÎÓÝ¹\u008E\u00A0¦¨\u0082\u0086\u009D\u009Dd", "¬ç\u0012\u008DÜ|@Q"), 0, false);
                        }
                        else
                        {
                            status.Message = Localization.GetText(DecodeText("\u0084®¯¹³\u0084Ä¤\u0088dfzp2mEg]M5$;5#\u001F\u0011\u001E\u0012äîÿÿîÆìÞÜª¥·µ", "\u000F+Õ°½\u0084\u00A0"), new string[] { channel.ToString() });
                        }
                        status.State = UpdateStatus.UpdateState.ShowMessage;
                        updater.ReportStatus(status);
                    }
                    else
                    {
                        // An automatic check with nothing to offer just returns the status to idle
                        // without a message.
                        status.Message = "";
                        status.State = UpdateStatus.UpdateState.Idle;
                        updater.ReportStatus(status);
                    }
                }
            }
        }
        /// <summary>
        /// A static logger shared by all instances; its name also passes through DecodeText.
        /// </summary>
        public static readonly ILogger logger = LogManager.CreateLogger(DecodeText("", "\u0013i\u001B,\u0099l\u009B×þtKì½"));
    }
}
