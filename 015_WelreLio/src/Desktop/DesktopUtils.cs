/*
 * Shared static helpers for the desktop front end. They cover cached image and icon loading with
 * dark-mode inversion, color and rectangle conversions, and routing of links and files to the
 * right opener. They also handle crash and error reporting, timed UI callbacks and small string
 * and file-name utilities. Errors flow from PrintExceptionOnLogAndStdErr into
 * _PrintExceptionOnLogAndStdErr, which writes a log file and then hands off to the error reporter
 * or a crash window. The static _errorWindowIsBusy flag is shared by SendErrorToAssistant and the
 * crash path, so only one error window is open at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio.Desktop
{
	public static class DesktopUtils
	{
		/// <summary>
		/// Built on the first ResourceExists call and reused afterwards, so later resource lookups
		/// are a set probe instead of a reflection call.
		/// </summary>
		static HashSet<string> _resourcesNames;

		/// <summary>
		/// Matches only exact manifest names of the executing assembly; the first call fills the
		/// set, which then stays fixed for the process.
		/// </summary>
		public static bool ResourceExists(string _name)
		{
			if (DesktopUtils._resourcesNames == null)
			{
				string[] allResources = Assembly.GetExecutingAssembly().GetManifestResourceNames();

				DesktopUtils._resourcesNames = new HashSet<string>();

				foreach (string resourceName in allResources)
				{
					DesktopUtils._resourcesNames.Add(resourceName);
				}
			}

			return DesktopUtils._resourcesNames.Contains(_name);
		}

		/// <summary>
		/// Loaded once on first use and then shared; later calls get this instance whatever size
		/// they request.
		/// </summary>
		static Xwt.Drawing.Image _networkDeviceIcon;

		/// <summary>
		/// Keyed by path plus the flag's text, e.g. "a.png" with true becomes "a.pngTrue", so the
		/// inverted and plain variants of one file are cached apart.
		/// </summary>
		static Dictionary<string, Xwt.Drawing.Image> cache_imgs = new Dictionary<string, Xwt.Drawing.Image>();

		private static readonly WelreLio.Infrastructure.Logging.ILogger Logger = WelreLio.Infrastructure.Logging.LogManager.GetLogger(Decrypt("\u0097¢´\u009A\u00AD\u0087\u0084\u009AÕGobskI]\u001An6 <>*\u000C\t\0", "6«\u0008ÙÀ\u0099"));

		/// <summary>
		/// Returns the same cached Image object to every caller for a given key, so callers must
		/// not dispose it; entries are never removed.
		/// </summary>
		public static Xwt.Drawing.Image Image_Load(string _path, bool _spinAsync = true)
		{
			if (DesktopUtils.cache_imgs.ContainsKey(_path + _spinAsync.ToString()))
			{
				return DesktopUtils.cache_imgs[_path + _spinAsync.ToString()];
			}

			Xwt.Drawing.Image img = App.Images.Load(_path);

			if (_spinAsync)
			{
				// Inversion happens only when _spinAsync is true and dark mode is on, and it is
				// baked into the cached entry at load time.
				if (App.Platform.IsDarkMode() || App.ForceDarkMode)
				{
					var im2 = App.Platform.InvertImage(img);

					// The original image is no longer needed once the inverted copy exists, so
					// only the inverted one is cached.
					img.Dispose();

					img = im2;
				}
			}

			DesktopUtils.cache_imgs.Add(_path + _spinAsync.ToString(), img);

			return img;
		}

		/// <summary>
		/// Flips each RGB channel around 1, e.g. Red 0.2 becomes 0.8, and leaves Alpha unchanged;
		/// the result is the modified parameter copy.
		/// </summary>
		public static Xwt.Drawing.Color InvertColor(Xwt.Drawing.Color _color)
		{
			_color.Red = 1 - _color.Red;
			_color.Green = 1 - _color.Green;
			_color.Blue = 1 - _color.Blue;

			return _color;
		}

		public static Xwt.Drawing.Color GetInvertedColorBW(Xwt.Drawing.Color _color)
		{
			// Picks a contrasting mono color: brightness above 0.5 gives black, and exactly 0.5 or
			// below gives white.
			if (_color.Brightness > 0.5)
			{
				return Xwt.Drawing.Colors.Black;
			}
			else
			{
				return Xwt.Drawing.Colors.White;
			}
		}

		/// <summary>
		/// Sums the first four key characters into one seed, so the key must hold at least four
		/// characters. Each character is then XORed with (seed + 7*i) % 255, e.g. position 2 uses
		/// (seed + 14) % 255. Running it again with the same key restores the input.
		/// </summary>
		static string Decrypt(string content, string key)
		{
			char _c = (char)(key[0] + key[1] + key[2] + key[3]);

			char[] c1 = content.ToCharArray();

			for (var i = 0; i < c1.Length; i++)
			{
				c1[i] = (char)(c1[i] ^ ((_c + i * 7) % 255));
			}

			return new string(c1);
		}

		/// <summary>
		/// Swaps colors that would vanish against the current theme for ThemeColors.NeutralGray. In
		/// dark mode, very dark colors at or below the lower threshold are replaced. In light mode,
		/// very bright colors at or above the upper threshold are replaced. Every other color is
		/// returned unchanged.
		/// </summary>
		public static Xwt.Drawing.Color AdaptColorLightForDarkMode(Xwt.Drawing.Color _color)
		{
			if (App.Platform.IsDarkMode() || App.ForceDarkMode)
			{
				if (_color.Brightness <= 0.17647058823529416)
				{
					return ThemeColors.NeutralGray;
				}
			}
			else
			{
				if (_color.Brightness >= 0.8235294117647058)
				{
					return ThemeColors.NeutralGray;
				}
			}

			return _color;
		}

		public static string[] GetMACAddress()
		{
			// Takes every interface, including loopback and down ones, and keeps those whose
			// physical address text is not empty.
			var nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

			var l1 = new List<string>();

			foreach (var iface in nics)
			{
				var mac = iface.GetPhysicalAddress().ToString();

				if (mac.Length > 0)
				{
					l1.Add(mac);
				}
			}

			// Callers always get at least one address or an exception, never an empty array.
			if (l1.Count == 0)
			{
				throw new Exception(Decrypt("\u007F!.\"08C\u001E\u001EX\u0018ãù´Öãê\u0090ÖÚ¡¾¶©\u0092Æ", "Ä\u0002\u009FÒ¨PÍõ%¦%"));
			}

			return l1.ToArray();
		}

		/// <summary>
		/// Stored command-line text that is copied into crash reports and passed to the error
		/// reporter.
		/// </summary>
		public static string StartCmdLineArgs { get; set; }

		/// <summary>
		/// The prefix checks run in order, and the first match wins: brain-link scheme, then the
		/// open prefix (whose remainder is passed on as a path), then the custom scheme. Anything
		/// else goes to the platform only when _newinstance is true; otherwise the call does
		/// nothing.
		/// </summary>
		public static void OpenUrlOrFile(string _url_or_file, bool _newinstance = true)
		{
			if (_url_or_file.StartsWith(WelreLio.Model.BrainLink.Scheme))
			{
				BrainApp.OpenBrainLink(_url_or_file);
				return;
			}
			else if (_url_or_file.StartsWith(WelreLio.Model.BrainLink.OpenPrefix))
			{
				BrainApp.OpenOrCreate(new string[] { _url_or_file.Substring(WelreLio.Model.BrainLink.OpenPrefix.Length) });
				return;
			}
			else if (_url_or_file.StartsWith(WelreLio.Common.Links.CustomScheme))
			{
				BrainApp.OpenCustomLink(_url_or_file);
				return;
			}
			else if (_newinstance)
			{
				DesktopUtils.ExecOpenFile(App.Platform.GetOpenMethodForUrl(_url_or_file));
			}
		}

		public static void OpenFile(string _filepath)
		{
			OpenFileMethod openfilemethod;
			// The special extension is matched case-insensitively and bypasses the platform
			// lookup, always resolving to EagerAsString.
			if (_filepath.EndsWith(WelreLio.Common.FileExtensions.Special, System.StringComparison.OrdinalIgnoreCase))
			{
				openfilemethod = OpenFileMethod.EagerAsString;
			}
			else
			{
				openfilemethod = App.Platform.GetOpenMethodForFile(_filepath);
			}

			DesktopUtils.ExecOpenFile(openfilemethod);
		}
		/// <summary>
		/// Every handled method only shows a localized message with a title; an OpenFileMethod
		/// value not listed here falls through and nothing happens.
		/// </summary>
		static void ExecOpenFile(OpenFileMethod _openfilemethod)
		{
			if (_openfilemethod == OpenFileMethod.EditAsNN)
			{
				App.Dialogs.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("Mb}f}DO\u001FyK2,73\u000F\u000C\u001E\u0003PÆíýôÎÜàÆØª\u0086»ª\u0093\u008E\u0080\u0092ºmgw", "ð'»,)_h0T"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("\u0095 ñ½nü}", "À¬¨Ò»\u001Fä\u000F \u0087Df"), 1, false));
				return;
			}
			else if (_openfilemethod == OpenFileMethod.ParseAsNN)
			{
				App.Dialogs.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("ÐÁØÁØ§¢à\u0094¨\u0097\u008B\u0092\u0090mb`a2mEpHO*$7:\u0016\0\u001F\u0019?öÿüùÈÉÛÓÙ", "ªµ\u0091«\u0086"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("z[6?2=\u0004F.\u0002\tåèúôÅÉÚ\u009Bò¬\u008B¡¨³\u008F\u008E\u0095\u008Fje\u007FYlUBWR#=53", "9\u0015$Äa\\ñ"), 1, false));
				return;
			}
			else if (_openfilemethod == OpenFileMethod.GuessFormat)
			{
				App.Dialogs.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("×ÄÛÜ×Ú¡å\u0093\u00AD\u0094\u0086\u008D\u009D\u0091aef7uIE[S4$\u0014*-\t\u001F;\u000Bççùùù", "RÍÁ\u0080yn\u0086¸Ì\t"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("aVI2)(3s%\u001F\u0006\u0018ãïãðò×\u0084äÖÔ¨¢£µ§\u009B\u0082\u0098\u008CI}quKGW", "~`´\u0098ajU"), 1, false));
				return;
			}
			else if (_openfilemethod == OpenFileMethod.EagerAsString)
			{
				App.Dialogs.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt(";\u0018÷øóþÅ\u0089ïÁÈ¢©¹µº\u0088\u0099Ú¾micaoRHP}+%5", "\u0004O½e\u0007"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("°®Ðó¨«\u008Aô", "Ú¤×±\u0082Ü¡¬"), 1, false));
				return;
			}
		}

		/// <summary>
		/// Blocks the calling thread on tcs.Task.Result until the log window has run on the
		/// application thread. It returns whether to send to the assistant, the entered subject,
		/// and whether the dialog result matched a specific localized button. While another error
		/// window is open it logs a warning and returns (false, "", false) at once.
		/// </summary>
		static Tuple<bool, string, bool> SendErrorToAssistant(Tuple<bool, Guid> _ids)
		{
			var tcs = new TaskCompletionSource<Tuple<bool, string, bool>>();

			Tuple<bool, string, bool> result;
			if (DesktopUtils._errorWindowIsBusy)
			{
				DesktopUtils.Logger.Warn(WelreLio.Infrastructure.Logging.LogText.Format(Decrypt("{[T\"$54:\u0002M\u0011\tðæâ·øÀÉ×Ø\u00A0«¤ö¼\u0088\u0099\u0097\u0098eq/fxJO[W'i", "£ÀµvæÏ"), System.Array.Empty<object>()), 149);

				result = new Tuple<bool, string, bool>(false, "", false);
			}
			else
			{
				// Set before dispatching and cleared after the result arrives, so a second error
				// reported meanwhile takes the busy branch instead of opening another window.
				DesktopUtils._errorWindowIsBusy = true;

				Application.ExecuteOnApplicationThread(delegate
				{
					var lw = new LogWindow(_ids.Item1, _ids.Item2);

					var showlogwin_result = lw.ShowLogWin(BrainApp.MainWindow);

					tcs.SetResult(new Tuple<bool, string, bool>(lw.SendToAssistant, lw.Subject_txt, showlogwin_result == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("?óúàä³öÎÁÍ¡µº", "~º\u001B&\u0010)úíc\""), 0, false)));
				}, true);

				result = tcs.Task.Result;

				DesktopUtils._errorWindowIsBusy = false;
			}

			return result;
		}

		/// <summary>
		/// Shared guard between SendErrorToAssistant and the crash-window path in
		/// _PrintExceptionOnLogAndStdErr.
		/// </summary>
		private static bool _errorWindowIsBusy = false;

		/// <summary>
		/// Passed to the error reporter as the crash action; in debug builds the app keeps running
		/// so it can be inspected.
		/// </summary>
		static void default_app_crash()
		{
			if (!App.Platform.IsDebug(false))
			{
				App.Quit(true, false, true, true, false);
			}
		}

		/// <summary>
		/// Public entry point for fatal and non-fatal errors. If reporting itself throws, the
		/// failure is written to the console and the log and then rethrown to the caller.
		/// </summary>
		public static void PrintExceptionOnLogAndStdErr(string text, Exception exception, bool shouldCrashApp)
		{
			// Last protection line before crashing the app so that the log/debug window (in other methods)
			// do not crash the app for any reason.

			try
			{
				_PrintExceptionOnLogAndStdErr(text, exception, shouldCrashApp);
			}
			catch (Exception ex)
			{
				// Last (over)protection line...

				var full_ex_str = ex.GetType().FullName +
						Decrypt("ÿ\u0092\u0085\u0086\u0094td1owOAQ\u001B*(>32\u000C\u0002\u0014Zôæç÷óÀÇ×Ýà¢¶¶¹\u0093\u009E\u0098\u0097n).ZnJMXV\u0005f", "Qé,x$¹È") +

						text +

						Decrypt("ShouldCrashApp: \n", "Ú \u0002Æf£gy]") + $"{shouldCrashApp}" +

						Decrypt("NowCrashing: \n", "\"\u008F\u001DJÕ¹íb") + $"{exception}";

				Console.WriteLine(full_ex_str);

				DesktopUtils.Logger.Error(WelreLio.Infrastructure.Logging.LogText.Format(full_ex_str, System.Array.Empty<object>()), 190);

				// A bare throw rethrows the reporting failure with its stack intact rather than
				// the original exception.
				throw;
			}
		}

		// END OF PrintExceptionOnLogAndStdErr
		private static void _PrintExceptionOnLogAndStdErr(string text, Exception exception, bool shouldCrashApp)
		{
			// Without storage there is no log folder to write to, so the original exception is
			// thrown back to the caller.
			if (App.Storage == null)
			{
				throw exception;
			}

			try
			{
				// Settings are saved first so they survive a possible quit below; a failure here
				// is only logged and does not stop the report.
				BrainApp.SaveSettings(false);
			}
			catch (Exception)
			{
				DesktopUtils.Logger.Error(WelreLio.Infrastructure.Logging.LogText.Format(Decrypt("°\u0084gnbmIH@\u0015K+#==\u007F\u0015\u000C\u0002\u0012ìî°ùñÑÉÀ\u009A¥½½¿³\u0083Ë\u0096\u008Csaaq=ASQ\\03':2C\u0002\u0010\u0016\u001Bêäúü\u0098\u0089ËÒÃ", "Ô\u008Ce/ktç2Ê"), System.Array.Empty<object>()), 206);
			}

			// Tags the report with the build flavor, one label for app-store releases and another
			// otherwise.
			var opt = (WelreLio.Common.BuildInfo.IsAppStoreRelease ? Decrypt("ÔãÿüðÑÞ", "") : Decrypt("}v}j\u007F", "À×Ã³xÏãû\u000BÏ"));

			// The report text holds version, build flavor, start arguments, a UTC timestamp, the
			// caller's text, the crash flag, the full exception and loader errors. It is written
			// to a file and also logged.
			StringBuilder sb = new StringBuilder();

			sb.Append(Decrypt("òÅÑù°¨¹¹þ", "\u007FQÙû±¼\u0096¨»"));
			sb.Append(System.Reflection.Assembly.GetEntryAssembly().GetName().Version?.ToString());
			sb.Append(Decrypt("\u001E", "}¨\r\u000Bä"));
			sb.Append(opt);
			sb.Append(Decrypt("[¯©", "QF\u0099J"));
			sb.Append(DesktopUtils.StartCmdLineArgs);
			sb.Append(Environment.NewLine);

			sb.Append(System.DateTime.UtcNow.ToString(Decrypt("816/p)&_\u001Dä§ÆÝ¦ÎÇ\u008BËÌ", "æÛé\u0094vE"))); sb.Append(Environment.NewLine);

			sb.Append(Decrypt("[iKNYY\u0004e", "óÀ7(g\u0001ðã¤\u0084"));
			sb.Append(text);
			sb.Append(Decrypt("ô¦óãæïðÕî×\u00AD¾²\u0085óðßñêðî-+'(»¿¨¤¬¬·¡\u0081º·õùøÁÊ±©´ªáéåį¤®¦¦", "c3\u0083¡´"));
			sb.Append(shouldCrashApp.ToString());
			sb.Append(System.Environment.NewLine);

			sb.Append(exception?.ToString());

			sb.Append(System.Environment.NewLine);

			var logsFolderPath = App.Storage.GetErrorLogFolder();

			var errorLogStandardOutput = App.Storage.GetStandardOutputFolder();

			// Creates the error log folder if it is absent so WriteAllText does not fail on a
			// first crash.
			System.IO.Directory.CreateDirectory(logsFolderPath);

			// The file name is formatted from the current UTC time, so each report gets its own
			// file.
			var logfilename = System.IO.Path.Combine(logsFolderPath, string.Format(Decrypt("@ç<²²³³éò", "@)W\nx\u0010÷j"), DateTime.UtcNow));
			var logFilenameStandardOutput = System.IO.Path.Combine(errorLogStandardOutput, Decrypt(")\u001A*,.2", "O{up"));

			// Type-load failures hide their real causes in LoaderExceptions, so each inner message
			// is added on its own line.
			if (exception is ReflectionTypeLoadException reflectionerror)
			{
				var loaderExceptions = reflectionerror.LoaderExceptions;

				sb.Append(Environment.NewLine);
				sb.Append(Decrypt("\u001E6\u0001\u0003\u000B\u00079ûéôèëÏÂÚÈø", "Åòæ²öÜ\u0098,å"));
				sb.Append(Environment.NewLine);
				foreach (var e1 in loaderExceptions)
				{
					sb.Append(e1.Message);

					sb.Append(Environment.NewLine);
				}
			}

			System.IO.File.WriteAllText(logfilename, sb.ToString());

			DesktopUtils.Logger.Error(WelreLio.Infrastructure.Logging.LogText.Format(string.Concat(Decrypt("WNAxSª\u008D¤¿¶\u0089\u0080\u009B\u0098ê¨¥µµ\u0086\u0085\u0095\u0093Þcuw~R]YXPefypKBE|", ""), sb.ToString(), Decrypt("RK@¹¶¯¤\u009D\u009A\u0093\u0088\u0081þ÷ìåâÛÐÉÆ>7,%\"\u001B\u0010\t\u0006\u007FtZ]", "")), System.Array.Empty<object>()), 233);

			try
			{
				// Known errors get a fixed message that points to the support folder, then the app
				// quits outside debug builds. They are never sent to the reporter.
				if (WelreLio.Infrastructure.ErrorFilter.IsKnownError(exception))
				{
					App.Dialogs.ShowMessage(
						global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt(".\0\u000Bïõ\u00A0ÆíÏÃÅÝû¤\u0081»¸\u0089\u008C\u0094", ""), 0, false),
						global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("", "E\u0096ÅGÑú¥³í"), 1, new string[] { App.Storage.GetSupportFolder() }),
						new string[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("\u0086¸£·\u00ADÈ¿\u0091\u0088wkcl", "\u0098½\u0004i0\"ä0öØàqp\u008F("), 0, false) });

					if (!App.Platform.IsDebug(false))
					{
						App.Quit(true, false, true, true, false);
					}

					return;
				}

				// The reporter receives SendErrorToAssistant as its UI callback and
				// default_app_crash as its crash action. Both branches of this try return, so the
				// crash window below runs only when reporting threw.
				App.ErrorReporter.Report(exception, WelreLio.Common.BuildInfo.IsAppStoreRelease ? WelreLio.Common.Enums.ReportMode.Release : WelreLio.Common.Enums.ReportMode.Debug, DesktopUtils.StartCmdLineArgs?.Trim(), App.UserAgent, text, shouldCrashApp,
								DesktopUtils.SendErrorToAssistant,
								new Action(default_app_crash));

				return;
			}
			catch (Exception ex) // in case things fail badly
			{
				DesktopUtils.Logger.Error(WelreLio.Infrastructure.Logging.LogText.Format(string.Concat(Decrypt("$\u0010\u000C\u0013\rðâý÷\u0080ÓÆÇÓ´¤ñ¯·\u008F\u0081\u0091Ûb~e}rVY]U%i$8~\u0002\r\u0007\u0012äú\u00A0åøÊÏ\u0092Ü²µ¡§ü\u0091\u008F\u0081\u0097rs45", ""), $"{ex}"), System.Array.Empty<object>()), 252);
			}

			// If an error window is already showing, this error is logged and dropped rather than
			// queued.
			if (DesktopUtils._errorWindowIsBusy)
			{
				DesktopUtils.Logger.Warn(WelreLio.Infrastructure.Logging.LogText.Format(Decrypt("ù³¡M|y{PEDÑñê½ìåÇüæåòìíïÉðøý31h³±·ÞÏüôÕÖâÁ-00..", "\u000F\u0090cqì"), System.Array.Empty<object>()), 256);
				return;
			}

			// only dispatch once, for all the events..
			DesktopUtils._errorWindowIsBusy = true;
			Application.ExecuteOnApplicationThread(delegate
			{
				// The crash window gets the paths of the error log file and the standard-output
				// file so it can show them.
				var crash_window_result = new CrashWindow(shouldCrashApp, logfilename, logFilenameStandardOutput).ShowLogWin(BrainApp.MainWindow);

				// The app quits when crashing was requested or the user picked the matching
				// localized button, except in debug builds.
				if (shouldCrashApp || crash_window_result == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("Ä×Ëö", "Öóq¥ñ&"), 0, false))
				{
					if (!App.Platform.IsDebug(false))
					{
						App.Quit(true, false, true, true, false);
					}
				}
			}, true);
			DesktopUtils._errorWindowIsBusy = false;
		}

		public static Xwt.Drawing.Color ToXwtColor(this WelreLio.Graphics.BrainColor _color)
		{
			// Goes through the packed ARGB integer, so all four channels transfer in one value.
			return Xwt.Drawing.Color.FromInt(_color.ToArgb());
		}

		public static SkiaSharp.SKColor ToSkiaSharpColor(this WelreLio.Graphics.BrainColor _color)
		{
			return new SkiaSharp.SKColor((uint)_color.ToArgb());
		}

		/// <summary>
		/// Each channel is scaled by 255 and truncated, not rounded, e.g. 0.999 becomes 254.
		/// </summary>
		public static WelreLio.Graphics.BrainColor ToBrainColor(this Xwt.Drawing.Color _color)
		{
			return WelreLio.Graphics.BrainColor.FromArgb(
				(int)(_color.Alpha * 255),
				(int)(_color.Red * 255),
				(int)(_color.Green * 255),
				(int)(_color.Blue * 255)
			);
		}

		/// <summary>
		/// Narrows the double coordinates to float, so very large or very precise values can lose
		/// precision.
		/// </summary>
		public static CoreFx.System.Drawing.RectangleF ToCoreFxRect(this Xwt.Rectangle rectangle)
		{
			return new CoreFx.System.Drawing.RectangleF(
				(float)rectangle.X, (float)rectangle.Y, (float)rectangle.Width, (float)rectangle.Height);
		}

		public static Xwt.Rectangle ToXwtRectangle(this CoreFx.System.Drawing.RectangleF rectangle)
		{
			return new Xwt.Rectangle(
				(double)rectangle.X, (double)rectangle.Y, (double)rectangle.Width, (double)rectangle.Height);
		}

		/// <summary>
		/// Convenience overload that turns milliseconds into a TimeSpan.
		/// </summary>
		public static void xwtInvokeTimeout(int milisecs, Func<bool> _if_true_repeat)
		{
			DesktopUtils.xwtInvokeTimeout(TimeSpan.FromMilliseconds(milisecs), _if_true_repeat);
		}

		/// <summary>
		/// Holds timer handles whose callbacks asked to stop; the sweeper timer disposes them in
		/// batches.
		/// </summary>
		static List<IDisposable> _TimeoutDispatches_and_handlers = new List<IDisposable>();

		/// <summary>
		/// The single sweeper timer, created on the first xwtInvokeTimeout call and kept running,
		/// since its callback always returns true.
		/// </summary>
		static IDisposable _fastInvokeDisp = null;

		/// <summary>
		/// Runs _if_true_repeat after each interval for as long as it returns true. A finished
		/// timer is not disposed inside its own callback; its handle is queued and released by the
		/// sweeper within about five seconds.
		/// </summary>
		public static void xwtInvokeTimeout(TimeSpan _timespan, Func<bool> _if_true_repeat)
		{
			IDisposable disp_and_handler = null;
			// The lambda reads disp_and_handler only when it fires, which is after TimeoutInvoke
			// has returned and filled in the variable.
			disp_and_handler = Xwt.Application.TimeoutInvoke(_timespan, delegate
			{
				bool repeat = _if_true_repeat();

				if (!repeat)
				{
					DesktopUtils._TimeoutDispatches_and_handlers.Add(disp_and_handler);
				}

				return repeat;
			});

			if (DesktopUtils._fastInvokeDisp == null)
			{
				DesktopUtils._fastInvokeDisp = Xwt.Application.TimeoutInvoke(TimeSpan.FromMilliseconds(5000), delegate
				{
					if (DesktopUtils._TimeoutDispatches_and_handlers.Count > 0)
					{
						foreach (var disp in DesktopUtils._TimeoutDispatches_and_handlers)
						{
							disp.Dispose();
						}

						DesktopUtils._TimeoutDispatches_and_handlers.Clear();
					}

					return true;
				});
			}
		}

		/// <summary>
		/// Caps text length after each change. Setting the truncated text raises Changed again, but
		/// the length then equals maxLength, so the handler stops.
		/// </summary>
		public static void xwt_TextEntry_MaxLength(this Xwt.TextEntry entry, int maxLength)
		{
			entry.Changed += (_sender, _e) =>
			{
				if (entry.Text.Length > maxLength)
				{
					entry.Text = entry.Text.Substring(0, maxLength);
					entry.CursorPosition = maxLength;
				}
			};
		}
		
		/// <summary>
		/// Splits on '\n' only and trims each piece, which also removes a '\r' left over from CRLF.
		/// It joins the pieces with a fixed separator, e.g. "a \r\n b" becomes "a", separator, "b".
		/// </summary>
		public static string ToSingleLine(string input)
		{
			var parts = input.Split('\n');

			StringBuilder sb = new StringBuilder();

			int i = 0;

			foreach (var part in parts)
			{
				if (i > 0)
				{
					sb.Append(Decrypt("\u000C", "³²\u0019¬A×nß\u0096,"));
				}

				sb.Append(part.Trim());

				i++;
			}

			return sb.ToString();
		}

		/// <summary>
		/// Blank or whitespace-only names return whenEmpty unchanged. Otherwise the name is cut to
		/// 150 characters and each character from the platform's invalid file-name set becomes '_'.
		/// </summary>
		public static string GetValidFileName(string name, string whenEmpty)
		{
			if (string.IsNullOrWhiteSpace(name))
			{
				return whenEmpty;
			}

			if (name.Length > 150)
			{
				name = name.Substring(0, 150);
			}

			var b = new StringBuilder(name);
			foreach (var invalidFileNameChar in System.IO.Path.GetInvalidFileNameChars())
			{
				b.Replace(invalidFileNameChar, '_');
			}

			return b.ToString();
		}

		/// <summary>
		/// Image extensions compared against lowercased Path.GetExtension output, which includes
		/// the leading dot.
		/// </summary>
		static readonly string[] extsImg = new[] {
			Decrypt("¬ùþð", ""),
			Decrypt("?\u007Fv@", "¡\u008Eñ®"),
			Decrypt("\u0086ÅÆÚ", "0Ý\n\u0090\u001D¼W"),
			Decrypt("Sîû÷þ", "\u008A øÙãöâù"),
			Decrypt("\u0007GR\\5", ""),
		};

		/// <summary>
		/// Entry names compared after lowercasing; a folder holding only these counts as empty for
		/// ContainsOnlySpecialFiles.
		/// </summary>
		static readonly string[] _specialFileNames = new[] { 
			Decrypt("²ÇÙîËË©¿±", ""), 
			Decrypt("ZYZ", "§Ó\u009Aë¦"), 
			Decrypt("éñèÉÝßÇ\u0090¬¢º", "ÌÝ°±Ã·"), 
		};

		/// <summary>
		/// Returns null both when the clipboard has no data of the type and when reading it throws;
		/// the exception is only logged.
		/// </summary>
		public static object TryGetClipboardObject(Xwt.TransferDataType _type)
		{
			object o1 = null;

			try
			{
				o1 = Clipboard.GetData(_type);
			}
			catch (Exception ex)
			{
				DesktopUtils.Logger.Error(WelreLio.Infrastructure.Logging.LogText.Format(string.Concat(Decrypt("Cuw~R]YXPe/2/\u0006\0\u001BV\nìâþü\u0080ÆÚÁÙ®º¥±±\u0081Í\u0080\u0094#xtlmOHB^b*<>.\u0007\u0003\u0012\u0008å¨ë÷éÅ\u008BÝßà³·¥¹Ã", "ì¼ìoEú\u0005W\u0089à'"), $"{_type}", Decrypt("óð", "dãÄ¼3\u0089^mÞX\u0013è"), $"{ex}"), System.Array.Empty<object>()), 458);
			}

			return o1;
		}

		/// <summary>
		/// Gives a hash that stays the same across runs, unlike the runtime's string hash. Two
		/// accumulators seeded with 5381 take even and odd characters respectively, each step being
		/// x*33 XOR character. Processing stops at the end or at a NUL character, and the result is
		/// even plus odd times 1566083941, wrapping on overflow. For "ab" the even one becomes
		/// 177573 XOR 97 and the odd one 177573 XOR 98.
		/// </summary>
		public static int GetDeterministicHashCode(this string _string)
		{
			int axis = 5381;
			int a = axis;
			for (int i = 0; i < _string.Length && _string[i] != 0; i += 2)
			{
				axis = ((axis << 5) + axis) ^ _string[i];

				// Stops before reading past the end on odd-length strings, and stops at an
				// embedded NUL in the odd position.
				if (i == _string.Length - 1 || _string[i + 1] == 0)
				{ // problem : the last character when zero will change the number of operations...
					break;
				}

				a = ((a << 5) + a) ^ _string[i + 1];
			}
			return axis + (a * 1566083941);
		}

		/// <summary>
		/// Checks the immediate entries only, files and folders alike. An empty directory returns
		/// true.
		/// </summary>
		public static bool ContainsOnlySpecialFiles(string dir)
		{
			var files1 = System.IO.Directory.EnumerateFileSystemEntries(dir);

			foreach (var name1 in files1)
			{
				var fileName = System.IO.Path.GetFileName(name1).ToLower();

				if (!_specialFileNames.Contains(fileName))
				{
					return false;
				}
			}

			return true;
		}

		public static bool IsImageFile(string path)
		{
			// Null or empty paths return false; the extension is lowercased before lookup, so
			// ".PNG" style names also match.
			return !string.IsNullOrEmpty(path) && DesktopUtils.extsImg.Contains(System.IO.Path.GetExtension(path).ToLower());
		}

		/// <summary>
		/// Takes a bare extension and prepends a fixed string before looking it up in the same list
		/// as IsImageFile.
		/// </summary>
		public static bool IsImageExtension(string path)
		{
			return extsImg.Contains(Decrypt("Z", "¬¨ô°") + path);
		}

		/// <summary>
		/// Paths with the loading prefix map to the loading icon. Others are resolved to a file in
		/// the local icon cache. A cached file that exists but cannot be loaded is deleted so it
		/// will be fetched again, and the default icon covers every remaining failure.
		/// </summary>
		internal static Xwt.Drawing.Image LoadImageIcon(string _path, int _sz)
		{
			Xwt.Drawing.Image img = null;

			if (_path.StartsWith(Decrypt("\u009C\u0099ikzz&", "Öt%\u0081(øð\u007FS=Á\u009F>"))) // these come from TreeDataNode icon of kind Loading
			{
				img = DesktopUtils.LoadEmbbedIcon(WelreLio.Common.IconRef.Loading, _sz);
			}
			else
			{
				var f1 = App.IconCache.GetLocalPath(WelreLio.Infrastructure.IconPaths.GetFileName(_path));

				if (System.IO.File.Exists(f1))
				{
					img = DesktopUtils.LoadEmbbedIcon(WelreLio.Common.IconRef.FromFiles(new string[] { f1 }), _sz);

					if (img == null)
					{
						System.IO.File.Delete(f1);
					}
				}

				if (img == null)
				{
					img = DesktopUtils.LoadEmbbedIcon(WelreLio.Common.IconRef.Default, _sz);
				}
			}

			return img;
		}

		/// <summary>
		/// Chooses by icon kind in order: image path, then computer icon for servers and computers
		/// in app-store builds, then the shared network-device image, then text. Anything still
		/// null is logged and gets the fallback icon.
		/// </summary>
		internal static Xwt.Drawing.Image TreeDataNodeIcon(WelreLio.Common.TreeDataNode _node, int _sz)
		{
			if (_node == null)
			{
				return null;
			}

			Xwt.Drawing.Image img = null;

			if (_node.IconKind == WelreLio.Common.Enums.IconKind.Image)
			{
				img = DesktopUtils.LoadImageIcon(_node.IconValue, _sz);
			}
			else if (WelreLio.Common.BuildInfo.IsAppStoreRelease
				&& (_node.IconKind == WelreLio.Common.Enums.IconKind.Server
				|| _node.IconKind == WelreLio.Common.Enums.IconKind.Computer))
			{
				img = DesktopUtils.LoadEmbbedIcon(WelreLio.Common.IconRef.Computer, _sz);
			}
			else if (_node.IconKind == WelreLio.Common.Enums.IconKind.NetworkDevice)
			{
				if (DesktopUtils._networkDeviceIcon == null)
				{
					DesktopUtils._networkDeviceIcon = App.Images.Load(Decrypt("\t\u000C\u000E0\u000Báîà»ØÆÙÚÌÐ¶ã\u009D¶\u0083\u008E\u0095\u0084ÐBhrzWED~]*\" t$\u001E\n\u0018\tªûüþ", "4ª\u008Cñ0nPû")).WithSize((double)_sz);
				}

				img = DesktopUtils._networkDeviceIcon;
			}
			else if (!string.IsNullOrEmpty(_node.IconText))
			{
				img = App.Images.LoadText(_node.IconText, _sz);
			}

			if (img == null) // fallback to something..
			{
				DesktopUtils.Logger.Warn(WelreLio.Infrastructure.Logging.LogText.Format(string.Concat(Decrypt("gJ)))u(\u000B\u000FQ\u001E\u001EêáöúÁÂ\u0090ÞÝª¢ó¼\u008E\u009AÏ\u0097\u0089qmprLMAB\u001D", "Úáù{õ"), $"{_node}"), System.Array.Empty<object>()), 425);

				img = DesktopUtils.LoadEmbbedIcon(WelreLio.Common.IconRef.Fallback, _sz);
			}

			return img;
		}

		/// <summary>
		/// Loads from the embedded resources of the ResourceAnchor assembly or from a file, then
		/// resizes to a _sz by _sz square. Any failure, including an unknown source, is logged and
		/// yields null.
		/// </summary>
		static Xwt.Drawing.Image LoadEmbbedIcon(WelreLio.Common.IconRef _icon, int _sz)
		{
			try
			{
				Xwt.Drawing.Image img = null;

				if (_icon.Source == WelreLio.Common.Enums.IconSource.Embedded)
				{
					img = App.Images.Load(typeof(WelreLio.Common.ResourceAnchor).Assembly,
						_icon.Name
					);
				}
				else if (_icon.Source == WelreLio.Common.Enums.IconSource.File)
				{
					img = App.Images.LoadFile(_icon.Name, -1, -1);
				}
				else
				{
					throw new Exception(Decrypt("{[T\"$54:\u0002M", "") + "Source" + Decrypt("è\u00A0¸ý", "") + "_icon");
				}

				if (img != null)
				{
					return img.WithSize(new Size(_sz, _sz));
				}
			}
			catch (Exception ex)
			{
				DesktopUtils.Logger.Error(WelreLio.Infrastructure.Logging.LogText.Format(Decrypt("ØÜÈ×É´®¡»ü\u0080\u008B\u0084\u009Fhs.|r\u0003mTLv+,3>XI", "ü\u00a030Ú¸£")
					+ _icon.Name + Decrypt("õñÃ", "ð½©"
					) + ex.Message, System.Array.Empty<object>()), 448);
			}
			return null;
		}

		/// <summary>
		/// Local-server links, and links whose server id is not found, keep the fixed default host;
		/// otherwise the host part of the server's URL is used.
		/// </summary>
		public static string GetServerHost(WelreLio.Model.BrainLink _link)
		{
			string host = Decrypt("\u0010ìéðô", "");
			Guid serverId = _link.Brain.Settings.ServerId;
			if (serverId != WelreLio.Model.Servers.KnownServers.Local)
			{
				WelreLio.Model.Servers.ServerInfo server = App.Servers.FindById(serverId);
				if (server != null)
				{
					// new Uri throws on a malformed server URL, and that exception reaches the
					// caller.
					host = new Uri(server.Url).Host;
				}
			}

			return host;
		}
	}
}
