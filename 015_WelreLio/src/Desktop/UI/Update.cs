/*
 * Checks an update server for a newer or different build of the running application and, depending
 * on the user's answers, downloads and installs it or points the user to a download page.
 * ExecuteSilentUpdate and ExecuteUnprivilegedUpdate both hand off to ExecuteSilentUpdateAsync on
 * the thread pool; the flag they pass decides whether prompts always appear and whether "nothing
 * found" is reported as a failure. The async method reports progress through one UpdateStatusInfo
 * object that it mutates and re-sends to the user interface after each change. When no different
 * version exists, it runs a second check for an upgrade, and a major.minor comparison limits how
 * often the user is told about one.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Client;
using WelreLio.Client.Connectors;
using WelreLio.Client.Servers;
using WelreLio.Core;
using WelreLio.Core.Results;
using WelreLio.Core.Updates;
using WelreLio.Core.Updates.Models;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using ValviDex.Views.Dialogs;

namespace WelreLio.Desktop.UI
{
    /// <summary>
    /// Each instance holds its own try counter, but UpdateInProgress is static and shared by all
    /// instances.
    /// </summary>
    public class Update
    {
        public const UpdateChannel DefaultUpdateChannel = UpdateChannel.Release;

        /// <summary>
        /// Both entry paths read this flag and stop early when it is set.
        /// </summary>
        public static bool UpdateInProgress
        {
            get;
            set;
        }

        /// <summary>
        /// DecodeString is a static method, so it can run while this static field is initialised.
        /// </summary>
        public static readonly ILogger Logger = LogManager.GetLogger(DecodeString("Pcw[RFG[\u0012\u0007/\"3+\t\u001DZ?çùüøçÈÉÝÎï\u009D¿²¼\u0090\u008Eº\u009Cmxjd", "\"×Ð9²\u0017AÙ\u008D"));

        private readonly IPlatformUpdateLogic _platformUpdateLogic;
        private readonly PlatformUserInterface _userInterface;
        private readonly ApplicationData _applicationData;
        private readonly IClientLogic _oldClientLogic;
        private readonly IServerLogicConnectorFactory _serverLogicConnectorFactory;

        /// <summary>
        /// Incremented by ExecuteSilentUpdateAsync just before it contacts the server.
        /// ExecuteSilentUpdate reads it, so the automatic check happens at most once per instance
        /// after the first attempt gets that far.
        /// </summary>
        private int _executeSilentUpdateTryCount;

        public Update(IPlatformUpdateLogic platformUpdateLogic, PlatformUserInterface userInterface, ApplicationData applicationData
            , IClientLogic oldClientLogic, IServerLogicConnectorFactory serverLogicConnectorFactory)
        {
            _platformUpdateLogic = platformUpdateLogic;
            _userInterface = userInterface;
            _applicationData = applicationData;
            _oldClientLogic = oldClientLogic;
            _serverLogicConnectorFactory = serverLogicConnectorFactory;
        }

        /// <summary>
        /// Starts the automatic background check, which is the only path that honours the try
        /// counter and the auto-update setting.
        /// </summary>
        public void ExecuteSilentUpdate()
        {
            // ExecuteSilentUpdateAsync increments the counter only after the pending-version
            // branch, so a call that returned there does not block a later one.
            if (UpdateInProgress || _executeSilentUpdateTryCount > 0)
            {
                Logger.Info(LogFormatter.Format(DecodeString("C|wU\\ZT&h.#)\u000B\u0006\u0013\réä®àìÇËÅÝ\u009F¥¥±¸\u0089Ç", "")));
                return;
            }

            // The automatic check is skipped under GNOME and when the user has turned automatic
            // updates off.
            if (!Config.IsGnome && Config.ApplicationData.IsAutoUpdateEnabled)
            {
                // The inner task is passed for exception logging and is not awaited. The outer
                // Task.Run finishes once ExecuteSilentUpdateAsync reaches its first incomplete
                // await, and the rest of the check continues on its own.
                TaskHelper.EnableExceptionLogging(Task.Run(() =>
                {
                    TaskHelper.EnableExceptionLogging(ExecuteSilentUpdateAsync(false));
                }));
            }
        }

        /// <summary>
        /// Runs a check the user asked for, with adminlessUpdate set to true. It ignores the try
        /// counter and the auto-update setting, so it can be repeated.
        /// </summary>
        public void ExecuteUnprivilegedUpdate()
        {
            TaskHelper.EnableExceptionLogging(Task.Run(() =>
            {
                TaskHelper.EnableExceptionLogging(ExecuteSilentUpdateAsync(true));
            }));
        }

        /// <summary>
        /// When adminlessUpdate is true, every matching version produces a dialog whatever was last
        /// notified, and a run that finds nothing ends in the Failed state. When it is false,
        /// already-notified versions are skipped quietly and an empty result ends as Finished.
        /// </summary>
        private async Task ExecuteSilentUpdateAsync(bool adminlessUpdate)
        {
            if (UpdateInProgress)
            {
                Logger.Info(LogFormatter.Format(DecodeString("", "ý\u0014çb¶¨Ù£µ") + (adminlessUpdate ? DecodeString("?\"=-", "") : DecodeString("54'/\u0007\u0004", "")) + DecodeString("", "¢\u0014ê\u0011")));
                return;
            }

            UpdateChannel updateChannel;
            Result<UpdateInfo> updateResult;
            IServerLogicConnector connector;

            // A previously deferred install exists, so no server check is made. A silent run
            // returns at once, and a user-requested run only offers to install the deferred
            // version.
            if (Config.ApplicationData.PendingUpdateVersion != null)
            {
                if (adminlessUpdate)
                {
                    Version pendingVersion = Config.ApplicationData.PendingUpdateVersion;
                    // ShowQuestion returns the text of the chosen button, so the choice is found
                    // by comparing it with a localized label.
                    if (_userInterface.ShowQuestion(
                            Localizer.GetText(DecodeString("¨\u009A\u009Bnfw9KUHRN$f\u001D3<\0\u0012", "¹\u001BHÏ1Ò\u00815¡veÑªX"), 0, false),
                            Localizer.GetText(DecodeString("x*+=78H8\u0004\u001Fãýõ¹ÌÀÍ×Ã", "ªýARVºQ"), 1, false),
                            new string[]
                            {
                                Localizer.GetText(DecodeString("ÍãéÐÄÜ\u0097\u0099¢½", "¼7OLÆ}M[Ó\u001D"), 0, false),
                                Localizer.GetText(DecodeString("íÃÉ°¤¼÷®\u0088", "¡÷\t\r}!PI\u0097N.\"\u008Fá"), 0, false)
                            }) == Localizer.GetText(DecodeString("RbjQC]\u0014\u0018-<", "}Ç]m°%"), 0, false))
                    {
                        // The pending marker is cleared and the installed version recorded before
                        // installation starts.
                        Config.ApplicationData.PendingUpdateVersion = null;
                        Config.ApplicationData.LastInstalledVersion = pendingVersion;
                        _platformUpdateLogic.InstallPlatformLibraries(pendingVersion, true);
                    }
                }
                return;
            }

            // From here on, ExecuteSilentUpdate will refuse to start another automatic check on
            // this instance.
            _executeSilentUpdateTryCount++;
            UpdateStatusInfo updateInformation = UpdateStatusInfo.Create(Localizer.GetText(DecodeString("\u0080¢³µ\u008F\u0080À\u00A0\u008C`jf|\u000EdFP_(#??", ""), 0, false), UpdateStatusInfo.UpdateState.Working, StatusLevel.Info);
            _userInterface.ShowUpdateStatus(updateInformation);

            // A missing or unrecognised channel name in the application data falls back to the
            // Release channel.
            if (!Enum.TryParse<UpdateChannel>(_applicationData.UpdateChannelName, out updateChannel))
            {
                updateChannel = UpdateChannel.Release;
            }
            Logger.Info(LogFormatter.Format(DecodeString(">ìîñòÉÉÉ\u0095Ú¬¸ñ\u00AD¯\u0082\u008C\u0080\u009E#e\u007F8|NLZU'%p,n\u0018B", "\t\\ÄSÅ`~"), updateChannel));

            // The cloud server is reached through a freshly created connector that also receives
            // the installation id. Any other configured server uses the old client logic's
            // connector. The connector chosen here is reused for the upgrade check further down.
            if (Config.ServerUrl == ServerInfo.CloudServerUrl)
            {
                connector = _serverLogicConnectorFactory.CreateConnector();
                updateResult = connector.CheckForUpdate(updateChannel, Config.InstallationId, false);
            }
            else
            {
                connector = _oldClientLogic.GetServerConnector(Config.ServerUrl);
                updateResult = connector.GetLatestVersion(updateChannel);
            }

            // A failed check logs the first error, marks the status Failed and stops.
            // LastUpdateCheck is not updated in this case.
            if (updateResult.HasErrors())
            {
                Logger.Error(LogFormatter.Format(DecodeString("¸\u009A\u0088vir}lUKAWb($#;\u0008\u001C\u0007Zõç¯õõÁÈÙ\u0099¦¨¼õ©\u0093\u008E\u0090\u008Ce=.", "Ï2¥F\u008Bí§0T4") + updateResult.Errors.FirstOrDefault()));
                updateInformation.Message = Localizer.GetText(DecodeString("7\u0013àäàñ³ñÛÖØ´¢à\u0096´\u0086\u0089\u009A¾anbpx", "R)y~\u0092#-"), 0, false);
                updateInformation.State = UpdateStatusInfo.UpdateState.Failed;
                _userInterface.ShowUpdateStatus(updateInformation);
                return;
            }

            UpdateInfo updateInfo = updateResult.Item;
            // A null Item gives a null newVersion, which later routes the run to the upgrade
            // branch.
            Version newVersion = updateInfo?.Version;
            // The time stored is in UTC and is written only after the server answered without
            // errors.
            _applicationData.LastUpdateCheck = DateTime.UtcNow;
            Logger.Info(LogFormatter.Format(DecodeString("Wytvj@\u000C\\Ta+'73\n\u000E\u001EYû·óµîÆÞÃÑÚ°¨°û\u0094\u008C\u0082\u0084\u0097ic4`\u0013T\u001E", "\u001FÐ¦k®"), updateChannel, newVersion == null ? DecodeString("j~~u", "+\u000BN\u007F") : newVersion.ToString()));
            // The running version is read from the entry assembly. Comparing it with the server's
            // answer decides everything that follows.
            Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;

            // Any difference counts, including a server version lower than the running one. For
            // example, running 2.3.1 against a server answer of 2.3.0 still enters this branch,
            // with newIsHigher false.
            if (newVersion != null && newVersion != currentVersion)
            {
                updateInformation.Message = "";
                updateInformation.State = UpdateStatusInfo.UpdateState.Finished;
                _userInterface.ShowUpdateStatus(updateInformation);

                // Silent runs notify only when no version has been recorded as notified yet, or
                // when this one is strictly above the recorded one.
                if (adminlessUpdate || Config.ApplicationData.LastNotifiedVersion == null || newVersion > Config.ApplicationData.LastNotifiedVersion)
                {
                    bool newIsHigher = newVersion > currentVersion;
                    string title = newIsHigher
                        ? Localizer.GetText(DecodeString("", "\u0091\u001F*Ï1ëTtC\u000CÐ"), 0, false)
                        : Localizer.GetText(DecodeString("äÎÏÙÓ¤ä\u0084¨»\u0087\u0099\u0091ÕFkctvC_b^0:980$\u001A\u0012\u0013íéíúø", "CÛ\u008Eò\u00057^´®×"), 0, false);
                    string message = updateInfo.Message;
                    // This applies only on Linux when the server offers an older version without a
                    // download page. The message gets a localized note appended, and accepting
                    // opens a fixed address instead of downloading.
                    bool openFixedDownloadPage = !newIsHigher && PlatformInfo.IsLinux && updateInfo.DownloadPage == null;
                    if (openFixedDownloadPage)
                    {
                        message = message + DecodeString("~q", "\u008CKâ¹\u008F®iÂÜ\u007Fê5w") + Localizer.GetText(DecodeString("", "òôÁ'*VÈGjÊ\u000BÍ\u000F"), 0, false);
                    }

                    // The dialog result is compared with this exact string, so the label passed to
                    // the dialog and the one tested afterwards must stay the same variable.
                    string okButton = Localizer.GetText(DecodeString("\u000C&71\u000B\u000C\\,ðãïáù\u008DîÞÏÑª¢µ¿", "¹÷¨íhèáÍQ"), 0, false);
                    // With a download page, the accept button gets a different label, and
                    // accepting opens that page rather than downloading a file.
                    if (!string.IsNullOrEmpty(updateInfo.DownloadPage))
                    {
                        okButton = Localizer.GetText(DecodeString("rT%'=>N2\u001E\u0011\u001D÷ï¿ÔúÇßÚö\u00AD»µ", ""), 0, false);
                    }

                    // This stays null unless the dialog's Run assigns it, and null never equals
                    // okButton, so nothing further happens in that case.
                    string dialogResult = null;
                    Application.Invoke(() =>
                    {
                        // The final argument is false here and true in the upgrade dialog below,
                        // which separates an update offer from an upgrade offer.
                        using (var dialog = new SparkleUpdaterDialog(updateInfo.Version, title, message, okButton, adminlessUpdate, false))
                        {
                            dialogResult = dialog.Run(MainWindow.Instance);
                        }
                    }, false);

                    if (dialogResult == okButton)
                    {
                        if (openFixedDownloadPage)
                        {
                            Application.ExecuteOnApplicationThread(() =>
                            {
                                UrlLauncher.OpenUrl(DecodeString("\u001D\u0008÷úâ¢°\u0089ÚÃÌì½¸²¼\u0097\u008D\u009A\u0094,j\u007Fz1U^\\^4+;%r\u0010\u0003\u0017\u001Bòæçû³ÖÚÕÙË£à\u00A0©\u008D\u009C\u0092\u009B\u009Bue{tV@^P", ">\u001Bö%»"), true);
                            }, true);
                        }
                        else if (updateInfo.DownloadPage != null)
                        {
                            Application.ExecuteOnApplicationThread(() =>
                            {
                                UrlLauncher.OpenUrl(updateInfo.DownloadPage, true);
                            }, true);
                        }
                        else
                        {
                            // Direct download path: the status switches to Working with progress
                            // reset to 0 before the transfer starts.
                            updateInformation.Message = Localizer.GetText(DecodeString("Hz{MGH\u0018h4/3-\u0005I*\u001A\u000BíæþùûÏÃÓ", "å6&Éf\u0093V\u000Ct"), 0, false);
                            updateInformation.State = UpdateStatusInfo.UpdateState.Working;
                            updateInformation.Progress = 0;
                            _userInterface.ShowUpdateStatus(updateInformation);

                            // An existing file at the target path is deleted first, and its folder
                            // is created, so the download always writes a fresh file.
                            string updateFile = _platformUpdateLogic.GetUpdateFilePath(newVersion);
                            if (File.Exists(updateFile))
                            {
                                File.Delete(updateFile);
                            }
                            Directory.CreateDirectory(Path.GetDirectoryName(updateFile));
                            try
                            {
                                Logger.Info(LogFormatter.Format(DecodeString("\u008C\u00A0¡³\u0088\u0084\u0093\u009Dhfh6hTOSM%g('3\u000EJ\nH\u0002¦ùû»Ù\u0098Í", ""), updateInfo.DownloadLink, updateFile));
                                // Each progress callback updates the shared status object and
                                // pushes it to the user interface again.
                                await FileDownloader.DownloadAsync(updateInfo.DownloadLink, updateFile, progress =>
                                {
                                    updateInformation.Progress = progress;
                                    _userInterface.ShowUpdateStatus(updateInformation);
                                });
                            }
                            catch (Exception ex)
                            {
                                // On any download failure, the status is closed as Finished, the
                                // exception message is shown after a localized text, and the
                                // method returns. No install happens and no pending version is
                                // stored.
                                Logger.Error(LogFormatter.Format(DecodeString("\u008AÈ}", "XzÎP&\u0081¤³"), ex));
                                updateInformation.Message = "";
                                updateInformation.State = UpdateStatusInfo.UpdateState.Finished;
                                _userInterface.ShowUpdateStatus(updateInformation);
                                _userInterface.ShowError(
                                    Localizer.GetText(DecodeString("", ""), 0, false),
                                    Localizer.GetText(DecodeString("eANZR#e\u0007)\u0004\u0006\u001A\u0010RÇåæöóÉÌÐý£\u00A0¼²º", ""), 1, false) + DecodeString("[R", "Ü*C\u0007oä\\\u0097'´:¡") + ex.Message);
                                return;
                            }

                            updateInformation.Message = "";
                            updateInformation.State = UpdateStatusInfo.UpdateState.Finished;
                            _userInterface.ShowUpdateStatus(updateInformation);

                            // After a successful download, the user chooses between installing now
                            // and a second option. The answer is again matched by its localized
                            // text.
                            dialogResult = _userInterface.ShowQuestion(
                                Localizer.GetText(DecodeString("uQ^*\"3u7\u0019\u0014\u0016\nà¢ÁÿÀÌÖ", "l\u0010cQ\u0017®(Ú¢\u000BV\"c"), 0, false),
                                Localizer.GetText(DecodeString("ËÿüÈÄÕ\u0097\u0095·ª´¨\u0086Ä£\u009Dacw", "\u000Bªte"), 1, false),
                                new string[]
                                {
                                    Localizer.GetText(DecodeString("", ""), 0, false),
                                    Localizer.GetText(DecodeString("®\u0086\u008Evf~9PJ", "|ïa\u001F½D\u0002"), 0, false)
                                });
                            if (dialogResult == Localizer.GetText(DecodeString("/\u0001\u000Föæþ¹ÇÀß", "ÔV¸\u0089ü\u0085¼#aÍ¼ÓÃ"), 0, false))
                            {
                                // The installed version is recorded before
                                // InstallPlatformLibraries is called, the same order as in the
                                // pending-version branch.
                                Config.ApplicationData.LastInstalledVersion = newVersion;
                                _platformUpdateLogic.InstallPlatformLibraries(newVersion, true);
                            }
                            else
                            {
                                // Any other answer keeps the downloaded version as pending in
                                // _applicationData, not in Config.ApplicationData.
                                _applicationData.PendingUpdateVersion = newVersion;
                            }
                        }
                    }
                }
                else
                {
                    // Reached only on silent runs whose version is not above LastNotifiedVersion.
                    // The skip is logged together with the version.
                    Logger.Info(LogFormatter.Format(DecodeString("t#%=+\t\t\tU\tóîðìú\u0086ÀÑÈ±¨·²þ\u0083\u0083\u0081ÚtlbdwJB\u0013", "") + newVersion));
                }
            }
            else
            {
                // Tracks whether the upgrade check found something to offer. If it stays false,
                // the final status block runs.
                bool upgradeFound = false;
                // App store builds never look for upgrades. Silent runs also skip the check when
                // upgrade notifications are disabled.
                if (!Config.IsAppStoreBuild)
                {
                    if (adminlessUpdate || !Config.ApplicationData.UpgradeNotificationsDisabled)
                    {
                        updateInformation = UpdateStatusInfo.Create(Localizer.GetText(DecodeString("\u0002$57\r\u000E^\"\u000Eáíçÿ\u008FëÇÓÞ¯¢¼¾", "\u0094*Ó³\u0013"), 0, false), UpdateStatusInfo.UpdateState.Working, StatusLevel.Info);
                        _userInterface.ShowUpdateStatus(updateInformation);
                        // The same connector is asked again with the last argument set to true.
                        // This is done even when the first answer came from GetLatestVersion on a
                        // non-cloud server.
                        updateResult = connector.CheckForUpdate(updateChannel, Config.InstallationId, true);
                        if (updateResult.HasErrors())
                        {
                            Logger.Error(LogFormatter.Format(DecodeString("*èþáøÁÌÃÄØ°\u00A0ó»\u0095\u009C\u008A\u009B\u008Dq,gu\u0001KGS^/k46\u0012G\u001E\u0014\u0015çªäèûÇÙÑ\u0081â", "éIÛp|±=\u00ADJÐê¯n@\u0018É") + updateResult.Errors.FirstOrDefault()));
                            updateInformation.Message = Localizer.GetText(DecodeString("", "H0ßü´ò!öCg"), 0, false);
                            updateInformation.State = UpdateStatusInfo.UpdateState.Failed;
                            _userInterface.ShowUpdateStatus(updateInformation);
                            return;
                        }

                        updateInfo = updateResult.Item;
                        newVersion = updateInfo?.Version;
                        Logger.Info(LogFormatter.Format(DecodeString("\u001D52\u0006I\u0005\u0007\u001AäøöºÎÆ\u008FÕÕ¥¥¼¼\u008CÇ\u0095Å\u0081$ywmRNKCY'j'=-\u0015\u0004\u001B\u0015¢ò¡ê°", ""), updateChannel, newVersion == null ? DecodeString("DDTS", "ª§ÙýøA¥\u0090ú") : newVersion.ToString()));

                        // Unlike the update branch above, only a strictly higher version counts as
                        // an upgrade.
                        if (newVersion != null && newVersion > currentVersion)
                        {
                            updateInformation.Message = "";
                            updateInformation.State = UpdateStatusInfo.UpdateState.Finished;
                            _userInterface.ShowUpdateStatus(updateInformation);
                            upgradeFound = true;

                            // Only major.minor is compared for upgrades. For example, if 3.2.5 was
                            // last notified, an offer of 3.2.9 (3.2, not above 3.2) stays silent,
                            // while 3.3.0 (3.3 above 3.2) is shown.
                            Version newMinorVersion = new Version(newVersion.Major, newVersion.Minor);
                            Version lastNotifiedMinorVersion = null;
                            if (Config.ApplicationData.LastNotifiedUpgradeVersion != null)
                            {
                                lastNotifiedMinorVersion = new Version(Config.ApplicationData.LastNotifiedUpgradeVersion.Major, Config.ApplicationData.LastNotifiedUpgradeVersion.Minor);
                            }

                            if (adminlessUpdate || lastNotifiedMinorVersion == null || newMinorVersion > lastNotifiedMinorVersion)
                            {
                                string title = Localizer.GetText(DecodeString("äÎÏÙÓ¤ä\u0084¨»\u0087\u0099\u0091ÕMof}mpHFH+&>\u0016(\u0004\u0005\u001F\u001Bãäê", "ñ½o\u0081\u0019,)Ù"), 0, false);
                                string message = updateInfo.Message;
                                string okButton = Localizer.GetText(DecodeString("\u007F+(<89K9\u0003\u001Eàüê¸ÑÁÊÀ×\u008D¨¼°", "+\u0081,b\u0013®"), 0, false);
                                string dialogResult = null;
                                Application.Invoke(() =>
                                {
                                    using (var dialog = new SparkleUpdaterDialog(updateInfo.Version, title, message, okButton, adminlessUpdate, true))
                                    {
                                        dialogResult = dialog.Run(MainWindow.Instance);
                                    }
                                }, false);

                                // The upgrade path never downloads anything. It can only open the
                                // download page or log a warning.
                                if (dialogResult == okButton)
                                {
                                    if (updateInfo.DownloadPage != null)
                                    {
                                        Application.ExecuteOnApplicationThread(() =>
                                        {
                                            string serverQuery = "";
                                            // For a server other than the cloud one, a query built
                                            // from that server's DownloadQuery is appended to the
                                            // page address. Single throws unless exactly one
                                            // catalog entry has the configured URL.
                                            if (Config.ServerUrl != ServerInfo.CloudServerUrl)
                                            {
                                                ServerInfo server = Config.ServerCatalog.Servers.Single(s => s.Url == Config.ServerUrl);
                                                serverQuery = DecodeString("", "ÑóZ´&\u0081ñ\u0091Ó)¸") + server.DownloadQuery;
                                            }
                                            UrlLauncher.OpenUrl(updateInfo.DownloadPage + serverQuery, true);
                                        }, true);
                                    }
                                    else
                                    {
                                        // Logged as a warning because the user accepted but there
                                        // is no page to open.
                                        Logger.Warn(LogFormatter.Format(DecodeString("\u008F½®\u008E\u008B\u0081\u0094\u0098Tju|\0POF\u001C-?=4\u007F\0\u0002\u0006[òèùó¾ÐÜ×Ûµ\u00ADï¢²Ä", "\u0087ýÔqÂT%RÎæ\u0014") + newVersion));
                                    }
                                }
                            }
                            else
                            {
                                // Silent run where this major.minor has already been notified.
                                Logger.Info(LogFormatter.Format(DecodeString("íÌÜÖ²®\u00A0²ü\u0096\u009A\u0095\u0099tb.xyPYP_Zf+;)B\u001F\u0015\u0005\rìãýº", "àõÔøÎßÀU£@") + newVersion));
                            }
                        }
                    }
                }

                // newVersion holds the upgrade check's answer if that check ran, and otherwise the
                // first check's answer.
                if (!upgradeFound)
                {
                    if (adminlessUpdate)
                    {
                        if (newVersion != null)
                        {
                            // A user-requested run that found nothing offerable ends in the Failed
                            // state. The message depends on whether any version came back at all.
                            updateInformation.Message = Localizer.GetText(DecodeString("", "y¨æ«2Æë\u000B\u0081û¾"), 0, false);
                        }
                        else
                        {
                            // This overload fills the localized text with the channel name, for
                            // example "Release".
                            updateInformation.Message = Localizer.GetText(DecodeString("", "\u008BfÒ)ÑÐ5"), new string[] { updateChannel.ToString() });
                        }
                        updateInformation.State = UpdateStatusInfo.UpdateState.Failed;
                        _userInterface.ShowUpdateStatus(updateInformation);
                    }
                    else
                    {
                        // Silent runs finish quietly with an empty message.
                        updateInformation.Message = "";
                        updateInformation.State = UpdateStatusInfo.UpdateState.Finished;
                        _userInterface.ShowUpdateStatus(updateInformation);
                    }
                }
            }
        }

        /// <summary>
        /// The seed is the sum of the first four key characters. Each character is XORed with (seed
        /// + 7·index) modulo 255, since % binds tighter than ^. For example, with a seed of 100,
        /// the character at index 3 is XORed with 121. Applying the same key twice gives back the
        /// input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
