/*
 * Checks a server for a newer or different application version on a selected release channel and
 * walks the user through the outcome. Two public entry points start the same asynchronous check on
 * the thread pool, one automatic and one user-initiated. The check pushes a shared status object
 * to the host as it moves from busy to idle or error. It uses either a factory-made connector or
 * one from the provider, compares the reported version with the entry assembly's version, and then
 * shows a dialog. Depending on the user's choice, it opens a page, downloads an installer with
 * progress, or hands a version to the platform update logic.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xx____x_xx_xxxx_xxxxx_x {

    /// <summary>
    /// Owns no mutable instance state besides its injected collaborators, so one instance can start
    /// several checks; all cross-check memory lives in the settings object and the shared static
    /// state it reads.
    /// </summary>
    public class _x_xxx_xx__x_x_____xx_x_ {

        /// <summary>
        /// Fallback channel. The check uses the same enum member when the stored channel text does
        /// not parse.
        /// </summary>
        public const WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xx_xxx_xx___x____x
            _xx_xxx__xx_____x___x__ = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xx_xxx_xx___x____x._x____x___xx_____x_;

        /// <summary>
        /// Receives a version to install (with a true flag) and supplies the local path an
        /// installer for a version is downloaded to.
        /// </summary>
        private readonly IPlatformUpdateLogic
           _platformUpdateLogic;

        /// <summary>
        /// Receives every status update, question dialog and error message the check produces.
        /// </summary>
        private readonly WelreLio.___xx_x_x_x_x__xx____x__.UserMessageService
            _updateHost;

        /// <summary>
        /// Holds the channel name as text, the time of the last successful query and a remembered
        /// version written when the user declines to install.
        /// </summary>
        private readonly __x____xxxx_x_xx___x_xx_
            _updateSettings;

        /// <summary>
        /// Source of a connector for the currently selected server; used whenever that selection is
        /// not the special enum value tested in the check.
        /// </summary>
        private readonly WelreLio._x______xxxx_x_x__x_xx_._xx__x_xx_xxxx_xx___xx
            _connectorProvider;

        /// <summary>
        /// Used instead of the provider only when the server selection equals that special enum
        /// value; its connector also serves the refresh query later.
        /// </summary>
        private readonly WelreLio._x______xxxx_x_x__x_xx_.__xxxxxx_xx__xx___xxx__.IServerLogicConnectorFactory _serverLogicConnectorFactory;

        /// <summary>
        /// Static, so it affects every instance. While true, automatic starts do nothing and any
        /// running check logs one line and stops before contacting a server.
        /// </summary>
        public static bool _xxx____x_x__xx_xxxxxx { get; set; }

        /// <summary>
        /// Stores the collaborators as given; nothing is validated here, so a null shows up only
        /// when the check first uses it.
        /// </summary>
        public _x_xxx_xx__x_x_____xx_x_(
            IPlatformUpdateLogic platformUpdateLogic,
            WelreLio.___xx_x_x_x_x__xx____x__.UserMessageService updateHost,
            __x____xxxx_x_xx___x_xx_ updateSettings,
            WelreLio._x______xxxx_x_x__x_xx_._xx__x_xx_xxxx_xx___xx connectorProvider,
            WelreLio._x______xxxx_x_x__x_xx_.__xxxxxx_xx__xx___xxx__.IServerLogicConnectorFactory
                serverLogicConnectorFactory) {
            _platformUpdateLogic = platformUpdateLogic;
            _updateHost = updateHost;
            _updateSettings = updateSettings;
            _connectorProvider = connectorProvider;
            _serverLogicConnectorFactory = serverLogicConnectorFactory;
        }

        /// <summary>
        /// Automatic entry point. It never blocks the caller, because the work is queued with
        /// Task.Run.
        /// </summary>
        public void __xxx_x___x______xx____x()
        {
            // Checked here and again inside the check, because the flag can change between
            // queueing and running.
            if (_xxx____x_x__xx_xxxxxx) {
                return;
            }

            // An automatic check runs only when a flag on the shared state is false and a second
            // flag below it is true; otherwise the call does nothing.
            if (!_x__x_x_xx____x____xx_xx._xxx_x_x_xx_x__xx_xxxx
                &&
                _x__x_x_xx____x____xx_xx
                    ._x__x_x_xx__xxx__xx_xxxx._xxxx_xxxxxx__x_xx_x_x) {
                // The lambda does not await the inner task, so the outer task finishes as soon as
                // the check reaches its first await. Because of that, the inner task is wrapped
                // for exception logging separately; otherwise failures after the first await would
                // go unlogged.
                WelreLio._xxxxxx__xx__xx_xxxxxx._xxx_x____x_xxxxxx_xx_x_.EnableExceptionLogging(Task.Run(() => {
                    WelreLio._xxxxxx__xx__xx_xxxxxx._xxx_x____x_xxxxxx_xx_x_.EnableExceptionLogging(
                        CheckForUpdatesAsync(false));
                }));
            }
        }

        /// <summary>
        /// User-initiated entry point. It skips the automatic gate and passes true, which makes the
        /// check show dialogs and report "nothing found" as an error status instead of staying
        /// silent.
        /// </summary>
        public void __xx___xxx___x____x_x__()
        {
            WelreLio._xxxxxx__xx__xx_xxxxxx._xxx_x____x_xxxxxx_xx_x_.EnableExceptionLogging(Task.Run(() => {
                WelreLio._xxxxxx__xx__xx_xxxxxx._xxx_x____x_xxxxxx_xx_x_.EnableExceptionLogging(
                    CheckForUpdatesAsync(true));
            }));
        }

        /// <summary>
        /// Reverses a position-dependent XOR; applying it again with the same key restores the
        /// input. Only the first four key characters are read, so the key needs at least four.
        /// </summary>
        private static string Decode(string text, string key) {
            // The sum of four characters can exceed the char range; the cast keeps only the low 16
            // bits, because unchecked arithmetic is the default.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                // % binds tighter than ^, so each character is XORed with (seed + 7i) mod 255,
                // which only touches its low 8 bits. With seed 100: position 0 uses 100, position
                // 1 uses 107, position 22 uses 254, and position 23 wraps to 261 mod 255 = 6.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Runs the whole check. It queries the server, decides whether to offer anything, shows
        /// the dialog, and may download an installer. Each exit path leaves the status idle or
        /// error, except the download path, which stops at its second question with status idle.
        /// </summary>
        private async Task CheckForUpdatesAsync(bool userInitiated)
        {
            // Logs one line, including which kind of start it was, and returns before any status
            // is shown.
            if (_xxx____x_x__xx_xxxxxx) {
                _x___xx_x_xx__x__x_xx_x.___xx__x__xx___x__x_x_x(
                    WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                        Decode("ýÜ¬¦¢¾°\u0082Ì", "ÜLå¥\u0016X")
                        + (userInitiated
                            ? Decode("`oFX", "")
                            : Decode("ÿêéÕÍÂ", "1²ËÜÀ@")) + Decode(
                            "â\u00A0¾¾ª\u008C\u008D\u0087\u009Ff)broPI@Na. $}\u0011\u001B\u0016\u0018ôâ\u00A0", "")));
                return;
            }

            // When a version is already recorded in the shared state, the server is not contacted.
            // An automatic check simply returns, and a user-initiated one only asks whether to go
            // ahead with that version.
            if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_x__xxxx_x___x____xx__ != null) {
                if (userInitiated) {
                    var pendingVersion = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_x__xxxx_x___x____xx__;
                    // The dialog returns the chosen button text. The code proceeds only when that
                    // text equals one specific localized label, so labels and comparison must come
                    // from the same localization.
                    if (_updateHost._x__x___x_xx_xxx__x__x_(
                            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                Decode("ØÊËÝ×Øè\u0098¤¿\u0083\u009D\u0095Ù¬clpb", "/ßËÁ\u001F`\u0083Ù³ÆBT£\u0008"), 0),
                            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                Decode("", "tÂØn^Ry\u00834Ô\u000E^¢P"), 1),
                            new[] {
                                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                    Decode("óÍË²¢ºõ»\u008C\u0083", ""), 0),
                                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                    Decode("IgmTH@\u001Br,", "â\u009EÂÆ\tºx\u0006)"), 0)
                            })
                        == WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("bRZAS-d\u0008=,", "ù¡q\u0013>1åhÑ¤Þ"), 0)) {
                        // Clears the recorded version and copies it into a second member before
                        // handing it to the platform logic, so later checks no longer take this
                        // early return.
                        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_x__xxxx_x___x____xx__ = null;
                        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_____x___xxxxxxx___x_x = pendingVersion;
                        _platformUpdateLogic._x_xxx_xx_xx___x_xx_xx_(pendingVersion, true);
                    }
                }

                // Reached for both start kinds and for either answer, so a recorded version always
                // blocks a fresh query.
                return;
            }

            // A new status object is created busy and is then reused and mutated for the rest of
            // the check. Each later change is made visible by passing it to the host again.
            var status =
                WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___._xxx_xxx_x_x__xx___xx_xx(
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Decode("", ""), 0),
                    WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Busy,
                    WelreLio.___xx_x_x_x_x__xx____x__._x___x_xxx_x__xx_x_x____.Update);
            _updateHost.___xxxx__x_xxxxxx_x_x___(status);
            WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xx_xxx_xx___x____x
                channel;
            // The channel is stored as text. An unknown or empty value falls back to the default
            // constant instead of failing the check.
            if (!Enum.TryParse(_updateSettings._xxxx____x___x_x_xx_____, out
                    channel)) {
                channel =
                    WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xx_xxx_xx___x____x._x____x___xx_____x_;
            }

            // Logs the channel chosen for this check.
            _x___xx_x_xx__x__x_xx_x.___xx__x__xx___x__x_x_x(
                WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                    Decode("", ""), channel));

            WelreLio._x______xxxx_x_x__x_xx_.__xxxxxx_xx__xx___xxx__._x____x____xxxx__xx__x_ connector;
            WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._xx_x_xxxx__xx_____x___<
                WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xx__xx___x_x_x_x__x.__xx_xxx_x_xx__x_x_x> result;
            // The special server selection goes through the factory connector, with a false third
            // argument. Any other selection asks the provider for a connector bound to that
            // selection and uses a different query method.
            if (_x__x_x_xx____x____xx_xx.__xxxx____x_xxxx_xx__x__
                == WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx._x_x_x____xx_xxx__xx_xx_) {
                connector = _serverLogicConnectorFactory.__x_xx_xx_xxxxx__x______();
                result = connector._x____xxx_xxxxxxxx__x___(channel, _x__x_x_xx____x____xx_xx._xxxx___x_x_xxx___xxx, false);
            }
            else {
                connector = _connectorProvider.__x____xx____xx__xx_x__(_x__x_x_xx____x____xx_xx.__xxxx____x_xxxx_xx__x__);
                result = connector.___xxxx_x____x_xxxx_xx_x(channel);
            }

            // Both query methods return the same wrapped result type. The cast exposes an error
            // test and an Errors list; only the first error is logged.
            var outcome = (WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<
                WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._xx_x_xxxx__xx_____x___<
                    WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xx__xx___x_x_x_x__x.__xx_xxx_x_xx__x_x_x>>)result;
            // On a failed query, the check logs the error, shows a localized error status and
            // stops. It does not record a last-check time.
            if (outcome.__xxx_x_xx_xx__x_xx_xxx_()) {
                _x___xx_x_xx__x__x_xx_x._x___x_x_xxx_xxx_xxx_x(
                    WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                        Decode("©jxgzCB]FZ6&q9+\u0012\u0008\u0019\u000Bö©äø¾ÆÄÖÙªè©¹¯Ä\u009E\u0082\u009D`|j,=",
                            "-¾¤l+þ\u0010¶æ§")
                        + outcome.Errors.FirstOrDefault()));
                status._xxx__xx___x_xxxx_____ =
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Decode("¸mj~vG\t{EX\">4v\u001C\u000E\u0008\u0017\u0010ÄèùûûÁ",
                            ""),
                        0);
                status.___xxx_x_x____xxxxx___x =
                    WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Error;
                _updateHost.___xxxx__x_xxxxxx_x_x___(status);
                return;
            }

            // The item and its version can be null. Null is logged with a placeholder and leads to
            // the "latest or unreadable" branch below.
            var info = result.Item;
            Version latestVersion = info?.Version;
            // Recorded in UTC, and only after a successful query, whether or not anything will be
            // offered.
            _updateSettings.____xxx____xxxx_xx__x___ = DateTime.UtcNow;

            _x___xx_x_xx__x__x_xx_x.___xx__x__xx___x__x_x_x(
                WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                    Decode("", "Ã{$e#¦#¶Z"),
                    channel, latestVersion == null
                        ? Decode("", "(ÚroÌý\u0095")
                        : latestVersion.ToString())
            );

            // The running program's version. Any difference from the server version, higher or
            // lower, counts as available in the next test.
            var
                currentVersion =
                    Assembly.GetEntryAssembly().GetName().Version;

            // A non-null server version that differs from the running one is offered even when it
            // is lower. That case is treated as the self-update or downgrade path below.
            if (latestVersion != null && latestVersion !=
                currentVersion) {
                //update available

                status._xxx__xx___x_xxxx_____ = "";
                status.___xxx_x_x____xxxxx___x =
                    WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Idle;
                _updateHost.___xxxx__x_xxxxxx_x_x___(status);

                // An automatic check offers a version only if no version is remembered in shared
                // state or the new one is strictly higher. For example, with 3.1 remembered, 3.1
                // again is only logged, while 3.2 is shown. A user-initiated check always shows
                // the dialog.
                if (userInitiated
                    ||
                    _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xx_x___x__x_xxxxxxxx_ == null ||
                    latestVersion > _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.
                        __xx_x___x__x_xxxxxxxx_) {
                    // Reaching this point means the two versions differ, so false here means the
                    // server version is lower than the running one.
                    var isNewer = latestVersion >
                                  currentVersion;

                    var title = isNewer
                        ? WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("", "åRc²"), 0)
                        : WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("\u0007#040\u0001C!\u000Bæèäò°àÍÁÖ¨\u00AD½\u0080¸\u0096\u0098\u009B\u0096oIywtHJPU%",
                                "«\u0093Ê9í6\u00AD"), 0);

                    var message = info.Message;

                    // The self-update path applies only to a lower server version, when a static
                    // flag is set and the server gave no download page.
                    var selfUpdate = !isNewer
                                     && WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x
                                     && info.DownloadPage == null;

                    if (selfUpdate) {
                        // Extends the server's message with a separator and an extra localized
                        // sentence explaining this path.
                        message = message + Decode("7N", "}±T¹°Ï4w±æu0\n}xA´") +
                                  WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                      Decode("ÊüýÏÅÖ\u0096ê¶©µ¯\u0087Ç½\u0096\u0090slxNRMQC[\u0017)\"/\u0008\u001A\n\u0012",
                                          "¡ë¡_Ñ\u0005"), 0);
                    }


                    // The button text doubles as the identity of the install choice, because the
                    // dialog result is compared with it by string equality.
                    var
                        installLabel =
                            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                Decode("LfwqKL\u001Cl0#/!9M.\u001E\u000F\u0011êâõÿ", ""), 0);

                    // A non-empty download page swaps in a different button label. The later
                    // branch tests only for null, so an empty page string still leads to the
                    // download-page branch there.
                    if (!string.IsNullOrEmpty(info.DownloadPage)) {
                        //there is a different download page - link to that too

                        installLabel =
                            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                Decode("J|}OEV\u0016j6)5/\u0007G<\u0012\u001F÷âÞõÓÍ",
                                    "7IW6ß6"), 0);
                    }

                    // Stays null if the dialog never assigns it, and null never equals the install
                    // label, so nothing is installed.
                    string choice = null;

                    //UI
                    Application.Invoke(()
                        => {
                        // The dialog is created and disposed inside Application.Invoke. Its last
                        // argument is false here and true in the refresh path, and the
                        // user-initiated flag is passed through.
                        using (var dialog = new _xxxxx_xxxx_x__xxxxx____(
                            info.Version, title,
                            message, installLabel,
                            userInitiated,
                            false))
                        {
                            choice = dialog._x_xxxxxx_xxxx_x_x_x_x(______xxxxx__x____xxxxxx
                                .MainWindow);
                        }
                    }, false);

                    // Any other answer, including closing the dialog, ends the check with the
                    // status already set to idle.
                    if (choice == installLabel) {
                        if (selfUpdate) {
                            // Opens a fixed location through the helper on the application thread.
                            Application.ExecuteOnApplicationThread(() => {
                                ____x___x_xx___xxx_xx_xx.__x_xxxxx_xxxx____(
                                    Decode("K^EHL|b{,\u0015\u001E^\u0003\u0016àîáûÈÆ\u0081ÕÒ©ä¢«\u008F\u0083\u009B\u0096\u0088w$fqEE\\TU-e$(;\u0007\u0019\u0011VöûÿâüÉÉÀÒ®§»¿³\u0083",
                                        "p¥Y³]×g( ú!t"), true);
                            }, true);
                        }
                        else {
                            // A non-null download page is opened as is; this path adds no server
                            // query text.
                            if (info.DownloadPage != null) {
                                //go to download page

                                Application.ExecuteOnApplicationThread(() => {
                                    ____x___x_xx___xxx_xx_xx.__x_xxxxx_xxxx____(info.DownloadPage, true);
                                }, true);
                            }
                            else {
                                // Download path: status turns busy with progress reset to 0 before
                                // the installer path is requested, so the host shows progress from
                                // the start.
                                status._xxx__xx___x_xxxx_____ =
                                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                        Decode("\u0005!.:2\u0003E'\täæúð²çÅÆÖÓ©¬°²\u008C\u008E",
                                            "e¿ï,\u008C+-"), 0);
                                status.___xxx_x_x____xxxxx___x =
                                    WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Busy;
                                status._xxx_xx__xxx___x__ = 0;
                                _updateHost.___xxxx__x_xxxxxx_x_x___(status);

                                // The platform logic picks the installer location for this
                                // version. An existing file there is deleted so the download
                                // starts fresh.
                                var installerPath = _platformUpdateLogic._______x_xx_x_x__xxxx_x(latestVersion);

                                if (File.Exists(installerPath)) {
                                    File.Delete(installerPath);
                                }

                                // Creates the parent folder, which may not exist yet on a first
                                // download; CreateDirectory does nothing if it already exists.
                                Directory.CreateDirectory(Path.GetDirectoryName(installerPath));

                                try {
                                    _x___xx_x_xx__x__x_xx_x.___xx__x__xx___x__x_x_x(
                                        WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                                            Decode("", "Je\u0015\u008D_"), info.DownloadLink, installerPath));

                                    // The only await in the check. Progress callbacks mutate the
                                    // shared status and push it to the host on each report.
                                    await __x_x_x__xxxxxx_xx_xx
                                        .___x_xxxx_x_x_xx_xx_xx_x(info.DownloadLink, installerPath,
                                            progress => {
                                                status._xxx_xx__xxx___x__ = progress;
                                                _updateHost.___xxxx__x_xxxxxx_x_x___(status);
                                            });
                                }
                                catch (Exception ex) {
                                    // Any download failure is logged, the status goes back to
                                    // idle, and an error message with the exception text is shown.
                                    // Nothing is passed to the platform logic, and the partial
                                    // file is left where it is.
                                    _x___xx_x_xx__x__x_xx_x._x___x_x_xxx_xxx_xxx_x(
                                        WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                                            Decode("í\u00ADÙ", "\u008D¦hùÄ¢6\u0095\u001FæíÊñ"),
                                            ex));
                                    status._xxx__xx___x_xxxx_____ =
                                        "";
                                    status.___xxx_x_x____xxxxx___x =
                                        WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Idle;
                                    _updateHost.___xxxx__x_xxxxxx_x_x___(status);

                                    _updateHost._xx__xxxxxxxxx_x_xxx_x__(
                                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                            Decode("", "¹ByZo+sÀ¯"), 0),
                                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                            Decode("ÊüýÏÅÖ\u0096ê¶©µ¯\u0087Ç´\u0098\u0089ha{zFoQ^R (",
                                                ""), 1) + Decode("7N", "")
                                        + ex.Message
                                    );

                                    // Returns without remembering the version, so a later
                                    // automatic check offers it again.
                                    return;
                                }

                                // After a successful download, the status is set back to idle
                                // before a second question asks what to do with the installer.
                                status._xxx__xx___x_xxxx_____ = "";
                                status.___xxx_x_x____xxxxx___x =
                                    WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Idle;
                                _updateHost.___xxxx__x_xxxxxx_x_x___(status);
                                // Reuses choice for the second answer, which comes from the host's
                                // own dialog rather than the Xwt one.
                                choice =
                                    _updateHost._x__x___x_xx_xxx__x__x_(
                                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                            Decode("x*+=78H8\u0004\u001Fãýõ¹ÌÀÍ×Ã", "Î#Nû\u0082§"),
                                            0),
                                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                            Decode("", ""), 1),
                                        new[] {
                                            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                                Decode("L`hWE_\u0016f#>", "\u0091hó $ÍÝ1å"), 0),
                                            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                                Decode("JzbiKE\u001Cw/", "<ÉÄ=¢g"), 0)
                                        });

                                if (choice == WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                        Decode("íÃÉ°¤¼÷¹\u0082\u009D", "Õó\u009DH\u00086\u0005$®Ê1|·"), 0)) {
                                    // Same hand-off as in the recorded-version branch at the top:
                                    // the version is stored in shared state, then given to the
                                    // platform logic with true.
                                    _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_____x___xxxxxxx___x_x = latestVersion;
                                    _platformUpdateLogic._x_xxx_xx_xx___x_xx_xx_(latestVersion, true);
                                }
                                else {
                                    // Declining stores the version in settings instead, and
                                    // nothing is installed.
                                    _updateSettings._x_x__xxxx_x___x____xx__ =
                                        latestVersion;
                                }
                            }
                        }
                    }
                }
                else {
                    // The notify test failed, meaning this version was already remembered, so only
                    // a log line is written.
                    _x___xx_x_xx__x__x_xx_x.___xx__x__xx___x__x_x_x(
                        WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                            Decode("\u0016\u0001\u0003\u001B\tëç÷·ëÕÈÒÎ¤è¢³®\u0097\u008A\u0095\u009C!n`d=RN@J)( u",
                                "n¥]í$RjD") + $"{latestVersion}"));
                }
            }
            else {
                //we are the latest version or client version cannot be read

                var updateFound = false;
                // The refresh path runs only while a static flag is false and, for automatic
                // checks, only while a second flag under the shared state is false as well.
                if (!_x__x_x_xx____x____xx_xx._xxxxx__x__xxx__xxx_____) {
                    if (userInitiated
                        ||
                        !_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx
                            .____xx___xx_xx_____xx_xx)
                    {
                        // A fresh busy status replaces the earlier one. The refresh query reuses
                        // whichever connector was created above, with the channel and true as its
                        // last argument.
                        status = WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___._xxx_xxx_x_x__xx___xx_xx(
                            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                Decode("`BSU/ `\0,\u0007\u000B\u0005\u001DQÅåñøÉÀÞÐ",
                                    "0¦\u00194à¦]þ75Ü"), 0),
                            WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Busy,
                            WelreLio.___xx_x_x_x_x__xx____x__._x___x_xxx_x__xx_x_x____.Update);
                        _updateHost.___xxxx__x_xxxxxx_x_x___(status);

                        //refresh
                        result = connector._x____xxx_xxxxxxxx__x___(channel, _x__x_x_xx____x____xx_xx._xxxx___x_x_xxx___xxx, true);

                        var refreshOutcome = (WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<
                            WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._xx_x_xxxx__xx_____x___<
                                WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xx__xx___x_x_x_x__x.__xx_xxx_x_xx__x_x_x>>)result;
                        // A failed refresh logs the first error, shows an error status and stops.
                        // Like the first query, it does not write a last-check time.
                        if (refreshOutcome.__xxx_x_xx_xx__x_xx_xxx_()) {
                            _x___xx_x_xx__x__x_xx_x._x___x_x_xxx_xxx_xxx_x(
                                WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                                    Decode("", "") + refreshOutcome.Errors.FirstOrDefault()));
                            status._xxx__xx___x_xxxx_____ =
                                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                    Decode("ËÿüÈÄÕ\u0097\u0095·ª´¨\u0086Ä²\u0090edeS}JFT\\", ""), 0);
                            status.___xxx_x_x____xxxxx___x =
                                WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Error;
                            _updateHost.___xxxx__x_xxxxxx_x_x___(status);
                            return;
                        }

                        // Overwrites the first query's item and version, so the "nothing found"
                        // message below reflects the refreshed result.
                        info = result.Item;
                        latestVersion = info?.Version;

                        _x___xx_x_xx__x__x_xx_x.___xx__x__xx___x__x_x_x(
                            WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                                Decode("", "\u009A÷Ó\u0084bb·YD"),
                                channel, latestVersion == null
                                    ? Decode("i{yp", "ÇÀN0\u0003\u001FTP¨²M")
                                    : latestVersion.ToString()));

                        // Unlike the first branch, only a strictly higher version counts here; an
                        // equal or null result is treated as nothing found.
                        if (latestVersion != null
                            && latestVersion > currentVersion) {
                            status._xxx__xx___x_xxxx_____ = "";
                            status.___xxx_x_x____xxxxx___x =
                                WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Idle;
                            _updateHost.___xxxx__x_xxxxxx_x_x___(status);

                            updateFound = true;

                            // Only major and minor are compared with the remembered skip version.
                            // With 2.5.1 skipped, an automatic check stays quiet for 2.5.3 but
                            // offers 2.6.0, because 2.6 > 2.5.
                            var latestMinorVersion = new Version(
                                latestVersion.Major,
                                latestVersion.Minor);

                            Version skippedMinorVersion = null;

                            if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x__x___x____xx_x_xx__x_ != null)
                                skippedMinorVersion = new Version(
                                    _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x__x___x____xx_x_xx__x_.Major,
                                    _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x__x___x____xx_x_xx__x_.Minor);

                            if (userInitiated
                                || skippedMinorVersion == null
                                || latestMinorVersion > skippedMinorVersion)
                            {
                                //let the user choose

                                var title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                    Decode("", "ÝZ£o´\u008F\u0093kX-y\u0003"), 0);

                                var message = info.Message;
                                var installLabel = WelreLio.___xx_xxx_________xx_x__
                                    .Localization.GetText(
                                        Decode("âÄÕ×\u00AD®þ\u0082®\u0081\u008D\u0087\u009F,EuvlKa\\H$", ""), 0);

                                // As above, stays null unless the dialog assigns it, so dismissing
                                // offers nothing further.
                                string choice = null;

                                //UI
                                Application.Invoke(()
                                    => {
                                    // Same dialog type as the first branch, but with true as the
                                    // last argument.
                                    using (var dialog = new _xxxxx_xxxx_x__xxxxx____(
                                        info.Version, title, message,
                                        installLabel, userInitiated, true))
                                    {
                                        choice =
                                            dialog._x_xxxxxx_xxxx_x_x_x_x(______xxxxx__x____xxxxxx
                                                .MainWindow);
                                    }
                                }, false);

                                // With no download page, the install choice only logs the version,
                                // and no download happens in this branch.
                                if (choice == installLabel) {
                                    if (info.DownloadPage != null) {
                                        //go to download page

                                        Application.ExecuteOnApplicationThread(() => {
                                            // Extra query text is added only when the selection is
                                            // not the special value. Otherwise the page is opened
                                            // unchanged.
                                            var serverQuery = string.Empty;
                                            if (_x__x_x_xx____x____xx_xx
                                                    .__xxxx____x_xxxx_xx__x__
                                                != WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx._x_x_x____xx_xxx__xx_xx_) {
                                                // Single throws unless exactly one server entry
                                                // matches the current selection. That exception
                                                // would escape into the exception logging that wraps
                                                // the task.
                                                var server = _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx._x_x_x_xx___xx__x_xxxx__
                                                    .Single(entry =>
                                                        entry._x_x__xxxxx_x__x__x___xx
                                                        == _x__x_x_xx____x____xx_xx.__xxxx____x_xxxx_xx__x__);
                                                // Appends a fixed prefix followed by the matched
                                                // entry's value to the page address.
                                                serverQuery = Decode("6uz\u007FL@\u000E", "ìØ^äu½\u001Aú:\u001AbeÅ§")
                                                              + server.__x__xx__xx_x_xxx__xxxx_;
                                            }

                                            ____x___x_xx___xxx_xx_xx.__x_xxxxx_xxxx____(info.DownloadPage + serverQuery, true);
                                        }, true);
                                    }
                                    else {
                                        _x___xx_x_xx__x__x_xx_x._xxxxxx_xxx____________x(
                                            WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                                                Decode("9ëüüõÏÆÊåÝ¤¯ñ¯¾\u0095Í\u009A\u008Eof1~pT\rDZ+-p\".\u0001\r\u0007\u001F¡üà¶",
                                                    "") + $"{latestVersion}"));
                                    }
                                }
                            }
                            else {
                                // The skip rule matched, so only the version is logged.
                                _x___xx_x_xx__x__x_xx_x.___xx__x__xx___x__x_x_x(
                                    WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                                        Decode("", "\u000B%Ý¢\u0098pÐ|\u007F") + $"{latestVersion}"));
                            }
                        }
                    }
                }

                // Reached when no higher version was found in the refresh, or when the refresh
                // path was skipped because of its flags.
                if (!updateFound) {
                    if (userInitiated) {
                        // A user-initiated check always ends in error status, with one of two
                        // localized texts depending on whether the server returned any version.
                        // The second text is formatted with the channel name.
                        if (latestVersion != null) {
                            status._xxx__xx___x_xxxx_____ = WelreLio.___xx_x_x_x_x__xx____x__.
                                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                    Decode("¯\u009B\u0098mgh8HTOSM%i\u000F9.\u0006\u000B\u0015\u00016èþàúÎÅÕÓ",
                                        "ÁÝï\\áÊu\rHâ"), 0);
                        }
                        else {
                            status._xxx__xx___x_xxxx_____ = WelreLio.___xx_x_x_x_x__xx____x__.
                                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                    Decode("K\u007F|HDU\u0017\u00157*4(\u0006D?\u0017)ãÿçòÍÇñÁß¬\u00A0²¸\u008D\u008D\u00A0\u0098¾mm}tDD",
                                        "·ªq;\u0088\u00ADêo\u0008\u0007¤5?°8`"), channel.ToString());
                        }

                        status.___xxx_x_x____xxxxx___x =
                            WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Error;
                        _updateHost.___xxxx__x_xxxxxx_x_x___(status);
                    }
                    else {
                        // An automatic check with nothing to offer clears the text and goes idle,
                        // so the user sees no message.
                        status._xxx__xx___x_xxxx_____ = "";
                        status.___xxx_x_x____xxxxx___x =
                            WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Idle;
                        _updateHost.___xxxx__x_xxxxxx_x_x___(status);
                    }
                }
            }
        }

        //create logger for updating
        public static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger _x___xx_x_xx__x__x_xx_x =
            WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(
                Decode("", "\u0094f\u0086[@¼Ê"));
    }
}
