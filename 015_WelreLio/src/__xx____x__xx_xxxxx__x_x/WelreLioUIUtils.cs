/*
 * Static helpers for an Xwt desktop UI: images with a per-path cache and dark-theme conversion,
 * conversions between Xwt, SkiaSharp and an ARGB color type, opening URLs and files with a message
 * for each outcome, crash reporting, repeating timers, and text, file-name and icon helpers. The
 * crash path runs from HandleException to ReportException. ReportException writes a report file
 * and then restarts the application, passes the crash to a reporting call with
 * ShowCrashReportDialog and RestartApplication as callbacks, or falls back to a local dialog. Both
 * dialog paths share the isCrashDialogShowing flag, so only one crash dialog is open at a time.
 * RunTimeout shares finishedTimers and cleanupTimer across all callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using SkiaSharp;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public static class WelreLioUIUtils
    {
        private static readonly WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger logger = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger("");
        /// <summary>
        /// Keyed by image path plus the theme flag's text, so one path can hold two entries: one
        /// adapted to the theme and one not.
        /// </summary>
        private static Dictionary<string, Image> imageCache = new Dictionary<string, Image>();
        /// <summary>
        /// Built on the first HasManifestResource call and reused after that.
        /// </summary>
        private static HashSet<string> manifestResourceNames;
		/// <summary>
		/// Filled on the first GetItemIcon call that reaches that branch; later calls reuse the
		/// same image.
		/// </summary>
		private static Image itemTypeIcon;
		/// <summary>
		/// Reads the executing assembly's resource names into a set once, so each later call is one
		/// set lookup. The match is exact and case-sensitive.
		/// </summary>
		public static bool HasManifestResource (string resourceName)
		{
		    if (manifestResourceNames == null)
		    {
		        string[] names = Assembly.GetExecutingAssembly().GetManifestResourceNames();
		        manifestResourceNames = new HashSet<string>();
		        foreach (string name in names)
		        {
		            manifestResourceNames.Add(name);
		        }
		    }
		    return manifestResourceNames.Contains(resourceName);
		}
		
        /// <summary>
        /// Callers receive the shared cached instance, so one caller's changes to it are seen by
        /// every later caller.
        /// </summary>
        public static Image GetImage (string imagePath, bool adaptToTheme = true)
        {
            // 用缓存机制，因为读svg是个相当费时的操作，尽量避免
            if (imageCache.ContainsKey(imagePath + adaptToTheme.ToString()))
            {
                // The key joins the path and bool.ToString(), for example "a.svg" with true gives
                // "a.svgTrue".
                return imageCache[imagePath + adaptToTheme.ToString()];
            }
            Image image = __x__x____xx__x___x___xx._x_xxx_x_x__x___x__xx._xxx_x_x_x__x_x_x_x__(imagePath);
            if (adaptToTheme)
            {
                // 暗黑模式下，需要将图片转为暗黑模式
                if (__x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x.____xxxxx___x_xx_x_xx() || __x__x____xx__x___x___xx._x_x_xx___x___x_xxxx__)
                {
                    // The converted image replaces the original, which is disposed because only
                    // the converted copy goes into the cache.
                    Image temp = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x.__x_x_xx___xxx_xx__xxx_(image);
                    image.Dispose();
                    image = temp;
                }
            }
            imageCache.Add(imagePath + adaptToTheme.ToString(), image);
            return image;
        }
        /// <summary>
        /// Each RGB channel in 0–1 is mirrored, for example Red 0.2 becomes 0.8. Alpha is left
        /// unchanged.
        /// </summary>
        public static Color InvertColor (Color color)
        {
            color.Red = 1 - color.Red;
            color.Green = 1 - color.Green;
            color.Blue = 1 - color.Blue;
            return color;
        }
        
        /// <summary>
        /// Builds one key value from the sum of the key's first four characters, so the key needs
        /// at least four. Character i is then XORed with (v + 7·i) % 255, so each position uses a
        /// mask from 0 to 254. Running the method again with the same key restores the input,
        /// because XOR undoes itself.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char v = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++) array[i] = (char)(array[i] ^ ((v + i * 7) % byte.MaxValue));
            return new string(array);
        }
        /// <summary>
        /// Returns black only when brightness is strictly above 0.5; a brightness of exactly 0.5
        /// gives white.
        /// </summary>
        public static Color GetContrastColor (Color background)
        {
            if (background.Brightness > 0.5)
                return Colors.Black;
            return Colors.White;
        }
        /// <summary>
        /// In the dark branch, very dark colors become one fixed color. In the light branch, very
        /// bright colors become that same color. The two thresholds (about 0.176 and 0.824) add up
        /// to 1, so the cut-offs mirror each other. Colors between them come back unchanged.
        /// </summary>
        public static Color AdjustColorForTheme (Color color)
        {

            if (__x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x.____xxxxx___x_xx_x_xx() || __x__x____xx__x___x___xx._x_x_xx___x___x_xxxx__)
            {
                if (color.Brightness <= 0.17647058823529416)
                    return __xx___x____x_x__xx_x_._xxx_x__xxxx__x_x____x_x;
            }
            else
            {
                if (color.Brightness >= 0.8235294117647058)
                    return __xx___x____x_x__xx_x_._xxx_x__xxxx__x_x____x_x;
            }
            return color;
        }
        /// <summary>
        /// Collects the hardware address of every interface and skips those that return an empty
        /// string. It throws when no interface has an address, so callers always get at least one
        /// entry.
        /// </summary>
        public static string[] GetMacAddresses ()
        {
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            List<string> list = new List<string>();
            foreach (var item in interfaces)
            {
                string address = item.GetPhysicalAddress().ToString();
                if (address.Length > 0)
                    list.Add(address);
            }
            if (list.Count == 0)
                throw new Exception(Decode("| !#39D\u001f\u001dYçâúµÑâé\u0091ÙÛ¢¿±¨\u0091Ç", "9¤¨³Öï\u0095C"));
            return list.ToArray();
        }

        /// <summary>
        /// Checks three prefixes in order, and the first match wins. Only the second prefix is
        /// removed before the rest of the string is passed on. If nothing matches, the URL goes to
        /// the general opener only when openUnknownLinks is true, and that call's outcome is shown
        /// to the user.
        /// </summary>
        public static void OpenUrl(string url, bool openUnknownLinks = true)
        {
            if (url.StartsWith(WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx.___xxx__xxx_x___xxx__x__))
            {
                _x_x_xxxx__xx_______xx._xxxxxxx________x_x__x__(url);
                return;
            }
            if (url.StartsWith(WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx.__x_x_x___x_xx___x___x_x))
            {
                _x_x_xxxx__xx_______xx._xxxx__x_xxx_x_xxx__xxx(url.Substring(WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx.__x_x_x___x_xx___x___x_x.Length));
                return;
            }
            if (url.StartsWith(WelreLio._xxxxx_xx____x__xx_x_x_.___xx_xxxxxxxx___xxx_xx.__xx___x_x__xx_x__xxx_xx))
            {
                _x_x_xxxx__xx_______xx._xxxxx_xx_xxxx__xxxxx_x_(url);
                return;
            }
            if (openUnknownLinks)
                ShowOpenResult(__x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x.______x___xx_x______xx__(url));
        }

        /// <summary>
        /// A path with the checked extension (case-insensitive) never reaches the file opener. It
        /// gets a fixed result, so the user sees that result's message.
        /// </summary>
        public static void OpenFile(string filePath)
        {
            ____xx_x_x__x__x_xxx__x result;
            if (filePath.EndsWith(WelreLio._xxxxx_xx____x__xx_x_x_._xx_xx___xxxx_xxxxx_x._x__xx_xxx__xxxx_x___x_, StringComparison.OrdinalIgnoreCase))
            {
                result = ____xx_x_x__x__x_xxx__x._xx___x_x__xxx_xx__xx___;
            }
            else
                result = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x.______xx_x_xxxx_x__xxx_(filePath);
            ShowOpenResult(result);
        }

        /// <summary>
        /// Maps four outcome values to a title and a message, both read with GetText. Any other
        /// value shows nothing.
        /// </summary>
        private static void ShowOpenResult(____xx_x_x__x__x_xxx__x result)
        {
            if (result == ____xx_x_x__x__x_xxx__x.__x_x__xx_x__xx_x____xxx)
            {
                __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(
                    WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", "U'¾ËG\u0089"), 0, false),
                    WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("1æùâùøÃ\u0083õÏ¶¨³¿³\u0080\u0082\u0087ÔAh~yqQcC_/\u0005&%.\r\u0005\u0015?éëë", ""), 1, false));
                return;
            }
            if (result == ____xx_x_x__x__x_xxx__x._x_x__x_xxx__x_x_xx___x)
            {
                __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(
                    WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("÷¤»¼·º\u0081Å³\u008Duil~pAEF\u0017\u000E(\u000F%,\u000F\u0003\u0012\u0019\u000BïâúÚÑÚßÔ×¤¸¶¾", "¾8¥\u001EKv\u0016;"), 0, false),
                    WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("\u001D2-\u0016\r\u0014\u001F¯ÉûâüÇÃßÜ®³à\u009B³¢\u009A\u0081\u0094idoauLDpKL).=:\u0016\u000C\u0014", "Ï¿rNn\u00A0¿"), 1, false));
                return;
            }
            if (result == ____xx_x_x__x__x_xxx__x.____x___xx__xx__xx__x)
            {
                __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(
                    WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("èÉÀÉ\u00A0¯ªø\u009C\u0090\u009F\u0093\u009Aiejxi\n~\\R.(9;\u0019\u0011\u0018\u001E\n0öèúòÌÎ", ""), 0, false),
                    WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("àÑÈ±¨·²ð¤\u0098\u0087\u009Baa}rpQ\u0002fT*& !3!\u0019\0\u0016òÈþðòÊÄÖ", ""), 1, false));
                return;
            }
            if (result == ____xx_x_x__x__x_xxx__x._xx___x_x__xxx_xx__xx___)
            {
                __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(
                    WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("`QH1(72p$\u0018\u0007\u001BâàâóóÐ\u0085÷×£µ·¥¨\u0086\u008E·\u0091lb", "h`?%è#ªâÄÎ"), 0, false),
                    WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", "^±\u009Aü¸D\u0092³"), 1, false));
            }
        }

        /// <summary>
        /// Added to the first line of every crash report, and trimmed before it goes to the
        /// reporting call; a null value stays null.
        /// </summary>
        public static string ReportContext { get; set; }

        /// <summary>
        /// If a crash dialog is already open, logs this and returns (false, "", false) without
        /// showing anything. Otherwise it runs the dialog on the UI thread and blocks on the task
        /// until the dialog finishes. The third item is true only when the chosen action equals the
        /// localized text compared here.
        /// </summary>
        private static Tuple<bool, string, bool> ShowCrashReportDialog(Tuple<bool, Guid> reportInfo)
        {
            TaskCompletionSource<Tuple<bool, string, bool>> completionSource = new TaskCompletionSource<Tuple<bool, string, bool>>();
            Tuple<bool, string, bool> result;
            if (isCrashDialogShowing)
            {
                logger.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("_/\u0006'6o\u001e\u001c\u0014\u0006a)-\u001f:}\u0006$\u0000c\u001a5*&_\u0005\u001dy\u0004*", "ÉöÍZ\u0003c")));
                result = new Tuple<bool, string, bool>(false, "", false);
            }
            else
            {
                isCrashDialogShowing = true;
                Application.ExecuteOnApplicationThread(() =>
                {
                    _xx_x_xx__x___xx__xx_x dialog = new _xx_x_xx__x___xx__xx_x(reportInfo.Item1, reportInfo.Item2);
                    string action = dialog._x__x_xxxx__x_x__xx_xxx(_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_);
                    completionSource.SetResult(new Tuple<bool, string, bool>(dialog.___xx__xx________xxxx, dialog._x_____x_xxx_____xx_x__x, action == WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("TjmI_\u001Ai':$6,\u0011", "2cP+Ò¥?"), 0, false)));
                }, true);
                // Blocks until the dialog lambda sets the result. The flag is cleared only after
                // that.
                result = completionSource.Task.Result;
                isCrashDialogShowing = false;
            }
            return result;
        }

        /// <summary>
        /// Repeating timer that disposes finished timers, created by the first RunTimeout call.
        /// </summary>
        private static IDisposable cleanupTimer = null;
        /// <summary>
        /// Timers whose callback returned false, waiting for cleanupTimer to dispose them.
        /// </summary>
        private static List<IDisposable> finishedTimers = new List<IDisposable>();

        /// <summary>
        /// Calls the second platform method only when the first check returns false. Passed as a
        /// callback to the reporting call and also used directly in ReportException.
        /// </summary>
        private static void RestartApplication()
        {
            if (!__x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x.__x___xxxxxx_xx___(false))
                __x__x____xx__x___x___xx.__x_xxx___xx_x_xxx_x_x__(true, false, true, true, false);
        }

        private static bool isCrashDialogShowing = false;
        /// <summary>
        /// If reporting fails, writes the handler's exception type, the source, the terminating
        /// flag and the original exception to the console and the log, then rethrows the handler's
        /// exception. When ReportException rethrows the original exception, that is what leaves
        /// this method.
        /// </summary>
        public static void HandleException (string source, Exception exception, bool isTerminating)
        {
            try
            {
                ReportException (source, exception, isTerminating);
            }
            catch (Exception handlerException)
            {
                string message = handlerException.GetType().FullName + Decode("ÝqdauVF\u000FAU-'7y\u0008\u0006\0\u0011\u0010êäö¸êÈÅÕÕ¦¥µ³þ\u0080\u0094\u0090\u009Fr}yxp\u000B\u000C|H(/&8gD", "·=\u0004\u0005æ") + source + Decode("GR0óÓëçñÊÄÐÔ\u0085æ", "") + isTerminating + Decode("ëî\u009A®\u008A\u008D\u0098\u0096ak.Pd@OALV)#n{", "\u00861ÊE·læÕ") + exception;
                Console.WriteLine(message);
                logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(message), 181);
                throw;
            }
        }
        /// <summary>
        /// Throws the original exception when the checked member is null. Otherwise it writes a
        /// report file and tries three ways to show the crash, in order: a message and restart for
        /// exceptions the check recognizes, the reporting call, and, if that throws, a local
        /// dialog.
        /// </summary>
        private static void ReportException (string source, Exception exception, bool isTerminating)
        {
            if (__x__x____xx__x___x___xx._x_x__x_xxx_xx___xxxx_x_ == null)
                throw exception;
            try
            {
                // A failure in this call is logged and does not stop the report from being
                // written.
                _x_x_xxxx__xx_______xx.___xx__x__xxx___xxx___x_(false);
            }
            catch (Exception)
            {
                logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("pD /!,6\t\u0003T\u000Cêàüò¾ÖÍÅÓ¯¯ï¸²\u0090\u008E\u0081Ùe}}\u007FsC\u000BVL2. 2|\u0006\u0012\u0012\u001D\u000Fòäûõ\u0082ÁÑÙÚ©¥½½ÛÈ\u0094\u0093\u0080", "/Ð&\u000FìN¨o\\Éø")));
            }
            // The same edition flag later picks 1 or 2 as the enum value passed to the reporting
            // call.
            string edition = WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x ? Decode("^yyzJ[@", "B`éÒûv") : Decode("}v}j\u007F", "÷ÊÈá6");
            System.Text.StringBuilder report = new System.Text.StringBuilder();
            // The version may be null; the ?. operator then gives an empty part instead of
            // throwing.
            report.Append(Decode("çÜ*NîÆuQ", "§q¥\u0097S") + System.Reflection.Assembly.GetEntryAssembly().GetName().Version?.ToString() + Decode("è", "?Ø\u0091\u001FfÂ") + edition + Decode("ÃÇÑ", "Òqö¨vÕQ\"í") + ReportContext + System.Environment.NewLine);
            report.Append(DateTime.UtcNow.ToString(Decode("/$\u001D\u0012_4Íªêñ¼ëâ\u008BÕÒü¾§", "zm!M7$êÙØ")) + System.Environment.NewLine);
            report.Append(Decode("}K) ';fC", "^Ôá\u001D±ÐL©d\u000F¸d") + source + Decode("F1ò\u007fÑ»é²0µ\u00812", "\u0013º¸iT\tÚþ¦¤\u0011C") + isTerminating.ToString() + System.Environment.NewLine);
            report.Append(exception + System.Environment.NewLine);	//  UWP上这句会挂..tostring()永远不会结束. 为防止挂,后来把ToString删掉,反正估计已经是在调ToString了
            var logDirectory = __x__x____xx__x___x___xx._x_x__x_xxx_xx___xxxx_x_._xxx_x_xx_x_xxx_xx_x_x_();
            var dataDirectory = __x__x____xx__x___x___xx._x_x__x_xxx_xx___xxxx_x_._xxxx_x__xx_xx__x_____xx();
            // Makes sure the log folder exists before the write below. CreateDirectory does
            // nothing if it is already there. The data folder is not created here.
            Directory.CreateDirectory(logDirectory);
            // The file name is built by formatting the current UTC time, so each crash gets its
            // own file unless two crashes fall in the same formatted time.
            string logPath = Path.Combine(logDirectory, string.Format(Decode("qAp]ZaF_1M:j7CV}yC8{HD(@Bq_\u007fsÁÅÇ,ijhkijk×®¬Ý¡¸·½»í\u009dç", "â¬Ôñæ¬Ú"), DateTime.UtcNow));
            string dataPath = Path.Combine(dataDirectory, Decode("¹\u0088q|fn\u000FD@Q", "K°T¦\u008D±"));
            if (exception is ReflectionTypeLoadException)
            {
                var loaderExceptions = (exception as ReflectionTypeLoadException).LoaderExceptions;
                report.Append(System.Environment.NewLine + Decode(">\u0016áãëçÙÛÉÔÈË¯¢º¨Ø", "àL_]d[R") + System.Environment.NewLine);
                // LoaderExceptions can hold null entries; the ?. operator turns those into blank
                // lines.
                foreach (var loaderException in loaderExceptions)
                    report.Append(loaderException?.Message + System.Environment.NewLine);
            }
            // The report is written to disk before any dialog or reporting call, so it survives if
            // those steps fail.
            File.WriteAllText(logPath, report.ToString());
            logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(report.ToString()), 224);
            try
            {
                // For exceptions this check accepts, a message is shown and the app may restart,
                // and nothing else is reported.
                if (WelreLio._xx___x___xxxxxx_xxxxxx.__x_xxxxx_x_________xx._xx___x_x_____xxxxx__x_(exception))
                {
                    __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(
                        WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("z4?;)L:\u0001\u001B\u0017ñé×øíÇÌÝØ\u00A0", "N·\u0087±Í+®àßG|"), 0, false),
                        WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", "(«Y/\u001CCÀßd\u0010;"), 1, __x__x____xx__x___x___xx._x_x__x_xxx_xx___xxxx_x_.__xxxx__xxxx_x______x__()),
                        WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", ""), 0, false));
                    if (!__x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x.__x___xxxxxx_xx___(false))
                        __x__x____xx__x___x___xx.__x_xxx___xx_x_xxx_x_x__(true, false, true, true, false);
                    return;
                }
                // ShowCrashReportDialog and RestartApplication are passed as callbacks for the
                // reporting call to use. Returning here skips the local fallback dialog.
                __x__x____xx__x___x___xx._x_x______x_xx__x_xx_xx_.______x_______x____xxxxx(exception, (WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__x_xxx___x_xx_x_x) (WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x ? 1 : 2), ReportContext?.Trim(), __x__x____xx__x___x___xx.___x_xx__x_x________xx_x, source, isTerminating, ShowCrashReportDialog, RestartApplication);
                return;
            }
            catch (Exception reportException)
            {
                // Any failure in the two steps above is only logged, and control continues to the
                // local dialog below.
                logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx("" + reportException));
            }
            // If a crash dialog is already open, no second one is shown.
            if (isCrashDialogShowing)
            {
                logger.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode(")íâðöûÊÈÐ\u009B§»¢¸¬Å\u008A\u0096\u009Ffkqtu\u0005M_H$)+/}\u0014\u000E\u001C\u001Dééé»", " ^(\u007fio\u0003\u0092\u009f¿")));
                return;
            }
            isCrashDialogShowing = true;	//为什么要判断他不为true才弄，是为了优化以免重复弹出重启提示
            Application.ExecuteOnApplicationThread(() =>
            {
                // The local dialog receives the terminating flag and both paths so it can show
                // them.
                String actionName = new _x___x_xxxxxxxx_xx_xx__x(isTerminating, logPath, dataPath)._x__x_xxxx__x_x__xx_xxx(_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_);

                // A terminating crash always leads to the restart check. A non-terminating one
                // leads there only when the user picks the action that matches this text.
                if (isTerminating || actionName == WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("z4?;)L;\u0015\u0004\näþç", ""), 0, false))
                {
                    if (!__x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x.__x___xxxxxx_xx___(false))
                        __x__x____xx__x___x___xx.__x_xxx___xx_x_xxx_x_x__(true, false, true, true, false);
                }
            }, true);
            isCrashDialogShowing = false;
        }
        /// <summary>
        /// Builds an Xwt color from the source color's int value.
        /// </summary>
        public static Color ToXwtColor(this WelreLio.____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ color)
        {
            return Color.FromInt(color.__x_xx__xx_x__xxxx_xxxxx());
        }
        public static SKColor ToSKColor(this WelreLio.____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ color)
        {
            // Casting to uint keeps the same bits, so negative ints (a high alpha byte) map to
            // large unsigned values.
            return new SKColor((uint)color.__x_xx__xx_x__xxxx_xxxxx());
		}
		
        public static WelreLio.____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__ ToArgbColor (this Color color)
        {
            // Each channel in 0–1 is scaled by 255 and cut off, not rounded, for example 0.5
            // becomes 127. The arguments go in alpha, red, green, blue order.
            return WelreLio.____x___xx__xxxxx__xxxxx.___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_((int)(color.Alpha * 255), (int)(color.Red * 255), (int)(color.Green * 255), (int)(color.Blue * 255));
        }
        public static CoreFx.System.Drawing._xx___xxxxx__x________x_ ToRectangleF (this Rectangle rectangle)
        {
            // The double values are narrowed to float, so very precise coordinates can lose
            // digits.
            return new CoreFx.System.Drawing._xx___xxxxx__x________x_((float)rectangle.X, (float)rectangle.Y, (float)rectangle.Width, (float)rectangle.Height);
        }
        public static Rectangle ToXwtRectangle (this CoreFx.System.Drawing._xx___xxxxx__x________x_ rectangle)
        {
            // The four members are passed, in the order shown, to Xwt's Rectangle constructor as
            // x, y, width and height.
            return new Rectangle(rectangle.__x_____xx_xx______xxx_x, rectangle.___xx_x___x_____x____x_, rectangle.__x__xxx_____x_x_x, rectangle.__xx___x__xxxxx_xx__x);
        }
        public static void RunTimeout (int milliseconds, Func<bool> callback)
        {
            RunTimeout(TimeSpan.FromMilliseconds(milliseconds), callback);
        }
        /// <summary>
        /// The callback runs each interval while it returns true. When it returns false, its timer
        /// is queued for disposal instead of being disposed inside its own callback. The cleanup
        /// timer, created once, disposes queued timers every 5 seconds and keeps running.
        /// </summary>
        public static void RunTimeout (TimeSpan interval, Func<bool> callback)
        {
            IDisposable timer = null;
            timer = Application.TimeoutInvoke(interval, () =>
            {
                var result = callback.Invoke();
                if (!result)
                {
                    // The timer variable is assigned before any tick can run, so the lambda
                    // captures the real handle.
                    finishedTimers.Add(timer);
                }
                return result;
            });
            if (cleanupTimer == null)
            {
                cleanupTimer = Application.TimeoutInvoke(TimeSpan.FromMilliseconds(5000), () =>
                {
                    if (finishedTimers.Count > 0)
                    {
                        foreach (var item in finishedTimers)
                            item.Dispose();
                        finishedTimers.Clear();
                    }
                    return true;
                });
            }
        }

        /// <summary>
        /// Adds a handler that cuts the text down to maxLength after each change and moves the
        /// cursor to the end. If the cut raises Changed again, the second pass finds the text
        /// within the limit and does nothing.
        /// </summary>
        public static void LimitLength(this TextEntry entry, int maxLength)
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
        /// Splits only on '\n'. Trim also removes a trailing '\r', so CRLF text works too. The
        /// separator goes only between lines, for example "a\n b" becomes "a", separator, "b".
        /// Empty input gives one empty line and so an empty string.
        /// </summary>
        public static string JoinLines (string text)
        {
            string[] lines = text.Split('\n');
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            int count = 0;
            foreach (var line in lines)
            {
                if (count > 0)
                    builder.Append(Decode(" ", "o\t¸Î\u0082kãÐÛ«6õô"));
                builder.Append(line.Trim());
                count++;
            }
            return builder.ToString();
        }
        /// <summary>
        /// Null or whitespace names return defaultName. Names are cut to 150 characters before each
        /// invalid character is replaced with '_', for example "a/b" becomes "a_b".
        /// </summary>
        public static string ToValidFileName (string name, string defaultName)
        {
            if (string.IsNullOrWhiteSpace(name))
                return defaultName;
            if (name.Length > 150) name = name.Substring(0, 150);
            System.Text.StringBuilder builder = new System.Text.StringBuilder(name);
            char[] invalidChars = Path.GetInvalidFileNameChars();
            foreach (char cha in invalidChars) builder.Replace(cha, '_');

            return builder.ToString();
        }

        /// <summary>
        /// Path.GetExtension includes the leading dot and is lowercased before the exact lookup.
        /// Null or empty paths return false.
        /// </summary>
        public static bool HasSupportedExtension (string path)
        {
            return !string.IsNullOrEmpty (path) && supportedExtensions.Contains (Path.GetExtension (path).ToLower ());
        }

        /// <summary>
        /// The extension is used as given, after a fixed prefix, with no lowercasing, so its case
        /// must match the list.
        /// </summary>
        public static bool IsSupportedExtension (string extension)
        {
            return supportedExtensions.Contains (Decode("|", "Ñ\u0093,À§-½3t¥\u009E»¦") + extension);
        }

        /// <summary>
        /// Looks only at the top level and compares names in lowercase. An empty directory returns
        /// true. A missing directory makes the enumeration throw.
        /// </summary>
        public static bool ContainsOnlyIgnorableEntries (string directory)
        {
            foreach (var entry in Directory.EnumerateFileSystemEntries(directory))
            {
                var entryName = Path.GetFileName(entry).ToLower();
                if (!ignorableEntryNames.Contains(entryName))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Names with the checked prefix use one stock image. Other names are resolved to a file
        /// path. If a file exists but cannot be loaded, it is deleted and a fallback stock image is
        /// used. The result can still be null when loading the stock image fails.
        /// </summary>
        internal static Image GetIconImage (string iconName, int size)
        {
            Image image = null;
            if (iconName.StartsWith(Decode("NKXTK)w", "W\b|X_f\u0018a")))
            {
                image = LoadStockImage(WelreLio._xxxxx_xx____x__xx_x_x_._x___xx_xx___xx_x___xxx_._xx_xx__xxxx_xx__xx_xxx_, size);
            }
            else
            {
                string iconPath = __x__x____xx__x___x___xx._x___x_x_xxx__x__xxxx__._____x____xxxx__x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx__x___x__xx___x_x.__xxxx_xxxxxxxx_x______(iconName));
                if (File.Exists(iconPath))
                {
                    image = LoadStockImage(WelreLio._xxxxx_xx____x__xx_x_x_._x___xx_xx___xx_x___xxx_._x____xxx______x_x____x_(iconPath), size);
                    if (image == null)
                        File.Delete(iconPath);
                }
                if (image == null)
                {
                    image = LoadStockImage(WelreLio._xxxxx_xx____x__xx_x_x_._x___xx_xx___xx_x___xxx_.__xx_xxx___x_xx_______xx, size);
                }
            }
            return image;
        }
        /// <summary>
        /// Returns null for a null item. Otherwise it picks an image by the item's kind. If no
        /// branch gives an image, it logs the item and uses a final stock image.
        /// </summary>
        internal static Image GetItemIcon (WelreLio._xxxxx_xx____x__xx_x_x_.__xx_x__xxxxx_xx___x_x_ item, int size)
        {
            if (item == null)
                return null;
            Image image = null;
            if (item._xxx___x____xxxxxx____x_ == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.____x___x_xxxx_x__xxx_x_x)
            {
                image = GetIconImage(item.__xxxxx_x_x___xxxxxx___, size);
            }
            else if (WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x &&
                (item._xxx___x____xxxxxx____x_ == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.__x_x____xx_x__xx_x_x_ ||
                item._xxx___x____xxxxxx____x_ == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.___xxx_x____xxxx__xxx__x_x_))
            {
                image = LoadStockImage(WelreLio._xxxxx_xx____x__xx_x_x_._x___xx_xx___xx_x___xxx_._x__xxxx_xxx______x, size);
            }
            else if (item._xxx___x____xxxxxx____x_ == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x._x___x_x_x___x__xx___)
            {
                if (itemTypeIcon == null)
                {
                    // Sized at the first call; later calls reuse this image at that size, whatever
                    // size they pass.
                    itemTypeIcon = __x__x____xx__x___x___xx._x_xxx_x_x__x___x__xx._xxx_x_x_x__x_x_x_x__(Decode("E/$QMy", "+ H7?P-Y)")).WithSize(size);
                }
                image = itemTypeIcon;
            }
            else if (!string.IsNullOrEmpty(item._______x___xxx___x_x__xx))
            {
                image = __x__x____xx__x___x___xx._x_xxx_x_x__x___x__xx._x_xxx___x_x_x__x__xx___(item._______x___xxx___x_x__xx, size);
            }
            if (image == null)
            {
                logger.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx (Decode("\u000E\u0011\0\u001E\u0010^ñäöºÇÉÃÚß¥¨¹ù\u0089\u0084\u0081\u009BÜbd`9ASZT_+'46+F", "\u0010MW¦¾\u000B/\u0001H") + $"{item}"));
                image = LoadStockImage(WelreLio._xxxxx_xx____x__xx_x_x_._x___xx_xx___xx_x___xxx_._x_xx_x___x______xx_xxxx, size);
            }
            return image;
        }
        /// <summary>
        /// Loads from one of two source kinds and makes the result a size-by-size square. An
        /// unknown kind throws, but the catch below logs it and returns null, as it does for any
        /// load failure.
        /// </summary>
        private static Image LoadStockImage(WelreLio._xxxxx_xx____x__xx_x_x_._x___xx_xx___xx_x___xxx_ stock, int size)
        {
            try
            {
                Image image = null;
                if (stock._x__x_x_xxx__xx__x___x_ == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x__xxx____xx_x__x_xx_x_.____xx_xxx_xxxx___x__x__xx)
                {
                    // Reads the resource from the assembly of the named type, not from the
                    // executing assembly.
                    image = __x__x____xx__x___x___xx._x_xxx_x_x__x___x__xx._xxx_x_x_x__x_x_x_x__(typeof(WelreLio._xxxxx_xx____x__xx_x_x_.____xxxx___xxx___x__xx__).Assembly, stock._xxx__xx___xx__xxxx_);
                }
                else if (stock._x__x_x_xxx__xx__x___x_ == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x__xxx____xx_x__x_xx_x_.___x__x____x_xxxx___xxx_)
                {
                    image = __x__x____xx__x___x___xx._x_xxx_x_x__x___x__xx._x___xx__x____x_x__(stock._xxx__xx___xx__xxxx_, -1, -1);
                }
                else
                {
                    throw new Exception(Decode("Y#U_k\"\bt\u0006HKa4aì\u00808l!MS\u0006\0xnu{Fss\u0000\0Cvjo\u0002\b", "_(Øù\u0004j") + nameof(stock._x__x_x_xxx__xx__x___x_) + Decode("´ôÌ\u0089", "\u0097l\u001Av\u001Bx") + nameof(stock));
                }
                // A null result from either loader falls through to the final return null.
                if (image != null)
                    return image.WithSize(new Size((double)size, (double)size));
            }
            catch (Exception exception)
            {
                logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("ÐäÀÏÁÌÖ©£ô¸\u0083\u009C\u0097\u009F\u008A&dz;eLD~S$+6`A", ".\u000C'4Ð\u0018") + stock._xxx__xx___xx__xxxx_ + Decode(".Ó¸Ú¢°Ó>\u000b\u0001\u001f\u0013¿ò¯Ï¶¸ÔèçÆåê\r¬\u0093z", "ß\u0091à\\CÚ¹Ùx") + exception.Message));
                return null;
            }
            return null;
        }
        /// <summary>
        /// Clipboard errors are logged together with the requested type, and the method returns
        /// null instead of throwing.
        /// </summary>
        public static object GetClipboardData (Xwt.TransferDataType dataType)
        {
            object data = null;
            try
            {
                data = Clipboard.GetData(dataType);
            }
            catch (Exception ex)
            {
                logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("ëÍß¦º¥±°\u0088Í\u0097\u009Avmyl?QE]W'i1#*\0\u0001\u0003\u000Eèæè¶éË\u008BÀÜ´µ§°ª\u0086Ê\u0092\u0094iwlz}QN\u0011\\^2,t4\u0004I\u0004\u000E\u000Eà¬", "Dvé\n0°×Øã6") + $"{dataType}" + Decode("SP", "xb\u001FoâZ¨Þâ\u007F~ù*r") + $"{ex}"));
            }
            return data;
        }

        /// <summary>
        /// Runs two multiply-by-33-and-XOR hashes, both starting at 5381. One covers the even
        /// positions and the other the odd ones. It stops at the end of the string or at the first
        /// '\0', and overflow wraps. For "ab", hash = (5381·33) ^ 97 = 177604 and hash2 = 177573 ^
        /// 98 = 177607. The result is 177604 + 177607·1566083941, wrapped to 32 bits.
        /// </summary>
        public static int GetStableHashCode (this string text)
        {
            int hash = 5381;
            int hash2 = hash;

            unchecked
            {
                for (int i = 0; i < text.Length && text[i] != '\0'; i += 2)
                {
                    hash = ((hash << 5) + hash) ^ text[i];
                    // An odd-length string ends after its last even-indexed character, so hash2
                    // never reads past the end.
                    if (i == text.Length - 1 || text[i + 1] == '\0')
                        break;
                    hash2 = ((hash2 << 5) + hash2) ^ text[i + 1];
                }

                return hash + (hash2 * 1566083941);
            }
        }

        /// <summary>
        /// Returns the default string unless the context's GUID differs from the compared constant
        /// and a matching context is found. In that case it returns the host part of that context's
        /// URL. A URL that System.Uri cannot parse throws out of this method.
        /// </summary>
        public static string GetHostName (WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx context)
        {
            string url = Decode("`|y@D", "½Ms\u008D¥O!´");
            Guid cefHostContextGuid = context._x_x_xx_x_x____xx___x.___x__xxxxxxx_x_x___._x_xxxxx___xxx_x__xx_x__;
            if (cefHostContextGuid != WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx._xxxxx__x_xxxxxxx___x___)
            {
                WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x.__x______x_____xx__x___ cefHostContext = __x__x____xx__x___x___xx._x_xx_xx_xx_xx____x__xx_._xxxxx____xx___x__x___x(cefHostContextGuid);
                if (cefHostContext != null)
                {
                    url = new System.Uri(cefHostContext._x_x_xxx_x_x_x_xx_x_x___).Host;
                }
            }
            return url;
        }

        /// <summary>
        /// HasSupportedExtension and IsSupportedExtension compare against these entries with exact,
        /// case-sensitive matching.
        /// </summary>
        private static readonly string[] supportedExtensions = new string[] { Decode("7PII", ""), Decode("J\u000C\u001B\u001F", "4¼Èªæ¹"), Decode("/b\u007Fq", ""), Decode("¢ùêÄÏ", "g\u0015\u00ADb¤\u0086"), Decode("c#>\0\u0019", "") };
        /// <summary>
        /// Entry names ContainsOnlyIgnorableEntries may skip, compared with lowercased file names.
        /// </summary>
        private static readonly string[] ignorableEntryNames = new string[] { Decode("", ""), Decode("", ""), Decode("", "ù\u008AWqâ3") };
    }
}
