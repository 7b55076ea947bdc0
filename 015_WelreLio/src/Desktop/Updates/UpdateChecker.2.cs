/*
 * Runs update checks for the desktop app, started at startup or on request, each on a thread-pool
 * task. CheckForUpdatesAsync first offers to install a copy that was already downloaded. Otherwise
 * it asks an update service for a regular update and, when none differs from the running version,
 * looks for a major one. Progress and results go to the UpdateView's status line and dialogs, and
 * the settings record which versions were notified, downloaded or are being installed. A
 * per-instance counter lets a startup check run only before any other check of that instance has
 * got past the downloaded-copy branch.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Licensing;
using WelreLio.Client.Services;
using WelreLio.Core;
using WelreLio.Core.Results;
using WelreLio.Core.Updates;
using WelreLio.Core.Updates.Models;
using WelreLio.Diagnostics;
using WelreLio.Diagnostics.Logging;

namespace WelreLio.Desktop.Updates
{
	public class UpdateChecker
	{
		/// <summary>
		/// Used when the stored platform name cannot be parsed as an UpdatePlatform.
		/// </summary>
		public const UpdatePlatform DefaultPlatform = UpdatePlatform.Windows;

		private readonly IPlatformUpdateLogic _platformUpdateLogic;
		private readonly UpdateView _view;
		private readonly UserSettings _settings;
		private readonly IClientLogic _clientLogic;
		private readonly IServerLogicConnectorFactory _serverConnectorFactory;
		/// <summary>
		/// Incremented only by checks that reach the update service, so a check that returns early
		/// at the downloaded-copy branch leaves it unchanged.
		/// </summary>
		private int _checkCount;

		/// <summary>
		/// Static, so setting it turns off checks for every UpdateChecker instance, including
		/// checks already queued that have not yet reached their own test.
		/// </summary>
		public static bool UpdateChecksDisabled { get; set; }

		public UpdateChecker(IPlatformUpdateLogic platformUpdateLogic, UpdateView view, UserSettings settings, IClientLogic clientLogic, IServerLogicConnectorFactory serverConnectorFactory)
		{
			_platformUpdateLogic = platformUpdateLogic;
			_view = view;
			_settings = settings;
			_clientLogic = clientLogic;
			_serverConnectorFactory = serverConnectorFactory;
		}

		/// <summary>
		/// Skips the check if checks are turned off or this instance has already run one; otherwise
		/// it starts an automatic check only when the app state does not skip updates and the user
		/// setting allows automatic checks.
		/// </summary>
		public void CheckOnStartup()
		{
			if (UpdateChecksDisabled || _checkCount > 0)
			{
				Log.Info(LogFormat.Format(Unscramble("\u0091¢¹§®\u008C\u0082\u0094Úc|dxsDXZYa=?2<\u0010\u000ER\u001Aèâíþ²", "Äüù\u0007¸òà7"), Array.Empty<object>()), 47);
				return;
			}
			if (!AppState.SkipAutomaticUpdates && AppState.Settings.CheckForUpdatesAutomatically)
			{
				// The check runs inside Task.Run so the caller does not wait, and both the outer
				// task and the inner async task are handed to TaskLogging.EnableExceptionLogging.
				TaskLogging.EnableExceptionLogging(Task.Run(() =>
				{
					TaskLogging.EnableExceptionLogging(CheckForUpdatesAsync(false));
				}));
			}
		}

		/// <summary>
		/// Unlike CheckOnStartup, ignores the counter and the automatic-check settings; only
		/// UpdateChecksDisabled, tested inside the check, can stop it.
		/// </summary>
		public void CheckManually()
		{
			TaskLogging.EnableExceptionLogging(Task.Run(() =>
			{
				TaskLogging.EnableExceptionLogging(CheckForUpdatesAsync(true));
			}));
		}

		/// <summary>
		/// The manual flag widens every notification gate: a manual check shows dialogs even for
		/// versions already notified and reports "nothing found" results to the user.
		/// </summary>
		private async Task CheckForUpdatesAsync(bool manual)
		{
			if (UpdateChecksDisabled)
			{
				Log.Info(LogFormat.Format(Unscramble("ÆñóËÙÛ×§ç", "u\u0004¤q\u008C.Ù4Ì;") + (manual ? Unscramble("187+", "s¼\u009Ay\u0084è9") : Unscramble("XKJ4\"#", "ÈD{¢\u0004Ï9\u0097wp")) + Unscramble("*xvvRDUO'-p%;\u0014\u0019\u0016\tõ¨éùï\u0084ÞÂÝ¡³«û", ""), Array.Empty<object>()), 69);
				return;
			}

			// A previously downloaded installer takes priority: no server call is made, and an
			// automatic check simply returns.
			if (AppState.Settings.DownloadedUpdateVersion != null)
			{
				if (manual)
				{
					Version downloadedVersion = AppState.Settings.DownloadedUpdateVersion;
					// The reply is matched against a localized button label; only a match clears
					// the stored downloaded version and starts the install.
					if (_view.Ask(Localizer.GetText(Unscramble("ÁåòöÎÏ\u0081ãÍ\u00A0ª¦¼Îµ\u008B\u0094\u0098}", "æ#\u000Bpþ\u0018"), 0, false), Localizer.GetText(Unscramble("", "\u00ADù\u0014\u0017PãÓ:æýû¤ù.\u0006\u0011Z"), 1, false), new string[] { Localizer.GetText(Unscramble("", "\u00ADë,\u009B\u0092û"), 0, false), Localizer.GetText(Unscramble("jZBI+%|\u0017\u000F", "S8`<|sÆ:è"), 0, false) }) == Localizer.GetText(Unscramble("öÎ¶½¿¹ð¼\u0089\u0080", ""), 0, false))
					{
						// The downloaded version is cleared and the installing version recorded
						// before InstallUpdate is called.
						AppState.Settings.DownloadedUpdateVersion = null;
						AppState.Settings.InstallingVersion = downloadedVersion;
						_platformUpdateLogic.InstallUpdate(downloadedVersion, true);
					}
				}
				return;
			}

			_checkCount++;
			UpdateStatus status = UpdateStatus.Create(Localizer.GetText(Unscramble("j\\]/%6v\n\u0016\t\u0015\u000Fç§ÓÿûÆÇÚÔ¦", "Ne\u000BoE\u0018À\u009CGð\u0085Yyw"), 0, false), UpdateStatus.StatusKind.Busy, ProgressStyle.Indeterminate);
			_view.ShowStatus(status);

			// Enum.TryParse also accepts numeric strings; a null or unknown name falls back to
			// DefaultPlatform.
			if (!Enum.TryParse<UpdatePlatform>(_settings.PlatformName, out UpdatePlatform platform))
			{
				platform = DefaultPlatform;
			}
			Log.Info(LogFormat.Format(Unscramble("EeqxI@^P\u001E##!z\u0014\u0018\u000B\u0017\tá«ý÷\u0080ÄÆÔÒ\u00AD¯½ø¤Ö\u0090Ú", "\u008DBðEÏ4¶"), new object[] { platform }), 96);

			IUpdateService updateService;
			Result<UpdateInfo> result;
			// Server editions query through a server connector with the update channel and false
			// as the last argument; other editions use the client's edition-specific service. The
			// same service object is reused for the major-update query below.
			if (AppState.Edition == ProductEdition.Server)
			{
				updateService = _serverConnectorFactory.CreateUpdateService();
				result = updateService.GetLatestUpdate(platform, AppState.UpdateChannel, false);
			}
			else
			{
				updateService = _clientLogic.GetUpdateService(AppState.Edition);
				result = updateService.GetUpdateForPlatform(platform);
			}

			if (((IResultBase<Result<UpdateInfo>>)result).HasErrors())
			{
				// Only the first error of the result is logged.
				Log.Error(LogFormat.Format(Unscramble("", "") + ((IResultBase<Result<UpdateInfo>>)result).Errors.FirstOrDefault(), Array.Empty<object>()), 114);
				status.Message = Localizer.GetText(Unscramble("", "ôò\u0016g"), 0, false);
				status.Kind = UpdateStatus.StatusKind.Notice;
				_view.ShowStatus(status);
				return;
			}

			UpdateInfo updateInfo = result.Item;
			Version latestVersion = updateInfo?.Version;
			// The check time is recorded only after a successful query.
			_settings.LastUpdateCheck = DateTime.UtcNow;
			Log.Info(LogFormat.Format(Unscramble("", ""), new object[] { platform, latestVersion == null ? Unscramble("ÊÞÞÕ", "") : latestVersion.ToString() }), 129);

			Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;

			// Any version that differs from the running one counts, older as well as newer; equal
			// or missing versions fall through to the major-update search.
			if (latestVersion != null && latestVersion != currentVersion)
			{
				status.Message = "";
				status.Kind = UpdateStatus.StatusKind.Idle;
				_view.ShowStatus(status);

				// Automatic checks notify only about versions above the last notified one; for
				// example, with 5.2.0 notified, 5.2.0 is logged and skipped while 5.3.0 is shown.
				if (manual || AppState.Settings.LastNotifiedVersion == null || latestVersion > AppState.Settings.LastNotifiedVersion)
				{
					bool isNewer = latestVersion > currentVersion;
					string title = isNewer ? Localizer.GetText(Unscramble("", "\u0011NH'\"íEÄ\u0098\u0085ëxj"), 0, false) : Localizer.GetText(Unscramble("ÛÏÌØÔ¥ç\u0085§º\u0084\u0098\u0096ÔGhb{w@^e_3;&93%\u001D\u0013\u0010ìæìùù", "ÈBa3\u009FºfÀ\u008C5"), 0, false);
					string message = updateInfo.Message;
					// The store redirect is chosen only for a version that is not newer, a store
					// build and no download page.
					bool redirectToStore = !isNewer && AppEnvironment.IsStoreBuild && updateInfo.DownloadPage == null;
					if (redirectToStore)
					{
						message = message + Unscramble("s\u008A", "") + Localizer.GetText(Unscramble("nXYS)*z\u000E\u0012\r\u0011\u0003\u001B«ÁòôÔÉÃãÍ\u00A0ª¦¼²\u0082\u009F\u0080\u0095vnv", ""), 0, false);
					}
					string acceptText = Localizer.GetText(Unscramble("ßËÈÜØÙë\u0099£¾\u0080\u009C\u008AØ¹j{}vNIK", "á\u00AD\u0006\u0006ð_6WRðªqÞgÃI"), 0, false);
					if (!string.IsNullOrEmpty(updateInfo.DownloadPage))
					{
						acceptText = Localizer.GetText(Unscramble("", "ç\\ï,Ä\u001C\u000BýjÞ"), 0, false);
					}

					string answer = null;
					// The dialog is built and run through Xwt.Application.Invoke; answer stays
					// null unless the dialog returns a value.
					Xwt.Application.Invoke(() =>
					{
						using (UpdateAvailableDialog dialog = new UpdateAvailableDialog(updateInfo.Version, title, message, acceptText, manual, false))
						{
							answer = dialog.Run(MainWindow.Instance);
						}
					}, false);

					if (answer == acceptText)
					{
						if (redirectToStore)
						{
							Xwt.Application.ExecuteOnApplicationThread(() =>
							{
								ExternalBrowser.Open(Unscramble("adcnV\u0016\u001C\u00156?8x)\u000C\u000E\u0010\u000Báîà»ÿÌÇ\u009EÈÍ©©¡¸\u0096\u009Aß\u0083\u0096cofzKG\u001FBN!-'?L\u001C\u001D\u0019\u0008æç÷êÈÈÁÁÕ\u00AD\u00AD", ""), true);
							}, true);
						}
						else if (updateInfo.DownloadPage != null)
						{
							Xwt.Application.ExecuteOnApplicationThread(() =>
							{
								ExternalBrowser.Open(updateInfo.DownloadPage, true);
							}, true);
						}
						else
						{
							status.Message = Localizer.GetText(Unscramble("ÞÈÉÃÙÚê\u009E¢½\u0081\u0093\u008BÛ¸k||uOFJ\\R$", "\u0092\u008FV\"Å¡"), 0, false);
							status.Kind = UpdateStatus.StatusKind.Busy;
							status.Progress = 0;
							_view.ShowStatus(status);

							// Any existing file at the installer path is deleted and its directory
							// created before downloading, so a partial earlier download is not
							// reused.
							string installerPath = _platformUpdateLogic.GetInstallerPath(latestVersion);
							if (File.Exists(installerPath))
							{
								File.Delete(installerPath);
							}
							Directory.CreateDirectory(Path.GetDirectoryName(installerPath));

							try
							{
								Log.Info(LogFormat.Format(Unscramble("", "¶Y5\u009B¦*y"), new object[] { updateInfo.DownloadLink, installerPath }), 183);
								// Each progress callback updates the same status object and
								// redraws it, so the view shows the download percentage.
								await FileDownloader.DownloadAsync(updateInfo.DownloadLink, installerPath, (int progress) =>
								{
									status.Progress = progress;
									_view.ShowStatus(status);
								});
							}
							catch (Exception ex)
							{
								// On any download failure the status is reset to idle and an error
								// dialog shows the exception message; the method then returns
								// without recording a downloaded version.
								Log.Error(LogFormat.Format(Unscramble("7c'", "\"û&\u0008xÊ\n"), new object[] { ex }), 189);
								status.Message = "";
								status.Kind = UpdateStatus.StatusKind.Idle;
								_view.ShowStatus(status);
								_view.ShowError(Localizer.GetText(Unscramble("\u000E893\t\nZ.òíñãû\u008BèÜÍ¯¤\u00A0·¹¢\u008A\u009B\u0095dl", ""), 0, false), Localizer.GetText(Unscramble("0\u0012ãåÿð°ðÜ×Ûµ\u00ADá\u0092²\u0093\u0085\u009E\u0096`lIwtHNV", "¨-\u007F\u001Fß+\u00A0ó1îq9"), 1, false) + Unscramble("½´", "ñÓ¨Ir>ù({®") + ex.Message);
								return;
							}

							status.Message = "";
							status.Kind = UpdateStatus.StatusKind.Idle;
							_view.ShowStatus(status);

							answer = _view.Ask(Localizer.GetText(Unscramble("k_\\($5w5\u0017\n\u0014\u0008æ¤ÃýþÂÔ", "µgÅL\u001272¥"), 0, false), Localizer.GetText(Unscramble("", ":\u0082ZÉ"), 1, false), new string[] { Localizer.GetText(Unscramble("/\u0001\u000Föæþ¹ÇÀß", "J?ª9Ã"), 0, false), Localizer.GetText(Unscramble("RbjQC]\u0014\u000F'", "\u0088Q\u008E§ò"), 0, false) });
							// Declining to install now stores the version as downloaded, which
							// makes the next check take the install prompt at the top of this
							// method instead of querying again.
							if (answer == Localizer.GetText(Unscramble("", ""), 0, false))
							{
								AppState.Settings.InstallingVersion = latestVersion;
								_platformUpdateLogic.InstallUpdate(latestVersion, true);
							}
							else
							{
								_settings.DownloadedUpdateVersion = latestVersion;
							}
						}
					}
				}
				else
				{
					Log.Info(LogFormat.Format(string.Concat(Unscramble("\u0010\u0007\t\u0001\u0007\u0015íí±íïÂÌÀÞâ¤µ¤\u00AD\u0084\u008B\u0096Údfb7h@^@S.&o", "æ\u009F\u0019¹ö¤RþïF\u000C&"), $"{latestVersion}"), Array.Empty<object>()), 213);
				}
			}
			else
			{
				// Stays false when major checks are off, when the query finds nothing newer, or
				// when it is skipped, which leads to the "no update" status below.
				bool majorUpdateFound = false;
				if (!AppState.MajorUpdatesDisabled)
				{
					if (manual || !AppState.Settings.IgnoreMajorUpdates)
					{
						status = UpdateStatus.Create(Localizer.GetText(Unscramble("", ""), 0, false), UpdateStatus.StatusKind.Busy, ProgressStyle.Indeterminate);
						_view.ShowStatus(status);
						// The same service is now asked with true as the last argument; a failure
						// shows a notice and ends the check.
						result = updateService.GetLatestUpdate(platform, AppState.UpdateChannel, true);
						if (((IResultBase<Result<UpdateInfo>>)result).HasErrors())
						{
							Log.Error(LogFormat.Format(Unscramble("", "»E\u008BÃSÂ.") + ((IResultBase<Result<UpdateInfo>>)result).Errors.FirstOrDefault(), Array.Empty<object>()), 233);
							status.Message = Localizer.GetText(Unscramble("", "¡ÞkìØ4\u0083öÎ\u007FÙ9»ë$"), 0, false);
							status.Kind = UpdateStatus.StatusKind.Notice;
							_view.ShowStatus(status);
							return;
						}

						updateInfo = result.Item;
						latestVersion = updateInfo?.Version;
						Log.Info(LogFormat.Format(Unscramble("ß÷ôÀ\u008BÇÉ¤¦º°ü\u008C\u0084Ñ\u009Bhf`{yO\nJ\u0008Bf?1/\u0010\0\u0015\u0001\u001Bá¬åÿÓÛÆÙÓä°ã¤Î", "¶M\u009Cî*ÜS>¶0D¤µ#"), new object[] { platform, latestVersion == null ? Unscramble("«¹¿¶", "") : latestVersion.ToString() }), 245);

						if (latestVersion != null && latestVersion > currentVersion)
						{
							status.Message = "";
							status.Kind = UpdateStatus.StatusKind.Idle;
							_view.ShowStatus(status);
							majorUpdateFound = true;

							// Only major and minor are compared, so 4.1.3 and 4.1.7 both become
							// 4.1 and an automatic check does not notify again for the second.
							Version latestMajorVersion = new Version(latestVersion.Major, latestVersion.Minor);
							Version lastNotifiedMajorVersion = null;
							if (AppState.Settings.LastNotifiedMajorVersion != null)
							{
								lastNotifiedMajorVersion = new Version(AppState.Settings.LastNotifiedMajorVersion.Major, AppState.Settings.LastNotifiedMajorVersion.Minor);
							}

							if (manual || lastNotifiedMajorVersion == null || latestMajorVersion > lastNotifiedMajorVersion)
							{
								string title = Localizer.GetText(Unscramble("f@Q[Q\"b\u0006*\u0005\t\u001B\u0013SÊîåüÒñËÇÏª¥¿\u0099©\u0087\u0084\u0098\u009Aaft", ""), 0, false);
								string message = updateInfo.Message;
								string acceptText = Localizer.GetText(Unscramble("ÚÌÍßÕ¦æ\u009A¦¹\u0085\u009F\u0097×MmndsiD@\\", "\u0092\u0019Î$Ê·Q\"+Û\u00A0E£"), 0, false);
								string answer = null;
								Xwt.Application.Invoke(() =>
								{
									using (UpdateAvailableDialog dialog = new UpdateAvailableDialog(updateInfo.Version, title, message, acceptText, manual, true))
									{
										answer = dialog.Run(MainWindow.Instance);
									}
								}, false);

								if (answer == acceptText)
								{
									if (updateInfo.DownloadPage != null)
									{
										Xwt.Application.ExecuteOnApplicationThread(() =>
										{
											string editionSuffix = "";
											if (AppState.Edition != ProductEdition.Server)
											{
												// Single throws unless exactly one licensed edition
												// matches the current one; its download code is
												// appended to the page address.
												ProductEdition editionInfo = AppState.Licensing.Editions.Single((ProductEdition edition) => edition.Edition == AppState.Edition);
												editionSuffix = Unscramble("\u0003&'013[", "") + editionInfo.DownloadCode;
											}
											ExternalBrowser.Open(updateInfo.DownloadPage + editionSuffix, true);
										}, true);
									}
									else
									{
										Log.Warn(LogFormat.Format(string.Concat(Unscramble("", ""), $"{latestVersion}"), Array.Empty<object>()), 282);
									}
								}
							}
							else
							{
								Log.Info(LogFormat.Format(string.Concat(Unscramble("", ""), $"{latestVersion}"), Array.Empty<object>()), 287);
							}
						}
					}
				}

				// A manual check reports either that the version is current or, when the query
				// returned no version, a message naming the platform; an automatic check just
				// clears the status.
				if (!majorUpdateFound)
				{
					if (manual)
					{
						if (latestVersion != null)
						{
							status.Message = Localizer.GetText(Unscramble("", "DXT]É\u0003>ãî"), 0, false);
						}
						else
						{
							status.Message = Localizer.GetText(Unscramble("ÍùöòÊË\u009Dï±¬®¢¸Ê¥\u009D¯dz|\u007FrJjDX)+/70\u0006%\u001F;\u0017çãúþÎ", "±gô{ÍVæ\u001F"), new string[] { platform.ToString() });
						}
						status.Kind = UpdateStatus.StatusKind.Notice;
						_view.ShowStatus(status);
					}
					else
					{
						status.Message = "";
						status.Kind = UpdateStatus.StatusKind.Idle;
						_view.ShowStatus(status);
					}
				}
			}
		}

		/// <summary>
		/// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
		/// first four characters cast to char; for example, with seed 400 the character at index 2
		/// is XORed with 414 % 255 = 159. The modulo binds before the XOR, and applying the same
		/// key twice returns the input.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// The logger name is produced by Unscramble when the type's static fields are initialized.
		/// </summary>
		public static readonly ILogger Log = LogManager.GetLogger(Unscramble("", "ú6¼l\u009EðÝ"));
	}
}
