/*
 * Runs the desktop application's whole startup sequence as one async method. It logs a framed
 * banner, copies services from the resolver into static properties and hooks UI and sync events.
 * It then runs checks on search setup, the minimum data version, a version change since the last
 * run, the OS, data folder availability and the data folder lock, several of which end startup by
 * exiting or returning. Past those it shows a splash window, loads brains off the UI thread,
 * processes pending imports and picks the brain to reopen. Finally it launches windows and queues
 * sync, update checks and delayed cloud sync, and any exception escaping the outer try goes to the
 * crash page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Loading;
using WelreLio.Client.Model;
using WelreLio.Client.Storage;
using WelreLio.Client.Sync;
using WelreLio.Core;
using WelreLio.Core.Logging;
using WelreLio.Desktop.Messages;
using WelreLio.Desktop.Pro;
using WelreLio.Search;
using WelreLio.Sys;
using WelreLio.Sys.IO;
using Xwt;

namespace WelreLio.Desktop
{
	public partial class DesktopApp : IAllowProProvider
	{
		/// <summary>
		/// Static entry point that fills the shared static state used by the rest of the partial
		/// class. onStarted is invoked once, after windows are launched and background work is
		/// queued; it is skipped when null and never reached when startup returns early.
		/// </summary>
		public static async Task StartAsync(ServiceRegistry appServices, IDependencyResolver resolver, Action onStarted)
		{
			// The banner is two DecryptString pieces around the entry assembly's version.
			string banner = string.Concat(DecryptString("V\\×âôÚíÇÄÚ\u009B\u0086¬£¼ª\u008A\u009CÓ¬g{c~qK\u000C", "ø\\Â]5]ÄÆ\u007Fh\u0080U"), $"{Assembly.GetEntryAssembly().GetName().Version}", DecryptString("BJ", "d:ÌöbÇ`"));
			StringBuilder border = new StringBuilder();
			// Appends the same piece once per banner character, so the border grows with the
			// banner's length and frames it above and below in the log entry.
			for (int i = 0; i < banner.Length; i++)
			{
				border.Append(DecryptString("î", ""));
			}
			Logger.Info(LogMessage.Format(DecryptString("¹°Ë", "ïº¦b") + border.ToString() + DecryptString("\t", "á\u008AØ½\u0005×AÞ¡Z") + banner + DecryptString("\u0017", "") + border.ToString() + DecryptString("~", ""), Array.Empty<object>()), 636);
			// Defaults only; all four are overwritten from settings before the splash decision
			// further down reads them.
			bool launchedBefore = false;
			bool startupCompleted = true;
			bool welcomeDismissed = true;
			int launchCount = 0;
			SplashWindow splashWindow = null;
			bool showBrainChooser = false;
			try
			{
				// Services are resolved before any check runs because the checks below use
				// Settings, DesktopUi and Logger-backed dialogs.
				AppServices = appServices;
				DesktopUtility = resolver.Resolve<INativeDesktopUtilities>();
				StorageManager = resolver.Resolve<StorageManager>();
				SessionInfo = resolver.Resolve<SessionInfo>();
				AllowProAccessManager = resolver.Resolve<ProAccessManager>();
				Settings = resolver.Resolve<AppSettings>();
				BrainSyncFileServer = new BrainSyncFileServer(resolver.Resolve<AppConfig>().BrainSyncPorts);
				ClientLogic = resolver.Resolve<IClientLogic>();
				BrainSyncService = new BrainSyncService();
				ShortcutManager = new ShortcutManager();
				SyncOrchestrator = resolver.Resolve<IClientSyncOrchestrator>();
				NativeBuildUtilities = resolver.Resolve<NativeBuildUtilities>();
				DataService = resolver.Resolve<DataService>();
				DesktopUi = resolver.Resolve<IDesktopUi>();
				SkiaDesktopUtility = new SkiaDesktopUtility();
				SkiaImageUtility = new SkiaImageUtility();
				MessageTranslator = new MessageTranslator();
				VaultContentSecurityService = resolver.Resolve<VaultContentSecurityService>();
				VaultContentTransformer = resolver.Resolve<VaultContentTransformer>();
				FileLogger = resolver.Resolve<IFileLogger>();
				ClientResources = resolver.Resolve<ClientResources>();
				Config = resolver.Resolve<AppConfig>();
				// Handlers are attached before the first dialog can be shown, so app start and
				// close events raised during startup reach OnAppGenericEvent.
				DesktopUi.AppStarted += OnAppGenericEvent;
				DesktopUi.AppClosed += OnAppGenericEvent;
				SyncOrchestrator.ClientDataOperationCompleted += OnClientDataOperationCompleted;
				// A failure to resolve the search provider or to start loading indexes is fatal:
				// it logs, shows an error, exits and returns so nothing after this block runs.
				try
				{
					SearchProvider = resolver.Resolve<SearchProvider>();
					resolver.Resolve<ISearcher>().LoadSearchIndexesAsync();
				}
				catch (Exception searchException)
				{
					Logger.Error(LogMessage.Format(string.Concat(DecryptString("\u0006&'99\u0007J\u0005\u0017_ïãýïËÈÜÞÄ\u00A0ì\u00A0¿\u0080\u009A\u008C\u009EÓ%IkyDX[_R*qr", ""), $"{searchException}"), Array.Empty<object>()), 677);
					DesktopUi.ShowError(Localizer.GetText(DecryptString("", "c6-éü\u001B\u007F"), 0, false), Localizer.GetText(DecryptString("JdoKY\u001C\u007F!.\"087\u00058\u0016\u0016òäõ÷ËÓÕþÐ¡©«¿\u0093", ""), 1, false));
					ExitApplication(false, true, false, false, false);
					return;
				}
				Version minimumVersion;
				// TryParse leaves minimumVersion null when the stored value is missing or
				// unparsable, which skips the check below.
				Version.TryParse(Settings.MinimumAppVersion, out minimumVersion);
				Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;
				// System.Version compares component by component; a stored minimum of 3.2 with a
				// running 3.1 blocks startup with a dialog, then exit.
				if (minimumVersion != null && minimumVersion > currentVersion)
				{
					Logger.Error(LogMessage.Format(string.Concat(DecryptString("", ""), $"{minimumVersion}", DecryptString("£´ÍÇÛÃÞÑ«ì", "\u0084v;W@Ê¾\u009C"), $"{currentVersion}"), Array.Empty<object>()), 686);
					DesktopUi.ShowDialog(Localizer.GetText(DecryptString("²\u008Ctbf5o@^^S0!\u0005?\u0013\u001B\u0006\u0019\u0013ÖîãìÉÕËÑ", "&\u0006Uv@èó°"), new string[] { minimumVersion.ToString() }), Localizer.GetText(DecryptString("m]DR6e\u001F0\u000E\u000E\u0003\0\u0011ÕïãëöÉÃæÞ³¼¹¥»\u0081", "°\u0005üued"), 1, new string[] { currentVersion.ToString(), minimumVersion.ToString() }), new string[] { Localizer.GetText(DecryptString("ïÁÏ¶¦¾ù\u0091®", "ù2\nw!|©."), 0, false) });
					ExitApplication(false, true, false, false, false);
					return;
				}
				// Once the check passes, this build's own data minimum is stored, so an older
				// build started later is stopped by the check above.
				Settings.MinimumAppVersion = MinimumAppVersionForData.ToString();
				Version previousVersion = Settings.PreviousAppVersion;
				// The stored previous version is read once and cleared in settings right away,
				// before the comparison below.
				Settings.PreviousAppVersion = null;
				// Any difference triggers the prompt, whether the previous version was higher or
				// lower than the running one.
				if (previousVersion != null && previousVersion != currentVersion)
				{
					Logger.Error(LogMessage.Format(string.Concat(DecryptString("\u00A0\u0098\u009F\u009A\u0094fmgsNF\u000FA\\7k8,\u0013\u0013N\0\u000Cçëåýû\u0086ÏÁÏâ\u00AD¹±¸\u0080\u009E\u0096\u0094v)frlVE\\Ta,*\"8\u0007\u001F\u0017\u001D\u00A0òþúò\u0083ØÔËË§¿\u00A0õÂ¥\u0091\u0084\u008A&{qiQ@_Y\u001E0<7;\u0015\r\u000BV\të±²", ""), $"{previousVersion}", DecryptString("", ""), $"{currentVersion}"), Array.Empty<object>()), 697);
					string downloadButton = Localizer.GetText(DecryptString("µ\u0085\u008Ci\u007F:XMGD^P0)", ""), 0, false);
					// ShowDialog returns the text of the chosen button; only the download button
					// stops startup, and any other choice continues.
					if (DesktopUi.ShowDialog(Localizer.GetText(DecryptString("", "Yh\u0019\\W(¬"), 0, false), Localizer.GetText(DecryptString("", "ç¾Y1:¾(·\u0006\t#-\u00024\u0014"), 1, false), new string[] { downloadButton, Localizer.GetText(DecryptString("", "sCÇ@\u009E\u00A0\u000Bk\u0017ÅÕ"), 0, false) }) == downloadButton)
					{
						// Opening the page and exiting are posted to the application thread; the
						// method returns at once so no further startup step runs.
						Application.ExecuteOnApplicationThread(() =>
						{
							if (AppConfig.IsMacOS)
							{
								Utilities.OpenUrl(DecryptString("NY@K1s\u007Fx*\r\t\u0011\u0008àáá¸þËÆ\u009DÝ¯°\u00A0¹³\u0082\u008EÜ\u0095ad#`lGKE]\00p", "ïýöA\u009Câ~\u0008Z=Vð\u0094") + previousVersion.ToString(), true);
							}
							else
							{
								Utilities.OpenUrl(DecryptString("", "Kô\u0080+\u0081") + previousVersion.ToString(), true);
							}
							ExitApplication(false, true, false, false, false);
						}, true);
						return;
					}
				}
				// A stored log level overrides the file logger's level and is reported as a
				// warning so it stands out in the log.
				if (Settings.LogLevel != null)
				{
					FileLogger.LogLevel = Settings.LogLevel;
					Logger.Warn(LogMessage.Format(DecryptString("", "nêDY\u0011FnoQ²#ñÊ\u0015"), new object[] { Settings.LogLevel }), 715);
				}
				Utilities.OsVersion = DesktopUtility.GetOsVersion();
				string buildKind = AppConfig.IsReleaseBuild ? DecryptString("VaarrSX", "<!F]£?ë[ø \u009F") : DecryptString("ª¯¶\u0093°", "HK<÷Ðð¬8^\u0085ã@");
				Logger.Info(LogMessage.Format(buildKind + DecryptString("ª¼¸", "4´&{|\u000C") + Utilities.OsVersion, Array.Empty<object>()), 721);
				Logger.Info(LogMessage.Format(string.Concat(DecryptString("{[3,87/\u0001K\0\u001CîãëçõÍÍ\u0091ÜÖµ¬¶·\u0087\u008DÊ×", "\u0092\u0003ÄØi¯èP"), $"{Settings.DisableUsageStatistics}"), Array.Empty<object>()), 722);
				// An unsupported OS only shows an error and logs a warning; startup continues
				// afterwards.
				if (Config.IsOsUnsupported)
				{
					DesktopUi.ShowError(Localizer.GetText(DecryptString("", "\u007F\u0094Ê;ö;.\u000E+ËB&O"), 0, false), Localizer.GetText(DecryptString("¼sz`d3qEAL07!'(\u0006\u000E>\u0008\u001AôìàòÌÎãÎÍ±©¾", ""), 1, new string[] { Utilities.OsVersion }));
					Logger.Warn(LogMessage.Format(DecryptString("be\\W®¡¸³\u008A\u008D\u0084\u009F\u0096éàûòõÌÇÞÑ) ;25\u000C\u0007\u001E\u0011hcz}tOFYpÔÆÜÃÍôäàí\u0085\u0083î\u009A\u008C¦¸°¬III5Ozye}rf\t\u0011\u000F'*$2:\u008F", "") + Utilities.OsVersion + DecryptString("kBE\\W®¡¸³\u008A\u008D\u0084\u009F\u0096éàûòõÌÇÞÑ) ;25\u000C\u0007\u001E\u0011hcz}tOf", "¹8/@:ÆÂf´E"), Array.Empty<object>()), 726);
				}
				// Running elevated in a release build is only logged.
				if (AppConfig.IsReleaseBuild && DesktopUtility.IsRunningElevated())
				{
					Logger.Info(LogMessage.Format(DecryptString("", "Åq^P\u0081\u00950÷"), Array.Empty<object>()), 731);
				}
				string dataDirectory = GetDataDirectory();
				Logger.Info(LogMessage.Format(DecryptString("\u001C:3\u0017J3\n\u001Eïãç»æÀÂÒÝ±£¡£ÛÈ", "¯lÖ[\u00AD`\u0018ãæë\u001B") + dataDirectory, Array.Empty<object>()), 736);
				// A data directory inside a cloud storage folder only produces a warning.
				if (AppServices.Get<INativeClientUtilities>().IsCloudStorageFolder(dataDirectory))
				{
					Logger.Warn(LogMessage.Format(DecryptString("CZ}tOL", "±ll¾Û;\u0087") + dataDirectory + DecryptString("", ""), Array.Empty<object>()), 738);
				}
				// Release maintenance and crash reporting run only in release builds; crash
				// reporting receives the usage statistics opt-out flag.
				if (AppConfig.IsReleaseBuild)
				{
					AppMaintenance.RunReleaseTasks();
					DesktopUtility.ConfigureCrashReporting(Settings.DisableUsageStatistics);
				}
				// A reset is required when flagged for the next start, or when reset-after-restore
				// is enabled and the system reports a restore from backup; an explicit reset
				// request also triggers it.
				ResetRequired = Settings.ResetOnNextStart;
				if (Settings.ResetAfterRestore && DesktopUtility.WasRestoredFromBackup())
				{
					ResetRequired = true;
				}
				if (DesktopUtility.IsResetRequested() || ResetRequired)
				{
					AppMaintenance.ResetState();
					LocalCache.Clear();
				}
				// Previous-run flags are captured before being overwritten. StartupCompleted is
				// set false here and back to true only by the delayed timer below, so a run that
				// dies before then leaves it false for the next launch.
				StartupOptions = Settings.StartupOptions;
				launchedBefore = Settings.HasLaunched;
				startupCompleted = Settings.StartupCompleted;
				welcomeDismissed = Settings.WelcomeDismissed;
				launchCount = Settings.LaunchCount;
				Settings.HasLaunched = true;
				Settings.StartupCompleted = false;
				Logger.Info(LogMessage.Format(DecryptString("", "\týWëöõaj\u0001"), Array.Empty<object>()), 765);
				// A pending upgrade selects a different splash message and flips the splash
				// window's last constructor argument.
				bool isUpgrade = resolver.Resolve<IBrainLoader>().IsUpgradePending();
				string splashMessage = isUpgrade ? Localizer.GetText(DecryptString("ÄõäíÄËÖ\u0094\u0093½¡¸´\u008A\u008C¿\u0090fznbtKE", "Vç\u0092¸ê"), 0, false) : Localizer.GetText(DecryptString("", ""), 0, false);
				splashWindow = new SplashWindow(SplashImage, Settings.Theme, true, splashMessage, !isUpgrade);
				splashWindow.Show();
				Logger.Info(LogMessage.Format(DecryptString("", "\u0097þïÉÀ8¹¹Æ"), Array.Empty<object>()), 774);
				// BeginLoad is called before Initialize, while the blocking Load call runs later
				// on the thread pool.
				resolver.Resolve<IBrainLoader>().BeginLoad();
				Logger.Info(LogMessage.Format(DecryptString("", "Mö&@I¨×´õ"), Array.Empty<object>()), 779);
				// A failed client initialization exits and ends startup.
				if (!ClientLogic.Initialize())
				{
					ExitApplication(false, true, false, false, false);
					return;
				}
				// The brain count is taken before brains are loaded and later decides whether the
				// brain chooser is shown.
				int brainCount = ClientLogic.GetBrainCount();
				Logger.Info(LogMessage.Format(DecryptString("·hd`ZAJ_BP1?", ""), Array.Empty<object>()), 788);
				ClientLogic.StartServices();
				// Load runs on a pool thread; its exceptions are logged and swallowed, so startup
				// continues with whatever was loaded.
				await Task.Run(() =>
				{
					Logger.Info(LogMessage.Format(DecryptString("|B\\6?;7\u0007G#\u001C\u001BñëåýÏÇßÀ\u0089", ""), Array.Empty<object>()), 795);
					try
					{
						resolver.Resolve<IBrainLoader>().Load();
					}
					catch (Exception loadException)
					{
						Logger.Error(LogMessage.Format(string.Concat(DecryptString("ÔàüÃÝÀÒ\u00AD§ð´¿\u0090\u008B\u009B\u008E\"~x~r@\u000CRN5-\"&)\r\u0005\u0015Yôè®çéÍ\u008AÜÑØ´¬\u00A0´\u0090ÓÐ", "4@ì0ý\u000Fòk"), $"{loadException}"), Array.Empty<object>()), 799);
					}
				});
				Logger.Info(LogMessage.Format(DecryptString("_q}PLC_})%64\u0015*\u001D\u0017\u0014êø", ""), Array.Empty<object>()), 803);
				// Cache loading and messenger setup run only after the awaited load has finished.
				ClientLogic.LoadCache();
				Logger.Info(LogMessage.Format(DecryptString("ûÐ«\u00A0µµ\u0086¤\u0091\u0099\u009Fahf5kGYCW$ : \u0004", "Øà|\u0082\u009D"), Array.Empty<object>()), 806);
				Messenger.Initialize();
				Logger.Info(LogMessage.Format(DecryptString("Ì÷íâÆÊ÷Î¢£¿\u009C¾\u0092\u008C°\u0092qorlpTDQH", "\u0010¾xDP~\u0096!î"), Array.Empty<object>()), 809);
				List<string> unavailablePaths = ClientLogic.GetUnavailableBrainPaths();
				// The splash is dismissed first so the dialogs below are not hidden behind it.
				if (unavailablePaths.Count > 0)
				{
					Logger.Info(LogMessage.Format(string.Concat(DecryptString("çÂÚ÷Ý§\u0088£¹¶\u0088©\u0095\u008FbNxjzEY[I+,#w8\n\u0019\u001D\u001E¡", "\u0007\u00A0\u008Anr"), $"{unavailablePaths.Count}", DecryptString("\u0081ÊÎÒ", "\u00A0;?\u00867P\u0016àÅù;¥X«")), Array.Empty<object>()), 813);
					splashWindow.Dismiss();
					// Every location unavailable, e.g. 2 of 2, offers relocation or exit; a
					// partial loss, e.g. 1 of 2, only lists the missing paths and continues.
					if (unavailablePaths.Count == ClientLogic.BrainLocations.Count)
					{
						Logger.Error(LogMessage.Format(DecryptString("ÖÛ\u0080ÁÇÙÙ°ê²°º\u0085\u0086Ô\u0088vg|ym_\u0017\u0014x-<<30B\u0018S\u001Cèæë¶üÊÒ\u0092Ï¡«§±ü\u0081\u0098\u0090\u0091n*jw<EC]]\u001F/#t R\u0014^W?öçúôÆ\u0088ÛÞØä¾¡¼\u0092Ç\u009A\u009AÜwn~|CS\u000EAT&j\u0013*>\u000F\u0003\u0007[îæóöêÌÃÝ\u0094ïæ", ""), new object[] { GetDataDirectory() }), 820);
						string choice = DesktopUi.ShowDialog(Localizer.GetText(DecryptString("", ""), 0, false), Localizer.GetText(DecryptString("?öêû÷ÓáÁÙØ¦¸\u0092°º\u0085\u0086Ú¾m~xjz`BX_';\u001D>-\u0016\u0005\u001D\u001D", "Q4J\u00AD"), new string[] { GetDataDirectory() }), new string[] { Localizer.GetText(DecryptString("", "J\u0093øþgáY"), 0, false), Localizer.GetText(DecryptString("¸phyymcC_^$:\u000C>8\u0007\0\\*åëëöèáØÐÑÑµ\u008B»·\u0086\u008C\u0082", "\u0095°×ÜàF"), 0, false) });
						// The choice is matched by localizing the option keys again and comparing
						// the button text.
						if (choice == Localizer.GetText(DecryptString("", "ªÓé9×\u0085;\u009F"), 0, false))
						{
							// Cancelling the folder dialog returns from startup; choosing a folder
							// awaits relocation of the data folder there.
							SelectFolderDialog folderDialog = new SelectFolderDialog(Localizer.GetText(DecryptString(".\u0018\u0019\u0013éêºËÐÌÖÒÌ\u00A0¢°¿\u0092Æ¼\u0093\u0091`ogXSIFXN\u0002$>=\u0005\u0015*\u001C\u001DïåöÌöÒÁÑ", ""), 0, false));
							if (!folderDialog.Run(WindowHost.MainWindow))
							{
								return;
							}
							await RelocateDataFolderAsync(folderDialog.Folder, true);
						}
						else if (choice == Localizer.GetText(DecryptString("7\u0014ïäñùú\u008BíÃÊ\u00AD¡¬·©\u008D\u0084\u009C×P}fb", "dJçÝñ¢$}ò0SD"), 0, false))
						{
							ExitApplication(true, true, true, true, false);
						}
					}
					else
					{
						Logger.Error(LogMessage.Format(DecryptString("+4]ââþüÓ\u0087ÍÝÙ\u00A0¡ñ«ª\u008B\u0080\u0095\u0089z01c/[\r[N6i?1~\u001E]\u000EZãúîÿó\u0084ÏÐ\u0099¦®¢°¯Ã\u008B\u0083\u009D jgfoJDV\u0018P4m:4\u0016I\u0006\u0016\u0012ìè½", "\u001F]T\u009Ev"), new object[] { unavailablePaths.Count, ClientLogic.BrainLocations.Count }), 834);
						// The missing paths are joined into one string for the error message, and
						// startup then continues.
						DesktopUi.ShowError(Localizer.GetText(DecryptString("e\\TU-9\u001773\u0002\u0008\u00068êìóü°ñÅÇÖ¤", "~·Fª¿\u0085&"), 0, false), Localizer.GetText(DecryptString("%\u001C\u0014\u0015íù×÷óÂÈÆøª¬³¼ð¦\u0083\u0086\u0096fgdQwKHw[5)\t91\0\u000E\0\n", "\u0080_,[\u0083(;g"), new string[] { string.Join(DecryptString("\u0080¼¸", "Ð\u0081HïüÜe"), unavailablePaths) }), new string[] { Localizer.GetText(DecryptString("", "Æ=ºç\tk½\u0087±O>"), 0, false) });
					}
				}
				Logger.Info(LogMessage.Format(DecryptString("", ""), Array.Empty<object>()), 839);
				// The data directory is registered, and BackgroundServices is resolved with its
				// result discarded.
				resolver.Resolve<INativeClientUtilities>().RegisterDataDirectory(GetDataDirectory());
				resolver.Resolve<BackgroundServices>();
				InitializeMenus();
				Logger.Info(LogMessage.Format(DecryptString("", "\tÅÅ?¯£:å%\u0018"), Array.Empty<object>()), 847);
				ConfigureDesktopIntegration();
				// The temp directory is deleted recursively on each start; a failed delete only
				// logs a warning.
				string tempDirectory = StorageManager.GetTempDirectory();
				if (Directory.Exists(tempDirectory))
				{
					Logger.Info(LogMessage.Format(DecryptString("fL\\RJ,\"4z\u0015\r\u0002\u0006]âäþýÅÕ\u008E", "*Ñ×N") + tempDirectory, Array.Empty<object>()), 853);
					try
					{
						Directory.Delete(tempDirectory, true);
					}
					catch (Exception deleteException)
					{
						Logger.Warn(LogMessage.Format(string.Concat(DecryptString("-\u0017\u0015\u0018ôÿûöÎ\u0087ÙÝÕ¯¯ñ¼º\u008A\u0088\u0080\u0092mm1lzK]\u0014_+;54*\n\u001E\nZÚ", "Þ_ù0\rEÈ"), tempDirectory, DecryptString("\u0007[H", "ÕÞo6êÉOæ\u0096åWT\u0011"), $"{deleteException}"), Array.Empty<object>()), 857);
					}
				}
				Logger.Info(LogMessage.Format(DecryptString("", "Ò+¡!M»jÑ×O\u0092Ì´A"), Array.Empty<object>()), 861);
				// Telemetry settings are filled and marked configured before the client starts;
				// Enabled is the inverse of the usage statistics opt-out.
				Ixlerio.TelemetrySettings.Enabled = !Settings.DisableUsageStatistics;
				Ixlerio.TelemetrySettings.UserId = SessionInfo.GetUserId();
				Ixlerio.TelemetrySettings.ClientVersion = SessionInfo.GetClientVersion();
				Ixlerio.TelemetrySettings.IsConfigured = true;
				Ixlerio.TelemetryClient.Current.Start();
				// A slow start is an open mode index in 0..7, or an open request whose mode index
				// is in 0..7. With index 3 both waits are 5000 ms; with -1 and no request they are
				// 200 ms and 3500 ms.
				bool slowStart = (OpenModeIndex < 8 && OpenModeIndex > -1) || (HasOpenRequest && OpenRequestModeIndex < 8 && OpenRequestModeIndex > -1);
				int splashDelay = slowStart ? 5000 : 200;
				int splashTimeout = slowStart ? 5000 : 3500;
				ImportProgress importProgress = resolver.Resolve<ImportProgress>();
				Logger.Info(LogMessage.Format(DecryptString("", "\u000CQ\u009En\n/s¥"), Array.Empty<object>()), 873);
				List<BrainImport> pendingImports = ClientLogic.GetPendingImports();
				// Pending imports are processed on a pool thread in place of the fixed splash
				// delay, so the delay applies only when there is nothing to import.
				if (pendingImports.Count > 0)
				{
					Logger.Info(LogMessage.Format(string.Concat(DecryptString("5\u0011áêüÚÏÕÜÀÌ·¯µ\u009A\u00AD\u0087\u0084\u009A\u0088#'1{pSC@\u0001b", "ð*góÙå\u008CÛP\u0096Ð"), $"{pendingImports.Count}"), Array.Empty<object>()), 876);
					await Task.Run(() =>
					{
						ClientLogic.ProcessImports(pendingImports, importProgress);
					});
				}
				else
				{
					await Task.Delay(splashDelay);
				}
				// After splashTimeout ms the splash is dismissed; if an upgrade is required, the
				// user is told, a page keyed by the running major version is opened and the app
				// exits.
				Utilities.SetTimeout(splashTimeout, () =>
				{
					splashWindow.Dismiss();
					if (UpgradeRequired)
					{
						DesktopUi.ShowError(Localizer.GetText(DecryptString("", "R\u0018ó w8í"), 0, false), Localizer.GetText(DecryptString("t%4=4;\u0006D3\u001D\u000BçÈìëËÛÕÓ", "J\u0014\nÐHIrÖ["), 1, false), new string[] { Localizer.GetText(DecryptString("bRZAS-d\u001E\u0013", ""), 0, false) });
						Utilities.OpenUrl(string.Concat(DecryptString("Õ°¿¢ªÚÈÁ\u0082\u008Bs%fqEE\\TU-d272I\u0019\u001C\u001Eàûñþð", "å¿\u009B|\u00161W7»í';"), $"{currentVersion.Major}"), true);
						ExitApplication(false, true, false, true, false);
					}
					return false;
				});
				Logger.Info(LogMessage.Format(DecryptString("", "âBºP0?j") + GetDataDirectory() + DecryptString("\u009D", "\u0095H\u001BºÞè"), Array.Empty<object>()), 896);
				// The lock file is opened for read and write and closed at once. If it cannot be
				// opened, startup ends with Application.Exit; a missing lock file passes.
				try
				{
					string lockFilePath = Path.Combine(GetDataDirectory(), StorageFileNames.LockFile);
					if (File.Exists(lockFilePath))
					{
						using (File.Open(lockFilePath, FileMode.Open, FileAccess.ReadWrite))
						{
						}
					}
				}
				catch (Exception lockException)
				{
					Logger.Error(LogMessage.Format(string.Concat(DecryptString("ÍóðÌÂÊ\u0095È¬ê°»¼\u0083\u009E\u0087Û", "g´E*b·\u0015Ç{h\u0094Î\u0008³\u0015\"P¦"), GetDataDirectory(), DecryptString("¹¾àÔÐß±¼¦¹³ÞË", "\u0006E\u008AÁcß®§"), $"{lockException}"), Array.Empty<object>()), 906);
					// macOS uses a different message key for the lock error.
					string lockMessage = AppConfig.IsMacOS ? DecryptString("\u000F#*0\u0014C2\u001AëåõóÊÊíÐÙ¤»¼\u0094¯\u0085\u0082\u009C\u008AGgcrxVfSZ", "") : DecryptString("", "3Ð\u009C2BíÃ#");
					DesktopUi.ShowError(Localizer.GetText(DecryptString("&\u0018\u0003\u0017\r¨ÈæéÍÛäÞÊ©©", "\u0010nÉ\u001Bû\"T¢-jK"), 0, false), Localizer.GetText(lockMessage, new string[] { GetDataDirectory() }));
					Application.Exit();
					return;
				}
				// The chooser is shown when no brains existed at load time or reopening the last
				// brain is turned off; the last brain is opened only when there is no open
				// request.
				showBrainChooser = brainCount == 0 || !Settings.ReopenLastBrain;
				Logger.Info(LogMessage.Format(string.Concat(DecryptString("lNBAW&\u001A88)$\u0019\u0007\u0012äæûÿþÅßÛÖ®\u0083§´°\u008C\u008DÑ", "õÈÌ\u0093§\u0002K"), $"{showBrainChooser}"), Array.Empty<object>()), 914);
				if (!HasOpenRequest && !showBrainChooser)
				{
					OpenLastBrain(null, false);
				}
				if (showBrainChooser)
				{
					// The chooser opens 100 ms later, after the splash is dismissed, and only if
					// it is not already open.
					Utilities.SetTimeout(100, () =>
					{
						splashWindow.Dismiss();
						if (!BrainChooser.IsOpen)
						{
							ShowBrainChooser(true);
						}
						return false;
					});
				}
				// LastBrainId is reset when it does not match an available brain.
				if (ClientLogic.Brains.SingleOrDefault(brain => brain.Id == Settings.LastBrainId && brain.IsAvailable) == null)
				{
					Settings.LastBrainId = BrainInfo.NoBrainId;
				}
				// The fallback prefers the first available Primary, then Secondary, then Standard,
				// then any available brain. With available [Standard A, Secondary B] it picks B;
				// with none available the id stays NoBrainId.
				if (Settings.LastBrainId == BrainInfo.NoBrainId)
				{
					List<BrainInfo> availableBrains = (from brain in ClientLogic.Brains
					where brain.IsAvailable
					select brain).ToList();
					BrainInfo fallbackBrain = (from brain in availableBrains
					where GetBrainKind(brain) == BrainKind.Primary
					select brain).FirstOrDefault();
					if (fallbackBrain == null)
					{
						fallbackBrain = (from brain in availableBrains
						where GetBrainKind(brain) == BrainKind.Secondary
						select brain).FirstOrDefault();
					}
					if (fallbackBrain == null)
					{
						fallbackBrain = (from brain in availableBrains
						where GetBrainKind(brain) == BrainKind.Standard
						select brain).FirstOrDefault();
					}
					if (fallbackBrain == null)
					{
						fallbackBrain = availableBrains.FirstOrDefault();
					}
					if (fallbackBrain != null)
					{
						Settings.LastBrainId = fallbackBrain.Id;
					}
				}
				Logger.Info(LogMessage.Format(DecryptString("", "[\u0018wG½onÔD`Ê^|\u0089`"), Array.Empty<object>()), 958);
				// Registers a visibility check and a per-window callback that, on the application
				// thread, looks up the window's status and sends its UI status message on the
				// desktop UI channel.
				resolver.Resolve<IClientSyncOrchestrator>().ConfigRegistrations(() => IsDisplayed, (Guid windowId) =>
				{
					Application.ExecuteOnApplicationThread(() =>
					{
						WindowStatus windowStatus;
						WindowHost.TryGetWindowStatus(windowId, null, out windowStatus);
						Messenger.GetChannel<DesktopUiChannel>().Send(new UpdateDesktopUiStatusMessage(windowStatus.DesktopUiStatusMessage));
					}, true);
				});
				SearchIndexer = resolver.Resolve<SearchIndexer>();
				SearchIndexer.Start();
				// CurrentBrainId takes the brain id settled above, after any fallback.
				CurrentBrainId = Settings.LastBrainId;
				BrainEvents.BrainOpened += OnBrainOpened;
				// The splash is dropped at once when the previous run launched but never completed
				// startup, or when welcome is not dismissed and fewer than 5 launches occurred.
				// For example, launchCount 3 without welcome dismissed gives true, while a
				// completed previous run with welcome dismissed gives false.
				bool dismissSplashNow = (launchedBefore && !startupCompleted) || (!welcomeDismissed && launchCount < 5);
				Logger.Info(LogMessage.Format(string.Concat(new string[]
				{
					DecryptString("åÿõèÊíÕÃÛ¦¸¶¾ÛÈ", "Q\u0087!\u008C}½ÄÙ\u001B<"),
					$"{dismissSplashNow}",
					DecryptString("", "÷\u0093\u009A^,2©¥"),
					$"{launchedBefore}",
					DecryptString("Ã\u008B\u0081\u0088lnmthJE_kJ4;=-\u0007\r=\u001E\u0010ìáòöõÁÂÓ\u0087ä", "úVv\u001C®\u001F\t8â©µ"),
					$"{startupCompleted}",
					DecryptString("i<6-\u0011)\u000B\u0013õßîåÓËÙßØ¬ý", "¦tu¸ó\u0010üíÍ\u0091&eG±"),
					$"{welcomeDismissed}",
					DecryptString("", "áò±y\u0017gL%l«\u00AD»Ó"),
					$"{launchCount}"
				}), Array.Empty<object>()), 973);
				if (dismissSplashNow)
				{
					splashWindow.Dismiss();
				}
				// The launcher receives both the splash and chooser decisions.
				DesktopWindowLauncher.Launch(dismissSplashNow, showBrainChooser);
				StartBackgroundSync();
				// Startup counts as completed only after StartupCompletedDelay, which is what the
				// previous-run check above reads on the next launch.
				Utilities.SetTimeout(StartupCompletedDelay, () =>
				{
					Settings.StartupCompleted = true;
					return false;
				});
				// Update checks run on a pool thread, with their exceptions logged via TaskLogging
				// and not thrown here.
				TaskLogging.EnableExceptionLogging(Task.Run(() =>
				{
					UpdateChecker.CheckForUpdates();
				}));
				if (onStarted != null)
				{
					onStarted();
				}
				NetworkMonitor.ConnectivityChanged += OnConnectivityChanged;
				// Cloud work waits 10 seconds on a pool thread, then enables cloud sync, requests
				// the accounts in use and subscribes to account changes.
				TaskLogging.EnableExceptionLogging(Task.Run(() =>
				{
					Thread.Sleep(TimeSpan.FromSeconds(10));
					CloudSync = resolver.Resolve<CloudSyncService>();
					CloudSync.SetEnabled(true);
					AccountService accountService = resolver.Resolve<AccountService>();
					accountService.Send(new AccountService.GetAccountsInUse(HandleAccountsInUse));
					accountService.AccountsChanged += OnAccountsChanged;
					// Only brains with a non-empty CloudId are synced. The current brain is marked
					// primary, or the first cloud brain if the current one is not among them: with
					// cloud brains X and Y and current Z, X is primary.
					List<BrainInfo> cloudBrains = ClientLogic.Brains.Where(brain => brain.CloudId != Guid.Empty).ToList();
					if (cloudBrains.Count > 0)
					{
						Guid primaryBrainId = CurrentBrainId;
						if (!cloudBrains.Any(brain => brain.Id == CurrentBrainId))
						{
							primaryBrainId = cloudBrains[0].Id;
						}
						foreach (BrainInfo brain in cloudBrains)
						{
							bool isPrimary = brain.Id == primaryBrainId;
							StartBrainSync(brain, false, isPrimary);
						}
					}
				}));
				// IsStarted is set while the cloud task may still be waiting, since that task is
				// only queued.
				IsStarted = true;
				StartupTimer startupTimer = new StartupTimer(TimerIntervals.Startup, null);
				startupTimer.Dispose();
				Logger.Info(LogMessage.Format(DecryptString("\"\u000C\u001Eôù´ØÍÄÀÛÛ±©·", ""), Array.Empty<object>()), 1032);
			}
			catch (Exception startupException)
			{
				// Exceptions from any step in the outer try, including awaited ones, land here;
				// exceptions inside the queued pool tasks are handled by their own logging
				// instead.
				Utilities.ShowCrashOutPage(DecryptString("", ";ÚnÝ\u0018å½\u009D"), startupException, true);
			}
		}
	}
}
