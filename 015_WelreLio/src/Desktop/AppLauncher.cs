/*
 * Runs the desktop client's whole startup sequence in one static async method and stores the
 * resolved services in the class's static fields, so the event handlers and helper methods of
 * AppLauncher can share them. The steps run in order. It checks versions and a pending update,
 * configures rendering and networking, then shows a splash while the database opens and migrates.
 * Next it restores accounts and sessions, verifies the data folders, builds the UI and probes the
 * lock file. Last it picks the brain to open and starts the update check, backup and sync work in
 * the background. Any exception thrown on the awaited path ends in the fatal-error report at the
 * bottom.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Database;
using WelreLio.Client.Model;
using WelreLio.Client.Sync;
using WelreLio.Common;
using WelreLio.Common.IO;
using WelreLio.Common.Security;
using WelreLio.Desktop.Events;
using WelreLio.Desktop.Services;
using WelreLio.Diagnostics;
using WelreLio.Diagnostics.Logging;

namespace WelreLio.Desktop
{
	public partial class AppLauncher
	{
		public static async Task LaunchAsync(DesktopApplication app, IDependencyResolver resolver, Action onLaunched)
		{
			// The version text is built first because the decorative bar below is sized to match
			// it.
			string versionText = Str("", "") + string.Format("{0}", System.Reflection.Assembly.GetEntryAssembly().GetName().Version) + Str("ÌÐ", "£$s±'§");
			StringBuilder bar = new StringBuilder();
			// Appends one bar piece per character of versionText, so a 12-character version line
			// gets a 12-piece bar above and below it in the banner.
			for (int i = 0; i < versionText.Length; i++)
			{
				bar.Append(Str("³", ""));
			}
			log.Info(LogEntry.Create(Str("axs", "Öý<Z\u0007o¥\u009F") + bar.ToString() + Str("y", "") + versionText + Str("5", "çípø\n") + bar.ToString() + Str("å", "¾ÅA*õW¶Æ\u0016û\u008A"), Array.Empty<object>()), 534);
			bool hasLaunchedBefore = false;
			bool lastLaunchCompleted = true;
			bool welcomeShown = true;
			int launchCount = 0;
			SplashWindow splash = null;
			bool showBrainChooser = false;
			try
			{
				// These assignments fill static fields that later steps and the handlers
				// registered below depend on, so they must run before anything else in the try
				// block.
				application = app;
				desktopUtilities = resolver.Resolve<INativeDesktopUtilities>();
				fileSystem = resolver.Resolve<IFileSystem>();
				serverSettings = resolver.Resolve<ServerSettings>();
				desktopIntegration = resolver.Resolve<IDesktopIntegration>();
				settings = resolver.Resolve<DesktopSettings>();
				userAgent = new UserAgent(resolver.Resolve<PlatformInfo>().Name);
				accountManager = resolver.Resolve<IAccountManager>();
				activityMonitor = new ActivityMonitor();
				idleMonitor = new IdleMonitor();
				syncService = resolver.Resolve<ISyncService>();
				notificationService = resolver.Resolve<INotificationService>();
				dialogService = resolver.Resolve<IDialogService>();
				shortcutManager = new ShortcutManager();
				dropHandler = new DropHandler();
				printManager = new PrintManager();
				searchService = resolver.Resolve<ISearchService>();
				attachmentService = resolver.Resolve<IAttachmentService>();
				networkService = resolver.Resolve<INetworkService>();
				licenseService = resolver.Resolve<ILicenseService>();
				platform = resolver.Resolve<PlatformInfo>();
				// Opening and closing a dialog both go to the same handler, OnDialogEvent.
				dialogService.DialogOpened += new EventHandler<DialogEventArgs>(OnDialogEvent);
				dialogService.DialogClosed += new EventHandler<DialogEventArgs>(OnDialogEvent);
				syncService.SyncStateChanged += new EventHandler<SyncStateEventArgs>(OnSyncStateChanged);
				Version lastRunVersion;
				// If the stored value is missing or unparseable, TryParse leaves lastRunVersion
				// null and the downgrade check is skipped.
				Version.TryParse(settings.LastRunVersion, out lastRunVersion);
				Version runningVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
				// Refuses to start when the data was last used by a newer build, for example last
				// 3.2 against running 3.1, unless allowDowngrade is set. It warns the user and
				// quits before any setting or database is touched.
				if (lastRunVersion != null && lastRunVersion > runningVersion && !allowDowngrade)
				{
					log.Error(LogEntry.Create(Str("á×ÞÙÕ\u00A0«¥±°\u0088Í\u009D\u0088#d~l?UYUI6 >0pE!\u001A\u0014¡þêäîÍÄÜ\u0099¦µ¡¸ü\u008E\u008F\u0085\u0099 coa}AKB]\u0005f", "ÂlQ AøWG}®¨_\\") + string.Format("{0}", lastRunVersion) + Str("T¡ÞêäîÍÄÜ\u0099", "-2o«\\ÎÓÄç") + string.Format("{0}", runningVersion), Array.Empty<object>()), 573);
					dialogService.Ask(Localizer.Get(Str("", "\u008FuîÀ\u000BQ·â\u0014"), new string[] { lastRunVersion.ToString() }), Localizer.Get(Str("ÀþáõÓ\u0086âßÓ\u00AD¦§´¶\u0082\u009C\u0086\u0095ke@|QRGGY'", "¸\u0002ôÕôR}"), 1, new string[] { runningVersion.ToString(), lastRunVersion.ToString() }), new string[] { Localizer.Get(Str("~6>%71H\"?", ""), 0, false) });
					Quit(false, true, false, false, false);
					return;
				}
				settings.LastRunVersion = buildVersion.ToString();
				Version installedUpdate = settings.InstalledUpdateVersion;
				// The recorded update version is cleared before it is compared, so a failed update
				// is reported on one launch only, not on every later start.
				settings.InstalledUpdateVersion = null;
				// A recorded update that does not equal the running version means the installer
				// did not take effect. Version's != operator compares by value.
				if (installedUpdate != null && installedUpdate != runningVersion)
				{
					log.Error(LogEntry.Create(Str("UkREYT_1%<4A\u001F\u000E\u0005]îþáí\u0080ÒÞÑÝ·¯µø½\u0093\u0099Ô\u009Fjlw}mCC@\u001B4,\"$7\n\u0002S\u001EäüêõéÁÏ\u0092Ì°¨\u00A0õ®\u0086\u0099\u0085\u0099rs 5PBYE\u0018I#?'2\r\u0007P\u0002\u000EáíçÿÅ\u0088ÛÙ\u0087ä", "") + string.Format("{0}", installedUpdate) + Str("V_ÅøæéÇÇÄ\u0097È\u00A0¾\u00A0³\u008E\u0086ÕÖ", "\u001F×r\u000F=çó¬") + string.Format("{0}", runningVersion), Array.Empty<object>()), 584);
					string retryButton = Localizer.Get(Str("", ""), 0, false);
					// Ask returns the label of the chosen button, so the result is compared with
					// the localized retry label held in retryButton.
					if (dialogService.Ask(Localizer.Get(Str("", "úz°{\u0088sÉ\u008E·\\1@\u0081"), 0, false), Localizer.Get(Str("\u001A\u0014\u001F\u001B\t¬ÏñþòÀÈçÕ\u0094¸«·©\u0081¿\u009D·d\u007FYsoWB]W", ""), 1, false), new string[] { retryButton, Localizer.Get(Str("", "\u008Flî½Ø!"), 0, false) }) == retryButton)
					{
						// The URL is opened and the app quits on the application thread.
						// LaunchAsync returns right away, so none of the later startup steps run.
						Xwt.Application.ExecuteOnApplicationThread(() =>
						{
							if (PlatformInfo.IsWindows)
							{
								Host.OpenUrl(Str("", "¹YÖ¥Í\u0090\u009CJ") + installedUpdate.ToString(), true);
							}
							else
							{
								Host.OpenUrl(Str("£¦\u00AD\u0090\u0094ÔÚÓpcw{RFG[\u0012 %<w;\t\u001A\u001A\u0017íèôºéÌÂ×Õ¶»â£\u00AD\u0080\u008A\u0086\u009C>~2", "EB÷Lâ\u0089\u00A0í") + installedUpdate.ToString(), true);
							}
							Quit(false, true, false, false, false);
						}, true);
						return;
					}
				}
				// A proxy is pushed to the network service only when one is configured; otherwise
				// the service keeps its own default.
				if (settings.ProxyAddress != null)
				{
					networkService.ProxyAddress = settings.ProxyAddress;
					log.Warning(LogEntry.Create(Str("ÎüúÌÎÕÓ\u009E²£¡±\u0088\u0086\u0088Ö\u0099l~vyUG]O\u001D0$r\u0002\u001BW\u0013(", "èãGyýá\u0005"), new object[] { settings.ProxyAddress }), 602);
				}
				// Host.OsVersion must be set here, because the unsupported-OS message and the log
				// lines below read it.
				Host.OsVersion = desktopUtilities.GetOsVersion();
				string osName = PlatformInfo.IsMac ? Str("y\\R'%&+", "xÓ\u001CÅê\nâw*") : Str("\u000E\u000B\u00127,", "ø\u001EöUu\u008EÑ");
				log.Info(LogEntry.Create(osName + Str("zLH", "Îe\\É@\u008C2") + Host.OsVersion, Array.Empty<object>()), 608);
				log.Info(LogEntry.Create(Str("", "") + string.Format("{0}", settings.IsOfflineMode), Array.Empty<object>()), 609);
				if (platform.IsUnsupportedVersion)
				{
					dialogService.ShowMessage(Localizer.Get(Str("", "ÂHlí*ø±ýv~×S\u008AF"), 0, false), Localizer.Get(Str("<òõáç²öÄÂÍÏ¶¢¦¯\u0087\u008D¿\u0087\u009Btl`rLNcNM1)>", "}}\u009AãÇcòÙýF\u0012ek@"), 1, new string[] { Host.OsVersion }));
					log.Warning(LogEntry.Create(Str("\u0004\u001F6\t\0\u001B\u0012\u0015lg~qHCZ]T¯¦¹°\u008B\u0082\u0085\u009C\u0097îáøóÊÍÄßÖ.!83*r`fi\u0013\u001A\u001E\n\u000B#)T4ÒÌÂÖÊìâô\u009A\u0092\u0091\u009C\u0082\u0098©Ë¶¼UMLBX`!", "") + Host.OsVersion + Str("", "\t|CËS\u0002\u008C9"), Array.Empty<object>()), 613);
				}
				if (PlatformInfo.IsMac && desktopUtilities.IsRunningTranslated())
				{
					log.Info(LogEntry.Create(Str("", "\u00AD±ð\u0004©\u0083*,"), Array.Empty<object>()), 618);
				}
				string dataFolder = GetDataFolder();
				log.Info(LogEntry.Create(Str("", "") + dataFolder, Array.Empty<object>()), 623);
				// Being on a network drive only adds a warning to the log; startup carries on.
				if (application.GetService<INativeClientUtilities>().IsOnNetworkDrive(dataFolder))
				{
					log.Warning(LogEntry.Create(Str("§¾\u0091èãð", "") + dataFolder + Str("»ËÚ\u0090ÓÛ±©°®\u0084\u008CÏ\u0097\u008E%m3hDE@BXd;3-\u0008GD_V\u0089\u00A0»²¿òÅÝÈâ\u00A0£÷\u0090ª¸Ó¨GJ_ZS`bw\u007F\u0005he|wn", "1ô±Ã¢]VX·\u0018¦"), Array.Empty<object>()), 625);
				}
				if (PlatformInfo.IsMac)
				{
					RenderSettings.ConfigureForMac();
					desktopUtilities.ApplyOfflineMode(settings.IsOfflineMode);
				}
				// Software rendering turns on when the user setting asks for it, or when
				// SoftwareRenderingOnRemote is set and this is a remote session. An unsupported
				// GPU forces it below as well.
				softwareRendering = settings.UseSoftwareRendering;
				if (settings.SoftwareRenderingOnRemote && desktopUtilities.IsRemoteSession())
				{
					softwareRendering = true;
				}
				if (desktopUtilities.IsGpuUnsupported() || softwareRendering)
				{
					RenderSettings.UseSoftwareRendering();
					WelreLio.Client.Rendering.GpuSettings.Disable();
				}
				// The previous run's flags are copied into locals before being overwritten,
				// because the startup-help decision further down needs the old values.
				startupView = settings.StartupView;
				hasLaunchedBefore = settings.HasLaunchedBefore;
				lastLaunchCompleted = settings.LastLaunchCompleted;
				welcomeShown = settings.WelcomeShown;
				launchCount = settings.LaunchCount;
				settings.HasLaunchedBefore = true;
				// LastLaunchCompleted stays false until the delayed callback near the end sets it.
				// A crash before then leaves it false, and the next launch reads that as an
				// unfinished previous run.
				settings.LastLaunchCompleted = false;
				log.Info(LogEntry.Create(Str("", ""), Array.Empty<object>()), 652);
				// Whether the database already exists picks the splash status text, and its
				// negation is passed to the splash as well.
				bool databaseExists = resolver.Resolve<IDatabaseService>().Exists();
				string splashStatus = databaseExists ? Localizer.Get(Str("", ""), 0, false) : Localizer.Get(Str("Ó÷ÄÀÜÝï\u0089\u00AD¹¨\u0090Å»\u0097h|fwqMQ[W'", ""), 0, false);
				splash = new SplashWindow(splashLogo, settings.SplashTheme, true, splashStatus, !databaseExists);
				splash.Show();
				log.Info(LogEntry.Create(Str("", ""), Array.Empty<object>()), 661);
				// The database is opened before the account manager initializes; if initialization
				// fails, the app quits.
				resolver.Resolve<IDatabaseService>().Open();
				log.Info(LogEntry.Create(Str("·\u0089\u0080\u008Em{uZ{QMw[5)", "Éõ\"\u0004½"), Array.Empty<object>()), 666);
				if (!accountManager.Initialize())
				{
					Quit(false, true, false, false, false);
					return;
				}
				// The count is taken before LoadAccounts, and it later decides whether the brain
				// chooser is shown.
				int accountCount = accountManager.GetAccountCount();
				log.Info(LogEntry.Create(Str("", ""), Array.Empty<object>()), 675);
				accountManager.LoadAccounts();
				// Migration runs on a thread-pool thread so the splash stays responsive. A
				// migration exception is only logged, and startup continues on the database as it
				// stands.
				await Task.Run(() =>
				{
					log.Info(LogEntry.Create(Str("", "é&}Ã\u00024ùjäË³"), Array.Empty<object>()), 682);
					try
					{
						resolver.Resolve<IDatabaseService>().Migrate();
					}
					catch (Exception ex)
					{
						log.Error(LogEntry.Create(Str("¦\u0092\u0092\u009Dpsgzr\u0003IPMX.9t,\n\0\u001C\u0012^äøçÿÌØÛßÓ£ë¦¶À\u0095\u009B\u009BÜibukASAG\u0006c", "\u008B½ñ¨pÜvýL×\u0084G") + string.Format("{0}", ex), Array.Empty<object>()), 686);
					}
				});
				log.Info(LogEntry.Create(Str("_q}PLC_})%64\u0015*\u001D\u0017\u0014êø", "§\u0083hy\u009B\"§óS&Câã\u0012"), Array.Empty<object>()), 690);
				accountManager.RestoreSessions();
				log.Info(LogEntry.Create(Str("\\I@YZ,-\u001D60\u0004\u000B\u0016\u0008¯ÁáÿéÍÊÞÐº¢", "9ª¦\u0094SaU"), Array.Empty<object>()), 693);
				EventAggregator.Initialize();
				log.Info(LogEntry.Create(Str("", "gYJìkr¶¾¦"), Array.Empty<object>()), 696);
				List<string> missingFolders = accountManager.GetMissingFolders();
				if (missingFolders.Count > 0)
				{
					log.Info(LogEntry.Create(Str("/\n\u0002?åïÐëÁÎÀñÝ·«\u0095±\u00AD\u0083\u008E\u0080\u0094qctk?@BAU&i", "ML$ªmú\u008Eù") + string.Format("{0}", missingFolders.Count) + Str(",q{E", ""), Array.Empty<object>()), 700);
					// The splash is dismissed first so the dialogs that follow are not hidden
					// behind it.
					splash.Dismiss();
					// When every brain folder is missing, the data folder itself is most likely
					// wrong, so the user can pick another folder or quit. When only some are
					// missing, they are listed in a message and startup goes on.
					if (missingFolders.Count == accountManager.BrainFolders.Count)
					{
						log.Error(LogEntry.Create(Str("\0\tr?\t\u000B\u000B\u0006\\àâôûô\u0086ÞÁÖ¯¨¢®äÅ¯\u009C\u008Fnm~0j\u0005JZT%h.8$D\u001D\u0013\u0015éã®÷îÂÃß\u0095Û¤í²²\u008E\u008CÐ\u009E\u0090&v$f\u000C\tqDU,\"4z\u0015\0\nV\u0008÷îà¹ÔÈ\u008EÆÙ¯¯²¬ÿ\u0092\u0085\u0091ÛAxpqqU\rXT!($>1\u000BB]T", "Vil\u0018s\u008E;\u000C½"), new object[] { GetDataFolder() }), 707);
						string answer = dialogService.Ask(Localizer.Get(Str("`[Q^P6\n<6\u0005\r\u001D5\u0015áèù·ôÎÚÙÙ", "`½Ì7jf"), 0, false), Localizer.Get(Str(";òæçûïåÅÝÜÚ´\u008E¼¾\u0081\u0082Þ²\u0090rdf~dF\\S[7\u0001:)\u0012\u0001\u0001\u0011", "éá,\u0081Vs:É\u0086;\u008BÓ;"), new string[] { GetDataFolder() }), new string[] { Localizer.Get(Str("ÕòÉÆÓ×¤é\u008F¥¬\u008F\u0083\u0092\u0099tna{2r_XL", "\u009FÉNÞp\u0086~è"), 0, false), Localizer.Get(Str("", "k)Vá®ö"), 0, false) });
						if (answer == Localizer.Get(Str("g^RS/;\t91\0\u000E\0:èâíþ²ðÏÝÝÜ²\u008F¦º\u008B\u0087\u0083±\u0091jiqi", "\u008DÛ¾ü6ì\u009B"), 0, false))
						{
							Xwt.SelectFolderDialog folderDialog = new Xwt.SelectFolderDialog(Localizer.Get(Str("", "7\tDH&\rñ·"), 0, false));
							if (!folderDialog.Run(WindowManager.MainWindow))
							{
								// Cancelling the folder picker returns from LaunchAsync with the
								// launch left unfinished.
								return;
							}
							await ChangeDataFolderAsync(folderDialog.Folder, true);
						}
						else if (answer == Localizer.Get(Str("ZOJCTR'd\u0010(/\n\u0004\u0017\u001Aöàÿù°ôÙÚÎ", "I£ø3ãb\u008Cû\u0095"), 0, false))
						{
							Quit(true, true, true, true, false);
						}
					}
					else
					{
						log.Error(LogEntry.Create(Str("Xa\nWQS#>t8\n\u000C\u0013\u001C^öùþ÷ÀÚÖ\u008C\u009D¿û¯ù\u008F\u0092\u009AÕ\u0093b+i(]\u0007LG]*$q<=F\u000B\u001D\u0017çú°öìÀ\u008CÞÓ²»¦¸ºÄ\u0084\u0080Ùog{6kEG[]n", "2.ÒèÊ²Ò\u001Eh\u0096\u001F!+"), new object[] { missingFolders.Count, accountManager.BrainFolders.Count }), 721);
						dialogService.ShowMessage(Localizer.Get(Str("", "*önSèüV\u001Eu"), 0, false), Localizer.Get(Str("G~rsO[iYQ . \u001A\u0008\u0002\r\u001ERÀåäôûÈÙòÒ¬\u00AD\u0094¶ª\u0084ª\u009C\u0096flbd", "]áKzÐ"), new string[] { string.Join(Str("\u001A:>", ""), missingFolders) }), new string[] { Localizer.Get(Str("", ".È¯;}Kl "), 0, false) });
					}
				}
				log.Info(LogEntry.Create(Str("", "\\î?Þ\u008D"), Array.Empty<object>()), 726);
				resolver.Resolve<INativeClientUtilities>().SetDataFolder(GetDataFolder());
				// The thumbnail cache is resolved here, but the returned instance is not kept.
				resolver.Resolve<IThumbnailCache>();
				RegisterServices();
				log.Info(LogEntry.Create(Str("®\u008A\u008Dsilb_QEVU%#\u000C<2\u0002\u0018\u0008>\u0016êèç", ""), Array.Empty<object>()), 734);
				InitializeUserInterface();
				string tempFolder = fileSystem.GetTempFolder();
				// The temp folder is deleted recursively at each start. A failure, such as a file
				// still in use, is only logged.
				if (Directory.Exists(tempFolder))
				{
					log.Info(LogEntry.Create(Str("", "") + tempFolder, Array.Empty<object>()), 740);
					try
					{
						Directory.Delete(tempFolder, true);
					}
					catch (Exception ex)
					{
						log.Warning(LogEntry.Create(Str("BvvyS^XWQf:<2\u000E\u000CP\u0013\u001BééçóÏÏ\u008FÂØ©»ò½\u0089\u0095\u008B\u0096\u0088kyk9{", "Bè\u0005Ööð") + tempFolder + Str("e\u0005f", "") + string.Format("{0}", ex), Array.Empty<object>()), 744);
					}
				}
				log.Info(LogEntry.Create(Str("Lko}\u0003c_QK", "Ã&@ÜUD"), Array.Empty<object>()), 748);
				// Connections go online unless offline mode is set, and SSL is always enabled.
				Ixlerio.ConnectionConfig.Online = !settings.IsOfflineMode;
				Ixlerio.ConnectionConfig.Host = serverSettings.GetHost();
				Ixlerio.ConnectionConfig.Port = serverSettings.GetPort();
				Ixlerio.ConnectionConfig.UseSsl = true;
				Ixlerio.Net.HttpClientPool.Shared.Initialize();
				// && binds tighter than ||, so the reminder shows when trial days left are 0 to 7,
				// or when subscribed with 0 to 7 subscription days left. For example,
				// trialDaysLeft = 3 gives delays of 5000/5000 ms, while -1 (no trial) and not
				// subscribed gives 200/3500 ms.
				bool showLicenseReminder = trialDaysLeft < 8 && trialDaysLeft > -1 || isSubscribed && subscriptionDaysLeft < 8 && subscriptionDaysLeft > -1;
				int splashDelay = showLicenseReminder ? 5000 : 200;
				int closeSplashDelay = showLicenseReminder ? 5000 : 3500;
				IImportService importService = resolver.Resolve<IImportService>();
				log.Info(LogEntry.Create(Str("ÔðÎÃíÚÎ±¿¡¬º\u0082¯\u0086\u009Ajdb", "¸\u0088\u009C´¶Ö"), Array.Empty<object>()), 760);
				// Pending imports are processed off the UI thread. The splashDelay wait applies
				// only when there are none, since the imports already take time.
				List<PendingImport> pendingImports = accountManager.GetPendingImports();
				if (pendingImports.Count > 0)
				{
					log.Info(LogEntry.Create(Str("\u00142\0\r\u001D9îúýãíÐÎÖû²¦§»¯ÃÇÑ\u009Bor`a&\u0003", "") + string.Format("{0}", pendingImports.Count), Array.Empty<object>()), 763);
					await Task.Run(() =>
					{
						accountManager.ProcessImports(pendingImports, importService);
					});
				}
				else
				{
					await Task.Delay(splashDelay);
				}
				if (PlatformInfo.IsWindows)
				{
					// The granted flag is reset to false before the work and set to true only
					// after the grant task finishes. A run cut short in between leaves it false,
					// so the next launch asks again.
					bool permissionsGranted = settings.FolderPermissionsGranted;
					log.Debug(LogEntry.Create(Str("", "¸0¬MN«#îiÖ\u0099<Â\u0099Ï\u0007â") + string.Format("{0}", permissionsGranted), Array.Empty<object>()), 773);
					settings.FolderPermissionsGranted = false;
					bool grant = true;
					// Once permissions were granted on an earlier run, the grant is repeated
					// without asking.
					if (!permissionsGranted)
					{
						string allowButton = Localizer.Get(Str("", "iFe\u008Dø°Èç"), 0, false);
						grant = dialogService.Ask(Localizer.Get(Str("\u00A0\u0082\u0092\u0098nlT~mDN__\u0012-.$>\u000CE&\u0010ôëë", "t\u0017mìÑÉ\u0014z"), 0, false), Localizer.Get(Str("i][#$*\u00124\u0017\n\u0010\u0015åÔëôîÀÂ\u009FõÚµ¾µ¼\u0087", "´\u0010}éÎL\u008A/ÐW"), 0, false), new string[] { Localizer.Get(Str("/\u001F\u0019\u001DêèÐòÑÈÒÛÛ\u0096©²¨\u0082\u0080Á²\u0094vmqvD{JWO'#", "\u0010IÅKñ"), 0, false), allowButton }) == allowButton;
					}
					if (grant)
					{
						log.Debug(LogEntry.Create(Str("", "³âÞóU¢'ê?¾v"), Array.Empty<object>()), 787);
						// Grant errors are caught and logged inside the task, so the flag below is
						// still set to true after a failed grant.
						await Task.Run(() =>
						{
							try
							{
								string folder = GetDataFolder();
								resolver.Resolve<INativeClientUtilities>().GrantFolderPermissions(folder, Str("", "Û³â\u0006É¹ªÊ\u0093¨"), true, false);
							}
							catch (Exception ex)
							{
								log.Error(LogEntry.Create(Str("", "-Þ\u009A µÓà®") + ex, Array.Empty<object>()), 795);
							}
						});
						log.Debug(LogEntry.Create(Str("&\u0018\u0014ðâóõ\u0080ÔËÔÎ\u00A0¢ñ¯¾\u0095Í\u0097\u0094nz}}kCI\u001A", "jÉ'\u0014uOµ\u0082\u001BD"), Array.Empty<object>()), 798);
						settings.FolderPermissionsGranted = true;
					}
					else
					{
						log.Debug(LogEntry.Create(Str("yZQO6$:<B\0\u001E\u001E\nìíÿºÒÍÎÄÞ¬åü÷", ""), Array.Empty<object>()), 802);
					}
				}
				// The splash closes after closeSplashDelay. If the version has expired, the user
				// is told, a page is opened and the app quits.
				Host.RunAfter(closeSplashDelay, () =>
				{
					splash.Dismiss();
					if (versionExpired)
					{
						dialogService.ShowMessage(Localizer.Get(Str("", "ïü®8Ø#ß%"), 0, false), Localizer.Get(Str("", "\u001Cã÷Ùêø.ð"), 1, false), new string[] { Localizer.Get(Str("ÎæîÕÇÁ\u0098ò\u008F", "\u0013;â[\t,Ûú\u0086"), 0, false) });
						Host.OpenUrl(Str("$'.\u0011\u001BUYRóüå·ÔÏË×Î¢£¿ö¼\u0089\u0080Û\u008Fkosj~OC\u0005\t", "D\u008B?=ç*vÌ"), true);
						Quit(false, true, false, true, false);
					}
					return false;
				});
				log.Info(LogEntry.Create(Str("", "\u0010yp¦4|") + GetDataFolder() + Str("d", ""), Array.Empty<object>()), 818);
				try
				{
					// Opening the lock file with File.Open(path, FileMode.Open) requests
					// read/write access with no sharing, so it throws when another process holds
					// the file or access is denied. The handle is closed at once, since the open
					// only serves as a probe.
					string lockFile = Path.Combine(GetDataFolder(), FileNames.LockFile);
					if (File.Exists(lockFile))
					{
						using (File.Open(lockFile, FileMode.Open))
						{
						}
					}
				}
				catch (Exception ex)
				{
					log.Error(LogEntry.Create(Str("", "\u008EÁµ\u008EGõ") + GetDataFolder() + Str("¦¯ÓåÇÎÂÍ©¨\u00A0ïü", "Mt\u0004Â6") + string.Format("{0}", ex), Array.Empty<object>()), 828);
					// The message key depends on the platform, and the data folder path is filled
					// into the message. The app then exits without running the remaining steps.
					string messageKey = PlatformInfo.IsWindows ? Str("x69=+N!\u000F\u001C\u0010æîÅ÷ÞÅÎÑÈ±\u008B¢¶·\u008B\u009Fµ\u0095nmueSDO", "=\u0088ð\u00868") : Str("", "");
					dialogService.ShowMessage(Localizer.Get(Str("", "ÌÍa`\u0080"), 0, false), Localizer.Get(messageKey, new string[] { GetDataFolder() }));
					Xwt.Application.Exit();
					return;
				}
				// The chooser is shown when there were no accounts at startup, or when the user
				// turned off reopening the last brain.
				showBrainChooser = accountCount == 0 || !settings.ReopenLastBrain;
				log.Info(LogEntry.Create(Str("É©§ºº¹·\u0083\u009D\u008E@}{~xJ_[Z!3':2'\u0003\u0010\u0014\u0010á\u00AD", "") + string.Format("{0}", showBrainChooser), Array.Empty<object>()), 836);
				// Subscribed users do not get the startup brain opened here even when the chooser
				// is off.
				if (!isSubscribed && !showBrainChooser)
				{
					OpenStartupBrain(null, false);
				}
				if (showBrainChooser)
				{
					// The chooser opens shortly afterwards and only if it is not already open, so
					// it is not shown twice.
					Host.RunAfter(100, () =>
					{
						splash.Dismiss();
						if (!BrainChooser.IsOpen)
						{
							ShowBrainChooser(true);
						}
						return false;
					});
				}
				// SingleOrDefault throws if two available brains share the stored id, and that
				// exception reaches the fatal handler. An id with no available match is reset to
				// NoBrainId.
				if (accountManager.Brains.SingleOrDefault(brain => brain.Id == settings.LastBrainId && brain.IsAvailable) == null)
				{
					settings.LastBrainId = BrainInfo.NoBrainId;
				}
				// The fallback prefers the first available brain owned by the user, then one they
				// can edit, then one they can view, then any available one. For example, with
				// available brains A (Viewer) and B (Editor), B is picked. With none available,
				// the id stays NoBrainId.
				if (settings.LastBrainId == BrainInfo.NoBrainId)
				{
					List<BrainInfo> availableBrains = accountManager.Brains.Where(brain => brain.IsAvailable).ToList();
					BrainInfo candidate = availableBrains.Where(brain => GetAccessLevel(brain) == AccessLevel.Owner).FirstOrDefault();
					if (candidate == null)
					{
						candidate = availableBrains.Where(brain => GetAccessLevel(brain) == AccessLevel.Editor).FirstOrDefault();
					}
					if (candidate == null)
					{
						candidate = availableBrains.Where(brain => GetAccessLevel(brain) == AccessLevel.Viewer).FirstOrDefault();
					}
					if (candidate == null)
					{
						candidate = availableBrains.FirstOrDefault();
					}
					if (candidate != null)
					{
						settings.LastBrainId = candidate.Id;
					}
				}
				log.Info(LogEntry.Create(Str("", "Á·Ï\u0092jx\u009Dë"), Array.Empty<object>()), 880);
				// The sync service receives a readiness check that reads isReady and a callback
				// that opens a brain. The callback moves to the application thread before opening
				// a window and publishing BrainOpenedEvent.
				resolver.Resolve<ISyncService>().RegisterOpenHandler(() => isReady, (Guid brainId) =>
				{
					Xwt.Application.ExecuteOnApplicationThread(() =>
					{
						BrainSession session;
						WindowManager.Open(brainId, null, out session);
						EventAggregator.GetEvent<BrainOpenedEvent>().Publish(new BrainOpenedArgs(MainView.Instance));
					}, true);
				});
				startupBrainId = settings.LastBrainId;
				SessionManager.SessionExpired += new EventHandler<SessionEventArgs>(OnSessionExpired);
				// Help is shown after an unfinished previous launch, as when hasLaunchedBefore is
				// true and lastLaunchCompleted is false. It is also shown while the welcome has
				// not been seen and fewer than 5 launches were counted.
				bool showStartupHelp = hasLaunchedBefore && !lastLaunchCompleted || !welcomeShown && launchCount < 5;
				log.Info(LogEntry.Create(Str("", "ïX¸Q\u00A0I") + string.Format("{0}", showStartupHelp) + Str("·ÿÕÜßÓ¢©»¿²\u008A¼\u0093\u008AS}axtJL\u0008", "Sú\u000F:v\u000C") + string.Format("{0}", hasLaunchedBefore) + Str("Ï\u0097\u008Du`zy@\\FYS\u0017> /\t\u0011\u000B\u00111êäøõþÊùÝÖ§óð", "") + string.Format("{0}", lastLaunchCompleted) + Str("t7\u0003\u001A\u00042\u0006ìøÄûÒæÀÄÐ¥§è", "\u001A|\u00876") + string.Format("{0}", welcomeShown) + Str("", "Ì\u0089õ¶Â\u0013o") + string.Format("{0}", launchCount), Array.Empty<object>()), 892);
				MainView.ShowStartup(showStartupHelp, showBrainChooser);
				// Only after stableRunDelay is the launch recorded as completed, which clears the
				// crash signal set earlier.
				Host.RunAfter(stableRunDelay, () =>
				{
					settings.LastLaunchCompleted = true;
					return false;
				});
				// The update check runs in the background. Its exceptions go to the log through
				// TaskHelper and never reach the fatal handler below.
				TaskHelper.EnableExceptionLogging(Task.Run(() =>
				{
					UpdateChecker.CheckForUpdates();
				}));
				if (onLaunched != null)
				{
					onLaunched();
				}
				NetworkMonitor.ConnectivityChanged += new EventHandler<ConnectivityEventArgs>(OnConnectivityChanged);
				TaskHelper.EnableExceptionLogging(Task.Run(() =>
				{
					// The background work waits 10 seconds before starting backups, usage tracking
					// and sync.
					Thread.Sleep(TimeSpan.FromSeconds(10d));
					backupService = resolver.Resolve<IBackupService>();
					backupService.Start(true);
					AccountUsageTracker usageTracker = resolver.Resolve<AccountUsageTracker>();
					usageTracker.SetAccountsProvider(new AccountUsageTracker.GetAccountsInUse(CollectAccountsInUse));
					usageTracker.UsageChanged += new EventHandler<AccountUsageEventArgs>(OnAccountUsageChanged);
					// Only brains with a cloud id are synced. OrderBy on a bool puts false first
					// and is stable, so the startup brain syncs last: X, Startup, Y becomes X, Y,
					// Startup.
					foreach (BrainInfo brain in accountManager.Brains.Where(b => b.CloudId != Guid.Empty).OrderBy(b => b.Id == startupBrainId).ToList())
					{
						StartSync(brain, false);
					}
				}));
				// launchCompleted is set while the delayed backup and sync task may still be
				// pending.
				launchCompleted = true;
				// A preview of the blank page is created and disposed at once, and no reference to
				// it is kept.
				WebPreview preview = new WebPreview(DesktopResources.BlankPage, null);
				preview.Dispose();
				log.Info(LogEntry.Create(Str(">\0\u001Aðý°ÔñÈÜßßµ\u00AD«", ""), Array.Empty<object>()), 939);
			}
			catch (Exception ex)
			{
				// Every exception thrown on the awaited startup path lands here and is reported as
				// fatal. Exceptions inside the fire-and-forget tasks above are only logged.
				Host.ReportFatalError(Str("eI%9&", "é\u0090\u0013¨¯À^kn"), ex, true);
			}
		}
	}
}
