/*
 * Checks for client updates, tells the user about them and, when they agree, opens a download
 * page, downloads the installer or starts the install. CheckOnStartup and CheckNow both start
 * CheckForUpdatesAsync on a thread-pool task; the automatic path can be skipped by the blocking
 * flag, the check count or developer mode. The async method first handles a pending downloaded
 * version, then asks a connector for the latest release and compares it with the entry assembly's
 * version. If that gives no differing version, it runs a second server-side query that prompts
 * only on a newer major.minor. Progress and outcome are reported through a single UpdateStatus
 * object that is changed in place and passed to the notifier again after each change.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using WelreLio.Client;
using WelreLio.Client.Connectors;
using WelreLio.Client.Products;
using WelreLio.Core;
using WelreLio.Core.Results;
using WelreLio.Core.Updates;
using WelreLio.Core.Updates.Server;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

using Xwt;

namespace WelreLio.Common.Logic
{
    public class UpdateCheckerLogic
    {
        /// <summary>
        /// Fallback used when settings.UpdatePolicy cannot be parsed into the enum. The TryParse
        /// overload used is case-sensitive and also accepts numeric strings.
        /// </summary>
        public const VersionUpdatePolicy DefaultUpdatePolicy = VersionUpdatePolicy.Custom;
        readonly IPlatformUpdateLogic platformUpdateLogic;
        readonly IUpdateNotifier updateNotifier;
        readonly UpdateSettings settings;
        readonly IClientLogic clientLogic;
        readonly IServerLogicConnectorFactory connectorFactory;
        /// <summary>
        /// Incremented only once a check goes past the pending-download stage, so later startup
        /// checks are skipped after any such check, including one started by CheckNow.
        /// </summary>
        int checkCount;

        /// <summary>
        /// Static, so one setting covers every instance. Both the startup entry point and the async
        /// check test it, which means it also stops CheckNow.
        /// </summary>
        public static bool UpdatesBlocked {
            get;
            set;
        }

        public UpdateCheckerLogic (
            IPlatformUpdateLogic platformUpdateLogic,
            IUpdateNotifier updateNotifier,
            UpdateSettings settings,
            IClientLogic clientLogic,
            IServerLogicConnectorFactory connectorFactory
            )
        {
            this.platformUpdateLogic = platformUpdateLogic;
            this.updateNotifier = updateNotifier;
            this.settings = settings;
            this.clientLogic = clientLogic;
            this.connectorFactory = connectorFactory;
        }

        /// <summary>
        /// XORs each character with a mask derived from the key and its position. Since XOR is its
        /// own inverse, running the output through again with the same key restores the input.
        /// Every log text, translation key and the fixed browser address in this class go through
        /// it.
        /// </summary>
        private static string Decrypt (string text, string key)
        {
            // Adds the first four key characters and casts the sum to char, so it wraps modulo
            // 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray ();
            for (int index = 0; index < chars.Length; index++)
            {
                // The % binds before ^, so the mask is (seed + 7 * index) mod 255 and lies between
                // 0 and 254. For example, with seed 300 and index 3 the mask is (300 + 21) % 255 =
                // 66.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string (chars);
        }

        public void CheckOnStartup ()
        {
            // A blocked flag or any earlier check makes the startup call only log and return.
            if (UpdatesBlocked || checkCount > 0)
            {
                Log.Info (LogMessage.Format (Decrypt ("", "<PuÞ\u0090 :<0")));
                return;
            }
            // Developer mode, or startup checking turned off in the environment's update settings,
            // skips the check silently.
            if (!ClientEnvironment.IsDeveloperMode && ClientEnvironment.UpdateSettings.CheckOnStartup)
            {
                // The Task.Run lambda does not await, so the outer task ends as soon as the async
                // method returns its task. The inner EnableExceptionLogging call is what covers
                // failures that happen after the first await.
                TaskLogging.EnableExceptionLogging (Task.Run (() => { TaskLogging.EnableExceptionLogging (CheckForUpdatesAsync (false)); }));
            }
        }

        public void CheckNow ()
        {
            // Same double wrapping as the startup path, but with userInitiated true and without
            // the check-count and developer-mode gates.
            TaskLogging.EnableExceptionLogging (Task.Run (() => { TaskLogging.EnableExceptionLogging (CheckForUpdatesAsync (true)); }));
        }

        async Task CheckForUpdatesAsync (bool userInitiated)
        {
            if (UpdatesBlocked)
            {
                Log.Info (LogMessage.Format (Decrypt ("eTT.:&8:D", "") + (userInitiated ? Decrypt ("", "/\u008C±\u008A¾Ä") : Decrypt ("Ô×ÆÈ¦§", "\u0084þ\u0003!´Ä~#KnD[°¯\u0086")) + Decrypt ("f$:2\u0016\0\u0011\u0003\u001Bá¬áÿÐÝÊÅÉä\u00AD½«À\u0092\u009E\u0091\u009Dpn<", "Ä¼ûÈ\u0019¼d")));
                return;
            }
            // A version that was downloaded earlier but not installed takes priority. No server
            // query is made and checkCount is left unchanged. An automatic check just returns
            // here, while a user check offers to install the downloaded version.
            if (ClientEnvironment.UpdateSettings.DownloadedVersion != null)
            {
                if (userInitiated)
                {
                    Version downloadedVersion = ClientEnvironment.UpdateSettings.DownloadedVersion;
                    // AskQuestion returns the chosen option text, and it is compared with a
                    // freshly translated option string, so both sides must use the same
                    // translation key.
                    if (updateNotifier.AskQuestion (Txt.Translate (Decrypt ("\n<=\u000F\u0005\u0016V*öéõïÇ\u0087âÒß¡µ", "êT7×ñ"), 0, false), Txt.Translate (Decrypt ("", "å%¬ÆË\u0093³"), 1, false), new string[] { Txt.Translate (Decrypt ("", "E48¯Ì\u009D¨í2%\u0097òOÊ'ó"), 0, false), Txt.Translate (Decrypt ("RbjQC]\u0014\u000F'", "+&!\u009Dõ%«£"), 0, false) }) == Txt.Translate (Decrypt ("oAO6&>y\u0007\0\u001F", "Ýô}Ü"), 0, false))
                    {
                        // DownloadedVersion is cleared and InstallingVersion recorded before the
                        // install starts, so a later check will not offer the same file again.
                        ClientEnvironment.UpdateSettings.DownloadedVersion = null;
                        ClientEnvironment.UpdateSettings.InstallingVersion = downloadedVersion;
                        platformUpdateLogic.InstallUpdate (downloadedVersion, true);
                    }
                }
                return;
            }
            checkCount++;
            // Shown as busy with indeterminate progress. The same object is reused and reported
            // again for every later state.
            UpdateStatus status = UpdateStatus.Create (Txt.Translate (Decrypt ("lFWQ+,|\u000C\u0010\u0003\u000F\u0001\u0019\u00ADÉùýüÍÄÚÜ", "Þ:¡mÓ/Ò\u0014¤#÷ß¸"), 0, false), UpdateStatus.StatusKind.Busy, ProgressMode.Indeterminate);
            updateNotifier.ReportStatus (status);

            VersionUpdatePolicy policy;
            if (!Enum.TryParse (settings.UpdatePolicy, out policy))
            {
                policy = DefaultUpdatePolicy;
            }
            Log.Info (LogMessage.Format (Decrypt ("", "!<Ú¦=» X¸íð#"), policy));

            IServerLogicConnector connector;
            Result<ReleaseInfo> result;
            // The Desktop edition asks a newly created connector with the client info. Any other
            // edition uses its own connector's product query. The connector is kept for the second
            // query further down.
            if (ClientEnvironment.Edition == ProductInfo.Desktop)
            {
                connector = connectorFactory.Create ();
                result = connector.CheckForUpdate (policy, ClientEnvironment.ClientInfo, false);
            }
            else
            {
                connector = clientLogic.GetConnector (ClientEnvironment.Edition);
                result = connector.CheckForProductUpdate (policy);
            }

            // On failure, only the first error is logged, the status turns Failed and the method
            // stops without recording a check time.
            if (result.HasFailed ())
            {
                Log.Error (LogMessage.Format (Decrypt ("\u0017'#\"=\u0006\t\0\tçýã¶üÐß×Ô°³î¡³Ã\u0089\u0099\u009Dcl.ssQ\nDH['91aB", "-pý¦Lø¹Õã\u0098Z\u008F") + result.Errors.FirstOrDefault ()));
                status.Message = Txt.Translate (Decrypt ("\\vGA[\\l\u001C 3?\u0011\t]9éíìýÛÅÂÞÜ¤", "Tö§%Ë\u001C"), 0, false);
                status.Kind = UpdateStatus.StatusKind.Failed;
                updateNotifier.ReportStatus (status);
                return;
            }

            ReleaseInfo release = result.Item;
            // A null Item means no release, so latestVersion is null. Later code dereferences
            // release only after checking latestVersion, which keeps that safe.
            Version latestVersion = release?.Version;
            // Set only after the first query succeeds. It is stored as UTC.
            settings.LastCheckTime = DateTime.UtcNow;
            Log.Info (LogMessage.Format (Decrypt ("\u0002.\u0001\r\u0007\u001F¡çá¶þÌÊÜ×¥«î®ì\u009EÊ\u0083\u009DtugpjFN\u0011NZ4>=4\u000CI\u000BF\u0003«", "\u001By\u0005½"), policy, latestVersion == null ? Decrypt ("nrby", "\ræ\u000Fü0Ä") : latestVersion.ToString ()));

            Version currentVersion = Assembly.GetEntryAssembly ().GetName ().Version;
            // Any difference counts, including a server version lower than the running one.
            // Version compares component by component and treats missing parts as lower, so a
            // server 2.1 differs from, and is lower than, 2.1.0.0.
            if (latestVersion != null && latestVersion != currentVersion)
            {
                status.Message = "";
                status.Kind = UpdateStatus.StatusKind.Idle;
                updateNotifier.ReportStatus (status);

                // Automatic checks prompt only when nothing was prompted before or the release is
                // above the last prompted version. User checks always prompt.
                if (userInitiated || ClientEnvironment.UpdateSettings.LastPromptedVersion == null || latestVersion > ClientEnvironment.UpdateSettings.LastPromptedVersion)
                {
                    // Chooses between the newer-version and different-version dialog titles.
                    bool isNewer = latestVersion > currentVersion;
                    string title = isNewer ? Txt.Translate (Decrypt ("²\u0094d`|}\u000F}_R\\0.|\u0017\u0005\u0010\u000B\u0007*æøâñðÈìÂÚ«¥±µ²\u0080", "T¥S©»´´ûõÄ"), 0, false) : Txt.Translate (Decrypt ("æÀÑÛÑ¢â\u0086ª\u0085\u0089\u009B\u0093Ó@mavHM]`X68;6\u000E&\u0018\u0014\u0015ïëóôú", ""), 0, false);
                    string message = release.Message;
                    // Only for a version that is not newer, on a package-managed platform, when
                    // the release has no download page. The message then gets an extra note, and
                    // accepting opens the fixed address below instead of downloading.
                    bool openExternalPage = !isNewer && PlatformInfo.UsesPackageManager && release.DownloadPage == null;
                    if (openExternalPage)
                    {
                        message = message + Decrypt ("jm", "\u000EµNN{") + Txt.Translate (Decrypt ("", "Ó\u001EØ\r"), 0, false);
                    }
                    // Default button label. A non-empty DownloadPage swaps it for another label,
                    // and the dialog's answer is later matched against whichever label was passed
                    // in.
                    string installLabel = Txt.Translate (Decrypt ("", ""), 0, false);
                    if (!string.IsNullOrEmpty (release.DownloadPage))
                    {
                        installLabel = Txt.Translate (Decrypt ("", "5\u009BKÅ@Ôú[gÝØ\u0011-"), 0, false);
                    }

                    string answer = null;
                    // The dialog runs inside the Application.Invoke callback, and its result is
                    // passed out through the captured answer variable.
                    Application.Invoke (() =>
                    {
                        using (UpdateAvailableDialog dialog = new UpdateAvailableDialog (release.Version, title, message, installLabel, userInitiated, false))
                        {
                            answer = dialog.Run (WindowManager.MainWindow);
                        }
                    }, false);

                    // There are three outcomes: open the fixed page, open the release's download
                    // page, or download the installer here.
                    if (answer == installLabel)
                    {
                        if (openExternalPage)
                        {
                            Application.ExecuteOnApplicationThread (() =>
                            {
                                Browser.Open (Decrypt ("ÉÜÛÆÎþäý®\u0097\u0090À\u0081\u0094ai`xII\0VS.e!*0\u0002\u0018\u0017\u000Fñ¦äÿûÇÞÒÓ¯çº¦¹\u0085\u009F\u0097Ôuz`c\u007FHNAQ/(:<2\u0004", "].5à\u009C\u0001¢"), true);
                            }, true);
                        }
                        else if (release.DownloadPage != null)
                        {
                            Application.ExecuteOnApplicationThread (() =>
                            {
                                Browser.Open (release.DownloadPage, true);
                            }, true);
                        }
                        else
                        {
                            status.Message = Txt.Translate (Decrypt ("o[X,(){\t\u0013\u000E\u0010\u000C\u001A¨ÉûìÌÅßÖÚ¬¢´", ""), 0, false);
                            status.Kind = UpdateStatus.StatusKind.Busy;
                            status.Progress = 0;
                            updateNotifier.ReportStatus (status);

                            string downloadPath = platformUpdateLogic.GetDownloadPath (latestVersion);
                            // Any leftover file at the target path is deleted and its directory
                            // created before the download starts.
                            if (File.Exists (downloadPath)) { File.Delete (downloadPath); }
                            Directory.CreateDirectory (Path.GetDirectoryName (downloadPath));
                            try
                            {
                                Log.Info (LogMessage.Format (Decrypt ("", ""), release.DownloadLink, downloadPath));
                                // The progress callback writes the percentage into the shared
                                // status and reports it again each time.
                                await FileDownloader.DownloadAsync (release.DownloadLink, downloadPath, percent =>
                                {
                                    status.Progress = percent;
                                    updateNotifier.ReportStatus (status);
                                });
                            }
                            catch (Exception ex)
                            {
                                Log.Error (LogMessage.Format (Decrypt ("\u009AØ\u0092", "\u0083'Jì\u0006ëLäÔÇ1¹"), ex));
                                status.Message = "";
                                status.Kind = UpdateStatus.StatusKind.Idle;
                                updateNotifier.ReportStatus (status);
                                updateNotifier.ShowError (Txt.Translate (Decrypt ("ÃçôðÌÍ\u009FíÏ¢¬\u00A0¾Ì\u00AD\u009F\u0080\u0090jbu\u007FdHY[[!", "Á®Ú<ËK"), 0, false), Txt.Translate (Decrypt ("", "Ú1¤$ç\u0085pY,\r\u001F"), 1, false) + Decrypt ("\u007Fv", "µm½\u0094¥=\u0095åØÒa=") + ex.Message);
                                return;
                            }
                            status.Message = "";
                            status.Kind = UpdateStatus.StatusKind.Idle;
                            updateNotifier.ReportStatus (status);

                            // After a successful download the user chooses between two options.
                            // One installs at once after recording InstallingVersion; the other
                            // stores the version as downloaded on the injected settings.
                            answer = updateNotifier.AskQuestion (Txt.Translate (Decrypt ("rT%'=>N2\u001E\u0011\u001D÷ï¿ÊúÇÉÍ", "@B\r¦~$Û\u0001\u0015Ã"), 0, false), Txt.Translate (Decrypt ("", ""), 1, false), new string[] { Txt.Translate (Decrypt ("JzbiKE\u001C`%4", "\u00856¯\u009CS{"), 0, false), Txt.Translate (Decrypt ("", "\u0004ÒF9\u0097æ["), 0, false) });
                            if (answer == Txt.Translate (Decrypt ("\u000B%#*\n\u0002]#äû", ""), 0, false))
                            {
                                ClientEnvironment.UpdateSettings.InstallingVersion = latestVersion;
                                platformUpdateLogic.InstallUpdate (latestVersion, true);
                            }
                            else
                            {
                                settings.DownloadedVersion = latestVersion;
                            }
                        }
                    }
                }
                else
                {
                    Log.Info (LogMessage.Format (Decrypt ("jM_WM/#3{\u0017\u0019\u0014\u0016\nà¬þÿÒÛÎÑØä\u00AD½«À\u0091\u008B\u0087\u008Fmd|9", "\u001B0oh4º\u0088\u0083<") + latestVersion));
                }
            }
            else
            {
                // Reached when there is no release or its version equals the running one. A second
                // query on the same connector, with the last argument true, runs only if updates
                // are enabled and the check is user-initiated or automatic checks are not
                // suppressed.
                bool updateFound = false;
                if (!ClientEnvironment.UpdatesDisabled)
                {
                    if (userInitiated || !ClientEnvironment.UpdateSettings.SuppressAutomaticCheck)
                    {
                        UpdateStatus.Create (Txt.Translate (Decrypt ("GcptpA\u0003aK&($2p&\u0004\u0016\u0019êááñ", ""), 0, false), UpdateStatus.StatusKind.Busy, ProgressMode.Indeterminate);
                        updateNotifier.ReportStatus (status);
                        result = connector.CheckForUpdate (policy, ClientEnvironment.ClientInfo, true);
                        if (result.HasFailed ())
                        {
                            Log.Error (LogMessage.Format (Decrypt ("", "©NÕk?<") + result.Errors.FirstOrDefault ()));
                            status.Message = Txt.Translate (Decrypt ("ØÊËÝ×Øè\u0098¤¿\u0083\u009D\u0095Ù½nhwpdHY[[!", "\u0092ó\n\u000CÓ}¯1\u0012Ý"), 0, false);
                            status.Kind = UpdateStatus.StatusKind.Failed;
                            updateNotifier.ReportStatus (status);
                            return;
                        }
                        // Replaces the first result, so the final status below reflects the second
                        // query.
                        release = result.Item;
                        latestVersion = release?.Version;
                        Log.Info (LogMessage.Format (Decrypt ("þÔÕ§ê¤¨»\u0087\u0099\u0091Ûld1{wGCZ^.i+g#E\u001E\u0016\u000EóáêàøÀ\u008BÄÜ²´§º²Ã\u0091À\u0085.", "dAu\u0093\u0007(ûÀ'Ýu|°"), policy, latestVersion == null ? Decrypt ("m\u007F}t", "\u001D =\u0088Ù(\nÏÇ") : latestVersion.ToString ()));

                        // Unlike the first query, only a strictly newer version counts here.
                        if (latestVersion != null && latestVersion > currentVersion)
                        {
                            status.Message = "";
                            status.Kind = UpdateStatus.StatusKind.Idle;
                            updateNotifier.ReportStatus (status);
                            updateFound = true;

                            // Only major.minor is compared against the last server-prompted
                            // version. For example, if the last prompt was 3.4.0, then 3.4.2 gives
                            // 3.4 and 3.4, so an automatic check stays silent, while 3.5.0
                            // prompts.
                            Version latestMinorVersion = new Version (latestVersion.Major, latestVersion.Minor);
                            Version lastPromptedMinorVersion = null;
                            if (ClientEnvironment.UpdateSettings.LastServerPromptedVersion != null) { lastPromptedMinorVersion = new Version (ClientEnvironment.UpdateSettings.LastServerPromptedVersion.Major, ClientEnvironment.UpdateSettings.LastServerPromptedVersion.Minor); }

                            if (userInitiated || lastPromptedMinorVersion == null || latestMinorVersion > lastPromptedMinorVersion)
                            {
                                string title = Txt.Translate (Decrypt ("\u001A\u000C\r\u001F\u0015æ¦ÚæùÅß×\u0097\u008E¢¹°®µ\u008F\u0083\u008Bih`TjBC]Y]*(", ""), 0, false);
                                string message = release.Message;
                                string installLabel = Txt.Translate (Decrypt ("ØÊËÝ×Øè\u0098¤¿\u0083\u009D\u0095Ù²clfuoFBR", "wÁ\u0003`\t\u00805«"), 0, false);
                                string answer = null;
                                Application.Invoke (() =>
                                {
                                    using (UpdateAvailableDialog dialog = new UpdateAvailableDialog (release.Version, title, message, installLabel, userInitiated, true))
                                    {
                                        answer = dialog.Run (WindowManager.MainWindow);
                                    }
                                }, false);

                                if (answer == installLabel)
                                {
                                    // Without a download page, accepting only logs a warning and
                                    // nothing is downloaded.
                                    if (release.DownloadPage != null)
                                    {
                                        Application.ExecuteOnApplicationThread (() =>
                                        {
                                            string productSuffix = "";
                                            if (ClientEnvironment.Edition != ProductInfo.Desktop)
                                            {
                                                // Single throws unless exactly one catalog product
                                                // matches the current edition.
                                                ProductInfo product = ClientEnvironment.Catalog.Products.Single (p => p.Edition == ClientEnvironment.Edition);
                                                productSuffix = Decrypt ("/rsDE_\u0007", "åc¥!ÓT") + product.QueryName;
                                            }
                                            // For editions other than Desktop, a fixed suffix plus
                                            // the product's QueryName is appended to the page
                                            // address.
                                            Browser.Open (release.DownloadPage + productSuffix, true);
                                        }, true);
                                    }
                                    else
                                    {
                                        Log.Warn (LogMessage.Format (Decrypt ("`DEW,(/1\u000C\u0002\r\u0014X\u0008çþ´õ×ÅÜ\u0097Øª¾óª\u0080\u0081\u008BÖ\u0088uhrnD\u0008[Y\u001D", "y\u001Få¥\u008D0") + latestVersion));
                                    }
                                }
                            }
                            else
                            {
                                Log.Info (LogMessage.Format (Decrypt ("ÁèøòÖÂÜÞà²¾±½\u0097\u008FÑ\u0095et}t{F\nWWMf;1)\u0011\0\u001F\u0019^", "º\u0082óWXU+Fû·Ç\u0083Ë") + latestVersion));
                            }
                        }
                    }
                }

                // With no update found, a user check ends Failed with one of two messages: a plain
                // one when a version came back, or one formatted with the policy name when none
                // did. An automatic check just goes back to Idle.
                if (!updateFound)
                {
                    if (userInitiated)
                    {
                        if (latestVersion != null)
                        {
                            status.Message = Txt.Translate (Decrypt ("", ""), 0, false);
                        }
                        else
                        {
                            status.Message = Txt.Translate (Decrypt ("ÐòÃÅßÐ\u0090\u0090¼·»\u0095\u008DÁ¸\u0092SiaiHGAwK%\">8\u0002\u000B\u000B:\u0012ÀâðöñÃÁ", "º7ë¶×³Ý\u0082"), new string[] { policy.ToString () });
                        }
                        status.Kind = UpdateStatus.StatusKind.Failed;
                        updateNotifier.ReportStatus (status);
                    }
                    else
                    {
                        status.Message = "";
                        status.Kind = UpdateStatus.StatusKind.Idle;
                        updateNotifier.ReportStatus (status);
                    }
                }
            }
        }

        /// <summary>
        /// Static logger that every instance shares and that all log calls above use.
        /// </summary>
        public static readonly ILogger Log = LogManager.GetLogger (Decrypt ("", ""));
    }
}
