/*
 * Prepares the application's licensed features and handles some supporting jobs: copying a harvest
 * file into an upload folder, showing dialogs raised by an event, and reading license data for a
 * server. __xxxxxxxxx_xxxxxx_ is the full sequence. It runs the gate check
 * _xx_x____x___xxxxxx____, then _xxx__x______xxxxxxxxx__, which can load the active server's
 * license into the settings object _x_x_xx___xxx_xx_x_x_xx_ before it runs startup and service
 * steps. Each path ends in __xxxxx_xxx_x__xx__xxxx. The static flag ____xx________xx__xxx__ is set
 * on the first setup run and lets later runs skip straight to that final step. License reads go
 * through __xx__xxx_x__x_____x___x keyed by the server's _xxxxxx_x_x______xx__xx_ value.
 */
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using OpenAI._xxxx_x_____xx_x___x__x;
    using OpenAI._xxxx_x_____xx_x___x__x.__xx__x___x__xx___x;
    using WelreLio._x____xx_x__x_____x__;
    using WelreLio._x____xx_x__x_____x__._xx_xxx________x__x___;
    using WelreLio._x____xx_x__x_____x__._xx_xxxx_xx_xx______;
    using WelreLio._x____xx_x__x_____x__._xx_xxxxx__xxx______;
    using WelreLio._x____xx_x__x_____x__._xx_xx_x__x__xxx_x__;
    using WelreLio._x____xx_x__x_____x__._xx_xx_xxxx__x__x___;
    using WelreLio._x____xx_x__x_____x__._xx__x_xx_____xx____;
    using WelreLio._xx__x______x_xxx__xxxxxx;
    using WelreLio._xx_xx_x___xxx_x_xx__;
    using WelreLio._xx_xx_x____xxxx__x__x.__xxxx__x_________x;
    using WelreLio.__x__xx_x___xx____x__x__x;
    using WelreLio.__x_xx_xx__xx___xx____x;
    using WelreLio.__x_xxxxxxx_xx_xx_x_;
    using WelreLio.__x_xxxx_xxxx_x_xxxxx;
    using WelreLio.__x_x_x_x___xxx_xx____x;
    using Xwt;

    /// <summary>
    /// Provides allow pro features configuration and management.
    /// </summary>
    public partial class _xx_xxx__x_xx__x__x__x__ : IAllowProProvider
    {
        /// <summary>
        /// Copies a harvest file into an upload folder.
        /// The file is only copied when it is newer than the existing marker file; a marker file is created upon success.
        /// </summary>
        /// <param name="uploadFolder">The folder the harvest file is copied into.</param>
        /// <param name="harvestFile">The path of the harvest file.</param>
        private static void ___xxxxx__x_xx___xx_x_(string uploadFolder, string harvestFile) {
            // The folder is created before the null check, so it exists even when no harvest file
            // is given. CreateDirectory does nothing when the folder is already there.
            Directory.CreateDirectory(uploadFolder);
    
            // A null harvest file cannot name a marker, so a message carrying the upload folder is
            // passed to __x____xx__x__x___x__x and nothing is copied.
            if (harvestFile == null) {
                __x____xx__x__x___x__x.__x_xxx______x____xxxxx_(
                    WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                        _xxx___xx_x_xx_x____x_x("\u009E\u009B\u008EqitZjHIX^\u0012($?~\u000C\u001FS\u0014ôäã¶ûËÙ\u0092", "") + uploadFolder)
                );
                return;
            }

            // The marker name is the harvest file's name plus the _x___xxxx__x___xx__x_ suffix,
            // placed in the upload folder. For example, harvest "C:\data\h.db" and folder "U" give
            // "U\h.db" followed by the suffix.
            string uploadMarkerFile = Path.Combine(uploadFolder, Path.GetFileName(harvestFile) + _x___xxxx__x___xx__x_);
    
            if (File.Exists(uploadMarkerFile)) {
                var markerLastWriteTime = File.GetLastWriteTime(uploadMarkerFile);
                var validDate = new DateTime(2024, 5, 25);
    
                // The copy is skipped only when the marker is newer than both the harvest file and
                // the fixed cutoff date. A marker written on or before the cutoff counts as stale
                // even if the harvest file is older.
                if (markerLastWriteTime > File.GetLastWriteTime(harvestFile) && markerLastWriteTime > validDate) {
                    // Upload marker is newer than the harvest file, do not copy
                    return;
                }
    
                // The stale marker is removed before copying. If the copy then throws, no marker
                // is left, so the next call tries again.
                File.Delete(uploadMarkerFile); // Delete the old marker
            }
    
            // When the source is missing, a message naming the harvest file is passed on and no
            // marker is created.
            if (File.Exists(harvestFile)) {
                // The marker is created only after the copy call returns without an exception.
                // File.Create(...).Dispose() makes an empty file and releases its handle at once.
                // Its last-write time is what the comparison above checks on later calls.
                try {
                    // Perform the copy operation
                    WelreLio._xx_xx__xx__xxxxx_x_xx__._x_x_xx_x__x___xx__x____._x_x_xx_xxxxx__xxx____xx(harvestFile, uploadFolder, true);
                    // Create the marker file with today's date stamp
                    File.Create(uploadMarkerFile).Dispose();
                    // Log the successful copy
                    __x____xx__x__x___x__x._x_x__xx___x_x___x__xx_x(
                        WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                            _xxx___xx_x_xx_x____x_x("ÿÆÙ¢\u00AD¼¥»\u0091\u0087\u009E\u0080!mwboEHF\\$g", "\u000EQÒzn7") + harvestFile + _xxx___xx_x_xx_x____x_x(">QC\u0013", "") + uploadFolder)
                    );
                }
                catch (Exception ex) {
                    // The failure is reported with the harvest path, the folder and the exception
                    // message, and is not rethrown, so the caller carries on.
                    __x____xx__x__x___x__x.__x_xxx______x____xxxxx_(
                        WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                            _xxx___xx_x_xx_x____x_x("Îø½áÓÑÜ°³§º²Ã\u0085\u0092\u009Buu|px\u0003]YQS#m&>\u0011\u001D\u001F\u0005\u0017ëë³îÉÍ\u008FÍ\u008D¹ë¦¶À\u009Cß\u0088Æ$p d", ""),
                            harvestFile,
                            uploadFolder,
                            ex.Message)
                    );
                }
            }
            else
            {
                // Source file does not exist
                __x____xx__x__x___x__x._x_x__xxx_x_xxx_____xxxx(
                    WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                        _xxx___xx_x_xx_x____x_x("", "\u00912,ã¢\u0098¾À"), harvestFile));
            }
        }

        /// <summary>
        /// The handler body runs through Xwt.Application.Invoke, which hands the work to the UI
        /// loop, so an event raised off the UI thread can still build windows.
        /// </summary>
        private static void _x__x___x_x_xxxxx_xxx_xx(object sender, WelreLio._xx_xx_x___xxx_x_xx__.__xxxx_____xx___xx_x_x__ args)
        {
            Xwt.Application.Invoke(() =>
            {
                // When the title equals the localized text, the message goes to
                // _x_x_x_x_x_______xxxxx_ with false instead of building a dialog, and args gets
                // no result.
                if (args.___xx_xx_x__xxx_xx ==
                    WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(
                        _xxx___xx_x_xx_x____x_x("GzjsX@BFP/)`\0,\u0004\u0018\u0010\u001C\u001AÒâÄéÍ", "\u000F`°à,Åâ^L")))
                {
                    _x_x_x_x_x_______xxxxx_(args._x_x__xxxxxxxxxxxxx_x, false);
                }
                else
                {
                    // The using block disposes the dialog once its result has been read. The title
                    // and message come from args, and the content is word-wrapped at a requested
                    // width of 500.
                    using (var dialog = new __xxxxxxx___x_x_x____xxx())
                    {
                        ((WindowFrame)dialog).Title =
                            args.___xx_xx_x__xxx_xx;

                        dialog.Content = new _x_xx__xxx_x_____x_x_x__(
                            args._x_x__xxxxxxxxxxxxx_x)
                        {
                            Margin = 10,
                            Wrap = WrapMode.Word,
                            WidthRequest = 500
                        };

                        // The first entry of the button list is the primary one and the rest are
                        // secondary. Index 0 means the list must have at least one entry, or this
                        // line throws.
                        var buttons = args._x_x_xxxxx_x__xx___xxx_[0];
                        var secondaryButtons =
                            args._x_x_xxxxx_x__xx___xxx_.Skip(1).ToArray();
                        dialog.____xx____x_x_x__xx_x(buttons, secondaryButtons);

                        // The dialog's result is written back into args, which is how the code
                        // that raised the event gets the user's choice.
                        args._xxx_x_xxxxx__xxxx____xx = dialog._x___x_x__xxx___x___x_(_x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_);
                    }
                }
            }, false);
        }

        /// <summary>
        /// The setup order matters here: optionally load the license, then the startup task, then
        /// the call with true, then services. Settings are applied last.
        /// </summary>
        public static void _xxx__x______xxxxxxxxx__(bool runStartupTask, bool enableFlag,
            bool saveSettings,
            bool loadLicense, bool runServices)
        {
            // On a repeat call, when the property on _xxxx_x___xxxxxx_xxxx_x_ is also true,
            // license loading, the startup task and services are all skipped. Only the enable flag
            // and the optional save are applied.
            if (____xx________xx__xxx__ && _xxxx_x___xxxxxx_xxxx_x_.__xxx__xx____x_x_x__x_xx)
            {
                __xxxxx_xxx_x__xx__xxxx(enableFlag, saveSettings);
                return;
            }

            // The flag is set before any work, so a later call takes the short path above even if
            // this run throws partway.
            ____xx________xx__xxx__ = true;

            if (loadLicense && __xx__xxx_x__x_____x___x._xx_xxx_x__xxx__x__x_xxx != null)
            {
                // The active server is the first entry whose identifier equals
                // __x_xx__xxx_xxx__xx__x__ and whose __xxx__x__x_xx_x__x_x__ flag is true. If no
                // entry matches, the license fields are left as they were.
                _x_x_xx___xxx_xx_x_x_xx_._x___x__x_x___x_x__xxx = __x_xx__xxx_xxx__xx__x__;
                var activeServer = __xx__xxx_x__x_____x___x._xx_xxx_x__xxx__x__x_xxx
                    .FirstOrDefault(server =>
                        server._xxxxxx_x_x______xx__xx_ == __x_xx__xxx_xxx__xx__x__ &&
                        server.__xxx__x__x_xx_x__x_x__);

                if (activeServer != null)
                {
                    // A null license, meaning the read failed or was not valid, also leaves the
                    // earlier license fields in _x_x_xx___xxx_xx_x_x_xx_ untouched.
                    var license =
                        __xx__xx__x_x_x__xxx____(activeServer);
                    if (license != null)
                    {
                        _x_x_xx___xxx_xx_x_x_xx_.____xxx_x_xxx_xx__xxxx_x =
                            license.LVer;
                        _x_x_xx___xxx_xx_x_x_xx_._____x______x_xx______xx =
                            license.LVUntil;
                        _x_x_xx___xxx_xx_x_x_xx_.___x___x_x___xx_xx_____ =
                            license.LHCheck;
                        _x_x_xx___xxx_xx_x_x_xx_._xxxx___x_xxx___x__x_x =
                            license.ServicesExpiration;
                        _x_x_xx___xxx_xx_x_x_xx_.___xxx___xxx_x_xxx_xxxx =
                            license.AccountType;
                        _x_x_xx___xxx_xx_x_x_xx_.__x_x__x__xxxx_xxx_x__ =
                            license.Message;
                    }
                }
            }

            if (runStartupTask)
            {
                __xx____x___x_x___xxx__x._x__x_x____xxxxxxxxx_x__();
            }

            _x_x_x__xxxx_x_xxxx_x__x.____x__xxx_xxxxx_x_xxxx_(true);

            // Services start only when all three of enableFlag, runServices and
            // ___xxx_xx_x__xx_x_xx___x are true.
            if (enableFlag && runServices && ___xxx_xx_x__xx_x_xx___x)
            {
                _xxxx_x___xxxxxx_xxxx_x_.__x______x_xxxx__x_x_x_();
            }

            __xxxxx_xxx_x__xx__xxxx(enableFlag, saveSettings);
        }

        /// <summary>
        /// The method clears __xxxx_xx____x_x___x____, sets _xx_____x___xxx_x_x_x__ to enableFlag,
        /// and persists the settings only when saveSettings is true. The call on the instance from
        /// ___xx_x___x_x__xx__xx_x_ comes before both.
        /// </summary>
        public static void __xxxxx_xxx_x__xx__xxxx(bool enableFlag, bool saveSettings)
        {
            ___xx_x___x_x__xx__xx_x_._xxxx_xx_x_x_xxxx____xxx<WelreLio._x____xx_x__x_____x__.__x__x___x________xx>()
                ._x___xx_x_x__x____x__x_x();
            _x_x_xx___xxx_xx_x_x_xx_.__xxxx_xx____x_x___x____ = false;
            _x_x_xx___xxx_xx_x_x_xx_._xx_____x___xxx_x_x_x__ = enableFlag;

            if (saveSettings)
            {
                __xx__xxx_x__x_____x___x._xx____x__xx__x_x_xx__x();
            }
        }

        /// <summary>
        /// The method returns false only when __xxxx___xx_xxxx__xx_xx_ reports the condition and
        /// the choice returned by __x__xx_xxxx_x___x_x differs from key. In every other case it
        /// returns true. For example, if the second option string comes back, setup is refused.
        /// </summary>
        public static bool _xx_x____x___xxxxxx____()
        {
            if (__xxxx___xx_xxxx__xx_xx_.___xx__x___x_x_______xxx())
            {
                var key =
                    WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(
                        _xxx___xx_x_xx_x____x_x("ðÕ¬¥®¸¹Êª\u0082\u0089malwiMD\\\u0017\u00112'!", "ÈIt-_\u0094Ï\u00A0\u008E\u0092x¡\t"));
                var current =
                    __xxxx___xx_xxxx__xx_xx_._xxxx_xxx__xxxxxx_xxx_();

                // The two option strings are passed in order, key first. The current value from
                // _xxxx_xxx__xxxxxx_xxx_ is formatted into the message text.
                if (
                    _xxxxxxxxxx_xx__x_xx___x.__x__xx_xxxx_x___x_x(
                        WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(
                            _xxx___xx_x_xx_x____x_x("", "")),
                        string.Format(
                            WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(
                                _xxx___xx_x_xx_x____x_x("J|}OEV\u0016o4\"7>\u0011\u001A<\u001E\u0018àëæûÓÌ\u0081æÏ«¦¢\u00AD", "\u0096ßÞ¸+xy~»")), current),
                        new[]
                        {
                            key,
                            WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(
                                _xxx___xx_x_xx_x____x_x("", "Ö\u0099áth*D"))
                        }) != key)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The two null-conditional calls run before the check. If the check fails, the method
        /// returns false before any setup work.
        /// </summary>
        public static bool __xxxxxxxxx_xxxxxx_(bool runStartupTask, bool enableFlag, bool saveSettings,
            bool loadLicense = true, bool runServices = false)
        {
            _xx__xx___x___x__xxxx_xx?.____x_xxx___xx_xx();
            ___x_x_xxxxxx___xx_x_x_?._x__xxx___x_xxxxx__x_x_();
            if (!_xx_x____x___xxxxxx____()) return false;

            _x__xxxx___x_____xx_x_._____xxxxxxx___xxxxx___x();

            _xxx__x______xxxxxxxxx__(runStartupTask, enableFlag, saveSettings, loadLicense,
                runServices);

            // _x___x_xxxxx__x__x___xx_ is disposed only after setup has run. The ?. operator skips
            // the call when it is null.
            _x___x_xxxxx__x__x___xx_?.Dispose();

            // The suffix text is added only when the features are not enabled. With enableFlag
            // true it is empty.
            var suffix = enableFlag
                ? ""
                : _xxx___xx_x_xx_x____x_x("á®®µ¸\u0080Ë\u0093\u0097!m}drV\u0007\u0012Q!#n!3C\u0008\u0014X\u001CêâçþÆ\u0089ÑÙÚ", "");
            // The message embeds the entry assembly's version between the fixed text pieces.
            var message = string.Concat(_xxx___xx_x_xx_x____x_x("ÞùýÝÔÌÝÕâá¦", ""),
                $"{System.Reflection.Assembly.GetEntryAssembly().GetName().Version}",
                _xxx___xx_x_xx_x____x_x("\u0086", "Å{\u001BSaÈ"),
                suffix, _xxx___xx_x_xx_x____x_x("k%8\u0013G\u001D\0\u001FàïâëùÓÁØÂâª¼¸\u00AD\u0080\u0088Ý", "\u008Bå|]!fæwþÀ;²j"));
            // One piece is appended per character of the message, so a 40-character message gives
            // 40 repetitions. The border therefore tracks the message's length.
            var border = new StringBuilder();
    
            for (var i = 0; i < message.Length; i++)
            {
                border.Append(_xxx___xx_x_xx_x____x_x("\u009C", "9ÃÉø\u0093\u000Eº~©"));
            }

            __x____xx__x__x___x__x._x_x__xx___x_x___x__xx_x(
                WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                    _xxx___xx_x_xx_x____x_x("G", "") + message + _xxx___xx_x_xx_x____x_x("(", "Ð\\µ?j·ùvÎæ") + border.ToString() + _xxx___xx_x_xx_x____x_x("fyp", "")));

            // The application is asked to exit before the method returns true, so a true result
            // means setup finished and shutdown was requested.
            Xwt.Application.Exit();
            return true;
        }

        public static bool ___x_xx_____xx_xxx______ { get; private set; }

        /// <summary>
        /// Gets the account type from the license file of the given server.
        /// </summary>
        /// <param name="server">The server configuration whose license is read.</param>
        /// <returns>
        /// The account type of the license, or the default account type when no license is available.
        /// </returns>
        public static WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx___xx__xx__xxx______ ___x___x_xxxx_x__x__x__(WelreLio
            ._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______ server)
        {
            // A null server, or a license that could not be read, falls back to the Demo account
            // type.
            if (server != null)
            {
                var license =
                    __xx__xx__x_x_x__xxx____(server);

                if (license != null)
                {
                    return license.AccountType;
                }
            }
            
            return WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx___xx__xx__xxx______.Demo;
        }

        /// <summary>
        /// This helper is shared by the setup method and the account-type lookup, and both treat
        /// its null result as no license. The read is keyed by the server's identifier with the
        /// ____x_xxx__xxxxx__x____ option.
        /// </summary>
        private static WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___._xx__x_xx___xxxxx_x_xx__ __xx__xx__x_x_x__xxx____(WelreLio
            ._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______ server)
        {
            if (server == null)
            {
                return null;
            }
            
            try
            {
                var result =
                    __xx__xxx_x__x_____x___x.__x__x__xxxx_x_x_xx_xx__(server._xxxxxx_x_x______xx__xx_)
                        .__xxx___x_xxx__xx(___xxxx_x_x___x__x____.____x_xxx__xxxxx__x____);
                // Item is returned only when the result's ___x__x____x__x_xxx_x___ check on the
                // cast result passes. Otherwise the method falls through to null.
                if (((WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<
                        WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<
                            WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___._xx__x_xx___xxxxx_x_xx__>>)result)
                    .___x__x____x__x_xxx_x___())
                {
                    return result.Item;
                }
            }
            catch (Exception ex)
            {
                // An exception is reported with the server identifier and the full exception text
                // and then swallowed, so callers only ever see null.
                __x____xx__x__x___x__x.__x_xxx______x____xxxxx_(
                    WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                        _xxx___xx_x_xx_x____x_x("\u00AD\u0097\u0095\u0098uxzuO\u0008LWH##&y\u0017\u000F\u0007\u0019\u0019£þãáöÈÊ\u0094Ï\u00ADé¥§º\u0084\u0098\u0096ÚcjsxkKX\u0013S/. v;\u000B\u0019R\u000CóâüµÕç\u008A", "") +
                        server._xxxxxx_x_x______xx__xx_ + _xxx___xx_x_xx_x____x_x("30", "") + ex));
            }

            return null;
        }

        /// <summary>
        /// Reads the license file of the given server and, when requested, passes the license on for processing.
        /// </summary>
        /// <param name="server">The server configuration whose license is read.</param>
        /// <param name="forceUpdate">Passed on to the license processing.</param>
        /// <param name="process">Whether a successfully read license is processed.</param>
        public static void _x______xx_xxxxxx_x____(WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______ server, bool forceUpdate = false, bool process = false)
        {
            try
            {
                var result =
                    __xx__xxx_x__x_____x___x.__x__x__xxxx_x_x_xx_xx__(server._xxxxxx_x_x______xx__xx_)
                        .__xxx___x_xxx__xx(___xxxx_x_x___x__x____.____x_xxx__xxxxx__x____);
                // The license is always read. Because of &&, the cast and check run only when
                // process is true.
                if (process && ((WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<
                        WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<
                            WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___._xx__x_xx___xxxxx_x_xx__>>)result)
                    .___x__x____x__x_xxx_x___())
                {
                    // The license item, the server's _____x_x_____xxx_x_x___x value and
                    // forceUpdate are handed to _xx__xx_x_xxxxxxx___xx_ for processing.
                    _xx__xx_x_xxxxxxx___xx_.____x__x_xxx__xxxxx_x_xx(result.Item,
                        server._____x_x_____xxx_x_x___x, forceUpdate);
                }
            }
            catch (Exception ex)
            {
                // Read or processing failures are reported with the server identifier and the
                // exception, and are not rethrown.
                __x____xx__x__x___x__x.__x_xxx______x____xxxxx_(
                    WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                        _xxx___xx_x_xx_x____x_x("ü¸¤«¥¨\u008A\u0085\u009FØcf{rtW\nFPV*(t/\u0010\u0010\u0019\u0019\u0019¥øüºÔØË×É¡ë³º\u0083\u0088\u009B\u009B\u0088$b|\u007FO\u0007HZNc?\"=-F$0[", "í\u0098dÎ~Ã×\u0097¥ª=\u0008\u00ADÉ") +
                        server._xxxxxx_x_x______xx__xx_ + _xxx___xx_x_xx_x____x_x("¦\u0083", "") + ex));
            }
        }
    }
}
