/*
 * A static set of desktop UI helpers for the Xwt toolkit. It loads and caches embedded images,
 * picks contrasting colors, and converts color and rectangle values between Xwt, SkiaSharp and a
 * CoreFx drawing type. It also sends location strings to handlers, builds file and attachment
 * icons, and runs error reporting. An error goes from the public handler into HandleErrorCore,
 * which writes a report file and log entry, then shows either a report dialog through callbacks or
 * a simpler error dialog on the application thread. Both dialog paths share the static
 * isShowingErrorDialog flag, so an error that arrives while one is open is only logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using SkiaSharp;
using WelreLio.__xxx___xxxx_xxx_xxxx_xx;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using Xwt;
using Xwt.Drawing;
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_ {
	public static class _xxx____x___x____x_x__ {
		/// <summary>
		/// Each key is the resource name with the theme flag's ToString appended, so one resource
		/// can be cached twice, once per flag value. Every later caller gets the same cached Image
		/// instance.
		/// </summary>
		private static Dictionary<string, Image> imageCache = new Dictionary<string, Image>();
		/// <summary>
		/// Filled once on the first lookup from the executing assembly's manifest and never
		/// refreshed afterwards.
		/// </summary>
		private static HashSet<string> manifestResourceNames;
		/// <summary>
		/// Created once at the size passed by the first Special attachment request; later requests
		/// reuse it whatever size they ask for.
		/// </summary>
		private static Image customAttachmentIcon;
		/// <summary>
		/// Set while either error dialog runs, so that a nested or concurrent error is logged
		/// instead of opening a second dialog.
		/// </summary>
		private static bool isShowingErrorDialog = false;
		
		/// <summary>
		/// Matching uses the HashSet's default comparer, so resource names must match exactly and
		/// case-sensitively.
		/// </summary>
		public static bool ____x__x__xxxx_x_x__xxxx(string resourceName) {
			if (manifestResourceNames == null) {
				var names = Assembly.GetExecutingAssembly().GetManifestResourceNames();
				manifestResourceNames = new HashSet<string>();
				foreach (var name in names) {
					manifestResourceNames.Add(name);
				}
			}
			return manifestResourceNames.Contains(resourceName);
		}
		/// <summary>
		/// The image is loaded once per name and flag. For example "icon.png" with the default flag
		/// is stored under "icon.pngTrue". When the theme conversion applies, the loaded original
		/// is disposed and only the converted copy is cached and returned.
		/// </summary>
		public static Image _x_x___xx_x____xxx_xxx_(string resourceName, bool adaptToTheme = true) {
			if (imageCache.ContainsKey(resourceName + adaptToTheme.ToString())) {
				return imageCache[resourceName + adaptToTheme.ToString()];
			}
			var image = _xx_xxx__x_xx__x__x__x__.___x_xx__xxxx__xx_xxx__._x___x___x_x__xxx_xx_x_x(resourceName);
			if (adaptToTheme) {
				// The same two-part condition also picks which brightness threshold the color
				// adjuster below applies.
				if (_xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_._xx_x_x_x___xxx____xx() || _xx_xxx__x_xx__x__x__x__.____x_x_x_x__xx_xxx_xxxx) {
					var themedImage = _xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_.____xxxxx____xx__x_x___x(image);
					image.Dispose();
					image = themedImage;
				}
			}
			imageCache.Add(resourceName + adaptToTheme.ToString(), image);
			return image;
		}
		/// <summary>
		/// Flips each RGB channel around 1.0 and leaves alpha untouched; a red of 0.2 becomes 0.8.
		/// </summary>
		public static Color __x_____x__x___xxxx_xx__(Color color) {
			color.Red = 1.0 - color.Red;
			color.Green = 1.0 - color.Green;
			color.Blue = 1.0 - color.Blue;
			return color;
		}
		/// <summary>
		/// A brightness of exactly 0.5 is not above the threshold, so it gets white.
		/// </summary>
		public static Color _x_xx_x___x_x__x_xxx_xx_(Color background) {
			if (background.Brightness > 0.5) {
				return Colors.Black;
			}
			return Colors.White;
		}
		/// <summary>
		/// Under the theme condition, colors at or below the low brightness threshold are swapped
		/// for a fixed color. Otherwise colors at or above the high threshold are swapped. The two
		/// thresholds add up to 1, so the rule is symmetric. Colors between them are returned
		/// unchanged.
		/// </summary>
		public static Color _x__x__xxxxx__xxxxxx_x__(Color color) {
			if (_xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_._xx_x_x_x___xxx____xx() || _xx_xxx__x_xx__x__x__x__.____x_x_x_x__xx_xxx_xxxx) {
				if (color.Brightness <= 0.17647058823529416) {
					return __xxxxx_xxxx_xx_x___xx_._xx____xxxx__x__x___xx__;
				}
			} else if (color.Brightness >= 0.8235294117647058) {
				return __xxxxx_xxxx_xx_x___xx_._xx____xxxx__x__x___xx__;
			}
			return color;
		}
		/// <summary>
		/// Collects the string form of every interface's physical address in the order the OS
		/// reports the interfaces. Interfaces whose address string is empty are skipped. If nothing
		/// remains, the method throws instead of returning an empty array.
		/// </summary>
		public static string[] ___xxx_xxx_xx__xx__xx__x() {
			var interfaces = NetworkInterface.GetAllNetworkInterfaces();
			var list = new List<string>();
			foreach (var networkInterface in interfaces) {
				var address = networkInterface.GetPhysicalAddress().ToString();
				if (address.Length > 0) {
					list.Add(address);
				}
			}
			if (list.Count == 0) {
				throw new Exception(Unscramble("", ""));
			}
			return list.ToArray();
		}
		/// <summary>
		/// Written into the header of every error report and passed, trimmed, to the reporter.
		/// </summary>
		public static string __x_xxx__x_xx_____xxx_xx { get; set; }
		/// <summary>
		/// Prefixes are tested in order and the first match wins. Only the second branch strips its
		/// prefix before passing the rest on. A location that matches no prefix is classified and
		/// warned about, unless showWarning is false.
		/// </summary>
		public static void __xx__xxxxx__x_x_x___x_(string location, bool showWarning = true) {
			if (location.StartsWith(WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x._x_x_xx____xx_x__xx____x)) {
				_x_x_x__xxxx_x_xxxx_x__x._xxxx__x_x____xxxxx___x(location);
				return;
			} else if (location.StartsWith(WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x.__x__xxxx_x___xxxxxxx)) {
				_x_x_x__xxxx_x_xxxx_x__x.__xxxxxxx_x_xxx__xxx_(new string[] {
					location.Substring(WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x.__x__xxxx_x___xxxxxxx.Length)
				});
				return;
			} else if (location.StartsWith(WelreLio._xx_xx_x___xxx_x_xx__._x____x_x_xxxx_x_xx__xx.__x___xxxx____xxxxxxxx_)) {
				_x_x_x__xxxx_x_xxxx_x__x.__xx__xx__________x___x_(location);
				return;
			}
			if (showWarning) {
				ShowFileTypeWarning(_xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_._x__x__x__xx_x___x_x_x__(location));
			}
		}
		public static void _xx_xx_xx_xx_xxx_x___x(string path) {
			_xxxx_xxx____x__x_x_x_xx fileKind;
			// A path ending in this suffix, compared case-insensitively, is forced into one kind
			// without calling the classifier.
			if (path.EndsWith(WelreLio._xx_xx_x___xxx_x_xx__.__xx__xxx__x__xxx_x_xxx_.__xx__xx_x___xxxx_x_x, System.StringComparison.OrdinalIgnoreCase)) {
				fileKind = _xxxx_xxx____x__x_x_x_xx._x_xx__xx_xx__xx_;
			} else {
				fileKind = _xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_.___x_x__x___xx___x_x_xxx(path);
			}
			ShowFileTypeWarning(fileKind);
		}
		private static void ShowFileTypeWarning(_xxxx_xxx____x__x_x_x_xx fileKind) {
			// Only these four kinds produce a message; any other kind returns silently.
			if (fileKind == _xxxx_xxx____x__x_x_x_xx.___xxx_xxxx_xx__x_xxx___) {
				_xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x.__xxx__xxx_x_____xxxxx__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("", ""), 0, false), WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("", ""), 1, false));
			} else if (fileKind == _xxxx_xxx____x__x_x_x_xx.__xxx_xxxxx__xxxxx_xx_x_) {
				_xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x.__xxx__xxx_x_____xxxxx__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("éÎÁÊ¡\u00A0«û\u009D\u0097\u009E\u0090\u009Bhjk{h\rd^yO6!=8\u0003\u001D\u0019\u0018\u0010ÄÿàõÂÁÎÂØ\u00A0", "Z\u001AÆiúºO'oO¬\u008B"), 0, false), WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("", "Èm\u0005\u008Cz"), 1, false));
			} else if (fileKind == _xxxx_xxx____x__x_x_x_xx._x_xx____xxxx__xxx_____x) {
				_xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x.__xxx__xxx_x_____xxxxx__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble(";\u0018÷øóþÅ\u0089ïÁÈ¢©¹µº\u0088\u0099Ú®ma\u007FwhHhFI-;\u001F';\u000B\u0005\u001D\u001D", "\u0011,HðÁh\u0002wà\u008BèÉ4X\r8G"), 0, false), WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("", "¼\u000CèÌ\u009FQÚ<ý¿a"), 1, false));
			} else if (fileKind == _xxxx_xxx____x__x_x_x_xx._x_xx__xx_xx__xx_) {
				_xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x.__xxx__xxx_x_____xxxxx__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("ÎïâëþÁÈ\u009Aú¶½±´¶\u0088\u0089\u009D\u008E,L~tl\\\\G_%\u000E&:8", ""), 0, false), WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("Y~QZQP[k\r'.\0\u000B\u0007\u001B\u0018êÿ¼ÜÎÄÜÌÌ·¯µ\u009E¶\u008A\u0088", "º\"\u00A0\u0096Ä"), 1, false));
			}
		}
		/// <summary>
		/// The dialog runs on the application thread and the calling thread blocks on the
		/// TaskCompletionSource result. If a dialog is already showing, the request is logged and
		/// (false, "", false) is returned. The third item is true only when the chosen button's
		/// text equals the localized string compared below.
		/// </summary>
		private static Tuple<bool, string, bool> ShowReportDialog(Tuple<bool, Guid> reportInfo) {
			var completion = new TaskCompletionSource<Tuple<bool, string, bool>>();
			Tuple<bool, string, bool> result;
			if (isShowingErrorDialog) {
				logger._x_x__xxx_x_xxx_____xxxx(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Unscramble("ñÅÚØ®£¢°¸Ã\u008F\u0083\u008Aou.syFNSY\\-m57\u0010\u000C\u0011\u0013\u0007¥üöôÅÁÁÑ\u0093", ""), new object[0]), 139);
				result = new Tuple<bool, string, bool>(false, "", false);
			} else {
				isShowingErrorDialog = true;
				Application.ExecuteOnApplicationThread(() => {
					var dialog = new _x_xxxxxxx___x_xx___x__x(reportInfo.Item1, reportInfo.Item2);
					string choice = dialog._x___x_x__xxx___x___x_(_x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_);
					completion.SetResult(new Tuple<bool, string, bool>(dialog._x_x___x_x____x_xx_xx_xx, dialog.__x__xx_x_____xxxx__xx_x, choice == WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("", "\u0086RsZÑ"), 0, false)));
				}, true);
				// The flag is cleared only after the blocking wait returns, so it covers the whole
				// time the dialog is open.
				result = completion.Task.Result;
				isShowingErrorDialog = false;
			}
			return result;
		}
		/// <summary>
		/// Passed to the reporter as its quit callback. The shutdown call runs only when the check
		/// called with false returns false.
		/// </summary>
		private static void QuitApplication() {
			if (!_xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_.__x_____xxxx_x__x____x(false)) {
				_xx_xxx__x_xx__x__x__x__.__xxxxxxxxx_xxxxxx_(true, false, true, true, false);
			}
		}
		/// <summary>
		/// If the handler itself fails, the failure type, context, fatal flag and original error
		/// are written to the console and the logger. The handler's exception is then rethrown with
		/// a bare throw, which keeps its stack trace.
		/// </summary>
		public static void ___x__xxxxxx_x____x__xxx(string context, Exception error, bool isFatal) {
			try {
				HandleErrorCore(context, error, isFatal);
			} catch (Exception handlerError) {
				var message = handlerError.GetType().FullName + Unscramble("h;>/\u000B\u001C\u001CY÷ïçùù\u0083ÂÐÖÛª¤º¼Â\u009C\u009E\u009F\u009Fhix~F\tUO] <'3\u000E\u0006AV2öâõðÎ\u009D\u008E", "") + context + Unscramble("", "") + $"{isFatal}" + Unscramble("ÿú®\u009A\u0086\u0091\u0094km\u007F:dPLSM0\"=7ZG", "í\u009C_éUq\u0099") + $"{error}";
				System.Console.WriteLine(message);
				logger.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(message, new object[0]), 180);
				throw;
			}
		}
		
		private static void HandleErrorCore(string context, Exception error, bool isFatal) {
			// Without this object there is nowhere to write logs or show dialogs, so the original
			// error is thrown again. Using throw error resets its stack trace.
			if (_xx_xxx__x_xx__x__x__x__._x__xxxxx_x_xxx_x_ == null) {
				throw error;
			}
			try {
				// A failure here is only logged, so it cannot stop the report from being written.
				_x_x_x__xxxx_x_xxxx_x__x.__xxxx_xxxx__x__x___xx__(false);
			} catch (Exception) {
				logger.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Unscramble("ø¼¨·©\u0094\u008E\u0081\u009BÜsc{uE\u0007]TJ*$6x1\t\u0019\u0011\u0008¢íåå÷ËË\u0093Þ´º¦¸ºÄ\u008E\u008A\u009Adx{\u007FrJ\u000BZX.#\"<2\u0004PQ\u0003\u001Aû", "Å¤xÚ\u000BÃûI¦"), new object[0]), 196);
			}
			// The same flag also picks Mac or Windows in the call to the reporter below.
			var platform = WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_.__xxxxx_xx___xx___xxxxxx ? Unscramble("", "ä\u001DC!\u0003B[ç") : Unscramble("hmpUr", "mØ½\u0001YÑ\u0095æ©");
			var report = new StringBuilder();
			// The header holds the entry assembly's version (empty if null), the platform label
			// and the static property's value.
			report.Append(Unscramble("", "º}Í>\u00152E") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + Unscramble("\u0006", "") + platform + Unscramble("Ó×\"", "cûÌÇ®") + __x_xxx__x_xx_____xxx_xx + Environment.NewLine);
			report.Append(DateTime.UtcNow.ToString(Unscramble("", "¤útÜÆ~")) + Environment.NewLine);
			report.Append(Unscramble("", "\u0091âþåùôQ¹8") + context + Unscramble("", "") + isFatal + Environment.NewLine);
			report.Append(error + Environment.NewLine);
			string logDirectory = _xx_xxx__x_xx__x__x__x__._x__xxxxx_x_xxx_x_.___x_x__x_xx___xxx_x_x__();
			string dataDirectory = _xx_xxx__x_xx__x__x__x__._x__xxxxx_x_xxx_x_._xx_x_xxxxxx_____xx__xx_();
			// CreateDirectory does nothing when the folder already exists. The log file name comes
			// from formatting the current UTC time, so each report gets its own timestamped file.
			Directory.CreateDirectory(logDirectory);
			string logPath = Path.Combine(logDirectory, string.Format(Unscramble("ü²µ¡§\u008E\u0086\u009A\u009E\u008AtXu%&ZSHA\u0012\u000B\0y?\u000668?Sèá¾éÒÕ\u0081ÚÒ£", "þïÎûþ"), DateTime.UtcNow));
			string dataPath = Path.Combine(dataDirectory, Unscramble("", ""));
			// A ReflectionTypeLoadException's own message does not name the failing types, so each
			// loader exception's message is appended.
			if (error is ReflectionTypeLoadException) {
				var loaderExceptions = (error as ReflectionTypeLoadException).LoaderExceptions;
				report.Append(Environment.NewLine + Unscramble("", "ÈIy\u0091º\u008FKñ") + Environment.NewLine);
				foreach (var loaderException in loaderExceptions) {
					report.Append(loaderException.Message + Environment.NewLine);
				}
			}
			// The report is saved before any dialog opens, so it survives even if every dialog
			// step below fails.
			File.WriteAllText(logPath, report.ToString());
			logger.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Unscramble("", "\u0087ºÙå\u0008") + report.ToString() + Unscramble("", ""), new object[0]), 223);
			try {
				// When the classifier matches the error, a message dialog with one detail argument
				// replaces the report dialog. The app may then shut down, and the method returns.
				if (WelreLio._xx_xx__xx__xxxxx_x_xx__._xxxxxxxx__x_xxxx_x__xx_._xx__xx_xxxxx_x_x____xxx(error)) {
					_xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x.__xxx__xxx_x_____xxxxx__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("¼sz`d3wZ^P4\"\n7\u0010\u000C\t\u001A\u001D\u001B", ""), 0, false), WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("âÜÇÓ±ä\u0082©³\u008F\u0099\u0091¿aF~{tCI", ""), 1, new string[] {
						_xx_xxx__x_xx__x__x__x__._x__xxxxx_x_xxx_x_.__x_xx_xx_xx___xx_xxxx_()
					}), new string[] {
						WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("", "YÖ\u0084ýBð\u0003´ó"), 0, false)
					});
					if (!_xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_.__x_____xxxx_x__x____x(false)) {
						_xx_xxx__x_xx__x__x__x__.__xxxxxxxxx_xxxxxx_(true, false, true, true, false);
					}
					return;
				}
				// ShowReportDialog and QuitApplication are handed over as callbacks. Because of
				// the return that follows, the fallback dialog below appears only when this block
				// throws.
				_xx_xxx__x_xx__x__x__x__.__x__x_xx_x__x___xxx_x_._xxx_xxxx_xx_x_xx_xx__x(error, WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_.__xxxxx_xx___xx___xxxxxx ? WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x___x_xx_xx_x__xxxxxxx.Mac : WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x___x_xx_xx_x__xxxxxxx.Windows, __x_xxx__x_xx_____xxx_xx?.Trim(), _xx_xxx__x_xx__x__x__x__.__x_xx__xxx_xxx__xx__x__, context, isFatal, ShowReportDialog, QuitApplication);
				return;
			} catch (Exception reportError) {
				logger.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Unscramble("»~nqkV@_Y\u001E1$!5\u0016\u0006O\u0001\u0015íç÷¹ÁÓÚÐÑ³¾¸¶¸Æ\u0099\u009BÛdkepzT\u0002G^,-p2,\u0017\u0003\u0001ZóíÿùïÐ\u0091\u0092", "_î%\u008B½µ") + $"{reportError}", new object[0]), 242);
			}
			// Reached only after the report path failed. If another dialog is still open, the
			// failure stays in the log.
			if (isShowingErrorDialog) {
				logger._x_x__xxx_x_xxx_____xxxx(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Unscramble("î¬¡±¹º\u0089\u0089\u0097Úg{bxl\u0005JV_%*.56D\n\u001E\u000Båæêì¼ÓÏßÜÖ¨ªú", "ÃÔ\u009A\u0088»7ëãñ"), new object[0]), 246);
				return;
			}
			isShowingErrorDialog = true;
			Application.ExecuteOnApplicationThread(() => {
				var choice = new _x_x____x_xxx___x_xxxxx(isFatal, logPath, dataPath)._x___x_x__xxx___x___x_(_x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_);
				// A fatal error always leads to the shutdown check; a non-fatal one leads there
				// only when the user picks the button whose text matches this localized string.
				if (isFatal || choice == WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("\r=$2\u0016E \u001Cóóïçè", "\u001DbæáÊ\"Á"), 0, false)) {
					if (!_xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_.__x_____xxxx_x__x____x(false)) {
						_xx_xxx__x_xx__x__x__x__.__xxxxxxxxx_xxxxxx_(true, false, true, true, false);
					}
				}
			}, true);
			isShowingErrorDialog = false;
		}
		public static Color __xx_x_xx____x__xx______(this _xx_xx_x__xxxxxxxx__x_x argbColor) {
			// Color.FromInt takes the packed ARGB integer as it is.
			return Color.FromInt(argbColor.__xxxx______x______());
		}
		public static SKColor _xx_x___xx_x___x___x_xxx(this _xx_xx_x__xxxxxxxx__x_x argbColor) {
			// The cast reinterprets the bits in C#'s default unchecked context. A value with a
			// high alpha byte, such as 0xFF000000 stored as a negative int, becomes the same uint.
			return new SKColor((uint) argbColor.__xxxx______x______());
		}
		public static _xx_xx_x__xxxxxxxx__x_x ___xxxx_xx__xxxxx_x_xx(this Color color) {
			// Channels from 0 to 1 are scaled to 0 to 255 and truncated, not rounded: 1.0 gives
			// 255 but 0.999 gives 254.
			return _xx_xx_x__xxxxxxxx__x_x.__x_xxxxx_x__x_xx_____((int) (color.Alpha * 255.0), (int) (color.Red * 255.0), (int) (color.Green * 255.0), (int) (color.Blue * 255.0));
		}
		public static CoreFx.System.Drawing.RectangleF __x_xxx___x_xxxx___xx_(this Rectangle rectangle) {
			// Converting each double to float can lose precision for large or finely fractional
			// values.
			return new CoreFx.System.Drawing.RectangleF((float) rectangle.X, (float) rectangle.Y, (float) rectangle.Width, (float) rectangle.Height);
		}
		public static Rectangle ___xx__x_xxx___x__x___x(this CoreFx.System.Drawing.RectangleF rectangle) {
			return new Rectangle(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
		}
		public static void _x_xxxxx__xxxx_x_xxx_xx_(int milliseconds, System.Func<bool> callback) {
			// Converts the milliseconds and defers to the TimeSpan overload.
			_x_xxxxx__xxxx_x_xxx_xx_(System.TimeSpan.FromMilliseconds(milliseconds), callback);
		}
		
		/// <summary>
		/// Holds timers whose callback returned false, until the cleanup timer disposes them.
		/// </summary>
		private static List<System.IDisposable> finishedTimers = new List<System.IDisposable>();
		private static System.IDisposable cleanupTimer = null;
		
		/// <summary>
		/// The closure reads timer only when the callback fires, which is after TimeoutInvoke has
		/// returned and assigned it. Returning false stops the repeat and queues the timer for
		/// disposal. The cleanup timer is created on the first call only. It always returns true,
		/// so it runs every five seconds for the life of the app.
		/// </summary>
		public static void _x_xxxxx__xxxx_x_xxx_xx_(System.TimeSpan interval, System.Func<bool> callback) {
			System.IDisposable timer = null;
			timer = Application.TimeoutInvoke(interval, () => {
				var keepRunning = callback();
				if (!keepRunning) {
					finishedTimers.Add(timer);
				}
				return keepRunning;
			});
			if (cleanupTimer == null) {
				cleanupTimer = Application.TimeoutInvoke(System.TimeSpan.FromMilliseconds(5000), () => {
					if (finishedTimers.Count > 0) {
						foreach (var finishedTimer in finishedTimers) {
							finishedTimer.Dispose();
						}
						finishedTimers.Clear();
					}
					return true;
				});
			}
		}
		public static void _xx______xx_x__x_x_xxx_x(this TextEntry entry, int maxLength) {
			// Setting Text raises Changed again, but the length then equals maxLength, so the
			// handler does not recurse further.
			entry.Changed += (sender, e) => {
				if (entry.Text.Length > maxLength) {
					entry.Text = entry.Text.Substring(0, maxLength);
					entry.CursorPosition = maxLength;
				}
			};
		}
		/// <summary>
		/// Splits on '\n' only. Trim also removes any trailing '\r', so CRLF and LF input give the
		/// same result. The lines are joined with a separator produced by Unscramble, so "a \n b"
		/// becomes "a", the separator, then "b".
		/// </summary>
		public static string ___x_x_xx__xx_xx_xxx__x(string text) {
			string[] lines = text.Split(new char[] {
				'\n'
			});
			var builder = new StringBuilder();
			int lineIndex = 0;
			foreach (var line in lines) {
				if (lineIndex > 0) {
					builder.Append(Unscramble("\u000B", "\r¹\"B¾!\u008E\u0084»£aoi\rÓ\u008D\u0096¸"));
				}
				builder.Append(line.Trim());
				lineIndex++;
			}
			return builder.ToString();
		}
		public static string _xxxxxxx___xx________x_x(string name, string fallback) {
			// Null or whitespace-only names return the fallback unchanged.
			if (string.IsNullOrWhiteSpace(name)) {
				return fallback;
			}
			if (name.Length > 150) {
				// The name is truncated before invalid characters are replaced. Each replacement
				// swaps one character for one, so the result never exceeds 150 characters. For
				// example, "a/b" becomes "a_b".
				name = name.Substring(0, 150);
			}
			var builder = new StringBuilder(name);
			foreach (char invalidChar in Path.GetInvalidFileNameChars()) {
				builder.Replace(invalidChar, '_');
			}
			return builder.ToString();
		}
		private static string Unscramble(string text, string key) {
			// The seed is the sum of the key's first four characters, wrapped to a char. Each text
			// character is XORed with (seed + i*7) % 255, which is int arithmetic and stays
			// between 0 and 254. With a seed of 100, the character at index 2 is XORed with 114.
			// Running the same key twice gives back the input.
			var seed = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
		
		/// <summary>
		/// Built once at type initialization. Entries are compared against Path.GetExtension
		/// output, which includes the leading dot.
		/// </summary>
		private static readonly string[] knownExtensions = new string[] {
			Unscramble("\u0006_XZ", ""),
			Unscramble("", "Ñ\u0004\u0019í"),
			Unscramble(":qRN", "¦xh\u008Câ\u0090"),
			Unscramble("4KXJQ", "?\u0087Úxó°\u0012º"),
			Unscramble("èº±¹\u0092", ")'²Ã«ºu4â")
		};
		public static bool _xx_x______x__xxxx__x__x(string path) {
			// ToLower uses the current culture, and null or empty paths return false before
			// GetExtension is reached.
			return !string.IsNullOrEmpty(path) && knownExtensions.Contains(Path.GetExtension(path).ToLower());
		}
		public static bool _____x____x_xx__x____x(string extension) {
			// Unlike the path check above, the extension is not lowercased, so the match is
			// case-sensitive.
			return knownExtensions.Contains(Unscramble("+", "|÷\u0099ö\u0017") + extension);
		}
		/// <summary>
		/// URLs with the special prefix get a fixed icon. Otherwise a cached icon file for the URL
		/// is tried. A file that exists but fails to load is deleted, so it is not tried again. The
		/// default icon covers a missing or failed file.
		/// </summary>
		internal static Image _xx______x_xx_x__x____x(string url, int size) {
			Image image = null;
			if (url.StartsWith(Unscramble("", ""))) {
				image = LoadIcon(WelreLio._xx_xx_x___xxx_x_xx__._x__xxx_x__xx_x_xxx____x._x_x_xxx__x__x_xxx__xxx_, size);
			} else {
				string iconPath = _xx_xxx__x_xx__x__x__x__.___x_x_x__x___xx_x___xxx.__x_xx____x_x__xxxx_x(WelreLio._xx_xx__xx__xxxxx_x_xx__._xx____xx_xx__x_x__x_._x___x_x_x____xx_x_xxx_(url));
				if (File.Exists(iconPath)) {
					image = LoadIcon(WelreLio._xx_xx_x___xxx_x_xx__._x__xxx_x__xx_x_xxx____x._x___xx_xx____x_x_x___xx(new string[] { iconPath }), size);
					if (image == null) {
						File.Delete(iconPath);
					}
				}
				if (image == null) {
					image = LoadIcon(WelreLio._xx_xx_x___xxx_x_xx__._x__xxx_x__xx_x_xxx____x._x_xx_xx__xxx_x___x___xx, size);
				}
			}
			return image;
		}
		/// <summary>
		/// Precedence: Url kind, then the two folder kinds (only when the platform flag is set),
		/// then Special, then a non-empty file member. A null attachment returns null at once. Any
		/// other null result is logged and replaced by the fallback icon, which itself may still be
		/// null if it fails to load.
		/// </summary>
		internal static Image _x___xx____xxx_(WelreLio._xx_xx_x___xxx_x_xx__._xxxxx____xxx___x____ attachment, int size) {
			if (attachment == null) {
				return null;
			}
			Image image = null;
			if (attachment.__xx_xxx_xxxx___xx_x___ == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.Url) {
				image = _xx______x_xx_x__x____x(attachment.__xxxx__xxx_x___x_xx_x, size);
			} else if (WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_.__xxxxx_xx___xx___xxxxxx && (attachment.__xx_xxx_xxxx___xx_x___ == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.LocalFolder || attachment.__xx_xxx_xxxx___xx_x___ == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.Folder)) {
				image = LoadIcon(WelreLio._xx_xx_x___xxx_x_xx__._x__xxx_x__xx_x_xxx____x.__x__x__x_x_xx_xx__x__xx, size);
			} else if (attachment.__xx_xxx_xxxx___xx_x___ == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.Special) {
				if (customAttachmentIcon == null) {
					customAttachmentIcon = _xx_xxx__x_xx__x__x__x__.___x_xx__xxxx__xx_xxx__._x___x___x_x__xxx_xx_x_x(Unscramble("®jlRe\u007FLB\u001D~$;$\"2\u0014E;\u0014áàëæ²çÏ×ÙÊª¹\u009D¸\u008D\u0087\u0083Ù»phzo\u000CY^P", "\u0086Y¹ap¢\u0004Îü-µ")).WithSize(size);
				}
				image = customAttachmentIcon;
			} else if (!string.IsNullOrEmpty(attachment.____x___xx__xxxx__x_xx__)) {
				image = _xx_xxx__x_xx__x__x__x__.___x_xx__xxxx__xx_xxx__._x_x___x_xxxx_x_xx__x_x_(attachment.____x___xx__xxxx__x_xx__, size);
			}
			if (image == null) {
				logger._x_x__xxx_x_xxx_____xxxx(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(string.Concat(Unscramble("è·¢¼¾À\u0093\u0086\u0090Übj~uBFM^\u001C*)>6\u007F\0\u0002\u0006[ãýäöýÍÁÖÔµè", "T\u009BòÚ©?£~`") + $"{attachment}"), new object[0]), 416);
				image = LoadIcon(WelreLio._xx_xx_x___xxx_x_xx__._x__xxx_x__xx_x_xxx____x._x___x___x_____x_xxx_x_x, size);
			}
			return image;
		}
		/// <summary>
		/// Resource icons load from the assembly of the named type, and File icons load with -1 for
		/// both dimensions. Any other source kind throws. That exception, like any load error, is
		/// caught here, logged, and returns null. A loaded image is resized to a square of the
		/// given size.
		/// </summary>
		private static Image LoadIcon(WelreLio._xx_xx_x___xxx_x_xx__._x__xxx_x__xx_x_xxx____x icon, int size) {
			try {
				Image image = null;
				if (icon._x__xxx___xxxxx__xx_x_x_ == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx.Resource) {
					image = _xx_xxx__x_xx__x__x__x__.___x_xx__xxxx__xx_xxx__._x___x___x_x__xxx_xx_x_x(typeof(WelreLio._xx_xx_x___xxx_x_xx__._xxxxx_xx_xx_x_x__xx_x_x).Assembly, icon._xxx___x_x___x_xxx__xxx_);
				} else if (icon._x__xxx___xxxxx__xx_x_x_ == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx.File) {
					image = _xx_xxx__x_xx__x__x__x__.___x_xx__xxxx__xx_xxx__._x____x_x_x_x______xx___(icon._xxx___x_x___x_xxx__xxx_, -1, -1);
				} else {
					throw new Exception(Unscramble("ÌÎÏÏÛØ¯¯µø", "\u00133Â\u0090D¿Y") + nameof(icon._x__xxx___xxxxx__xx_x_x_) + Unscramble("\u0088ÀØ\u009D", "") + nameof(icon));
				}
				if (image != null) {
					return image.WithSize(new Xwt.Size(size, size));
				}
			} catch (Exception loadError) {
				logger.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Unscramble("", "") + icon._xxx___x_x___x_xxx__xxx_ + Unscramble("ó÷Á", "õ\u0084më7\n") + loadError.Message, new object[0]), 439);
			}
			return null;
		}
		public static object _x_x_xx_xxx_x_xxxxxxx__x(TransferDataType dataType) {
			object data = null;
			try {
				// Clipboard access can throw; the error is logged with the requested type and null
				// is returned.
				data = Clipboard.GetData(dataType);
			} catch (Exception clipboardError) {
				logger.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Unscramble("¸}ovjUA@X\u001D'*'>\u0008\u0013N\u0002\u0014êæô¸þÒÙÑÖ²½¹¹¹Å\u0098\u009CÚpldew@ZV\u001A\"$&&?\u000B\n\0\u001D\u00A0ãïáý\u0083Å×\u0098Ë¿½±û", "\u001Aî\u0083qF") + $"{dataType}" + Unscramble("ñò", "\u0011x¾\u0083cæë") + $"{clipboardError}", new object[0]), 449);
			}
			return data;
		}
		public static int _x____x_x_x_xx_x__xx_(this string text) {
			// Two djb2-style accumulators, both seeded with 5381, take the even and odd indices.
			// Arithmetic wraps on overflow, and hashing stops at the end or at the first NUL
			// character. For "a", hashEven becomes (5381*33) ^ 97 = 177604 while hashOdd stays
			// 5381. The result does not depend on the process, unlike string.GetHashCode in modern
			// .NET.
			int hashEven = 5381;
			int hashOdd = hashEven;
			for (int i = 0; i < text.Length && text[i] != 0; i += 2) {
				hashEven = ((hashEven << 5) + hashEven) ^ text[i];
				if (i == text.Length - 1 || text[i + 1] == 0) {
					break;
				}
				hashOdd = ((hashOdd << 5) + hashOdd) ^ text[i + 1];
			}
			return hashEven + hashOdd * 1566083941;
		}
		/// <summary>
		/// Compared against lowercased file names, so these entries must be lowercase to ever
		/// match.
		/// </summary>
		private static readonly string[] ignorableFileNames = new string[] {
			Unscramble("2\u001EXbF", "y\u0085\u009DKÌ<Í"),
			Unscramble("Ó×Ãe*ËÜÖÎ", ""),
			Unscramble("Qipg", "7Ô&&W")
		};
		/// <summary>
		/// Returns true for a directory that is empty or holds only ignorable entries. Enumeration
		/// is lazy and stops at the first other entry. A missing directory makes
		/// EnumerateFileSystemEntries throw.
		/// </summary>
		public static bool __xxx_____xx_xx__x_xxx__(string directory) {
			foreach (string entry in Directory.EnumerateFileSystemEntries(directory)) {
				string fileName = Path.GetFileName(entry).ToLower();
				if (!ignorableFileNames.Contains(fileName)) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Static field initializers run in textual order. None of the initializers above log, so
		/// this late assignment is not reached early by them.
		/// </summary>
		private static readonly ILogger logger = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(Unscramble("", "]ì¹É´I|"));
		/// <summary>
		/// Starts from a default host. When the server id differs from the sentinel constant and
		/// the lookup finds a server, the host part of that server's URI replaces it. A malformed
		/// URI makes the Uri constructor throw.
		/// </summary>
		public static string __x__x__xxxx__x__x__x_x(WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x brain) {
			string host = Unscramble("ÇÝÚ¡«", "Õ½Ý:@");
			System.Guid serverId = brain.__x_x_x_x_x_x___x_xx._x_xxx_xxx_x_x_xxx_xx_x._x__xx_xxxx__x_xx__x___;
			if (serverId != WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______.__xx___x____x__x_x__x_) {
				WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.___x_____xx_xx__xx__x__x server = _xx_xxx__x_xx__x__x__x__.__xx__xxx_x__x_____x___x.____xx_xx_x__x_xxx_xxx(serverId);
				if (server != null) {
					var serverUri = new System.Uri(server.__xx_x_x__x_xxxx___xx);
					host = serverUri.Host;
				}
			}
			return host;
		}
	}
}
