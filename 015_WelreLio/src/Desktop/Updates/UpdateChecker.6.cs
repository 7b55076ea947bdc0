/*
 * Checks for a newer client build on startup or when the user asks, and walks the user through
 * notifications, an update dialog, and the download and install. Both public entry points start
 * CheckForUpdatesAsync on a thread-pool task with exception logging. The check first honours the
 * static disable flag and any version already downloaded but not yet installed. It then asks
 * either a locally created connector or the current server's connector for the latest version on
 * the configured channel. A reported version that differs from the running entry assembly leads to
 * opening a store page or a download page, or to downloading the installer and installing it now
 * or keeping it pending; otherwise, unless the app is standalone, the server's own version is
 * checked and can lead to its download page.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Connectors;
using WelreLio.Client.Servers;
using WelreLio.Common;
using WelreLio.Common.Results;
using WelreLio.Common.Updates;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Updates
{
    public class UpdateChecker
    {
        /// <summary>
        /// Used whenever the UpdateChannel setting cannot be parsed into a ReleaseChannel.
        /// </summary>
        public const ReleaseChannel DefaultChannel = ReleaseChannel.Stable;
        private readonly IPlatformUpdateLogic platformUpdateLogic;
        private readonly INotificationCenter notifications;
        private readonly AppSettings settings;
        private readonly IClientLogic clientLogic;
        private readonly IServerLogicConnectorFactory connectorFactory;
        /// <summary>
        /// Raised only by checks that get past the disabled and pending-version gates in
        /// CheckForUpdatesAsync. A non-zero value makes the startup check a no-op, so a manual
        /// check run earlier on this instance suppresses it.
        /// </summary>
        private int checkCount = 0;

        /// <summary>
        /// Static, so one setting affects every UpdateChecker instance; it is read both here at
        /// startup and again inside CheckForUpdatesAsync.
        /// </summary>
        public static bool IsUpdateCheckDisabled { get; set; }

        public UpdateChecker(
            IPlatformUpdateLogic platformUpdateLogic,
            INotificationCenter notifications,
            AppSettings settings,
            IClientLogic clientLogic,
            IServerLogicConnectorFactory connectorFactory
        )
        {
            this.platformUpdateLogic = platformUpdateLogic;
            this.notifications = notifications;
            this.settings = settings;
            this.clientLogic = clientLogic;
            this.connectorFactory = connectorFactory;
        }

        public void CheckForUpdatesOnStartUp()
        {
            // Logs and returns when checks are disabled or when this instance has already run a
            // check, so the startup check runs at most once per instance.
            if (IsUpdateCheckDisabled || checkCount > 0)
            {
                Log.Info(LogMessage.Format(DecodeString("j+.>%5\r\rQ\u0019\nòâùúÖÀÓ\u0097Ëµ¨²®\u0084È\u008C\u009E\u0098fg=", ""), new object[0]));
                return;
            }
            // Portable installs and users who turned off startup checks get no automatic check at
            // all.
            if (!AppState.IsPortable && AppState.Settings.CheckForUpdatesOnStartup)
            {
                // The connector calls inside CheckForUpdatesAsync are synchronous and run before
                // its first await, so Task.Run keeps them off the calling thread. The outer task
                // finishes as soon as the inner task is started, which is why the inner task gets
                // its own exception logging.
                TaskHelper.EnableExceptionLogging(Task.Run(() => {
                    TaskHelper.EnableExceptionLogging(CheckForUpdatesAsync(false));
                }));
            }
        }

        /// <summary>
        /// Unlike the startup path, this ignores checkCount and passes userInitiated as true, which
        /// bypasses the ignored-version and ignore-server-updates rules further down.
        /// </summary>
        public void CheckForUpdatesManually()
        {
            TaskHelper.EnableExceptionLogging(Task.Run(() => {
                TaskHelper.EnableExceptionLogging(CheckForUpdatesAsync(true));
            }));
        }

        /// <summary>
        /// Each character is XORed with (b + i * 7) % 255, where b is the sum of the first four key
        /// characters and i is the character's position. Because XOR undoes itself, running the
        /// output through again with the same key gives back the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char b = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] bs = encoded.ToCharArray();
            for (int i = 0; i < bs.Length; i++)
            {
                // Example: if b is 100, the character at index 2 is XORed with (100 + 14) % 255 =
                // 114, and the one at index 30 is XORed with (100 + 210) % 255 = 55.
                bs[i] = (char) (bs[i] ^ ((b + i * 7) % 255));
            }
            return new string(bs);
        }

        /// <summary>
        /// Checks For Updates. Needs To run in a Background Thread.
        /// </summary>
        private async Task CheckForUpdatesAsync(
            bool userInitiated)
        {
            // Checked again here because the manual entry point reaches this method without
            // passing through the startup gate.
            if (IsUpdateCheckDisabled)
            {
                Log.Info(LogMessage.Format(DecodeString("ÇòòÌØØÖØæ", "L×H\"¥") + (userInitiated ? DecodeString("îÝØÆÜ\u00AD", "krá\u001EU¬Ó") : DecodeString("îÝØÆÜ\u00AD", "Uã¸«ä,\u0002×")) + DecodeString("k;7\t\u0013\u0007\u0014\u0008æî±êú×ØÑÈ¶é¶¸¬Å\u0099\u0083\u009Ec}u9", ""), new object[0]));
                return;
            }
            // A pending version is one that was already downloaded when the user chose not to
            // install it right away. Automatic checks then return quietly, while a manual check
            // only offers to install that version and does not query for a newer one.
            if (AppState.Settings.PendingUpdateVersion != null)
            {
                if (userInitiated)
                {
                    Version pendingVersion = AppState.Settings.PendingUpdateVersion;
                    // Ask returns the text of the chosen button, so the answer is matched by
                    // comparing it with the same localized text.
                    if (notifications.Ask(Localization.GetText(DecodeString("{/,84\u0005G%\u0007\u001Aäøö´óÍÎÒÄ", ""), 0, false), Localization.GetText(DecodeString("", "y\u009DQª"), 1, false), new string[] { Localization.GetText(DecodeString("", "Kø\u0096b:¡ÆëEÐ"), 0, false), Localization.GetText(DecodeString("\u000B%#*\n\u0002]4î", "Òi\u0014ø%[D*"), 0, false) }) == Localization.GetText(DecodeString("c][BR*e\u000B<\u0013", "éBj\u008AÈ{åUk§»0r0½"), 0, false))
                    {
                        // The pending marker is cleared and InstallingVersion is recorded before
                        // InstallUpdate is called, so the same version is not offered again as
                        // pending.
                        AppState.Settings.PendingUpdateVersion = null;
                        AppState.Settings.InstallingVersion = pendingVersion;
                        platformUpdateLogic.InstallUpdate(pendingVersion, true);
                    }
                }
                return;
            }
            // Counted here, after both early returns, so a disabled check or one that only dealt
            // with a pending version does not block the startup check.
            checkCount++;
            // This one notification object is reused for the rest of the client check; its Text
            // and Type are changed and it is shown again at each stage.
            Notification notification = Notification.Create(Localization.GetText(DecodeString("ÁåòöÎÏ\u0081ãÍ\u00A0ª¦¼Î¤\u0086\u0090\u009Fob|~", "L±\u001Bl½ê"), 0, false), Notification.NotificationType.Progress, NotificationArea.StatusBar);
            notifications.Show(notification);
            ReleaseChannel channel;
            // A missing or unparsable channel setting falls back to DefaultChannel instead of
            // aborting the check.
            if (!Enum.TryParse<ReleaseChannel>(settings.UpdateChannel, out channel))
            {
                channel = DefaultChannel;
            }
            Log.Info(LogMessage.Format(DecodeString("", ""), new object[] { channel }));
            IServerLogicConnector connector;
            Result<UpdateResponse.VersionInfo> result;
            // With the local server, a fresh connector from the factory is asked via
            // CheckForUpdate with the flag false. With a remote server, that server's connector is
            // asked via CheckForClientUpdate. The connector is kept for the server-version check
            // further down.
            if (AppState.CurrentServerId == ServerDescriptor.LocalServerId)
            {
                connector = connectorFactory.Create();
                result = connector.CheckForUpdate(channel, AppState.Platform, false);
            } else
            {
                connector = clientLogic.GetServerConnector(AppState.CurrentServerId);
                result = connector.CheckForClientUpdate(channel);
            }
            // Only the first error is logged. The status notification turns into a critical error
            // and the check ends without recording LastUpdateCheck.
            if (result.HasErrors())
            {
                Log.Error(LogMessage.Format(DecodeString("1\u0005\u0001\u000CãäëæïÅßÝ\u0098Þ²¹±¶\u0092\u009DÐ\u0083\u0091&n|~AB\u0010QQ7l&*\u0005\t\u001B\u0013G¤", "") + result.Errors.FirstOrDefault(), new object[0]));
                notification.Text = Localization.GetText(DecodeString("÷Ó\u00A0¤\u00A0±ó±\u009B\u0096\u0098um!UuAHY\u007F!.\"08", "\u00AD\u0010i\u008C×ª^K"), 0, false);
                notification.Type = Notification.NotificationType.CriticalError;
                notifications.Show(notification);
                return;
            }
            UpdateResponse.VersionInfo updateInfo = result.Item;
            // A null Item leaves version null, which sends the flow to the branch where no client
            // update is found.
            Version version = updateInfo?.Version;
            // Recorded in UTC and only after the server answered without errors.
            settings.LastUpdateCheck = DateTime.UtcNow;
            Log.Info(LogMessage.Format(DecodeString("", "ªÝý$\u0096°î÷x\u00104"), new object[] { channel, version == null ? DecodeString("", "j°\u009C5¨Àí\u000B") : version.ToString() }));
            Version entryAssemblyVersion = Assembly.GetEntryAssembly().GetName().Version;
            // This uses inequality and not greater-than, so a reported version older than the
            // running one also counts. For example, running 2.1 with 2.0 reported gives isNewer
            // false below and the alternate title.
            if (version != null && version != entryAssemblyVersion) // Update Found!
            {
                notification.Text = DecodeString("", "ôX1 \u0005²8");
                notification.Type = Notification.NotificationType.Message;
                notifications.Show(notification);
                // Automatic checks skip a version that is not above the ignored one, while manual
                // checks always show the dialog.
                if (userInitiated || AppState.Settings.IgnoredVersion == null || version > AppState.Settings.IgnoredVersion)
                {
                    bool isNewer = version > entryAssemblyVersion;
                    string title = isNewer ? Localization.GetText(DecodeString("È»«ªÑÏ\u0081³õôïíç", "ÈºHKO÷{à\u0005Ej\u001A¦"), 0, false) : Localization.GetText(DecodeString("\u007F+(<89K9\u0003\u001Eàüê¸ØÅÙÞÐ¥µ\u0098°®\u0090\u0083\u009E\u0096Aqo|pBH]]", "\u0088¹*Î\u0016ñ"), 0, false);
                    string message = updateInfo.Message;
                    // The store page is used only for a version that is not newer, in a store
                    // build, with no download page reported.
                    bool openStorePage = !isNewer
                        && PlatformInfo.IsStoreBuild
                        && updateInfo.DownloadPage == null;
                    if (openStorePage)
                    {
                        message += DecodeString("4O", "O\u009CZ÷QgT¢") + Localization.GetText(DecodeString(";ïìøôÅ\u0087åÇÚ¤¸¶ô¬\u0089\u0081\u0083\u009CiYc~@\\JdX5>;+\u0005\u0003", "\u0015r¡V.N$/\n"), 0, false);
                    }
                    string downloadButtonText = Localization.GetText(DecodeString("¸mj~vG\t{EX\">4v\u001B\t\u001A\u001A\u0017íèô", "9Ç´G\u0084Î"), 0, false);
                    // A non-empty download page changes the button label; the click handling below
                    // tells the cases apart by openStorePage and DownloadPage.
                    if (!string.IsNullOrEmpty(updateInfo.DownloadPage))
                    {
                        downloadButtonText = Localization.GetText(DecodeString("¯mgª·p", "ãˆÀI¤"), 0, false);
                    }
                    string answer = null;
                    // The dialog runs through Xwt's Invoke, and its button text is captured in
                    // answer. answer is read right after this call, so if it is still null, none
                    // of the actions below run.
                    Xwt.Application.Invoke(() => {
                        // The final false marks this as the client-update dialog; the
                        // server-version dialog below passes true.
                        using (UpdateDialog dialog = new UpdateDialog(
                            updateInfo.Version,
                            title,
                            message,
                            downloadButtonText,
                            userInitiated,
                            false
                        ))
                        {
                            answer = dialog.Run(MainWindowHolder.Window);
                        }
                    }, false);
                    // A click on the download button leads to one of three actions: opening the
                    // store page, opening the reported download page, or downloading the installer
                    // in-app.
                    if (answer == downloadButtonText)
                    {
                        if (openStorePage)
                        {
                            Application.ExecuteOnApplicationThread(() => {
                                UrlLauncher.Open(DecodeString("\u0019\u000C\u000Böþ®´\u008DÞÇÀ\u0090±¤¶¸\u0093\u0089\u0086\u0098Ófc~5QZ@RH'?!v\u0014\u000F\u000B\u0017\u000Eâãÿ·êÖÉÕÏ§ä¤¥±\u0090\u008E\u009F\u009Fqa\u007FxjLBT", "¬Û\rÛZº¼X³=\u0084Wfr"), true);
                            }, true);
                        } else if (updateInfo.DownloadPage != null)
                        {
                            Application.ExecuteOnApplicationThread(() => {
                                UrlLauncher.Open(updateInfo.DownloadPage, true);
                            }, true);
                        } else
                        {
                            // The notification is reset to a progress state at 0 so that the
                            // download callback can fill it in.
                            notification.Text = Localization.GetText(DecodeString("°\u0002\u009AÒÝÎåÚæË\u008C¡¨ÓÐÞÛºê­ÅÓ§¼ê±ÇßÐé®û", ""), 0, false);
                            notification.Type = Notification.NotificationType.Progress;
                            notification.Progress = 0;
                            notifications.Show(notification);
                            // Any file left at the installer path for this version is deleted, and
                            // its directory is created so that the download can write a fresh
                            // file.
                            string installerPath = platformUpdateLogic.GetInstallerPath(version);
                            if (File.Exists(installerPath))
                            {
                                File.Delete(installerPath);
                            }
                            Directory.CreateDirectory(Path.GetDirectoryName(installerPath));
                            // Only the download is guarded. On failure the exception is logged,
                            // the notification turns into a message, an error dialog shows the
                            // exception text, and the method returns without marking anything
                            // pending.
                            try
                            {
                                Log.Info(LogMessage.Format(DecodeString("", "ÑÏØa!"), new object[] { updateInfo.DownloadLink, installerPath }));
                                // Each progress report updates the same notification and shows it
                                // again.
                                await Downloader.DownloadFileAsync(updateInfo.DownloadLink, installerPath, progress =>
                                {
                                    notification.Progress = progress;
                                    notifications.Show(notification);
                                });
                            } catch (Exception ex)
                            {
                                Log.Error(LogMessage.Format(DecodeString("Âðº", "\u0090\u0002\u0093"), new object[] { ex }));
                                notification.Text = DecodeString("ôæñ,ê¿\u00ADÃ\u00AD³¯®£", "ÏªÖÉ«\u0081àýØ");
                                notification.Type = Notification.NotificationType.Message;
                                notifications.Show(notification);
                                notifications.ShowError(Localization.GetText(DecodeString("", "~hy\u0096¯§\u0086O"), 0, false), Localization.GetText(DecodeString("7\u0013àäàñ³ñÛÖØ´¢à\u0091³\u0094\u0084\u009D\u0097acHtuOOU", "àÌþÆâ"), 1, false) + DecodeString("ó\u000B", "¸\u0086\u00819 ÀL8*%ù)¹") + ex.Message);
                                return;
                            }
                            notification.Text = DecodeString("Ôúàß·\u0091Ó¡ïÇâë\u00A0Í¯µÓ¤¬ô\u00ADËÃÛÔÿ©âÄÐÜ£Ì«", "§ÏëÚ\u0087°îÝ");
                            notification.Type = Notification.NotificationType.Message;
                            notifications.Show(notification);
                            // The user picks between installing now and later by button text,
                            // which is matched the same way as in the pending-version prompt.
                            answer = notifications.Ask(Localization.GetText(DecodeString("", "ß,ÝÅÃ¨ñ\u0099°ß²·\u00A7ÌÄú"), 0, false), Localization.GetText(DecodeString("\u0004./93\u0004D$\u0008\u001BçùñµðÌÑÓÇ", "ý\u0083\u0084:"), 1, false), new string[] { Localization.GetText(DecodeString("=óùàôÌ\u0087éÒÍ", "~ð\u001Då¸"), 0, false), Localization.GetText(DecodeString("áßÅÌÐ¨ã\u009A´", "ÂMT?¼"), 0, false) });
                            if (answer == Localization.GetText(DecodeString("íÃÉ°¤¼÷¹\u0082\u009D", "x\u009FÈÎ"), 0, false))
                            {
                                // Installing now records InstallingVersion first. Choosing later
                                // stores the version as pending, and the next check then takes the
                                // pending-version path near the top.
                                AppState.Settings.InstallingVersion = version;
                                platformUpdateLogic.InstallUpdate(version, true);
                            } else
                            {
                                settings.PendingUpdateVersion = version;
                            }
                        }
                    }
                } else
                {
                    // Reached only by automatic checks whose version is not above the ignored one.
                    Log.Info(LogMessage.Format(DecodeString("<\u001BíåãññÁ\u008DÁË¦¨¤²þ\u0088\u0089\u0080\u0089cnu7xJ^\u0013L$:<?2\nK", "\u001AxhzE\u0008üi0pÏ?9ô") + $"{version}", new object[0]));
                }
            } else
            {
                // Reached when no version was reported or it equals the running assembly's
                // version; the server's own version may be checked next.
                bool updateFound = false;
                // Standalone apps skip the server check, so updateFound stays false and the
                // no-update notice below follows.
                if (!AppState.IsStandalone)
                {
                    // Automatic checks honour IgnoreServerUpdates, while manual checks always
                    // query the server.
                    if (userInitiated || !AppState.Settings.IgnoreServerUpdates)
                    {
                        // A new notification replaces the client-check one, which is not updated
                        // again after this point.
                        notification = Notification.Create(Localization.GetText(DecodeString("ÇãðôðÁ\u0083áË¦¨¤²ð¦\u0084\u0096\u0099i`~p", "¸yëez*ó\\9\u0093¶Â"), 0, false), Notification.NotificationType.Progress, NotificationArea.StatusBar);
                        notifications.Show(notification);
                        // The same connector is reused, and CheckForUpdate is passed true for the
                        // server version, compared with false for the local client check.
                        result = connector.CheckForUpdate(channel, AppState.Platform, true);
                        if (result.HasErrors())
                        {
                            Log.Error(LogMessage.Format(DecodeString("", "\"Õ0´Y<") + result.Errors.FirstOrDefault(), new object[0]));
                            notification.Text = Localization.GetText(DecodeString("ÒÜ×Ûä¥ÀåÆ±Ä¦¦", "ß%Øw¸"), 0, false);
                            notification.Type = Notification.NotificationType.CriticalError;
                            notifications.Show(notification);
                            return;
                        }
                        updateInfo = result.Item;
                        version = updateInfo?.Version;
                        Log.Info(LogMessage.Format(DecodeString("ÿ×Ô\u00A0ë§©\u0084\u0086\u009A\u0090Üke2zHF@[Y/j*h\"F\u001F\u0011\u000FðàõáûÁ\u008CÅß³»¦¹³Ä\u0090Ã\u0084/", "þÇÖ\u0012"), new object[] { channel, version == null ? DecodeString("û¯\u00B0\u0099xQ", "6\u00AEÑďŨ\u0011") : version.ToString() }));
                        // Unlike the client check, only a strictly newer server version counts
                        // here.
                        if (version != null && version > entryAssemblyVersion) // Update Found!
                        {
                            notification.Text = DecodeString("¾ÞÝÒë\u0081ñÞç¥³¼Á\u00915(=(93494;48;\u000C>68=ËõÑÕÖýõðëô", "WY»·ç\u0080");
                            notification.Type = Notification.NotificationType.Message;
                            notifications.Show(notification);

                            updateFound = true;

                            // Only major and minor are compared. For example, with 3.4.2 reported
                            // and 3.4.0 ignored, both become 3.4, 3.4 is not greater than 3.4, and
                            // an automatic check skips the dialog.
                            Version newVersion = new Version(version.Major, version.Minor);
                            Version ignoredVersion = null;
                            if (AppState.Settings.IgnoredServerVersion != null)
                            {
                                ignoredVersion = new Version(AppState.Settings.IgnoredServerVersion.Major, AppState.Settings.IgnoredServerVersion.Minor);
                            }
                            if (userInitiated || ignoredVersion == null || newVersion > ignoredVersion)
                            {
                                string title = Localization.GetText(DecodeString("§Í\u009C²¿Áó±ºµ³Á£µ®´£§¯Ò¤¼¨Æ±¼Ú¹¼¿¿¿Ï¬À¡Ïª¨¦Ê", "Ò&ÍéÉW\u0081Å"), 0, false);
                                string message = updateInfo.Message;
                                string downloadButtonText = Localization.GetText(DecodeString("\u0005!.:2\u0003E'\täæúð²ïÏÐÊÑ\u008B¢¦¾", ")úü (ñA]Jì8±y"), 0, false);

                                string answer = null;
                                Xwt.Application.Invoke(() => {
                                    using (UpdateDialog dialog = new UpdateDialog(
                                        updateInfo.Version,
                                        title,
                                        message,
                                        downloadButtonText,
                                        userInitiated,
                                        true
                                    ))
                                    {
                                        answer = dialog.Run(MainWindowHolder.Window);
                                    }
                                }, false);
                                if (answer == downloadButtonText)
                                {
                                    // Without a download page, accepting the dialog only logs a
                                    // warning.
                                    if (updateInfo.DownloadPage != null)
                                    {
                                        Application.ExecuteOnApplicationThread(() => {
                                            string query = "";
                                            // For a remote server, the current server's name is
                                            // appended to the download page URL. Single requires
                                            // exactly one account server with the current id;
                                            // otherwise it throws inside this callback.
                                            if (AppState.CurrentServerId != ServerDescriptor.LocalServerId)
                                            {
                                                ServerDescriptor server = AppState.Accounts.Servers.Single(s => s.Id == AppState.CurrentServerId);
                                                query = DecodeString("0spEB^\u0004", "@ä\u0088aõÜ>,æ½") + server.Name;
                                            }
                                            UrlLauncher.Open(updateInfo.DownloadPage + query, true);
                                        }, true);
                                    } else
                                    {
                                        Log.Warn(LogMessage.Format(DecodeString("", "÷ô\u0012å\u007F[ñª") + $"{version}", new object[0]));
                                    }
                                }
                            } else
                            {
                                Log.Info(LogMessage.Format(DecodeString("", "\u000B¸\u001BÙÈ\u008A\u00ADå©g\u008AÎQ\u000F") + $"{version}", new object[0]));
                            }
                        }
                    }
                }
                // Reached after a client check with no differing version, when the server check
                // was skipped, or when the server check found nothing newer.
                if (!updateFound)
                {
                    // Manual checks report the result as a critical-error notification, and the
                    // text depends on whether any version was reported. For example, a client
                    // check that returns the running version leaves version non-null and selects
                    // the first text.
                    if (userInitiated)
                    {
                        if (version != null)
                        {
                            notification.Text = Localization.GetText(DecodeString("àÂÓÕ¯\u00A0à\u0080¬\u0087\u008B\u0085\u009D.FbgyBNHqQ5957\u000E\u000C\u0014", "²'\u0012¸öÊby'\u009AVL\u0083&²"), 0, false);
                        } else
                        {
                            // This GetText overload takes the channel name as an argument for the
                            // message.
                            notification.Text = Localization.GetText(DecodeString("àæÝé÷áèñ¥\u00B0ÿè«ø÷\u00B5¶\u0081Ï¾\u0081åúëñÑ²ÀäðøûÅ¼ÏðþÏåóÎ§ãÌë¨©¬±°þ", "\u008C=>^êïÈ/^ùë"), new string[] { channel.ToString() });
                        }
                        notification.Type = Notification.NotificationType.CriticalError;
                        notifications.Show(notification);
                    } else
                    {
                        // Automatic checks end with a plain message notification instead of an
                        // error.
                        notification.Text = DecodeString("Ôúàß·\u0091Ó¡ïÇâë\u00A0Í¯µÓ¤¬ô\u00ADËÃÛØ;Ã·¿Î¶ÒÓ¨©¬²ó±»¿¿¿Ë¨½Àʪ¨à¥Ð¦²Ô߬ØÝÓ×ÝÊÀÔÜÚÖÂÖÍ¥¥ÄÊÇ§©±¯ð", "§ÏëÚ\u0087°îÝ");
                        notification.Type = Notification.NotificationType.Message;
                        notifications.Show(notification);
                    }
                }
            }
        }

        /// <summary>
        /// A static logger shared by all instances; its name comes from DecodeString when the class
        /// is initialized.
        /// </summary>
        public static readonly ILogger Log = LogManager.GetLogger(DecodeString("GrDj]WT*e\u0016<\u0013\u000C\u001A\u001A\u000C\u00ADÎôèóÉÔÙÞ¬½þ\u0082®\u0081\u008D\u0087\u009FJl|g{W", "=p!D@Ä'"));
    }
}
