/*
 * Checks for application updates, either once at startup or whenever the user asks, on a
 * background task. It queries the update server, either through a newly created connector on
 * direct connections or through the client's current connector otherwise. It then compares the
 * advertised version with the entry assembly's version and walks the user through dialogs. From
 * there it either opens a web page, or downloads the package, installs it or records it for later.
 * When the main query finds nothing different, non-preview builds query an alternate channel and
 * notify at most once per major.minor release unless asked explicitly. One status object per query
 * is mutated and re-sent to the user interface as the check progresses, and persisted flags in
 * AppState.Settings and the injected settings decide what is shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Sys.Updates;
using WelreLio.Client;
using WelreLio.Client.Connectors;
using WelreLio.Client.Connections;
using WelreLio.Core;
using WelreLio.Core.Results;
using WelreLio.Core.Updates;



namespace WelreLio.Desktop.Updates
{
    public class UpdateChecker
    {
      

        /// <summary>
        /// The logger name is produced by Unscramble during type initialisation, so that helper
        /// runs before any instance exists.
        /// </summary>
        public static readonly ILogger Log = LogManager.GetLogger
            (Unscramble("m(\"\u000C'=\n\u0004_<\u001AõæàôÒ\u0087ôÒÎ©£ª·\u0084\u0086\u009BØ¨uhrnD`JZM!9", "#E\u0011¿¦\u0099"));

        /// <summary>
        /// Used whenever settings.UpdateServer does not parse as a Server value.
        /// </summary>
        public const Server DefaultServer = Server.API;

        readonly IPlatformUpdateLogic platformUpdateLogic;
        readonly IUpdateUserInterface userInterface;
        /// <summary>
        /// Supplies UpdateServer and receives LastUpdateCheck and DownloadedUpdate, while the other
        /// update flags are read from AppState.Settings.
        /// </summary>
        readonly UpdateSettings settings;
        /// <summary>
        /// Only used for non-direct connections; connectorFactory is only used for direct ones.
        /// </summary>
        readonly IClientLogic clientLogic;
        readonly IServerLogicConnectorFactory connectorFactory;

        /// <summary>
        /// Incremented once a check gets past the pending-download branch; CheckOnStartup refuses
        /// to start another automatic check once it is non-zero.
        /// </summary>
        int checkCount;

        /// <summary>
        /// Static, so setting it stops checks on every instance; both entry points honour it.
        /// </summary>
        public static bool IsDisabled { get; set; }

        public UpdateChecker(IPlatformUpdateLogic platformUpdateLogic, IUpdateUserInterface userInterface, UpdateSettings settings,
            IClientLogic clientLogic, IServerLogicConnectorFactory connectorFactory)
        {
            this.platformUpdateLogic = platformUpdateLogic;
            this.userInterface = userInterface;
            this.settings = settings;
            this.clientLogic = clientLogic;
            this.connectorFactory = connectorFactory;
        }

        

        /// <summary>
        /// Starts an automatic check, unless checks are disabled, a check already counted on this
        /// instance, the app state suppresses checks or the user turned off automatic checking.
        /// </summary>
        public void CheckOnStartup()
        {
            if (IsDisabled || checkCount > 0)
            {
                Log.Info(LogMessage.Format(Unscramble("", "â\u0087ßÜ½"), Array.Empty<object>()), 47);
                return;
            }
            if (!AppState.SuppressUpdateCheck && AppState.Settings.CheckForUpdatesAutomatically)
            {
                // Fire-and-forget: both the inner check task and its Task.Run wrapper are passed
                // to TaskUtil.EnableExceptionLogging, and nothing awaits them, so the caller
                // returns immediately.
                TaskUtil.EnableExceptionLogging(Task.Run(() =>
                     TaskUtil.EnableExceptionLogging
                        (CheckForUpdatesAsync(false))
                ));
            }
        }

        /// <summary>
        /// Explicit check with no checkCount or settings guard; passing true makes the check offer
        /// a pending downloaded update, ignore skipped and already-notified versions, and report an
        /// error status when nothing is found.
        /// </summary>
        public void CheckNow()
        {
            TaskUtil.EnableExceptionLogging(Task.Run(() =>
                   TaskUtil.EnableExceptionLogging(CheckForUpdatesAsync(true)))
            );
        }


        /// <summary>
        /// explicitRequest separates a user-initiated check from an automatic one and changes what
        /// gets prompted, suppressed or reported throughout.
        /// </summary>
        async Task CheckForUpdatesAsync(bool explicitRequest)
        {
            if (IsDisabled)
            {
                Log.Info(LogMessage.Format(Unscramble("", "\u0004`L)%l`\t%*") + (explicitRequest ? Unscramble("", "") : Unscramble("\u0082\u0081sskx", "À\u0090ü£QC³½§kÌ\u000B")) +
                    Unscramble("", ""), Array.Empty<object>()), 69);
                return;
            }

            // A pending downloaded update short-circuits the server query entirely; only explicit
            // requests offer to install it, automatic checks return silently.
            if (AppState.Settings.DownloadedUpdate != null)
            {
                if (explicitRequest)
                {
                    var olderThanDate = AppState.Settings.DownloadedUpdate;
                    if (userInterface.AskUser
                            (Localization.GetText(Unscramble("", ""), 0),
                                Localization.GetText(Unscramble("ÛÏÌØÔ¥ç\u0085§º\u0084\u0098\u0096ÔPlqsg", "\u000CE\u007FÎ\u0010@M÷3·ê¦?m"), 1),
                                new[] {
                                    Localization.GetText(Unscramble("OaoVF^\u0019g ?", "rabbit\r"), 0),
                                    Localization.GetText(Unscramble("", "Bx%õ0ËL"), 0)
                                }
                            ) == Localization.GetText(Unscramble("", "Ö\u0092(À\u0094"), 0))
                    {
                        // Cleared before installing so the same package is not offered again, and
                        // recorded as InstallingUpdate before the platform install is started.
                        AppState.Settings.DownloadedUpdate = null;
                        AppState.Settings.InstallingUpdate = olderThanDate;
                        platformUpdateLogic.InstallUpdate(olderThanDate, true);
                    }
                }

                return;
            }

            // Counted only here, so the disabled and pending-download early returns do not block a
            // later startup check.
            checkCount++;

            var status = UpdateStatus.Create
                (Localization.GetText(Unscramble("", "Ô\u00A0é\u0016ÇÒÑ"), 0),
                    UpdateStatus.UserInstruction.Busy,
                        UpdateSeverity.Normal);

            userInterface.ShowStatus(status);

            // Enum.TryParse accepts enum names and numeric strings; a null or unrecognised setting
            // falls back to DefaultServer.
            if (!Enum.TryParse(settings.UpdateServer, out Server server))
            {
                server = DefaultServer;
            }

            Log.Info(LogMessage.Format(Unscramble("¶\u0094ahypN@\u000ESS1j$(;\u0007\u0019\u0011[íç°ôöÄÂÝß\u00ADè´æ\u00A0Ê", "Eê½\u0008\u009CÞNP"), new object[] { server }), 96);

            IServerLogicConnector connector;
            ItemResult<UpdateService.UpdateInformation> result;

            // Direct connections get a fresh connector from the factory; other connection types
            // reuse the client's connector and a different query method. The connector is kept for
            // the alternate-channel query further down.
            if (AppState.Connection == ConnectionType.Direct)
            {
                connector = connectorFactory.Create();
                result = connector.GetUpdateInformation(server, AppState.ClientId, false);
            }
            else
            {
                connector = clientLogic.GetConnector(AppState.Connection);
                result = connector.QueryUpdateInformation(server);
            }


            // On failure only the first error is logged, the user sees an error status, and
            // LastUpdateCheck is left untouched.
            if (result.HasErrors())
            {
                Log.Error(LogMessage.Format(Unscramble("¬o{zu~AXA_5+n4(\u0017\u000F\u001C\u0008\u000B¦ùû»ÁÁÕÔÕåª¼¨Á\u009D\u009F\u0092\u009Cqi):", "*Û\u000Fä\u0005ºÂ")
                    + result.Errors.FirstOrDefault(), Array.Empty<object>()), 114);
                status.Message = Localization.GetText(Unscramble("ý©¦¢º»Í¿\u0081\u009Cask;_KORSy'$8>\u0006", "There is currently no update information available"), 0);
                status.Instruction = UpdateStatus.UserInstruction.ShowError;
                userInterface.ShowStatus(status);
                return;
            }

            var info = result.Item;
            // A successful result may still carry no item, in which case latestVersion is null and
            // the else branch below handles it.
            var latestVersion = info?.Version;

            // Stamped in UTC only after a query that returned no errors.
            settings.LastUpdateCheck = DateTime.UtcNow;

            Log.Info
                (LogMessage.Format(Unscramble("dH['91{\r\u0007P\u0014\u0016äâýÿÍ\u0088Ô\u0086Àä¹·\u00AD\u0092\u008E\u008B\u0083\u0099`+d|RTGZRc1`%q", "ìGù\u0003mYó"), new object[]
             { server, latestVersion == null ? Unscramble("\u0012öæý", "¥l+?¸E£\u0083") : latestVersion.ToString() }), 129);

            var current = Assembly.GetEntryAssembly().GetName().Version;

            if (latestVersion != null
                && latestVersion != current)
            {
                // The busy status is dismissed before any dialog or log entry so it does not
                // linger.
                status.Message = "";
                status.Instruction = UpdateStatus.UserInstruction.Dismiss;
                userInterface.ShowStatus(status);
                // try to notify users of updates in all versions unless...
                if (explicitRequest
                    || AppState.Settings.SkippedVersion == null
                    || latestVersion > AppState.Settings.SkippedVersion)
                {
                    var isItUpdate = latestVersion > current;
                    var title = isItUpdate ? Localization.GetText(Unscramble("", "ÚW^AÇwÞ4Ã~\u0001h\u000C\u00821"), 0) :
                        Localization.GetText(Unscramble("", ""), 0);
                    var message = info.Message;

                    // The store page is only used for a non-upgrade on a store install that has no
                    // download page of its own.
                    var openStorePage = !isItUpdate && SystemInfo.IsStoreInstall
                                              && info.DownloadPage == null;
                    if (openStorePage)
                    {
                        message = message + Unscramble("\u0098\u0093", "") + Localization.GetText(Unscramble("½hicyz\n~B]!3+{\u0011\u0002\u0004\u0004\u0019\u0013ÓýðúÖÌâÒÏ°¥¡¿\u0085", "Cä\u00989(Â\u0017ì"), 0);
                    }

                    // Generic case
                    var downloadButton = Localization.GetText(Unscramble("j\\]/%6v\n\u0016\t\u0015\u000Fç§ÔøéËÀÜÛ¥", "g\róÅr9çè¥K\u0084 ,\u0006QÇP\u00AD"), 0);
                    // A non-empty download page replaces the generic button label with the
                    // page-specific one.
                    if (!String.IsNullOrEmpty(info.DownloadPage)) // except if there's an html version
                    {
                        downloadButton = Localization.GetText(Unscramble("^HICYZj\u001E\"=\u0001\u0013\u000B[0æëãöÒÉßÑ", "'IM\\µ"), 0);
                    }

                    string answer = null;
                    // The dialog is created and run through Application.Invoke against the main
                    // window; answer keeps null unless the dialog returned a label, and anything
                    // other than the download label leads to no action.
                    Application.Invoke(() =>
                    {
                        using (var dialog = new UpdateDialog(info.Version, title, message, downloadButton, explicitRequest, false))
                        {
                            answer = dialog.Run(DesktopApp.MainWindow);
                        }
                    }, false);
                    // Three outcomes: the store page, the server-supplied download page, or an
                    // in-app download and install.
                    if (answer == downloadButton)
                    {
                        // Clicked on the download button
                        if (openStorePage)
                        {
                            Application.ExecuteOnApplicationThread(() =>
                            {
                                WebLauncher.OpenUrl(Unscramble("\u008A\u009D\u0084\u0087\u008D<\";lU^\u001ECV .!;\u0008\u0006A\u0015\u0012é¤âëÏÃÛÖÈ°å¥°º\u0084\u009F\u0095\u0092m%dh{GYQ\u00166;?\"<\t\t\0\u0012îçûÿóÃ", "ÔC\u0088Bæ¹Ï¿\u0015"), true);
                            }, true);
                        }
                        else if (info.DownloadPage != null)
                        {
                            Application.ExecuteOnApplicationThread(() => WebLauncher.OpenUrl(info.DownloadPage, true), true);
                        }
                        else
                        {
                            // Status switches back to busy with progress reset to 0 before the
                            // download begins.
                            status.Message = Localization.GetText(Unscramble("íÙÖÒª«ý\u008F\u0091\u008C\u008E\u0082\u0098+H|mOD@WY-%5", "O¯fD\u0090e\u0007e"), 0);
                            status.Instruction = UpdateStatus.UserInstruction.Busy;
                            status.Progress = 0;
                            userInterface.ShowStatus(status);

                            // Any existing file at the version's download path is deleted so the
                            // download starts from scratch; CreateDirectory does nothing when the
                            // folder already exists.
                            var local = platformUpdateLogic.GetDownloadPath(latestVersion);
                            if (File.Exists(local))
                            {
                                File.Delete(local);
                            }
                            Directory.CreateDirectory(Path.GetDirectoryName(local));
                            try
                            {
                                Log.Info(LogMessage.Format(Unscramble("", "ò\u009AW½¤5Íc¡"),
                                    new object[] { info.DownloadLink, local }), 183);
                                // The progress callback mutates the shared status object and
                                // re-sends it on each report.
                                await FileDownloader.DownloadAsync(info.DownloadLink, local, (progress) =>
                                {
                                    status.Progress = progress;
                                    userInterface.ShowStatus(status);
                                });
                            }
                            catch (Exception ex)
                            {
                                Log.Error(LogMessage.Format(Unscramble("\u0014F\0", "Download failed: "), new object[] { ex }), 189);
                                status.Message = "";
                                status.Instruction = UpdateStatus.UserInstruction.Dismiss;
                                userInterface.ShowStatus(status);
                                userInterface.ShowError(Localization.GetText(Unscramble("ÉýúÎÆ×\u0099ëµ¨²®\u0084Æ«\u0099\u008Ak`|{EnN_Q!/", ""), 0),
                                    Localization.GetText(Unscramble("¹lm\u007FuF\u0006zFY%?7w$\u0008\u0019\u001B\u0010ìëõÞþÏÁÑß", "·\u00AD°çæo5Ø"), 1) +
                                    Unscramble("ÉÀ", "") + ex.Message);
                                return;
                            }

                            status.Message = "";
                            status.Instruction = UpdateStatus.UserInstruction.Dismiss;
                            userInterface.ShowStatus(status);

                            // Second prompt after a successful download; accepting records
                            // InstallingUpdate and starts the install, declining stores the
                            // version in settings.DownloadedUpdate instead.
                            answer = userInterface.AskUser
                                (Localization.GetText(Unscramble("", ""), 0),
                                    Localization.GetText(Unscramble("ËÿüÈÄÕ\u0097\u0095·ª´¨\u0086Ä£\u009Dacw", "\u008DÏÁpÜA"), 1),
                                    new[] {
                                        Localization.GetText(Unscramble("wI7>>6q?\u0008\u0007", "RûymÛ\\!"), 0),
                                        Localization.GetText(Unscramble("BrzasM\u0004\u007FW", "\u00190w?é{ôê"), 0)
                                    });
                            if (answer == Localization.GetText(Unscramble("ÖîÖÝßÙ\u0090\u009C©\u00A0", ""), 0))
                            {
                                AppState.Settings.InstallingUpdate = latestVersion;
                                platformUpdateLogic.InstallUpdate(latestVersion, true);
                            }
                            else
                            {
                                settings.DownloadedUpdate = latestVersion;
                            }
                        }
                    }
                }
                else
                {
                    // Reached only on automatic checks where the latest version is not above the
                    // skipped one.
                    Log.Info(LogMessage.Format(Unscramble("[~NH\\\\R$j$(;\u0007\u0019\u0011[ïìãäÿÂÉ\u0093Ü®ºï\u00A0¸\u0096\u0098\u009B\u0096o(", "\u008A9oÞ\u007Fng")
                        + latestVersion, Array.Empty<object>()), 213);
                }
            }
            else
            {
                // Reached when the main query returned no version or exactly the current one;
                // askedForUpdate records whether the alternate-channel dialog was shown.
                bool askedForUpdate = false;

                // Preview builds never query the alternate channel; automatic checks also respect
                // SkipAlternateChannel.
                if (!AppState.IsPreviewBuild)
                {
                    if (explicitRequest || !AppState.Settings.SkipAlternateChannel)
                    {
                        // A new status object replaces the earlier one, so later updates go to
                        // this one.
                        status = UpdateStatus.Create
                                (Localization.GetText(Unscramble("", "aT,êí,\u0089"), 0),
                                    UpdateStatus.UserInstruction.Busy,
                                        UpdateSeverity.Normal);
                        userInterface.ShowStatus(status);
                        // Reuses the connector chosen above, but always calls GetUpdateInformation
                        // with true, whatever the connection type.
                        result = connector.GetUpdateInformation(server, AppState.ClientId, true);
                        // Alternate-channel errors show an error status even on automatic checks,
                        // then stop.
                        if (result.HasErrors())
                        {
                            Log.Error(LogMessage.Format(Unscramble("", "") + result.Errors.FirstOrDefault(), Array.Empty<object>()), 233);
                            status.Message = Localization.GetText(Unscramble("", ""), 0);
                            status.Instruction = UpdateStatus.UserInstruction.ShowError;
                            userInterface.ShowStatus(status);
                            return;
                        }
                        // Overwrites info and latestVersion, so the closing messages below
                        // describe the alternate-channel result whenever it was queried.
                        info = result.Item;
                        latestVersion = info?.Version;

                        Log.Info(LogMessage.Format(Unscramble("\u00A0\u0096\u0097b-akFHDR\u001E*\"s9\t\t\u0001\u0018\u0018è«é©Ý\u0087ÜÐÈ±£´®º\u0082Í\u0082\u009Eqyxwq\u0006V\u0005Fl", "5\u0082MëÝ¨s9"), new object[]
                            { server, latestVersion == null ? Unscramble("úîÎÅ", "E÷¸\u009EÄ6i¥¹=") : latestVersion.ToString() }), 245);
                        // Unlike the main channel, only a strictly newer version triggers a
                        // prompt.
                        if (latestVersion != null && latestVersion > current)
                        {
                            status.Message = "";
                            status.Instruction = UpdateStatus.UserInstruction.Dismiss;
                            userInterface.ShowStatus(status);
                            askedForUpdate = true;

                            // Notification is throttled by major.minor only: with
                            // LastNotifiedVersion 3.1.5, a latest of 3.1.7 maps to 3.1 and is only
                            // logged, while 3.2.0 maps to 3.2 and is shown.
                            var latestMinor = new Version(latestVersion.Major, latestVersion.Minor);
                            Version notifiedMinor = null;

                            if (AppState.Settings.LastNotifiedVersion != null)
                            { 
                                notifiedMinor = new Version(AppState.Settings.LastNotifiedVersion.Major, AppState.Settings.LastNotifiedVersion.Minor);
                            }

                            // try to notify users of updates in all versions unless...
                            if (explicitRequest
                                || notifiedMinor == null
                                || latestMinor > notifiedMinor)
                            {
                                var title = Localization.GetText(Unscramble("\u009B\u008F\u008C\u0098\u0094d$Dh{GYQ\u0015\u000C,'2,3\t\u0001\tèçá×ëÅÂÞØ¢««", "-446.&34!9H*ůOP@@VR:;/s.;1"), 0);
                                var message = info.Message;

                                var downloadButton = Localization.GetText(Unscramble("NxysIJ\u001An2-1#;K \u0016\u001BóæÂùïÁ", "\u008D{&Ú¶\u0008$<"), 0);


                                string answer = null;
                                Application.Invoke(() =>
                                {
                                    // Same dialog as the main channel, but with the final flag set
                                    // to true.
                                    using (var dialog = new UpdateDialog(info.Version, title, message,
                                        downloadButton, explicitRequest, true))
                                    {
                                        answer = dialog.Run(DesktopApp.MainWindow);
                                    }
                                }, false);
                                if (answer == downloadButton)
                                {
                                    // Clicked on the download button
                                    if (info.DownloadPage != null)
                                    {
                                        // Runs on the application thread; for non-direct
                                        // connections Single picks the one available connection of
                                        // the current kind, and it throws if none or several
                                        // match.
                                        Application.ExecuteOnApplicationThread(() =>
                                        {
                                            var suffix = "";
                                            if (AppState.Connection != ConnectionType.Direct)
                                            {
                                                var connection =
                                                    AppState.Connections.Available.Single(candidate =>
                                                        candidate.Kind == AppState.Connection);
                                                suffix = Unscramble("\u0015TU^/!i", "À\u00AD¶\u0005ì\u008AA") + connection.Name;
                                            }

                                            WebLauncher.OpenUrl(info.DownloadPage + suffix, true);
                                        }, true);
                                    }
                                    else
                                    {
                                        // Without a download page the alternate-channel answer
                                        // only produces a warning; nothing is downloaded.
                                        Log.Warn(LogMessage.Format(Unscramble("ÌàáóÈÄÓÝ\u0090¦©°ü\u0094\u008B\u0082Ønrby<EEC\u0018O'$0{\u0017\u0019\u0014\u0016\nà¬çõ\u0081", "")
                                            + latestVersion, Array.Empty<object>()), 282);
                                    }
                                }
                            }
                            else
                            {
                                // Automatic check whose major.minor was already notified.
                                Log.Info(LogMessage.Format(Unscramble("Âõ÷ÏÕÇÛÛã¿¡¼¾\u0092\u0088Ô\u0096fybyxC\rRT0i&2,\u0016\u0005\u001C\u0014¡", ",î\u0016Zµ")
                                    + latestVersion, Array.Empty<object>()), 287);
                            }
                        }
                    }
                }

                // No dialog was shown: explicit checks report the outcome as an error-style
                // status, and automatic checks dismiss it silently.
                if (!askedForUpdate)
                {
                    if (explicitRequest)
                    {
                        // A non-null latestVersion here means the server answered with the current
                        // version, or an alternate version that was not newer; null selects the
                        // message formatted with the server name.
                        if (latestVersion != null)
                        {
                            status.Message = Localization.GetText(Unscramble("", "*}#j@\u008Eó\u0018WW"), 0);
                        }
                        else
                        {
                            status.Message = Localization.GetText(Unscramble("òÔ¥§½¾Î²\u009E\u0091\u009Dpn<WOqKGO*%?\u0019)\u0007\u0004\u0018\u001AàåõØðæÄÒÔ¯\u00AD£", "_ê\u001DO|\u00ADÄ\u00047Þ\u001FÓ{©á\u0010#"), new[] { server.ToString() });
                        }
                        status.Instruction = UpdateStatus.UserInstruction.ShowError;
                        userInterface.ShowStatus(status);
                    }
                    else
                    {
                        status.Message = "";
                        status.Instruction = UpdateStatus.UserInstruction.Dismiss;
                        userInterface.ShowStatus(status);
                    }
                }
            }


        }


        /// <summary>
        /// Reverses the text with XOR and needs at least four key characters. The seed is the sum
        /// of key[0..3] truncated to a char, and character i is XORed with (seed + 7i) % 255,
        /// because % binds tighter than ^. With key "abcd" the seed is 97+98+99+100 = 394, giving
        /// masks 394 % 255 = 139 for i = 0 and 401 % 255 = 146 for i = 1. Since XOR undoes itself,
        /// applying it twice with one key returns the input.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
