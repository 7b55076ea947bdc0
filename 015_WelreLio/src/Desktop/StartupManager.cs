/*
 * Runs the desktop application's startup and shutdown and exposes the shared services and license
 * state as static members. RunAsync resolves every service into the static properties and checks
 * the stored version requirements. It then loads accounts and storage, runs the storage upgrade
 * off the UI thread, unpacks bundled archives after a version change, opens recent brains and
 * hands off to link handling, sync and license refresh on background tasks. The license properties
 * derive from DesktopSettings fields that ApplyAccountData copies from the server license. Almost
 * every member dereferences Settings, Accounts, Paths or Dialogs, so RunAsync must assign them
 * before anything else runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Client;
using WelreLio.Client.Links;
using WelreLio.Client.Model;
using WelreLio.Client.Navigation;
using WelreLio.Client.Samples;
using WelreLio.Client.Storage;
using WelreLio.Core;
using WelreLio.Core.IO;
using WelreLio.Core.Licensing;
using WelreLio.Desktop.Analytics;
using WelreLio.Desktop.Services;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop
{
	public class StartupManager
	{
		public const LaunchMode DefaultLaunchMode = LaunchMode.Normal;
		#region Fields

		/// <summary>
		/// Sixty seconds in milliseconds. RunAsync schedules Settings.RanStable to become true
		/// after this delay, and the next start reads that flag to decide whether to offer a safe
		/// start.
		/// </summary>
		private const int StableRunDelay = 60000;

		/// <summary>
		/// Backing field for CurrentAccountId; Guid.Empty here means no account has been chosen.
		/// </summary>
		private static Guid currentAccountId;

		private static readonly ILogger Log = LogManager.GetLogger(Decrypt("µ\u0080\u008A´\u008Fde}4eM\\]I+;|\u001B\u0012\u0006\u0007\u001B8æùúìðÖ", ""));
		/// <summary>
		/// Upper bound on the characters ChangeBrainsFolderAsync accepts for a new folder path: 50
		/// on Windows, 100 on other platforms.
		/// </summary>
		private static readonly int MaxFolderPathLength = AppEnvironment.IsWindows ? 50 : 100;
		/// <summary>
		/// Минимально необходимая версия.
		/// </summary>
		private static System.Version DataFormatVersion = new System.Version(10, 0, 56, 0);
		public static readonly string ProductCode = Decrypt("öýûì", "§t-~¥S°");
		/// <summary>
		/// Дата окончания работы услуг текущей лицензии.
		/// </summary>
		private static readonly System.DateTime licenseExpiration = System.DateTime.MaxValue;
		public static readonly string ThoughtDataTypeId = Decrypt("", "¬è\u0091>a");
		public static readonly string LinkDataTypeId = Decrypt("", "\u0013Z%´\u00A0\u008EK");
		/// <summary>
		/// Static initializers run in textual order, so the two id fields above are already set
		/// when these transfer types are built from them; moving these lines above the ids would
		/// build the types from null.
		/// </summary>
		public static readonly Xwt.TransferDataType ThoughtTransferType = TransferDataType.FromId(ThoughtDataTypeId);
		public static readonly Xwt.TransferDataType LinkTransferType = TransferDataType.FromId(LinkDataTypeId);
		/// <summary>
		/// Appended to an archive's file name to form the marker file that ExtractArchive leaves in
		/// the target folder after a successful extraction.
		/// </summary>
		private static readonly string ExtractedMarkerSuffix = Decrypt(">rfQAX", "ñ-\u0097Y×I`#\u009B");
		/// <summary>
		/// Re-entrancy guard for SwitchAccount. While its modal AccountWindow is open, a nested
		/// switch neither shows the main window nor opens a second login window.
		/// </summary>
		private static bool accountDialogOpen = false;
		#endregion

		#region Properties

		public static ClientApp App { get; private set; }

		public static INativeDesktopUtilities DesktopUtilities { get; private set; }

		public static DragDropService DragDrop { get; private set; }

		public static ExportService Export { get; private set; }

		public static IShellService Shell { get; private set; }

		public static bool AccountsInitialized { get; private set; }

		public static DesktopSettings Settings { get; private set; }

		public static ApiClient Api { get; private set; }

		public static AccountManager Accounts { get; private set; }

		public static UrlSchemeHandler LinkHandler { get; private set; }

		/// <summary>
		/// The getter maps an unset value (Guid.Empty) to Account.LocalId, so assigning Guid.Empty
		/// effectively selects the local account and callers never see an empty id.
		/// </summary>
		public static System.Guid CurrentAccountId
		{
			get
			{
				if (currentAccountId == System.Guid.Empty)
				{
					return Account.LocalId;
				}

				return currentAccountId;
			}
			set
			{
				currentAccountId = value;
			}
		}

		public static IFileSystemPaths FileSystem { get; private set; }

		public static IAppPaths Paths { get; private set; }

		public static INotificationService Notifications { get; private set; }

		public static IDialogService Dialogs { get; private set; }

		public static TrialInfo Trial { get; private set; }

		public static FontService Fonts { get; private set; }

		public static ShortcutService Shortcuts { get; private set; }

		public static IPreferences Preferences { get; private set; }

		public static IThemeService Themes { get; private set; }

		public static IProxySettings Proxy { get; private set; }

		public static ISpeechService Speech { get; private set; }

		public static AppEnvironment Env { get; private set; }

		/// <summary>
		/// The only service property here with a public setter; RunAsync does not assign it.
		/// </summary>
		public static UpdateChecker Updater { get; set; }

		/// <summary>
		/// Assigned from the delayed background task at the end of RunAsync, about ten seconds
		/// after start. Until then it is null, which is why Shutdown stops it with a
		/// null-conditional call.
		/// </summary>
		private static LinkListener Listener { get; set; }

		public static bool RestartRequested { get; set; }

		/// <summary>
		/// Delegates to Paths, so it fails if called before RunAsync has resolved IAppPaths.
		/// </summary>
		public static string GetBrainsFolder()
		{
			var brainsFolder = Paths.GetBrainsFolder();

			return brainsFolder;
		}

		/// <summary>
		/// Set during RunAsync from the settings flag, or from the installer check when
		/// Settings.CheckInstallation is on.
		/// </summary>
		public static bool IsNewInstallation { get; private set; } = false;

		public static bool ShowWelcome { get; private set; } = false;

		/// <summary>
		/// Дата окончания работы услуг текущей лицензии.
		/// </summary>
		public static System.DateTime LicenseExpiration
		{
			get
			{
				return licenseExpiration;
			}
		}

		/// <summary>
		/// Количество дней до окончания работы услуг текущей лицензии
		/// </summary>
		public static int DaysUntilLicenseExpiration
		{
			// Returns -1 for the no-end-date sentinel; otherwise returns whole days remaining,
			// floored at zero. For example, 3.9 days left gives TimeSpan.Days 3, and a date
			// already past gives a negative value that Math.Max turns into 0.
			get
			{
				if (licenseExpiration == System.DateTime.MaxValue)
				{
					return -1;
				}

				return Math.Max((licenseExpiration - System.DateTime.UtcNow).Days, 0);
			}
		}

		public static bool IsLicenseExpired
		{
			// A sentinel date is never expired; any other date counts as expired once it is
			// strictly before the current UTC time.
			get
			{
				if (licenseExpiration == System.DateTime.MaxValue)
				{
					return false;
				}

				return licenseExpiration < System.DateTime.UtcNow;
			}
		}

		/// <summary>
		/// Количество дней до окончания действия инсталяции
		/// </summary>
		public static int DaysUntilInstallationExpiration
		{
			// Returns -1 both for an unlimited installation and when less than one whole day
			// remains. For example, 12 hours left gives remaining.Days 0, which also yields -1.
			// Only positive whole-day counts are returned as they are.
			get
			{
				if (Settings.LicenseValidUntil == System.DateTime.MaxValue)
				{
					return -1;
				}

				var remaining = Settings.LicenseValidUntil - System.DateTime.UtcNow;

				if (remaining.Days > 0)
				{
					return remaining.Days;
				}

				return -1;
			}
		}

		/// <summary>
		/// Проверка действия текущей версии программы
		/// </summary>
		private static bool IsLicenseValid
		{
			// The version test concatenates major and minor digits into one integer: version 10.2
			// becomes "102", which must not exceed Settings.LicenseVersion. A LicenseVersion of
			// zero or less allows any version. The result also needs LicenseValidUntil to lie in
			// the future; the single & evaluates both operands.
			get
			{
				var versionAllowed = false;

				if (Settings.LicenseVersion > 0)
				{
					versionAllowed = int.Parse(string.Format("{0}{1}", Env.Version.Major, Env.Version.Minor)) <= Settings.LicenseVersion;
				}
				else
				{
					versionAllowed = true;
				}

				return Settings.LicenseValidUntil > System.DateTime.UtcNow & versionAllowed;
			}
		}

		/// <summary>
		/// Действующая инсталяция
		/// </summary>
		public static bool HasUnlimitedLicense
		{
			// Unlimited means the stored validity date equals the DateTime.MaxValue sentinel, the
			// same value DaysUntilInstallationExpiration maps to -1.
			get
			{
				return Settings.LicenseValidUntil == System.DateTime.MaxValue;
			}
		}

		/// <summary>
		/// Дата окончания работы услуг текущей лицензии.
		/// </summary>
		private static System.DateTime ServicesExpiration
		{
			get
			{
				return Settings.ServicesExpiration;
			}
		}

		/// <summary>
		/// Тип аккаунта
		/// </summary>
		public static AccountType CurrentAccountType
		{
			get
			{
				return Settings.AccountType;
			}
		}

		/// <summary>
		/// Everything except AccountType.Free counts as paid here, including None and Demo.
		/// </summary>
		public static bool IsPaidAccount
		{
			get
			{
				return !(Settings.AccountType == AccountType.Free);
			}
		}

		public static bool IsLicenseActive
		{
			get
			{
				return IsLicenseValid;
			}
		}

		/// <summary>
		/// Просмотр запрещён
		/// </summary>
		public static bool IsViewingBlocked
		{
			// Any one of the three conditions is enough. The demo check and the license check do
			// not depend on the services date. ApplyAccountData reads this to show the viewer lock
			// notice, and RunAsync passes it to the URL scheme handler as a predicate that is
			// re-evaluated on each call.
			get
			{
				return ServicesExpiration > System.DateTime.UtcNow
					|| Settings.AccountType == AccountType.Demo
					|| !IsLicenseActive;
			}
		}

		/// <summary>
		/// Requires both the date/version validity of IsLicenseValid and a Pro account type.
		/// </summary>
		public static bool IsProLicense
		{
			get
			{
				return IsLicenseValid && CurrentAccountType == AccountType.Pro;
			}
		}

		/// <summary>
		/// Сообщение о состоянии учётной записи
		/// </summary>
		public static string AccountStatusMessage
		{
			// Recomputed on every read; RunAsync passes the result to the splash window. An
			// invalid license returns one fixed text. Otherwise the text depends on whether the
			// license is unlimited, on the account type, and on whether a services date is
			// present.
			get
			{
				if (!IsLicenseValid)
				{
					return Decrypt("", "");
				}

				var message = "";
				// ServicesExpiration equal to DateTime.MinValue means no services date, so the
				// date fragment stays empty and the chosen text is joined with an empty string.
				var expirationText = ServicesExpiration > System.DateTime.MinValue
					? ServicesExpiration.ToString(Decrypt("\u0013(!S\u001E\u00AD¨öïäÝ", "B~(u¦'\u0018\u008B"))
					: "";

				// For unlimited licenses, a services date still in the future selects a text by
				// account type; an expired or absent services date selects a single fallback text.
				if (HasUnlimitedLicense)
				{
					if (ServicesExpiration > System.DateTime.UtcNow)
					{
						if (CurrentAccountType == AccountType.Pro)
						{
							message =
								Decrypt("\u0093¸¾ø\u0093\u008F\u008E\u0091\u0095po?8KCLYy0(99~7C$Zôæûÿñ\u0084", "\u008Fªj\u001FT") + expirationText + Decrypt("\u0008", "");
						}
						else if (CurrentAccountType == AccountType.Free)
						{
							message =
								Decrypt("", "8UÛï¨\u0099÷uÚå}÷") + expirationText + Decrypt("×", "");
						}
						else
						{
							message =
								Decrypt("", "óZï\u0081=c¯:ê75") + expirationText + Decrypt("g", "P\u00852A>F6");
						}
					}
					else
					{
						message =
							Decrypt("KPF\u0010{W&)=)\u0004FO8\u0012¤Ø÷ëÖÎÍÐÏí", "9\r\u0082Rd<\t\u008F");
					}
				}
				else if (CurrentAccountType == AccountType.Pro)
				{
					message = Decrypt("", "¤H³:\u008Aª") + expirationText + Decrypt("]", "");
				}
				else if (CurrentAccountType == AccountType.Free)
				{
					message =
						Decrypt("#\u001BäáÑèÀÁÁ\u0096ï¡ª¶ô¯\u0089\u0082\u008CÜqefpL\u0007", "") +
							expirationText + Decrypt("z", "î>g¿z[ÏÃp");
				}
				else if (CurrentAccountType == AccountType.Standard)
				{
					message =
						Decrypt("Óøþ¸ÓÏÎÑÕ±¬ð¶°\u0081Ì\u00A0\u009Fp\u007Fyt{V\u000CGUa", "¦\u009E\u0093ª") + expirationText + Decrypt("\u0089", "ÜÒÄ3ÍÊéû)®Ô");
				}
				else
				{
					if (ServicesExpiration > System.DateTime.MinValue)
					{
						message =
							Decrypt("\u001F$2D?\0\u0010áë®àò×ÃÝ\u0098", "") + expirationText + Decrypt("¿", "ñ®vz½m\u0096]C6µ");

					}
					else
					{
						message =
							Decrypt("\u0016?;{6\u001B\u0019\u0016\u0012«¬Ýõ\u0081ûÊÄË\u00AD¨·ªÎ", "mx$<ý\u001F");
					}
				}

				return message;
			}
		}

		public static bool StartupFinished
		{
			get;
			private set;
		}
		#endregion

		#region Публичные методы

		/// <summary>
		/// Shows the login window modally over the current main window and returns when the user
		/// closes it.
		/// </summary>
		public static void ShowLogin(
			string message = null,
			bool forceLogin = false)
		{
			new LoginWindow(message, forceLogin).ShowModal(MainWindow.Current);
		}

		public static bool IsDevelopmentBuild
		{
			get
			{
				// Compares the entry assembly's version with one fixed version. When it matches,
				// CheckVersionChange and ExtractResources act on every start, and the
				// required-version check in RunAsync is skipped.
				return System.Reflection.Assembly.GetEntryAssembly().GetName().Version == new System.Version(Decrypt("ÇÐ6#$5\u0012", "¶C@½P\u0089|!bÉ"));
			}
		}

		#endregion

		#region Приватные методы

		/// <summary>
		/// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
		/// first four characters truncated to a char. The % binds tighter than ^, so only the mask
		/// is reduced. Example: with a seed of 300, index 2 gives the mask (300 + 14) % 255 = 59.
		/// Applying the same key twice restores the input, because XOR with the same mask undoes
		/// itself.
		/// </summary>
		private static string Decrypt(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();

			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		/// <summary>
		/// Проверка версии ПО
		/// </summary>
		private static void CheckVersionChange()
		{
			var currentVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
			var lastVersion = (System.Version)null;
			// Version.TryParse leaves lastVersion null when the setting is missing or unparsable,
			// so a first run or a corrupt value is treated as a version change.
			System.Version.TryParse(Settings.LastRunVersion, out lastVersion);

			if (lastVersion == null || currentVersion > lastVersion || IsDevelopmentBuild)
			{
				Log.Info(LogMessage.Format(Decrypt("çÉ¤¦º°\u0097\u0086\u0093\u0093\u0097aujFtLXE[J2>", "ÉM´æ\u0083ü\u009E")));
				DesktopUi.OnVersionChanged();
				return;
			}

			Log.Info(LogMessage.Format(Decrypt("î¯¢¢©\u0085\u0083Î\u00A0\u008C`jf|kBWWS\"85\u000B7\t\u001F\0\u0018÷ýã¹¾ÆÙÁì¤º¼¿²\u008AÖ", "") + currentVersion + Decrypt("", "") + lastVersion));
		}

		/// <summary>
		/// Распаковка ресурсов при смене версии
		/// </summary>
		private static void ExtractResources()
		{
			var currentVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
			var lastVersion = (System.Version)null;
			System.Version.TryParse(Settings.LastRunVersion, out lastVersion);

			if (lastVersion == null || currentVersion.CompareTo(lastVersion) > 0 || IsDevelopmentBuild)
			{
				var applicationFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
				var stopwatch = new System.Diagnostics.Stopwatch();

				// The elapsed milliseconds are logged after all archives are processed, giving the
				// total extraction time.
				stopwatch.Start();
				Log.Info(LogMessage.Format(Decrypt("_a|~RDZ\\b+%9:\t\t\u0017Zãáá÷ïÝ\u008BÔÐ¬¢½õº\u0091\u0085\u009CØ", "") + lastVersion + Decrypt("\u0081ÜÀ\u0096", "\u0092Ö®\u0089") + currentVersion + Decrypt("", "Ä¦ïÚ\u0087ø@û\u0088\u000B\u0011»@¿") + applicationFolder));

				ExtractArchive(Paths.GetWebFolder(), System.IO.Path.Combine(applicationFolder, Decrypt("ÐþþûôïÎÛÕ±çª¾®", "Õ\u0083n»Nµ(3s\u001EÄï}Làö")));
				ExtractArchive(Paths.GetTemplatesFolder(), System.IO.Path.Combine(applicationFolder, Decrypt("", "\u0093\\ F\u0017ý\r")));
				ExtractArchive(Paths.GetHelpFolder(), System.IO.Path.Combine(applicationFolder, Decrypt("", "¿=k;ÜÀ\u0002\u0090G¤àã¢\u0005ê")));

				if (AppEnvironment.IsMac)
				{
					ExtractArchive(Paths.GetMacResourcesFolder(), System.IO.Path.Combine(applicationFolder, Decrypt("", "tYyc\u00ADC\u008EmMä")));
				}

				Log.Info(LogMessage.Format(Decrypt("ÿÁÜÞ²¤º¼Â\u008B\u0085\u0099\u009Ajhp;@@^VL<l53\r\r\u001CV\u001EëæâõÅÓËÑ\u009Cª¤ñ", "¹ÙÑEkÍ\u0087¬") + stopwatch.ElapsedMilliseconds));
				Settings.LastRunVersion = currentVersion.ToString();
			}
		}

		/// <summary>
		/// Skips the work when a marker file in the target folder is newer than the archive.
		/// Otherwise it deletes the stale marker, extracts with overwrite, and creates a fresh
		/// marker. A failed extraction leaves no marker, so the next qualifying run tries again. A
		/// missing archive only logs a warning and also leaves no marker. Example: a reinstall that
		/// replaces the archive gives it a later write time than the old marker, which forces
		/// re-extraction.
		/// </summary>
		private static void ExtractArchive(
			string targetFolder,
			string archivePath)
		{
			// CreateDirectory does nothing when the folder already exists, so the marker path
			// below always has a parent.
			System.IO.Directory.CreateDirectory(targetFolder);

			var markerPath = System.IO.Path.Combine(targetFolder, System.IO.Path.GetFileName(archivePath) + ExtractedMarkerSuffix);

			if (System.IO.File.Exists(markerPath))
			{
				if (System.IO.File.GetLastWriteTime(markerPath) > System.IO.File.GetLastWriteTime(archivePath))
				{
					return;
				}

				System.IO.File.Delete(markerPath);
			}

			if (System.IO.File.Exists(archivePath))
			{
				try
				{
					ZipUtils.ExtractToDirectory(archivePath, targetFolder, true);
					// File.Create returns an open stream; disposing it at once releases the handle
					// and leaves an empty marker whose write time is now, later than the
					// archive's.
					System.IO.File.Create(markerPath).Dispose();
				}
				catch (System.Exception exception)
				{
					Log.Error(LogMessage.Format(Decrypt("ôÒã\u008F©»º\u0096\u0099\u009D\u0094m*~{|S_F^&i'?7\t\tS\u0008äûûùïÍÅÕ\u0099´¯«õ§Ó\u0097Ñ\u008Co'u$a\u0019\nJ\nB", "µIóÂ\u001B\u0016úø"), archivePath, targetFolder, exception.Message));
				}
			}
			else
			{
				Log.Warn(LogMessage.Format(Decrypt("\u009Aª\u0088\u0089\u0098\u009E#lxtz\u0006I[^1i>8*E\t\u000B\u0013òü¡¶ØÜÛ×Ú´¢ªõ½\u0097Ê\u008AÈ}", ""), archivePath));
			}
		}

		/// <summary>
		/// Forwards to GetAccountType, so each call makes a license request to the server.
		/// </summary>
		private static AccountType GetAccountTypeInternal(Account account)
		{
			return GetAccountType(account);
		}

		/// <summary>
		/// Makes one license request per call. A null account, a non-success response or any
		/// exception returns null, and the exception is logged. ApplyAccountData treats null as
		/// "keep the stored license fields", and GetAccountType maps it to AccountType.None.
		/// </summary>
		private static LicenseApi.LicenseInfo LoadLicense(Account account)
		{
			if (account == null)
			{
				return null;
			}

			try
			{
				var response = Accounts.GetApi(account.Id).GetLicense(Env.ClientId);

				if (response.IsSuccess())
				{
					return response.Item;
				}
			}
			catch (System.Exception exception)
			{
				Log.Error(LogMessage.Format(Decrypt("`TP_1<&93D\u0008\u0013\u000CçïúµëËÃÝÝ\u009F²¿\u00AD²\u008C\u008EÐ\u0083\u0091&xd\u007FC]U\u0017_&/</\u000F\u001CO\u001F\u0013âä²ÿÏÕ\u008EÀÏ¦¸ñ\u0091\u009BÆ", "\u00A0 \u0084ß§³y\u001AEje¨?") + account.Id + Decrypt("PQ", "±Ç\u0006êmå\u009DÈ%óôeE\u000F") + exception));
			}

			return null;
		}

		/// <summary>
		/// Collects the distinct accounts behind the brain views open in the tabs of all main
		/// windows, deduplicated by Id. A view whose account id is not in Accounts.All is skipped.
		/// SyncService.Start receives this method as a delegate, so the set is recomputed whenever
		/// the service calls it.
		/// </summary>
		private static List<Account> GetAccountsInUse()
		{
			var accounts = new List<Account>();

			foreach (var window in MainWindow.All)
			{
				foreach (var tab in window.Workspace.TabView.Tabs)
				{
					var brainView = tab.Content as BrainView;

					if (brainView != null && !accounts.Any(account => account.Id == brainView.AccountId))
					{
						// SingleOrDefault throws if Accounts.All held two accounts with the same
						// id.
						var account = Accounts.All.SingleOrDefault(item => item.Id == brainView.AccountId);

						if (account != null)
						{
							accounts.Add(account);
						}
					}
				}
			}

			return accounts;
		}

		#endregion

		#region Подписка на события

		/// <summary>
		/// Вывод диалога с ошибкой
		/// </summary>
		private static void OnDialogRequested(object sender, DialogRequestEventArgs args)
		{
			Xwt.Application.Invoke(() =>
			{
				if (args.Title == Localizer.Translate(Decrypt("5\u0008äíÊòôÐÂÝ×î\u0092¾²®\u0082\u008E\u0094¬oW|z", ""), 0, false))
				{
					ShowLogin(args.Message, false);
					return;
				}

				using (var dialog = new MessageWindow())
				{
					dialog.Title = args.Title;
					dialog.Content =
						new SelectableLabel(args.Message)
						{
							Margin = 10,
							Wrap = WrapMode.Word,
							WidthRequest = 500,
						};

					var defaultButton = args.Buttons[0];

					dialog.AddButtons(defaultButton, args.Buttons.Skip(1).ToArray());

					// Blocks the UI-loop callback until the user answers, so args.Result is set
					// before the window is disposed.
					args.Result = dialog.ShowModal(MainWindow.Current);
				}
			}, false);
		}

		/// <summary>
		/// Called by SyncService when an account's sync status changes; the log line comes first so
		/// it is written on the caller's thread. On the application thread it copies all tabs into
		/// a list first, then updates the status indicator of every synced brain view that belongs
		/// to that account. Views without an indicator, or that are not synced, are left alone.
		/// </summary>
		private static void OnAccountStatusChanged(object sender, AccountStatusEventArgs args)
		{
			Log.Info(LogMessage.Format(Decrypt("ðÞ¨©¸¾£\u008A\u0093\u0098\u008BhyGoC]ED}--==\u0004\u000CUV", "\u007F×ùg\u0008") + args.Account.Name + Decrypt("\u0092", "ï¥!ûv\u0095Û") + args.Status));

			Xwt.Application.ExecuteOnApplicationThread(() =>
			{
				var tabs = new List<BrainTab>();

				foreach (var window in MainWindow.All)
				{
					foreach (var tab in window.Workspace.TabView.Tabs)
					{
						tabs.Add(tab);
					}
				}

				foreach (var tab in tabs)
				{
					var brainView = tab.Content as BrainView;

					if (brainView != null && brainView.IsSynced && brainView.StatusIndicator != null && brainView.AccountId == args.Account.Id)
					{
						brainView.StatusIndicator.Status = args.Status;
					}
				}
			}, true);
		}

		/// <summary>
		/// Resolves a link to a brain among those returned for CurrentAccountId, matching both the
		/// brain id and the account id. A link with no match does nothing. With a current main
		/// window, it brings the window forward, reuses the active view if it already shows the
		/// brain (otherwise opening a tab), then navigates to the thought. With no window it opens
		/// the brain in a new window.
		/// </summary>
		private static void OnLinkOpened(object sender, LinkOpenedEventArgs args)
		{
			Xwt.Application.ExecuteOnApplicationThread(() =>
			{
				var brain = Accounts.GetBrains(CurrentAccountId, true, true, false)
					.SingleOrDefault(item => item.Id == args.BrainId && item.AccountId == args.AccountId);

				if (brain != null)
				{
					var window = MainWindow.Current;

					if (window != null)
					{
						window.Present();

						// If the window has no active view, the null-conditional yields null,
						// which never equals the brain id, so a new tab is opened.
						var openBrainId = window.ActiveView?.Brain.Info.Id;

						if (openBrainId == brain.Id)
						{
							window.ActivateBrain(brain);
						}
						else
						{
							window.OpenBrainInTab(brain, (NavigationOptions)null, brain.AccountId, true);
						}

						MainWindow.NavigateTo(window.ActiveView.Brain, args.ThoughtId, true);
						return;
					}

					MainWindow.OpenInNewWindow(brain, args.ThoughtId, null);
				}
			}, true);
		}

		/// <summary>
		/// Subscribed near the end of RunAsync. It switches away from the account on the
		/// application thread and asks for a fresh login, because it passes showLogin as true.
		/// </summary>
		public static void OnAccountLoggedIn(object sender, AccountEventArgs args)
		{
			Xwt.Application.ExecuteOnApplicationThread(() =>
			{
				SwitchAccount(args.Account, true);
			}, true);
		}

		/// <summary>
		/// Reapplies menu and toolbar texts for the new language; subscribed once startup has run
		/// its callbacks.
		/// </summary>
		public static void OnLanguageChanged(object sender, LanguageChangedEventArgs args)
		{
			MenuLocalizer.Apply(args.Language);
			ToolbarLocalizer.Apply(args.Language);
		}
		#endregion

		/// <summary>
		/// If the accounts were already initialized while the viewer lock is active, it only
		/// finishes setup. Otherwise it marks the accounts initialized. It can then copy the
		/// current active account's server license into six Settings fields; a failed lookup keeps
		/// the old values. It can also reset the startup tracker. It always closes every main
		/// window, may show the viewer lock notice, and finally calls FinishAccountSetup.
		/// </summary>
		public static void ApplyAccountData(
			bool resetStartupState,
			bool startupSucceeded,
			bool refreshAccounts,
			bool loadLicenseData,
			bool checkViewing)
		{
			if (AccountsInitialized && ViewerLock.IsActive)
			{
				FinishAccountSetup(startupSucceeded, refreshAccounts);
				return;
			}

			AccountsInitialized = true;

			if (loadLicenseData && Accounts.All != null)
			{
				// The current account id is stored as the last account before the lookup, even if
				// no matching active account is found below.
				Settings.LastAccountId = CurrentAccountId;

				var account = Accounts.All.FirstOrDefault(
					item =>
						item.Id == CurrentAccountId
						&& item.IsActive);

				if (account != null)
				{
					var license = LoadLicense(account);

					if (license != null)
					{
						Settings.LicenseVersion = license.LVer;
						Settings.LicenseValidUntil = license.LVUntil;
						Settings.LicenseHealthCheck = license.LHCheck;
						Settings.ServicesExpiration = license.ServicesExpiration;
						Settings.AccountType = license.AccountType;
						Settings.AccountMessage = license.Message;
					}
				}
			}
			if (resetStartupState)
			{
				StartupTracker.Reset();
			}

			MainWindow.CloseAll(true);

			// & binds tighter than &&, so this is (startupSucceeded & checkViewing) &&
			// IsViewingBlocked; IsViewingBlocked is evaluated only when both flags are true.
			if (startupSucceeded & checkViewing && IsViewingBlocked)
			{
				ViewerLock.ShowNotice();
			}

			FinishAccountSetup(startupSucceeded, refreshAccounts);
		}
		/// <summary>
		/// Refreshes sync, clears Settings.StartupInProgress and records whether startup succeeded.
		/// RunAsync reads both settings on the next launch to decide on offering a safe start, so
		/// skipping this call would make a clean exit look like an interrupted start.
		/// </summary>
		public static void FinishAccountSetup(
			bool startupSucceeded,
			bool refreshAccounts)
		{
			App.Resolve<SyncService>().Refresh();

			Settings.StartupInProgress = false;

			Settings.StartupSucceeded = startupSucceeded;

			if (refreshAccounts)
			{
				Accounts.Refresh();
			}
		}
		/// <summary>
		/// Returns true when the trial has not expired. When it has expired, it asks the user with
		/// a continue button and a second button, and returns true only if the answer equals the
		/// continue label. Shutdown stops before exiting when this returns false.
		/// </summary>
		public static bool CheckExpiration()
		{
			if (Trial.IsExpired())
			{
				var continueButton = Localizer.Translate(Decrypt("", "s¥vC¨»Î,"), 0, false);

				string expirationDate;

				expirationDate = Trial.GetExpirationDate();

				if (Dialogs.Ask(Localizer.Translate(Decrypt("PrCE_P\u0010\u0015><9\u0004\u001B\u001C:\u0014âîõìÁÕÊ\u009Bèª¾½½", ""), 0, false),
					string.Format(Localizer.Translate(Decrypt("ÔþÿÉÃÔ\u0094\u0091º\u00A0µ¸\u0097\u0098¾\u0090gmhc|VO\u001Ci2(#%(", "5\u008FßëËX\u008Bø*ÕQÆÂÓ´¬^°"), 0, false),
					expirationDate),
					new[] { continueButton, Localizer.Translate(Decrypt("", "Y9ÇÍâ\u0095\u0002ð"), 0, false) }) != continueButton)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Stops the link listener, passes the trial check, applies account data with the given
		/// flags, logs a closing banner and exits the Xwt application. It returns false only when
		/// the trial check declines. The listener is stopped before that check, so it stays stopped
		/// even when the shutdown is abandoned. Early aborts in RunAsync pass loadLicenseData
		/// false, so they make no license request.
		/// </summary>
		public static bool Shutdown(
			bool resetStartupState,
			bool startupSucceeded,
			bool refreshAccounts,
			bool loadLicenseData = true,
			bool checkViewing = false)
		{
			Listener?.Stop();

			if (!CheckExpiration()) return false;

			ApplyAccountData(resetStartupState, startupSucceeded, refreshAccounts, loadLicenseData, checkViewing);

			// The extra banner text is used only when startupSucceeded is false; a successful run
			// appends an empty string.
			var suffix = startupSucceeded ? "" : Decrypt("h)7>\u0001\u000FR\u0018î§ëçîÌØ\u009D\u0098×§©ô¯\u008DÉ\u0092\u0092Þea{hGM\u0010VP!", "ê\u00A0ôÇW®®ä+e4");

			var banner = Decrypt("", "\u0001ÒÚ¡^\n\n") + System.Reflection.Assembly.GetEntryAssembly().GetName().Version +
				Decrypt("ÿ", "") + suffix + Decrypt("W\täÿ³éÔËÌÓÎ·\u00AD§µ\u008C\u009EÎ\u0096\u0090kxw}\u000E", "¹åòäÂ\u009B");

			var line = new System.Text.StringBuilder();

			// Appends the decoded fragment once per banner character, so the underline matches the
			// banner's length when that fragment is one character long.
			for (var i = 0; i < banner.Length; i++)
			{
				line.Append(Decrypt("Y", "xë¶_\u008E³\u001B\u0098"));
			}
			Log.Info(LogMessage.Format(Decrypt("Û", "") + banner + Decrypt("l", "ÙÍPn`6X") + line + Decrypt("", "UTA¤ÈX")));

			Xwt.Application.Exit();

			return true;
		}

		/// <summary>
		/// Each call goes through LoadLicense and therefore makes a server request. A null account,
		/// or a failed or absent license, gives AccountType.None.
		/// </summary>
		public static AccountType GetAccountType(Account account)
		{
			if (account != null)
			{
				var license = LoadLicense(account);

				if (license != null)
				{
					return license.AccountType;
				}
			}
			return AccountType.None;
		}

		/// <summary>
		/// Same request as LoadLicense, but a successful license is handed to
		/// ClientApp.UpdateAccountLicense together with the account's server host and the notify
		/// flag. Failures are only logged and nothing is returned. RunAsync calls this for every
		/// server-backed account from a background task.
		/// </summary>
		public static void RefreshLicense(Account account, bool notify = false)
		{
			try
			{
				var response = Accounts.GetApi(account.Id).GetLicense(Env.ClientId);

				if (response.IsSuccess())
				{
					ClientApp.UpdateAccountLicense(response.Item, account.ServerHost, notify);
				}
			}
			catch (System.Exception exception)
			{
				Log.Error(LogMessage.Format(Decrypt("", "J\u000B¬eTç¸aÔ") + account.Id + Decrypt("\0a", "úc÷ãsGÅ¬\u0007C") + exception));
			}
		}

		public static async Task RunAsync(
			ClientApp app,
			IDependencyResolver resolver,
			Action onStarted)
		{
			// Builds a start banner containing the entry assembly version, and an underline of
			// equal length, for the log.
			var banner = Decrypt("\u0006\u000CgR$\n=74\nK6\u001Cóìúúì\u0083üÔÊÌ¯¢ºû", "") +
				System.Reflection.Assembly.GetEntryAssembly().GetName().Version + Decrypt("ÖÞ", "tÔ0}´MEã");

			var line = new System.Text.StringBuilder();

			for (var i = 0; i < banner.Length; i++)
			{
				line.Append(Decrypt("©", "öBð`Ñã"));
			}
			Log.Info(LogMessage.Format(Decrypt("", "&4ø4F,Heñ") + line.ToString() + Decrypt("\u009A", "w!\u0017à¹P¯ZxÄ{\u0017\u008F\u0013nqk»") + banner + Decrypt("º", "Ð(ëË¾:6÷ú\u008D") + line.ToString() + Decrypt("(", "Iøãû\u001BM")));

			// Snapshot of the previous run's state, taken from Settings before this run overwrites
			// it. The defaults describe a clean previous run, in case startup throws before they
			// are read.
			var previousStartupIncomplete = false;
			var previousRunStable = true;
			var previousStartupSucceeded = true;
			var startupCount = 0;
			SplashWindow splash = null;
			var showAccountWindow = false;

			try
			{
				// Every static service is assigned here, before any other member uses it. Env is
				// resolved last, which is why the ApiClient constructor resolves AppEnvironment
				// directly instead of reading Env.
				App = app;
				DesktopUtilities = resolver.Resolve<INativeDesktopUtilities>();
				FileSystem = resolver.Resolve<IFileSystemPaths>();
				Paths = resolver.Resolve<IAppPaths>();
				Shell = resolver.Resolve<IShellService>();
				Settings = resolver.Resolve<DesktopSettings>();
				Api = new ApiClient(resolver.Resolve<AppEnvironment>().ClientId);
				Accounts = resolver.Resolve<AccountManager>();
				DragDrop = new DragDropService();
				Export = new ExportService();
				LinkHandler = resolver.Resolve<UrlSchemeHandler>();
				Notifications = resolver.Resolve<INotificationService>();
				Dialogs = resolver.Resolve<IDialogService>();
				Trial = new TrialInfo();
				Shortcuts = new ShortcutService();
				Fonts = new FontService();
				Preferences = resolver.Resolve<IPreferences>();
				Themes = resolver.Resolve<IThemeService>();
				Proxy = resolver.Resolve<IProxySettings>();
				Speech = resolver.Resolve<ISpeechService>();
				Env = resolver.Resolve<AppEnvironment>();
				// The handlers are attached only after Dialogs and LinkHandler hold their
				// instances; one handler serves both error and question requests.
				Dialogs.ErrorRequested += OnDialogRequested;
				Dialogs.QuestionRequested += OnDialogRequested;
				LinkHandler.LinkOpened += OnLinkOpened;

				System.Version requiredVersion;
				// A missing or unparsable setting leaves requiredVersion null, and the check below
				// is skipped.
				System.Version.TryParse(Settings.RequiredAppVersion, out requiredVersion);
				var currentVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;

				// A newer build stored a data format version above this build. Unless this is a
				// development build, the user is told both versions and the app shuts down without
				// loading license data.
				if (requiredVersion != null && requiredVersion > currentVersion && !IsDevelopmentBuild)
				{
					Log.Error(LogMessage.Format(Decrypt("èÀÇÒ¬¯²®\u0088\u0087\u0081Ö\u0094v,}uU\u0008\\B\\6?;7\u0007IN8\u0015íªçýíÕÄÛÕâ¯¢¸³Å\u0081\u0096\u008Ec)tvjDNRI$ro", "ÒÚ/Ì+µv\u0011tô\u0086ì'Öj") + requiredVersion + Decrypt("", "") + currentVersion));
					Dialogs.Ask(
						Localizer.Translate(Decrypt("<òõáç²îÃßÑÒ³\u00A0\u0082¾\u0090\u009A\u0099\u0098\u0090ThenK[US", ""), new[] { requiredVersion.ToString() }),
						Localizer.Translate(Decrypt("ÃÿæôÐ\u0087ýÞÐ¬¡¦··\u008D\u009D\u0085\u0094jbA\u007FP]FDX ", "ïBÍ\u0086çÛ$"), 1, new[] { currentVersion.ToString(), requiredVersion.ToString() }),
						new[] { Localizer.Translate(Decrypt("\u0080¼¤£±\u008BÂ¼±", "ªÅN\u0004â\u001Dï"), 0, false) });
					Shutdown(false, true, false, false, false);
					return;
				}

				Settings.RequiredAppVersion = DataFormatVersion.ToString();

				// The expected version is read once and cleared straight away, so the mismatch
				// prompt appears at most on the next start after it was set.
				var expectedVersion = Settings.ExpectedVersion;
				Settings.ExpectedVersion = null;

				// On a mismatch the user may choose to reinstall. That opens a platform-specific
				// download address with the expected version appended, then shuts down on the
				// application thread. Any other answer lets startup continue with the current
				// build.
				if (expectedVersion != null && expectedVersion != currentVersion)
				{
					Log.Error(LogMessage.Format(Decrypt("\u000E&-\u0008\u0002\u0011\u0018ôîáû¼ÔËÂ\u0098Õ³¾\u00A0û\u0097\u0099\u0094\u0096\u008Aci4yW]\u0010SW#*6(\u0004\u0006\u001BV\u000BáùáðÏÉ\u008EÑÙ·¯²¬º\u0082Í\u0081\u008Bld1jzUYUI6gp\u001B?\u0016\u0018S\u000CäúüÿòÊ\u008BÇÉ¤¦º°¸Ã\u009E\u009EÂ ", "ìY¦b\u00AD\u0002Ò") + expectedVersion + Decrypt("w@$\u001B\u0007\u000Eæäå¸éÃßÇÒ\u00AD§ê÷", "W«×~(\u0099¸F}D(\u0088") + currentVersion));

					var reinstallButton = Localizer.Translate(Decrypt("", "5õä\u0014ûõ"), 0, false);

					if (Dialogs.Ask(
						Localizer.Translate(Decrypt("\u001B\u0017\u001E\u001C\u0008¯ÎîÿñÁÏæÖ\u0095·ª´¨\u0086¾\u009E¶epXpnPC^V", "w5\u008D$ÜØ"), 0, false),
						Localizer.Translate(Decrypt("~0;?%p#\r\u001A\u0016äìÛùÈÔÏÓÍ¥\u0093¡\u009B¹\u0094¼\u0094\u008Asna{", "\u001BémÈRÞÞ\u000FÙ\u0094"), 1, false),
						new[] { reinstallButton, Localizer.Translate(Decrypt("?ñÿæöÎ\u0089íÔÒ\u00A0¯½", "nS1\u008A$é*\u000EÀ"), 0, false) }) == reinstallButton)
					{
						Xwt.Application.ExecuteOnApplicationThread(() =>
						{
							if (AppEnvironment.IsMac)
							{
								DesktopHelper.OpenUrl(Decrypt("\u0006\u0001\u0008óù«·°ÒÅÑÙ°¨¹¹ð\u0086\u0083\u009EÕffgyrJMW\u0017,),{(\u0014\u000F\u0013\rå¸ø¨", "\u0014þ; û\u009BL") + expectedVersion.ToString(), true);
							}
							else
							{
								DesktopHelper.OpenUrl(Decrypt("", "[\u007FÛ\u001DJ") + expectedVersion.ToString(), true);
							}

							Shutdown(false, true, false, false, false);
						}, true);
						return;
					}
				}

				// A stored proxy address is applied before any network use in this method and
				// logged as a warning.
				if (Settings.ProxyAddress != null)
				{
					Proxy.Address = Settings.ProxyAddress;
					Log.Warn(LogMessage.Format(Decrypt(".\u001C\u001Aìîõó¾ÒÃÁÑ¨¦¨ö¹\u008D\u0099\u0097\u009Aug}o=PD\u0012b;w3\u0008", "¢A¿Éã`d$Ùå¬\u008B.Ò\rÄ?a\u0001"), Settings.ProxyAddress));
				}

				// Must be set before the log line and the read-only-location message below, both
				// of which use the executable path.
				DesktopHelper.ExecutablePath = DesktopUtilities.GetExecutablePath();

				var platformName = AppEnvironment.IsWindows ? Decrypt("", "") : Decrypt("FSZ\u000F\u0014", "\u008Ct@é\u001C>F");

				Log.Info(LogMessage.Format(platformName + Decrypt(":\u000C\u0008", "") + DesktopHelper.ExecutablePath));
				Log.Info(LogMessage.Format(Decrypt("", "Á\u0013´P4¸ã\u008AÁÃT~h1") + Settings.UsageDataOptOut));

				// A read-only install location only produces a message and a warning; startup
				// continues.
				if (Env.IsReadOnlyLocation)
				{
					Dialogs.ShowMessage(
						Localizer.Translate(
							Decrypt(
								"qI0&\"y\u000B\u000B\u001F\u0006\nñçýâøÀäÂÜ²¦º¼²\u0084¹\u0088\u008Btbc",
								"\u00A0x?Û1-j[¤\u00ADw"), 0, false),
						Localizer.Translate(Decrypt("", ""), 1, new[] { DesktopHelper.ExecutablePath }));

					Log.Warn(
						LogMessage.Format(
							Decrypt(
								"¨£\u009A\u009D\u0094ïæùðËÂÅÜ×/&90\u000B\u0002\u0005\u001C\u0017naxsJMD_V©\u00A0»²µ\u008C\u0087¾î\u008C\u009A\u0085\u0087\u008Eª¾§¿F)_G[wmgs\u000F\u000Fo\u0005\u00047?74\u00A0ÃËÁÙàþôüµ",
								"") + DesktopHelper.ExecutablePath +
							Decrypt(
								"âÅÜ×/&90\u000B\u0002\u0005\u001C\u0017naxsJMD_V©\u00A0»²µ\u008C\u0087\u009E\u0091èãúýôÏÆù",
								"")));
				}

				if (AppEnvironment.IsWindows && DesktopUtilities.IsRunningAsAdministrator())
				{
					Log.Info(LogMessage.Format(Decrypt("âÈÀÞ¡½µ³þ\u0096\u0098\u0092\u0088v|`7\u007FV\u000CR^,!!?.\u0010\u0019\u0013\rïõ\u00A0µÕÄÄÞÊÖ¨ªú", "c¤]A7\u0084ó©")));
				}

				var brainsFolder = GetBrainsFolder();

				Log.Info(LogMessage.Format(Decrypt("", ">â¼@p¯Þ'ú") + brainsFolder));

				// A brains folder inside a synced folder is only logged here;
				// ChangeBrainsFolderAsync is where the user is asked about it.
				if (App.Resolve<INativeClientUtilities>().IsInSyncedFolder(brainsFolder))
				{
					Log.Warn(LogMessage.Format(Decrypt("4OfypA", "") + brainsFolder + Decrypt("", ",Îøé;qeÛ0")));
				}

				if (AppEnvironment.IsWindows)
				{
					ShellIntegration.Update();
					DesktopUtilities.ConfigureUsageData(Settings.UsageDataOptOut);
				}

				// A new installation comes from the settings flag, or from the installer check
				// when Settings.CheckInstallation is on. Either that or a fresh install triggers
				// shell integration and the sample brains.
				IsNewInstallation = Settings.NewInstallation;

				if (Settings.CheckInstallation && DesktopUtilities.IsInstalledJustNow())
				{
					IsNewInstallation = true;
				}

				if (DesktopUtilities.IsFreshInstall() || IsNewInstallation)
				{
					ShellIntegration.Install();
					SampleBrains.Install();
				}

				ShowWelcome = Settings.ShowWelcome;
				previousStartupIncomplete = Settings.StartupInProgress;
				previousRunStable = Settings.RanStable;
				previousStartupSucceeded = Settings.StartupSucceeded;
				startupCount = Settings.StartupCount;
				// Marks this start as in progress and not yet stable. FinishAccountSetup clears
				// the first flag and the 60-second timer sets the second. A crash in between
				// leaves the pattern that the next start turns into a safe-start offer.
				Settings.StartupInProgress = true;
				Settings.RanStable = false;

				Log.Info(LogMessage.Format(Decrypt("", "ö\u000B\u009B=^}çÄðö½\n=m´")));

				// The pending upgrade decides the splash text. The last splash argument is false
				// only when an upgrade is needed.
				var needsUpgrade = resolver.Resolve<StorageUpgrader>().NeedsUpgrade();
				var splashText = needsUpgrade
					? Localizer.Translate(Decrypt("\t.!*\u0001\0\u000B[.öäÿññÁàÝÜ°¨¤¾±\u008B", "v:o$b\t\u0096O¤>Ýºa\u001B"), 0, false)
					: Localizer.Translate(Decrypt("ÇãðôðÁ\u0083õÙ\u00AD¼¤ù\u0097\u008B\u0085\u0087\u0093ceymwKK", "\u001CåÊ¶\u0010Z¥S^1"), 0, false);

				splash = new SplashWindow(AccountStatusMessage, Settings.AccountMessage, true, splashText, !needsUpgrade);
				splash.Show();

				Log.Info(LogMessage.Format(Decrypt("c]L2\"&>/\u000C\u0004\u0016:äøò", "bñ©3\u0080£[¯6Æ\r")));

				// If accounts cannot be loaded, startup stops through Shutdown without loading
				// license data.
				if (!Accounts.Load())
				{
					Shutdown(false, true, false, false, false);
					return;
				}

				// The brain count is used later: zero loaded brains forces the account window.
				var loadedBrainCount = Accounts.LoadBrains();

				Log.Info(LogMessage.Format(Decrypt("", "")));

				Accounts.InitializeStorage();

				// The storage upgrade runs on the thread pool, so the UI loop keeps running and
				// the splash stays responsive while it is awaited. An upgrade exception is logged
				// and startup continues with the rest of the steps.
				await Task.Run(() =>
				{
					Log.Info(LogMessage.Format(Decrypt("ªui}btJL\u0012t) <4(\u000C\u0018", "/>§ä\u00A0ìÚÜ3\u0001\u0014B")));

					try
					{
						resolver.Resolve<StorageUpgrader>().Upgrade();
					}
					catch (System.Exception exception)
					{
						Log.Error(LogMessage.Format(Decrypt("", "p\u00ADlBä.W\u009E\"") + exception));
					}
				});

				Log.Info(LogMessage.Format(Decrypt("", "qä9\u00123\u0095z")));

				Accounts.LoadIndexes();

				Log.Info(LogMessage.Format(Decrypt("ãÈÃØÝ\u00AD®\u009C¹±\u0087\u008A\u0091\u0089-C\u007FqkOLXR8,", "")));

				DesktopUi.Initialize();

				Log.Info(LogMessage.Format(Decrypt("û¦¾\u0093¹»¤\u009F\u0095\u0092mNpl~bDF^!=?%7\0\u001F", ".M½\u0083bâÔ@u)Ö")));

				var missingFolders = Accounts.GetMissingFolders();

				// If every brain folder is missing, the user can pick a new brains folder or quit.
				// If only some are missing, the user sees a list of them and startup continues.
				if (missingFolders.Count > 0)
				{
					Log.Info(LogMessage.Format(Decrypt("", ",ZPg\u0099") + missingFolders.Count + Decrypt("\u0093Ø\u00A0¬", "")));

					if (missingFolders.Count == Accounts.Brains.Count)
					{
						Log.Error(LogMessage.Format(Decrypt("", "ñÂe±\u0002"), GetBrainsFolder()));

						var answer = Dialogs.Ask(
							Localizer.Translate(Decrypt("Na{HF\\pR(/7+#\u000F\u000B\u0016\u0017\u00ADÞøìóÃ", "¯&âS"), 0, false),
							Localizer.Translate(Decrypt("\u001B\u0012\u0006\u0007\u001B\u000FÅåýüúÔîÜÞ¡¢þ\u0092°\u0091\u0085\u0081\u009FDf|s{WaZI2!!1", "\u001Có¡§U"), new[] { GetBrainsFolder() }),
							new[]
							{
								Localizer.Translate(Decrypt("sXS(-=>O)\u001F\u0006\u0011íèóíÉÈÀ\u009Bí¶£¥", "6\u0018\u001FÂ\u001BÝ±¨?¿"), 0, false),
								Localizer.Translate(Decrypt("", "æã\u0004é\u000E\r"), 0, false)
							});

						// The answer is compared with translated labels; an answer that matches
						// neither continues startup with the folders still missing.
						if (answer == Localizer.Translate(Decrypt("", "¯r«\n*\u0017+"), 0, false))
						{
							var folderDialog = new Xwt.SelectFolderDialog(Localizer.Translate(Decrypt("]IFBZ[m\u001A#=9\u0003\u001F\u0011\u0015áìã¹ÍÀÀÖÙµ\u008A½·´\u008A\u0098´\u0096mljdYMJ^V'\u0013'!0\u0006", "eFK\"È\u0014\u0014¼î>)<p"), 0, false));

							// Cancelling the folder picker ends RunAsync here, without shutting
							// down and without setting StartupFinished.
							if (!folderDialog.Run(MainWindow.Current))
							{
								return;
							}

							// force is true so that the existing brains do not block a switch to a
							// folder that already holds brain data; the method ends in a restart
							// or a shutdown.
							await ChangeBrainsFolderAsync(folderDialog.Folder, true);
						}
						else if (answer == Localizer.Translate(Decrypt("(\u001D\u0014íæàñ²âÚÁÔÖ¥¬\u00A0²\u008D\u0087Þ¦\u008Boy", "\u0096÷\rÏpÕ\u0002"), 0, false))
						{
							Shutdown(true, true, true, true, false);
						}
					}
					else
					{
						Log.Error(LogMessage.Format(Decrypt("\u008D\u0092÷¸\u008C\u0080\u0096\u0089\"jxr}N\u000C@O,%.$$^K\tIý§áàè\u0083Å×\u0098Ä÷°ô¹\u0090\u0088\u0099\u0099Þbo4}KEUD\u001E$>6z\u000C\u0001\u001C\u0005\u0014êì²öÒ\u0087ÀÚÈã¼°´¶\u0082Ã", "µ\u007F)kÁ\u0015\u00A0ÛM"), missingFolders.Count, Accounts.Brains.Count));
						Dialogs.ShowMessage(
							Localizer.Translate(Decrypt("", "¨Á@½\u0007u"), 0, false),
							Localizer.Translate(Decrypt("\u0082µ¯¼²\u0090¬\u009E\u0094db|VtFIZ\u0016|)88?\u000C\u001D6\u001E\u0010áÈòîÀîÀÚÙ¡¹¡", "p¨:mg§ÑÎc\u0083Ò"), new[] { string.Join(Decrypt("\n*.", "PêêÙ,:"), missingFolders) }),
							new[] { Localizer.Translate(Decrypt("<òõáç²àÅßÌÖ¨¸±", "Ô \u009CçgêºÍDX\u0086y"), 0, false) });
					}
				}

				Log.Info(LogMessage.Format(Decrypt("oC]O+(<>$\0.\u0001\u001BèæÉÿñÁæÝ×©³¡§", "ÂÌ@Vqä&\u000CG¢2\u0010\u0097")));

				resolver.Resolve<INativeClientUtilities>().WatchFolder(GetBrainsFolder());
				resolver.Resolve<ImageCache>();

				// Must precede ExtractResources, because that call overwrites
				// Settings.LastRunVersion, which this check compares against.
				CheckVersionChange();

				Log.Info(LogMessage.Format(Decrypt("^Z]BV]1\u000E&4\u0005\u0004\n\u0012?íåóëÙáÇÙÙ°", "\u0082\"E16üÁ'")));

				ExtractResources();

				var tempFolder = FileSystem.GetTempFolder();

				// The temp folder is removed recursively on each start; a failure, such as a
				// locked file, is logged and ignored.
				if (System.IO.Directory.Exists(tempFolder))
				{
					Log.Info(LogMessage.Format(Decrypt("", "²e\u000B*Þ¡5") + tempFolder));

					try
					{
						System.IO.Directory.Delete(tempFolder, true);
					}
					catch (System.Exception exception)
					{
						Log.Warn(LogMessage.Format(Decrypt("×áÃÂÞÁÕ¬¤ñ¯·\u008F\u0081\u0091Ûgo}}kOCS\u001B6,='~\u0001\u0005\u0001\u001Fâüàää\u0084ð", "") + tempFolder + Decrypt("P.;", "[71IÚ\u0001¬Âo°") + exception));
					}
				}

				Log.Info(LogMessage.Format(Decrypt("", "ñ³ø5LjÈ")));

				// The library configuration is filled from settings and paths before its font
				// registry is initialized.
				Ixlerio.IxlerioConfig.SendUsageData = !Settings.UsageDataOptOut;
				Ixlerio.IxlerioConfig.CacheFolder = Paths.GetCacheFolder();
				Ixlerio.IxlerioConfig.LogFolder = Paths.GetLogFolder();
				Ixlerio.IxlerioConfig.IsConfigured = true;
				Ixlerio.Text.FontRegistry.Initialize();

				// && binds tighter than ||. The splash lingers when the license ends within 0 to 7
				// days, or when an active license's installation ends within 1 to 7 days;
				// DaysUntilInstallationExpiration never returns 0. Example: 5 days left gives 5000
				// ms for both delays; otherwise 200 ms and 3500 ms.
				var expiresSoon = DaysUntilLicenseExpiration < 8 && DaysUntilLicenseExpiration > -1
					|| IsLicenseActive && DaysUntilInstallationExpiration < 8 && DaysUntilInstallationExpiration > -1;
				var splashDelay = expiresSoon ? 5000 : 200;
				var splashCloseDelay = expiresSoon ? 5000 : 3500;
				var lockManager = resolver.Resolve<BrainLockManager>();

				Log.Info(LogMessage.Format(Decrypt("ÃåýþâÇÝÄÈ´¿·½¢\u0095\u008F\u009C\u0092w", "³YÃ´¥*\u001ATZÛ")));

				var recentBrains = Accounts.GetRecentBrains();

				// Recent brains are opened on the thread pool with the lock manager. With none to
				// open, the short splash delay stands in, so the splash is still visible for a
				// moment.
				if (recentBrains.Count > 0)
				{
					Log.Info(LogMessage.Format(Decrypt("7\u0017çèþÔñ×ÞÆÊµ\u00AD«\u0094¯\u0085\u0082\u009C\u008A!%/urQEF\u0003`", "Tò?íþê\tÓ{\u000Eq") + recentBrains.Count));

					await Task.Run(() =>
					{
						Accounts.OpenRecentBrains(recentBrains, lockManager);
					});
				}
				else
				{
					await Task.Delay(splashDelay);
				}

				if (AppEnvironment.IsMac)
				{
					var accessGranted = Settings.FolderAccessGranted;

					Log.Debug(LogMessage.Format(Decrypt("", "ÁÓ,1^\u0089[") + accessGranted));

					// The granted flag is cleared before asking. If the access request never
					// completes, the next start asks again. It is set back to true only after the
					// request task finishes.
					Settings.FolderAccessGranted = false;

					var requestAccess = true;

					// Only a user who has not granted access before is asked. A previous grant
					// repeats the request silently, and any answer other than the allow button
					// skips it.
					if (!accessGranted)
					{
						var allowButton = Localizer.Translate(Decrypt("?ïéíúøàÂÁØ¢««\u0086¹\u0082\u0098\u0092\u0090.B`t~OOb]^4.<", "\u009C\u000B|V4AÌ§"), 0, false);

						requestAccess = Dialogs.Ask(
							Localizer.Translate(Decrypt("rP$.??%\u0001\u001C\u0017\u001FèîÁüÁÕÍÝ\u0092\u0097£¥´º", "\u00A0Ð\u008F6ðº)¼"), 0, false),
							Localizer.Translate(Decrypt("", ""), 0, false),
							new[] { Localizer.Translate(Decrypt(")\u001D\u001BãäêÒô×ÊÐÕ¥\u0094«´®\u0080\u0082ß¼itowpFyTYM%%", "\u0088Ç¡zÕUþ©\rN4"), 0, false), allowButton }) == allowButton;
					}

					if (requestAccess)
					{
						Log.Debug(LogMessage.Format(Decrypt("", "3ÇqÚK¤\u008CÃA")));

						await Task.Run(() =>
						{
							try
							{
								var folder = GetBrainsFolder();

								resolver.Resolve<INativeClientUtilities>().RequestFolderAccess(folder, Decrypt("ÁôÆèÃÙÖ¨\u009E±º\u0090\u008A\u0098¾\u0090oy}zN@JVJ,#=", ""), true, false);
							}
							catch (System.Exception exception)
							{
								Log.Error(LogMessage.Format(Decrypt("ÜØÄËÅÈª¥¿ø¨\u008E\u0084\u0098\u009E#c\u007FqkOLXR8 >0~\u0004\u0018\u0007\u001BâàâóóÐ\u008BÁÜ¡µ\u00AD½æÃ", "\u008EwT?3TÂ") + exception));
							}
						});

						Log.Debug(LogMessage.Format(Decrypt("", "B\u001B\u0004â\u0004>Ûdõ½")));

						Settings.FolderAccessGranted = true;
					}
					else
					{
						Log.Debug(LogMessage.Format(Decrypt("", "¤\u0019SF\u0011")));
					}
				}

				// When the splash fades, an expired license shows a message, opens a web page and
				// shuts down with license loading enabled.
				DesktopHelper.Schedule(splashCloseDelay, () =>
				{
					splash.FadeOut();

					if (IsLicenseExpired)
					{
						Dialogs.ShowMessage(
							Localizer.Translate(Decrypt("UzU^U\\'g\u00122*\u0004)\u000B\nèúêò", ""), 0, false),
							Localizer.Translate(Decrypt("", ""), 1, false),
							new[] { Localizer.Translate(Decrypt("7\t÷þþö±éæ", "_Z×ãlø"), 0, false) });
						DesktopHelper.OpenUrl(Decrypt("§¢©\u0094\u0098ÈÖ.\u007Fxa3PCW[2&';r\0\u0005\u001CW\u000BîèöéÃÀÞ\u0086\u008C", "Z&{Ó\u009D½!\u0081-.ª|¼\rt"), true);
						Shutdown(false, true, false, true, false);
					}

					return false;
				});

				Log.Info(LogMessage.Format(Decrypt("qKGU%3868F\u000C\u0017\u0018çúã·êÊ\u008C", "") + GetBrainsFolder() + Decrypt("Ò", "á\r\u0004\n¥\u0083")));

				try
				{
					// File.Open with only a mode requests read-write access and no sharing, so it
					// fails while another process holds the lock file. That failure shows a
					// message and exits. A missing lock file skips the probe.
					var lockFile = System.IO.Path.Combine(GetBrainsFolder(), FileUtils.LockFileName);

					if (System.IO.File.Exists(lockFile))
					{
						using (System.IO.File.Open(lockFile, System.IO.FileMode.Open))
						{
						}
					}
				}
				catch (System.Exception exception)
				{
					Log.Error(LogMessage.Format(Decrypt("", "") + GetBrainsFolder() + Decrypt("'0RfFICN('!l}", "\u0095IÆc7?+0è\u0086¥") + exception));

					var lockedMessage = AppEnvironment.IsMac
						? Decrypt("\u0087»¢¸¬Ëª\u0092\u0093nltCqdOP_2;\r$<\r\u0005\u0001?ïëêðîîËÒ", "0\u0091ñ\u000Ff")
						: Decrypt("", ")9tÔ\u0017÷IÌÝ.\u008A");

					Dialogs.ShowMessage(
						Localizer.Translate(Decrypt("£\u009F\u0086\u0094q$TjmI_`R6%5", "\u0082©øÁI«þFªyc\u008Dò"), 0, false),
						Localizer.Translate(lockedMessage, new[] { GetBrainsFolder() }));
					Xwt.Application.Exit();
					return;
				}

				// The account window is needed when no brains were loaded or setup was never
				// completed. Otherwise an inactive license goes straight to the login window.
				showAccountWindow = loadedBrainCount == 0 || !Settings.SetupCompleted;

				Log.Info(LogMessage.Format(Decrypt("", "") + showAccountWindow));

				if (!IsLicenseActive && !showAccountWindow)
				{
					ShowLogin(null, false);
				}

				if (showAccountWindow)
				{
					// Fades the splash after 100 ms and opens the account window unless onboarding
					// is already on screen.
					DesktopHelper.Schedule(100, () =>
					{
						splash.FadeOut();

						if (!Onboarding.IsShown)
						{
							ShowAccountWindow(true);
						}

						return false;
					});
				}

				// A stored last account that is missing or inactive falls back to the local
				// account. For the local account, the first active account of the best type is
				// chosen, in the order Pro, Standard, Demo, then any active account. Each pass
				// calls GetAccountType, so each account can be asked for its license up to three
				// times. Example: active accounts Standard then Pro pick the Pro account.
				if (Accounts.All.SingleOrDefault(account => account.Id == Settings.LastAccountId && account.IsActive) == null)
				{
					Settings.LastAccountId = Account.LocalId;
				}

				if (Settings.LastAccountId == Account.LocalId)
				{
					var activeAccounts = Accounts.All.Where(account => account.IsActive).ToList();
					var preferredAccount = activeAccounts.FirstOrDefault(account => GetAccountType(account) == AccountType.Pro);

					if (preferredAccount == null)
					{
						preferredAccount = activeAccounts.FirstOrDefault(account => GetAccountType(account) == AccountType.Standard);
					}

					if (preferredAccount == null)
					{
						preferredAccount = activeAccounts.FirstOrDefault(account => GetAccountType(account) == AccountType.Demo);
					}

					if (preferredAccount == null)
					{
						preferredAccount = activeAccounts.FirstOrDefault();
					}

					if (preferredAccount != null)
					{
						Settings.LastAccountId = preferredAccount.Id;
					}
				}

				Log.Info(LogMessage.Format(Decrypt("$\u0002\u001C\u0019íþÂáñÅâÆØª¬££¬\u0084\u0098\u009C\u0088\"@~~jLM_S;-", ",«±Ý")));

				// The handler gets a predicate that checks the viewing block on each call, and a
				// callback that opens a brain for an account id on the application thread and
				// records a link-opened event.
				resolver.Resolve<UrlSchemeHandler>().Start(
					() => IsViewingBlocked,
					accountId =>
					{
						Xwt.Application.ExecuteOnApplicationThread(() =>
						{
							BrainInfo openedBrain;
							MainWindow.OpenBrain(accountId, null, out openedBrain);
							DesktopUi.Get<EventTracker>().Track(new AnalyticsEvent(AnalyticsEventKind.LinkOpened));
						}, true);
					});

				// Set only after the last-account resolution above, so the CurrentAccountId getter
				// never returns a stale id during the rest of startup.
				CurrentAccountId = Settings.LastAccountId;

				AccountEvents.LoggedIn += OnAccountLoggedIn;

				// && binds tighter than ||: offer a safe start when the previous start never
				// finished and never ran stable, or when it failed and fewer than five starts are
				// counted. Example: a crash 30 seconds after the previous launch left InProgress
				// true and RanStable false, so the offer is made.
				var offerSafeStart = previousStartupIncomplete && !previousRunStable || !previousStartupSucceeded && startupCount < 5;

				Log.Info(LogMessage.Format(Decrypt("", "¢)R¡qÊ'/#") + offerSafeStart + Decrypt("", "q¡\u0099Á-Z") + previousStartupIncomplete + Decrypt(">D\\CV(+.\"4\u000B\u0005!\u000CòñçãùÇçØÖÖ«¬¸\u008F\u008B\u0084\u0095ÍÞ", "") + previousRunStable + Decrypt("2uATZpD*>\u00069,(\u0002\u0006\u0016ãåª", "") + previousStartupSucceeded + Decrypt("", "TWD\u001F|¬") + startupCount));

				StartupTracker.Begin(offerSafeStart, showAccountWindow);

				// After StableRunDelay, the run counts as stable for the next start's safe-start
				// decision.
				DesktopHelper.Schedule(StableRunDelay, () =>
				{
					Settings.RanStable = true;
					return false;
				});

				// Pending crash reports are sent in the background; TaskLogging wraps the task so
				// its exceptions are logged rather than lost.
				TaskLogging.EnableExceptionLogging(
					Task.Run(
					() =>
					{
						CrashReports.SubmitPending();
					}));

				if (onStarted != null)
				{
					onStarted();
				}

				LocalizationManager.LanguageChanged += OnLanguageChanged;

				// Waits ten seconds on a pool thread, then starts the link listener and sync,
				// subscribes to status changes, and refreshes licenses for accounts with a server
				// id. OrderBy on a bool puts false first, so the current account is refreshed
				// last.
				TaskLogging.EnableExceptionLogging(
					Task.Run(
					() =>
					{
						Thread.Sleep(TimeSpan.FromSeconds(10));
						Listener = resolver.Resolve<LinkListener>();
						Listener.SetEnabled(true);

						var syncService = resolver.Resolve<SyncService>();

						syncService.Start(GetAccountsInUse);

						syncService.AccountStatusChanged += OnAccountStatusChanged;

						foreach (var account in Accounts.All
							.Where(item => item.ServerAccountId != Guid.Empty)
							.OrderBy(item => item.Id == CurrentAccountId)
							.ToList())
						{
							RefreshLicense(account, false);
						}
					}));

				// Set while the delayed background task may still be waiting, so it does not mean
				// sync or the link listener have started.
				StartupFinished = true;

				var startupReport = new UsageReporter(UsageAction.AppStarted, null);
				startupReport.Dispose();

				Log.Info(LogMessage.Format(
					Decrypt("ì²¬¦¯Âª\u009F\u009A\u008Ejh`~F", "PÌÜÅúÅ")));
			}
			catch (System.Exception exception)
			{
				// Exceptions from any step above, including awaited tasks, end in the fatal-error
				// handler. Failures inside the fire-and-forget tasks are only logged by
				// TaskLogging.
				DesktopHelper.HandleFatalError(Decrypt("sSOGH", ""), exception, true);
			}
		}

		/// <summary>
		/// Runs the action on the thread pool and shows a modal progress window only if it has not
		/// finished within delayMilliseconds. Example: with a 500 ms delay, a 200 ms action
		/// finishes first and no window appears. When the action finishes, it closes and disposes
		/// the window through the UI loop. An exception from the action is logged, rethrown and
		/// surfaces at the await.
		/// </summary>
		public static async Task RunWithProgressAsync(
			System.Action action,
			int delayMilliseconds,
			string title,
			string message)
		{
			ProgressWindow progressWindow = null;

			var task = Task.Run(() =>
			{
				try
				{
					action();
				}
				catch (System.Exception exception)
				{
					Log.Error(LogMessage.Format(Decrypt("mWUX4?;6\u000EG\n\0\u000Eêäö¸", "ÒV\u0007÷¤\u001EØ\u0018v\u001B¿\u00A0¸Ô|yA") + title + Decrypt("i}w", "") + message + Decrypt("S\u008E", "=\u009BÎÕ_½k9") + exception));
					throw;
				}

				Xwt.Application.Invoke(() =>
				{
					if (progressWindow != null)
					{
						progressWindow.IsCompleted = true;
						progressWindow.Close();
						progressWindow.Dispose();
					}
				}, true);
			});

			// WhenAny returns the delay task when the action is still running, which is the signal
			// to show the window.
			if (await Task.WhenAny(task, Task.Delay(delayMilliseconds)) != task)
			{
				progressWindow = new ProgressWindow();
				progressWindow.Title = title;

				var label = new SelectableLabel(message)
				{
					Margin = 10,
					Wrap = WrapMode.Word,
					WidthRequest = 300,
					TextAlignment = Alignment.Center,
				};

				progressWindow.Content = label;
				progressWindow.ShowModal(MainWindow.Current);
			}

			await task;

			if (task.IsFaulted)
			{
				throw task.Exception;
			}
		}

		/// <summary>
		/// A forced server replaces the default server and always turns off first-run mode. On
		/// macOS the window gets its own main menu.
		/// </summary>
		public static void ShowAccountWindow(bool firstRun)
		{
			ServerInfo server;
			bool isFirstRun;

			if (ServerInfo.Forced != null)
			{
				server = ServerInfo.Forced;
				isFirstRun = false;
			}
			else
			{
				server = Accounts.GetDefaultServer();
				isFirstRun = firstRun;
			}

			var accountWindow = new AccountWindow(server);

			if (AppEnvironment.IsMac)
			{
				var menu = DesktopUi.CreateMainMenu(null);

				accountWindow.MainMenu = menu;
			}

			accountWindow.IsFirstRun = isFirstRun;
			accountWindow.ShowModal(MainWindow.Current);
		}

		/// <summary>
		/// Picks the first active account on a different host as the new current account, falling
		/// back to the local account. It then closes the switched account's windows and removes its
		/// server. Optionally it opens a preset login window for it, and finally requests a sync.
		/// accountDialogOpen keeps nested calls from showing the main window or a second login
		/// window while one is open.
		/// </summary>
		public static void SwitchAccount(
			Account account,
			bool showLogin)
		{
			var otherAccounts = Accounts.All
				.Where(item => item.Host != account.Host && item.IsActive)
				.ToList();

			CurrentAccountId = otherAccounts.Count > 0 ? otherAccounts.First().Id : Account.LocalId;

			MainWindow.CloseAccount(account.Id);
			if (!accountDialogOpen)
			{
				MainWindow.GetOrCreate(null).Show();
			}

			Accounts.RemoveServer(account.Host);

			if (showLogin && !accountDialogOpen)
			{
				accountDialogOpen = true;
				new AccountWindow(
					Accounts.GetServers().First(server => server.Host == account.ServerHost),
					account.Name)
				{
					Message = Localizer.Translate(Decrypt("hZ[-'(x\u0011\u000B\u000C\u001B\u0017®ËáòõÍøÔÉÊ¯¿±¿", "EP\u00ADèd\u0097±E\u0090Y"), 0, false)
				}.ShowModal(MainWindow.Current);
				accountDialogOpen = false;
			}

			App.Resolve<SyncService>().RequestSync();
		}

		/// <summary>
		/// Checks the path length and any sync-folder risk, then decides between moving the data
		/// into an empty folder and switching to a folder that already holds brain data. After
		/// confirmation it moves or switches, saves the new folder and restarts, falling back to a
		/// full shutdown. Any refusal or cancel returns before anything changes on disk.
		/// </summary>
		public static async Task ChangeBrainsFolderAsync(
			string newFolder,
			bool force = false)
		{
			List<BrainFolderInfo> existingBrains = null;
			List<AccountFolderInfo> existingAccounts = null;

			var oldFolder = GetBrainsFolder();

			Log.Info(LogMessage.Format(
				Decrypt("", "\u001F!\\1Ó\u000C,s¥zÉÎ^") + oldFolder +
				Decrypt("0>QC\t\u001D", "èE\u0081gûñ´n\u008BNü") + newFolder +
				Decrypt("ppKB", "Øv:Í½|Ì\u000EW/\u0090§")));

			// Example: on Windows a 60-character path exceeds the limit of 50, so the user is told
			// the limit and nothing changes.
			if (newFolder.Length > MaxFolderPathLength)
			{
				Log.Warn(LogMessage.Format(
					Decrypt("", "") + newFolder +
					Decrypt("#+{j\0SAZ\u001C/%??q", "'ý\u0007×#\u0012Q@7")));

				Dialogs.ShowMessage(
					Localizer.Translate(Decrypt("½\u0092\u008Duls~\u000CjQYP*8\u00102\0\u0006\u0008\u0013?öêû÷ÓãÇÇÙ\u00A0¾¾ª¦", "ü\u0010qry{^O´\u001B½L"), 0, false),
					Localizer.Translate(Decrypt("", "åï½û;KÅ\u009D½"), new[] { MaxFolderPathLength.ToString() }),
					new[] { Localizer.Translate(Decrypt("ÊúâéËÅ\u009Cö\u008B", "\u001E¼WV·\u000F\u001B"), 0, false) });
				return;
			}

			if (App.Resolve<INativeClientUtilities>().IsInSyncedFolder(newFolder))
			{
				Log.Warn(LogMessage.Format(
					Decrypt("", "±¼{OpÕßÆ") + newFolder + Decrypt("", "å¶MzÛñeá")));

				// A synced target needs two confirmations, first a question and then a warning
				// dialog; declining either one returns without changes.
				if (Dialogs.Ask(
						Localizer.Translate(Decrypt("InajA@K\u001B\u007F\"$?7+%\u0005\u0015\u0015åìÒåÿÌÂÀþ¨ºªµ©\u008B\u0099\u008B", "ûC¬\u0018\u00AD"), 0, false),
						Localizer.Translate(Decrypt("", "\u009BqL\u0001:¸"), 0, false),
						new[]
						{
							Localizer.Translate(Decrypt("", "üú\u00ADô7¯Ñë"), 0, false),
							Localizer.Translate(Decrypt("=óùàôÌ\u0087ÿÁÛ·¾º¾\u0084", ""), 0, false)
						}) == Localizer.Translate(Decrypt("µ\u008Bry{u\u000CjQY]  ", ""), 0, false))
				{
					return;
				}

				var warningDialog = new SyncedFolderWarningDialog();

				if (warningDialog.ShowModal(MainWindow.Current) != Localizer.Translate(Decrypt("", "d\u008EÙMô\u00120 ¹"), 0, false))
				{
					return;
				}

				Log.Warn(LogMessage.Format(
					Decrypt("¹\u008B`~auEM\u000FDX'$?4\u0005\t\n\u0014\u0008êåÿ¸ñÉÙ\u0094Ï\u00ADé\u00A0¥±\u0086\u0089\u0096\u009E\"h~s>L_\u0013I5)=\"}\u0010\u0004R\u000Cóâ®²", ">ö¨\u0019") +
					newFolder +
					Decrypt("\u007F\u007F\u0002\u0008\u0007\u000Bëýõ·÷Ñ\u008CÑß¨¦¨ö¼Ä\u0085\u0097\u008Dvg}}=HDQX4.!;r", "ôtÏ\u001FVÝ")));
			}

			var moveData = false;

			// An empty target means moving; a folder where ScanFolder finds both brains and
			// accounts means switching. Any other non-empty folder is refused.
			if (DesktopHelper.IsEmptyFolder(newFolder))
			{
				moveData = true;
			}
			else if (Accounts.ScanFolder(newFolder, ref existingBrains, ref existingAccounts)
				&& existingBrains.Count > 0 && existingAccounts.Count > 0)
			{
				// Switching to a folder that already holds brains is refused while brains are
				// loaded, unless force is true, because the current brains would not be carried
				// over.
				if (!force && Accounts.Brains.Count > 0)
				{
					Log.Warn(LogMessage.Format(
						Decrypt(
							"èÓ×®¨ºõ¿\u008B\u008B\u009F\u009Fe'Lg}JDB\u0018{/?18\u0016\u0006\u0002\u000EP¥ØûÿÓÍ\u008F×Ï¡ë\u0090«\u0081\u008E\u0080\u0086Üfdfq\0N@\u0015H+/q73\u0002M\u0012\u0014îíõå¾ÄÂ×\u009Aµ\u00A0ªö³\u0081\u009CÒ\u009Fndkso\n\u000Be\\`$/;2\u000C\u001EQ\u0015\u001Aôêñ»ÖÁÕÄÛå¸¤µÁ\u008C\u0086\u0084\u0098fx|hHM\\\u0018",
							"W#\u007F±o\u0099§")));
					Dialogs.ShowMessage(
						Localizer.Translate(Decrypt("Lm|e|CN\u001Cz!) :( \u0002\u0010\u0016\u0018ãÏæúËÇÃó×·©°®\u008E\u009A\u0096", "æÂ$3¡zy£"), 0, false),
						Localizer.Translate(Decrypt("ÝòíÖÍÔßï\u008B®¸³\u008B\u009F»\u0094qg}bJM_Zu/$/9\u001E\u0011\u000B\u0018\u0016\u000C", "_C@\u00ADM´9fß¦ü h:\u0094\u0004U"), 0, false),
						new[] { Localizer.Translate(Decrypt("", "ÊIâÚS"), 0, false) });
					return;
				}

				Log.Info(LogMessage.Format(
					Decrypt(
						"§\u0092g)\u007FewBE][-h\r$<\r\u0005\u0001YæèâñùÑ\u008AØË\u009F£\u00A0¤¯\u009BÇÐ£\u0096c-z~U\tCRR /'?\u0005H-\u0004\u001Cíåá¹ÆÈÂÑÙ±ê¸«ÿ\u008E\u008C\u0087Ûpe|}?d_UR,i998\n\u001E\u0012\u0017õáàø½ÐÃÓÍà°§¹°Ã\u0088\u0094Øutkq2",
						"aXÖc¾Î\u0095ìÙè·=")));
				moveData = false;
			}
			else
			{
				Log.Warn(LogMessage.Format(
					Decrypt("", "NËA\u0004\"8çÐÄ") + newFolder +
					Decrypt("ei9$~\u000B\t\u001A\u000Eéíý¶øÉÛÆÀà©¡§ü\u0080\u0085\u009F\u008Can`f<BDH\u0018Z>$'/\u000B\u0007\u0017W\u001C÷íúôÒ", "")));

				if (Accounts.Brains.Count > 0)
				{
					Dialogs.ShowMessage(
						Localizer.Translate(Decrypt("ª\u008B\u0086\u008Felw7cF@[S7\t991\u0001\u00086\tãàþäÚÌÞÖÙµ§½¯", "\u00978á6W¼Ê#"), 0, false),
						Localizer.Translate(Decrypt("?\u001Cóôïòù\u008DçÞÎÖ¨ª\u0091£\u008B\u009A\u0084\u009E\u0090aOfzKGCe[49:(\u0004\u001B*\u001B\rðòÖðÒÂÍÁÓ±³", "cx¤ñx\u008Dô\u0010UèøýãÊã"), 0, false),
						new[] { Localizer.Translate(Decrypt("", "ö8m¾D»o\u001B"), 0, false) });
					return;
				}

				Dialogs.ShowMessage(
					Localizer.Translate(Decrypt("ËèçèÃÎÕ\u0099ý¤¢½µ\u0095«\u0087\u0097\u0093biQh@AAEy-97:\u0014\u0008\u001C\u000C", ""), 0, false),
					Localizer.Translate(Decrypt("", "\u008Eæ~LÙ"), 0, false),
					new[] { Localizer.Translate(Decrypt("{53::2M%:", "D\u0080wüö"), 0, false) });
				return;
			}

			var title = Localizer.Translate(Decrypt("", "K&¸\u0017Ûgä"), 0, false);
			var foldersText = Localizer.Translate(
				Decrypt("{/,84\u0005G3\u001F\u001FëëöØÓÉÆØÎ\u0080¢\u00A0¼\u0083\u0093\u0081\u0087\u0085*LwwEUOYu-,>", ""),
				new[] { GetBrainsFolder(), newFolder });
			var moveText = Localizer.Translate(Decrypt("\r962\n\u000B]9ééáñøæÙÓÐ®´\u008A¼®\u0086\u0089\u0085\u0097r~ XsUC__v(+;", "\u0089/\u001Bu»]T\u001C©Óýïâ"), 0, false);
			var switchText = Localizer.Translate(Decrypt("", ""), 0, false);
			string question;
			string confirmButton;

			if (moveData)
			{
				question = moveText + Decrypt("\"%", "ÝKE¹\u0014") + foldersText;
				confirmButton = Localizer.Translate(Decrypt("", "\u0012\u009FÜ7d"), 0, false);
			}
			else
			{
				question = switchText + Decrypt("na", "") + foldersText;
				confirmButton = Localizer.Translate(Decrypt("´\u009E\u009Fjbs5aAQYY \u000E!;\u0008\u0006\u001C2\u0014öîñíÏÕ×\u009Bï´£¥»·", ")Ñ¶?ù¶]"), 0, false);
			}

			if (Dialogs.Ask(title, question, new[]
				{
					confirmButton,
					Localizer.Translate(Decrypt("ÊúâéËÅ\u009Cú¡©\u00AD°°", ""), 0, false)
				}) != confirmButton)
			{
				return;
			}

			// Top-level entries of the old folder, excluding names with a certain prefix and the
			// lock file; & evaluates both name tests.
			var existingEntries = System.IO.Directory.EnumerateFileSystemEntries(oldFolder, Decrypt("ü", "Ã(\u001CÎµ´Õ"), System.IO.SearchOption.TopDirectoryOnly)
				.Where(path => !System.IO.Path.GetFileName(path).StartsWith(Decrypt("@", "ñ£\u007FY¹#¬("), StringComparison.Ordinal)
					& !System.IO.Path.GetFileName(path).Equals(FileUtils.LockFileName, StringComparison.Ordinal));

			var accountFolders = new List<string>();

			foreach (var account in new List<Account>(Accounts.All))
			{
				accountFolders.Add(System.IO.Path.Combine(oldFolder, account.FolderName));
			}

			// Except matches exact path strings. The entries and the account folders are both
			// built from oldFolder, so they compare equal. Example: an old folder holding two
			// account folders and one extra file gives true, which selects per-account moves.
			var hasOtherEntries = existingEntries.Except(accountFolders).Any();

			if (moveData)
			{
				// Directory.Delete without recursion succeeds only because the target was
				// confirmed empty above.
				System.IO.Directory.Delete(newFolder);
				MainWindow.CloseAll(true);

				var busyWindow = new BusyWindow(Localizer.Translate(Decrypt("ÏûøÌÈÉ\u009Bñ¬¼¸¶¸¤\u009F\u0095\u0092mLxtzU\u0003y^1:10;", "$£º\tè Ô+ë\u008FR"), 0, false));
				busyWindow.ShowOver(null);

				// Started before the move so the busy window stays up for at least one second even
				// when the move is instant.
				var minimumDelay = Task.Delay(1000);
				var moveTask = Task.Run(() =>
				{
					using (App.Resolve<BrainLockManager>().AcquireLock((Tuple<Guid, Guid>)null))
					{
						// When the old folder holds other entries, only the account folders move,
						// one by one, and the first failure stops the loop. Otherwise the whole
						// folder is moved in one step.
						if (hasOtherEntries && Accounts.All.Count > 0)
						{
							foreach (var account in new List<Account>(Accounts.All))
							{
								if (!FileUtils.Move(
									System.IO.Path.Combine(oldFolder, account.FolderName),
									System.IO.Path.Combine(newFolder, account.FolderName),
									true, false, false))
								{
									return false;
								}
							}

							return true;
						}

						return FileUtils.Move(oldFolder, newFolder, true, false, false);
					}
				});
				TaskLogging.EnableExceptionLogging(moveTask);

				await Task.WhenAll(moveTask, minimumDelay);

				// Both tasks have completed here, so Result does not block.
				if (!moveTask.Result)
				{
					// Only the per-account mode moves everything in the new folder back. The user
					// is told whether that restore worked, and the old setting is kept.
					if (hasOtherEntries)
					{
						var movedBack = true;

						using (App.Resolve<BrainLockManager>().AcquireLock((Tuple<Guid, Guid>)null))
						{
							foreach (var entry in System.IO.Directory.EnumerateFileSystemEntries(newFolder, Decrypt("â", ")\u0014y\u0012JM"), System.IO.SearchOption.TopDirectoryOnly))
							{
								var moved = FileUtils.Move(entry, System.IO.Path.Combine(oldFolder, System.IO.Path.GetFileName(entry)), true, false, false);
								movedBack &= moved;
							}
						}

						if (!movedBack)
						{
							Dialogs.ShowMessage(
								Localizer.Translate(Decrypt("", "Ú'HÏïÉúy"), 0, false),
								string.Concat(
									Localizer.Translate(Decrypt("aVI2)(3s4\u0007\u0017\u0018óâÃúêÆçÐÖÊ§¡¸¢", "ÈÊÔÃ $â\u000B\u0090wý"), 0, false),
									System.Environment.NewLine,
									System.Environment.NewLine,
									Localizer.Translate(Decrypt("", "?y\u008ASFë©1'"), 0, false)),
								new[] { Localizer.Translate(Decrypt("ÀüäãñË\u0082üñ", "ÎûÐæ\u008F\u008DBµ»"), 0, false) });
						}
						else
						{
							Dialogs.ShowMessage(
								Localizer.Translate(Decrypt("", "íd\u0017:"), 0, false),
								string.Concat(
									Localizer.Translate(Decrypt("", "¿\u009A\u0004¿Ïúå¨£X¹"), 0, false),
									System.Environment.NewLine,
									System.Environment.NewLine,
									Localizer.Translate(Decrypt("µet}t{F\u0004wQS#\0;-\u0007,\u0002\u0005\u0011÷Ïü÷ÌÇÁõÜ±¸·ª", "\u008Eëõ\u0088ø^Ñ°"), 0, false)),
								new[] { Localizer.Translate(Decrypt("Ìàè×Åß\u0096ð\u008D", ""), 0, false) });
						}
					}
					else
					{
						Dialogs.ShowMessage(
							Localizer.Translate(Decrypt("\u008B¨§¨\u0083\u008E\u0095Ù½gcztVjXVP\")\u0011(\0\u0001\u0001\u00059íù÷úÔÈÜÌ", "\u0093\u0017k°EvF"), 0, false),
							string.Concat(
								Localizer.Translate(Decrypt("", "\u0001Ï¿\u008EÇ³l»Zi"), 0, false),
								System.Environment.NewLine,
								System.Environment.NewLine,
								Localizer.Translate(Decrypt("5\u001AõþõüÇ\u0087öÞÒ\u00A0\u0081¼¬\u0084\u00AD\u009D\u0084\u0092wO|wLGAu\\187*", "\u0099<m5@G\th\u0010"), 0, false)),
							new[] { Localizer.Translate(Decrypt("¸w}dxp\u000Bcx", ""), 0, false) });
					}

					Log.Warn(LogMessage.Format(Decrypt("\u0084¿¡·\u008B\u008BÓ¸phyym\u0005HZH$+;9/\u001DK\u0014\u0018éëëñ²", "")));
					busyWindow.Close();
					MainWindow.GetOrCreate(null).Show();
					UsageStats.Report(UsageAction.BrainsFolderMoveFailed);
					return;
				}

				busyWindow.Close();
			}
			else
			{
				// Switch mode drops every account from the manager; the loop walks a copy so that
				// changes Remove makes to Accounts.All do not disturb it.
				foreach (var account in new List<Account>(Accounts.All))
				{
					Accounts.Remove(account);
				}

				// The old folder is deleted only when it held nothing but account folders and the
				// excluded names.
				if (!hasOtherEntries)
				{
					FileUtils.DeleteDirectory(oldFolder, true);
				}
			}

			Settings.BrainsFolder = newFolder;

			Log.Info(LogMessage.Format(
				Decrypt(
					"b@NXZ-%5y\"\u0015\u000F\u001C\u0012ðªõñíÃÎÀÔ°°ð\u00A0¿\u0096Ì\u0090\u0095oy|rj@H\u0013I4+,3.\u0002\u001E\u001E\u0015ù©",
					"")));

			if (!moveData)
			{
				Log.Info(LogMessage.Format(Decrypt("ýÐÈ·£¿¿ÿµ\u008E\u009C\u009EnkG}mUD[Ub=?wnE\u0018\u001CZççýõø\u0084ÆÛÞ²¦º¼³\u008DÊ\u009E\u009E coa}\u0003KE\u0018Q#:t7\r\n\u0011\u0003\u0017êâ½", "ÑÑg£[\u000B\u008AìWHÓ=\u0015Uô4")));
				// A switch resets the folder move counter; a move leaves it unchanged.
				Settings.FolderMoveCount = 0;
			}

			// If the restart cannot be started, the app shuts down with every reset and refresh
			// flag set.
			if (!DesktopUtilities.RestartApplication(true))
			{
				Shutdown(true, true, true, true, false);
			}
		}

		/// <summary>
		/// Explicit values keep each member's number fixed if members are reordered;
		/// DefaultLaunchMode above selects Normal.
		/// </summary>
		public enum LaunchMode
		{
			Normal = 0,
			Restart = 1,
			Update = 2,
			Repair = 3,
		}
	}
}
