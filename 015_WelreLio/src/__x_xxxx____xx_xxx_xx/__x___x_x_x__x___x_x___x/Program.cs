/*
 * Checks a server for a newer build of the running application and leads the user from a status
 * display through an optional download and install. The public entry points CheckForUpdates and
 * CheckForUpdatesManually both hand RunUpdateCheckAsync to a background task; the automatic entry
 * point is skipped once any check has counted itself, and both honour the static SuppressUpdates
 * switch. The worker picks a release channel from settings, gets a connector from either the
 * factory or the client logic, queries it, and compares the reported Version with the entry
 * assembly's version. Progress and results reach the UI object through one status object that is
 * changed in place and re-sent after each change, while dialogs run on the UI thread through Xwt's
 * Application.Invoke.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.___x_xx_xx_xx_xx_x___x__._x____x_xx__xxxx_x_x_x;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx.__x___x_x_x__x___x_x___x
{
    /// <summary>
    /// Holds the services that one check needs and keeps a per-instance count of the checks that
    /// got past the early exits, so automatic checks run only until one check has reached the
    /// network step.
    /// </summary>
    public class UpdateChecker
    {
        /// <summary>
        /// Process-wide switch read both before a background task is started and again inside the
        /// worker, so setting it stops manual checks as well as automatic ones.
        /// </summary>
        public static bool SuppressUpdates { get; set; }

        /// <summary>
        /// Has the same enum value that the worker falls back to when the stored channel setting
        /// cannot be parsed.
        /// </summary>
        public const __xxx_xx_x____x_xxxx__x_._x_x_xx_____xxxxxx__xxx_ DefaultChannel = __xxx_xx_x____x_xxxx__x_._x_x_xx_____xxxxxx__xxx_.__x;

        /// <summary>
        /// Created once per process, so every instance shares this logger and its name.
        /// </summary>
        public static readonly ILogger Logger =
            __xxxx__xxx__xx____xxx_.GetLogger(Decode("", "\u001B\u0019´lÅ`òØ8¯\u00139"));

        /// <summary>
        /// The fields below are assigned only in the constructor and are never null-checked, so
        /// callers must pass working instances.
        /// </summary>
        private readonly IPlatformUpdateLogic _platformUpdateLogic;
        private readonly __xxx____x___xxx_xxxx_xx _updateUi;
        private readonly _x_x_x__x_x____x_xx_x__x _updateSettings;
        private readonly IClientLogic _clientLogic;
        /// <summary>
        /// Builds a connector for the edition value compared in the worker; the client logic
        /// supplies the connector for every other edition.
        /// </summary>
        private readonly _x____x_xx__xxxx_x_x_x.IServerLogicConnectorFactory _connectorFactory;

        /// <summary>
        /// Counts the checks that reached the counting step; CheckForUpdates reads it, and only
        /// RunUpdateCheckAsync increments it, on a background thread.
        /// </summary>
        private int _checkCount;

        public UpdateChecker(
            IPlatformUpdateLogic platformUpdateLogic,
            __xxx____x___xxx_xxxx_xx updateUi,
            _x_x_x__x_x____x_xx_x__x updateSettings,
            IClientLogic clientLogic,
            _x____x_xx__xxxx_x_x_x.IServerLogicConnectorFactory connectorFactory)
        {
            _platformUpdateLogic = platformUpdateLogic;
            _updateUi = updateUi;
            _updateSettings = updateSettings;
            _clientLogic = clientLogic;
            _connectorFactory = connectorFactory;
        }

        /// <summary>
        /// Reverses the character transform applied to the literal strings, turning each char into
        /// itself XOR a mask that changes with its position; because XOR undoes itself, the same
        /// routine also encodes.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // Only the first four characters of the key are summed, and the sum wraps at 65536
            // when cast to char, so keys that share those four characters give the same output.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % binds tighter than ^, so the mask is (seed + 7i) mod 255 and lies between
                // 0 and 254, changing only the low eight bits of each char; for example, with seed
                // 100 the char at index 2 is XORed with 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Entry point for automatic checks; it returns at once and does the work on the thread
        /// pool.
        /// </summary>
        public void CheckForUpdates()
        {
            // A nonzero count means an earlier check, manual or automatic, already reached the
            // network step, so automatic checks after that point only log and return.
            if (SuppressUpdates ||
                _checkCount > 0)
            {
                Logger.__xxxx__x_x_x_xxx_x_x_x_(_x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("", "")));
                return;
            }

            // Both static conditions must hold before an automatic check is started; otherwise
            // nothing happens and nothing is logged.
            if (!__xx_x___xx_xxx_x____x.___xx___x_x____x___x &&
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx_x_x___x_x_______x_)
            {
                // The lambda is a statement lambda, so the outer task ends as soon as
                // RunUpdateCheckAsync returns its task at its first await; the inner task is
                // therefore wrapped on its own, so faults from the rest of the check are still
                // seen.
                _xxxxxxxx_x__xx_xx__xxx_.EnableExceptionLogging(Task.Run(() =>
                                                    {
                                                        _xxxxxxxx_x__xx_xx__xxx_.EnableExceptionLogging(
                                                            RunUpdateCheckAsync(false));
                                                    }));
            }
        }

        /// <summary>
        /// Starts a user-requested check without looking at the count, so it can repeat;
        /// SuppressUpdates is still checked inside the worker.
        /// </summary>
        public void CheckForUpdatesManually()
        {
            _xxxxxxxx_x__xx_xx__xxx_.EnableExceptionLogging(Task.Run(() =>
                                                {
                                                    _xxxxxxxx_x__xx_xx__xxx_.EnableExceptionLogging(
                                                        RunUpdateCheckAsync(true));
                                                }));
        }

        /// <summary>
        /// Runs one check end to end; manual is true when the user asked for the check, which
        /// forces dialogs to show and picks manual wording in messages.
        /// </summary>
        private async Task RunUpdateCheckAsync(bool manual)
        {
            // Checked again here because the manual path starts without this test, and the flag
            // can change between scheduling and running.
            if (SuppressUpdates)
            {
                Logger.__xxxx__x_x_x_xxx_x_x_x_(_x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("ýÜ¬¦¢¾°\u0082Ì", "") +
                                          (manual ? Decode("", "") : Decode("", "WÄîU")) +
                                          Decode("¨æøôÐÂÓÍ¥£î§¹\u0092\u009F\u0094\u008Bt'hzn\u0003_A\\^2(z", "")));
                return;
            }

            __xxx_xx_x____x_xxxx__x_._x_x_xx_____xxxxxx__xxx_ channel;

            // While a pending version is recorded, the server is not queried at all: a manual
            // check offers only that version, and an automatic one silently does nothing.
            if (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx______xx_x_x__x_xx_ != null)
            {
                if (manual)
                {
                    // Copied to a local before the static is cleared, so the call below still
                    // receives the version.
                    Version pendingVersion = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx______xx_x_x__x_xx_;

                    // A two-button dialog whose returned button text is compared against a
                    // looked-up text; only that match moves the pending version to the other
                    // static and starts the platform step.
                    if (_updateUi._x_xx__xx___xxx_xx__x_x_(_xxxxx__xxxxxxx_xx____xx.GetText(Decode("", "\u0012\u0016¶ûI-"),
                                                    0),
                            _xxxxx__xxxxxxx_xx____xx.GetText(Decode("Uq~JBS\u0015\u0017946*\0B!\u001Fàìö", "¼ä§Ç\u009C\u008B%_"), 1),
                            new[]
                            {
                                _xxxxx__xxxxxxx_xx____xx.GetText(
                                    Decode("%\u001B\u0001\u0008ìä¿ÁúÕ", "=JJ\u0095\u00A0Tæ\u0005ÉwÛÚP"), 0),
                                _xxxxx__xxxxxxx_xx____xx.GetText(Decode("", "W\u0092\u009EÍÀ"), 0)
                            }) ==
                        _xxxxx__xxxxxxx_xx____xx.GetText(Decode("", ""), 0))
                    {
                        // Cleared first, so a later check does not offer the same pending version
                        // again.
                        __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx______xx_x_x__x_xx_ = null;
                        __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx_x____x_x_xxxx_xx_x = pendingVersion;
                        _platformUpdateLogic.___x______xxx__xx_x___xx(pendingVersion, true);
                    }
                }

                return;
            }

            // Counted here, after the early exits, so checks that return early do not block later
            // automatic checks.
            _checkCount++;
            // This status object is the only one sent to the UI for the rest of the check; later
            // steps change its fields and send it again.
            _x____x_____x_x___xxx_ status = _x____x_____x_x___xxx_.___xxxxxx__xx_x_____xx__(_xxxxx__xxxxxxx_xx____xx
                                            .GetText(Decode("", ""), 0), _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.
                                                _x_x_x__x_xx____x_x___,
                                            _x__xx_xxxx___x_x_xx____.
                                                _x__xx_xxxx___x_x_xx);
            _updateUi._xx____x______x_xx_xxxxx(status);

            // An unset, empty or unknown setting makes TryParse fail and falls back to the default
            // channel; Enum.TryParse also accepts a numeric string.
            if (!Enum.TryParse(
                    _updateSettings.__x__x_____xxx_x__xxx_xx,
                    out channel))
            {
                channel =
                    __xxx_xx_x____x_xxxx__x_._x_x_xx_____xxxxxx__xxx_.__x;
            }

            Logger.__xxxx__x_x_x_xxx_x_x_x_(
                _x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("¾mipqHFH\u0016[+9r,\u0010\u0003\u000F\u0001\u0019£åÿ¸üÎÌÚÕ§¥ð¬î\u0098Â", "3çÄ\u001E\u0094¶"),
                    channel));

            // Assigned in both branches below and used again by the second query in the no-change
            // branch.
            ___xxxx____x_____xx_x__ connector;
            _x____x___x_xx____x_x_xx<__xxx_xx_x____x_xxxx__x_.____x_xxxx_xxxxx___xx_x_._x_xxxx__xx______xx_x_x> updateResult;

            // For one edition value the connector comes from the factory and is queried with the
            // edition data and false; every other edition gets a connector from the client logic
            // keyed by that edition and uses a different query method.
            if (__xx_x___xx_xxx_x____x.___xxx__x__xxxxxx__xxx_ ==
                _xx_xx____xx___x_x__x.___x_xxxx___x______xx__x._xx_x_x_x__xx_xx_x)
            {
                connector = _connectorFactory.__x__x___xx_xxx_x_xxx_x();

                updateResult = connector.___x_x_x____x___x___x__(
                    channel, __xx_x___xx_xxx_x____x._xxxxx__x_xxx__xxxx___x, false);
            }
            else
            {
                connector = _clientLogic.
                                _xxx_xxx_x____xx_xx_xxx_(__xx_x___xx_xxx_x____x.
                                    ___xxx__x__xxxxxx__xxx_);

                updateResult = connector.__xx_x_x__xxx__xxx__xxx(
                    channel);
            }

            // On failure, only the first error is logged (FirstOrDefault yields null when the list
            // is empty), the status is set to an error text and state, and the check ends without
            // updating the last-check time.
            if (updateResult.__xxx______x_x__xxx_x())
            {
                Logger.__xxxx__x__xxxxx__xxx(
                    _x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("\u0096¤¢\u00AD¼\u0085\u0088\u0087\u0088e\u007F}8~RYQV2=p#1E\u000F\u001B\u001Fâã¯ðòÖ\u008BÇÉ¤¦º°æÃ", "") +
                    updateResult.Errors.
                                FirstOrDefault()));

                status._x_x___xx_x_xx_x_x_x_xxx = _xxxxx__xxxxxxx_xx____xx
                    .GetText(Decode("RtEG]^n\u0012>1=\u0017\u000F_;\u0017ãîÿÝÃÀÜÒÚ", ""), 0);
                status.__x_xx_x___x__xxx_x_x___ = _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.
                                                                _x_x_x_x_xx__x___xx___;

                _updateUi._xx____x______x_xx_xxxxx(
                    status);

                return;
            }

            // Item may be null even on success; the null-conditional leaves newVersion null, which
            // every branch below treats as no version reported.
            __xxx_xx_x____x_xxxx__x_.____x_xxxx_xxxxx___xx_x_._x_xxxx__xx______xx_x_x updateInfo =
                updateResult.Item;
            Version
                newVersion = updateInfo?.Version;

            // Recorded only after a successful query, in UTC.
            _updateSettings._xx_x_x_x_x_xx___x___xx_ = DateTime.UtcNow;

            Logger.__xxxx__x_x_x_xxx_x_x_x_(
                _x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("UwjthF\n^V\u001F%%55\u000C\u000C\u001CW\u0005µñ³èÄÜÝßØ²®¶ù\u0096\u0082\u009C\u0086\u0095ke2b\u0011Z\0", "~ëé«1ú!=ø"),
                    channel,
                    newVersion == null
                        ? Decode("ÇÅÛÒ", "`\\zr+%\u00ADÆ»\u0007")
                        : newVersion.ToString()));

            // The version the server reply is compared with is taken from the entry assembly, not
            // from this class's own assembly.
            Version currentVersion =
                System.Reflection.Assembly.GetEntryAssembly().GetName().Version;

            // Any difference counts here, so a server version older than the running one also
            // leads to a dialog, which is then worded as not newer.
            if (newVersion != null &&
                newVersion != currentVersion)
            {
                status._x_x___xx_x_xx_x_x_x_xxx = "";
                status.__x_xx_x___x__xxx_x_x___ =
                    _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__._x_x_xx_xx_xx_x_;

                _updateUi._xx____x______x_xx_xxxxx(
                    status);

                // An automatic check shows the dialog only when no version is recorded in the
                // compared static or the server version is higher than that one; a manual check
                // always shows it.
                if (manual ||
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_x__x___x__x___x_ ==
                    null || newVersion >
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_x__x___x__x___x_)
                {
                    // Decides the title wording and whether the platform page is offered instead
                    // of a download.
                    bool isNewer = (newVersion > currentVersion);

                    string title = isNewer
                        ? _xxxxx__xxxxxxx_xx____xx.GetText(Decode("òÔ¥§½¾Î²\u009E\u0091\u009Dpn<WEPKGj&8\"10\u0008,\u0002\u001AëåñõòÀ", "Í«\u009C\u00A0üE\u008BÔ"),
                            0)
                        : _xxxxx__xxxxxxx_xx____xx.GetText(Decode("\u0005!.:2\u0003E'\täæúð²æËÃÔÖ£¿\u0082¾\u0090\u009A\u0099\u0098\u0090G{urNHR[[", ""),
                            0);

                    string
                        message =
                            updateInfo.Message;

                    // For a version that is not newer, the platform page is offered only when the
                    // static flag is set and the reply has no download page.
                    bool showPlatformPage = !isNewer &&

                                                    _x___x_xxxxxxxxxxxx_x__x.
                                                        _xx_x__x___xx_x_xxxx_x__ &&
                                                    updateInfo.DownloadPage == null;

                    if (showPlatformPage)
                    {
                        // The extra sentence is appended only in the platform-page case, so the OK
                        // branch below can rely on showPlatformPage to know which action the
                        // dialog promised.
                        message = message +
                                          Decode("ÏÆ", "wÂ²Øl7£6") +
                                          _xxxxx__xxxxxxx_xx____xx
                                              .GetText(Decode("", ""), 0);
                    }

                    string okButton =
                        _xxxxx__xxxxxxx_xx____xx.GetText(Decode("", "þ\u0094ïBd»\u0015¿"),
                            0);

                    // Checks for null or empty here, while the action branch below checks only for
                    // null, so an empty page string relabels nothing yet still takes the open-page
                    // branch.
                    if (!string.IsNullOrEmpty(updateInfo.DownloadPage))
                    {
                        okButton = _xxxxx__xxxxxxx_xx____xx
                            .GetText(Decode("", ""), 0);
                    }

                    string dialogResult = null;

                    // Dialogs must be built on the UI thread; the worker reads dialogResult right
                    // after this call, so the call must not return before the dialog closes.
                    Application.Invoke(() =>
                    {
                        using _____x__xx__x___xxxx_xxx
                            dialog = new _____x__xx__x___xxxx_xxx(updateInfo.Version, title, message, okButton,
                                manual,
                                false);
                        // Stays null if the dialog is closed without a button, and null never
                        // matches okButton.
                        dialogResult =
                            dialog._xxxx____xx___xxx_xx__xx(_x___x__x_xxx_xxx__x__xx
                                .Current);
                    }, false);

                    // Any answer other than the OK text ends the check with the status left at its
                    // current state.
                    if (dialogResult ==
                        okButton)
                    {
                        if (showPlatformPage)
                        {
                            // Opening the browser is queued onto the application thread, and the
                            // worker does not wait on it.
                            Application.ExecuteOnApplicationThread(() =>
                            {
                                ______x__x_xxx_x____x_.__x_x_xxx__x_x__x__xxx__(
                                    Decode("\u0014÷þáë¥\u0089\u0082ÃÌµç¤¿»\u0087\u009E\u0092\u0093l'sxs\n\\AU%=,\".K\u001F\u001A\u001Câõïüò\u008CßÁÜÞ²¨ù¯\u0090\u0086\u0085\u0095\u0092c~|tM]YYY", ""),
                                    true);
                            }, true);
                        }
                        else if (updateInfo.DownloadPage != null)
                        {
                            Application.ExecuteOnApplicationThread(() =>
                            {
                                ______x__x_xxx_x____x_.__x_x_xxx__x_x__x__xxx__(updateInfo.DownloadPage,
                                    true);
                            }, true);
                        }
                        else
                        {
                            // Status is reset to progress 0 before the download, so the progress
                            // display starts from empty.
                            status._x_x___xx_x_xx_x_x_x_xxx = _xxxxx__xxxxxxx_xx____xx
                                .GetText(Decode("ÝÉÆÂÚÛí\u009F¡¼¾\u0092\u0088Ú¿l}\u007FtpGI]U%", ""), 0);
                            status.__x_xx_x___x__xxx_x_x___ =
                                _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.
                                _x_x_x__x_xx____x_x___;
                            status._xxx_xxxx_x_xxx__xxxx = 0;

                            _updateUi._xx____x______x_xx_xxxxx(
                                status);

                            // The platform logic chooses the installer location from the version;
                            // an existing file there is deleted first so the download always
                            // writes a fresh file.
                            string installerPath =
                                _platformUpdateLogic.___x__________xxx__x__x(
                                    newVersion);

                            if (File.Exists(installerPath))
                            {
                                File.Delete(installerPath);
                            }

                            // Creates the parent folder if it is missing; nothing happens if it
                            // already exists.
                            Directory.CreateDirectory(
                                Path.GetDirectoryName(installerPath));

                            try
                            {
                                Logger.
                                    __xxxx__x_x_x_xxx_x_x_x_(
                                        _x_xx_x_xx__x_x_xx_x_x_.
                                            ____xx__xxx_xxxxxx_xx_xx.
                                            _x__xxxxx___x_x__x_x_xx(
                                                Decode
                                                    ("\u0005'881\u000B\n\u0016\u0010îà®àìÇËÅÝ\u009F\u00A0¿»¶Â\u0092À\u008AÞrb4`\u0013T", "I\u0092ôpäw|»"),
                                                updateInfo
                                                    .DownloadLink, installerPath));

                                // Each progress report changes the shared status and re-sends it,
                                // so the UI gets the same object many times during the download.
                                await _xxx___xxxxxxx__xx_xxx_x.__xxx__xxxx____xxx___x_(
                                    updateInfo.DownloadLink,
                                    installerPath, (int progress) =>
                                    {
                                    status._xxx_xxxx_x_xxx__xxxx =
                                        progress;

                                    _updateUi
                                        ._xx____x______x_xx_xxxxx(
                                            status);
                                });
                            }
                            catch (Exception exception)
                            {
                                // Any exception from the download is logged, the status is reset,
                                // the message is shown to the user, and the check returns without
                                // asking to install.
                                Logger.__xxxx__x__xxxxx__xxx(
                                    _x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("6d&", "ßÏy$"),
                                        exception));
                                status._x_x___xx_x_xx_x_x_x_xxx = "";
                                status.__x_xx_x___x__xxx_x_x___ =
                                    _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.
                                    _x_x_xx_xx_xx_x_;

                                _updateUi._xx____x______x_xx_xxxxx(
                                    status);

                                _updateUi.
                                    ___xx__x____xx_xx__x__(_xxxxx__xxxxxxx_xx____xx
                                            .GetText(Decode("", ""), 0)
                                        , _xxxxx__xxxxxxx_xx____xx
                                            .GetText(Decode("", "7G\"Eów\"¦ÛD"), 1) +
                                          Decode("ÿö", "") +
                                          exception.Message);
                                return;
                            }

                            // Download successful...
                            status._x_x___xx_x_xx_x_x_x_xxx = "";
                            // After a complete download, the status returns to the state used when
                            // a version is found, and the user is then asked whether to install
                            // now.
                            status.__x_xx_x___x__xxx_x_x___ =
                                _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.
                                    _x_x_xx_xx_xx_x_;

                            _updateUi._xx____x______x_xx_xxxxx(
                                status);

                            dialogResult =
                                _updateUi.
                                    _x_xx__xx___xxx_xx__x_x_(
                                        _xxxxx__xxxxxxx_xx____xx
                                            .GetText(Decode("üÖ§¡»¼Ì¼\u0080\u0093\u009Frh:IGHTN", ""), 0),
                                        _xxxxx__xxxxxxx_xx____xx
                                            .GetText(Decode("[OLXT%g\u0005':\u0004\u0018\u0016TÓíîòä", "~Ã,°ü"), 1),
                                        new[]
                                        {
                                            _xxxxx__xxxxxxx_xx____xx.GetText(
                                                Decode("", ""), 0),
                                            _xxxxx__xxxxxxx_xx____xx.GetText(
                                                Decode("ÜÐØÇÕ¯æ\u0081¹", "c¢9_b¶@BFWÕ Ê"), 0)
                                        });

                            // Only the matching answer records newVersion in the static and starts
                            // the platform install; any other answer, closing included, stores the
                            // version in settings.
                            if (dialogResult ==
                                _xxxxx__xxxxxxx_xx____xx
                                    .GetText(Decode("`\\DCQ+b\n?\u0012", "ÑÍ-U \u009C\u0008Çn[@V"), 0))
                            {
                                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx_x____x_x_xxxx_xx_x =
                                    newVersion;
                                _platformUpdateLogic.___x______xxx__xx_x___xx(
                                    newVersion, true);
                            }
                            else
                            {
                                // The user declined installing, so the downloaded version is kept
                                // in settings.
                                _updateSettings
                                        ._x_xx______xx_x_x__x_xx_ =
                                    newVersion;
                            }
                        }
                    }
                }
                else
                {
                    // Reached only by an automatic check whose server version is not higher than
                    // the recorded static version, so the user sees nothing.
                    Logger.__xxxx__x_x_x_xxx_x_x_x_(
                        _x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx.
                            _x__xxxxx___x_x__x_x_xx(string.Concat(Decode("", ""), $"{newVersion}")));
                }
            }
            else
            {
                // Set only when the second query below reports a higher version, and used at the
                // end to choose the final status.
                bool newerVersionFound = false;

                // The second query runs only when this static flag is false and, for automatic
                // checks, when the second static flag is also false.
                if (!__xx_x___xx_xxx_x____x._xx_xxx_xxx_xxxx__xx_xx_)
                {
                    if (manual ||
                        !__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.
                            _xxx_xx__xx__xxxxx_xxxxx)
                    {
                        _x____x_____x_x___xxx_.___xxxxxx__xx_x_____xx__(
                            _xxxxx__xxxxxxx_xx____xx
                                .GetText(Decode("", "¸¹?º+}\u0094"), 0),
                            _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.
                            _x_x_x__x_xx____x_x___,
                            _x__xx_xxxx___x_x_xx____.
                            _x__xx_xxxx___x_x_xx);

                        _updateUi
                            ._xx____x______x_xx_xxxxx(
                                status);

                        // The same connector is queried again with true as the last argument, even
                        // if the first query came from the client-logic connector.
                        updateResult = connector.___x_x_x____x___x___x__(
                            channel,
                            __xx_x___xx_xxx_x____x._xxxxx__x_xxx__xxxx___x, true);

                        // A failed second query is handled like the first: log the first error,
                        // set the error status, and return without reaching the final status step.
                        if (updateResult.__xxx______x_x__xxx_x())
                        {
                            // Failed to download version.
                            Logger.__xxxx__x__xxxxx__xxx(
                                _x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx.
                                    _x__xxxxx___x_x__x_x_xx(Decode("", "Õ®,©âzw\u0003") + updateResult.Errors.FirstOrDefault()));

                            status._x_x___xx_x_xx_x_x_x_xxx = _xxxxx__xxxxxxx_xx____xx
                                .GetText(Decode("K\u007F|HDU\u0017\u00157*4(\u0006D2\u0010\u001AåæÒúËÅÕÓ", ""),
                                    0);
                            status.__x_xx_x___x__xxx_x_x___ =
                                _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.
                                _x_x_x_x_xx__x___xx___;
                            _updateUi.
                                _xx____x______x_xx_xxxxx(status);
                            return;
                        }

                        updateInfo =
                            updateResult.Item;
                        // Replaces the value from the first query, so the final status step sees
                        // the second reply's version, or null.
                        newVersion =
                            updateInfo?.Version; // New version

                        // The nested comment applies below: only a strictly higher version counts
                        // here, unlike the first branch, where any difference was enough.
                        Logger.__xxxx__x_x_x_xxx_x_x_x_(
                            _x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx.
                                _x__xxxxx___x_x__x_x_xx(Decode("", "ì`ç9\u008C>"), channel,
                                    newVersion == null ? Decode("", "\u001D*þ\u00A0AOÒè&Þ") : newVersion.ToString()));

                        // Assembly newer and does not have same number
                        if (newVersion != null &&

                            newVersion > currentVersion)
                        {
                            status._x_x___xx_x_xx_x_x_x_xxx = "";
                            status.__x_xx_x___x__xxx_x_x___ =
                                _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.
                                _x_x_xx_xx_xx_x_;

                            _updateUi.
                                _xx____x______x_xx_xxxxx(status);

                            newerVersionFound = true;

                            // Only major and minor are compared with the stored version, so build
                            // and revision changes do not prompt again; for example, 2.3.5 against
                            // a stored 2.3.1 compares 2.3 with 2.3 and only logs, while 2.4.0
                            // gives 2.4 and shows the dialog.
                            Version newVersionShort = new Version(
                                newVersion.Major, newVersion.Minor);

                            Version remindedVersionShort = null;

                            // Without a stored version there is nothing to compare, so the dialog
                            // shows.
                            if (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___xxx__x___x___x_x_x_xx != null)
                            {
                                remindedVersionShort = new Version(
                                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___xxx__x___x___x_x_x_xx.Major, __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___xxx__x___x___x_x_x_xx.Minor);
                            }

                            if (manual ||
                                remindedVersionShort == null ||
                                newVersionShort > remindedVersionShort)
                            {
                                string title = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("", "Ù\u007F-Q\u001EËc"),
                                            0);

                                string
                                    message =
                                        updateInfo.Message;

                                string okButton = _xxxxx__xxxxxxx_xx____xx
                                    .GetText(Decode("\u0003'40\u000C\r_-\u000Fâìàþ\u008CåÕÖÌ«\u0081¼¨\u0084", ""),
                                        0);

                                string dialogResult = null;

                                // Same dialog type as in the first branch, but the last argument
                                // is true, and no download or install path follows from this
                                // dialog.
                                Application.Invoke(() =>
                                {
                                    using _____x__xx__x___xxxx_xxx
                                        dialog = new _____x__xx__x___xxxx_xxx(
                                            updateInfo.Version,
                                            title,
                                            message,
                                            okButton, manual,
                                            true);

                                    dialogResult =
                                        dialog._xxxx____xx___xxx_xx__xx(_x___x__x_xxx_xxx__x__xx
                                            .Current);
                                }, false);

                                if (dialogResult ==
                                    okButton)
                                {
                                    // With no download page, confirming only logs; nothing is
                                    // opened.
                                    if (updateInfo.DownloadPage !=
                                        null)
                                    {
                                        Application.ExecuteOnApplicationThread(
                                            () =>
                                            {
                                            string editionSuffix =
                                                    "";

                                            // For every edition except the one compared here, the
                                            // page address gets a suffix from the matching entry;
                                            // Single throws if zero or more than one candidate
                                            // matches.
                                            if (__xx_x___xx_xxx_x____x.___xxx__x__xxxxxx__xxx_ !=
                                                _xx_xx____xx___x_x__x.___x_xxxx___x______xx__x.
                                                _xx_x_x_x__xx_xx_x)
                                            {
                                                _xx_xx____xx___x_x__x.___x_xxxx___x______xx__x edition =
                                                    __xx_x___xx_xxx_x____x
                                                    ._x_x_xx__xxx_x_x__xx_xx_
                                                    ._xx_x__x__xxx_xx___xx_x
                                                    .Single(
                                                        candidate =>

                                                            candidate.
                                                                _xx_xxxx__xxxx__x___x ==
                                                            __xx_x___xx_xxx_x____x.
                                                            ___xxx__x__xxxxxx__xxx_);

                                                editionSuffix =
                                                    Decode("",
                                                        "") +
                                                    edition._____xxxx__xxxx___xx_;
                                            }

                                            // Runs on the application thread and is queued without
                                            // waiting, like the other page openings.
                                            ______x__x_xxx_x____x_.__x_x_xxx__x_x__x__xxx__(
                                                updateInfo
                                                    .DownloadPage +
                                                editionSuffix, true);
                                        }, true);
                                    }
                                    else
                                    {
                                        Logger._x_xxx_xx__x__x____x___x(_x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx
                                                ._x__xxxxx___x_x__x_x_xx(
                                                    string.Concat(
                                                        Decode(
                                                            "óÑ²¢¿µ\u0080\u008C¿\u0097\u009A`,d{R\u0008ACQ(k46\u0012G\u001E\u0014\u0015çªäèûÇÙÑ\u009B¶¦ð",
                                                            "\u0092\u008B£õ"),
                                                        $"{newVersion}")));
                                    }
                                }
                            }
                            else
                            {
                                // Reached when the higher version's major and minor are not above
                                // the stored version on an automatic check.
                                Logger.__xxxx__x_x_x_xxx_x_x_x_(_x_xx_x_xx__x_x_xx_x_x_
                                        .____xx__xxx_xxxxxx_xx_xx.
                                        _x__xxxxx___x_x__x_x_xx(string.Concat(Decode("", "s^µd\u000Fks\u0005"), $"{newVersion}")));
                            }
                        }
                    }
                }

                // Covers every path that found no higher version, including when the second query
                // was skipped or found an equal or older one.
                if (!newerVersionFound)
                {
                    if (manual)
                    {
                        // The wording depends on whether any version was reported; the no-version
                        // text is formatted with the channel name.
                        if (newVersion != null)
                        {
                            status._x_x___xx_x_xx_x_x_x_xxx = _xxxxx__xxxxxxx_xx____xx
                                .GetText(Decode("", "í»\u00A0bTb\u0016Æ\u0017Â%È"), 0);
                        }
                        else
                        {
                            status._x_x___xx_x_xx_x_x_x_xxx = _xxxxx__xxxxxxx_xx____xx
                                .GetText(Decode("ÃçôðÌÍ\u009FíÏ¢¬\u00A0¾Ì§\u009F¡\u009Bt~}tLhFVW)-16\u0004'\u00015\u0015ååüüÌ", "[\u0015ÉMbÑ·Þ"),
                                    new[] { channel.ToString() });
                        }

                        status.__x_xx_x___x__xxx_x_x___ =
                            _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.
                            _x_x_x_x_xx__x___xx___;

                        _updateUi.
                            _xx____x______x_xx_xxxxx(status);
                    }
                    else
                    {
                        // An automatic check with no newer version clears the text without telling
                        // the user, only changing the status state.
                        status._x_x___xx_x_xx_x_x_x_xxx = "";
                        status.__x_xx_x___x__xxx_x_x___ =
                            _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.
                            _x_x_xx_xx_xx_x_;

                        _updateUi.
                            _xx____x______x_xx_xxxxx(status);
                    }
                }
            }
        }
    }
}
