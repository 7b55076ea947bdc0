/*
 * Static helpers shared across the UI: cached image and icon loading, color and rectangle
 * conversion, link handling, crash reporting, timers, text and file-name tidying, and a few small
 * lookups. Most string constants are stored encoded and turned back into text at run time through
 * Decode, which the field initializers also call, so it runs during type initialization. Crash
 * handling runs from ReportCrash through ReportCrashCore. That path writes a local report and then
 * either submits it with ShowCrashDialog and ExitApplication as callbacks or falls back to its own
 * dialog. The isDialogShown flag, shared by both dialog paths, keeps a second crash dialog from
 * opening while one is up.
 */
using SkiaSharp;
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

namespace WelreLio.___xx__x___x__xxx__xxx {
	public static class TBUtility {

		/// <summary>
		/// Filled once, on the first HasResource call, from the executing assembly's manifest
		/// resource names, then reused for every later lookup.
		/// </summary>
		private static HashSet<string> resourceNames;
		/// <summary>
		/// Built by the first GetAttachmentIcon call that reaches the placeholder branch and handed
		/// back by every later one.
		/// </summary>
		private static Image cachedPlaceholderIcon;

		private static readonly ___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger logger = ___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Decode("", ""));
		/// <summary>
		/// Keyed by name alone, so whichever adjustForTheme value the first GetImage call for a
		/// name used decides the image that all later calls get.
		/// </summary>
		private static Dictionary<string, Image> imageCache = new Dictionary<string, Image>();

		/// <summary>
		/// Set while either crash dialog is open. A crash that arrives meanwhile logs a message
		/// instead of opening another dialog.
		/// </summary>
		private static bool isDialogShown = false;
		/// <summary>
		/// Timers whose callback returned false. They stay here until the shared cleanup timer
		/// disposes them.
		/// </summary>
		private static List<IDisposable> finishedTimers = new List<IDisposable>();
		/// <summary>
		/// Created by the first StartTimer call and never replaced, so one cleanup timer serves
		/// every timer started here.
		/// </summary>
		private static IDisposable timerCleanup = null;

		public static bool HasResource(string resourceName) {
			// The lookup uses the default ordinal, case-sensitive comparer, so the resource name
			// must match exactly.
			if(resourceNames == null) {
				string[] names = Assembly.GetExecutingAssembly().GetManifestResourceNames();
				resourceNames = new HashSet<string>();
				foreach(string name in names)
					resourceNames.Add(name);
			}
			return resourceNames.Contains(resourceName);
		}

		/// <summary>
		/// Compared against lowercased Path.GetExtension results, which include the leading dot, so
		/// the entries must be lowercase in that form.
		/// </summary>
		private static readonly string[] imageExtensions = new string[]
		{
			Decode("¶ïÈÊ", "jLf{V²*b"),
			Decode("\u009BÛª¬", "4VdÆF\u008F"),
			Decode("\0_L$", ",ì\u0001\u0014xr4\u001B"),
			Decode("", "â\u0006ò÷F§:î"),
			Decode("", "n3§\u009BQF3\"")
		};
		/// <summary>
		/// Matched against lowercased file or folder names by ContainsOnlyIgnorableFiles.
		/// </summary>
		private static readonly string[] ignorableFileNames = new string[]
		{
			Decode("", "\"`ìØÞ&³Üø\u0013è\u0017"),
			Decode("qdfwC[\u0001R_", ""),
			Decode("ÿÇÚÛÃÑµâº´\u0088", "Òndõ¼ß\u0088ÊyÖâ")
		};

		/// <summary>
		/// Set by the host. It goes into the crash report header unchanged and is trimmed before it
		/// is passed to the submit call.
		/// </summary>
		public static string UserDetails {
			get;
			set;
		}

		/// <summary>
		/// Returns the cached image for name when there is one. Otherwise it loads the image,
		/// optionally replaces it with a theme-adjusted copy, caches the result and returns it.
		/// Callers share the cached instance.
		/// </summary>
		public static Image GetImage(string name, bool adjustForTheme = true) {
			if(imageCache.ContainsKey(name))
				return imageCache[name];

			var image = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___._____xx_xx_x__x_x_xxx(name);
			if(adjustForTheme) {
				if(_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.__x__xxx___x_xxx_x_x_x_() || _xx_____xx_xxxx_xx__xxx_.__xxx_xxxx_xxxxxx__xxx__) {
					var adjustedImage = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_._xx______x_x_x__x__xxx__(image);
					// The adjusted copy replaces the original, so the original is disposed here
					// and only the copy is kept in the cache.
					image.Dispose();
					image = adjustedImage;
				}
			}

			// Add follows the ContainsKey check. If two calls interleaved, the second Add would
			// throw on the duplicate key.
			imageCache.Add(name, image);
			return image;
		}

		/// <summary>
		/// Color is a struct, so changes here affect only the local copy. Each channel lies in 0..1
		/// and is mirrored, for example red 0.2 becomes 0.8. Alpha is left as it is.
		/// </summary>
		public static Color InvertColor(Color color) {
			color.Red = (1 - color.Red);
			color.Green = (1 - color.Green);
			color.Blue = (1 - color.Blue);
			return color;
		}
		/// <summary>
		/// The comparison is strict, so a brightness of exactly 0.5 gets white.
		/// </summary>
		public static Color GetContrastColor(Color background) {
			if(background.Brightness > 0.5)
				return Colors.Black;
			else
				return Colors.White;
		}

		/// <summary>
		/// Swaps colors that would be hard to read for one fixed replacement: very dark colors when
		/// the first check holds, very light ones otherwise. The two thresholds add up to 1, so the
		/// cut-offs mirror each other, and any color between them is returned as it is.
		/// </summary>
		public static Color AdjustToBackground(Color color) {
			if(_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.__x__xxx___x_xxx_x_x_x_() || _xx_____xx_xxxx_xx__xxx_.__xxx_xxxx_xxxxxx__xxx__) {
				if(color.Brightness <= 0.17647058823529416) {
					return _x_x_____x____xx___xx_.___xx__xx_x__xxx___x_xx;
				}
			} else {
				if(color.Brightness >= 0.8235294117647058) {
					return _x_x_____x____xx___xx_.___xx__xx_x__xxx___x_xx;
				}
			}

			return color;
		}

		/// <summary>
		/// Interfaces whose physical address converts to an empty string are skipped. Each address
		/// is the PhysicalAddress text form, which has no separators.
		/// </summary>
		public static string[] GetMacAddresses() {
			NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
			List<string> addresses = new List<string>();
			foreach(NetworkInterface networkInterface in interfaces) {
				string address = networkInterface.GetPhysicalAddress().ToString();
				if(address.Length > 0)
					addresses.Add(address);
			}
			// An empty result is treated as an error rather than returned as an empty array.
			if(addresses.Count == 0)
				throw new Exception(Decode("fFGYY'j%7\u007F\u0001\u0008\0[ÏÈÓ·ÿÁÈÁß²»á", "\u0016®áy¶\r÷"));
			return addresses.ToArray();
		}

		/// <summary>
		/// The prefixes are tested in order and the first match wins. The second branch strips its
		/// prefix before passing the rest on, while the other two pass the whole link.
		/// </summary>
		public static void OpenLink(string link, bool showWarning = true) {
			if(link.StartsWith(WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx._xxx_xx___xxxxxx___x___x)) {
				_x_xxx____x_x_x_xxxx_xxx.__x__x______xx__xxx_xxx_(link);
			} else if(link.StartsWith(WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx.__xx__x_x_xxx__x___)) {
				_x_xxx____x_x_x_xxxx_xxx._xxxxxx_xx_x_x__x_x(new string[] { link.Substring(WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx.__xx__x_x_xxx__x___.Length) });
			} else if(link.StartsWith(_x_x___xxx_xx___xxx__x_._______x_____x_xxxx_x__._xxx___x__xx__xx_xxxxxx_)) {
				_x_xxx____x_x_x_xxxx_xxx._______x__xxxx_xxxxx_x__(link);
			} else {
				// The call that produces the warning kind runs only inside this check, so with
				// showWarning false an unmatched link triggers no call at all.
				if(showWarning) {
					ShowLinkWarning(_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.OpenUrl(link));
				}
			}
		}

		/// <summary>
		/// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
		/// four characters. With a seed of 10, characters 0 and 1 would be XORed with 10 and 17.
		/// The key needs at least four characters, and characters after the fourth are ignored.
		/// </summary>
		private static string Decode(string data, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for(int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// A link ending in the fixed suffix, compared case-insensitively, gets that warning kind
		/// directly. Every other link gets the kind returned by OpenPath, and then the matching
		/// warning is shown.
		/// </summary>
		public static void WarnAboutLink(string link) {
			__xx__x_x_x_x_x_x__x_xx linkKind;
			if(link.EndsWith(_x_x___xxx_xx___xxx__x_.__xxxx__x__xx_x______x_x._x_xx__x___x___xx_xxx_x, StringComparison.OrdinalIgnoreCase)) {
				linkKind = __xx__x_x_x_x_x_x__x_xx._xx_x_xx_xxxx__xx_xx_x_x;
			} else {
				linkKind = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.OpenPath(link);
			}
			ShowLinkWarning(linkKind);
		}

		/// <summary>
		/// Shows a title and message pair for each of the four handled kinds. Any other kind shows
		/// nothing.
		/// </summary>
		private static void ShowLinkWarning(__xx__x_x_x_x_x_x__x_xx linkKind) {
			if(linkKind == __xx__x_x_x_x_x_x__x_xx._x_xx__xx_xxxx_x___xx___) {
				_xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(_x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("\u0005*%.\u0005\u000C\u0017WÁóúôÿËÇÔÖËè\u008Eµµ\u008C\u0086\u0084¸\u008EccYrQZYYY\u0003%??", "[qÚ\u00A0h8Ç÷kvU\u008E"), 0, false), _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", "2qãÎ}¤H¤"), 1, false));
			} else if(linkKind == __xx__x_x_x_x_x_x__x_xx._xx_x__x_xx__xxx_xxx___) {
				_xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(_x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("ñ¦¹¢¹¸\u0083Ãµ\u008FwkrprCC@\u0015\u000C&\u0011'.\t\u0005\u0010\u001BõáàøÜ×ØÝÚ©¦º°¸", "NT[¾Ï\" =çð"), 0, false), _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", "å\\d\u009Fø³\u009FÙ"), 1, false));
			} else if(linkKind == __xx__x_x_x_x_x_x__x_xx._xx_xx___xxxxx_xxxx__xxx) {
				_xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(_x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("|]L5,3>L(\u0004\u0003\u001FæäþÿÏÜ\u0081ãÓ¯¥½®\u008E¢\u009C\u0087\u0093vDb|NN@R", ""), 0, false), _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("ª\u008B\u0086\u008Felw7aSZT_+'46+H8\u001A\u0010ìæçùÛ×ÞÜÈ\u008E¸ª¸´\u008A\u008C", "¶Yho\u0081\u0093"), 1, false));
			} else if(linkKind == __xx__x_x_x_x_x_x__x_xx._xx_x_xx_xxxx__xx_xx_x_x) {
				_xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(_x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", ""), 0, false), _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("ô¥´½´»\u0086Ä°\u008Ctfm}qFDE\u0016z(.&\"\u0012\u001D\u0015\u00138ìàö", "f1ø)0§\u0082ÃKQ"), 1, false));
			}
		}

		/// <summary>
		/// Handed to the crash submit call as a callback. It opens the crash dialog on the
		/// application thread and blocks the calling thread on the task's Result until the dialog
		/// reports its outcome. The third item is true when the dialog's response equals one
		/// localized label.
		/// </summary>
		private static Tuple<bool, string, bool> ShowCrashDialog(Tuple<bool, Guid> request) {
			var completion = new TaskCompletionSource<Tuple<bool, string, bool>>();
			Tuple<bool, string, bool> result;
			// When another crash dialog is already open, this logs and returns a default (false,
			// "", false) rather than stacking dialogs.
			if(isDialogShown) {
				logger.__xxxx_x_xxxxxxx__x_x_x_(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("ØúóÃÇÔÛÛ¡ì¶¨\u0093\u0087\u009DÖ\u009B`iwx@KD\u0016\\(978\u0004\u001EN\u0005\u0019íîøöø\u0088", "Eð{Ûvòû+\u0094"), Array.Empty<object>()), 149);
				result = new Tuple<bool, string, bool>(false, "", false);
			} else {
				isDialogShown = true;
				Application.ExecuteOnApplicationThread(() => {
					var dialog = new _____x_x__x___x____xx___(request.Item1, request.Item2);
					string response = dialog.____xx_______xxx_xxx_xx_(_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx);
					completion.SetResult(new Tuple<bool, string, bool>(dialog.__x___x__x____xxxx, dialog.___x___x_________xx__x_, response == _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("LbeqW\u0002a_2<.$)", "]û9v\u0003¨\u009EÅ?¡\u0004Áh§Y"), 0, false)));
				}, true);
				result = completion.Task.Result;
				// The flag is cleared only after the dialog's result has arrived, so a crash
				// raised while it is open takes the branch above.
				isDialogShown = false;
			}
			return result;
		}

		/// <summary>
		/// Passed to the crash submit call as its exit callback. It runs the shutdown call only
		/// when the preceding check returns false.
		/// </summary>
		private static void ExitApplication() {
			if(!_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.__xx___x_xx___xxx__x_x__(false)) {
				_xx_____xx_xxxx_xx__xxx_.____x_xxx_xx__xxx_x____(true, false, true, true, false);
			}
		}

		/// <summary>
		/// ReportCrashCore can itself fail, for example when writing the report. In that case the
		/// reporting failure, the context, the fatal flag and the original exception are written to
		/// the console and to the log, and the reporting exception is rethrown with throw, which
		/// keeps its stack trace.
		/// </summary>
		public static void ReportCrash(string context, Exception exception, bool isFatal) {
			try {
				ReportCrashCore(context, exception, isFatal);
			} catch (Exception reportException) {
				string message = reportException.GetType().FullName +
					Decode("\0SFGS4$q/7\u000F\u0001\u0011[êèþóòÌÂÔ\u009A´¦§·³\u0080\u0087\u0097\u009D!mwuxT_[V.in\u001A.\n\r\u0018\u0016E¦", "\u001D\u0082\twßJkå") + context +
					Decode("óÆ¤\u0087¯fx|qqGA\u000E\u001B", "") + $"{isFatal}" +
					Decode("ÅÐ¸\u008Coj}uCE\u0010rF&)#.\u0008\u0007\u0001L]", "") + $"{exception}"
				;
				Console.WriteLine(message);
				logger.________x_xxx___x__xxxxx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(message, Array.Empty<object>()), 190);
				throw;
			}
		}

		/// <summary>
		/// Builds a plain-text report and writes it to the log folder under a UTC-timestamped name.
		/// It then either shows a message and possibly exits, or hands the exception to the submit
		/// call. Only when that submit call throws does it fall back to the local crash dialog
		/// further down.
		/// </summary>
		private static void ReportCrashCore(string context, Exception exception, bool isFatal) {
			// When that static member is null, nothing below can run, so the original exception is
			// thrown again to the caller.
			if(_xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x == null) {
				throw exception;
			}

			// A failure in this call is only logged, so the report is still written.
			try {
				_x_xxx____x_x_x_xxxx_xxx._x____xxxxxx__xxx_x__xxx(false);
			} catch (Exception) {
				logger.________x_xxx___x__xxxxx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("\u0096¢\u0082\u008D\u009F\u0082\u0094jb3mIACS\u001D7*$0\u000E\0N\u001B\u0013÷ïâ¸ûÓßÝÕ¥é´¢¬\u008C\u0082\u0094ÚgqsrnQE\\Ta .89\u0008\u0002\u001C\u001Eº§õðá", "Ú.ia\u000CÞ\u0010üµÆ;.âû\u009D"), Array.Empty<object>()), 206);
			}

			string edition = _x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac
				? Decode("MHFKYJ7", "ã8¼A")
				: Decode("z\u007FFc`", "\u008EÍ_[âSM\u001C³")
			;

			StringBuilder report = new StringBuilder();
			report.Append(
			 Decode("z]Y\u00018011F", "8dx\u0019¶0X") + Assembly.GetEntryAssembly().GetName().Version?.ToString() +
			 Decode("â", "\u0018ª\u000Có\u0013m") + edition +
			 Decode("\\®ª", "bð\u000C\u001DðPB\u0008üük8") + UserDetails +
			 Environment.NewLine
			);
			// The time is UTC, the same clock used for the report file name below.
			report.Append(DateTime.UtcNow.ToString(Decode("", "@¹ª88g")) + Environment.NewLine);
			report.Append(
			 Decode("^jvADZ\u0001b", "¼\u001CvÁo\u0093Hm") + context +
			 Decode("«ÆüÒÊÇÛÝ¯ðñ", "RVÒ\u0010'ÁÍ.\u0004") + isFatal.ToString() +
			 Environment.NewLine
			);
			report.Append(exception?.ToString() + Environment.NewLine);

			string logFolder = _xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x.__xxxx____xxxxxx_____xx();
			string crashFolder = _xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x.__x__x__x_x__x_xx_x_xx();
			// Only the log folder is created here. The crash folder is used just to build
			// attachmentPath.
			Directory.CreateDirectory(logFolder);

			string reportPath = Path.Combine(logFolder, string.Format(Decode("Òì×ÃÁè¤¸\u00A0¤©»\u0090ÂÃxqvo0if\u001F]$\u0018\u0006\u001Dq\u000E\u0007\\\u000B\u000Cû£øôÅ", "Î=c(\u000E\u0018qñg"), DateTime.UtcNow));

			string attachmentPath = Path.Combine(crashFolder, Decode("", "Åæ\u0095\u0098¯?ÑÊØñ"));
			// A ReflectionTypeLoadException hides its real causes in LoaderExceptions, so each
			// loader message is appended, and this happens before the report is written to disk.
			if(exception is ReflectionTypeLoadException loadException) {
				report.Append(Environment.NewLine + Decode("\u001F5\0\u000C\n\u00048üè÷éÔÎÁÛÏù", "") + Environment.NewLine);
				foreach(Exception loaderException in loadException.LoaderExceptions) {
					report.Append(loaderException.Message + Environment.NewLine);
				}
			}

			File.WriteAllText(reportPath, report.ToString());
			logger.________x_xxx___x__xxxxx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("", "\u0087óF¥ÃVK") + report.ToString() + Decode("`YVOD½º³¨¡\u009E\u0097\u008C\u0085\u0082ûðéæßÔÍÊÃ;0)&\u001F\u0014\r\n4O", "[Xm<É\u008C\u0013/\u0018RÛÏç"), Array.Empty<object>()), 233);

			try {
				// When this check holds, the crash is not submitted: a message is shown, the
				// application may exit, and the method returns early.
				if(___x_xx_x___xx__x__x._xxxx_____x__x_x_xx_x___.__xxxx__xxx_xx_xxxx(exception)) {
					_xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(_x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("óÏ¶¤\u00A0÷³\u0096\u0082\u009C\u0088aOpUODEPX", "L9$\r\u001D"), 0, false), _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("ZT_[Il\u001A!;7\u0011\t7\u0018ÍçìýøÀ", ""), 1, _xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._x_xxx_x_x___x__x_x_xxxx()), _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("\u00A0\u009E\u0081\u0095p'BrmQMAN", "\u0082þwì?Îù«Om<"), 0, false));
					if(!_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.__xx___x_xx___xxx__x_x__(false)) {
						_xx_____xx_xxxx_xx__xxx_.____x_xxx_xx__xxx_x____(true, false, true, true, false);
					}
					return;
				}
				_xx_____xx_xxxx_xx__xxx_._xx__xx_xxxxxx___xxx__.__x_x__xx__xx_xxxx___xxx(exception,
					_x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac
						? _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__x____x_xx____x____x_.___xx___x______x_____x
						: _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__x____x_xx____x____x_.______xx__xxx__xx__x_x,
					UserDetails?.Trim(), _xx_____xx_xxxx_xx__xxx_._x___xx___x_x___x___xx__, context,
					isFatal,
					ShowCrashDialog, ExitApplication
				);
				// After a successful submit call the method returns, so the local dialog below
				// only opens when submitting threw.
				return;
			} catch (Exception submitException) {
				logger.________x_xxx___x__xxxxx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("\u000C(4;\u0015\u0018\u001A\u0015ï¨ûþïËÜÜ\u0099·¯§¹¹Ã\u008B\u0085\u008Cej~auMM\u0011LPf*5/\n\u000C\u0002X\ràâ÷ºÄÚÝÙÏä¹·©\u008F\u0095\u009AÏÜ", "¸§ È½k") + $"{submitException}", Array.Empty<object>()), 252);
			}

			// The same guard as in ShowCrashDialog: a second crash while a dialog is open is only
			// logged.
			if(isDialogShown) {
				logger.__xxxx_x_xxxxxxx__x_x_x_(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("", "ò\u001Aùf)\u0010\rGí9FÌ"), Array.Empty<object>()), 256);
			} else {
				isDialogShown = true;
				Application.ExecuteOnApplicationThread(() => {
					string response = new ____xx_x_xxxx__xxx_xxxxx(isFatal, reportPath, attachmentPath).____xx_______xxx_xxx_xx_(_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx);
					// A fatal crash always goes on to the exit check. A non-fatal one does so only
					// when the dialog's response matches one localized label.
					if(isFatal || response == _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", ""), 0, false)) {
						if(!_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.__xx___x_xx___xxx__x_x__(false)) {
							_xx_____xx_xxxx_xx__xxx_.____x_xxx_xx__xxx_x____(true, false, true, true, false);
						}
					}
				}, true);
				// This call is made with its second argument set to true, and the flag is cleared
				// right after it.
				isDialogShown = false;
			}
		}

		/// <summary>
		/// Packs the color into an int through its own conversion method and builds the Xwt color
		/// from that value.
		/// </summary>
		public static Color ToXwtColor(this WelreLio._x_xxx_xx_x___xx_xx_x_xx._xx_x_x__x_x__x__xxx___ color) {
			return Color.FromInt(color._xxx__x__xx_xx_x__xx___());
		}

		/// <summary>
		/// The cast to uint keeps the same bits, so a negative int, which has the high bit set,
		/// becomes a large unsigned value.
		/// </summary>
		public static SKColor ToSKColor(this WelreLio._x_xxx_xx_x___xx_xx_x_xx._xx_x_x__x_x__x__xxx___ color) {
			return new SKColor((uint)color._xxx__x__xx_xx_x__xx___());
		}

		/// <summary>
		/// Scales each 0..1 channel to 0..255 and truncates. For example, 0.5 * 255 = 127.5 becomes
		/// 127, so a round trip can lose up to one step.
		/// </summary>
		public static WelreLio._x_xxx_xx_x___xx_xx_x_xx._xx_x_x__x_x__x__xxx___ ToBrainColor(this Color color) {
			return WelreLio._x_xxx_xx_x___xx_xx_x_xx._xx_x_x__x_x__x__xxx___.____xx_x___xx_xx__x_xxxx(
				(int)(color.Alpha * 255),
				(int)(color.Red * 255),
				(int)(color.Green * 255),
				(int)(color.Blue * 255)
			);
		}

		/// <summary>
		/// Xwt rectangles hold doubles, so casting each field to float can lose precision on large
		/// or very fine values.
		/// </summary>
		public static CoreFx.System.Drawing.RectangleF ToRectangleF(this Rectangle rectangle) {
			return new CoreFx.System.Drawing.RectangleF((float)rectangle.X,
								  (float)rectangle.Y,
								  (float)rectangle.Width,
								  (float)rectangle.Height);
		}


		public static Rectangle ToRectangle(this CoreFx.System.Drawing.RectangleF rectangle) {
			return new Rectangle(rectangle.X,
								  rectangle.Y,
								  rectangle.Width,
								  rectangle.Height);
		}

		public static void StartTimer(int milliseconds, Func<bool> callback) {
			StartTimer(TimeSpan.FromMilliseconds(milliseconds), callback);
		}
		/// <summary>
		/// The callback's return value decides whether the timer keeps running. When it returns
		/// false, its handle is queued for disposal instead of being disposed inside its own
		/// callback.
		/// </summary>
		public static void StartTimer(TimeSpan interval, Func<bool> callback) {
			IDisposable timer = null;
			// The timer variable is assigned before the callback can run, so the lambda reads the
			// real handle, not null.
			timer = Application.TimeoutInvoke(interval, () => {
				var keepRunning = callback();
				if(!keepRunning) {
					finishedTimers.Add(timer);
				}
				return keepRunning;
			});
			// The cleanup timer fires every 5000 ms and always returns true, so it keeps running.
			// Finished timers are therefore disposed up to about five seconds after they stop.
			if(timerCleanup == null) {
				timerCleanup = Application.TimeoutInvoke(TimeSpan.FromMilliseconds(5000), () => {
					if(finishedTimers.Count > 0) {
						foreach(var finishedTimer in finishedTimers) {
							finishedTimer.Dispose();
						}
						finishedTimers.Clear();
					}
					return true;
				});
			}
		}

		/// <summary>
		/// Changing Text inside the handler raises Changed again. The new length then equals
		/// maxLength, so the second call makes no change. The cursor is moved to the end of the
		/// truncated text.
		/// </summary>
		public static void LimitLength(this TextEntry entry, int maxLength) {
			entry.Changed += (sender, e) => {
				if(entry.Text.Length > maxLength) {
					entry.Text = entry.Text.Substring(0, maxLength);
					entry.CursorPosition = maxLength;
				}
			};
		}

		/// <summary>
		/// Splits only on '\n'. Trim also removes a trailing '\r', so CRLF and LF text give the
		/// same result. The lines are joined with the decoded separator, for example "a \n b"
		/// becomes "a", separator, "b". Empty lines are kept.
		/// </summary>
		public static string JoinTrimmedLines(string text) {
			string[] lines = text.Split('\n');
			StringBuilder builder = new StringBuilder();
			int count = 0;
			foreach(string line in lines) {
				if(count > 0)
					builder.Append(Decode("\u009C", "\u0018@>&Ê\""));
				builder.Append(line.Trim());
				count++;
			}
			return builder.ToString();
		}

		/// <summary>
		/// Null or whitespace names give the fallback unchanged. Other names are cut to 150
		/// characters and then have each invalid file-name character replaced by '_', which keeps
		/// the length, so the result never exceeds 150 characters.
		/// </summary>
		public static string ToSafeFileName(string name, string fallback) {
			if(string.IsNullOrWhiteSpace(name))
				return fallback;
			if(name.Length > 150) {
				name = name.Substring(0, 150);
			}
			var builder = new StringBuilder(name);
			foreach (char invalidChar in Path.GetInvalidFileNameChars()) {
				builder.Replace(invalidChar, '_');
			}
			return builder.ToString();
		}

		/// <summary>
		/// Null or empty paths give false before GetExtension is called.
		/// </summary>
		public static bool IsImageFile(string path) {
			return
				!string.IsNullOrEmpty(path) &&
				imageExtensions.Contains(Path.GetExtension(path).ToLower());
		}

		/// <summary>
		/// The extension is compared as given, with only the decoded prefix added and no
		/// lowercasing, so the match is case-sensitive.
		/// </summary>
		public static bool IsImageExtension(string extension) {
			return imageExtensions.Contains(Decode("\u0091", "") + extension);
		}

		/// <summary>
		/// A location with the fixed prefix always uses one built-in image. Any other location maps
		/// to a file path. That file is deleted when it exists but fails to load, and a default
		/// image is used when no image is produced.
		/// </summary>
		internal static Image GetIcon(string location, int size) {
			Image image = null;
			if(location.StartsWith(Decode("%.?1\u0010\u0004H", ""))) {
				image = LoadImage(_x_x___xxx_xx___xxx__x_._________xxxx______xx_.__xxx__x_x_xx__x____x__, size);
			} else {
				string iconPath = _xx_____xx_xxxx_xx__xxx_.____x_xx_xxx_x_x_xx__xx_.____xx_x______xxxxx_xx(WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._x_xx_xx_xxxxx_xxxx_xxx_(location));
				if(File.Exists(iconPath)) {
					image = LoadImage(_x_x___xxx_xx___xxx__x_._________xxxx______xx_.________x___xx_x_x____x_(iconPath), size);
					if(image == null) {
						File.Delete(iconPath);
					}
				}
				if(image == null) {
					image = LoadImage(_x_x___xxx_xx___xxx__x_._________xxxx______xx_._x_x__x_x_x___xx_xxx_, size);
				}

			}

			return image;
		}

		/// <summary>
		/// Picks an icon by attachment kind, and some kinds are handled differently on macOS. If
		/// nothing loads, it logs the attachment and falls back to a generic image. A null
		/// attachment gives null without logging.
		/// </summary>
		internal static Image GetAttachmentIcon(_x_x___xxx_xx___xxx__x_.__xxxx__xxx__xx_x____x_x attachment, int size) {
			if(attachment == null) {
				return null;
			}
			Image image = null;
			if(attachment._x__xx___xxx_xxx_x_xxxx == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__x_x__xx__xx____x_xx_xx_x) {
				image = GetIcon(attachment._x____x___x_x___xxxxxx, size);
			} else if(_x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac
				   && (attachment._x__xx___xxx_xxx_x_xxxx == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__x__x__x__x__x_xxx___ ||
					attachment._x__xx___xxx_xxx_x_xxxx == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__xx__xxx_xx__x___)) {
				image = LoadImage(_x_x___xxx_xx___xxx__x_._________xxxx______xx_._xx_x_xxxxx___x_xxx___x_, size);
			} else if(attachment._x__xx___xxx_xxx_x_xxxx == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__xx___xx_xx_x_xxxx__) {

				// The size is applied only when the cached image is created, so later calls with
				// another size still get the first one.
				if(cachedPlaceholderIcon == null) {
					cachedPlaceholderIcon = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___.
						 _____xx_xx_x__x_x_xxx(Decode("", "\u0002pdy?(\u009ENË")).WithSize(size);
				}
				image = cachedPlaceholderIcon;
			} else if(!string.IsNullOrEmpty(attachment._xx_x_x_xx_x__xx____x_)) {
				image = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___.__x_xx__x___xxx___x_x__(attachment._xx_x_x_xx_x__xx____x_, size);
			}

			if(image == null) {
				logger.__xxxx_x_xxxxxxx__x_x_x_(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
					Decode("\0/\n\u0004\u0016X\u000Bîè´ýÃÅÜÕß¦§ó³\u0082\u0087\u0081Ö\u009Bj~3{U\\NUU).<-@", "(æoÖ¦}î\u0099M%") + $"{attachment}", Array.Empty<object>()
				), 425);
				image = LoadImage(_x_x___xxx_xx___xxx__x_._________xxxx______xx_.__x___xxx_xxxxxx_x_xxxx, size);
			}

			return image;
		}

		/// <summary>
		/// Loads from an embedded resource or a file and scales the result to a size-by-size
		/// square. Any other source kind throws, but that throw is caught below, so every failure
		/// is logged and returns null.
		/// </summary>
		private static Image LoadImage(_x_x___xxx_xx___xxx__x_._________xxxx______xx_ source, int size) {
			try {
				Image image = null;
				if(source._xxx____xxx_x___xxx_xxxx == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx___x______x__x___.Resource) {
					image = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___._____xx_xx_x__x_x_xxx(typeof(WelreLio._x_x___xxx_xx___xxx__x_._xx__xxx__x_x_x_xxx_xx_x).Assembly, source._xxxxxxx_xx__xx_xxx__xxx);
				} else if(source._xxx____xxx_x___xxx_xxxx == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx___x______x__x___.File) {
					image = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___._xx_x_xxxx___xxxx__x____(source._xxxxxxx_xx__xx_xxx__xxx, -1, -1);
				} else
					throw new Exception(Decode("}A^\\*/><\u0004G", "JD\u009Dû\u0092î*") + "_xxx____xxx_x___xxx_xxxx" + Decode(")\u007Fy>", "@¹²\\Çs\u0081l\u0099N") + "__xx___xxx__x_xxxxxx_x__");
				if(image != null) return image.WithSize(new Size(size, size));
			} catch (Exception loadException) {
				logger.________x_xxx___x__xxxxx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
					Decode("", "") + source._xxxxxxx_xx__xx_xxx__xxx + Decode("", "") +
					loadException.Message, Array.Empty<object>()), 448
				);
			}
			return null;
		}

		/// <summary>
		/// Any exception from the clipboard is logged with the requested data type, and null is
		/// returned, which is the same result as an empty clipboard.
		/// </summary>
		public static object GetClipboardData(TransferDataType dataType) {
			object data = null;
			try {
				data = Clipboard.GetData(dataType);
			} catch (Exception clipboardException) {
				logger.________x_xxx___x__xxxxx(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
					Decode("²\u0086ehdoKF^\u0017]$942\u0015H\u0018\u001E\u0014èî²øÔÓËØÌ·£¿¿ÿ\u0092\u0082Ô\u0089f~cqzPH\u0014X.  51\u0004\u001E\u0017Zåéû÷½ËÍ\u0092Í¹·«õ", "\u001F$\u008F%¡Ð¨") + $"{dataType}" + Decode("þë", "\u0090\u0095[CïF") + $"{clipboardException}", Array.Empty<object>()), 458
				);
			}

			return data;
		}

		/// <summary>
		/// Two interleaved hashes over the characters, even positions in hash1 and odd positions in
		/// hash2, each using hash * 33 XOR char from a start of 5381. Hashing stops at the end of
		/// the text or at the first '\0'. For "ab": hash1 = 177573 ^ 97 = 177604 and hash2 = 177573
		/// ^ 98 = 177607. The result does not depend on the runtime's string hashing, so it stays
		/// the same between runs.
		/// </summary>
		public static int GetStableHashCode(this string text) {
			int hash1 = 5381, hash2 = hash1;
			for(int i = 0; i < text.Length && text[i] != (int)0; i += 2) {
				hash1 = ((hash1 << 5) + hash1) ^ text[i];
				if(i == text.Length - 1 || text[i + 1] == 0)
					break;
				hash2 = ((hash2 << 5) + hash2) ^ text[i + 1];
			}
			// The multiplication and addition overflow and wrap in the default unchecked context,
			// and the result can be negative.
			return hash1 + (hash2 * 1566083941);
		}

		/// <summary>
		/// Looks only at the folder's direct entries, both files and subfolders. An empty folder
		/// returns true, and the first unlisted name returns false.
		/// </summary>
		public static bool ContainsOnlyIgnorableFiles(string folder) {
			foreach(string entry in Directory.EnumerateFileSystemEntries(folder)) {
				string fileName = Path.GetFileName(entry).ToLower();
				if(!ignorableFileNames.Contains(fileName))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Starts from a decoded default host. It switches to the host part of the server's address
		/// only when the item's server id differs from the fixed id and the lookup finds a server.
		/// A malformed address makes the Uri constructor throw.
		/// </summary>
		public static string GetServerHost(WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx item) {
			string host = Decode("¤\u00A0µ¼\u0088", "");
			Guid serverId = item._x_x_xxx_x__xxxx__x____.__xx__xx__x_x_xxx___x__x.___xx_xxxxx__x_x__xxxx_;
			if(serverId != WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__.______xxxxx_xxxx_x______) {
				WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x server = _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__._xxx_xx_xxx_xx__xx_x_xx_(serverId);
				if(server != null) {
					host = new Uri(server._xx____x_x____xxx_x_).Host;
				}
			}
			return host;
		}

	}

}
