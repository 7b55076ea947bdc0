/*
 * Static helpers for an Xwt desktop UI: cached and theme-adjusted resource images, colour and
 * rectangle conversions, status-message routing, bug-report writing and submission, self-cleaning
 * timers, text and file-name utilities, attachment icons, a stable string hash and a server host
 * lookup. Many literal strings are stored encoded and pass through DecodeString each time they are
 * used. Shared static state ties the methods together: imageCache backs GetImage, isDialogOpen is
 * the single guard used by both ShowFileSyncDialog and the local bug-report dialog in
 * SubmitBugReport, and StartTimer queues stopped timers in expiredTimers for one long-lived
 * cleanup timer to dispose. ReportBug is the entry point for bug reports and delegates to
 * SubmitBugReport.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.drasaren
{
    public static class DesktopHelpers
    {
        /// <summary>
        /// Names of the executing assembly's manifest resources, filled on the first
        /// HasManifestResource call and never refreshed afterwards.
        /// </summary>
        private static HashSet<string> manifestResourceNames;
        /// <summary>
        /// Shared image for one attachment kind, created on first use in GetAttachmentIcon and then
        /// returned as the same instance on every later call.
        /// </summary>
        private static Image specialAttachmentImage;

        /// <summary>
        /// Checks with the default case-sensitive string comparer, so the name must match the
        /// embedded resource name exactly.
        /// </summary>
        public static bool HasManifestResource(string resourceName)
        {
            // Null means the set has not been built yet; the assembly is scanned only once.
            if (manifestResourceNames == null)
            {
                var resourcesArray = Assembly.GetExecutingAssembly().GetManifestResourceNames();
                manifestResourceNames = new HashSet<string>();
                foreach (var name in resourcesArray)
                {
                    manifestResourceNames.Add(name);
                }
            }

            return manifestResourceNames.Contains(resourceName);
        }

        /// <summary>
        /// Returns a cached image when one exists for the name; otherwise it loads the resource,
        /// optionally replaces it with a theme-converted copy, caches the result and returns it, so
        /// callers share one instance per name.
        /// </summary>
        public static Image GetImage(string resourceName, bool adjustForTheme = true)
        {
            // The cache is keyed by resource name only, so the adjustForTheme value passed on the
            // first call for a name decides which image every later call gets.
            if (imageCache.ContainsKey(resourceName))
            {
                return imageCache[resourceName];
            }

            var img = ___x__x___xxx__xxxx_____.Images.__x_____x___xx_xxxx___(resourceName);
            if (adjustForTheme)
            {
                // The same two-part theme test used by AdjustForTheme; the resource is converted
                // only when it passes.
                if (___x__x___xxx__xxxx_____.WindowManager.____x__x_xxx_xx_xxx__xx_() || ___x__x___xxx__xxxx_____.____xxxxx_____x_xxxx_)
                {
                    var img2 = ___x__x___xxx__xxxx_____.WindowManager.__x______x__x_xx_xx_x_xx(img);
                    // The converted copy replaces the original, so the original is disposed here
                    // and only the converted image is kept in the cache.
                    img.Dispose();
                    img = img2;
                }
            }

            // Reached only for names not yet cached, so Add cannot meet a duplicate key from this
            // method.
            imageCache.Add(resourceName, img);
            return img;
        }

        /// <summary>
        /// Xwt Color is a struct, so the changes apply to the parameter's own copy and are
        /// returned; for example red 0.2, green 0.5, blue 1.0 becomes 0.8, 0.5, 0.0. Alpha is left
        /// as it is.
        /// </summary>
        public static Color InvertColor(Color color)
        {
            color.Red = 1 - color.Red;
            color.Green = 1 - color.Green;
            color.Blue = 1 - color.Blue;
            return color;
        }

        /// <summary>
        /// Picks black text for bright backgrounds and white for dark ones; a brightness of exactly
        /// 0.5 is not above the threshold and yields white.
        /// </summary>
        public static Color GetContrastColor(Color background)
        {
            if (background.Brightness > 0.5)
            {
                return Colors.Black;
            }
            else
            {
                return Colors.White;
            }
        }

        /// <summary>
        /// Swaps colours that would be hard to see for one fixed replacement colour. Under the
        /// theme condition tested first, only very dark colours (brightness at or below the lower
        /// threshold) are swapped; otherwise only very bright colours (at or above the upper
        /// threshold) are. For example brightness 0.1 is swapped under the first condition but
        /// returned unchanged otherwise, and brightness 0.9 is the reverse.
        /// </summary>
        public static Color AdjustForTheme(Color color)
        {
            if (___x__x___xxx__xxxx_____.WindowManager.____x__x_xxx_xx_xxx__xx_() || ___x__x___xxx__xxxx_____.____xxxxx_____x_xxxx_)
            {
                if (color.Brightness <= 0.17647058823529416)
                {
                    return ___xxxxxx____x_x__xx_xxx._x__xxxxx_x_x_x_xx_x_xxx;
                }
            }
            else if (color.Brightness >= 0.8235294117647058)
            {
                return ___xxxxxx____x_x__xx_xxx._x__xxxxx_x_x_x_xx_x_xxx;
            }

            // Colours between the two thresholds are always returned untouched.
            return color;
        }

        /// <summary>
        /// Collects the physical address string of every network interface that reports one,
        /// keeping them in enumeration order; duplicates are not removed.
        /// </summary>
        public static string[] GetMacAddresses()
        {
            // List of all Mac or NIC Addresses
            var nics = NetworkInterface.GetAllNetworkInterfaces();
            List<string> nicIDs = new List<string>();
            foreach (NetworkInterface adapter in nics)
            {
                var stringAddress = adapter.GetPhysicalAddress().ToString();
                // Interfaces without a hardware address give an empty string and are skipped.
                if (stringAddress.Length > 0)
                {
                    nicIDs.Add(stringAddress);
                }
            }

            // An empty result is treated as an error rather than returned, so callers always get
            // at least one address.
            if (nicIDs.Count == 0)
            {
                throw new Exception(DecodeString("u[($*2}\u0010\u0004R\u001Eåó®ØÝà\u008AÐÜÛ´¨§¨Ì", "vç\u001Fµ`"));
            }

            return nicIDs.ToArray();
        }

        /// <summary>
        /// Routes a status message by its prefix; the checks run in order and the first match wins,
        /// so a message that starts with several prefixes goes only to the first matching handler.
        /// A null message throws from StartsWith.
        /// </summary>
        public static void HandleStatusMessage(string message, bool showOtherMessages = true)
        {
            // Decide which status window intercepts it
            if (message.StartsWith(WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x.__x_____x_x_xx____x____))
            {
                // The full message, prefix included, is handed on.
                _xx__x_xx_x_____x_x_xxx.___x__xx____x__x__xx__xx(message);
            }
            else if (message.StartsWith(WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x.__xxx____xx__xxx_xxxx___))
            {
                // Only this branch strips the matched prefix, passing the remainder as a
                // one-element array.
                _xx__x_xx_x_____x_x_xxx.__xxxx_x__xx_xx_x_x_xx_(new string[] { message.Substring(WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x.__xxx____xx__xxx_xxxx___.Length) });
            }
            else if (message.StartsWith(WelreLio.__xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___._xxxxx__x__xxx_x__x____))
            {
                _xx__x_xx_x_____x_x_xxx._x_______x___x_x_xxxxx_(message);
            }
            else if (showOtherMessages)
            {
                // Any unrecognised message is converted to a status value and shown only when
                // showOtherMessages is true; otherwise it is silently dropped.
                ShowSyncStatusMessage(___x__x___xxx__xxxx_____.WindowManager.__x__xx_x_xx_xxxx___xx_(message));
            }
        }

        /// <summary>
        /// A message whose ending matches a fixed suffix, ignoring case, maps straight to one
        /// status; every other message is converted by the window manager, and the result is shown
        /// through ShowSyncStatusMessage.
        /// </summary>
        public static void HandleSyncStatus(string message)
        {
            _x__x_xx__x_xx___xx_xxx_ status;
            if (message.EndsWith(WelreLio.__xx__x__x_x__xxxxxx_x_x.___xx_x_x__x_xx__x___xx._xx___xxxx__xx_x__x_xx_, StringComparison.OrdinalIgnoreCase))
            {
                status = _x__x_xx__x_xx___xx_xxx_.___xx__xx_x_xxx___x_x_xx;
            }
            else
            {
                status = ___x__x___xxx__xxxx_____.WindowManager._xxx__xx__xxx____xx_xx_(message);
            }

            ShowSyncStatusMessage(status);
        }

        /// <summary>
        /// Shows a message box with a title (GetText argument 0) and a body (argument 1) for four
        /// specific status values; any other status shows nothing.
        /// </summary>
        private static void ShowSyncStatusMessage(_x__x_xx__x_xx___xx_xxx_ status)
        {
            if (status == _x__x_xx__x_xx___xx_xxx_.__x___x_xx__xxx__x__xxx_)
            {
                ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("\u00045$-\u0004\u000B\u0016TÀüû÷þÌÆ××´é\u008D´²\u008D\u0085\u0085·pb`XuPYXVX\0$8>", ".4R\u0094®\u0017WPÛXÌª*"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "üÅ×=/"), 1, false));
            }
            else if (status == _x__x_xx__x_xx___xx_xxx_._x_x_xx__xxx_x_x__xx_)
            {
                ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "2i\u0093ó\u008B!Ëì÷"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "±~Ã\u0080\u001FÐ=u"), 1, false));
            }
            else if (status == _x__x_xx__x_xx___xx_xxx_._xxx___x_x____xxxxx___x_)
            {
                ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("ÇôëìÇÊÑ\u0095\u0083½¤¶½\u008D\u0081\u0096\u0094v'EyuKCDT\u0004:=9/+\u001B\u0017\u0017ééé", ""), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "|Ø\u0081¶\u0082>ä&i\u001D¹5Ñ"), 1, false));
            }
            else if (status == _x__x_xx__x_xx___xx_xxx_.___xx__xx_x_xxx___x_x_xx)
            {
                ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "ólu[¬38d"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", ""), 1, false));
            }
        }

        /// <summary>
        /// Free-text context appended to bug-report headers and, trimmed, passed to the external
        /// reporter; it may be null.
        /// </summary>
        public static string ReportContext { get; set; }

        /// <summary>
        /// Opens the file-sync dialog on the application thread and blocks the calling thread until
        /// the dialog code sets the result. The tuple holds two values read from the dialog plus
        /// whether the chosen action text equals one localized label.
        /// </summary>
        private static Tuple<bool, string, bool> ShowFileSyncDialog(Tuple<bool, Guid> request)
        {
            TaskCompletionSource<Tuple<bool, string, bool>> completion =
                new TaskCompletionSource<Tuple<bool, string, bool>>();
            // Only one dialog from this class may be open at a time; a second request is logged
            // and answered with false, an empty string and false.
            if (isDialogOpen)
            {
                logger._xxx_xx_x_xx_xxx_xxxx_x_(
                    WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(
                        DecodeString("i-\"06;\n\u0008\u0010[çûâøì\u0085ÊÖß¥ª®µ¶Ä\u008A\u009E\u008Bdiko=TN\\]))){",
                            ""), Array.Empty<object>()));
                return new Tuple<bool, string, bool>(false, "", false);
            }

            // Set before the hand-off so a concurrent request during the dialog sees the guard.
            isDialogOpen = true;
            Application.ExecuteOnApplicationThread(() =>
            {
                var fffSync = new _xx____xx__xx_xx_x____x(request.Item1, request.Item2);

                var resultActionText = fffSync.___xx_x_x__x_x__xxxx___x(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
                completion.SetResult(new Tuple<bool, string, bool>(
                    fffSync._x_xx__xx_xxx_x__xxx_x_,
                    fffSync.__xx____x_xxxxxx__x_x_x,
                    resultActionText == WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("7\u000Bòèü»ÎÆÙÅÙÍ²", "õ§ª*Ãà¥î·"), 0, false)));
            }, true);
            // Task.Result waits here until SetResult inside the lambda has run.
            var result = completion.Task.Result;
            // The guard is cleared only after the result is available, so the next dialog may
            // open.
            isDialogOpen = false;
            return result;
        }

        /// <summary>
        /// Brings up the main window through the window manager call when the check with false
        /// returns false; it is passed to the external reporter as a callback.
        /// </summary>
        private static void ShowMainWindowIfInactive()
        {
            if (!___x__x___xxx__xxxx_____.WindowManager._x___xxx___xxx_xxxxxx__(false))
            {
                ___x__x___xxx__xxxx_____.___xxxx_xx_xx_xx___xx_x(true, false, true, true, false);
            }
        }

        /// <summary>
        /// Submits a bug report; if submission itself fails, it writes a line with the failure's
        /// type, the original message, the userInitiated flag and the original exception to the
        /// console and the logger, then rethrows the submission failure with its stack trace kept.
        /// </summary>
        public static void ReportBug(string message, Exception exception, bool userInitiated)
        {
            try
            {
                SubmitBugReport(message, exception, userInitiated);
            }
            catch (Exception exLog)
            {
                string str =
                    exLog.GetType().FullName
                    + DecodeString("\u0001\\GDR3%r.\u0008\u000E\u0002\u0010\\ëëÿüóÏÃÓ\u009B·§¸¶°\u0081\u0080\u0096\u009E\"lht{UXZU/fo\u0019/\r\u000C\u001B\u0017º§", "Û\u0098JbÛH;")
                    + message
                    + DecodeString("", "¢\u0087ê\u0092nÙ")
                    + $"{userInitiated}"
                    + DecodeString("cv\u0012\u0016\u0002\u0015\u0010îæâµÙÛÉÔÈË¯¢ºáÂ", "\u0084Ë\u008EpmÅAÙÇÝ")
                    + $"{exception}";

                Console.WriteLine(str);
                logger.__xx_xx_xxxxxx_x_____xxx(
                    WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(
                        str, Array.Empty<object>()));
                throw;
            }
        }

        /// <summary>
        /// Writes a text report to disk, then tries either a message box or the external reporter,
        /// falling back to a local report dialog when that step throws.
        /// </summary>
        private static void SubmitBugReport(string message, Exception exception, bool userInitiated)
        {
            // Without the service object used for the report and log folders nothing can be
            // written, so the original exception is thrown back to ReportBug.
            if (___x__x___xxx__xxxx_____._x__xxx_x_xxxxxxxxxx_x is null)
            {
                throw exception;
            }

            // A failure of this preliminary call is only logged; report writing still goes ahead.
            try
            {
                _xx__x_xx_x_____x_x_xxx._x_xx_x___x_x_x_xx_xxx_x(false);
            }
            catch (Exception)
            {
                logger.__xx_xx_xxxxxx_x_____xxx(
                    WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(
                        DecodeString(
                            "·\u0081bm\u007FbtKE\u0012N(.\"0|\u0010\u000B\u0007\u0011\u0011á\u00ADúôÖÌÃ\u0097Ú°¾º´\u0086È\u008B\u0083\u008Flbt:DPLSM0\"=7@\u000F\u000F\u001B\u0018ïãÿÿ¥\u0086ÖÑÆ",
                                ""), Array.Empty<object>()));
            }

            // A platform label chosen by the same flag that later selects Windows or Mac for the
            // external reporter.
            var obs = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x.______x__x_xx_x_x______
                ? DecodeString("õÀÞÓÑ²¿", "")
                : DecodeString("ÃÔß\u008C\u0099", "");
            StringBuilder report;
            {
                StringBuilder builder = new StringBuilder();
                // Header line: entry assembly version, the platform label and ReportContext,
                // followed by a UTC timestamp, the message with the userInitiated flag, and the
                // exception's full text.
                builder.Append(DecodeString("×âôÚíÇÄÚ\u009B", "¿\u0095kÂ¨¯") + Assembly.GetEntryAssembly().GetName().Version
                                                                                     + DecodeString("\u0090", "") +
                               obs
                               + DecodeString("ùÍÇ", "©+\u001Få") +
                               ReportContext +
                               Environment.NewLine);
                builder.Append(DateTime.UtcNow.ToString(DecodeString("", "weõ\u0089SÎ")) + Environment.NewLine);
                builder.Append(DecodeString("wM/*=5XI", "") + message +
                               DecodeString("\u000FbX6&;7\u0001\u000BTU", "") +
                               userInitiated + Environment.NewLine);
                builder.Append(exception + Environment.NewLine);
                report = builder;
            }
            string reportDirectory =
                ___x__x___xxx__xxxx_____._x__xxx_x_xxxxxxxxxx_x._xx_x__xx_x_x__xxxx_x_xx();
            string logDirectory =
                ___x__x___xxx__xxxx_____._x__xxx_x_xxxxxxxxxx_x._xxxxx_xxxxxxx__();
            // Creating the folder is harmless when it already exists and makes sure WriteAllText
            // below has a target.
            Directory.CreateDirectory(reportDirectory);
            string reportPath = Path.Combine(reportDirectory,
                string.Format(
                    DecodeString(
                        "öÈ³§½\u0084¸\u0094\u0084\u0080\u008D^s?,d]RK\u0014\r\nc18<\"9U\u0012ë\u00A0çèß\u0087ÜØÙ",
                            "ì·t\u009A;<"), DateTime.UtcNow)); // Uses DateTime.Utc not DateTime.Now
            string logPath = Path.Combine(logDirectory, DecodeString("", "ðzýSTå"));
            // A type-load failure hides its causes in LoaderExceptions, so each inner message is
            // appended to the report; entries may be null, hence the null-conditional access.
            if (exception is ReflectionTypeLoadException)
            {
                var loadExceptions = (exception as ReflectionTypeLoadException).LoaderExceptions;
                report.Append(Environment.NewLine + DecodeString("", "") +
                                            Environment.NewLine);
                foreach (Exception item in loadExceptions)
                {
                    report.Append(item?.Message + Environment.NewLine);
                }
            }

            // Overwrites any file with the same name; the name is derived from the current UTC
            // time.
            File.WriteAllText(reportPath, report.ToString());
            logger.__xx_xx_xxxxxx_x_____xxx(
                WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(
                    DecodeString("", "") + report +
                    DecodeString("ÊÃ;0)&\u001F\u0014\r\n\u0003xqng\\URK@¹¶¯¤\u009D\u009A\u0093\u0088\u0081þ÷ìÒÕ", "Yí\u0091\u001FýW"), Array.Empty<object>()));

            try
            {
                // When this check on the exception succeeds, the user only sees a message box and
                // the main window is shown if needed; the report is not passed on further.
                if (WelreLio.__xxx_xxxxx_xxxx__xxx_._xx_x_xx_xx_______xxx.__xx__x_xx__x_xx_x_x_xx_(exception))
                {
                    ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(
                        WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("°Â¨ÏÉ¡¾¦ÁÀ°ÌÀÔ\u008DÙÓõñí÷ò\u0083â/\u0002Cpu47Ncoy", "\u008Eøë)®["), 0, false),
                        WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("KgnLX\u001FkN*$ >&\u000B<\u0018\u001Dîé÷", "êO3\u00A0JS×\u008A¤"), 1, new string[] { ___x__x___xxx__xxxx_____._x__xxx_x_xxxxxxxxxx_x._____xx__x___xx_x_xxx_x() }),
                        new string[] { WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("*\u0004\u000Fëù¼ËÅÔÚÔÎ·", "¦xwØÊT\u0010R\u0017Ä"), 0, false) });

                    if (!___x__x___xxx__xxxx_____.WindowManager._x___xxx___xxx_xxxxxx__(false))
                    {
                        ___x__x___xxx__xxxx_____.___xxxx_xx_xx_xx___xx_x(true, false, true, true, false);
                    }

                    return;
                }

                // Otherwise the external reporter receives the exception, platform, trimmed
                // context, message and flag, together with ShowFileSyncDialog and
                // ShowMainWindowIfInactive as callbacks it can invoke.
                ___x__x___xxx__xxxx_____._x__x__x__xx___x___x__.__x_xxx_x______xx___x_x(
                    exception,
                    WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x.______x__x_xx_x_x______
                        ? WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx__xx___xxxx_xxx_xx_x.Windows
                        : WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx__xx___xxxx_xxx_xx_x.Mac,
                    ReportContext?.Trim(),
                    ___x__x___xxx__xxxx_____.___xxxx_________xxxxx___,
                    message,
                    userInitiated,
                    ShowFileSyncDialog,
                    ShowMainWindowIfInactive);
                // Both success paths return here, so the local dialog below runs only after an
                // exception in this block.
                return;
            }
            catch (Exception exToShow)
            {
                logger.__xx_xx_xxxxxx_x_____xxx(
                    WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(
                        DecodeString("", "ãÓ\u0005KÃh") + $"{exToShow}",
                        Array.Empty<object>()));
            }

            // Shares the guard with ShowFileSyncDialog, so the local dialog is skipped and logged
            // while either dialog is open.
            if (isDialogOpen)
            {
                logger._xxx_xx_x_xx_xxx_xxxx_x_(
                    WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(
                        DecodeString("\u000B\u000B\u0004\u0012\u0014åäêò½ÁÙÀÖ²ç¨°¹\u0087\u0088\u0090\u009Bk'oynFKUA\u001F6(:?\u000B\u0007\u0017Y",
                            "Î3º¡ÇãïF\u008A\t"), Array.Empty<object>()));
                return;
            }

            isDialogOpen = true;
            Application.ExecuteOnApplicationThread(() =>
            {
                // The local dialog is given the report and log paths so the user can reach both
                // files.
                string resultActionText =
                    new __xxxx____x_xx__x_x__xx_(userInitiated, reportPath,
                            logPath)
                        .___xx_x_x__x_x__xxxx___x(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
                // The main window is shown after a user-initiated report, or when the chosen
                // action matches one localized label, and only if the window manager check with
                // false returns false.
                if ((userInitiated || resultActionText ==
                     WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
                         DecodeString("", "ÁÊÞ>´\u001Eª\n8íÙðN"), 0, false)) &&
                    !___x__x___xxx__xxxx_____.WindowManager._x___xxx___xxx_xxxxxx__(false))
                {
                    ___x__x___xxx__xxxx_____.___xxxx_xx_xx_xx___xx_x(true, false, true, true, false);
                }
            }, true);
            // The guard is cleared once ExecuteOnApplicationThread has returned.
            isDialogOpen = false;
        }

        /// <summary>
        /// Reverses the XOR encoding of the class's string literals; since XOR undoes itself, the
        /// same routine also encodes. Only the first four key characters are used: their sum,
        /// wrapped to 16 bits by the char cast, seeds a mask that grows by 7 per position and is
        /// reduced modulo 255. For a key sum of 300, character 0 is XORed with 45 and character 1
        /// with 52.
        /// </summary>
        private static string DecodeString(string value,
            string key)
        {
            char num = (char) (key[0] + key[1] + key[2] +
                               key[3]);
            char[] chars = value.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is always below 255, so only the low byte of each character changes and
                // the high byte passes through.
                chars[i] = (char) (chars[i] ^ ((num + i * 7) % 255));
            }

            return new string(chars);
        }

        // EXTENSION FUNCTIONS
        public static Color ToXwtColor(this WelreLio._xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx color)
        {
            // Passes the core colour's integer value straight to Color.FromInt.
            return Color.FromInt(color._xxx__x_xxx_xx__x___());
        }

        public static SkiaSharp.SKColor ToSKColor(this WelreLio._xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx color)
        {
            // The cast keeps the bit pattern, so a negative integer becomes a large unsigned value
            // rather than failing.
            return new SkiaSharp.SKColor((UInt32) color._xxx__x_xxx_xx__x___());
        }

        public static WelreLio._xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx ToCoreColor(
            this Xwt.Drawing.Color color)
        {
            // Each 0 to 1 channel is scaled to 0 to 255 by truncation, so 0.5 becomes 127 and 1.0
            // becomes 255.
            return WelreLio._xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx._______x_xx____x______( // ARGB integer last byte is B 
                (int) (color.Alpha * 255), (int) (color.Red * 255),
                (int) (color.Green * 255), (int) (color.Blue * 255));
        }

        public static CoreFx.System.Drawing.RectangleF ToRectangleF(
            this Xwt.Rectangle rectangle)
        {
            // Narrows each double to float, so very large or very precise coordinates lose
            // precision.
            return new CoreFx.System.Drawing.RectangleF((float) rectangle.X,
                (float) rectangle.Y, (float) rectangle.Width,
                (float) rectangle.Height);
        }

        public static Rectangle ToXwtRectangle(
            this CoreFx.System.Drawing.RectangleF rectangle)
        {
            // Widening float to double keeps the values exactly.
            return new Rectangle(rectangle.X, rectangle.Y,
                rectangle.Width, rectangle.Height);
        }

        /// <summary>
        /// Convenience overload that converts milliseconds to a TimeSpan.
        /// </summary>
        public static void StartTimer(int milliseconds, Func<bool> callback)
        {
            StartTimer(TimeSpan.FromMilliseconds(milliseconds), callback);
        }

        /// <summary>
        /// Repeats callback at the given interval for as long as it returns true. When it returns
        /// false the handle is queued for disposal instead of being disposed inside its own
        /// callback.
        /// </summary>
        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            // Declared before the call so the lambda can capture it; it is assigned before the
            // first tick fires.
            IDisposable timer = null;
            timer = Application.TimeoutInvoke(interval, () =>
            {
                var requeue = callback();

                if (!requeue)
                {
                    expiredTimers.Add(timer);
                }

                return requeue;
            });

            // Won't start the same one repeatedly.
            if (cleanupTimer == null)
            {
                // Started once, on the first StartTimer call, and always returns true, so every
                // 5000 ms for the rest of the process it disposes the handles of stopped timers
                // and empties the list.
                cleanupTimer = Application.TimeoutInvoke(TimeSpan.FromMilliseconds(5000), () =>
                {
                    if (expiredTimers.Count > 0)
                    {
                        foreach (var item in expiredTimers)
                        {
                            item.Dispose();
                        }

                        expiredTimers.Clear();
                    }

                    return true;
                });
            }
        }

        /// <summary>
        /// Adds a Changed handler that cuts the text to maxLength and moves the cursor to the end;
        /// the reassignment raises Changed once more, but the shorter text passes the check so it
        /// stops there. Each call adds another handler.
        /// </summary>
        public static void LimitLength(
            this Xwt.TextEntry entry, int maxLength)
        {
            entry.Changed += (sender, e) =>
            {
                if (entry.Text.Length > maxLength)
                {
                    entry.Text = entry.Text.Substring(0, maxLength);
                    entry.CursorPosition = maxLength;
                }
            };
        }

        /// <summary>
        /// Splits on '\n', trims every line (which also drops a trailing '\r') and joins them with
        /// a fixed separator; for example "a \r\n b" gives "a", the separator, then "b". Empty text
        /// gives one empty line and so an empty result.
        /// </summary>
        public static string JoinLines(string text)
        {
            string[] lines = text.Split('\n');

            var sb = new StringBuilder();
            var count = 0;
            foreach (string item in lines)
            {
                if (count > 0)
                {
                    sb.Append(DecodeString("\u0003", "í £qm\u0006|"));
                }

                sb.Append(item.Trim());
                count++;
            }

            var joined = sb.ToString();
            return joined;
        }

        /// <summary>
        /// Returns fallback unchanged for null, empty or whitespace names; otherwise cuts the name
        /// to 150 characters and replaces each character the platform forbids in file names with
        /// '_', so "a/b" becomes "a_b".
        /// </summary>
        public static string ToSafeFileName(string name,
            string fallback)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return fallback;
            }

            if (name.Length > 150)
            {
                name = name.Substring(0, 150);
            }

            var builder = new StringBuilder(name);
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                builder.Replace(c, '_');
            }

            var safeName = builder.ToString();
            return safeName;
        }

        /// <summary>
        /// Static field initializers run in the order they appear, and DecodeString needs no other
        /// fields, so the logger is ready before any method uses it.
        /// </summary>
        private static readonly WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger
            logger =
                WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(
                    DecodeString("", "0D¾\u009BÈ"));

        /// <summary>
        /// Backs GetImage; entries are never removed, so cached images live for the whole process.
        /// </summary>
        private static Dictionary<string, Image> imageCache = new Dictionary<string, Image>();

        /// <summary>
        /// One flag shared by ShowFileSyncDialog and SubmitBugReport so that at most one of their
        /// dialogs is shown at a time.
        /// </summary>
        private static bool isDialogOpen = false;
        /// <summary>
        /// Handles of timers whose callbacks returned false, waiting for the cleanup timer to
        /// dispose them.
        /// </summary>
        private static List<IDisposable> expiredTimers = new List<IDisposable>();
        /// <summary>
        /// Null until StartTimer first runs; afterwards it holds the single cleanup timer.
        /// </summary>
        private static IDisposable cleanupTimer = null;

        /// <summary>
        /// Extensions compared against the lowercased result of Path.GetExtension in
        /// HasImageExtension.
        /// </summary>
        private static readonly string[] ImageExtensions =
            new[]
            {
                DecodeString("\u009BÌ\u00AD\u00AD", "\u008Djý¿*\u001A"),
                DecodeString("\rMX^", "¸^ö\u0015¼£ SIí·\u0007ôù"),
                DecodeString("5HYW", ""),
                DecodeString("1L]Q\\", "U\u0017dN3ÃÚ\u0012"),
                DecodeString("Pòéñê", "")
            };

        /// <summary>
        /// Names that do not count as real content in ContainsOnlyIgnorableFiles; compared with
        /// lowercased file names.
        /// </summary>
        private static readonly string[] IgnorableFileNames =
            new[]
            {
                DecodeString("\"wi~[[YO!", ";¾¶[\u009A¼Ô)\u0089¸ö"),
                DecodeString("D_K(. t\u0005\n", ""),
                DecodeString("u}lMY[Kl >>", "\u0014ìÍB\u0008Òµ¬")
            };

        public static bool HasImageExtension(string path)
        {
            // Lowercases the extension first, so the match ignores case; null or empty paths
            // return false.
            return !string.IsNullOrEmpty(path) && ImageExtensions.Contains(Path.GetExtension(path).ToLower());
        }

        public static bool IsImageExtension(string extension)
        {
            // Prepends a fixed prefix to the given extension before looking it up, and does not
            // lowercase it, so this match is case-sensitive.
            return ImageExtensions.Contains(DecodeString("4", "") + extension);
        }

        /// <summary>
        /// URLs with a fixed prefix get one stock icon; any other URL is mapped to a local file
        /// path, which is loaded when it exists, with a second stock icon as fallback. The result
        /// is null only if that fallback also fails to load.
        /// </summary>
        internal static Image GetLinkIcon(string url, int size)
        {
            Image image = null;
            if (url.StartsWith(DecodeString("òÇÄØÏ\u00ADó", "M\u009E\u008A)òApij¢1")))
            {
                image = LoadImage(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_x__xxx_______x_xx_x.
                    _xx____x_x_xxx_______,
                    size);
            }
            else
            {
                var path = ___x__x___xxx__xxxx_____.____x_____xx_x_x_x_._x_x__x__xxx__xx__x_x_x_(
                    WelreLio.__xxx_xxxxx_xxxx__xxx_._xxx__x_x_____xx____xx__.__xx___x_xx_x__x__x_xx(url));

                if (File.Exists(path))
                {
                    image =
                        LoadImage(
                            WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_x__xxx_______x_xx_x._____x__xxxx__xxx____x_(
                                new string[] { path }),
                            size);
                    if (image == null)
                    {
                        // We failed to make an image from an existing file so minor errors would be repeated all the time, we may as well try again after deleting it. 
                        File.Delete(path);
                    }
                }


                if (image == null)
                {
                    image =
                        LoadImage(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_x__xxx_______x_xx_x.
                            _xx__xx____xx_x_x___x_x_, size);
                }
            }

            return image;
        }

        /// <summary>
        /// Chooses an icon by attachment kind: links go through GetLinkIcon, two kinds get a fixed
        /// icon when the platform flag is set, one kind gets the shared cached image, and others
        /// are loaded from their string field. Null attachments return null, and any remaining null
        /// result is logged and replaced by a generic icon.
        /// </summary>
        internal static Image GetAttachmentIcon(WelreLio.__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx attachment,
            int size)
        {
            if (attachment == null)
            {
                return null;
            }

            Image image = null;
            if (attachment._xx____xxx_xx_xx_xxx_xx ==
                WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._______xxxxx___x_)

            {
                image = GetLinkIcon(attachment.___x_____x_xx____x__x, size);
            }
            else
            {
                if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x.______x__x_xx_x_x______
                    && (attachment._xx____xxx_xx_xx_xxx_xx ==
                        WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.__xx__xxxx__x__xxx__x__x
                        || attachment._xx____xxx_xx_xx_xxx_xx ==
                        WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.__x_xx_x____xxxx_x__x_x))
                {
                    image = LoadImage(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_x__xxx_______x_xx_x._x__x___x_xxxxxx__x_x__x, size);
                }
                else if (attachment._xx____xxx_xx_xx_xxx_xx ==
                    WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.__xxx_x_xx____x_x_x_x___)
                {
                    // Built at the size of the first request; later calls reuse that instance
                    // whatever size they ask for.
                    if (specialAttachmentImage == null)
                    {
                        specialAttachmentImage = ___x__x___xxx__xxxx_____.Images.
                                __x_____x___xx_xxxx___(DecodeString("=\u0018\u0012<÷íúô\u008FìÊÅÖ°¤¢÷©\u008A\u008F\u0092\u0099w%V|FF[YH\n)>6,H(\u0002\u001Eìý¾çðÂ", "YtOL\u0094&ô\u0003["))
                            .WithSize(size);
                    }

                    image = specialAttachmentImage;
                }
                else if (!string.IsNullOrEmpty(attachment.___x__x_xx___x_xxxx_x_xx))
                {
                    image = ___x__x___xxx__xxxx_____.Images.
                        _x_x_x_x____xx__xxxxxx_(attachment.___x__x_xx___x_xxxx_x_xx, size);
                }
            }

            if (image == null)
            {
                logger._xxx_xx_x_xx_xxx_xxxx_x_(
                    WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(
                        DecodeString("", "") + $"{attachment}", Array.Empty<object>()));
                image = LoadImage(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_x__xxx_______x_xx_x.
                    _xx_____xxxx_xx____x_x_, size);
            }

            return image;
        }

        /// <summary>
        /// Loads an image either from an assembly resource or through a second loader with -1, -1
        /// dimensions, then scales it to a size by size square. Any failure, including an unknown
        /// source kind, is logged with the source value and yields null.
        /// </summary>
        private static Image LoadImage(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_x__xxx_______x_xx_x source,
            int size)
        {
            try
            {
                Image image = null;
                if (source._x__x__x___xx__x____xxx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.__xx_xx___x_xxxxxxxx_)
                {
                    image = ___x__x___xxx__xxxx_____.Images.
                        __x_____x___xx_xxxx___(typeof(WelreLio.__xx__x__x_x__xxxxxx_x_x.__xxxx_x__x___xx_x____).Assembly, source.______xx___xx_xxxx_____);
                }
                else if (source._x__x__x___xx__x____xxx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.__x__x_____xxxxxxxx_x)
                {
                    image =
                        ___x__x___xxx__xxxx_____.Images.
                            __x_x____xx__x__x_xxx_xx(source.______xx___xx_xxxx_____, -1, -1);
                }
                else
                {
                    // Thrown inside the try, so it is caught just below and the method returns
                    // null rather than propagating it.
                    throw new Exception(DecodeString("", "íw·9±{*\u008CØx\u00AD") +
                                        nameof(source._x__x__x___xx__x____xxx) +
                                        DecodeString("Ì\u009C\u0094\"", "") +
                                        nameof(source));
                }

                if (image != null)
                {
                    return image.WithSize(new Size(size,
                        size));
                }
            }
            catch (Exception exError)
            {
                logger.__xx_xx_xxxxxx_x_____xxx(
                    WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(
                        DecodeString("", "/q>áA") + source.______xx___xx_xxxx_____ +
                        DecodeString("ïûý", "") + exError.Message, Array.Empty<object>()));
            }

            return null;
        }

        /// <summary>
        /// Returns the clipboard content for the given type, or null when reading throws; the
        /// failure is logged with the type and exception.
        /// </summary>
        public static object GetClipboardData(TransferDataType type)
        {
            object data = null;
            try
            {
                data = Clipboard.GetData(type);
            }
            catch (Exception toss)
            {
                logger.__xx_xx_xxxxxx_x_____xxx(
                    WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(
                        DecodeString("¿zjugjLC]\u001A\"):15\u0010K\u0005\u0011éëëµý×ÞÔÕÏ²¤º¼Â\u009D\u009F×\u008CcyfrG_U\u0017])%#8\u000E\t\u001D\u0012]àêæø\u0080ÈÈ\u0095Èºº´ø",
                            "b9Z\u0005«àÛs>^'\u0094ãÍk]") + $"{type}" +
                        DecodeString("^K", "") + $"{toss}", Array.Empty<object>()));
            }

            return data;
        }

        /// <summary>
        /// Hash that depends only on the characters, unlike string.GetHashCode, which on .NET Core
        /// differs between runs. Even and odd positions feed two multiply-by-33-and-XOR lanes
        /// seeded with 5381, and the lanes are combined with a fixed multiplier; arithmetic wraps
        /// silently on overflow.
        /// </summary>
        public static int GetStableHash(this String value)
        {
            int num3 = 5381;
            int num = num3;

            for (int i = 0; i < value.Length; i += 2)
            {
                // A NUL character ends the hash early, so anything after it has no effect.
                if (value[i] == 0)
                {
                    break;
                }

                num3 = ((num3 << 5) + num3) ^ value[i];
                // For odd lengths the last character feeds only the even lane. For "ab", the even
                // lane becomes 5381 * 33 XOR 97 = 177604 and the odd lane 177573 XOR 98 = 177607.
                if (i == value.Length - 1 || value[i + 1] == 0)
                {
                    break;
                }

                num = ((num << 5) + num) ^ value[i + 1];
            }

            num3 += (num * 1566083941);
            return num3;
        }

        /// <summary>
        /// Returns true when every direct entry, files and subfolders alike, has an ignorable name,
        /// and also for an empty directory; it stops at the first other name. A missing directory
        /// throws.
        /// </summary>
        public static bool ContainsOnlyIgnorableFiles(
            string directory)
        {
            string[] entries = Directory.EnumerateFileSystemEntries(directory).ToArray();

            foreach (var itm in entries)
            {
                var filename = Path.GetFileName(itm).ToLower();
                if (!IgnorableFileNames.Contains(filename))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Starts from a fixed default host and replaces it with the host part of the server's URL
        /// when the account's server id differs from a fixed id and the server is found.
        /// </summary>
        public static string GetServerHost(
            WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x account)
        {
            string host = DecodeString("E_T_)", "Ìè8;\u008E8");
            Guid serverId = account._xxxx____x__x_xxx_x_x__.____xx__xxx_x_xx___x___.___xxxx_x_xx___xx_xxx_x;
            if (serverId !=
                WelreLio._______x____xxxxx_x_xxxx.__xx___x___xxxx_x__x__.___x_xxx_xxxx_x_x__x_xxx._x__x_xxx_x_____x_xxxx)
            {
                WelreLio._______x____xxxxx_x_xxxx.__xx___x___xxxx_x__x__.__xxx__x__xxx__x_x__x__x server =
                    ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._xx____x___x___xxxx__xxx(serverId);

                if (server != null)
                {
                    // The Uri constructor throws for a relative or malformed string, and the
                    // exception propagates to the caller.
                    var uri = new Uri(server.___x_____xxxxx_x_xx__x_);
                    host = uri.Host;
                }
            }

            return host;
        }
    }
}
