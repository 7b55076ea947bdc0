/*
 * Checks for an application version that differs from the running one, tells the user through
 * dialogs and status updates, and then downloads, opens a page or installs as the user chooses.
 * Two public entry points, one automatic and one manual, both start CheckForUpdatesAsync on the
 * thread pool with exception logging. That method reads shared state through
 * __x____x__x_xx_xxxx_xxx and the injected _updateSettings to decide what to show. It queries
 * either a factory-made connector or a per-platform connector, then updates one UpdateStatus
 * object that it sends to _userInteraction at each step. If the first query finds no differing
 * version, a second query with a true flag may look for a newer version, and the user is told of
 * it only once per major.minor pair unless the check is manual.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using ConnectorProvider = WelreLio.__xx__x___x_xxxx____x_x.__xxxxxxx_xxxxxxxx_xxxxx;
using IServerLogicConnectorFactory = WelreLio.__xx__x___x_xxxx____x_x._x__x_______x__x__xx__xx.IServerLogicConnectorFactory;
using ServerConnector = WelreLio.__xx__x___x_xxxx____x_x._x__x_______x__x__xx__xx.__x_xxxx___xx___xx_x_x_;
using ExecutionPlatform = WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x.___xx___xxx__x___xxxxx_x;
using ILogger = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger;
using LogManager = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_;
using LogText = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_;
using TaskLogging = WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx;
// using Localizer = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x; (joined: the global alias Localizer names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using UserInteraction = WelreLio.____x___xxxxx_x_xx_xxxx._xxx_x_xxxxx_xx_xx__x__;
using AppFeatures = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo;
using UpdateStatus = WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx;
using UpdateState = WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx;
using StatusStyle = WelreLio.____x___xxxxx_x_xx_xxxx._xxxx__xxx__x__xxxx_xxxx;
using UpdateChannel = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx____x___xxxx__x_x_;
using UpdateInfo = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xx__x_xx__x___xx_x_x._____xxxx__xx_xx_xxx__x;
using UpdateResult = WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xx__x_xx__x___xx_x_x._____xxxx__xx_xx_xxx__x>;
using IUpdateResult = WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xx__x_xx__x___xx_x_x._____xxxx__xx_xx_xxx__x>>;
using WelreLio.Desktop.Updates;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx.__xxxx__x___xx____xx_xx_
{
    /// <summary>
    /// Holds the collaborators passed to the constructor and uses them only within
    /// CheckForUpdatesAsync; it creates no state of its own apart from the local status object.
    /// </summary>
    public class _xx_x_x_xx_x___x_x_x__x_
    {
        /// <summary>
        /// The channel used whenever the channel text in _updateSettings cannot be parsed;
        /// CheckForUpdatesAsync uses the same enum member directly.
        /// </summary>
        public const UpdateChannel ___xxx_x_xx___xx_xx_ = UpdateChannel.____xxxxx__x_xxxxxxxx_x_x__;
        /// <summary>
        /// Static switch shared by every instance: while true, the automatic entry point returns at
        /// once and CheckForUpdatesAsync only logs and returns, so no query or dialog happens.
        /// </summary>
        public static bool _xx_x_xx____x_xx_____xxx { get; set; }
        
        /// <summary>
        /// All five dependencies are stored as given and are never replaced, so each check in this
        /// instance uses the same objects.
        /// </summary>
        private readonly IPlatformUpdateLogic _platformUpdateLogic;
        private readonly UserInteraction _userInteraction;
        private readonly _xxxxx_x__x_xx_x___xx_x _updateSettings;
        private readonly ConnectorProvider _connectorProvider;
        private readonly IServerLogicConnectorFactory _serverLogicConnectorFactory;

        /// <summary>
        /// Stores the dependencies without checking them; a null here only shows up later, when
        /// CheckForUpdatesAsync first uses that member.
        /// </summary>
        public _xx_x_x_xx_x___x_x_x__x_
        (
            IPlatformUpdateLogic platformUpdateLogic,
            UserInteraction userInteraction,
            _xxxxx_x__x_xx_x___xx_x updateSettings,
            ConnectorProvider connectorProvider,
            IServerLogicConnectorFactory serverLogicConnectorFactory
        )
        {
            _platformUpdateLogic = platformUpdateLogic;
            _userInteraction = userInteraction;
            _updateSettings = updateSettings;
            _connectorProvider = connectorProvider;
            _serverLogicConnectorFactory = serverLogicConnectorFactory;
        }
        
        /// <summary>
        /// Automatic entry point: starts a check with manual set to false, so the pending-install
        /// prompt is skipped and notices are limited by the stored version and the last-notified
        /// version.
        /// </summary>
        public void _x____x____xx_x_____xx_x()
        {
            // Checked here as well as inside CheckForUpdatesAsync, so a disabled check does not
            // even queue a thread-pool task.
            if (_xx_x_xx____x_xx_____xxx)
                return;

            // The automatic check runs only when the first shared flag is false and the second
            // shared setting is true; otherwise the method does nothing.
            if (!__x____x__x_xx_xxxx_xxx.________x_x_xx_x_xxx_x__ &&
                 __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx_xx_xx_x__x_xxxxxx_)
            {
                // Both the Task.Run task and the inner async task are wrapped, because the lambda
                // does not await CheckForUpdatesAsync: the outer task finishes once the check
                // reaches its first await, and a later exception lands only on the inner task.
                TaskLogging.EnableExceptionLogging(Task.Run(() =>
                {
                    TaskLogging.EnableExceptionLogging(CheckForUpdatesAsync(false));
                }));
            }
        }
        
        /// <summary>
        /// Manual entry point: runs the same check with manual set to true and none of the guards
        /// of the automatic method, apart from the static switch inside CheckForUpdatesAsync.
        /// </summary>
        public void _x_xxx_______xxxx_____x()
            => TaskLogging.EnableExceptionLogging(Task.Run(() =>
                {
                    TaskLogging.EnableExceptionLogging(CheckForUpdatesAsync(true));
                }));
        
        /// <summary>
        /// Static logger shared by every instance; its name comes from DecodeString at type
        /// initialisation.
        /// </summary>
        public static readonly ILogger __xxx_xxxx__x__x__xxx_xx = 
            LogManager.GetLogger(DecodeString("GrDj]WT*e\u0016<\u0013\u000C\u001A\u001A\u000C\u00ADÎôèóÉÔÙÞ¬½þ\u0082®\u0081\u008D\u0087\u009FJl|g{W", ""));
        
        /// <summary>
        /// manual widens what the user sees: it shows the pending-install prompt, forces the update
        /// dialog even for versions already announced, and reports when no update exists; automatic
        /// runs stay quiet in those cases.
        /// </summary>
        private async Task CheckForUpdatesAsync(bool manual)
        {
            // The log text is built from the manual flag, so the entry shows which kind of check
            // was skipped.
            if (_xx_x_xx____x_xx_____xxx)
            {
                __xxx_xxxx__x__x__xxx_xx._xx__x__x__xx_xx_xxxx_(LogText.___xx_xx__xxxxx_x____x__(DecodeString("", "}\u000CþM5\u0017\u0083Å") + (manual ? DecodeString("ëÖÉÁ", "Ú\u0090Gë\u001BAdhÃ") : DecodeString("H;:$23", "Ð.\u009B\u00A0|»\u00993\r")) + DecodeString("»ËÇÙÃ×¤¸¶¾Á\u009A\u008A\u0087\u0088`\u007Fg:GG]\u0016H4/3-\u0005I", "\u001D³xR\nd#âÝ"), Array.Empty<object>()));
                return;
            }

            // A pending version in shared state takes priority over a new query: the method
            // handles it and returns without contacting the server, on both manual and automatic
            // runs.
            if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.______xx__x____xxx__x_xx != null)
            {
                // Only a manual check asks about the pending version; an automatic check leaves it
                // pending and returns.
                if (manual)
                {
                    var pendingVersion = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.______xx__x____xxx__x_xx;
                    var installAnswer = _userInteraction.__xxxx_x___x__x___xx_xxx(
                        Localizer.GetText(DecodeString("uQ^*\"3u7\u0019\u0014\u0016\nà¢ÁÿÀÌÖ", ""), 0, false),
                        Localizer.GetText(DecodeString("", "³x.KÑ"), 1, false),
                        new[]
                        {
                            Localizer.GetText(DecodeString("¿pxguO\u0006vSN", ""), 0, false),
                            Localizer.GetText(DecodeString("-\u0003\tðäü·îÈ", ""), 0, false)
                        });

                    // The answer is compared with localized text looked up again at this point;
                    // any other answer, including closing the prompt, leaves the pending version
                    // in place.
                    if (installAnswer == Localizer.GetText(DecodeString("íÃÉ°¤¼÷¹\u0082\u009D", "k\u0015\u0089¥ÞB"), 0, false))
                    {
                        // The pending value is cleared and moved to the installing slot before
                        // installation starts, so a later check does not offer the same version
                        // again.
                        __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.______xx__x____xxx__x_xx = null;
                        __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxx_xxx______xx_xxx = pendingVersion;
                        _platformUpdateLogic.___x______xx_x_x__xx__x_(pendingVersion, true);
                    }
                }
                // Reached with or without an install, so a pending version always blocks a fresh
                // server query.
                return;
            }

            // A single status object is created here and changed in place for the rest of the
            // method; every later call to _userInteraction sends this same instance.
            UpdateStatus status = UpdateStatus.__xx_x_xxxx___xx_x____(
                Localizer.GetText(DecodeString("y-*>6\u0007I;\u0005\u0018âþô¶ÜÎÈ×Ð«§·", "K\u0082'H{MýJ\u0018½"), 0, false),
                UpdateState.__xx__xxx_xxx_xxxx_xx,
                StatusStyle.____xxxx_xxx_x____x_xx);
            // Sends the initial status before the blocking server query below, so the user sees
            // the check begin.
            _userInteraction._xx_xx_xx_____xxxxx_x___(status);

            UpdateChannel channel;
            // Enum.TryParse accepts member names and numeric text; any other text, or a null
            // value, falls back to the default channel.
            if (!Enum.TryParse<UpdateChannel>(
                _updateSettings._x_xx_xx___x_x__x_xx_x_,
                out channel))
                channel = UpdateChannel.____xxxxx__x_xxxxxxxx_x_x__;
            
            __xxx_xxxx__x__x__xxx_xx._xx__x__x__xx_xx_xxxx_(LogText.___xx_xx__xxxxx_x____x__(DecodeString("ù©\u00AD¬½´\u008A\u008CÒ\u009Fnz/cm@JF\\`( u?\u000B\u000B\u001F\u0016\u001Aê\u00ADï«ß\u0087", ",Ù,\u0088\u000C^=ÔÆN\u008A"), new object[] { channel }));

            // connector is kept after the first query because the second query in the else branch
            // below reuses it.
            ServerConnector connector;
            UpdateResult result;
            // One platform value uses the factory connector and a query method taking the channel,
            // a shared value and false; every other platform gets a connector from the provider
            // keyed by platform, with a query taking only the channel.
            if (__x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_ == ExecutionPlatform._____xxx_xx__xx__x_____x)
            {
                connector = _serverLogicConnectorFactory._x_x__x_xxxx___xx__xxxxx();
                result = connector._x_xx_xxx__xxxx__xx__xx(channel, __x____x__x_xx_xxxx_xxx._____xx_xx_x_x_x__xxx_x_, false);
            }
            else
            {
                connector = _connectorProvider._xxx_x_xx_xx_xxx__x__x(__x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_);
                result = connector._x__xx_x_x____x_x_xxxxx(channel);
            }

            // On a failed query only the first error is logged, the status switches to the failure
            // state with a localized text, and the method stops, so the last-check time below is
            // not updated.
            if (((IUpdateResult)result).__x__xx_x_xxx___xx____xx())
            {
                __xxx_xxxx__x__x__xxx_xx.Warn(LogText.___xx_xx__xxxxx_x____x__(DecodeString("", "kqÊA\u001Bx") 
                        + ((IUpdateResult)result).Errors.FirstOrDefault(), Array.Empty<object>()));

                status.__xxxx_x_x___x_xx___x___ = Localizer.GetText(DecodeString("|V'!;<L<\0\u0013\u001Fñé½ÙÉÍÌÝû¥¢¾¼\u0084", "\n$-Ücµ¨²²©\u009D\u008B"), 0, false);
                status._xxxx_x_xxxx_xxxx_x_xx__ = UpdateState.______xx__x_xx___x___x_x;
                
                _userInteraction._xx_xx_xx_____xxxxx_x___(status);
                return;
            }

            // Item may be null; latestVersion is then null and the code goes to the else branch,
            // where a manual check shows the message for no version on this channel.
            UpdateInfo updateInfo = result.Item;
            Version latestVersion = updateInfo?.Version;
            // The check time is stored in UTC, and only after a query succeeds.
            _updateSettings._xxx__xxxxxxxxx__x__x__ = DateTime.UtcNow;

            __xxx_xxxx__x__x__xxx_xx._xx__x__x__xx_xx_xxxx_(LogText.___xx_xx__xxxxx_x____x__(
                DecodeString("ëµ¨²®\u0084È\u0080\u0098ÝfdrtOMC\u0016Ft6r+\u0005\u0013\u001C\u001C\u0019õïõ¸éÃßÇÒ\u00AD§ð¬ï\u0098Â", ""),
                new object[] { channel, latestVersion == null ? DecodeString("\u009D\u008Fne", "") : latestVersion.ToString() }));

            var cur = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;

            // Any difference counts, not only a higher number, so a lower version on the chosen
            // channel is offered as a downgrade.
            if (latestVersion != null && latestVersion != cur)
            {
                status.__xxxx_x_x___x_xx___x___ = "";
                status._xxxx_x_xxxx_xxxx_x_xx__ = UpdateState.___xxxxxx_xx__x___x_xx;
                _userInteraction._xx_xx_xx_____xxxxx_x___(status);

                // Announces the version if the check is manual, if no version is stored in shared
                // state, or if latestVersion is above it; for example a stored 3.1.0 and a latest
                // 3.0.5 only log on an automatic run.
                if (manual ||
                    __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_x__xxx_x__x__x_x_xxx == null ||
                    latestVersion > __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_x__xxx_x__x__x_x_xxx)
                {
                    // Picks the upgrade or downgrade label for the dialog; equal versions cannot
                    // reach this point.
                    var isUpgrade = latestVersion > cur;
                    var upType = isUpgrade 
                                    ? Localizer.GetText(DecodeString("ðÒ£¥¿°ð°\u009C\u0097\u009Bvl>Y{RIAl$:<?2\n*\u0004\u0018éëï÷ðÆ", ""), 0, false)
                                    : Localizer.GetText(DecodeString("çÃÐÔÐ¡ã\u0081«\u0086\u0088\u0084\u0092ÐClfwKLBa[7?:5\u000F)\u0019\u0017\u0014èêðõÅ", "÷·©JÂGvúÅÛ"), 0, false);
                    
                    var msg = updateInfo.Message;

                    // Only a downgrade on Windows with no download page uses this path; it adds
                    // extra localized text to the message and sends the download button to a fixed
                    // address below.
                    var hasNewInstallPage = !isUpgrade && AppFeatures.IsWindows 
                                                       && updateInfo.DownloadPage == null;
                    if(hasNewInstallPage)
                        msg = msg + DecodeString("\u0087\u009E", "`øÈk±.G(Q\nt") + 
                                    Localizer.GetText(DecodeString("MyvrJK\u001Do1,.\"8J&\u0013\u0017õæâÀìÇËÅÝí£¼¡²\u0090\u008C\u0094", "ÍW«8¸\u0083"), 0, false);
                    
                    // The download button text changes when a download page exists, and the same
                    // string is later compared with the dialog result to see whether the user
                    // chose download.
                    var downloadString = Localizer.GetText(DecodeString("", "°lê¡£3"), 0, false);

                    if (!String.IsNullOrEmpty(updateInfo.DownloadPage))
                        downloadString = Localizer.GetText(DecodeString("BduwMN\u001EbN!-'?O$\n\u0017\u000FêÆýëÅ", "L·LµnS8_"), 0, false);

                    // Starts as null so that closing the dialog without a choice counts as
                    // declining the download.
                    string answer = null;

                    // The dialog runs on the UI thread, and answer is read right after this call,
                    // so the code depends on Invoke having finished the dialog by then.
                    Application.Invoke(() => {
                            using (var md = new UpdateDialog(
                                updateInfo.Version,
                                upType,
                                msg,
                                downloadString,
                                manual,
                                false))
                            {
                                answer = md.__x_x_x_xx_x_____xx__x_x(_x__x__x___x_x__xxxx_x.MainWindow);
                            }
                        }, false);

                    // Three download paths in order: the fixed install address for the Windows
                    // downgrade case, then the server's download page, and only otherwise an
                    // in-app download to disk.
                    if (answer == downloadString)
                    {
                        // Both page-opening paths run on the application thread and end the method
                        // with no further status change.
                        if (hasNewInstallPage)
                        {
                            Application.ExecuteOnApplicationThread(() => {
                                _x_x_x___x__x_xx__xx__x.__xxx__xxxx_xx_x______x(
                                    DecodeString("\r\u0018\u0007\nò²\u00A0¹êÓÜ\u009CÍ¨¢¬§½\u008A\u0084ß\u009Boj!enLND[K5b 3\u0007\u000B\u0002\u0016\u0017ë£æêÅÉÛÓ\u0090°¹½¬\u0082\u008B\u008B\u0086\u0094kdfpN@", "\u0006Ç#tOPîêqô"), true);
                            }, true);
                            
                        }

                        else if (updateInfo.DownloadPage != null)
                                Application.ExecuteOnApplicationThread(() => {
                                    _x_x_x___x__x_xx__xx__x.__xxx__xxxx_xx_x______x(updateInfo.DownloadPage, true);
                                }, true);
                        
                        else
                        {
                            // Switches the status to the in-progress state and resets progress to
                            // 0 before the download starts.
                            status.__xxxx_x_x___x_xx___x___ = Localizer.GetText(DecodeString("", ""), 0, false);
                            status._xxxx_x_xxxx_xxxx_x_xx__ = UpdateState.__xx__xxx_xxx_xxxx_xx;
                            status.__x_xxx_xx__x__xxxx_ = 0;

                            _userInteraction._xx_xx_xx_____xxxxx_x___(status);

                            // The platform logic chooses the file path for this version; an
                            // existing file there is deleted so that the download always writes a
                            // new file.
                            var downloadPath = _platformUpdateLogic._x__xxx____________xxx_x(latestVersion);
                            if (File.Exists(downloadPath))
                            {
                                File.Delete(downloadPath);
                            }

                            // Creates the target folder if needed; CreateDirectory does nothing
                            // when the folder already exists.
                            Directory.CreateDirectory(Path.GetDirectoryName(downloadPath));

                            try
                            {
                                __xxx_xxxx__x__x__xxx_xx._xx__x__x__xx_xx_xxxx_(LogText.___xx_xx__xxxxx_x____x__(
                                    DecodeString("Öö×ÉÂÚÝ§£¿¿ÿ\u0093\u009D\u0090\u009Awo1~mI@\u0014@r4p#1E\u0017B\u0007", ""),
                                    new object[] { updateInfo.DownloadLink, downloadPath }));

                                // Each progress report from the downloader writes the value into
                                // the shared status and sends it again, so the UI is updated from
                                // the download callback.
                                await __xxxxx_xxxx___xxxx__xx._x__xx__xxx_xxx_______(
                                    updateInfo.DownloadLink, 
                                    downloadPath, 
                                    (int progress) => 
                                    {
                                        status.__x_xxx_xx__x__xxxx_ = progress;
                                        _userInteraction._xx_xx_xx_____xxxxx_x___(status);
                                    });
                            }
                            catch (Exception ex)
                            {
                                // On any download failure the exception is logged, the status goes
                                // back to the idle state, the user sees a localized message plus
                                // the exception text, and the method returns without the install
                                // prompt.
                                __xxx_xxxx__x__x__xxx_xx.Warn(LogText.___xx_xx__xxxxx_x____x__(DecodeString("K\u0007C", "Ä;\n&\u001D"), new object[] { ex }));

                                status.__xxxx_x_x___x_xx___x___ = "";
                                status._xxxx_x_xxxx_xxxx_x_xx__ = UpdateState.___xxxxxx_xx__x___x_xx;
                                
                                _userInteraction._xx_xx_xx_____xxxxx_x___(status);
                                _userInteraction._xx_xx_x_xxx_x__x_xx__x(
                                    Localizer.GetText(DecodeString("", ""), 0, false), 
                                    Localizer.GetText(DecodeString("ºolxtE\u0007eGZ$86t%\u0007\u0018\u0018\u0011ëêößÁÎÂÐØ", "Õ·p\u0001\rã¨\u0012"), 1, false)
                                        + DecodeString("XS", "5÷DàÄ6ªó\u0018\u0007") + ex.Message);

                                return;
                            }

                            // Sets the status back to idle before the blocking install prompt, so
                            // progress is no longer shown while the user decides.
                            status.__xxxx_x_x___x_xx___x___ = "";
                            status._xxxx_x_xxxx_xxxx_x_xx__ = UpdateState.___xxxxxx_xx__x___x_xx;
                            
                            _userInteraction._xx_xx_xx_____xxxxx_x___(status);
                            
                            // Same two-option prompt as for a pending version; the choice decides
                            // between installing now and keeping the file for later.
                            answer = _userInteraction.__xxxx_x___x__x___xx_xxx(
                                Localizer.GetText(DecodeString("òÔ¥§½¾Î²\u009E\u0091\u009Dpn<KEFJL", "\u0084\u008DÜÇ¤"), 0, false), 
                                Localizer.GetText(DecodeString("ÖðÁËÁÒ\u0092\u0096ºµ¹«\u0083Ã¦\u009Ebnh", "\u0004/=\"\u000CÜ5\u0011a»"), 1, false), 
                                new[]
                                {
                                    Localizer.GetText(DecodeString("°\u008Cu|`x3}NA", ""), 0, false),
                                    Localizer.GetText(DecodeString("", "ïÐ$s\u009DaTÔ"), 0, false)
                                });

                            // Installing records latestVersion as the installing version in shared
                            // state first; any other answer stores it in _updateSettings instead
                            // of installing.
                            if (answer == Localizer.GetText(DecodeString("²\u0082\u008Arbz5{LC", ""), 0, false))
                            {
                                __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxx_xxx______xx_xxx = latestVersion;
                                _platformUpdateLogic.___x______xx_x_x__xx__x_(latestVersion, true);
                            }
                            
                            else _updateSettings.______xx__x____xxx__x_xx = latestVersion;
                        }
                    }
                }
                
                else
                {
                    // Reached when the version was already announced on an automatic run: it is
                    // only logged.
                    __xxx_xxxx__x__x__xxx_xx._xx__x__x__xx_xx_xxxx_(LogText.___xx_xx__xxxxx_x____x__(DecodeString("", "") + string.Format("{0}", latestVersion), Array.Empty<object>()));
                }
            }

            else
            {
                // Stays false unless the second query finds a version above the running one; that
                // decides whether the final up-to-date status is shown.
                var newerVersionFound = false;

                // The second query runs only when this shared flag is false; when it is set,
                // control goes straight to the final status block.
                if (!__x____x__x_xx_xxxx_xxx.___x_xx_x_xx____x_xx)
                {
                    // A manual check always runs the second query; an automatic one only when this
                    // shared flag is false.
                    if (manual || !__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x___x_xxx_x___xx_xxx)
                    {
                        UpdateStatus.__xx_x_xxxx___xx_x____(
                            Localizer.GetText(DecodeString("æÀÑÛÑ¢â\u0086ª\u0085\u0089\u009B\u0093ÓFdvyJAAQ", ""), 0, false), 
                            UpdateState.__xx__xxx_xxx_xxxx_xx, 
                            StatusStyle.____xxxx_xxx_x____x_xx);

                        _userInteraction._xx_xx_xx_____xxxxx_x___(status);

                        // Reuses the connector from the first query with the shared value and
                        // true; only the factory connector's method is called here, whichever
                        // connector was chosen above.
                        result = connector._x_xx_xxx__xxxx__xx__xx(
                                channel,
                                __x____x__x_xx_xxxx_xxx._____xx_xx_x_x_x__xxx_x_,
                                true);

                        // A failure here also sets the failure state and returns, skipping the
                        // final status block.
                        if (((IUpdateResult)result).__x__xx_x_xxx___xx____xx())
                        {
                            __xxx_xxxx__x__x__xxx_xx.Warn(LogText.___xx_xx__xxxxx_x____x__(
                                DecodeString("Øúè×ÊÓÒÍ¶ª¦¶Á\u0089\u009B\u0082\u0098h|g:UG\u000FUU!(9y\u0006\u0008\u001CU\u000Câãõ¸êÖÉÕÏ§óð", "wg\u008D!8 \u0080") 
                                    + ((IUpdateResult)result).Errors.FirstOrDefault(), Array.Empty<object>()));

                            status.__xxxx_x_x___x_xx___x___ = Localizer.GetText(DecodeString("", "{é\"ÇP\u0086´\u0090>»ÁûJé"), 0, false);
                            status._xxxx_x_xxxx_xxxx_x_xx__ = UpdateState.______xx__x_xx___x___x_x;

                            _userInteraction._xx_xx_xx_____xxxxx_x___(status);
                            return;
                        }

                        updateInfo = result.Item;
                        latestVersion = updateInfo?.Version;
                                
                        __xxx_xxxx__x__x__xxx_xx._xx__x__x__xx_xx_xxxx_(LogText.___xx_xx__xxxxx_x____x__(
                            DecodeString("*àáë¶èÔÏÓÍ¥ç¡»ü\u0080\u0082\u0090\u0096nbb5g\u0013W\u0011JZ2?=>\u0014\u000C\u0014W\u0008àþàóÎÆ\u008FÍ\u008C¹å", "û:Zé"),
                            new object[] { channel, latestVersion == null ? DecodeString("", "") : latestVersion.ToString() }));

                        // Here only a strictly higher version counts; a lower or equal one leaves
                        // newerVersionFound false.
                        if(latestVersion != null && latestVersion > cur)
                        {
                            status.__xxxx_x_x___x_xx___x___ = "";
                            status._xxxx_x_xxxx_xxxx_x_xx__ = UpdateState.___xxxxxx_xx__x___x_xx;

                            _userInteraction._xx_xx_xx_____xxxxx_x___(status);

                            newerVersionFound = true;

                            // Compares only major and minor: a latest 2.3.5 against a
                            // last-notified 2.3.1 gives 2.3 against 2.3, which is not greater, so
                            // only a manual check shows the dialog, while 2.4.0 against 2.3.9 is
                            // shown.
                            var latestMinor =
                                    new Version(latestVersion.Major, latestVersion.Minor);

                            Version lastNotifiedMinor = null;

                            if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x____x_x_xxx_x__x_xx != null)
                            {
                                lastNotifiedMinor = new Version(
                                        __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x____x_x_xxx_x__x_xx.Major,
                                        __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x____x_x_xxx_x__x_xx.Minor);
                            }
                                    
                            // newerVersionFound is already true, so when this test fails the
                            // version is only logged and no up-to-date message follows.
                            if (manual || lastNotifiedMinor == null ||
                                        latestMinor > lastNotifiedMinor)
                            {
                                var upType = Localizer.GetText(DecodeString("³\u0097ga{|\u000C|@S_1)}\u0014\u0004\u001F\n\u0004+áùáðÏÉïÃÝª¦°º³\u0083", ""), 0, false);
                                var msg = updateInfo.Message;
                                var downloadString = Localizer.GetText(DecodeString("bDUW-.~\u0002.\u0001\r\u0007\u001F¯Äê÷ïÊæÝË¥", "\u0097\u0007¡åR"), 0, false);
                                string answer = null;
                                
                                Application.Invoke(() =>
                                {
                                    using (var md = new UpdateDialog(
                                        updateInfo.Version,
                                        upType,
                                        msg,
                                        downloadString,
                                        manual,
                                        true))
                                    {
                                        answer = md.__x_x_x_xx_x_____xx__x_x(_x__x__x___x_x__xxxx_x.MainWindow);
                                    }
                                }, false);

                                // The last dialog argument is true here and false for the first
                                // dialog; a download choice here only opens a page and never
                                // downloads to disk.
                                if (answer == downloadString) //User pressed download
                                {
                                    if (updateInfo.DownloadPage != null)
                                    {
                                        // The page is opened on the application thread, and the
                                        // suffix is built inside that callback.
                                        Application.ExecuteOnApplicationThread(() => {
                                            var suffix = "";
                                            if (__x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_ !=
                                                    ExecutionPlatform._____xxx_xx__xx__x_____x)
                                            {
                                                // Single requires exactly one entry whose platform
                                                // matches the current one; no match or more than one
                                                // throws inside the callback and the page is not
                                                // opened.
                                                var platform =
                                                    (from plat in
                                                    __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._______x__x_xx__x_
                                                    where
                                                    plat._xx__x_x_x___x_xx_x___x_ ==
                                                            __x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_
                                                        select plat).Single();

                                                // The suffix joins a fixed prefix and a value from
                                                // the matching entry; the factory-connector platform
                                                // gets no suffix.
                                                suffix = DecodeString("¬ÿÌÉÆÚ\u0080", "") + platform._x____x__xxxxx_x_x_____;
                                            }

                                            _x_x_x___x__x_xx__xx__x.__xxx__xxxx_xx_x______x(updateInfo.DownloadPage + suffix, true);
                                        }, true);
                                    }
                                    else
                                    {
                                        // With no download page in this branch the download choice
                                        // only writes a log entry; nothing is opened or
                                        // downloaded.
                                        __xxx_xxxx__x__x__xxx_xx.____x____x__xx___xx_x_x_(LogText.___xx_xx__xxxxx_x____x__(
                                            DecodeString("µ\u0097wibz}GzP_Zf:5(B\u0007\u0005\u001B\u0012¥êüè\u0081ØÎßÙä¾¢½\u0081\u0093\u008BÕ\u0088k+", "l¦ðíÄ¹Ö") + string.Format("{0}", latestVersion),
                                            Array.Empty<object>()));
                                    }
                                }

                            }
                            else
                            {
                                // Reached on an automatic run when the major.minor pair was
                                // already announced.
                                __xxx_xxxx__x__x__xxx_xx._xx__x__x__xx_xx_xxxx_(LogText.___xx_xx__xxxxx_x____x__(
                                    DecodeString("'\u0012\u0012ìøøöø\u0086ØÄß£½µ÷³\u0080\u009F\u0080\u009Bel0qqW\u000CE_3;&93D", "À\u0086ò4>(áVæ([«f") + string.Format("{0}", latestVersion),
                                    Array.Empty<object>()));
                            }
                        }
                    }
                }

                // Runs after no differing version was found, after a second query found nothing
                // higher, or when the second query was skipped.
                if (!newerVersionFound)
                {
                            // A manual check picks the text by whether any version came back and
                            // shows it in the failure state; the null case passes the channel name
                            // as a format argument.
                            if (manual)
                            {
                                if (latestVersion != null)
                                    status.__xxxx_x_x___x_xx___x___ = Localizer.GetText(
                                        DecodeString("", ""), 0, false);
                                else
                                    status.__xxxx_x_x___x_xx___x___ = Localizer.GetText(
                                        DecodeString("y-*>6\u0007I;\u0005\u0018âþô¶ÑÉûÑÉ±\u00A0¿¹\u009F\u0093\u008D\u009A\u0096ck|rQKo[[/&*:", "+\u009DÆ\u00ADØ"),
                                    new[] { channel.ToString() });

                                status._xxxx_x_xxxx_xxxx_x_xx__ = UpdateState.______xx__x_xx___x___x_x;

                                _userInteraction._xx_xx_xx_____xxxxx_x___(status);
                            }
                            else
                            {
                                // An automatic check only sets the status back to idle with empty
                                // text, so nothing is reported to the user.
                                status.__xxxx_x_x___x_xx___x___ = "";
                                status._xxxx_x_xxxx_xxxx_x_xx__ = UpdateState.___xxxxxx_xx__x___x_xx;
                                
                                _userInteraction._xx_xx_xx_____xxxxx_x___(status);
                            }
                }
            }
        }

        /// <summary>
        /// Recovers text with a position-dependent XOR, and the same routine also produces the
        /// stored form because XOR undoes itself.
        /// </summary>
        private static string DecodeString(string value, string salt)
        {
            // The key is the sum of the first four salt characters, cut to 16 bits by the char
            // cast; later characters of the salt are ignored.
            char key = (char)(salt[0] + salt[1] +
                              salt[2] + salt[3]);
            char[] chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // The mask lies between 0 and 254 and rises by 7 per position; for a key of 300,
                // positions 0, 1 and 2 use 45, 52 and 59.
                int mod = (key + i*7)%255;
                chars[i] = (char) (chars[i] ^ mod);
            }
            return new string(chars);
        }
    }
}
