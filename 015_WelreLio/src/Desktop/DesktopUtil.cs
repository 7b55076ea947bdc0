/*
 * Static helpers for the desktop client: manifest-resource lookup, a theme-aware image cache,
 * colour and rectangle conversions, link and file launching with error dialogs, crash handling,
 * self-cleaning timers, text and file-name helpers, icon loading with fallbacks, clipboard access
 * and a stable string hash. Crash handling first saves open work, writes a report file to the log
 * folder and hands the exception to the crash reporter, passing AskForCrashDetails and
 * EnsureMainWindowShown as callbacks. A local notice dialog is shown only if that hand-off throws.
 * The isReportingCrash flag is shared by both dialog paths so that only one crash dialog is open
 * at a time.
 */
using System;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using WelreLio.Common;
using WelreLio.Common.Logging;
using System.Reflection;
using WelreLio;
using WelreLio.Data;
using System.Threading.Tasks;
using SkiaSharp;
using Xwt.Drawing;
using Xwt;
using WelreLio.Graphics;
using WelreLio.Client;

namespace WelreLio.Desktop
{
	public static class DesktopUtil
	{
		/// <summary>
		/// Filled on the first HasResource call and never refreshed; null until then.
		/// </summary>
		static HashSet<string> resourceNames = null;
		/// <summary>
		/// Built once, at the size of the first GetAttachmentIcon call that needs it, and returned
		/// at that size afterwards.
		/// </summary>
		static Xwt.Drawing.Image fileIconPlaceholder;

		public static bool HasResource(string resourceName)
		{
			if (resourceNames == null)
			{
				// The set is built in one pass, so later lookups are exact, case-sensitive hash
				// matches rather than array scans.
				string[] names = Assembly.GetExecutingAssembly ().GetManifestResourceNames ();
				resourceNames = new HashSet<string> ();
				foreach (string name in names)
					resourceNames.Add (name);
			}
			return resourceNames.Contains (resourceName);
		}

		static string DecodeString(string text, string key)
		{
			// Only the first four characters of key are used; their sum becomes the char seed.
			// Each character is then XORed with (seed + i*7) % 255, so a seed of 400 gives mask
			// 145 at i = 0 and 152 at i = 1. Applying the same key twice restores the input.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i*7)%255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Keyed by resource name alone, so the image stored by the first GetImage call is returned
		/// later whatever adaptToTheme is or whether the theme has changed since.
		/// </summary>
		static System.Collections.Generic.Dictionary<string, Image> imageCache = new System.Collections.Generic.Dictionary<string, Xwt.Drawing.Image>();

		public static Image GetImage(string resourceName, bool adaptToTheme = true)
		{
			if (imageCache.ContainsKey(resourceName))
				return imageCache [resourceName];
			
			var rv = App.Images.LoadResource(resourceName);
			if (adaptToTheme) {
				if (App.MainWindow.IsDarkTheme() || App.ForceDarkTheme) {
					// The inverted copy replaces the loaded image, and the original is disposed,
					// so only the inverted image is cached and returned.
					var inverted = App.MainWindow.InvertImage(rv);
					rv.Dispose ();
					rv = inverted;
				}
			}
			imageCache.Add(resourceName, rv);
			return rv;
		}

		static readonly ILogger logger = LogManager.GetLogger(DecodeString("»\u009E\u0098G~rsO\u0006kSN/?=)N2\u001A\u001C\u0010êþøýì", "îÆKî\u008E5âwþI\u0087"));
		public static string UserName
		{
			get;
			set;
		}

		/// <summary>
		/// Color is a value type, so only the local copy changes; alpha is kept. Red 0.2 becomes
		/// 0.8.
		/// </summary>
		public static Xwt.Drawing.Color InvertColor(Xwt.Drawing.Color color)
		{
			color.Red = 1 - color.Red;
			color.Green = 1 - color.Green;
			color.Blue = 1 - color.Blue;

			return color;
		}

		public static Xwt.Drawing.Color ContrastingColor(Xwt.Drawing.Color background)
		{
			// A brightness of exactly 0.5 falls through to white.
			if (background.Brightness > 0.5f)
				return Xwt.Drawing.Colors.Black;
			return Xwt.Drawing.Colors.White;
		}

		/// <summary>
		/// Colours within 3/17 (about 0.18) of the background's end of the brightness range are
		/// replaced by ThemeColors.ContrastFallback. On a dark theme, brightness 0.1 is replaced
		/// and 0.3 is kept; on a light theme, 0.9 is replaced.
		/// </summary>
		public static Xwt.Drawing.Color AdjustForBackground(Xwt.Drawing.Color color)
		{
			if (App.MainWindow.IsDarkTheme() || App.ForceDarkTheme)
			{
				if (color.Brightness <= (1.0 / 17) * 3)
					return ThemeColors.ContrastFallback;
			}
			else
			{
				if (color.Brightness >= 1 - (1.0 / 17) * 3)
					return ThemeColors.ContrastFallback;
			}
			return color;
		}

		/// <summary>
		/// Set while a crash dialog from AskForCrashDetails or HandleCrashCore is open; a second
		/// request during that time gets no dialog.
		/// </summary>
		static bool isReportingCrash = false;
		/// <summary>
		/// Timers whose callback returned false; the cleanup timer disposes them and empties the
		/// list.
		/// </summary>
		static List<IDisposable> finishedTimers = new List<IDisposable>();
		/// <summary>
		/// Created by the first RunTimer call and kept running for the life of the process.
		/// </summary>
		static IDisposable timerCleanup = null;

		public static string[] GetMacAddresses()
		{
			NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();

			List<string> addresses = new List<string>();
			foreach (NetworkInterface tempIface in interfaces)
			{
				// Interfaces with an empty physical address are skipped, so the result holds only
				// interfaces that report one; if none do, an exception is thrown instead of
				// returning an empty array.
				var addrString = tempIface.GetPhysicalAddress().ToString();
				if (addrString.Length > 0)
					addresses.Add(addrString);
			}

			if (addresses.Count == 0)
				throw new System.Exception(DecodeString("", "\rªÀLQ\u0092¸vB½\\\u001BQÞ"));
			return addresses.ToArray();
		}

		public static void OpenLink(string url, bool launchExternally = true)
		{
			// Prefixes are tested in this order and the first match wins; only a URL matching none
			// of them can reach the external launcher.
			if (url.StartsWith(Brain.BrainLinkPrefix))
			{
				AppActions.OpenBrainLink(url);
				return;
			}
			if (url.StartsWith(Brain.OpenArgumentPrefix))
			{
				// The prefix is stripped and the remainder is passed as a single argument.
				AppActions.ProcessArguments(new string[]{ url.Substring(Brain.OpenArgumentPrefix.Length) });
				return;
			}
			if (url.StartsWith(WebLinks.SharePrefix))
			{
				AppActions.OpenSharedLink(url);
				return;
			}
			if (launchExternally)
				ReportLaunchResult(App.MainWindow.GetLauncherTypeForUrl(url));
		}

		public static void OpenFile(string path)
		{
			ExternalLauncherType launcherType;
			// Restricted files are matched case-insensitively by extension and are never handed to
			// the main window's launcher.
			if (path.EndsWith(FileTypes.RestrictedExtension, StringComparison.OrdinalIgnoreCase))
				launcherType = ExternalLauncherType.RestrictedFile;
			else 
				launcherType = App.MainWindow.GetLauncherTypeForFile(path);
			ReportLaunchResult(launcherType);
		}

		/// <summary>
		/// Each recognised failure kind shows one error dialog built from two localised strings;
		/// any other launcher type shows nothing.
		/// </summary>
		static void ReportLaunchResult(ExternalLauncherType launcherType)
		{
			if (launcherType == ExternalLauncherType.FileNotFound)
				App.Dialogs.ShowError(Strings.Get(DecodeString("ÇôëìÇÊÑ\u0095\u0083½¤¶½\u008D\u0081\u0096\u0094v'SvpKCGu1-!\u001B4\u0017\u0018\u001B\u0017çÁçùù", ""), 0, false), Strings.Get(DecodeString("", ""), 1, false));
			else if (launcherType == ExternalLauncherType.NoApplication)
				App.Dialogs.ShowError(Strings.Get(DecodeString("`QH1(72p$\u0018\u0007\u001BâàâóóÐ\u0085üÖ\u0081·¾¹µ\u0080\u008B\u0085\u0091oiOfoLIXYK#)", "\u009B%f\u0006¦"), 0, false), Strings.Get(DecodeString("", "¢¢HW^3#ð\u009A\u009D"), 1, false));
			else if(launcherType == ExternalLauncherType.AccessDenied)
				App.Dialogs.ShowError(Strings.Get(DecodeString("", "Fú·\u0094i±nÑa"), 0, false), Strings.Get(DecodeString("", ""), 1, false));
			else if (launcherType == ExternalLauncherType.RestrictedFile)
				App.Dialogs.ShowError(Strings.Get(DecodeString("¼\u009Dstory\rkEL^%%9>\u000C\u001D^2\u0010æþêêÕÍËðÔ¨®", "ÔM/\u00A0~U¿8×\u0085ðúvû"), 0, false), Strings.Get(DecodeString("\t.!*\u0001\0\u000B[=÷þðû÷ËÈÚÏì\u008C¾´¬\u009C\u009C\u0087\u009FfOy{{", ""), 1, false));
		}

		/// <summary>
		/// Blocks the calling thread until the dialog, run on the application thread, sets the
		/// TaskCompletionSource. The result holds whether to include contact info, the user's
		/// comments, and whether the chosen answer matched one particular localised button.
		/// </summary>
		static Tuple<bool, string, bool> AskForCrashDetails(Tuple<bool, Guid> request)
		{
			System.Threading.Tasks.TaskCompletionSource<Tuple<bool, string, bool>> completion = new System.Threading.Tasks.TaskCompletionSource<Tuple<bool, string, bool>>();
			Tuple<bool, string, bool> rv;
			if (isReportingCrash)
			{
				logger.Warn(LogText.Format(DecodeString("\u0013#<:\u000C\r\u001C\u0012\u001A¥éáèÎÚ\u008FÐØ¡¯°¸\u0083\u008CÎ\u0094\u0090vns}Y\u0007^PR'#??q", "^\u008Bgô²("), new string[]{}), 149);
				// While another crash dialog is open, this returns no contact info, empty comments
				// and false, without asking the user.
				rv = new Tuple<bool, string, bool> (false, "", false);
			}
			else
			{
				isReportingCrash = true;
				Xwt.Application.ExecuteOnApplicationThread(
					() =>
					{
						CrashReportDialog dialog = new CrashReportDialog(request.Item1, request.Item2);
						string answer = dialog.Run(AppActions.DialogParent);
						completion.SetResult (new Tuple<bool, string, bool> (dialog.IncludeContactInfo, dialog.Comments, answer == Strings.Get(DecodeString("", "óº9Ý¥Ïd\u009E\u008Dj\""), 0, false)));
					}, true);
				rv = completion.Task.Result;
				isReportingCrash = false;
			}
			return rv;
		}

		static void EnsureMainWindowShown()
		{
			if (!App.MainWindow.IsShown(false))
				App.ShowMainWindow(true, false, true, true, false);
		}

		/// <summary>
		/// If crash handling itself throws, the failure, the original message, the fatal flag and
		/// the original exception are written to the console and the log, and the secondary
		/// exception is rethrown unchanged.
		/// </summary>
		public static void HandleCrash(string message, Exception exception, bool isFatal)
		{
			try
			{
				HandleCrashCore(message, exception, isFatal);
			}
			catch (Exception crashException)
			{
				string text = crashException.GetType().FullName + DecodeString("", "\u001E$CÜåm^LÍÇI\u0093") + message + DecodeString("#6TW\u007FWK-. 40YJ", "µ¢gO\u000E\u009A¯t") + string.Format("{0}", isFatal) + DecodeString("×#EcqxOCUWb\u000C(4;\u0015\u0018\u001A\u0015ï²¯", "") + string.Format("{0}", exception);
				Console.WriteLine(text);
				logger.Error(LogText.Format(text, new string[]{ }), 190);
				throw;
			}
		}

		static void HandleCrashCore(string message, Exception exception, bool isFatal)
		{
			// Without app folders there is nowhere to write the report, so the original exception
			// is thrown; HandleCrash then logs it and rethrows.
			if (App.Folders == null)
				throw exception;
			try
			{
				// Saving happens before any reporting, and a failed save is only logged so that
				// the report is still produced.
				AppActions.SaveAll(false);
			}
			catch (Exception)
			{
				logger.Error(LogText.Format(DecodeString("ãÕ×Þ²½¹¸°Å\u009B\u009B\u0093nl0d\u007FSE]]a& \"8\u0017K\u0016\u000Còîàò¼ÇßÃÑÑ¡í±£\u0081\u008C\u0080\u0083\u0097ic4sCGT[W++iz\u001A\r\u0012", ""), new string[]{ }), 206);
			}
			string platformName = PlatformInfo.IsMac ? DecodeString("\"\u0015íîþïì", "©h\u0088Úq") : DecodeString("jovSp", "Z>Á¬7(µ\"Ë\u000C(k\u0003");
			StringBuilder report = new StringBuilder();
			// The report header holds the entry assembly's version, the platform name and the
			// current UserName, followed by a UTC timestamp, the message with the fatal flag, and
			// the exception text.
			report.Append(DecodeString("BuAi@X))n", "\u001CM³ø\u0083À&") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + DecodeString("\u008F", "\u0007\u0012Z<") + platformName + DecodeString("øòÆ", "\u0092ë\u0016Ddp½V;\t=>") + UserName + Environment.NewLine);
			report.Append(DateTime.UtcNow.ToString(DecodeString("", "Õ*JAÇï\u0080\u000EÉ")) + Environment.NewLine);
			report.Append(DecodeString("", "") + message + DecodeString("", "\nÎÄ\u00199\u0099i%O~¢Êq") + isFatal.ToString() + Environment.NewLine);
			report.Append (exception?.ToString () + Environment.NewLine);
			string logFolder = App.Folders.GetLogFolder ();
			System.IO.Directory.CreateDirectory(logFolder);
			// The file name comes from a format string applied to the current UTC time.
			string logFilePath = System.IO.Path.Combine(logFolder, string.Format(DecodeString("x69=+2\u0002\u001E\u001A\u000E÷Õê¨¥ßÔÍÂï\u0084\u009Dúº\u0081³»²/d}:mVQ\u001DV./", "á\u0005\u008BÊ÷æã¤Ý¶P\u009Cñ"), DateTime.UtcNow));
			// Type-load failures keep their real causes in LoaderExceptions, so each one's message
			// is added to the report.
			if (exception is ReflectionTypeLoadException) {
				var loaderExceptions = ((ReflectionTypeLoadException)exception).LoaderExceptions;
				report.Append (Environment.NewLine + DecodeString("\u00140\u0007\t\u0011\tÇñóòîÑÅÜÔ²ò", "") + Environment.NewLine);
				foreach (var loaderException in loaderExceptions)
					report.Append (loaderException.Message + Environment.NewLine);
			}
			System.IO.File.WriteAllText(logFilePath, report.ToString());
			logger.Error(LogText.Format(DecodeString("ùÐ(\u0003:=\u0014\u000F\u0006\u0019\u0010kbo\u00033\u000C\n\u001C\u001DìâêµùÛÉÔÈË¯¢ºûÈÃÚÝÔ,\u0007", "^ðÀã©\u001D") + report.ToString() + DecodeString("OD½º³¨¡\u009E\u0097\u008C\u0085\u0082ûðéæßÔÍÊÃ;0)&\u001F\u0014\r\n\u0003xqYP", "®*¸àW"), new string[]{ }), 231);

			try
			{
				// On success this returns at once, and the local notice dialog below is skipped.
				// Any exception here, including Trim on a null UserName, falls through to that
				// dialog.
				App.CrashReporter.Report(exception, PlatformInfo.IsMac ? Enums.ClientPlatform.Mac : Enums.ClientPlatform.Windows, UserName.Trim(), App.ClientId, message, isFatal, AskForCrashDetails, EnsureMainWindowShown);
				return;
			}
			catch (Exception reportException)
			{
 				logger.Error(LogText.Format(DecodeString("\\XDKEH*%?x+\u000E\u001F\u001B\u000Cì©çÿ÷ÉÉ\u0093Ûµ¼ª»\u00AD\u0090\u0082\u009C\u009E!|`6zE_Z\\2h=02\u0007J\u0014\n\réÿ´éÇÙßÅÊÿì", "ákl_.È¿²\u0018") + string.Format("{0}", reportException), new string[]{ }), 240);
			}
			if (isReportingCrash)
				logger.Warn(LogText.Format(DecodeString("¬o`nxyHNV\u0019%5<:.C\u000C\u0014\u001D\u001Bäì÷ð\u0082ÈÜÅÛ¤¨ªú\u0091\u008D\u0081\u0092\u0094kk=", "ULîi°FA\u0087Úp¥"), new string[]{ }), 244);
			else
			{
				isReportingCrash = true;
				Xwt.Application.ExecuteOnApplicationThread(
					() =>
					{
						string answer = new CrashNoticeDialog(isFatal, logFilePath).Run(AppActions.DialogParent);
						// The main window is shown after a fatal crash, or when the answer matches
						// one particular localised button.
						if (isFatal || answer == Strings.Get(DecodeString("", ""), 0, false))
						{
							if (!App.MainWindow.IsShown(false))
								App.ShowMainWindow(true, false, true, true, false);
						}
					}, true);
				isReportingCrash = false;
			}
		}

		public static Xwt.Drawing.Color ToXwtColor(this BrainColor color)
		{
			return Xwt.Drawing.Color.FromInt (color.ToArgb ());
		}

		public static SkiaSharp.SKColor ToSKColor(this BrainColor color)
		{
			// The signed ARGB int is reinterpreted as uint, so the bits are kept unchanged.
			return new SKColor ((uint)color.ToArgb ());
		}

		public static BrainColor ToBrainColor(this Xwt.Drawing.Color color)
		{
			// Channels are scaled from 0–1 to 0–255 and truncated, so 0.5 becomes 127, not 128.
			return BrainColor.FromArgb((int)(color.Alpha*255), (int)(color.Red*255), (int)(color.Green*255), (int)(color.Blue*255));
		}

		public static CoreFx.System.Drawing.RectangleF ToRectangleF(this Xwt.Rectangle rectangle)
		{
			// The double coordinates are narrowed to float.
			return new CoreFx.System.Drawing.RectangleF((float)rectangle.X, (float)rectangle.Y, (float)rectangle.Width, (float)rectangle.Height);
		}

		public static Xwt.Rectangle ToXwtRectangle(this CoreFx.System.Drawing.RectangleF rectangle)
		{
			return new Xwt.Rectangle(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
		}

		public static void RunTimer(int milliseconds, Func<bool> callback)
		{
			RunTimer(TimeSpan.FromMilliseconds(milliseconds), callback);
		}

		/// <summary>
		/// The timer repeats for as long as callback returns true. Once it returns false, the timer
		/// is queued and disposed by the shared cleanup timer within about five seconds.
		/// </summary>
		public static void RunTimer(TimeSpan interval, Func<bool> callback)
		{
			IDisposable timer = null;
			timer = Application.TimeoutInvoke(interval, ()=>{
				var rv = callback();
				if (!rv)
					finishedTimers.Add(timer);
				return rv;
			});
			if (timerCleanup == null)
			{
				timerCleanup = Application.TimeoutInvoke(TimeSpan.FromMilliseconds(5000), () =>
				{
					if (finishedTimers.Count > 0)
					{
						foreach (var finishedTimer in finishedTimers)
							finishedTimer.Dispose();
						finishedTimers.Clear();
					}
					return true;
				});
			}
		}

		/// <summary>
		/// Each call adds another Changed handler. Setting Text raises Changed again, but the text
		/// is then within maxLength, so nothing loops.
		/// </summary>
		public static void LimitLength(this Xwt.TextEntry entry, int maxLength)
		{
			entry.Changed += (sender, args) =>
			{
				if (entry.Text.Length > maxLength)
				{
					entry.Text = entry.Text.Substring(0, maxLength);
					entry.CursorPosition = maxLength;
				}
			};
		}

		public static string JoinTrimmedLines(string text)
		{
			// Trimming each piece also removes a trailing '\r' from CRLF text; an empty input
			// yields an empty result.
			string[] lines = text.Split('\n');
			StringBuilder builder = new StringBuilder();
			int count = 0;
			foreach (string line in lines)
			{
				if (count > 0)
					builder.Append(DecodeString("\0", "{\u008EÅPï¿"));
				builder.Append(line.Trim());
				count++;
			}
			return builder.ToString();
		}

		public static string ToSafeFileName(string name, string defaultName)
		{
			if (string.IsNullOrWhiteSpace(name))
				return defaultName;

			// Truncating before replacing keeps the result at 150 characters or fewer. Each
			// invalid character then becomes '_', so "a/b" gives "a_b".
			if (name.Length > 150)
			{
				name = name.Substring(0, 150);
			}
			StringBuilder builder = new StringBuilder(name);
			foreach (var invalidChar in System.IO.Path.GetInvalidFileNameChars())
				builder.Replace(invalidChar, '_');
			return builder.ToString();
		}

		public static bool IsImageFile(string path)
		{
			// GetExtension keeps its leading dot and is lower-cased before the lookup, so
			// "Photo.PNG" and "photo.png" get the same answer.
			return !string.IsNullOrEmpty(path) && imageExtensions.Contains(System.IO.Path.GetExtension(path).ToLower());
		}

		public static bool IsImageExtension(string extension)
		{
			// The extension is prefixed with a fixed string and is not lower-cased before the
			// lookup.
			return imageExtensions.Contains (DecodeString("ö", "½\u009DX%EÒã\u0095ãµIÆH") + extension);
		}

		internal static Xwt.Drawing.Image GetFileIcon(string fileName, int size)
		{
			Image rv = null;
			if (fileName.StartsWith(DecodeString("©ª»µ\u0094\u0088Ô", "s)\u000B\u001D")))
			{ 
				rv = LoadIconImage(IconInfo.Link, size);
			}  
			else
			{
				// The icon cache gives one icon path per extension. A cached file that fails to
				// load is deleted, and the generic file icon is used instead.
				var file = App.IconCache.GetIconPath(FileNames.GetExtension(fileName));
				if (System.IO.File.Exists (file)) {
					rv = LoadIconImage (IconInfo.FromFiles (new string[] { file }), size);
					if (rv == null)
						System.IO.File.Delete (file);
				}
				if (rv == null)
					rv = LoadIconImage(IconInfo.GenericFile, size);
			}
			return rv;
		}

		internal static Xwt.Drawing.Image GetAttachmentIcon(Attachment attachment, int size)
		{
			if (attachment == null)
				return null;
			Xwt.Drawing.Image rv = null;
			// Embedded attachments use the file-name icon. Other locations use the Mac
			// external-file icon, the shared placeholder, or the icon of FullPath, in that order.
			if (attachment.Location == Enums.LocationType.Embedded)
			{
				rv = GetFileIcon(attachment.FileName, size);
			}
			else
			{
				if (PlatformInfo.IsMac && (attachment.Location == Enums.LocationType.UserFolder || attachment.Location == Enums.LocationType.Url))
				{
					rv = LoadIconImage(IconInfo.ExternalFile, size);
				}
				else if (attachment.Location == Enums.LocationType.Icon)
				{
					if (fileIconPlaceholder == null) {
						fileIconPlaceholder = App.Images.LoadResource(DecodeString("ÝøòÜ×ÍÚÔï\u008Cª¥¶\u0090\u0084\u0082×HenqxW\u0005v\\&&;9(*\t\u001E\u0016\u000C¨ÈâþÌÝ\u009EÇÐ¢", "")).WithSize(size);
					}
					rv = fileIconPlaceholder;
				}  
				else if (!string.IsNullOrEmpty(attachment.FullPath))
					rv = App.Images.LoadFileIcon(attachment.FullPath, size);
			}
			// Every path that produced no image ends here, so a non-null attachment always gets at
			// least the Missing icon, provided that icon loads.
			if (rv == null)
			{
 				logger.Warn(LogText.Format(DecodeString("xGR,.p#6\0L\u0015\u001Bíäí÷þÏ\u008BÛÚ¯©î³³\u0091Ê\u0090\u008Ctfm}qFDE\u0018", "") + string.Format("{0}", attachment), new string[]{ }), 413);
				rv = LoadIconImage(IconInfo.Missing, size);
			}
			return rv;
		}

		/// <summary>
		/// Returns null on any failure, including an unknown icon source, which throws and is
		/// logged in the catch below. Successful loads are resized to a size × size square.
		/// </summary>
		static Image LoadIconImage(IconInfo icon, int size)
		{
			try
			{
				Xwt.Drawing.Image rv = null;
				if (icon.Source == Enums.IconSource.Embedded)
					rv = App.Images.LoadResource(typeof(ResourceAnchor).Assembly, icon.ResourceName);
				else if (icon.Source == Enums.IconSource.Icon)
					rv = App.Images.LoadIcon(icon.ResourceName, -1, -1);
				else
					throw new System.Exception(DecodeString("sC\\Z,-<2:E", "ìû\\à¤³\\s\u0089(") + nameof(icon.Source) + DecodeString("x0\u0008M", "\\yH:\u0010@AÃ`vT;") + nameof(icon));
				if (rv != null)
					return rv.WithSize(new Xwt.Size(size, size));
			}
			catch (Exception iconException)
			{
				logger.Error(LogText.Format(DecodeString("°\u0084gnbmIH@\u0015_\"?60+F\u0004\u001A[ÅìäÞóÄËÖ\u0080á", ".´a±\u0012&\u0091ñ") + icon.ResourceName + DecodeString("", "") + iconException.Message, new string[]{ }), 436);
			}
			return null;
		}

		/// <summary>
		/// Returns null when the clipboard read throws, after logging the data type and the
		/// exception.
		/// </summary>
		public static object GetClipboardData(Xwt.TransferDataType dataType)
		{
			object result = null;
			try
			{
 				var data = Clipboard.GetData(dataType);
 				result = data;
			}
			catch (Exception clipboardException)
			{
 				logger.Error(LogText.Format(DecodeString("ðÄ\u00A0¯¡¬¶\u0089\u0083Ô\u0098b\u007Fvpk\u0006Z\\R.,p6*\u0011\t\u001E\nõááñ½ÐÄ\u0092Ë¥³¼¼¹\u0095\u008FÑ\u009Bln~wsBXU\u0018['95{\r\u000FP\u0003\u0007õé³", "Ò\r\u0082S\u0087>¼3q7Â") + string.Format("{0}", dataType) + DecodeString("\u0007d", "") + string.Format("{0}", clipboardException), new string[]{ }), 446);
			}
			return result;
		}
		/// <summary>
		/// Produces the same value for the same text in every process, unlike string.GetHashCode.
		/// Characters at even indices feed hash1 and odd ones feed hash2, stopping at the first
		/// '\0'. For "a", hash1 = 5381*33 ^ 97 = 177604 and hash2 stays 5381; the final sum wraps
		/// in unchecked int arithmetic.
		/// </summary>
		public static int GetStableHashCode(this string text) {
			int hash1 = 5381;
			int hash2 = hash1;
			for (int i = 0; i < text.Length && text[i] != '\0'; i += 2) {
				hash1 = ((hash1 << 5) + hash1) ^ text[i];

				if ((i == text.Length - 1) || text[i + 1] == '\0') break;

				hash2 = ((hash2 << 5) + hash2) ^ text[i + 1];
			}
			return hash1 + hash2 * 1566083941;
		}
		static readonly string[] imageExtensions = new string[] {
			DecodeString("ÿ¨±\u0081", "\u008A&>âr\u001FT"), DecodeString("\u0013#\"4", ""), DecodeString("B\u0019\næ", ""),  DecodeString("_\u0012\u000Fãê", ""),  DecodeString("\u0098Ê¡©¢", "") };
		static readonly string[] ignorableFileNames = new string[] {
			DecodeString("", ""), DecodeString("", "üù^ý\r6\"\u0085$4"), DecodeString("\u001BãþÿïÍÙ\u009EÞÐ¬", "\nWÌQ?¡§E0==x\u008A$\u0089") };

		/// <summary>
		/// Folders and files both count as entries. An empty folder returns true, and names are
		/// lower-cased before matching the list.
		/// </summary>
		public static bool ContainsOnlyIgnorableFiles(string folder)
		{
			foreach (var entry in System.IO.Directory.EnumerateFileSystemEntries(folder))
			{
				var entryName = System.IO.Path.GetFileName(entry).ToLower();
				if (!ignorableFileNames.Contains(entryName))
					return false;
			}
			return true;
		}
		public static string GetServerHost(Brain brain) {
		
 			// The fixed default is kept unless the brain names a server that the server manager
 			// knows, in which case the host is taken from that server's URL.
 			var host = DecodeString("g}zAK", "¬à,QäwB");

 			var serverId = brain.Settings.Sync.ServerId;
 			if (serverId != Servers.ServerIds.None)
 			{
 				var server = App.ServerManager.FindServer(serverId);
 				if (server != null)
 					host = new Uri (server.Url).Host;
 			}
 			return host;
		}
	}
}
