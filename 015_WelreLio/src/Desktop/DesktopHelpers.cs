/*
 * Static helpers for the desktop front end: loading and caching embedded images with dark-theme
 * inversion, fitting colors to the active theme, routing URLs and files to in-app handlers or the
 * platform, building icons, and handling crashes. For a crash, HandleCrash calls ReportCrash.
 * ReportCrash writes a log file and then hands the exception to App.CrashReporter, along with
 * AskCrashReportDetails and QuitUnlessDebugging as callbacks. The isShowingCrashDialog flag is
 * shared by these methods and keeps a second crash dialog from opening while one is up. Timers
 * started through StartTimer put their handles in a shared list when they end, and a single
 * cleanup timer disposes that list every five seconds. Most literal text passes through Unscramble
 * before it is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Types;
using WelreLio.Graphics;
using WelreLio.Model;
using WelreLio.Model.Servers;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;


namespace WelreLio.Desktop
{
    public static class DesktopHelpers
		{
			/// <summary>
			/// Built on the first HasResource call from the executing assembly's manifest and then
			/// kept for the life of the process.
			/// </summary>
			private static HashSet<string> resourceNames;

			/// <summary>
			/// Loaded at the size given on the first GoldenDot request; later requests with another
			/// size get this same image.
			/// </summary>
			private static Image goldenDotImage;

			/// <summary>
			/// Building the set once means each later lookup is a hash check instead of a fresh
			/// manifest scan.
			/// </summary>
			public static bool HasResource(string resourceName) {
				if (resourceNames == null) {
					string[] names = Assembly.GetExecutingAssembly().GetManifestResourceNames();
					resourceNames = new HashSet<string>();
					foreach (string name in names) {
						resourceNames.Add(name);
					}
				}
				return resourceNames.Contains(resourceName);
			}

			public static Image GetImage(string resourceName, bool invertInDarkMode = true) {
				// Keyed by resource name alone, so the invertInDarkMode choice and theme of the
				// first call fix the image that every later caller gets.
				if (imageCache.ContainsKey(resourceName)) {
					return imageCache[resourceName];
				}
	
				Image image = App.ImageLoader.LoadResource(resourceName);

				if (invertInDarkMode)
				{
					if (App.Platform.IsDarkMode() || App.UseDarkTheme)
					{
						// We need to invert colors //
						Image invertedImage = App.Platform.InvertImage(image);

						// Image need to be disposed only after invert //
						image.Dispose();
						image = invertedImage;
					}
				}
				
				imageCache.Add(resourceName, image);

				return image;
			}

			/// <summary>
			/// Channels are in the range 0 to 1 and alpha is left as it is; for example, (0.2, 0.6,
			/// 1.0) becomes (0.8, 0.4, 0.0).
			/// </summary>
			public static Color InvertColor(Color color)
			{
				color.Red = 1 - color.Red;
				color.Green = 1 - color.Green;
				color.Blue = 1 - color.Blue;
				return color;
			}

			public static Color GetContrastColor(Color color)
			{
				// Brightness above 0.5 gives black and anything else gives white, so exactly 0.5
				// gives white.
				if (color.Brightness > 0.5) return Colors.Black;
				else return Colors.White;
			}
			
			public static Color AdjustForTheme(Color color)
			{
				// In dark mode, a color at or below the lower brightness threshold is replaced by
				// ThemeColors.Fallback; in light mode the test is at or above the upper threshold.
				// Example: brightness 0.1 in dark mode returns Fallback, while 0.5 in either mode
				// returns the input.
				if (App.Platform.IsDarkMode() || App.UseDarkTheme)
				{
					if (color.Brightness <= 0.17647058823529416)
					{
						return ThemeColors.Fallback;
					}
				
				}
				else
				{
					if (color.Brightness >= 0.8235294117647058)
					{
						return ThemeColors.Fallback;
					}
				}

				return color;
			}

			/// <summary>
			/// PhysicalAddress.ToString gives hex digits with no separators; interfaces whose
			/// address string is empty are skipped.
			/// </summary>
			public static string[] GetMacAddresses() {
				NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
				List<string> addresses = new List<string>();
				foreach (NetworkInterface networkInterface in adapters)
				{
					string address = networkInterface.GetPhysicalAddress().ToString();
					if (address.Length > 0)
						addresses.Add(address);
				}
				// Throwing here means a caller never receives an empty array.
				if (addresses.Count == 0)
					throw new Exception(Unscramble("\u0007)&:8\0K\u0006\u0016\u00A0àëá¼îëò\u0098Þ¢©¦¾\u0091\u009AÞ", "ìö\u0087Õ\u000EE××]76"));
				return addresses.ToArray();
			}


			/// <summary>
			/// URLs with the app's own prefixes go to the matching MainController handler; for the
			/// open prefix, the prefix is removed and the rest is passed as a single file argument.
			/// </summary>
			public static void OpenUrl(string url, bool showErrors = true) {
				if (url.StartsWith(Brain.LinkPrefix)) {
					MainController.OpenBrainLink(url);
					return;
				}
				if (url.StartsWith(Brain.OpenPrefix)) {
					MainController.OpenFilesFromArguments(new string[] { url.Substring(Brain.OpenPrefix.Length) });
					return;
				}
				if (url.StartsWith(UrlSchemes.BelleRen)) {
					MainController.OpenBelleRen(url);
					return;
				}

				// Other URLs reach App.Platform.OpenUrl only inside this branch, so with
				// showErrors false such a URL is not opened at all.
				if (showErrors)
				{
					ShowOpenError(App.Platform.OpenUrl(url));
				}
			}

			public static void OpenFile(string path) {
				OpenResult result;
				// Paths ending in the executable extension, matched case-insensitively, are
				// refused before the platform is asked, and the refusal is reported like any other
				// open failure.
				if (path.EndsWith(FileExtensions.Executable, StringComparison.OrdinalIgnoreCase)) {
					result = OpenResult.BlockedExtension;
				}
				else {
					result = App.Platform.OpenFile(path);
				}

				ShowOpenError(result);
			}

			/// <summary>
			/// Each handled failure shows a warning built from two localized texts, with GetText
			/// index 0 and index 1; any other result, including success, shows nothing.
			/// </summary>
			private static void ShowOpenError(OpenResult result)
			{

				if (result == OpenResult.NoHandler)
				{
					App.Dialogs.ShowWarning(Localization.GetText(Unscramble("󊈑񉈑򈈑򇈑򆈙򅈁򈈇񉈉񈈉姈姈姈姈姈妈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈婈", "\u009DI$Ä@ª\n½ü·\u0012\u0018¬"), 0, false), Localization.GetText(Unscramble("󄈙񃈑򂈑򄈊򁈚򆈗򇈑囈垈垈埈埈墈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈埈埈垈垈垈垈垈垈垈垈垈垈垈垈埈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈埈埈囈垈垈垈垈垈垈垈垈垈埈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈埈埈囈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈埈墈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈埈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈婈姈姈姈", "\u0018yt|7ÜO\\\u009A¯ä"), 1, false));
				}
				else if (result == OpenResult.AccessDenied)
				{
					App.Dialogs.ShowWarning(Localization.GetText(Unscramble("󋈎򈈎򅈎򄈎򃈖򆈄򅈍򈈏姈姈姈姈姈埈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈婈", "\u0018¦\u009E}É"), 0, false), Localization.GetText(Unscramble("ÇôëìÇÊÑ\u0095\u0083½¤¶½\u008D\u0081\u0096\u0094v'^x_U\\_S\");?2\n*\u0001\nïäçôèÆÎ", "Kôfã\u0088¹\u008B·¶Þa"), 1, false));
				}
				else if (result == OpenResult.NotFound)
				{
					App.Dialogs.ShowWarning(Localization.GetText(Unscramble("`QH1(72p$\u0018\u0007\u001BâàâóóÐ\u0085ç×«©¡¢²¦\u0098\u0083\u0097rH~prJDV", "æï\u0080ÕÂº\u0094v`õÊv"), 0, false), Localization.GetText(Unscramble("󋈨򉈮򄈍񃈌󊈜񃈌夈姈姈姈姈姈姈姈女姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈婈", ""), 1, false));
				}
				else if (result == OpenResult.BlockedExtension)
				{
					App.Dialogs.ShowWarning(Localization.GetText(Unscramble("úÛ¶¿²½\u0084Æ®\u0082\u0089do{wDF[\u0018x*(  \u0010\u0013\u000B\u0011:êæô", "á(òºM\u007F"), 0, false), Localization.GetText(Unscramble("°`\u007F`{FM\u0001wI0*11\r\u0002\0\u0001RÆäòêæÖÙÑß\u0084\u00A0¼²", ""), 1, false));
				}
			}

			/// <summary>
			/// Assigned elsewhere; ReportCrash appends it to the report header and passes it,
			/// trimmed, to the crash reporter.
			/// </summary>
			public static string SessionInfo { get; set; }

			private static void ReportCrash(string source, Exception exception, bool isTerminating) {
				// With no storage there is no logs folder to write to, so the exception is thrown
				// back to HandleCrash.
				if (App.Storage == null) {
					throw exception;
				}
	
				// A failure in CloseAll is only logged, so the report is still written.
				try {
					MainController.CloseAll(false);
				} catch (Exception) {
					Log.Error(LogFormat.Format(Unscramble("ÓåÇÎÂÍ©¨\u00A0õ«\u008B\u0083\u009D\u009D tocuMM\u0011VP2('{\u0006\u001C\u0002\u001E\u0010â¬÷ïÓÁÁÑ\u009D¡³±¼\u0090\u0093\u0087\u009A\u0092$cswDKG[[yj*=\"", ""), new object[] { }), 196);
				}
	
				string buildLabel = BuildInfo.IsBeta ? Unscramble("󋈝򃈇򅈟򅈌񄈅", "JÍ\rÁw¶NF") : Unscramble("¹º\u0081¦£", "");
				StringBuilder report = new StringBuilder();
				// The header line holds the entry assembly version (empty when Version is null),
				// the build label and SessionInfo.
				report.Append(Unscramble("£\u0096cOfzKG\u0010", "G\u0099¦pÙ") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + Unscramble("\u0081", "B3\u0082©{²") + buildLabel + Unscramble("º\u008C\u0088", "") + SessionInfo + Environment.NewLine);
				// The second line holds the current UTC time.
				report.Append(
				DateTime.UtcNow.ToString(Unscramble("", "")) + Environment.NewLine);
				report.Append(Unscramble("[iKNYY\u0004e", "\u0004~Ú¶\u008AE") + source + Unscramble("", "\u00A0PWgÀ?") + isTerminating.ToString() + Environment.NewLine);
				report.Append(exception + Environment.NewLine);
	
				// CreateDirectory does nothing when the folder already exists.
				string logFolder = App.Storage.GetLogsFolder();
				System.IO.Directory.CreateDirectory(logFolder);
				string logPath = System.IO.Path.Combine(logFolder, string.Format(Unscramble("$\u001A\u001D\u0019\u000FÖîâöÒÓñÎ\u008Cù³¨¡¦Ë\u00A0¹ÖgnNPW\u000B@Y\u00161:-y2\n\u000B", "2%N»-ÃçÇM\u001F;"), DateTime.UtcNow));
				// For type-load failures, the message of each entry in LoaderExceptions is
				// appended after the exception text.
				if (exception is ReflectionTypeLoadException) {
					Exception[] loaderExceptions = (exception as ReflectionTypeLoadException).LoaderExceptions;
					report.Append(Environment.NewLine + Unscramble("󄈐񅈈񈈖񌈗񆈍񄈍񃈁񆈁򂈍򈈉򃈉񆈎夈姈姈姈姈埈埈埈埈埈埈埈埈埈埈埈埈埈埈埈埈姈姈姈姈姈女女女姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈姈妈姈姈姈妈妈婈姈姈婈姈婈妈姈姈女婈婈姈姈婈婈娈姈姈妈妈婈女婈婈姈姈婈婈婈婈婈婈", "¾);²Ä\t3") + Environment.NewLine);
					foreach (Exception loaderException in loaderExceptions) {
						report.Append(loaderException.Message + Environment.NewLine);
					}
				}
				// The report is written to disk and to the log before the reporter runs, so a copy
				// exists even if reporting fails.
				System.IO.File.WriteAllText(logPath, report.ToString());
				Log.Error(LogFormat.Format(Unscramble("󆈮񏈌񉈇񒈈򏈯쬈夈姈姈姈姈婈婈婈婈婈婈", "\u0006{UÂ\u0004\u000B") + report.ToString() + 
					Unscramble("\u0012\u000B\0yvod]ZSHA¾·¬¥¢\u009B\u0090\u0089\u0086ÿôíêãØÑÎÇ?4\u001A\u001D", "×µöª\u001AÄÕoK©\u000C<²"), new object[] { }), 221);

				try {
					// The reporter is handed both callbacks: AskCrashReportDetails for the user's
					// choices and QuitUnlessDebugging for shutdown.
					App.CrashReporter
						.Report(exception, BuildInfo.IsBeta ? CrashKind.Beta : CrashKind.Release,
							SessionInfo.Trim(), App.ClientInfo,
							source, isTerminating, AskCrashReportDetails, QuitUnlessDebugging);
				} catch (Exception reportException) {
					Log.Error(LogFormat.Format(Unscramble("NjzEWZ\\S-j%0-\t\u001A\u001A[õáùûû\u0085ÍÇÎ¤¥¿¢´\u008A\u008CÒ\u008Dn(hwiLN@\u00163\" 1|\u0006\u0018\u0003\u0017\r¦ÿñëÍÛÄ\u008D\u009E", "Í+ ñ´") + string.Format("{0}", reportException), new object[] { }), 230);

					// When a crash dialog is already open, only a warning is logged, so dialogs
					// never stack.
					if (isShowingCrashDialog)
					{
						Log.Warn(LogFormat.Format(Unscramble("2\0\u001D\u001Díîýýû\u0086ÈÆÉ\u00AD»ð±»\u0080\u0088\u0091\u009Bab0vrWIR^8h?33\0\u0002\u001C\u001E®", "¤\u0090?òÛ\u009Bh"), new object[] { }), 234);
						return;
					}

					// The flag is set before the dialog is dispatched and cleared once
					// ExecuteOnApplicationThread returns.
					isShowingCrashDialog = true;
					Application.ExecuteOnApplicationThread(() =>
					{
						// The notice dialog receives the log path. The app quits when the crash is
						// terminating or the result matches the localized text, but not while
						// IsRunningInIde reports true.
						string dialogResult = new CrashNoticeDialog(isTerminating, logPath).Run(MainController.MainWindow);

						if (isTerminating || dialogResult == Localization.GetText(Unscramble("²\u008Ctbf5pLCC_78", ""), 0, false))
						{
							if (!App.Platform.IsRunningInIde(false))
							{
								App.Quit(true, false, true, true, false);
							}
						}
					}, true);

					isShowingCrashDialog = false;
				}
			}

			private static void QuitUnlessDebugging()
			{
				//*** hacky*** For visual studio//
				if (!App.Platform.IsRunningInIde(false))
				{
					App.Quit(true, false, true, true, false);
				}
			}

			/// <summary>
			/// Runs CrashReportDialog on the application thread and blocks the caller until the
			/// dialog completes the TaskCompletionSource. The answer is (send report, user comment,
			/// whether the dialog result matched the localized text). Details Item1 and Item2 are
			/// passed straight to the dialog.
			/// </summary>
			private static Tuple<bool, string, bool> AskCrashReportDetails(Tuple<bool, Guid> details)
			{
				var completion = new TaskCompletionSource<Tuple<bool, string, bool>>();
				// When a dialog is already showing, returns (false, "", false) without asking.
				if (isShowingCrashDialog)
				{
					Log.Warn(LogFormat.Format(Unscramble("󊈰񉈓񀈈񈈐񏈑񌈑姈夈姈姈姈姈埈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈垈埈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈女姈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈婈女姈夈赈", "06|m<qÒ"), new object[] { }), 139);
					return new Tuple<bool, string, bool>(false, "", false);
				}

				isShowingCrashDialog = true;
				Application.ExecuteOnApplicationThread(() =>
				{
					CrashReportDialog dialog = new CrashReportDialog(details.Item1, details.Item2);
					string dialogResult = dialog.Run(MainController.MainWindow);
					completion.SetResult(new Tuple<bool, string, bool>(dialog.SendReport, dialog.UserComment,
					dialogResult == Localization.GetText(Unscramble("󒈤", " \u0086\u001BÚ"), 0, false)));
				}, true);
				// Task.Result waits for SetResult inside the dispatched lambda, and the flag is
				// cleared only after the answer arrives.
				var answer = completion.Task.Result;
				isShowingCrashDialog = false;
				return answer;

			}


			/// <summary>
			/// Entry point for crash handling. Any exception from ReportCrash, including its
			/// rethrow when storage is missing, is written to the console and the log with the
			/// source, the terminating flag and the original exception. It is then rethrown with a
			/// bare throw, so its stack trace is kept.
			/// </summary>
			public static void HandleCrash(string source, Exception exception, bool isTerminating) {
				try {
					ReportCrash(source, exception, isTerminating);
				} catch (Exception reportException) {
					string message = reportException.GetType().FullName + 
						Unscramble("忮躮牯㌲爾瑮Ŏ", ">¿}Ñ_\u0015ÔV") + source
						+ Unscramble("¶\u0081áÜâØ¶¦»·\u0081\u008BÔÕ", ":_õ\u000B±C\u0098")
						+ string.Format("{0}", isTerminating) + Unscramble("󈈎񀈋񐈌񉈀񉈈񆈚񅈕񄈎儈", "ç·]\u001C!") + string.Format("{0}", exception);
					Console.WriteLine(message);
					Log.Error(LogFormat.Format(message, new object[] { }), 180);

					throw;
				}
			}

			public static Color ToXwtColor(this ArgbColor color)
			{
				// Converts through the packed integer that ToArgb returns.
				return Color.FromInt(color.ToArgb());
			}

			public static SkiaSharp.SKColor ToSKColor(this ArgbColor color)
			{
				// The int is cast to uint so a high alpha byte is not read as a negative argument;
				// SKColor takes packed ARGB.
				return new SkiaSharp.SKColor((uint)color.ToArgb());
			}

			public static ArgbColor ToArgbColor(this Color color)
			{
				// Each channel is multiplied by 255 and truncated rather than rounded, so 0.5
				// becomes 127.
				return ArgbColor.FromArgb
				(((int)(color.Alpha * 255)), ((int)(color.Red * 255)), ((int)(color.Green * 255)), (((int)(color.Blue * 255))));
			}

			public static CoreFx.System.Drawing.RectangleF ToRectangleF(this Rectangle rectangle)
			{
				// Double coordinates are narrowed to float, so precision beyond float is lost.
				return new CoreFx.System.Drawing.RectangleF((float)rectangle.X, (float)rectangle.Y, (float)rectangle.Width, (float)rectangle.Height);
			}

			public static Rectangle ToXwtRectangle(this CoreFx.System.Drawing.RectangleF rectangle)
			{
				return new Rectangle(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
			}


			public static void StartTimer(int milliseconds, Func<bool> tick) {
				StartTimer(TimeSpan.FromMilliseconds(milliseconds), tick);
			}

			public static void StartTimer(TimeSpan interval, Func<bool> tick) {
				IDisposable timer = null;


				// The tick runs once per interval and the timer lives while it returns true. When
				// it returns false, the handle is queued in finishedTimers instead of being
				// disposed inside its own callback. The lambda captures timer, so it reads the
				// assigned handle when it fires.
				timer = Application.TimeoutInvoke(interval, () =>
				{
					bool keepRunning = tick();
					if (!keepRunning)
					{
						finishedTimers.Add(timer);
					}

					return keepRunning;
				});

				// The first StartTimer call creates one shared cleanup timer. Every 5000 ms it
				// disposes and clears all finished handles, and it never stops because it returns
				// true.
				if (timerCleanup == null)
				{
					timerCleanup = Application.TimeoutInvoke(TimeSpan.FromMilliseconds(5000), () =>
					{
						if (finishedTimers.Count > 0)
						{
							foreach (IDisposable finishedTimer in finishedTimers)
							{
								finishedTimer.Dispose();
							}
							finishedTimers.Clear();
						}

						return true;
					} );
				}
			
			}


			/// <summary>
			/// Each call adds another Changed handler. Longer text, such as a paste, is cut to its
			/// first maxLength characters and the cursor moves to the end. If Changed fires again
			/// for the shortened text, that text passes the check, which ends the loop.
			/// </summary>
			public static void SetMaxLength(this TextEntry entry, int maxLength) {
				entry.Changed += (sender, args) => {
					if (entry.Text.Length > maxLength) {
						entry.Text = entry.Text.Substring(0, maxLength);
						entry.CursorPosition = maxLength;
					}
				};
			}

			public static string JoinLines(string text)
			{
				// Splits on '\n' only; Trim then also removes a trailing '\r'. The unscrambled
				// separator goes only between lines. Example: " a\r\n b " gives "a", then the
				// separator, then "b".
				string[] lines = text.Split('\n');
				StringBuilder builder = new StringBuilder();

				int count = 0;
				foreach (string line in lines)
				{
					if (count > 0)
					{
						builder.Append(Unscramble("®", "?SN\u00AD0\u008FK¬VÙ¦\u000C"));
					}
					builder.Append(line.Trim());
					count++;
				}
				return builder.ToString();
			}

			public static string ToSafeFileName(string name, string fallback)
			{

				// Null, empty or whitespace-only names return fallback as it is.
				if (string.IsNullOrWhiteSpace(name))
				{
					return fallback;
				}
			
				// Cutting to 150 characters before replacing keeps the result at most 150
				// characters long.
				if (name.Length > 150)
				{
					name = name.Substring(0, 150);
				}

				StringBuilder builder = new StringBuilder(name);
				// Every character from Path.GetInvalidFileNameChars becomes '_'; for example,
				// "a/b" gives "a_b".
				char[] invalidChars = Path.GetInvalidFileNameChars();
				foreach (var invalidChar in invalidChars)
				{
					builder.Replace(invalidChar, '_');
				}
				return builder.ToString();
			}


			public static bool IsImageFile(string path)
			{
				// Path.GetExtension keeps the dot, and the result is lower-cased before the
				// lookup; null or empty paths return false.
				return !string.IsNullOrEmpty(path) && ImageExtensions.Contains(Path.GetExtension(path).ToLower());
			}

			public static bool IsImageExtension(string extension)
			{
				// An unscrambled prefix is prepended and the case is not changed, so unlike
				// IsImageFile this match is case-sensitive.
				return ImageExtensions.Contains(Unscramble("Ó", "(èðû\u000C,C\u0090\u0086vûW") + extension);
			}

			internal static Image GetFileIcon(string path, int size) {
				Image icon = 
					null;
				// Paths with the unscrambled prefix get the generic image-file icon without
				// touching the icon cache.
				if (path.StartsWith(Unscramble("ÆÓÐ¬³¡ï", "´)÷Õ\tsö}+\u00AD}ç"))) {
					icon = LoadIcon(IconDescriptor.ImageFile,
						size);
				} else {
					// The cached icon is found through the path's cache key. A file that exists
					// but fails to load is deleted from the cache, and the unknown-file icon is
					// the final fallback.
					string iconPath = App.FileCache.GetIconPath(PathHelper.GetCacheKey(path));

					if (File.Exists(iconPath))
					{
						icon = LoadIcon(IconDescriptor.FromFile(iconPath),
							size);

						if (icon == null)
						{
							File.Delete(iconPath);
						}
					}

					if (icon == null)
					{
						icon = LoadIcon(IconDescriptor.UnknownFile,
							size);
					}
				}

				return icon;
			}



			/// <summary>
			/// Returns null at once for null iconInfo. On every other path, a null result is logged
			/// and replaced by the Unknown icon.
			/// </summary>
			internal static Image GetIcon(IconInfo iconInfo, int size) {
				if (iconInfo == null) {
					return null;
				}
				Image icon = null;

				if (iconInfo.Kind == IconKind.FileIcon)
				{
					icon = GetFileIcon(iconInfo.FilePath, size);
				}
				else if (BuildInfo.IsBeta && (iconInfo.Kind == IconKind.ComputerIcon
					|| iconInfo.Kind == IconKind.REXMRoomsIcon))
				{
					icon = LoadIcon(IconDescriptor.Computer, size);
				}
				else if (iconInfo.Kind == IconKind.GoldenDot)
				{
					if (goldenDotImage == null)
					{
						goldenDotImage = App.ImageLoader.LoadResource(
							Unscramble("vAUuL$%=t%\r\u001C\u001D\tëû¼ÐÍÆÉÐÏí\u008E´¾¾\u0093\u0081\u0080²`e\u007Fk1c[QU6g 99", "û=|l\u008DÓÚÚø|]")).WithSize(size);
					}
					icon = goldenDotImage;
				}
				else if (!string.IsNullOrEmpty(iconInfo.IconUrl))
				{
					icon = App.ImageLoader.LoadIcon(iconInfo.IconUrl, size);
				}

				if (icon == null)
				{
					Log.Warn(LogFormat.Format(Unscramble("\u008C\u0093\u008E\u0080\u0092Üpcw9FFBY^\"):x6\u0005\u0002\u001A[äæâ·ÿÑØÒÙ©¥ª¸©Ä", "\u0087fà\u000B§") + string.Format("{0}", iconInfo), new object[] { }), 403);
					icon = LoadIcon(IconDescriptor.Unknown, size);
				}
				return icon;
			}

			/// <summary>
			/// Embedded descriptors load from the assembly that holds IconResources, and file
			/// descriptors load from disk with -1 for both dimensions. Any other source throws
			/// inside the try and, like any load failure, is logged and gives null. Loaded images
			/// are resized to size by size.
			/// </summary>
			private static Image LoadIcon(IconDescriptor descriptor, int size)
			{
				try
				{
					Image image = null;

					if (descriptor.Source == IconSource.Embedded)
					{
						image = App.ImageLoader
							.LoadResource(typeof(IconResources).Assembly, descriptor.ResourceName);

					}
					else if (descriptor.Source == IconSource.File)
					{
						image = App.ImageLoader
							.LoadFile(descriptor.ResourceName, -1, -1);
					}
					else
					{
						throw new Exception(Unscramble("¦\u0094jh~sr@H\u0013", "øJÔÛþ\\È\u0011¦:,J\u009B") + 
							nameof(descriptor.Source)
							+ Unscramble("\u0018P(m", "") + nameof(descriptor));
					}

					if (image != null)
					{
						return image.WithSize(size, size);
					}

				}
				catch (Exception ex)
				{
					Log.Error(LogFormat.Format(Unscramble("+\r\u001FæúåñðÈ\u008D×Ú·®¸£þ\u008C\u0082Ó½g}Yz\u007FBI\t\u001A", "#ù³\u009D\u0010\rAö>Í")
						+ descriptor.ResourceName
						+ Unscramble("+?9", ":¦\u000B\u001F®÷Ø»")
						+ ex.Message, new object[] { }), 426);
				}
				return null;
			}



			/// <summary>
			/// Reads key[0] to key[3] and sums them into a char k. Each character at position i is
			/// XORed with (k + 7i) mod 255, so applying it twice with the same key gives back the
			/// input. Example: with k = 10, the first three characters are XORed with 10, 17 and
			/// 24.
			/// </summary>
			private static string Unscramble(string text, string key)
			{
				char num = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] array = text.ToCharArray();
				for (var i = 0; i < array.Length; i++)
				{
					array[i] = (char)(array[i] ^ ((num + (i * 7))%255));
				}
				return new string(array);
			}


			public static object GetClipboardData(Xwt.TransferDataType dataType)
			{
				object data = null;

				// A failed clipboard read is logged with the requested type, and null is returned
				// instead of throwing.
				try {
					data = Clipboard.GetData(dataType);
				} catch (Exception ex) {
					Log.Error(LogFormat.Format(Unscramble("󄈜񎈂󎈅񎈀󀈝񍈙񀈊", "mèÕò7")
						+ string.Format("{0}", dataType)
						+ Unscramble("¬½", "®¬RèA\u0011") + string.Format("{0}", ex), new object[] { }), 446);
				}
				return data;
			}

			/// <summary>
			/// Gives the same value in every process, unlike string.GetHashCode on .NET Core, which
			/// is randomized per process. Two accumulators start at 5381 and take the even and odd
			/// characters; each step is hash * 33 XOR char, with int overflow wrapping. Reading
			/// stops at the first '\0'. Example: "a" (97) makes hash1 = 177573 XOR 97 = 177604,
			/// while hash2 stays 5381.
			/// </summary>
			public static int GetStableHashCode(this string text)
			{
				int hash1 = 5381;
				int hash2 = hash1;

				for (int i = 0; i < text.Length && text[i] != '\0'; i += 2)
				{
					hash1 = ((hash1 << 5) + hash1) ^ text[i];
					if (i == text.Length - 1 || text[i + 1] == '\0')
						break;
					hash2 = ((hash2 << 5) + hash2) ^ text[i + 1];
				}
				// Combines the two accumulators, with hash2 multiplied by 1566083941; overflow
				// wraps here too.
				return (hash1 + (hash2 * 1566083941));
			}

			public static bool ContainsOnlySystemFiles(String directory) {
				// An empty directory returns true. Each entry name, file or subdirectory, is
				// lower-cased, and the first one not in SystemFileNames returns false.
				foreach (string entry in Directory.EnumerateFileSystemEntries(directory)) {
					string fileName = Path.GetFileName(entry)
						.ToLower();
					if (!SystemFileNames.Contains(fileName)) {
						return false;
					}
				}
				return true;
			}

			public static string GetServerHost(Brain brain)
			{

				// The unscrambled default is kept when the brain has no server or its id is not in
				// App.ServerPointers.
				string host = Unscramble("", "H\u0010 s\u0015§â@¨î");
				Guid serverId = brain.Info.Sync.ServerId;
				if (serverId != KnownServers.None)
				{
					ServerPointer targetPointer = App.ServerPointers.Find(serverId);
					// Only the host part of the pointer's URL is returned, and new Uri throws on a
					// malformed URL.
					if (targetPointer != null)
						host = new Uri(targetPointer.Url).Host;
				}
				return host;
			}

			

			private static readonly ILogger Log = 
				LogManager.GetLogger(Unscramble("i,.\u0010+\u0001\u000E\0[8æùúìðÖ\u0083áÏ«¥¹£·\u0080\u009F", "oP\u0005x½Qî"));

			/// <summary>
			/// Filled by GetImage; entries are never removed or disposed by this class.
			/// </summary>
			private static Dictionary<string, Image> imageCache = new Dictionary<string, Image>();

			/// <summary>
			/// Set while a crash notice or report dialog is open, and checked by ReportCrash and
			/// AskCrashReportDetails.
			/// </summary>
			private static bool isShowingCrashDialog = false;

			/// <summary>
			/// Filled by timer callbacks that returned false and emptied by the shared cleanup
			/// timer.
			/// </summary>
			private static List<IDisposable> finishedTimers = new List<IDisposable>();

			/// <summary>
			/// Stays null until the first StartTimer call, which creates the cleanup timer once.
			/// </summary>
			private static IDisposable timerCleanup = null;

			/// <summary>
			/// IsImageFile compares lower-cased extensions against these entries, which are
			/// unscrambled when the type is initialized.
			/// </summary>
			private static readonly string[] ImageExtensions = new string[] { Unscramble("\u0080ÅÒ¤", ",½\u0088<Ä\nz»Ù"), Unscramble("¦èÿû", "ª£ñH¸ôBüëDÌe×"), Unscramble("e8)\u0007", "êÜµÍc-"), Unscramble("#~kGN", "Ä¤`Cv¶"), Unscramble("\u001AL'+ ", "") };

			/// <summary>
			/// ContainsOnlySystemFiles matches lower-cased entry names against this list.
			/// </summary>
			private static readonly string[] SystemFileNames = new string[] { Unscramble("󇕙", "A(\u0007ça©"), Unscramble("LW3 6(L\r\u0012", "ÆóV'Íz\u0083³úÂ"), Unscramble("󀕀", "\u0002*j:C\u009A") };
		}
}
