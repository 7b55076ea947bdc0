/*
 * Checks for a newer or different application release, asks the user what to do, and then
 * downloads, installs or opens a download page. CheckAtStartup and CheckNow both queue CheckAsync
 * on the thread pool: the first as a non-interactive check gated by preferences and a run counter,
 * the second as an interactive one. CheckAsync first offers an update that was already downloaded,
 * then asks the cloud or the current server for release details and compares the server version
 * with the entry assembly's version. It reports each stage through one UpdateProgress object
 * passed to userInteraction.ShowProgress, and runs its dialogs through Application.Invoke. When
 * the first query finds no different version, a second CheckForUpdate call on the same connector
 * looks for a strictly newer release.
 */
using System;
using System.IO;
using System.Linq;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Results;
using WelreLio.Client;
using WelreLio.Client.Server;
using WelreLio.Client.Servers;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using static WelreLio.Sys.Logging.LogText;

namespace WelreLio.Desktop.Updates
{
    public class UpdateChecker
    {
        /// <summary>
        /// Used by CheckAsync whenever updateSettings.InstallerKind does not parse as an
        /// InstallerKind.
        /// </summary>
        public const UpdateModel.InstallerKind DefaultInstallerKind = UpdateModel.InstallerKind.Msi;

        private readonly IPlatformUpdateLogic platformUpdateLogic;
        private readonly IUserInteraction userInteraction;
        private readonly UpdateSettings updateSettings;
        private readonly IClientLogic clientLogic;
        private readonly IServerLogicConnectorFactory connectorFactory;
        /// <summary>
        /// Counts checks that got past the pending-download step in CheckAsync. CheckAtStartup
        /// refuses to run once it is above zero, and CheckNow ignores it.
        /// </summary>
        private int checkCount = 0;
        /// <summary>
        /// Static, so setting it affects every UpdateChecker. It is tested both in CheckAtStartup
        /// and again inside CheckAsync, so CheckNow also stops once it is true.
        /// </summary>
        public static bool IsDisabled {  get;  set;  }

        /// <summary>
        /// Reverses a per-character XOR. The key is read at positions 0 to 3. Their sum is cast to
        /// char, wrapping at 65536, and character i is XORed with (v + 7*i) % 255. For keys whose
        /// first four characters sum to 400, character 0 uses 145 and character 1 uses 407 % 255 =
        /// 152. Because XOR is its own inverse, applying the same key twice gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char v = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] c = text.ToCharArray();
            for (int i = 0; i < c.Length; i++) c[i] = (char)(c[i] ^ ((v + i * 7) % 255));
            return new string(c);
        }

        public UpdateChecker(
            IPlatformUpdateLogic platformUpdateLogic
            , IUserInteraction userInteraction
            , UpdateSettings updateSettings
            , IClientLogic clientLogic
            , IServerLogicConnectorFactory connectorFactory)
        {
            this.platformUpdateLogic = platformUpdateLogic;
            this.userInteraction = userInteraction;
            this.updateSettings = updateSettings;
            this.clientLogic = clientLogic;
            this.connectorFactory = connectorFactory;
        }

        public void CheckAtStartup()
        {
            // A check that has already run blocks this path for the life of the instance, even
            // when that check failed.
            if (IsDisabled || checkCount > 0)
            {
                Log.Info(Invariant(Decode("%\u0016íûâðÎÀ\u008EÔÉ·¥¼¹«\u008F\u008EÔ\u008Esnplz\u0006N\\^!\"~", "")));
                return;
            }
            // Offline mode, or a cleared CheckForUpdatesAtStartup preference, skips the check
            // without logging anything.
            if (!App.IsRunningOffline && App.Preferences.CheckForUpdatesAtStartup)
            {
                // The lambda does not await CheckAsync, so the outer task ends once CheckAsync
                // returns its task. Both tasks are handed to TaskUtil.EnableExceptionLogging. The
                // only await in CheckAsync is the download, so everything up to that point runs on
                // the pool thread before the outer task completes.
                TaskUtil.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
                {
                    TaskUtil.EnableExceptionLogging(CheckAsync(false));
                }));
            }
        }

        /// <summary>
        /// Interactive check with no preference or checkCount gate. Only IsDisabled, tested inside
        /// CheckAsync, can stop it.
        /// </summary>
        public void CheckNow()
        {
            TaskUtil.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
                {
                    TaskUtil.EnableExceptionLogging(CheckAsync(true));
                }));
        }

        /// <summary>
        /// When interactive is true, ignored and already-notified versions are shown anyway, and a
        /// final status message stays on screen instead of being hidden.
        /// </summary>
        async System.Threading.Tasks.Task CheckAsync(bool interactive)
        {
            if (IsDisabled)
            {
                Log.Info(Invariant(Decode("", "ê´\r5>\u0002") + (interactive ? Decode("¸§¾\u0090", "(piË\u008CÅ/g") : Decode("I8;;30", "\u008BÌ\tØ")) + Decode("w7\u000B\u0005\u0007\u0013àüêò½ÖÎÃÌ¥´ºõº\u008C\u0098Ñ\u008Dpcoay\r", "x7-z`³K«-M\u0016")));
                return;
            }

            UpdateModel.InstallerKind installerKind;
            Result<UpdateModel.Release.Details> result;
            IServerLogicConnector connector;
            Version currentVersion, pendingVersion;
            // An update that is waiting to be installed takes priority. The method returns here
            // without contacting a server and before checkCount++, so a later startup check is not
            // blocked by this call.
            if (App.Preferences.DownloadedUpdateVersion != null)
            {
                if (interactive)
                {
                    pendingVersion = App.Preferences.DownloadedUpdateVersion;
                    // Installs only if the returned text equals the localized install-button
                    // label. Any other answer leaves the pending version in place for the next
                    // check.
                    if (userInteraction.AskUser(
                            Localization.GetText(Decode("", "]\u00AD2$C8"), 0, false),
                            Localization.GetText(Decode("", "÷ÏÉÜ\u008C1á²+¼\u008C[ÊÖ`"), 1, false),
                            new string[] { Localization.GetText(Decode("ßÑßÆÖ®é\u0097°¯", "<¼v.\u0087\u0082\u000C"), 0, false), Localization.GetText(Decode("", "`EnÂ'¨Ë\u009E"), 0, false) })
                        == Localization.GetText(Decode("¾q\u007FfvN\twPO", ""), 0, false))
                    {
                        // The pending marker is cleared and InstallingVersion is recorded before
                        // InstallUpdate runs.
                        App.Preferences.DownloadedUpdateVersion = null;
                        App.Preferences.InstallingVersion = pendingVersion;
                        platformUpdateLogic.InstallUpdate(pendingVersion, true);
                    }
                }
                return;
            }

            // Counted before the network call, so a check that fails on the server side still
            // blocks later startup checks.
            checkCount++;

            var status = UpdateProgress.Create(Localization.GetText(Decode("ÐòÃÅßÐ\u0090\u0090¼·»\u0095\u008DÁµ\u0095`oxsOO", "\u008AÂ¬\u009AÄÔm\u0098ÉÇÎÙ¾º"), 0, false), UpdateProgress.Phase.Working, ProgressStyle.Marquee);
            userInteraction.ShowProgress(status);
            // Enum.TryParse returns false on null or unknown text, and the code then falls back to
            // Msi. A numeric string such as "7" parses even when no member has that value.
            if (!Enum.TryParse(updateSettings.InstallerKind, out installerKind))
                installerKind = DefaultInstallerKind;

            Log.Info(Invariant(Decode("", "\u0092gó×\u008F=ºþ"), installerKind));

            // The cloud gets a fresh connector from the factory, while any other server uses the
            // client's connector for it. Either connector is kept in the connector variable for
            // the second query further down.
            if (App.CurrentServer == ServerConnection.Cloud)
            {
                connector = connectorFactory.CreateConnector();
                result = connector.CheckForUpdate(installerKind, App.Edition, false);
            }
            else
            {
                connector = clientLogic.GetServerConnector(App.CurrentServer);
                result = connector.GetServerUpdate(installerKind);
            }

            // On error the first error is logged and the progress ends as Finished.
            // LastUpdateCheck is set only after this test, so failed checks do not update it.
            if (result.HasErrors())
            {
                Log.Error(Invariant(Decode("{[O6)2=,\u0015\u000B\u0001\u0017¢èäãûÈÜÇ\u009Aµ§ïµµ\u0081\u0088\u0099Ùgg}6hTOSM%}n", "") + result.Errors.FirstOrDefault()));

                status.Message = Localization.GetText(Decode("", "\u009E\u0087Ôo"), 0, false);
                status.State = UpdateProgress.Phase.Finished;
                userInteraction.ShowProgress(status);
                return;
            }

            var details = result.Item;
            // Null when the server returned no details. A non-null serverVersion therefore also
            // means details is non-null, which the later uses of details.Message and
            // details.DownloadPage depend on.
            Version serverVersion = details?.Version;

            updateSettings.LastUpdateCheck = DateTime.UtcNow;

            Log.Info(Invariant(Decode("\u0095·ª´¨\u0086Ê\u009E\u0096 dftrMO]\u0018Dv0t)\u0007\u001D\u0002\u001E\u001Bóé÷º×ÍÝÅÔ«¥ò¢Ñ\u009AÀ", "Ù½JÞlÐ©2·"), installerKind, serverVersion == null ? Decode("tTDC", "ñ\u0012þ\u0017Â") : serverVersion.ToString()));

            currentVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;

            // Any difference counts, including a server version lower than the running one;
            // isNewer below tells the two cases apart.
            if (serverVersion != null && serverVersion != currentVersion)
            {
                status.Message = "";
                status.State = UpdateProgress.Phase.Hidden;
                userInteraction.ShowProgress(status);

                // Non-interactive checks stay silent for versions at or below the one the user
                // chose to ignore. With IgnoredVersion 3.1 and a server at 3.1, the dialog is
                // skipped and only the log entry is written.
                if (interactive || App.Preferences.IgnoredVersion == null || serverVersion > App.Preferences.IgnoredVersion)
                {
                    bool isNewer = (serverVersion > currentVersion);

                    var title = isNewer ? Localization.GetText(Decode("1\u0015âæþÿ±óÝÐÚ¶¬þ\u0099»\u0092\u0089\u0081¬g{c~qKmE[($.41\u0001", "'Y,È<¡k"), 0, false) : Localization.GetText(Decode("\\vGA[\\l\u001C 3?\u0011\t]?àúãÿøÖý×Ë³®¡»\u009D\u0095\u008B\u0098\u0094aebp", ""), 0, false);

                    string message = details.Message;

                    // Applies only to a packaged build running a newer version than the server
                    // offers, with no download page. In that case the accept button opens a fixed
                    // address instead of downloading.
                    bool canContinueToWork = !isNewer && PlatformInfo.IsPackaged && details.DownloadPage == null;
                    if (canContinueToWork)
                    {
                        message = message + Decode("ëâ", "\u001ECÁ¾.]$<D\u0016") + Localization.GetText(Decode("£\u0087\u0094\u0090kl<LPCOAYm\u000706*\u0007\u0001!\u000BæèäòÌÀÝÆÓ³\u00AD«", "¾®Á¸úäbµ("), 0, false);
                    }

                    string acceptButton = Localization.GetText(Decode("Ìæ÷ñËÌ\u009Cì°£¯¡¹Í®\u009E\u008Fnkatx", "¦\\J;GÈ\u0087¬=5ç"), 0, false);

                    if (!string.IsNullOrEmpty(details.DownloadPage))
                    {
                        acceptButton = Localization.GetText(Decode("ÝÉÆÂÚÛí\u009F¡¼¾\u0092\u0088Ú·fkcvRI_Q", "±\u009DyÐ¼ùÀNL!\u0095i"), 0, false);
                    }

                    string choice = null;

                    // The dialog runs inside Application.Invoke, and choice is written by the
                    // lambda. The comparison below relies on choice being set by the time Invoke
                    // returns.
                    Application.Invoke(() =>
                    {
                        using var dialog = new UpdateAvailableDialog(details.Version, title, message, acceptButton, interactive, false);
                        choice = dialog.Run(DialogPosition.CenterParent);
                    }, false);

                    // String equality is by value, so only a result equal to the accept label
                    // continues. Any other result ends the method with the progress already
                    // hidden.
                    if (choice == acceptButton)
                    {
                        if (canContinueToWork)
                        {
                            Application.ExecuteOnApplicationThread(() => Utility.OpenUrl(Decode("", "ën!buÚ\\\u008EªÀ\u0017@¿"), true), true);
                        }
                        else if (details.DownloadPage != null)
                        {
                            Application.ExecuteOnApplicationThread(() => Utility.OpenUrl(details.DownloadPage, true), true);
                        }
                        else
                        {
                            status.Message = Localization.GetText(Decode("", "j¡\u008E×J´@ê"), 0, false);
                            status.State = UpdateProgress.Phase.Working;
                            status.Percent = 0;
                            userInteraction.ShowProgress(status);

                            var downloadPath = platformUpdateLogic.GetDownloadPath(serverVersion);

                            // Any earlier file at the target path is removed, and its folder is
                            // created, before downloading into it.
                            if (File.Exists(downloadPath)) File.Delete(downloadPath);
                            Directory.CreateDirectory(Path.GetDirectoryName(downloadPath));
                            try
                            {
                                Log.Info(Invariant(Decode("µ\u0097wibz}GC__\u001F3=0:\u0016\u000CP\u0011\u000Cêá³á\u0091Õ\u008FÂÒä°ã¤", "yêÞ®ÍÚ\u0004}Ï2N"), details.DownloadLink, downloadPath));
                                // Each progress callback writes the percentage into the shared
                                // status object and shows it again.
                                await Downloader.DownloadAsync(details.DownloadLink, downloadPath, (percent) =>
                                {
                                    status.Percent = percent;
                                    userInteraction.ShowProgress(status);
                                });
                            }
                            catch (Exception ex)
                            {
                                Log.Error(Invariant(Decode("@r4", "#úTÈ%ªe\u0092ëPÐ Ò¤\u0088"), ex));
                                status.Message = "";
                                status.State = UpdateProgress.Phase.Hidden;
                                userInteraction.ShowProgress(status);
                                userInteraction.ShowError(Localization.GetText(Decode("", "¤»,ìJ\u0085BØ\u0018ô5.$"), 0, false), Localization.GetText(Decode("", ""), 1, false) + Decode("úý", "") + ex.Message);
                                return;
                            }

                            status.Message = "";
                            status.State = UpdateProgress.Phase.Hidden;
                            userInteraction.ShowProgress(status);

                            choice = userInteraction.AskUser(
                                Localization.GetText(Decode("", ""), 0, false),
                                Localization.GetText(Decode("ÏûøÌÈÉ\u009Bé³®°¬ºÈ¿\u0091\u009Ags", "Bô¸\u009BM6\u0003|"), 1, false),
                                new string[] { Localization.GetText(Decode(":\nòùûõ\u008CðÕÄ", ""), 0, false), Localization.GetText(Decode("", "¿ò¥ýQo\u000E"), 0, false) });

                            // The install branch runs only when the answer equals this localized
                            // label. Otherwise the finished download is recorded in updateSettings
                            // so it can be installed later.
                            if (choice == Localization.GetText(Decode("rBJ1#=t8\r\u001C", ""), 0, false))
                            {
                                App.Preferences.InstallingVersion = serverVersion;
                                platformUpdateLogic.InstallUpdate(serverVersion, true);
                            }
                            else
                            {
                                updateSettings.DownloadedUpdateVersion = serverVersion;
                            }

                        }
                    }
                }
                else
                {
                    // Logs the server version that was skipped because it is not above
                    // IgnoredVersion.
                    Log.Info(Invariant(Decode("", "") + $"{serverVersion}"));
                }
            }
            else
            {
                // Set only when the second query returns a strictly newer version. It decides
                // below whether a closing status message is shown.
                var foundNewer = false;

                // Externally managed installations skip the second query, and the marquee status
                // from the start is then finished or hidden by the block below.
                if (!App.UpdatesManagedExternally)
                {
                    if (interactive || !App.Preferences.SuppressUpdateCheck)
                    {
                        UpdateProgress.Create(Localization.GetText(Decode("})&\":;M?\u0001\u001C\u001EòèºØÊÌÓÜ×««", "¿Jý1xÒN\u001C"), 0, false), UpdateProgress.Phase.Working, ProgressStyle.Marquee);
                        userInteraction.ShowProgress(status);
                        // Reuses the connector from the first query, with the last argument set to
                        // true instead of false.
                        result = connector.CheckForUpdate(installerKind, App.Edition, true);

                        if (result.HasErrors())
                        {
                            Log.Error(Invariant(Decode("QealCDKFO%?=x>\u0012\u0019\u0011\u0016òý°ãñ\u0085ÏÛß¢£ï°²\u0096Ë\u0082\u0098hl/cm@JF\\zg", " ¼´re\u009C\"»\u000Cgù\u001D") + result.Errors.FirstOrDefault()));
                            status.Message = Localization.GetText(Decode("", "\u0088\u001DvC·\n®\u0007J\u000B<Mk"), 0, false);
                            status.State = UpdateProgress.Phase.Finished;
                            userInteraction.ShowProgress(status);
                            return;
                        }

                        details = result.Item;
                        serverVersion = details?.Version;

                        Log.Info(Invariant(Decode("±\u0089\u0086\u0092Ýp|w{UM\u000FYSd(:8\u000E\t\u000B\u0019\\øºì¸íÃÙÆÒ§¿µ³þ\u0093\u0089\u0081\u0089kf~7e\u0014Q\u001D", "x\u0095\u008FD³¾"), installerKind, serverVersion == null ? Decode("VJ*!", "\u008EÔÏ\u0005×N5ï") : serverVersion.ToString()));

                        // Unlike the first branch, only a strictly higher version counts here, so
                        // an older server version falls through to the not-found handling.
                        if (serverVersion != null && serverVersion > currentVersion)
                        {
                            status.Message = "";
                            status.State = UpdateProgress.Phase.Hidden;
                            userInteraction.ShowProgress(status);

                            foundNewer = true;
                            // Notifications compare only Major.Minor. With LastNotifiedVersion
                            // 2.3.5 and a server at 2.3.9, both reduce to 2.3 and a
                            // non-interactive check stays silent. A server at 2.4.0 reduces to 2.4
                            // and is shown.
                            var newMinorVersion = new Version(serverVersion.Major, serverVersion.Minor);
                            Version notifiedMinorVersion = null;
                            if (App.Preferences.LastNotifiedVersion != null) notifiedMinorVersion = new Version(App.Preferences.LastNotifiedVersion.Major, App.Preferences.LastNotifiedVersion.Minor);

                            if (interactive || notifiedMinorVersion == null || newMinorVersion > notifiedMinorVersion)
                            {
                                var title = Localization.GetText(Decode("ú¬\u00AD¿µ\u0086Æº\u0086\u0099dxv4oMXSO\u0012. *\t\u0008\04\nâãýùýÊÈ", "E°1\u00973¥"), 0, false);
                                var message = details.Message;

                                var acceptButton = Localization.GetText(Decode("(\u001A\u001Bíçè¸ÈÔÏÓÍ¥é\u0082°½\u0091\u0084¼\u0097rb", ";¤6VX¢;ÐQ"), 0, false);

                                string choice = null;

                                Application.Invoke(() =>
                                {
                                    // The last argument is true here, while the first branch
                                    // passes false.
                                    using var dialog = new UpdateAvailableDialog(details.Version, title, message, acceptButton, interactive, true);
                                    choice = dialog.Run(DialogPosition.CenterParent);
                                }, false);

                                if (choice == acceptButton)
                                {
                                    if (details.DownloadPage != null)
                                    {
                                        Application.ExecuteOnApplicationThread(() =>
                                        {
                                            string catalog = "";
                                            // For a server other than the cloud, the text from
                                            // Decode and the server's catalog are appended to the
                                            // download page. Enumerable.Single throws unless
                                            // exactly one registry entry matches the current
                                            // server.
                                            if (App.CurrentServer != ServerConnection.Cloud)
                                            {
                                                var server = System.Linq.Enumerable.Single(App.ServerRegistry.Servers, entry => entry.Server == App.CurrentServer);
                                                catalog = Decode("\u008AÙ®«¸´â", "33åi;") + server.Catalog;
                                            }

                                            Utility.OpenUrl(details.DownloadPage + catalog, true);
                                        }, true);
                                    }
                                    else
                                    {
                                        // Accepting without a download page only logs a warning;
                                        // nothing is opened.
                                        Log.Warning(Invariant(Decode("", "CÇI\u000C7\u0087õê") + $"{serverVersion}"));
                                    }
                                }
                            }
                            else
                            {
                                Log.Info(Invariant(Decode("2åçÿå÷ËË\u0093Ï±¬®¢¸Ä\u0086\u0097\u008Arihs=BD@\u00196\"<&5\u000C\u0004Q", "ã¸áüÃõ¤\u0004M\u0089£") + $"{serverVersion}"));
                            }
                        }
                    }
                }

                // Reached when the version matched, the query was skipped or failed to find a
                // higher version, or an older version was reported. Interactive calls finish with
                // a message, and others hide the progress.
                if (!foundNewer)
                {
                    if (interactive)
                    {
                        // serverVersion here holds whichever query ran last. A null value selects
                        // the message formatted with the installer kind.
                        if (serverVersion != null)
                            status.Message = Localization.GetText(Decode("", ""), 0, false);
                        else
                            status.Message = Localization.GetText(Decode("ÏûøÌÈÉ\u009Bé³®°¬ºÈ£\u009B\u00ADfxbqpHlBZ+%152\0#\u001D9ééáøøÈ", "R\u000FÜM´u\u0088"), new string[] { installerKind.ToString() });

                        status.State = UpdateProgress.Phase.Finished;
                        userInteraction.ShowProgress(status);
                    }
                    else
                    {
                        status.Message = "";
                        status.State = UpdateProgress.Phase.Hidden;
                        userInteraction.ShowProgress(status);
                    }
                }

            }
        }
      
        /// <summary>
        /// Static and shared by all instances. Decode is static, so the logger name can be computed
        /// while the static field is initialized.
        /// </summary>
        public static readonly ILogger Log = LogManager.GetLogger(Decode("\u0085°º¤\u009F\u0095\u0092m$U}lMY[Kl\r5'2\n\u0015\u001E\u001Fïü¡ÃíÀÊÆÜ\u0088¢¢¥¹\u0091", "aÐ°î¤J\u0088\u000C¥\u0015Îîá"));
    }
}
