/*
 * Checks for a different application release on a background task and walks the user through the
 * result. It queries update info for the configured channel, using either a fresh factory
 * connector for the local account or the provider's connector for the current account, and
 * compares the reported version with the entry assembly's version. Depending on the reply, a
 * dialog offers a download page, a store link or an in-app installer download. A downloaded but
 * uninstalled update ends every check early, and manual checks offer to install it. When no
 * differing version comes back, a second query looks for an upgrade and compares only major and
 * minor numbers against any skipped upgrade, while progress goes out through
 * UpdateUserInterface.ReportStatus.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Results;
using WelreLio.Client.Updates;
using WelreLio.Client.Updates.Contracts;
using WelreLio.Core;
using WelreLio.Core.Accounts;
using WelreLio.Core.Connectors;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
namespace WelreLio.Desktop.Updates
{
    /// <summary>
    /// Holds the collaborators for update checks; the per-instance checkCount lets automatic checks
    /// run only until the first check on this instance gets past the pending-download test.
    /// </summary>
    public class UpdateChecker
    {
        /// <summary>
        /// Fallback used when settings.UpdateChannelName is null or does not parse as an
        /// UpdateChannel.
        /// </summary>
        public const UpdateChannel DefaultChannel = UpdateChannel.Stable;
        private readonly IPlatformUpdateLogic platformUpdateLogic;
        private readonly UpdateUserInterface userInterface;
        private readonly ProgramSettings settings;
        private readonly ConnectorProvider connectorProvider;
        private readonly IServerLogicConnectorFactory connectorFactory;
        /// <summary>
        /// Incremented only in CheckForUpdatesAsync and never reset; any value above zero makes
        /// CheckAutomatically skip.
        /// </summary>
        private int checkCount;
        /// <summary>
        /// Static, so one flag governs every UpdateChecker; it is tested before scheduling and
        /// again when the check actually runs.
        /// </summary>
        public static bool UpdatesSuppressed { get; set; }
        public UpdateChecker(IPlatformUpdateLogic platformUpdateLogic, UpdateUserInterface userInterface, ProgramSettings settings, ConnectorProvider connectorProvider, IServerLogicConnectorFactory connectorFactory)
        {
            this.platformUpdateLogic = platformUpdateLogic;
            this.userInterface = userInterface;
            this.settings = settings;
            this.connectorProvider = connectorProvider;
            this.connectorFactory = connectorFactory;
        }
        /// <summary>
        /// Returns at once; a check is scheduled only if updates are not suppressed, no check has
        /// started on this instance, updates are not disabled for the session and the user enabled
        /// automatic checks.
        /// </summary>
        public void CheckAutomatically()
        {
            if (UpdatesSuppressed || checkCount > 0)
            {
                Log.Info(LogText.Format(DecodeString("ÏÈÃÁÈÖ¨ªôº\u0097\u009D\u009F\u009A\u009Frdw;WYTVJ l02\u0004\u000B\u0004X", "kÇÒ\u0096{ºC|@ ")));
                return;
            }

            if (!ClientSession.UpdatesDisabled && ClientSession.Settings.AutoCheckForUpdates)
            {
                // The lambda is an Action that does not await CheckForUpdatesAsync, so the outer
                // task finishes at the inner task's first await; the inner task is handed to
                // exception logging separately so its faults are still recorded.
                TaskLogging.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
                {
                    TaskLogging.EnableExceptionLogging(CheckForUpdatesAsync(false));
                    return;
                }));
            }    
        }

        /// <summary>
        /// Same scheduling as CheckAutomatically but without any gating; manual=true makes the
        /// check offer a pending install, ignore skipped versions and report a fruitless search as
        /// an Error status.
        /// </summary>
        public void CheckManually()
        {
            TaskLogging.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() => 
            {
                TaskLogging.EnableExceptionLogging(CheckForUpdatesAsync(true));
                return;
            }));
        }

        /// <summary>
        /// Runs the whole check; the connector calls are synchronous, which is why callers start it
        /// through Task.Run.
        /// </summary>
        private async System.Threading.Tasks.Task CheckForUpdatesAsync(bool manual) 
        {
            // Checked again because the flag can be set between scheduling and execution.
            if (UpdatesSuppressed) 
            {
                Log.Info(LogText.Format(DecodeString("", "uv'¾â\u000B4á\u009D9\u0099«") + (manual ? DecodeString("Î±¬¢", "") : DecodeString("Î½¸¦¼\u008D", "\u0099zÃå´æõ£")) + DecodeString("\u0087ÇÛÕ·£°¬º\u0082Í\u0086\u009Er\u007Ftkk\u0006K[Ib< 3?\u0011\t]", "")));
                return;
            }

            UpdateChannel channel;
            ItemResult<UpdateInfo> result;
            IServerLogicConnector connector;
            Version currentVersion, downloadedVersion;
            // A pending download stops every check here. Automatic checks return silently; manual
            // ones compare the label AskQuestion returns with a localized text and, on a match,
            // install the stored version.
            if (ClientSession.Settings.DownloadedUpdateVersion != null)
            {
                if (manual)
                {
                    downloadedVersion = ClientSession.Settings.DownloadedUpdateVersion;
                    if (userInterface.AskQuestion(Localization.GetText(DecodeString("", "\u008A\"î¶Q\tc"), 0, false), Localization.GetText(DecodeString("`BSU/ `\0,\u0007\u000B\u0005\u001DQÔèõÿÛ", "\u0013àû4É¢"), 1, false), new string[] { Localization.GetText(DecodeString("KecjJB\u001Dc$;", ""), 0, false), Localization.GetText(DecodeString("6\u000Eöýÿù°ëÃ", "Ã\\N\u0006k="), 0, false) }) == Localization.GetText(DecodeString("", ""), 0, false))
                    {
                        // The pending marker is cleared and the installing version recorded before
                        // InstallUpdate is called.
                        ClientSession.Settings.DownloadedUpdateVersion = null;
                        ClientSession.Settings.InstallingUpdateVersion = downloadedVersion;
                        platformUpdateLogic.InstallUpdate(downloadedVersion, true);
                    }
                }
                return;
            }

            // Counted only after the pending-download branch, so a check that ended there does not
            // block later automatic checks.
            checkCount++;
            // This one status object is mutated and re-reported for the rest of the method, until
            // the upgrade query replaces it.
            UpdateStatus status = UpdateStatus.Create(Localization.GetText(DecodeString("", ""), 0, false), UpdateStatus.UpdateState.Busy, StatusCategory.Update);
            userInterface.ReportStatus(status);

            // Enum.TryParse is case-sensitive and also accepts numeric text; a null or unknown
            // name falls back to DefaultChannel.
            if (Enum.TryParse(settings.UpdateChannelName, out channel) == false)
            {
                channel = DefaultChannel;
            }

            Log.Info(LogText.Format(DecodeString("", "ükø{ö"), channel));

            // The local account queries a new factory connector with the installation id and
            // false; any other account uses its own connector's GetAccountUpdateInfo. The
            // connector chosen here is reused for the upgrade query.
            if (ClientSession.CurrentAccountId == Account.LocalAccountId)
            {
                connector = connectorFactory.CreateConnector();
                result = connector.GetUpdateInfo(channel, ClientSession.InstallationId, false);
            }
            else
            {
                connector = connectorProvider.GetConnector(ClientSession.CurrentAccountId);
                result = connector.GetAccountUpdateInfo(channel);
            }
            // Only the first error is logged; the method returns with an Error status and leaves
            // LastUpdateCheck unchanged.
            if (result.HasErrors())
            {
                Log.Error(LogText.Format(DecodeString("EymPOP_2;)#1D\n\u0006\råêþá¼×Å\u0091Û×£®¿û\u0084\u0086\u0082×\u008BviuoG\u0013\u0010", "") + result.Errors.FirstOrDefault()));

                status.Message = Localization.GetText(DecodeString("", "æIÎg\u0084V£"), 0, false);
                status.State = UpdateStatus.UpdateState.Error;
                userInterface.ReportStatus(status);
                return;
            }

            UpdateInfo updateInfo = result.Item;
            // A null item and a null version both give null here, which routes to the upgrade
            // branch.
            Version availableVersion = updateInfo?.Version;
            // Written only after a successful query.
            settings.LastUpdateCheck = DateTime.UtcNow;

            Log.Info(LogText.Format(DecodeString("\u001F!<>\u0012\u0008T\u0014ì©óÿÿËÂÖÖá³ÿ«ý\u0096\u008E\u0086\u008Bhmysy\u0004]WK3.!;|\u0018[\u000CV", "q\u0094Qò××óZx"), channel, availableVersion == null ? DecodeString("\u009D\u008Fne", "") : availableVersion.ToString()));

            // The comparison uses the entry assembly's version.
            currentVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;

            if (availableVersion != null && availableVersion != currentVersion)
            {
                status.Message = "";
                status.State = UpdateStatus.UpdateState.Idle;
                userInterface.ReportStatus(status);
                // Automatic checks offer only versions above the last skipped one: with 3.2.1
                // skipped, 3.2.1 is only logged while 3.2.2 is offered. Manual checks ignore the
                // skipped version.
                if (manual || ClientSession.Settings.SkippedUpdateVersion == null || availableVersion > ClientSession.Settings.SkippedUpdateVersion)
                {
                    bool isNewer = availableVersion > currentVersion;
                    string title = isNewer ? 
                        Localization.GetText(DecodeString("§\u0083\u0090\u0094o` @lGKE]\u0011\u0008(#>\u0010?\u0015\u0005\rìãýÛ×ÉÆÚÜ¦§·", ""), 0, false) : 
                        Localization.GetText(DecodeString("¯\u009B\u0098mgh8HTOSM%i\u000B4.\u000F\u0003\u0014\n)ãÿçòÍÇñÁß¬\u00A0²¸\u008D\u008D", "1os××#£á\u0091È"), 0, false);

                    string message = updateInfo.Message;

                    // The store link is used only for a version that is not newer, on a store
                    // build, when the server gave no download page.
                    bool openStore = isNewer == false && PlatformInfo.IsStoreBuild && updateInfo.DownloadPage == null;

                    if (openStore)
                    {
                        // String concatenation treats a null server message as empty, so message
                        // is never null after this step.
                        message = message + DecodeString("MD", "Y\u0081=/Ð¯")
                            + Localization.GetText(DecodeString("", ""), 0, false);
                    }
                    // Default accept label; it is replaced by a different localized label whenever
                    // the server supplies a non-empty download page.
                    string acceptLabel = Localization.GetText(DecodeString(":ìíÿõÆ\u0086úÆÙ¥¿·÷¤\u0088\u0099\u009B\u0090kjv", ""), 0, false);

                    if (String.IsNullOrEmpty(updateInfo.DownloadPage) == false)
                    {
                        acceptLabel =
                            Localization.GetText(DecodeString("ÛÏÌØÔ¥ç\u0085§º\u0084\u0098\u0096ÔNlqephCA_", ""), 0, false);
                    }
                    string answer = null;

                    // The dialog is built and run through Xwt.Application.Invoke, and answer is
                    // read right after, so the following code relies on the dialog having
                    // completed by then.
                    Xwt.Application.Invoke(() => 
                    {
                        using (var dialog = new UpdateAvailableDialog(updateInfo.Version, title, message, acceptLabel, manual, false))
                        {
                            answer = dialog.Run(MainWindow.Current);
                        }
                        return;
                    }, false);
                    // Acceptance is detected by string equality, so the dialog must return exactly
                    // the accept label text.
                    if (answer == acceptLabel)
                    {
                        if (openStore)
                        {
                            // The store address is opened through ExecuteOnApplicationThread.
                            Xwt.Application.ExecuteOnApplicationThread(() => 
                            {
                                ExternalBrowser.Open(DecodeString("Ö±¸£©ÛÇÀ\u0081\u008Ar\"grDJ]WT*e16\rH\u001E\u0007\u0013çÿòìì\u0089ÙÜÞ\u00A0»±¾°Ê\u0099\u0083\u009Ec}u:jWCFX--<>2\u000B\u001F\u001B\u0017ç", ""), true);
                                return;
                            }, true);
                        }
                        else if (updateInfo.DownloadPage != null)
                        {
                            Xwt.Application.ExecuteOnApplicationThread(() => 
                            {
                                ExternalBrowser.Open(updateInfo.DownloadPage, true);
                                return;
                            }, true);
                        }
                        else
                        {
                            // In-app install path: the status switches to Busy at 0 percent before
                            // the installer is fetched.
                            status.Message = Localization.GetText(DecodeString("f@Q[Q\"b\u0006*\u0005\t\u001B\u0013SÀäå÷ÌÈÏÑÕ\u00AD\u00AD", ""), 0, false);
                            status.State = UpdateStatus.UpdateState.Busy;
                            status.Progress = 0;
                            userInterface.ReportStatus(status);
                            // An existing file at the installer path is deleted, so the download
                            // never writes over an older installer.
                            var installerPath = platformUpdateLogic.GetInstallerPath(availableVersion);
                            if (System.IO.File.Exists(installerPath))
                            {
                                System.IO.File.Delete(installerPath);
                            }

                            // CreateDirectory does nothing if the folder already exists, so this
                            // is needed only on the first download.
                            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(installerPath));
                            try 
                            {
                                Log.Info(LogText.Format(DecodeString("", ""), updateInfo.DownloadLink, installerPath));
                                
                                // Each progress callback writes the percent into the shared status
                                // object and reports it again.
                                await FileDownloader.DownloadAsync(updateInfo.DownloadLink, installerPath, (int percent) => 
                                    {
                                        status.Progress = percent;
                                        userInterface.ReportStatus(status);
                                    }
                                );
                            }
                            catch (System.Exception ex)
                            {
                                // On failure the status is reset to Idle before the error dialog,
                                // whose text ends with the exception message. The method then
                                // returns without recording a downloaded version.
                                Log.Error(LogText.Format(DecodeString("Åõ±", "µ,oméP´ºÞ\u0094r9B"), ex));

                                status.Message = "";
                                status.State = UpdateStatus.UpdateState.Idle;
                                userInterface.ReportStatus(status);

                                userInterface.ShowError(Localization.GetText(DecodeString("", "\u0007§ ª"), 0, false), Localization.GetText(DecodeString("", "q\u0002¶\u0093º·jñÉ6X!ª7Ã"), 1, false) + DecodeString("¢¥", "") + ex.Message);
                                return;
                            }

                            // After a successful download the user picks between installing now
                            // and keeping the installer.
                            status.Message = "";
                            status.State = UpdateStatus.UpdateState.Idle;

                            userInterface.ReportStatus(status);
                            answer = userInterface.AskQuestion(Localization.GetText(DecodeString("`BSU/ `\0,\u0007\u000B\u0005\u001DQÔèõÿÛ", ""), 0, false), Localization.GetText(DecodeString("})&\":;M?\u0001\u001C\u001EòèºÉÇÈÔÎ", "\u0083bÈ\u008AÒ_"), 1, false),
                                new string[] { Localization.GetText(DecodeString("ÓíëÒÂÚ\u0095\u009B¬£", "¸h\u0099Öø%"), 0, false),
                                Localization.GetText(DecodeString("", "ïB=b{\u0080\u001A"), 0, false) });

                            // Like the other questions, the reply is matched against a localized
                            // label text.
                            if (answer == Localization.GetText(DecodeString("4\u0008ðÿý÷\u008EþËÆ", "ºøýÄí$f"), 0, false))
                            {
                                ClientSession.Settings.InstallingUpdateVersion = availableVersion;
                                platformUpdateLogic.InstallUpdate(availableVersion, true);
                            }
                            else
                            {
                                // Records the version as downloaded without installing it.
                                settings.DownloadedUpdateVersion = availableVersion;
                            }
                        }
                    }
                }
                else
                {
                    // Only a log entry; the status was already set to Idle above.
                    Log.Info(LogText.Format(DecodeString("\u0088¯¡¹¯\u008D\u0085\u0095ÙtxkwiA\u000B_\\34/29C\u000C\u001E\n_ðèæèËÆÞ\u0097", ">\u0018¿«JJÂPI") + String.Format("{0}", availableVersion)));
                }
            }
            else
            {
                // Tells the final block whether a newer upgrade was found; the default status
                // reporting below runs only when it stays false.
                bool upgradeOffered = false;
                if (ClientSession.UpgradesDisabled == false)
                {
                    // Automatic checks honour SuppressUpgradeCheck; manual checks always query.
                    if (manual || ClientSession.Settings.SuppressUpgradeCheck == false)
                    {
                        status = UpdateStatus.Create(
                            Localization.GetText(DecodeString("ÈúûÍÇÈ\u0098è´¯³\u00AD\u0085É\u00AD\u009D\u0099g`{wG", "q\u0013AÆNÊë?"), 0, false),
                            UpdateStatus.UpdateState.Busy,
                            StatusCategory.Update
                        );
                        userInterface.ReportStatus(status);
                        // Same connector with the third argument true. An account connector is
                        // also called through GetUpdateInfo here rather than GetAccountUpdateInfo.
                        result = connector.GetUpdateInfo(channel, ClientSession.InstallationId, true);
                        if (result.HasErrors())
                        {
                            Log.Error(LogText.Format(DecodeString("ÁõÑÜÓÔÛ¶¿µ¯\u008DÈ\u008E\u0082\u0089`acn\u0001\\@\u0016^,.12@\u0001\u0001\u0007\\óëøü¿ÓÝÐÚ¶¬ê÷", "") + result.Errors.FirstOrDefault()));

                            status.Message = Localization.GetText(DecodeString("BduwMN\u001EbN!-'?O+\u0007\u0013\u001EïÍóðÌÂÊ", ""), 0, false);
                            status.State = UpdateStatus.UpdateState.Error;

                            userInterface.ReportStatus(status);
                            return;
                        }
                        else
                            updateInfo = result.Item;
                    
                        // A null item or version leaves availableVersion null, so no upgrade is
                        // offered.
                        availableVersion = updateInfo?.Version;

                        Log.Info(LogText.Format(DecodeString("\u0081¹¶\u0082Í\u0081\u008Bgke}?IC\u0014X*(>9;\tL\u0008Jü¨ýóéÖÂ×Ï¥£î£¹\u0091\u0099\u0098\u0097n'u$a\r", ""), channel, availableVersion == null ? DecodeString("", "©Çzp\u0004") : availableVersion.ToString()));

                        // Unlike the update branch, an upgrade must be strictly newer than the
                        // running version.
                        if (availableVersion != null && availableVersion > currentVersion)
                        {
                            status.Message = "";
                            status.State = UpdateStatus.UpdateState.Idle;
                            userInterface.ReportStatus(status);

                            // Set as soon as a newer upgrade exists, even if it is skipped below,
                            // so the closing status block is bypassed and the status stays Idle.
                            upgradeOffered = true;
                            // Only major.minor counts: with 4.1.0 skipped, 4.1.3 reduces to 4.1,
                            // is not greater and is only logged, while 4.2.0 becomes 4.2 and is
                            // offered.
                            Version availableRelease = new Version(
                                availableVersion.Major, availableVersion.Minor);

                            Version skippedRelease = null;

                            if (ClientSession.Settings.SkippedUpgradeVersion != null)
                                skippedRelease = new Version(
                                    ClientSession.Settings.SkippedUpgradeVersion.Major, ClientSession.Settings.SkippedUpgradeVersion.Minor);

                            if (manual || skippedRelease == null || availableRelease > skippedRelease)
                            {
                                string title = Localization.GetText(DecodeString("", "D\u0094Wu\u0084Á¢Ñ"), 0, false);

                                string message = updateInfo.Message;

                                string acceptLabel = Localization.GetText(DecodeString("çÃÐÔÐ¡ã\u0081«\u0086\u0088\u0084\u0092ÐJhuiLd_E[", "/t$ÛÅ)Ò"), 0, false);

                                string answer = null;

                                Xwt.Application.Invoke(() =>
                                {
                                    // Same dialog as for updates; the final argument is true here
                                    // and false in the update branch.
                                    using (var dialog = new UpdateAvailableDialog(updateInfo.Version, title, message, acceptLabel, manual, true))
                                    {
                                        answer = dialog.Run(MainWindow.Current);
                                    }
                                    return;
                                }, false);
                                if (answer == acceptLabel)
                                {
                                    if (updateInfo.DownloadPage != null)
                                    {
                                        Xwt.Application.ExecuteOnApplicationThread(() =>
                                        {
                                            String query = "";
                                            
                                            // For non-local accounts a fixed prefix plus the
                                            // account's QueryParameters is appended to the page
                                            // address. Single throws unless exactly one account
                                            // has the current id.
                                            if (ClientSession.CurrentAccountId != Account.LocalAccountId)
                                            {
                                                var account = ClientSession.AccountManager.Accounts.Single(item => 
                                                item.Id == ClientSession.CurrentAccountId);

                                                query = DecodeString("\u0016UZ_, n", "|\u007Frº\tnFÑiß") + account.QueryParameters;
                                            }
                                    
                                            ExternalBrowser.Open(updateInfo.DownloadPage + query, true);
                                            return;
                                        }, true);
                                    }
                                    else
                                    {
                                        // An accepted upgrade without a download page is only
                                        // logged as a warning.
                                        Log.Warning(LogText.Format(DecodeString("", "") + String.Format("{0}", availableVersion)));
                                    }
                                }
                            }
                            else
                            {
                                Log.Info(LogText.Format(DecodeString("äÓÕ\u00AD»¹¹¹Å\u0099\u0083\u009Ec}u7s@_@[&-o02\u0016K\u0004\u001Còôçúò\u0083", "") + String.Format("{0}", availableVersion)));
                            }
                        }
                    }
                }

                // Manual checks end with an Error status whose text depends on whether any version
                // came back; automatic checks just go Idle. The status may be the one from the
                // upgrade query or the first one.
                if (upgradeOffered == false)
                {
                    if (manual)
                    {
                        if (availableVersion != null)
                        {
                            status.Message = Localization.GetText(DecodeString("", "Áv\u009E\u008B4"), 0, false);
                        }
                        else
                        {
                            status.Message = Localization.GetText(DecodeString("û¯¬¸´\u0085Ç¥\u0087\u009Agyq5lFfRL6%<4 \u001E\u000E\u001F\u0011åéþüïÉíÝÝ\u00AD¤´´", ""), new string[] { channel.ToString() });
                        }
                        status.State = UpdateStatus.UpdateState.Error;

                        userInterface.ReportStatus(status);
                    }
                    else
                    {
                        status.Message = "";
                        status.State = UpdateStatus.UpdateState.Idle;
                        userInterface.ReportStatus(status);
                    }
                }
            }
        }

        /// <summary>
        /// Returns text with each character XORed against (seed + 7·i) mod 255, where seed is the
        /// sum of the key's first four characters, cast to char. Characters after the fourth do not
        /// affect the result. Applying the method twice with the same key restores the input, and
        /// the length never changes.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }
        /// <summary>
        /// Initialized once when the type is first used, by a call to DecodeString on the logger
        /// name.
        /// </summary>
        public static readonly ILogger Log = LogManager.GetLogger(DecodeString("î©\u00AD\u008D¤¼\u008D\u0085Ü½d{dbrT\u0005v\\0+!,1\u0006\u0004\u0005V*öéõïÇáÕÛÎ\u00A0¾", "Ø¿1ðE|&a¾"));
    }
}
