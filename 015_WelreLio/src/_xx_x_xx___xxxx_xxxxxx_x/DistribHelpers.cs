/*
 * Static helpers for a desktop UI built on Xwt: cached image and icon loading, theme-aware colour
 * adjustment, conversions between Xwt, SkiaSharp and WelreLio colour and rectangle types, URL and
 * file launching, and crash reporting. ReportException passes failures to ReportExceptionCore,
 * which writes a log file and hands off to App.CrashReporter, falling back to a NoticeDialog when
 * that fails. ReportExceptionCore and ShowActivationDialog share the _isShowingDialog flag, so
 * only one of their dialogs is shown at a time. StartTimer timers that stop are queued and
 * disposed later by one shared cleanup timer. DecodeString rebuilds the literal text that many
 * other members use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public static class DistribHelpers
    {
        #region Fields

        private static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger _logger = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger("");
        /// <summary>
        /// Built on the first HasManifestResource call and never refreshed after that.
        /// </summary>
        private static HashSet<string> _resourceNames;
        /// <summary>
        /// Loaded on the first Brain button request and reused for every later Brain button.
        /// </summary>
        private static Xwt.Drawing.Image _brainIcon;

        /// <summary>
        /// Keyed only by image name, and kept for the lifetime of the process.
        /// </summary>
        private static Dictionary<string, Xwt.Drawing.Image> _imageCache = new Dictionary<string, Xwt.Drawing.Image>();
        /// <summary>
        /// Set while a dialog from ShowActivationDialog or the ReportExceptionCore fallback is
        /// open; a second request made meanwhile is logged and skipped.
        /// </summary>
        private static bool _isShowingDialog = false;
        /// <summary>
        /// Timers whose callback returned false, waiting for _cleanupTimer to dispose them.
        /// </summary>
        private static List<IDisposable> _finishedTimers = new List<IDisposable>();
        /// <summary>
        /// Created by the first StartTimer call; its callback always returns true, so it keeps
        /// running.
        /// </summary>
        private static IDisposable _cleanupTimer = null;

        #endregion

        public static bool HasManifestResource(string resourceName)
        {
            // The manifest names are read once and copied into a set, so every later lookup is a
            // hash lookup instead of a fresh array scan.
            if (_resourceNames is null)
            {
                string[] names = Assembly.GetExecutingAssembly().GetManifestResourceNames();
                _resourceNames = new HashSet<string>();

                foreach (string name in names)
                {
                    _resourceNames.Add(name);
                }
            }

            // The set uses the default string comparer, so names must match exactly, including
            // case.
            return _resourceNames.Contains(resourceName);
        }

        public static Xwt.Drawing.Image GetImage(string imageName, bool adaptToTheme = true)
        {
            // A cached image is returned directly, so the theme check below runs only the first
            // time a name is requested.
            if (_imageCache.ContainsKey(imageName))
            {
                return _imageCache[imageName];
            }

            Xwt.Drawing.Image image = App.Images.LoadResourceImage(imageName);

            if (adaptToTheme)
            {
                // The image is inverted in dark theme, or when dark theme is forced, and the
                // original is disposed once it has been replaced.
                if (App.MainWindow.IsDarkTheme() || App.ForceDarkTheme)
                {
                    Xwt.Drawing.Image adapted = App.MainWindow.InvertImage(image);
                    image.Dispose();
                    image = adapted;
                }
            }

            _imageCache.Add(imageName, image);
            return image;
        }

        /// <summary>
        /// Inverts each colour channel and leaves alpha unchanged; for example, red 0.2, green 0.5
        /// and blue 1.0 become 0.8, 0.5 and 0.0.
        /// </summary>
        public static Xwt.Drawing.Color NegativeColor(Xwt.Drawing.Color backgroundColor)
        {
            backgroundColor.Red = 1 - backgroundColor.Red;
            backgroundColor.Green = 1 - backgroundColor.Green;
            backgroundColor.Blue = 1 - backgroundColor.Blue;
            return backgroundColor;
        }

        public static Xwt.Drawing.Color GetContrastingColor(Xwt.Drawing.Color backgroundColor)
        {
            // Brightness above 0.5 gets black text and anything at or below it gets white, so a
            // brightness of exactly 0.5 gets white.
            if (backgroundColor.Brightness > 0.5)
            {
                return Xwt.Drawing.Colors.Black;
            }

            return Xwt.Drawing.Colors.White;
        }

        /// <summary>
        /// Returns ThemeColors.ContrastFallback when the colour would blend into the current theme:
        /// one that is too dark in dark theme, or one that is too bright in light theme. For
        /// example, brightness 0.1 in dark theme returns the fallback, while the same colour in
        /// light theme is returned unchanged.
        /// </summary>
        public static Xwt.Drawing.Color EnsureVisibleColor(Xwt.Drawing.Color color)
        {
            if (App.MainWindow.IsDarkTheme() || App.ForceDarkTheme)
            {
                if (color.Brightness <= 0.17647058823529416)
                {
                    return ThemeColors.ContrastFallback;
                }
            }
            else if (color.Brightness >= 0.8235294117647058)
            {
                return ThemeColors.ContrastFallback;
            }

            return color;
        }

        /// <summary>
        /// Returns the physical addresses of the machine's network interfaces.
        /// </summary>
        /// <returns>The device MAC addresses.</returns>
        public static string[] GetMacAddresses()
        {
            System.Net.NetworkInformation.NetworkInterface[] interfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            List<string> addresses = new List<string>();

            foreach (System.Net.NetworkInformation.NetworkInterface networkInterface in interfaces)
            {
                // PhysicalAddress.ToString gives the hex digits with no separators; interfaces
                // with no hardware address give an empty string and are skipped.
                string address = networkInterface.GetPhysicalAddress().ToString();
                if (address.Length > 0)
                {
                    addresses.Add(address);
                }
            }

            // Callers get either at least one address or an exception, never an empty array.
            if (addresses.Count == 0)
            {
                throw new Exception(DecodeString("ø¤¥¿¿\u0085È\u009B\u0099Ýbig:lil\u0016\\ / <\u0013\u0014@", "93ùX'Ýüæ\u008Eúø"));
            }

            return addresses.ToArray();
        }

        /// <summary>
        /// Scheme prefixes are tested in order and the first match wins. URLs that match none are
        /// handed to the main window's launcher choice only when openAsFile is true; otherwise
        /// nothing happens.
        /// </summary>
        public static void LaunchUrl(string url, bool openAsFile = true)
        {
            if (url.StartsWith(WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx.BrainCommandScheme))
            {
                ______xxxxx__x____xxxxxx.OpenBrainLink(url);
            }
            else if (url.StartsWith(WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx.OpenFileScheme))
            {
                // The open-file scheme prefix is removed, and what remains is passed on as a
                // single path.
                ______xxxxx__x____xxxxxx.OpenFiles(new string[]
                {
                    url.Substring(WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx.OpenFileScheme.Length)
                });
            }
            else if (url.StartsWith(WelreLio.___xx_x_x_x_x__xx____x__.WebLinks.SharePrefix))
            {
                ______xxxxx__x____xxxxxx._xx_x_xxxx_x_x_x__xxx_x_(url);
            }
            else if (openAsFile)
            {
                PerformOperation(App.MainWindow.GetLauncherTypeForUrl(url));
            }
        }

        public static void OpenFile(string path)
        {
            ExternalLauncherType operation;

            // Files with the restricted extension skip the main window's launcher lookup and get
            // the matching launcher type, which PerformOperation reports as an error.
            if (path.EndsWith(WelreLio.___xx_x_x_x_x__xx____x__.__x__xx__x_x_x__x_x_xxxx.RestrictedExtension, StringComparison.OrdinalIgnoreCase))
            {
                operation = ExternalLauncherType._x__x_x_x_x_x__xxxxx___;
            }
            else
            {
                operation = App.MainWindow.GetLauncherTypeForFile(path);
            }

            PerformOperation(operation);
        }

        /// <summary>
        /// Shows a localized error dialog for four launcher types; any other value falls through
        /// with no action.
        /// </summary>
        private static void PerformOperation(ExternalLauncherType operation)
        {
            if (operation == ExternalLauncherType.___xxx___xx_x_xxx_)
            {
                App.Dialogs.ShowError(WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", 1, false));

                return;
            }
            else if (operation == ExternalLauncherType._x_x_x__xx_xx_xxxx_x)
            {
                App.Dialogs.ShowError(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("XyPYP_Zh\u000C /\u0003\n\u0018\u001A\u001Bëø½ÔÎéßÆÑ\u00AD¨³\u00AD\u0089\u0088\u0080´\u008FwdqpASKQ", "\u009CÞKNZSÈXdMV"), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", 1, false));

                return;
            }
            else if (operation == ExternalLauncherType.__xxx____x_xx__x_xx_x_x)
            {
                App.Dialogs.ShowError(WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", 1, false));

                return;
            }
            else if (operation == ExternalLauncherType._x__x_x_x_x_x__xxxxx___)
            {
                App.Dialogs.ShowError(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("åÊÅÎ¥¬·÷¡\u0093\u009A\u0094\u009FlfwwT\tk[_13!,:\u0002+\u001D\u0017ç", "®\u000Eß\u000Cà¹H\u00A0\u00863\u008B©u"), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", 1, false));
            }
        }

        /// <summary>
        /// Written into each crash log header and trimmed before being passed to App.CrashReporter,
        /// so a null value makes that call throw and ReportExceptionCore falls back to its own
        /// dialog.
        /// </summary>
        public static string UserIdentifier { get; set; }

        /// <summary>
        /// Callback for App.CrashReporter. It shows a CrashReportDialog on the application thread
        /// and blocks on the TaskCompletionSource until the dialog sets a result. It returns two
        /// values read from the dialog plus whether the chosen button matches a localized label.
        /// </summary>
        private static Tuple<bool, string, bool> ShowActivationDialog(Tuple<bool, Guid> activationInfo)
        {
            TaskCompletionSource<Tuple<bool, string, bool>> tcs = new TaskCompletionSource<Tuple<bool, string, bool>>();

            // When another dialog is already open, it returns false, an empty string and false
            // without showing anything.
            if (_isShowingDialog)
            {
                _logger._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_("", Array.Empty<object>()), 139);

                return new Tuple<bool, string, bool>(false, "", false);
            }
            else
            {
                _isShowingDialog = true;

                Xwt.Application.ExecuteOnApplicationThread(() =>
                {
                    CrashReportDialog dialog = new CrashReportDialog(activationInfo.Item1, activationInfo.Item2);
                    string dialogResult = dialog.RunModal(______xxxxx__x____xxxxxx.MainWindow);

                    tcs.SetResult(new Tuple<bool, string, bool>(dialog._____x______xx______xxx_, dialog.___x____x_x_x____x__x_xx, dialogResult == WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", 0, false)));
                }, true);

                // The flag is cleared only after the result has been read, so a report that
                // arrives while the dialog is open takes the branch above.
                Tuple<bool, string, bool> result = tcs.Task.Result;

                _isShowingDialog = false;

                return result;
            }
        }

        /// <summary>
        /// Restart callback for App.CrashReporter; it shows the main window only if it is hidden.
        /// </summary>
        private static void HandleRestart()
        {
            if (!App.MainWindow.IsShown(false))
            {
                App.ShowMainWindow(true, false, true, true, false);
            }
        }

        /// <summary>
        /// When reporting fails, it builds a message from the failure's type, the context, the
        /// fatal flag and the original exception. It writes that to the console and the logger,
        /// then rethrows the caught exception.
        /// </summary>
        public static void ReportException(string context, Exception exception, bool isFatal)
        {
            try
            {
                ReportExceptionCore(context, exception, isFatal);
            }
            catch (Exception reportException)
            {
                string message = reportException.GetType().FullName + DecodeString("Ð\u0083\u0096tbcu\u0002^X^R l;;\u000F\u000C\u0003\u001F\u0013ã«ç÷ÈÆÀÑÐ¦®ñ½§\u0085\u0088\u0084\u008Fje\u007F6?i_]\\+'jw", "°T9²õ\u0099") + context + "" + string.Format("{0}", isFatal) + DecodeString("CV2öâõðÎÆÂ\u0095ù»©´¨«\u008F\u0082\u009AÁ#", "çL\u0089±jo\u0085,\u0081ZgZ\r") + string.Format("{0}", exception);
                Console.WriteLine(message);
                _logger._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(message, Array.Empty<object>()), 180);
                throw;
            }
        }

        private static void ReportExceptionCore(string context, Exception exception, bool isFatal)
        {
            // Without App.Folders there is no log folder, so the original exception is thrown to
            // ReportException, which logs it and rethrows it.
            if (App.Folders is null)
            {
                throw exception;
            }

            try
            {
                // A failure here is logged and does not stop the report.
                ______xxxxx__x____xxxxxx._xxx_x__x_______x__x___x(false);
            }
            catch (Exception)
            {
                _logger._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("\u000E*:\u0005\u0017\u001A\u001C\u0013íªæðöÊÈ\u0094È£¿¹¹¹Å\u0082\u009C\u008Egz0skWE]]a,:$4\n\u000CR\u001CøäëåèÊÅß\u0098×§£°·\u008B\u0087\u0097ÍÞ}hi", "Â\u007F\u001Aî]Sr"), Array.Empty<object>()), 196);
            }

            // The platform label is empty on Windows and decoded text elsewhere.
            string platformName = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows ? "" : DecodeString("¸½\u0080¥¢", "UtJÁ\u000BM¥ë");
            System.Text.StringBuilder report = new System.Text.StringBuilder();
            // The header line holds the entry assembly version (empty if that version is null),
            // the platform label and UserIdentifier; the UTC time, context and fatal flag, and
            // exception text follow on their own lines.
            report.Append(DecodeString("ªnhViC@^\u0017", "\rÐÛE×W") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + DecodeString("\u001F", "ÞàÃ»¤i9") + platformName + DecodeString("¹\u008D\u0087", "@Ó\u000Fv:\u000BÔ\u0019æ") + UserIdentifier + Environment.NewLine);
            report.Append(DateTime.UtcNow.ToString("") + Environment.NewLine);
            report.Append("" + context + "" + isFatal.ToString() + Environment.NewLine);
            report.Append((exception == null ? null : exception.ToString()) + Environment.NewLine);

            string logDirectory = App.Folders.GetLogFolder();
            // CreateDirectory does nothing if the folder already exists, so this is safe to run on
            // every report.
            Directory.CreateDirectory(logDirectory);

            // The file name comes from a format applied to the current UTC time.
            string logFilePath = Path.Combine(logDirectory, string.Format("", DateTime.UtcNow));

            // A ReflectionTypeLoadException hides the real causes in LoaderExceptions, so each
            // loader message is added to the report.
            if (exception is ReflectionTypeLoadException)
            {
                Exception[] loaderExceptions = (exception as ReflectionTypeLoadException).LoaderExceptions;

                report.Append(Environment.NewLine + "" + Environment.NewLine);

                foreach (Exception loaderException in loaderExceptions)
                {
                    report.Append(loaderException.Message + Environment.NewLine);
                }
            }

            File.WriteAllText(logFilePath, report.ToString());
            _logger._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("ÀûòÕÌÇþÑ) ;25\u0006xZS#'4;;\u0001L\u0016\u0002âíÿâôËÅ\u0092\u0093êíäÿöé", "Owñ\u0012Or") + report.ToString() + DecodeString("üõòëàÙÖÏÄ<52+ \u0019\u0016\u000F\u0004}zsha^WLEB»°©¦¨£", "h¼\u008D\u000FÇWÁ\"Ä"), Array.Empty<object>()), 221);

            // The NoticeDialog fallback below is reached only if App.CrashReporter.Report throws;
            // on success the method returns here.
            try
            {
                App.CrashReporter.Report(exception, WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows ? WelreLio.Core.Model.ClientPlatform.Windows : WelreLio.Core.Model.ClientPlatform.MacOs, UserIdentifier.Trim(), App.ClientId, context, isFatal, ShowActivationDialog, HandleRestart);
                return;
            }
            catch (Exception ex)
            {
                _logger._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_("" + string.Format("{0}", ex), Array.Empty<object>()), 230);
            }

            // The same single-dialog rule as ShowActivationDialog applies; if a dialog is open,
            // the log file is still written but no notice is shown.
            if (_isShowingDialog)
            {
                _logger._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_("", Array.Empty<object>()), 234);
                return;
            }

            _isShowingDialog = true;

            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                string dialogResult = new NoticeDialog(isFatal, logFilePath).RunModal(______xxxxx__x____xxxxxx.MainWindow);

                // A fatal report always brings back the main window; a non-fatal one does so only
                // when the chosen button matches the localized label.
                if (isFatal || dialogResult == WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u00A0\u009E\u0081\u0095p'BrmQMAN", "ÇG4¢Åº·ùÃ\u0017"), 0, false))
                {
                    if (!App.MainWindow.IsShown(false))
                    {
                        App.ShowMainWindow(true, false, true, true, false);
                    }
                }
            }, true);

            _isShowingDialog = false;
        }

        public static Xwt.Drawing.Color AsColor(this WelreLio.Graphics.ArgbColor color)
        {
            // The 32-bit ARGB value is passed to Color.FromInt as it is.
            return Xwt.Drawing.Color.FromInt(color.ToArgb());
        }

        /// <summary>
        /// The signed ARGB int is reinterpreted as an unsigned int, which is the packed form
        /// SKColor's constructor takes.
        /// </summary>
        public static SkiaSharp.SKColor AsBgraColor(this WelreLio.Graphics.ArgbColor color) =>
            new SkiaSharp.SKColor((uint)color.ToArgb());

        /// <summary>
        /// Channels from 0 to 1 are scaled by 255 and truncated; for example, 0.5 becomes 127, not
        /// 128.
        /// </summary>
        public static WelreLio.Graphics.ArgbColor AsWelreLioColor(this Xwt.Drawing.Color color) =>
            WelreLio.Graphics.ArgbColor.FromArgb((int)(color.Alpha * 255), (int)(color.Red * 255), (int)(color.Green * 255), (int)(color.Blue * 255));

        public static CoreFx.System.Drawing.RectangleF DotNetRectangle(this Xwt.Rectangle rectangle)
        {
            // The double coordinates are narrowed to float, so very large or very precise values
            // lose precision.
            return new CoreFx.System.Drawing.RectangleF((float)rectangle.X, (float)rectangle.Y, (float)rectangle.Width, (float)rectangle.Height);
        }

        public static Xwt.Rectangle XwtRectangleF(this CoreFx.System.Drawing.RectangleF rectangleF)
        {
            return new Xwt.Rectangle(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
        }

        #region Timers

        public static void StartTimer(int intervalMilliseconds, Func<bool> callback)
        {
            StartTimer(TimeSpan.FromMilliseconds(intervalMilliseconds), callback);
        }

        /// <summary>
        /// The callback decides whether it runs again. When it returns false, its timer handle is
        /// queued for disposal by the cleanup timer instead of being disposed inside its own
        /// callback.
        /// </summary>
        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            IDisposable timer = null;
            // The lambda reads timer only when it fires, after TimeoutInvoke has returned and the
            // handle has been assigned.
            timer = Xwt.Application.TimeoutInvoke(interval, () =>
            {
                bool keepRunning = callback();
                if (!keepRunning)
                {
                    _finishedTimers.Add(timer);
                }

                return keepRunning;
            });

            // Periodically disposes the timers that have stopped.
            if (_cleanupTimer is null)
            {
                // Every 5000 ms, every queued timer is disposed and the queue is cleared;
                // returning true keeps this timer running.
                _cleanupTimer = Xwt.Application.TimeoutInvoke(TimeSpan.FromMilliseconds(5000), () =>
                {
                    if (_finishedTimers.Count > 0)
                    {
                        foreach (IDisposable finishedTimer in _finishedTimers)
                        {
                            finishedTimer.Dispose();
                        }
                        _finishedTimers.Clear();
                    }

                    return true;
                });
            }
        }
        #endregion

        /// <summary>
        /// Each call adds another Changed handler. When the text is too long, it is cut to
        /// maxLength and the cursor moves to the end. The Changed event raised by that assignment
        /// finds the length within the limit, so the handler does not loop.
        /// </summary>
        public static void LimitLength(this Xwt.TextEntry textEntry, int maxLength)
        {
            textEntry.Changed += (sender, e) =>
            {
                if (textEntry.Text.Length > maxLength)
                {
                    textEntry.Text = textEntry.Text.Substring(0, maxLength);
                    textEntry.CursorPosition = maxLength;
                }
            };
        }

        /// <summary>
        /// The seed is the sum of the first four key characters as a char, wrapping at 65536, so
        /// the key needs at least four characters. Each character is XORed with (seed + 7 × index)
        /// % 255, so calling it again with the same key gives back the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Splits on '\n' and trims each line, which also drops a trailing '\r'. The lines are
        /// joined with a decoded separator, and no separator goes before the first line.
        /// </summary>
        public static string JoinTrimmedLines(string text)
        {
            string[] lines = text.Split('\n');
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            int lineCount = 0;
            foreach (string line in lines)
            {
                if (lineCount > 0)
                {
                    builder.Append(DecodeString("j", "¾\u0017\u00ADÆTð"));
                }
                builder.Append(line.Trim());
                lineCount++;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Whitespace-only or null names give defaultName. Otherwise the name is cut to 150
        /// characters, and each character the platform forbids in file names becomes '_'; for
        /// example, "a/b" becomes "a_b".
        /// </summary>
        public static string ToSafeFileName(string name, string defaultName)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return defaultName;
            }

            if (name.Length > 150)
            {
                name = name.Substring(0, 150);
            }

            System.Text.StringBuilder builder = new System.Text.StringBuilder(name);

            foreach (char c in Path.GetInvalidFileNameChars())
            {
                builder.Replace(c, '_');
            }

            return builder.ToString();
        }

        /// <summary>
        /// Compared against lowercased extensions in HasKnownExtension and against a decoded prefix
        /// plus the argument in IsKnownExtension.
        /// </summary>
        private static readonly string[] _knownExtensions = new string[]
        {
            "",
            DecodeString("~07\u0003", "Þk7Î\u0095\u0097à"),
            DecodeString("%xiG", "\u009D$4\u0015iu"),
            "",
            ""
        };

        public static bool HasKnownExtension(string path)
        {
            // Path.GetExtension keeps the leading dot and is lowercased before the lookup, so the
            // match ignores case; a null or empty path returns false.
            return !string.IsNullOrEmpty(path) && _knownExtensions.Contains(Path.GetExtension(path).ToLower());
        }

        public static bool IsKnownExtension(string extension)
        {
            // The argument is not lowercased here, so the match depends on the caller's casing.
            return _knownExtensions.Contains(DecodeString("ò", "fÚ\u0083\u0018=V") + extension);
        }

        /// <summary>
        /// Lowercased entry names that ContainsOnlyKnownEntries accepts.
        /// </summary>
        private static readonly string[] _knownEntryNames = new string[]
        {
            "",
            DecodeString("íÈÒÃ×Ïí®³", "×ôßìG"),
            DecodeString("ÄÂÝÞÈ¬ºÿ±±\u008F", "\u000B\u0092\u0015íì(ÊÙ")
        };

        /// <summary>
        /// Glyphs with the decoded prefix get the link icon. Others use the cached icon file for
        /// the glyph; a cached file that fails to load is deleted so it is not tried again. When
        /// neither works, the generic file icon is used.
        /// </summary>
        internal static Xwt.Drawing.Image GetGlyphImage(string glyph, int size)
        {
            Xwt.Drawing.Image image = null;

            if (glyph.StartsWith(DecodeString("\u00AD¦§¹¨\u008CÐ", "ë\u0091å]`ìòØ")))
            {
                image = LoadIcon(WelreLio.___xx_x_x_x_x__xx____x__.IconDescriptor.Link, size);
            }
            else
            {
                string imagePath = App.IconCache.GetIconPath(WelreLio._xxxxxx__xx__xx_xxxxxx.__x__xxx_xxxxxx_x__xx__x.__x____xx_xxxx___xxx_x(glyph));
                if (File.Exists(imagePath))
                {
                    image = LoadIcon(WelreLio.___xx_x_x_x_x__xx____x__.IconDescriptor.FromFiles(new string[] { imagePath }), size);
                    if (image is null)
                    {
                        File.Delete(imagePath);
                    }
                }

                if (image is null)
                {
                    image = LoadIcon(WelreLio.___xx_x_x_x_x__xx____x__.IconDescriptor.GenericFile, size);
                }
            }

            return image;
        }

        /// <summary>
        /// Chooses an image by the button's kind, in this order: glyph, Windows maximize or
        /// minimize, Brain, then a file icon path. Every case that ends with no image logs the
        /// button and falls back to the missing icon.
        /// </summary>
        internal static Xwt.Drawing.Image GetButtonImage(WelreLio.___xx_x_x_x_x__xx____x__.___xxxxxxxxxxx_xxxxx button, int size)
        {
            if (button is null)
            {
                return null;
            }

            Xwt.Drawing.Image image = null;

            if (button._x_xxx___xxxxx_____xx__ == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.Glyph)
            {
                image = GetGlyphImage(button.__xxx_x____xxxxxxx_x_xx_, size);
            }
            else
            {
                if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows && (button._x_xxx___xxxxx_____xx__ == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.Maximize || button._x_xxx___xxxxx_____xx__ == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.Minimize))
                {
                    image = LoadIcon(WelreLio.___xx_x_x_x_x__xx____x__.IconDescriptor.ExternalFile, size);
                }
                else
                {
                    if (button._x_xxx___xxxxx_____xx__ == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.Brain)
                    {
                        if (_brainIcon is null)
                        {
                            // Cached at the size of the first request, so later Brain buttons get
                            // that size whatever size they ask for.
                            _brainIcon = App.Images.LoadResourceImage(DecodeString("³\u0086\u0090¾vj{w\u000EcKFW7%!v\u0016\u000B\u000C\u0013\u001Eñ§ÔòøÄÙßÎ\u0088«\u00A0¸®Ê®\u0084\u009Co|!fsC", "#¼Þ)q")).WithSize(size);
                        }
                        image = _brainIcon;
                    }
                    else if (!string.IsNullOrEmpty(button.________x________xxx_xx))
                    {
                        image = App.Images.LoadFileIcon(button.________x________xxx_xx, size);
                    }
                }
            }

            if (image is null)
            {
                _logger._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("\u008B\u0096\u0085\u009D\u009D\"}xr>CM_V#),=}\r\u0008\u001D\u0017\u00A0ááç¼ÂÞÅÙÜ®\u00A0±µ\u0096É", "\u001Cãdz²") + string.Format("{0}", button), Array.Empty<object>()), 413);

                image = LoadIcon(WelreLio.___xx_x_x_x_x__xx____x__.IconDescriptor.Missing, size);
            }

            return image;
        }

        /// <summary>
        /// Embedded icons are read from the assembly that holds CoreSettings, and file icons from
        /// disk. Any other source kind throws inside the try, so every failure is logged and
        /// returns null instead of propagating.
        /// </summary>
        private static Xwt.Drawing.Image LoadIcon(WelreLio.___xx_x_x_x_x__xx____x__.IconDescriptor icon, int size)
        {
            try
            {
                Xwt.Drawing.Image image = null;

                if (icon.Source == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.IconSourceKind.Embedded)
                {
                    image = App.Images.LoadResourceImage(typeof(WelreLio._xxxx__x__xxx_xx_xx_x_x_.CoreSettings).Assembly, icon.ResourceName);
                }
                else if (icon.Source == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.IconSourceKind.File)
                {
                    image = App.Images.LoadImage(icon.ResourceName, -1, -1);
                }
                else
                {
                    throw new Exception(DecodeString("*èåõõÆÅÕÓ\u009E", "\u0018=tµ") + nameof(icon.Source) + DecodeString("C\u0005\u001FX", "\u0098ìÃ\u001A\u00A0t`5\u00A0ï") + nameof(icon));
                }

                if (image != null)
                {
                    // The result is always square, at size by size.
                    return image.WithSize(new Xwt.Size(size, size));
                }
            }
            catch (Exception ex)
            {
                _logger._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_("" + icon.ResourceName + "" + ex.Message, Array.Empty<object>()), 436);
            }

            return null;
        }

        /// <summary>
        /// Returns null both when the clipboard has no data of that type and when reading fails; a
        /// failure is also logged.
        /// </summary>
        public static object GetClipboardData(Xwt.TransferDataType dataType)
        {
            object data = null;
            try
            {
                data = Xwt.Clipboard.GetData(dataType);
            }
            catch (Exception ex)
            {
                _logger._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("X\\HWI4.!;|\0\u000B\u0004\u001F\u0017ò\u00ADãóËÅÕ\u0097ß±¸¶·\u0091\u009C\u0086\u0098\u009A%x|:SM[DT!=7y\u0003\u000B\u0007\u0005\u001Eìëãü¿ÂÌÀÚâ¦¶÷ª\u009C\u009C\u0096Ú", "«zÍ)QkB.@") + string.Format("{0}", dataType) + DecodeString("¢¿", "eï\u0015.\r") + string.Format("{0}", ex), Array.Empty<object>()), 446);
            }

            return data;
        }

        /// <summary>
        /// Gives the same value on every run, unlike string.GetHashCode on .NET Core. Characters at
        /// even indices feed hash1 and those at odd indices feed hash2, each as hash × 33 XOR char,
        /// and processing stops at the end or at the first '\0'. For example, "a" gives hash1 =
        /// (5381 × 33) ^ 97 = 177604, while hash2 stays 5381. Int overflow wraps in the default
        /// unchecked context.
        /// </summary>
        public static int GetStableHashCode(this string text)
        {
            int hash1 = 5381;
            int hash2 = hash1;

            for (int i = 0; i < text.Length && text[i] != '\0'; i += 2)
            {
                hash1 = ((hash1 << 5) + hash1) ^ text[i];

                // Stops before reading past the last character or an embedded '\0' at an odd
                // index.
                if (i == text.Length - 1 || text[i + 1] == '\0')
                {
                    break;
                }

                hash2 = ((hash2 << 5) + hash2) ^ text[i + 1];
            }

            return hash1 + (hash2 * 1566083941);
        }

        /// <summary>
        /// Entry names are lowercased before the comparison. An empty directory returns true, and a
        /// missing one throws from EnumerateFileSystemEntries.
        /// </summary>
        public static bool ContainsOnlyKnownEntries(string directory)
        {
            foreach (string entry in Directory.EnumerateFileSystemEntries(directory))
            {
                string entryName = Path.GetFileName(entry).ToLower();
                if (!_knownEntryNames.Contains(entryName))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns an empty string when the context's id equals the sentinel field or no server
        /// matches it; otherwise it returns the host part of the server's URI string, and new Uri
        /// throws if that string is not a valid absolute URI.
        /// </summary>
        public static string GetHostName(WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx context)
        {
            string hostName = "";
            Guid brainId = context._xxxxx__x__x_x___xxx_x._x_x____x__x__xx_x__xxx_.__xxxx___xx_x_xx__x_x__x;

            if (brainId != WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx._x_x_x____xx_xxx__xx_xx_)
            {
                WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__ brain = App.ServerManager.FindServer(brainId);

                if (brain != null)
                {
                    hostName = new Uri(brain._xxxx_xx__xxx_x_____x_xx).Host;
                }
            }

            return hostName;
        }
    }
}
