/*
 * Static helpers for the app: cached embedded images and theme-aware colors, link and file opening
 * with result messages, crash reports, repeating timers, conversions between Xwt, SkiaSharp and
 * app color and rectangle types, icon loading, and small string and file tests. Several members
 * share static state for the life of the process: imageCache and bluelineImage hold images,
 * isDialogOpen allows one report dialog at a time, and finishedTimers with cleanupTimer dispose
 * stopped timers. Most shown or logged text is built at run time by DecodeString from literal
 * arguments. HandleException is the entry point for errors: it calls WriteErrorReport, which
 * writes a report file and then hands the exception, ShowReportDialog and CloseApplication to a
 * sender, with a local dialog as the fallback when sending fails.
 */
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    /// <summary>
    /// Every member is static, and the extension methods below are reached through this class, so
    /// fields here act as process-wide state shared by every caller.
    /// </summary>
    public static class AppDataManagment
    {
        #region "temp"

        /// <summary>
        /// Stays null until the first HasResource call fills it, and is never rebuilt afterwards.
        /// </summary>
        private static HashSet<string> resourceNames;
        public static bool HasResource(string resourceName)
        {
            // The manifest is read only once; later calls just look up the set.
            if (resourceNames == null)
            {
                // GetExecutingAssembly is the assembly that holds this class, so only resources
                // embedded there are found.
                var manifestNames = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames();
                resourceNames = new HashSet<string>();
                foreach (var name in manifestNames)
                {
                    resourceNames.Add(name);
                }
            }
            // The set uses the default string comparer, so the lookup is ordinal and
            // case-sensitive.
            return resourceNames.Contains(resourceName);
        }
        #endregion "temp"

        #region ImagesEtc
        /// <summary>
        /// Keyed by resource name only; entries are never removed or disposed, so each image lives
        /// until the process ends.
        /// </summary>
        private static Dictionary<string, Xwt.Drawing.Image> imageCache = new Dictionary<string, Xwt.Drawing.Image>();

        /// <summary>
        /// Filled on the first request for that icon pack and reused for every later request,
        /// whatever size is asked for then.
        /// </summary>
        private static Xwt.Drawing.Image bluelineImage;
        /// <summary>
        /// Set while a report dialog is showing, so ShowReportDialog and the fallback in
        /// WriteErrorReport never open a second one.
        /// </summary>
        private static bool isDialogOpen = false;

        /// <summary>
        /// The cache key ignores adaptToTheme, so whichever flag the first call for a name used
        /// decides the image that every later call gets.
        /// </summary>
        public static Xwt.Drawing.Image GetImage(string resourceName, bool adaptToTheme = true)
        {
            if (imageCache.ContainsKey(resourceName))
            {
                return imageCache[resourceName];
            }

            var result = _xxxxx_____x_xxxx___x.Images._xxx_xxx_xx_x_x_xxxx_xx(resourceName);
            if (adaptToTheme)
            {
                // The theme conversion runs when the first Platform check is true or IsDarkTheme
                // is set; otherwise the loaded image is cached as loaded.
                if (_xxxxx_____x_xxxx___x.Platform.__xxxx_x_x__x__x__xxx_x_() || _xxxxx_____x_xxxx___x.IsDarkTheme)
                {
                    var converted = _xxxxx_____x_xxxx___x.Platform._xx_x____x___xx______x_x(result);
                    // The unconverted image is disposed once the converted copy exists, so only
                    // the converted one is kept in the cache.
                    result.Dispose();
                    result = converted;
                }
            }
            imageCache.Add(resourceName, result);
            return result;
        }

        /// <summary>
        /// Inverts a Light / Dark color to be Dark / Light
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static Xwt.Drawing.Color InvertColor(Xwt.Drawing.Color color)
        {
            // Each channel is mirrored within 0 to 1, for example Red 0.2 becomes 0.8; Alpha is
            // left as it is.
            color.Red = 1 - color.Red;
            color.Green = 1 - color.Green;
            color.Blue = 1 - color.Blue;
            return color;
        }

        /// <summary>
        /// Returns black or white, whichever contrasts with the given color
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static Xwt.Drawing.Color GetContrastColor(Xwt.Drawing.Color color)
        {
            // The test is strict, so a color whose Brightness is exactly 0.5 gets White.
            if (color.Brightness > 0.5)
            {
                return Xwt.Drawing.Colors.Black;
            }
            else
            {
                return Xwt.Drawing.Colors.White;
            }
        }

        /// <summary>
        /// Returns a valid color
        ///
        /// If you are in DarkMode and this is very dark it is replaced by the default color
        /// If you are not in DarkMode and this is very light it is replaced by the default color
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static Xwt.Drawing.Color GetValidColor(Xwt.Drawing.Color color)
        {
            // Uses the same theme test as GetImage, so colors and images switch together.
            if (_xxxxx_____x_xxxx___x.Platform.__xxxx_x_x__x__x__xxx_x_() || _xxxxx_____x_xxxx___x.IsDarkTheme)
            {
                // 45/255 is about 0.18; on a dark theme a color at or below that brightness is
                // swapped for the replacement color.
                if (color.Brightness <= 45d / 255)
                {
                    return _x__xx__xx__xxxx_xx__x_._xxx_xxxx_x__x_xx_x__;
                }
            }
            else
            {
                // 210/255 is about 0.82; on a light theme a color at or above that brightness is
                // swapped for the same replacement color.
                if (color.Brightness >= 210d / 255)
                {
                    return _x__xx__xx__xxxx_xx__x_._xxx_xxxx_x__x_xx_x__;
                }
            }
            return color;
        }

        #endregion ImagesEtc

        #region API
        /// <summary>
        /// Returns the physical address of each interface as the .NET PhysicalAddress string, in
        /// the order the interfaces are listed.
        /// </summary>
        public static string[] GetMacAddresses()
        {
            var interfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            var addresses = new List<string>();
            foreach (var nic in interfaces)
            {
                var address = nic.GetPhysicalAddress().ToString();
                // Interfaces whose address string is empty are skipped, so only interfaces that
                // report a hardware address are counted.
                if (address.Length > 0)
                {
                    addresses.Add(address);
                }
            }
            // An empty result is never returned; callers get an exception instead and must be
            // ready to handle it.
            if (addresses.Count == 0)
            {
                throw new Exception(DecodeString("ÒúËÅÕÓ\u009E±£ó½\u0084\u009CÏ»¼F,r~EZJENj", "²?OS/ÉåO"));
            }
            return addresses.ToArray();
        }
        #endregion API

        #region Links
        /// <summary>
        /// The prefix tests run in order and the first match wins, so if one prefix starts another,
        /// the earlier test takes the link.
        /// </summary>
        public static void OpenLink(string link, bool openExternal = true)
        {
            if (link.StartsWith(WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx.__x__x_x_xx__xxxx_xxxx))
            {
                __x_xx_x_____xx_x_xxxx_x.____xx_x____xx__xx_x_x_x(link);
                return;
            }
            // For this prefix only the text after the prefix is passed on, wrapped in a
            // one-element array.
            if (link.StartsWith(WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx._x_xxx_xxxx_x__xxx__))
            {
                __x_xx_x_____xx_x_xxxx_x.____x_xxxxxx__xxx_x___x_(new string[] {
                  link.Substring(WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx._x_xxx_xxxx_x__xxx__.Length) });
                return;
            }
            if (link.StartsWith(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xxx___xxx___x_x_xx_x_.__x___xxx_____x__xx_x_xx))
            {
                __x_xx_x_____xx_x_xxxx_x.__xxx_x_x_xx__xx________(link);
                return;
            }
            // Links that match no prefix are opened outside the app only when openExternal is
            // true; otherwise the call does nothing.
            if (openExternal)
            {
                ShowOpenResult(_xxxxx_____x_xxxx___x.Platform._xx___xx_x__x_xxxxxx___(link));
            }
        }

        /// <summary>
        /// Files whose name ends with the tested suffix (ignoring case) are never handed to the
        /// platform; they get a fixed result that ShowOpenResult reports.
        /// </summary>
        public static void OpenFile(string filePath)
        {
            _x_x_x______x___xx__x___ result;
            if (filePath.EndsWith(WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_xx_______x__xx___.__x______xx___xxxxxx___x, StringComparison.OrdinalIgnoreCase))
            {
                result = _x_x_x______x___xx__x___._xxx_x__xxx__xxx_x__xxx_;
            }
            else
            {
                result = _xxxxx_____x_xxxx___x.Platform.__xxx_x__x__xxx_x_x_xxxx(filePath);
            }
            ShowOpenResult(result);
        }

        /// <summary>
        /// Compares the result with four values and shows a two-part message built from GetText for
        /// whichever matches; any other result shows nothing.
        /// </summary>
        private static void ShowOpenResult(_x_x_x______x___xx__x___ result)
        {
            if (result == _x_x_x______x___xx__x___._xx_x__xx_x___xxxxxx_x__)
            {
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(
                  WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(
                    DecodeString("ÒÃÞÇÚ¥¬þ\u0096ª\u0091\u008D\u0090\u0092ol~c0fM]T.<\0&8\n&\u001B\nóîàòÚÊÆÔ", ""), 0, false),
                  WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(
                    DecodeString("", "uó¸³\u0015'e"), 1, false));
                return;
            }
            if (result == _x_x_x______x___xx__x___._x_xx_xxxx__x_x___xx_x_x)
            {
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(
                  WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(
                    DecodeString("ÅêåîÅÌ×\u0097\u0081³º´¿\u008B\u0087\u0094\u0096t)@z]SZ]Q\\'9=4\u000C(\u0003\u0004\u0011æåòîÄÌ", "\u001FJz¤y\r'"), 0, false),
                  WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(
                    DecodeString("³c~gzEL\u001EvJ1-02\u000C\r\u0001\u0002SÊäÓéÐËÇÖÝ·£¾¶\u009E\u0095\u009E\u009B\u0098jke}{", ""), 1, false));
                return;
            }
            if (result == _x_x_x______x___xx__x___._xxx____x_x_x_x__x___xx_)
            {
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(
                  WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(
                    DecodeString("\u000E/\"+>\u0001\u0008Z:öýñôöÈÉÝÎï\u009D¡½³\u008B\u009C\u009C¼sz`dRTN\\P. ", ""), 0, false),
                  WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(
                    DecodeString("", "\u0099o6C"), 1, false));
                return;
            }
            // This is the value OpenFile sets for the refused suffix, so that path always ends
            // here.
            if (result == _x_x_x______x___xx__x___._xxx_x__xxx__xxx_x__xxx_)
            {
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(
                  WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(
                    DecodeString("", ""), 0, false),
                  WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(
                    DecodeString("Mb}f}DO\u001FyK2,73\u000F\u000C\u001E\u0003PÀâðèØØÛÓÙ\u0082¢¾¼", "\u0013ÇãAZÁGýWæ\u008E.t\u0005"), 1, false));
            }
        }
        #endregion Links

        #region LOGS
        /// <summary>
        /// Free text added to each error report header and, trimmed, passed to the report sender;
        /// it is null until something sets it.
        /// </summary>
        public static string ReportInfo { get; set; }
        #endregion LOGS

        #region ErrorReporting
        /// <summary>
        /// Built by a static initializer, so DecodeString runs when the class is first used.
        /// </summary>
        private static readonly WelreLio.___x_xxx_x__x_x_____xxx
          ._x_x_xxxxx____xx_x_xxx_x.ILogger logger = WelreLio.___x_xxx_x__x_x_____xxx
          ._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(DecodeString("", "Ê\u008D\u001EÉåyv±°Ãé"));

        /// <summary>
        /// Reversible character mask: the same call with the same key applied to its own output
        /// gives back the input, because XOR undoes itself.
        /// </summary>
        private static string DecodeString(string value,
          string key)
        {
            // The seed is the sum of the first four key characters, truncated to a char.
            char seed = (char)(key[0] +
              key[1] +
              key[2] +
              key[3]);
            char[] chars = value.ToCharArray();
            for (int index = 0;
              index < chars.Length; index++)
            {
                // Each character is XORed with (seed + 7 × index) mod 255, so the mask changes by
                // position; for example seed 400 at index 2 gives (400 + 14) mod 255 = 159.
                chars[index] = (char)
                  (chars[index]
                  ^ ((seed +
                  (index * 7)) % 255));
            }
            return new string(chars);
        }

        private static string FormatLog(string message)
        {
            return WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x
              .____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(message);
        }

        /// <summary>
        /// Shows the report dialog and waits for it; the result tuple holds two dialog values and
        /// whether the answer equals a given localized text.
        /// </summary>
        private static Tuple<bool, string, bool> ShowReportDialog(
          Tuple<bool, Guid> options)
        {
            var completion =
              new TaskCompletionSource<Tuple<bool, string, bool>>();
            Tuple<bool, string, bool> result;
            // When a dialog is already up, no second one is opened and a tuple of false, empty
            // string and false is returned after a log entry.
            if (isDialogOpen)
            {
                logger.__x_xx____xx__xx____x_xx(
                  FormatLog(DecodeString("", "T\u0091ì¡¦\u008F")));
                result = new Tuple<bool, string, bool>(false, "", false);
            }
            else
            {
                isDialogOpen = true;
                // The dialog has to be built on the UI thread, so its result is passed back
                // through the TaskCompletionSource.
                Xwt.Application.ExecuteOnApplicationThread(() => {
                    var dialog = new ___x__xx__x____xxxx__(options.Item1,
                      options.Item2);
                    string answer =
                      dialog.______x____x_xx___xxx_x(
                        __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx);
                    completion.SetResult(new Tuple<bool, string, bool>(
                      dialog.___x__x__xx_xx_x_x_xxxx,
                      dialog._x_xxx_x_xxx_x_xx_x___xx,
                      answer
                      == WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                        .GetText(DecodeString("", ""), 0, false)));
                }, true);
                // Blocks the calling thread until the dialog code has called SetResult.
                result = completion.Task.Result;
                // Cleared only after the result arrives, so the guard above stays in force for the
                // whole dialog.
                isDialogOpen = false;
            }
            return result;
        }

        /// <summary>
        /// Passed to the report sender as a callback; the five-flag call runs only when the
        /// Platform call with false returns false.
        /// </summary>
        private static void CloseApplication()
        {
            if (!_xxxxx_____x_xxxx___x.Platform.
              __xxxxxxxxx_xxxxx_x___x(false))
            {
                _xxxxx_____x_xxxx___x._xx_x____xxx_x__x__x___x(
                  true, false, true, true, false);
            }
        }
        #endregion ErrorReporting

        /// <summary>
        /// Any failure while writing or sending the report is logged to the console and the logger,
        /// then rethrown to the caller.
        /// </summary>
        public static void HandleException(string message,
          Exception exception, bool isFatal)
        {
            try
            {
                WriteErrorReport(message,
                  exception, isFatal);
            }
            catch (Exception reportException)
            {
                // When WriteErrorReport rethrows the original exception, it is caught here too, so
                // reportException can be that same exception.
                string text = reportException.GetType().FullName +
                  DecodeString("", "RL=\tÄr") +
                  message +
                  DecodeString("ÄÏ¿\u008EQiawHFNZ\u0007d", "") +
                  string.Format("{0}", isFatal) +
                  DecodeString("", "") +
                  string.Format("{0}", exception);
                Console.WriteLine(text);
                logger.
                  _____xx___xx_x_x_xx_x_x_(FormatLog(text));
                // A bare throw rethrows reportException with its stack trace intact, not the
                // exception passed in.
                throw;
            }
        }

        /// <summary>
        /// Builds a text report, writes it to a file in a report folder, logs it, then tries to
        /// send it with a dialog; steps run in that order, so the file exists before sending
        /// starts.
        /// </summary>
        static void WriteErrorReport(string message,
          Exception exception,
          bool isFatal)
        {
            // Without the object that supplies the report folder, no report can be written, so the
            // original exception is thrown back to HandleException.
            if (_xxxxx_____x_xxxx___x._xx_xx__xxx___xxx_x_x__x == null)
            {
                throw exception;
            }
            try
            {
                // A failure here is only logged; report writing goes on regardless.
                __x_xx_x_____xx_x_xxxx_x.___x__x_xxx_xxx___x__x_(
                  false);
            }
            catch (Exception)
            {
                logger.
                  _____xx___xx_x_x_xx_x_x_(FormatLog(
                  DecodeString("\"\u0016\u0016\u0019óþø÷ñ\u0086ÚÜÒ®¬ð¤¿\u0093\u0085\u009D\u009D\"g\u007Fc{V\u000CWO3!!1}\0\u001E\0\u0010îà®ðäÀÏÁÌÖ©£ô³\u0083\u0087\u0094\u009B\u0097hj.;YLM", "")));
            }

            // The same flag chooses the release label here and the Beta or Release value passed to
            // the sender below.
            var releaseType =
              WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx
              ? DecodeString("HOCPT5:", "") : DecodeString("GP[p\u0015", "");
            System.Text.StringBuilder report =
              new System.Text.StringBuilder();
            // First report line: entry assembly version, release label, then ReportInfo.
            report.Append(
              DecodeString("", "ã\u0095o\\\r1")
              + System.Reflection.Assembly.GetEntryAssembly().GetName().Version
              + DecodeString("V", "")
              + releaseType
              + DecodeString("Þ+-", ";å:£r\u0093³oND/")
              + ReportInfo
              + Environment.NewLine);
            report.Append(
              DateTime.UtcNow.ToString(DecodeString("", "")) +
              Environment.NewLine);
            report.Append(
              DecodeString("8\u000Cìëúô\u009B\u0088", "ß¾õâg\\ó") +
              message +
              DecodeString("", "") +
              isFatal +
              Environment.NewLine);
            report.Append(exception + Environment.NewLine);
            // CreateDirectory does nothing if the folder exists, so the report can always be
            // written there.
            string reportFolder =
              _xxxxx_____x_xxxx___x._xx_xx__xxx___xxx_x_x__x.
              __xx_x_xx_xx_x__x_x__xxx();
            Directory.CreateDirectory(reportFolder);
            // The file name is formatted from the current UTC time, so reports made at different
            // times get different files.
            string reportPath =
              Path.Combine(reportFolder,
              string.Format(DecodeString("RlWCAh$8 $);\u0010BCùþ÷ì±îç\u009CÜÛ\u0099\u0085\u009Cö\u008F\u0084Ý\u0084\u008D{#xtE", "ÈTp\u0089ìÀ<òÊ"),
              DateTime.UtcNow));
            // A type-load failure keeps its details in LoaderExceptions; their messages are
            // appended one per line, still before the file is written.
            if (exception is
              System.Reflection.ReflectionTypeLoadException)
            {
                Exception[] loaderExceptions =
                  (exception as
                  System.Reflection.ReflectionTypeLoadException).LoaderExceptions;
                report.Append(Environment.NewLine +
                  DecodeString("\u0083¹¼\u0080\u008E\u0080¼ykjfiMD\\Jz", "âïs\u0089¤ªÍA\u0015")
                  + Environment.NewLine);
                foreach (var loaderException in loaderExceptions)
                {
                    report.Append(loaderException.Message + Environment.NewLine);
                }
            }
            // Replaces any file of the same name, then the whole report is sent to the log as
            // well.
            File.WriteAllText(reportPath, report.ToString());
            logger.
              _____xx___xx_x_x_xx_x_x_(FormatLog(
              DecodeString("", "Æ\tUÙõJ\u0016¬W") +
              report.ToString() +
              DecodeString("", "`\u008B\u009E#Èú^")));
            try
            {
                // The sender receives the exception, the release channel, the trimmed ReportInfo,
                // message and isFatal, plus ShowReportDialog and CloseApplication to call back.
                _xxxxx_____x_xxxx___x.__x_xx_xxx_xxx__xxxx_x_.
                  _x__xxx__xx_x_x____xx__(exception,
                  WelreLio._xxxx__x__xxx_xx_xx_x_x_.
                  _____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx ?
                  WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.
                  __x_x__xx_xxxxx__x__xx_x.Beta :
                  WelreLio._xxxx__x__xxx_xx_xx_x_x_.
                  __xx_xxxxx___xxxx_x__x_.__x_x__xx_xxxxx__x__xx_x.Release,
                  ReportInfo.Trim(),
                  _xxxxx_____x_xxxx___x._x____xx___x______x_____,
                  message,
                  isFatal, ShowReportDialog,
                  CloseApplication);
            }
            catch (Exception sendException)
            {
                logger.
                  _____xx___xx_x_x_xx_x_x_(FormatLog(
                  DecodeString("", "×ô\u0006\u0086â") +
                  string.Format("{0}", sendException)));
                // If a report dialog is already open, the failure is only logged and no fallback
                // dialog is shown.
                if (isDialogOpen)
                {
                    logger.
                      __x_xx____xx__xx____x_xx(FormatLog(DecodeString("ãÓ¬ª¼½\u008C\u0082\u008AÕ\u0099vy}k\0AKPX!+23\u007F\u0007\u0001\u0006\u001Eãíé·îÀÂ×Ó¯¯á", "Éb!i\u0086ïÚ|*\u0017ürK-")));
                    return;
                }
                // Set before the fallback dialog runs and cleared after it, matching the guard in
                // ShowReportDialog.
                isDialogOpen = true;
                Xwt.Application.ExecuteOnApplicationThread(() => {
                    string answer =
                      new _xx_xxxx_x___x_xx_(isFatal,
                      reportPath)
                      .______x____x_xx___xxx_x(__x_xx_x_____xx_x_xxxx_x.
                      _____xxx__xx_xxxxxxx_xxx);
                    // A fatal error always reaches the close step; a non-fatal one does only when
                    // the dialog answer matches the given text.
                    if (isFatal ||
                    answer ==
                      WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                        .GetText(DecodeString("", "R^t\u0092ÓÅ,Ì3\u000E\"mëà"), 0, false))
                    {
                        // Same condition and call as CloseApplication.
                        if (!_xxxxx_____x_xxxx___x.Platform.
                          __xxxxxxxxx_xxxxx_x___x(false))
                        {
                            _xxxxx_____x_xxxx___x._xx_x____xxx_x__x__x___x(
                              true, false, true, true, false);
                        }
                    }
                }, true);
                isDialogOpen = false;
            }
        }

        #region popup
        /// <summary>
        /// Timers whose callback returned false, waiting for the cleanup timer to dispose them.
        /// </summary>
        static List<IDisposable> finishedTimers = new List<IDisposable>();
        /// <summary>
        /// Created on the first RunTimeout call and repeats every 5 seconds for the rest of the
        /// process.
        /// </summary>
        static IDisposable cleanupTimer = null;
        #endregion popup

        #region IMAGES

        /// <summary>
        /// Both color conversions take the same int value from the app color; here Xwt reads it
        /// with FromInt.
        /// </summary>
        public static Xwt.Drawing.Color ToXwtColor(
          this WelreLio.__xxxxx___xx____x__xx__.
          _____xx_x_x__xx__xx_x color)
        {
            return Xwt.Drawing.Color.FromInt(
              color._xx__x_xxx_xxx_xxxx__xxx());
        }
        public static SkiaSharp.SKColor ToSKColor(
          this WelreLio.__xxxxx___xx____x__xx__.
          _____xx_x_x__xx__xx_x color)
        {
            // The cast to uint keeps the bits of the int, so a negative value becomes a large uint
            // rather than failing.
            return new SkiaSharp.SKColor(
              (uint)color._xx__x_xxx_xxx_xxxx__xxx());
        }

        public static WelreLio.__xxxxx___xx____x__xx__.
          _____xx_x_x__xx__xx_x
          ToBrainColor(this
          Xwt.Drawing.Color color)
        {
            // Each channel from 0 to 1 is scaled by 255 and truncated, for example 0.5 becomes
            // 127; the factory takes alpha first, then red, green, blue.
            return WelreLio.__xxxxx___xx____x__xx__.
              _____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(
                (int)(color.Alpha * 255),
                (int)(color.Red * 255),
                (int)(color.Green * 255),
                (int)(color.Blue * 255));
        }

        public static ___xx__x_x_x_x_x__x_____
          ToRectangleF(this
          Xwt.Rectangle rectangle)
        {
            // Each double is narrowed to float, so very large or very precise values lose
            // precision.
            return new ___xx__x_x_x_x_x__x_____(
                (float)rectangle.X,
                (float)rectangle.Y,
                (float)rectangle.Width,
                (float)rectangle.Height);
        }

        public static Xwt.Rectangle
          ToXwtRectangle(this
          ___xx__x_x_x_x_x__x_____ rectangle)
        {
            // The four rectangle members are passed in their order to the Xwt constructor.
            return new Xwt.Rectangle(
                rectangle._x___x_xx_x_x___x_x____,
                rectangle._xx_x_xx_x_x_xx____xx_,
                rectangle._x_________xx__x_x_xx___,
                rectangle._x_xxxxxx_xxx_xx__xx_xx);
        }

        #endregion IMAGES

        #region popups
        /// <summary>
        /// Converts milliseconds to a TimeSpan and uses the overload below.
        /// </summary>
        public static void RunTimeout(int milliseconds,
          Func<bool> callback)
        {
            RunTimeout(TimeSpan.FromMilliseconds(
              milliseconds),
              callback);
        }
        /// <summary>
        /// Runs callback after each interval for as long as it returns true; once it returns false
        /// the timer is queued for disposal rather than disposed inside its own callback.
        /// </summary>
        public static void
          RunTimeout(TimeSpan interval,
          Func<bool> callback)
        {
            IDisposable timer = null;
            // The lambda captures timer, so it can add its own handle to finishedTimers.
            timer =
              Xwt.Application.TimeoutInvoke(interval, () => {
                  var repeat = callback();
                  if (!repeat)
                  {
                      finishedTimers.Add(timer);
                  }
                  return repeat;
              });
            if (cleanupTimer == null)
            {
                cleanupTimer = Xwt.Application.TimeoutInvoke(
                  TimeSpan.FromMilliseconds(5000), () => {
                      // Disposes every queued timer and empties the list, and returns true so the
                      // cleanup keeps running.
                      if (finishedTimers.Count > 0)
                      {
                          foreach (var finishedTimer in finishedTimers)
                          {
                              finishedTimer.Dispose();
                          }
                          finishedTimers.Clear();
                      }
                      return true;
                  });
            }
        }
        #endregion popups

        #region commons tools

        /// <summary>
        /// Each call adds another Changed handler and none is removed, so calling twice on one
        /// entry enforces both limits.
        /// </summary>
        public static void SetMaxLength(
          this Xwt.TextEntry entry,
          int maxLength)
        {
            entry.Changed += (sender,
              args) =>
            {
                if (entry.Text.
                  Length > maxLength)
                {
                    // Setting Text fires Changed again, but the text then fits the limit, so the
                    // handler does not loop.
                    entry.Text =
                    entry.Text.Substring(0,
                    maxLength);
                    // Puts the cursor after the last kept character.
                    entry.CursorPosition =
                    maxLength;
                }
            };
        }


        /// <summary>
        /// Splits on '\n' only; Trim removes any '\r' and other edge whitespace, so CRLF text joins
        /// the same way as LF text.
        /// </summary>
        public static string JoinLines(
          string text)
        {
            string[] lines = text.Split('\n');
            var builder = new System.Text.StringBuilder();
            int count = 0;
            foreach (string line in lines)
            {
                // The separator goes between lines, not before the first; text without '\n' comes
                // back trimmed with no separator.
                if (count > 0)
                {
                    builder.Append(DecodeString("\u0002", ""));
                }
                builder.Append(line.Trim());
                count += 1;
            }
            return builder.ToString();
        }
        /// <summary>
        /// Null or whitespace names give defaultName, unchanged and unchecked.
        /// </summary>
        public static string ToSafeFileName(
          string name,
          string defaultName)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return defaultName;
            }
            // Cut to 150 characters before replacing, so the result is never longer than 150.
            if (name.Length > 150)
            {
                name = name.Substring(0, 150);
            }
            var builder = new
              System.Text.StringBuilder(name);
            foreach (char invalidChar in
              Path.GetInvalidFileNameChars())
            {
                // Each character that is invalid in a file name on this platform becomes '_', for
                // example "a/b" becomes "a_b".
                builder.Replace(invalidChar, '_');
            }
            return builder.ToString();
        }

        static readonly string[] imageExtensions = new string[] {
      DecodeString("Ã\u0084\u0095d", "n\u0016Ã¥.i¯_x"),
      DecodeString("\u000FOFP", "ý4\u0002ì×\u008FHä"),
      DecodeString("\u009FÒÏ¡", "ãÅ\u0086\u0081£Ôã "),
      DecodeString("Å\u0098\u0089do", "f/\u00872À©Ìç\u00AE"),
      DecodeString("", "C|Ah±ÕC¢Õ")
    };
        /// <summary>
        /// Null or empty paths give false; the extension includes its dot and is lowercased before
        /// comparing with the list.
        /// </summary>
        public static bool IsImageFile(
          string filePath)
        {
            return !string.IsNullOrEmpty(filePath) &&
              imageExtensions.Contains(
                Path.GetExtension(filePath).ToLower());
        }
        /// <summary>
        /// Names that ContainsOnlyIgnoredFiles skips when deciding whether a folder holds anything
        /// else.
        /// </summary>
        static readonly string[] ignoredFileNames = new string[] {
      DecodeString(" qo|YEWM#", "ìTãè^ñã\u001A¨÷_,A\u008B´"),
      DecodeString("[^H))!w\u0004\u0005", "HK\u001B\u0080èm\u0017*ÄQ<"),
      DecodeString("", "Qæâ\u0094&'\u0082§")
    };

        public static bool IsImageExtension(
          string extension)
        {
            // Puts a decoded prefix before the argument and checks the same list as IsImageFile,
            // without lowercasing, so the case of the given extension matters.
            return imageExtensions.Contains(DecodeString("ª", "") + extension);
        }
        #endregion commons

        #region Icons

        /// <summary>
        /// Names with the tested prefix always use one fixed source; other names use a cached file
        /// if it exists and loads, else the default source.
        /// </summary>
        internal static Xwt.Drawing.Image
          GetIconImage(string iconName,
          int size)
        {
            Xwt.Drawing.Image result = null;
            if (iconName.StartsWith(
              DecodeString("V# <#1_", "\rTÌ\rwÇ\u008CR\u0003tÒ")))
            {
                result = LoadImage(
                  WelreLio._xxxx__x__xxx_xx_xx_x_x_.
                  __xx_x____x_x_xxx__x__.___xxx___x_x___xxx_x__x_,
                  size);
            }
            else
            {
                string cachedPath =
                  _xxxxx_____x_xxxx___x._____x__xxx_xx____x__xxx.
                  _xxxxxxxxxx__x_x__x__(WelreLio.___x_xxx_x__x_x_____xxx.
                  __x_x_xx__x_x_xxxxx___x_.__xx__x__xxxx_xxx_xx__x_(iconName));
                // A cached file that fails to load is deleted, so the next call does not try it
                // again.
                if (System.IO.File.Exists(cachedPath))
                {
                    result = LoadImage(
                      WelreLio._xxxx__x__xxx_xx_xx_x_x_
                      .__xx_x____x_x_xxx__x__.___x_x__xx_x__xx_x_x_x_(
                        new string[] { cachedPath }), size);
                    if (result == null)
                    {
                        File.Delete(cachedPath);
                    }
                }
                // Covers both a missing cached file and one that did not load.
                if (result == null)
                {
                    result = LoadImage(
                      WelreLio._xxxx__x__xxx_xx_xx_x_x_
                      .__xx_x____x_x_xxx__x__.__x__x______xx__x_x_xxxx,
                      size);
                }
            }

            return result;
        }
        /// <summary>
        /// Picks an image by pack type in order; when nothing is found, it logs the pack and falls
        /// back to a default source.
        /// </summary>
        internal static Xwt.Drawing.Image
          GetIconPackImage
          (WelreLio.
          _xxxx__x__xxx_xx_xx_x_x_.
          _xxxxxx_xx_xxx_xx___x_xx
          iconPack,
          int size)
        {
            if (iconPack == null)
            {
                return null;
            }
            Xwt.Drawing.Image image = null;
            if (iconPack._xxxx_x____xxxx__x___xx ==
                WelreLio._xxxx__x__xxx_xx_xx_x_x_.
                __xx_xxxxx___xxxx_x__x_.
                _x_xx__x___x_x_x_x____x_.Gnome__icon)
            {
                image = GetIconImage
                  (iconPack._x______x____x__xxx__xx_, size);
            }
            else if (WelreLio._xxxx__x__xxx_xx_xx_x_x_
                    .
                    _____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx &&
                    (iconPack._xxxx_x____xxxx__x___xx == WelreLio._xxxx__x__xxx_xx_xx_x_x_
                                  .
                                  __xx_xxxxx___xxxx_x__x_.
                                  _x_xx__x___x_x_x_x____x_.Gnome_65 ||
                    iconPack._xxxx_x____xxxx__x___xx == WelreLio._xxxx__x__xxx_xx_xx_x_x_
                                  .
                                  __xx_xxxxx___xxxx_x__x_.
                                  _x_xx__x___x_x_x_x____x_.Next_gen_icon_pack))
            {
                image = LoadImage(
                      WelreLio._xxxx__x__xxx_xx_xx_x_x_.
                      __xx_x____x_x_xxx__x__._x_x___xx_xxx_x_xxxxx_,
                      size);
            }
            else if (iconPack._xxxx_x____xxxx__x___xx ==
                WelreLio._xxxx__x__xxx_xx_xx_x_x_.
                __xx_xxxxx___xxxx_x__x_.
                _x_xx__x___x_x_x_x____x_.Blueline_)
            {
                // The first size requested is the one kept; later calls get the same image
                // whatever size they pass.
                if (bluelineImage == null)
                {
                    bluelineImage =
                    _xxxxx_____x_xxxx___x.Images._xxx_xxx_xx_x_x_xxxx_xx(DecodeString("§\u0092gKbvwK\u0002w_2#;9-J\"\u001F\u0018çâý»ØÆÌÐÍÓ²\u0084·´\u008C\u009AÞ²\u0088cc`5RGW", "\u001BÔZ©Ùcîê"))
                        .WithSize(size);
                }
                image = bluelineImage;
            }
            else if (!string.IsNullOrEmpty(iconPack.
                __xxxxx__xxxxxxxxxxx__x_))
            {
                image =
                    _xxxxx_____x_xxxx___x.Images
                        ._xx_xx_xx___xxxxxx_xx(
                        iconPack.
                        __xxxxx__xxxxxxxxxxx__x_,
                        size);
            }

            if (image == null)
            {
                logger.
                    __x_xx____xx__xx____x_xx(FormatLog(DecodeString("\u00118;7\u0007G\u001A\u001D\u0019£ìðôóÄÌ×Ðâ\u00A0³¸°Å\u008A\u009C\u0088\"hdc\u007FFD^_/<o", "") + string.Format("{0}", iconPack)));

                image = LoadImage(
                  WelreLio._xxxx__x__xxx_xx_xx_x_x_.
                  __xx_x____x_x_xxx__x__._x_x__xxxx__xx_x_xxxxx_,
                  size);
            }
            return image;
        }

        /// <summary>
        /// Loads from an embedded resource or a file and scales to a size × size square; every
        /// failure is logged and gives null instead of throwing.
        /// </summary>
        private static Xwt.Drawing.Image
          LoadImage
          (WelreLio._xxxx__x__xxx_xx_xx_x_x_.
          __xx_x____x_x_xxx__x__
          iconSource,
          int size)
        {
            try
            {
                Xwt.Drawing.Image image = null;
                if (iconSource._xx_xx___x___x____xxx___ ==
                    WelreLio._xxxx__x__xxx_xx_xx_x_x_
                      .
                      __xx_xxxxx___xxxx_x__x_.
                      _xx__x_xx__x_xx__xxxxx.
                      Embedded)
                {
                    // Reads the resource from the assembly that holds the referenced type, not
                    // from the calling assembly.
                    image =
                        _xxxxx_____x_xxxx___x.Images
                            ._xxx_xxx_xx_x_x_xxxx_xx(
                                typeof(WelreLio._xxxx__x__xxx_xx_xx_x_x_
                                  ._x____x_xxx_xx___x_x__).Assembly,
                                    iconSource
                                        ._x_______x____xxx___x___);
                }
                else if (iconSource._xx_xx___x___x____xxx___
                    ==
                    WelreLio._xxxx__x__xxx_xx_xx_x_x_
                      .
                      __xx_xxxxx___xxxx_x__x_.
                      _xx__x_xx__x_xx__xxxxx.
                      File)
                {
                    image =
                        _xxxxx_____x_xxxx___x.Images
                            ._xxx_xx__xx__x_x__xx_x__(iconSource
                             ._x_______x____xxx___x___, -1, -1);
                }
                else
                {
                    // Any other source kind raises an exception, which the catch below turns into
                    // a log entry and a null result.
                    throw new Exception(DecodeString("ØúóÃÇÔÛÛ¡ì", "üêÅß\u000E\u0094") + nameof(iconSource._xx_xx___x___x____xxx___) +
                        DecodeString("p80E", "") + nameof(iconSource));
                }
                if (image != null)
                {
                    return image.
                        WithSize(new Xwt.Size(size,
                          size));
                }
            }
            catch (Exception exception)
            {
                logger.
                  _____xx___xx_x_x_xx_x_x_(FormatLog(
                  DecodeString("IkyDX[_R*k18\u0015\0\u0006\u0001\\êä±ßúÒäÙÚ¥¬ê÷", "") +
                  iconSource._x_______x____xxx___x___ +
                  DecodeString("", "V5+z\u009DqÁ\u00A0¡\u0004i|") +
                  exception.Message));
            }
            return null;
        }

        #endregion Icons

        /// <summary>
        /// Clipboard errors are logged and give null, so callers cannot tell an empty clipboard
        /// from a failed read.
        /// </summary>
        public static object GetClipboardData(
          Xwt.TransferDataType dataType)
        {
            object data = null;
            try
            {
                data = Xwt.Clipboard.GetData(dataType);
            }
            catch (Exception exception)
            {
                logger.
                  _____xx___xx_x_x_xx_x_x_(FormatLog(
                  DecodeString("ÖâÂÍßÂÔ«¥òº\u0081\u0092\u0089\u009D\u0088$|zpLB\u000ETH7/<(+\u000F\u0003\u0013[öæ°åûÑÞÚß·\u00ADïµ±\u008D\u009B\u0090\u0096`zk6yE_S\u0019/!n!%\u0013\u000FQ", "e¦DCqß;³ê") +
                  string.Format("{0}", dataType) +
                  DecodeString("³°", "\u0082ëOËÈoF\u00A0K1") +
                  string.Format("{0}", exception)));
            }
            return data;
        }
        /// <summary>
        /// Two djb2-style hashes run over alternate characters, even indexes into hash1 and odd
        /// into hash2, and are mixed at the end; the result depends only on the text, not on the
        /// run.
        /// </summary>
        public static int
          GetStableHashCode(this string text)
        {
            int hash1 = 5381;
            int hash2 = hash1;
            // Stops at the end of the string or at the first '\0', so text after a NUL is ignored.
            for (int index = 0;
              index < text.Length
              && text[index] != 0;
              index += 2)
            {
                // hash1 × 33 XOR character; for "ab", 5381 × 33 = 177573 and XOR 97 gives 177604.
                hash1 = ((hash1 << 5) +
                  hash1) ^
                  text[index];
                // With an odd length, the last character feeds only hash1.
                if (index == text.Length - 1 ||
                  text[index + 1] == 0)
                {
                    break;
                }
                hash2 = ((hash2 << 5) +
                  hash2) ^
                  text[index + 1];
            }
            // For "ab" this is 177604 + 177607 × 1566083941; the product overflows int and wraps
            // in the default unchecked context.
            return hash1 + (hash2 * 1566083941);
        }
        /// <summary>
        /// An empty folder gives true; subfolders count as entries, and names are lowercased before
        /// the list is checked.
        /// </summary>
        public static bool ContainsOnlyIgnoredFiles(
          string folderPath)
        {
            foreach (var entry in
              Directory.EnumerateFileSystemEntries(folderPath))
            {
                var fileName = Path.GetFileName(entry).ToLower();
                if (!Enumerable
                  .Contains(ignoredFileNames,
                  fileName))
                {
                    return false;
                }
            }
            return true;
        }

        public static string
          GetServerHost(WelreLio.
          _xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx
          brain)
        {
            // Kept when the server id equals the compared value or the lookup finds no server.
            string host = DecodeString("\u0016îëîú", "");
            Guid serverId = brain._x_x___xx__x__x__xxx__x.
              _xx_______xx_x____xx_xxx.__x_xx_x__xx__xxxxxx___x;
            if (serverId !=
              WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx.
              _xx_xx__x_x__x_xx_x___._x_xx__xx_xx__xxxxxx_x__)
            {
                var server =
                _xxxxx_____x_xxxx___x.
                _xx_xx___xx__xxx__xxx_x.
                _xx_____xx_xxx_xxxx_x(serverId);
                if (server != null)
                {
                    // Only the host part of the server's address is kept; new Uri throws if that
                    // address is not a valid absolute URI.
                    host = new Uri(server.________x__xx_x___x_x___)
                    .Host;
                }
            }
            return host;
        }


    }
}
