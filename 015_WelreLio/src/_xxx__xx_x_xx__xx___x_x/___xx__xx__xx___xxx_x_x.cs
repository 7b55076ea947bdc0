/*
 * Central static hub for the application: it exposes app-wide services, settings and managers as
 * static properties that only this class can assign. It derives license, expiry and subscription
 * status from values kept in Settings. Initialize copies license data from the matching account
 * record into Settings, then starts background work and finishes with Refresh. The version stored
 * in Settings controls when bundled archives are re-extracted, and each extraction leaves a marker
 * file so the same archive is not unpacked again. Message events from elsewhere are shown as
 * dialogs on the UI thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_._x__x____xxx_x_x_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_x__xxxx_x_xxx_x_xxx__;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx___x_xx_x__xxx_x__;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xx_x___x_xx____x_xx_x__;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxxx__x_xxx_xxx_._x_x_x__xxxx_____xx__;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxxxx_x______xxx_xx_x_x;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._x_____x_xxxxxx__xx___x._xxx_xx__xxxxx____xx_x;
using WelreLio._x_____x_xxxxxx__xx___x.______x___x____x_xxx_x_;
using WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______._xx__x_x___xx_x__x;
using __xx__xxxx___x___xx__x.__x____xx_xxxxxx_xx__x_x;
namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public partial class ___xx__xx__xx___xxx_x_x
	{
		public const ___xx__xx__xx___xxx_x_x.___x__x_x____xxxxx______ DefaultBuildKind = ___xx__xx__xx___xxx_x_x.___x__x_x____xxxxx______._x_xx_____x_xx__xx_x_xxx;
		private const int TimeoutMilliseconds = 60000;
		/// <summary>
		/// Backing field for AccountId; Guid.Empty means no account has been chosen, so the getter
		/// returns a fixed fallback id instead.
		/// </summary>
		private static Guid accountId;
		public static _xx_xxx__xxxx___xx______ Services
		{
			get;
			private set;
		}
		/// <summary>
		/// Reverses itself: XORing a string twice with the same key gives back the original text.
		/// The key must have at least four characters, because the seed is the sum of key[0..3]
		/// cast to char. Each character i is XORed with (seed + i*7) % 255, so every mask lies in
		/// 0..254. For a seed of 100, index 0 uses mask 100, index 1 uses 107, and index 40 uses
		/// (100 + 280) % 255 = 125.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
			}
			return new string(array);
		}
		public static INativeDesktopUtilities NativeUtilities
		{
			get;
			private set;
		}
		public static __x____xx_xxxxxx_xx__x_x Platform
		{
			get;
			private set;
		}
		public static __x_xx_xxxxxxx__x_xx_xxx Shell
		{
			get;
			private set;
		}
		public static WelreLio._xxx__xx_x_xx__xx___x_x._x_x__xxxx_x_xxx_x_xxx__._x___x_x__x_xxxxx Workspace
		{
			get;
			private set;
		}
		public static bool IsInitialized
		{
			get;
			private set;
		}
		public static _xxxxx_x______xxx_xx_x_x Settings
		{
			get;
			private set;
		}
		public static WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x___xxxxxxxx___xxxx_xx Preferences
		{
			get;
			private set;
		}
		public static WelreLio._x_____x_xxxxxx__xx___x.___x_x_x_x__xxxx_x_x_x__ AccountManager
		{
			get;
			private set;
		}
		public static WelreLio._x_____x_xxxxxx__xx___x.______x___x____x_xxx_x_._xx_x______xxxx__x_x_xxx SyncManager
		{
			get;
			private set;
		}
		/// <summary>
		/// Reading this never yields Guid.Empty while the fallback id is non-empty. Assigning
		/// Guid.Empty sends later reads back to the fallback.
		/// </summary>
		public static Guid AccountId
		{
			get
			{
				if (accountId == Guid.Empty)
				{
					return WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______._xxxx__xxx____xx___xxx_x._xx____x_x_xxx_x_xxxxx;
				}
				return accountId;
			}
			set
			{
				accountId = value;
			}
		}
		public static WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_.______x_x__x_x_xx___xxx Notifications
		{
			get;
			private set;
		}
		public static WelreLio._x_____x_xxxxxx__xx___x._xxx_xxxx_xxx_x_xx__x_x Paths
		{
			get;
			private set;
		}
		public static WelreLio._x_____x_xxxxxx__xx___x._____x_xx___x____xx__x_ Themes
		{
			get;
			private set;
		}
		public static WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xxx_xxx__x_xxxx__x____ Fonts
		{
			get;
			private set;
		}
		public static EntryRegistry Commands
		{
			get;
			private set;
		}
		public static __x_xx____x__xxx_____xx Clipboard
		{
			get;
			private set;
		}
		public static ____x__x___x_xxx__xx__xx History
		{
			get;
			private set;
		}
		public static WelreLio._x_____x_xxxxxx__xx___x._x_______x_xx_xx____x Search
		{
			get;
			private set;
		}
		public static WelreLio._x_____x_xxxxxx__xx___x.____xx_xxxx____xxx_x____ Attachments
		{
			get;
			private set;
		}
		public static WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x__xxxxxx___x_xxxxxxxxx Spelling
		{
			get;
			private set;
		}
		public static WelreLio._x_____x_xxxxxx__xx___x.___xxxx____xxxxxx__xxxxx Statistics
		{
			get;
			private set;
		}
		public static WelreLio.Common.ClientInfo Product
		{
			get;
			private set;
		}
		/// <summary>
		/// Unlike most properties here, this one can be set from outside the class.
		/// </summary>
		public static _x__xx__xxx__xxx__x_x__ Reporter
		{
			get;
			set;
		}
		private static WelreLio._x_____x_xxxxxx__xx___x.______x___x____x_xxx_x_.__xx___xx_xxx_x_x__ UpdateFeed
		{
			get;
			set;
		}
		public static bool IsRestartPending
		{
			get;
			set;
		}
		/// <summary>
		/// Forwards to Paths, so it needs Paths to be assigned before it is called.
		/// </summary>
		public static string GetDataDirectory()
		{
			return Paths._xxxxxx_x_x_x__xxx_xxx_x();
		}
		public static bool IsPortable
		{
			get;
			private set;
		}
		public static bool IsFirstRun
		{
			get;
			private set;
		}
		public static DateTime ExpirationDate
		{
			get
			{
				return __x__xx__xxx_x_xxxxx___x;
			}
		}
		/// <summary>
		/// DateTime.MaxValue means no expiry and gives -1. Otherwise TimeSpan.Days truncates, so
		/// 2.9 days left gives 2. A date already passed gives a negative value, which is clamped to
		/// 0.
		/// </summary>
		public static int DaysUntilExpiration
		{
			get
			{
				if (__x__xx__xxx_x_xxxxx___x == DateTime.MaxValue)
				{
					return -1;
				}
				return Math.Max((__x__xx__xxx_x_xxxxx___x - DateTime.UtcNow).Days, 0);
			}
		}
		/// <summary>
		/// No expiry (MaxValue) is never expired. Otherwise the stored date is compared with the
		/// current UTC time.
		/// </summary>
		public static bool IsExpired
		{
			get
			{
				if (__x__xx__xxx_x_xxxxx___x == DateTime.MaxValue)
				{
					return false;
				}
				return __x__xx__xxx_x_xxxxx___x < DateTime.UtcNow;
			}
		}
		/// <summary>
		/// Returns -1 for a perpetual license and also for less than one whole day left. For
		/// example, 12 hours remaining gives Days = 0 and so -1. Only a positive day count is
		/// returned as is.
		/// </summary>
		public static int LicenseDaysRemaining
		{
			get
			{
				if (Settings.___x_x___xx_xxxx_x_x__x == DateTime.MaxValue)
				{
					return -1;
				}
				TimeSpan timeSpan = Settings.___x_x___xx_xxxx_x_x__x - DateTime.UtcNow;
				if (timeSpan.Days > 0)
				{
					return timeSpan.Days;
				}
				return -1;
			}
		}
		/// <summary>
		/// Needs an unexpired license date and, when a version limit is set, a product version
		/// within it. The version is built by joining Major and Minor as text, so 3.12 becomes 312
		/// and is compared with the stored limit. A limit of 0 or less disables the version check.
		/// </summary>
		private static bool HasValidLicense
		{
			get
			{
				bool versionAllowed;
				if (Settings._xx_x__xxx_xxx_x_x_____x > 0)
				{
					versionAllowed = (int.Parse(string.Format("{0}{1}", Product._x_xxxxx_x_xxx__xxxx__.Major, Product._x_xxxxx_x_xxx__xxxx__.Minor)) <= Settings._xx_x__xxx_xxx_x_x_____x);
				}
				else
				{
					versionAllowed = true;
				}
				return Settings.___x_x___xx_xxxx_x_x__x > DateTime.UtcNow && versionAllowed;
			}
		}
		/// <summary>
		/// DateTime.MaxValue is the no-end-date sentinel used by this property, DaysUntilExpiration
		/// and LicenseDaysRemaining.
		/// </summary>
		public static bool IsPerpetualLicense
		{
			get
			{
				return Settings.___x_x___xx_xxxx_x_x__x == DateTime.MaxValue;
			}
		}
		private static DateTime ServicesExpiration
		{
			get
			{
				return Settings._x_xx_xxxx__xxxxxxxxxxxx;
			}
		}
		public static WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x AccountType
		{
			get
			{
				return Settings.___xx_xx_xxx_x_xx_xxxx;
			}
		}
		public static bool IsFullAccount
		{
			get
			{
				return Settings.___xx_xx_xxx_x_xx_xxxx != WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x.Limited;
			}
		}
		public static bool IsLicensed
		{
			get
			{
				return HasValidLicense;
			}
		}
		/// <summary>
		/// True when the services date is still in the future, when the account type is Unlimited,
		/// or when there is no valid license at all.
		/// </summary>
		public static bool HasServices
		{
			get
			{
				return ServicesExpiration > DateTime.UtcNow || Settings.___xx_xx_xxx_x_xx_xxxx == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x.Unlimited || !IsLicensed;
			}
		}
		/// <summary>
		/// A Subscription account type only counts while HasValidLicense is true.
		/// </summary>
		public static bool IsSubscriber
		{
			get
			{
				return HasValidLicense && AccountType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x.Subscription;
			}
		}
		/// <summary>
		/// Returns a fixed text when the license is invalid. Otherwise the text is chosen first by
		/// perpetual or not, then by account type. str2 holds the formatted services expiration
		/// date, or is empty when that date is DateTime.MinValue, and is placed between a prefix
		/// and a suffix.
		/// </summary>
		public static string LicenseStatusText
		{
			get
			{
				if (!HasValidLicense)
				{
					return ___xx__xx__xx___xxx_x_x.DecodeString("", "");
				}
				string str = "";
				string str2 = (!(ServicesExpiration > DateTime.MinValue)) ? "" : ServicesExpiration.ToString(___xx__xx__xx___xxx_x_x.DecodeString("", "§ÝOýNÝ°/ËÊî;\\î"));
				// Perpetual licenses split on whether services are still active before looking at
				// the account type. Expired services give a single text with no date.
				if (IsPerpetualLicense)
				{
					if (ServicesExpiration > DateTime.UtcNow)
					{
						if (AccountType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x.Subscription)
						{
							str = ___xx__xx__xx___xxx_x_x.DecodeString("\u0080¥±Å\u00A0\u009A\u0099ggcr0\u0005xV[,\n=74\nK V×§ûûèÊÆ\u0091", "Âo\u0081\u001D/\\") + str2 + ___xx__xx__xx___xxx_x_x.DecodeString("c", "@Fk[ç§2Ó ");
						}
						else if (AccountType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x.Limited)
						{
							str = ___xx__xx__xx___xxx_x_x.DecodeString("[`v\0kGVY-94v\u007F2\u0008\u0015\u0016Àûñþð\u0085þ\u009Eõá½¡¢´\u0088Ë", "]á¬\u001F¶\u0099¹ðÓ") + str2 + ___xx__xx__xx___xxx_x_x.DecodeString("\u0005", "");
						}
						else
						{
							str = ___xx__xx__xx___xxx_x_x.DecodeString("", "µHÏ\u008A)#\u008EL") + str2 + ___xx__xx__xx___xxx_x_x.DecodeString("Ã", "=²\u0091lïÈfæ\u0013WÞ");
						}
					}
					else
					{
						str = ___xx__xx__xx___xxx_x_x.DecodeString("~GSc\u00068;:\u0008\u001E\u0011U¢Çÿ·ÍÀÞÅÓ¢\u00AD¼ø", "1ÀçT\u000FcÁ\t\tÍ»o");
					}
				}
				else if (AccountType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x.Subscription)
				{
					str = ___xx__xx__xx___xxx_x_x.DecodeString("^tyrd_UR,i\u00022?\u0001C$\u0008èüê¶èÊßÛÕà", "~V0\u0005w\u000Bó\u008BÖ\u0017ÌW¶ý") + str2 + ___xx__xx__xx___xxx_x_x.DecodeString("\u008B", "b\u00877\u0084&");
				}
				else if (AccountType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x.Limited)
				{
					str = ___xx__xx__xx___xxx_x_x.DecodeString("", "") + str2 + ___xx__xx__xx___xxx_x_x.DecodeString("ê", "÷\u0002\u0006ÄeVÌE");
				}
				else if (AccountType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx______xxxx_xx_x.Trial)
				{
					str = ___xx__xx__xx___xxx_x_x.DecodeString("(\ré\u00ADØòÁÌÞÄÛå\u00AD½¾Á»\u008A\u0084\u008Blovi\u0001\\@\u0016", "") + str2 + ___xx__xx__xx___xxx_x_x.DecodeString("\u0082", "");
				}
				else if (ServicesExpiration > DateTime.MinValue)
				{
					str = ___xx__xx__xx___xxx_x_x.DecodeString("", ",©[\\éª60\u0089\u001B\t[7A\u0007") + str2 + ___xx__xx__xx___xxx_x_x.DecodeString("÷", "½ÍwÖÙ]¤{");
				}
				else
				{
					str = ___xx__xx__xx___xxx_x_x.DecodeString("gL*l\u0007(\u0008\t\u0003X]Êä²ÊÅÕØÜß¦¹ÿ", "=\u0011)¿ÖeâË:Ã<º");
				}
				return str;
			}
		}
		/// <summary>
		/// Shows the dialog modally, and a null message is passed through unchanged.
		/// </summary>
		public static void ShowMessage(string message = null, bool isError = false)
		{
			new _x_x__x___x__xxx_xxx_xxx(message, isError)._x__xx_x__x___x_xxxxxxx(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx);
		}
		/// <summary>
		/// Exact equality with one fixed version. A build with that version is treated as an
		/// upgrade on every start by CheckForUpgrade and ExtractBundledResources.
		/// </summary>
		public static bool IsDevelopmentBuild
		{
			get
			{
				return Assembly.GetEntryAssembly().GetName().Version == new Version(___xx__xx__xx___xxx_x_x.DecodeString("I®·\u00A0¥²\u0093", "Q[o]F"));
			}
		}
		/// <summary>
		/// Version.TryParse leaves version2 null when the stored text is missing or malformed, so
		/// that case counts as an upgrade just like a newer running version. Only the upgrade path
		/// calls the extra step after logging. Otherwise both version numbers are logged.
		/// </summary>
		private static void CheckForUpgrade()
		{
			Version version = Assembly.GetEntryAssembly().GetName().Version;
			Version version2 = null;
			Version.TryParse(Settings.__xxxxxxxxxxx_xx___xx_x_, out version2);
			if (version2 == null || version > version2 || ___xx__xx__xx___xxx_x_x.IsDevelopmentBuild)
			{
				_xx_x_x__x__x_xx____x_xx._xxx__x__x____xxx__x__(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(___xx__xx__xx___xxx_x_x.DecodeString("", ""), new object[0]), 295);
				_xxx__x_xx__x_x_x__xx_x_._x_xx___x_xx_x__xxx_x__();
				return;
			}
			_xx_x_x__x__x_xx____x_xx._xxx__x__x____xxx__x__(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(___xx__xx__xx___xxx_x_x.DecodeString("", "¢NZõ«\u008B\u0092þz") + string.Format("{0}", version) + ___xx__xx__xx___xxx_x_x.DecodeString("", "ôÐP¡ÞÚ\u0095}\u009A") + string.Format("{0}", version2), new object[0]), 298);
		}
		/// <summary>
		/// Uses the same upgrade condition as CheckForUpgrade. The archives are extracted from the
		/// entry assembly's directory into folders supplied by Paths: three always, and a fourth
		/// only on macOS. The current version is stored only after every extraction call returns,
		/// so an upgrade interrupted earlier is retried on the next start.
		/// </summary>
		private static void ExtractBundledResources()
		{
			Version version = Assembly.GetEntryAssembly().GetName().Version;
			Version version2 = null;
			Version.TryParse(Settings.__xxxxxxxxxxx_xx___xx_x_, out version2);
			if (version2 == null || version.CompareTo(version2) > 0 || ___xx__xx__xx___xxx_x_x.IsDevelopmentBuild)
			{
				string directoryName = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				// The elapsed time logged at the end covers every extraction call below.
				_xx_x_x__x__x_xx____x_xx._xxx__x__x____xxx__x__(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(___xx__xx__xx___xxx_x_x.DecodeString("!\u000BæèäþðÂ\u008CÑÏ¯¬£³¹Ä\u0089\u009B\u0097`zv6{MGWJ`!<:1C", "") + string.Format("{0}", version2) + ___xx__xx__xx___xxx_x_x.DecodeString("ã¾¾ø", "") + string.Format("{0}", version) + ___xx__xx__xx___xxx_x_x.DecodeString("", "P)Óáß^x") + directoryName, new object[0]), 310);
				___xx__xx__xx___xxx_x_x.ExtractArchive(Paths._x_x___xx_x_x_x__x_xxxx(), Path.Combine(directoryName, ___xx__xx__xx___xxx_x_x.DecodeString("\u001D!3\0\u00018\u001B\u0010èþºáËÙ", "")));
				___xx__xx__xx___xxx_x_x.ExtractArchive(Paths.__xx__xx_x__x__x_x_xx_x(), Path.Combine(directoryName, ___xx__xx__xx___xxx_x_x.DecodeString("", "")));
				___xx__xx__xx___xxx_x_x.ExtractArchive(Paths._xx___x__x__x_xx__xx__(), Path.Combine(directoryName, ___xx__xx__xx___xxx_x_x.DecodeString("", "évÁ2×")));
				if (WelreLio.Common.ClientInfo.IsMacOS)
				{
					___xx__xx__xx___xxx_x_x.ExtractArchive(Paths._xx___x______xxx__xx__xx(), Path.Combine(directoryName, ___xx__xx__xx___xxx_x_x.DecodeString("", "Á\u007F\u009Eáâs")));
				}
				_xx_x_x__x__x_xx____x_xx._xxx__x__x____xxx__x__(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(___xx__xx__xx___xxx_x_x.DecodeString("è´¯³\u00AD\u0089\u0089\u0089Õ\u009EqevuEC\u000EWU-+#!\u007F\0\u0004\u0018\u001Eñ©óøóÕÀÖÎ¤¬ï¿³Ä", "JoÌ7\nq<\u001E\u000B\u008C") + string.Format("{0}", stopwatch.ElapsedMilliseconds), new object[0]), 323);
				Settings.__xxxxxxxxxxx_xx___xx_x_ = version.ToString();
			}
		}
		/// <summary>
		/// The arguments are the target directory first, then the archive. The marker is named
		/// after the archive file plus a suffix and lives in the target directory. A marker newer
		/// than the archive means this archive is already extracted, so the method returns. An
		/// older marker is deleted and the archive is extracted again, replacing existing files.
		/// </summary>
		private static void ExtractArchive(string targetDirectory, string archivePath)
		{
			Directory.CreateDirectory(targetDirectory);
			string path = Path.Combine(targetDirectory, Path.GetFileName(archivePath) + __x_xx_x_xx_x__xxxx__x_);
			if (File.Exists(path))
			{
				if (File.GetLastWriteTime(path) > File.GetLastWriteTime(archivePath))
				{
					return;
				}
				File.Delete(path);
			}
			// A missing archive is not treated as an error that stops startup. It is only logged
			// below, with the archive path as the format argument.
			if (File.Exists(archivePath))
			{
				try
				{
					WelreLio._xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_.__xx___x_x_xxxxxxx_xxxx(archivePath, targetDirectory, true);
					// The marker is written only after extraction succeeds. A failed extraction
					// leaves no marker, so the next qualifying run tries again.
					File.Create(path);
					return;
				}
				catch (Exception ex)
				{
					// The failure is logged with the archive path, the target directory and the
					// exception message as format arguments, and the exception does not propagate.
					_xx_x_x__x__x_xx____x_xx._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(___xx__xx__xx___xxx_x_x.DecodeString("üªë\u0097¡\u0083\u0082\u009E\u0081\u0095ke2vCD[GN&.q/7\u000F\u0001\u0011[ðìããñ×ÅÝÝá¼§³ý\u009FÛ\u008FÙug/m,Y\u0011\u0012Br:", "ªº-+ná^\u008E³\u009EÐ"), new object[]
					{
						archivePath,
						targetDirectory,
						ex.Message
					}), 353);
					return;
				}
			}
			_xx_x_x__x__x_xx____x_xx.__x_xxxx__xxx___x__x____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(___xx__xx__xx___xxx_x_x.DecodeString(".\u0006\u0014åäê¶ûÍÇ×\u0099¤¨«¦ü\u008D\u0085\u0085Øe\u007Fgfh\r\nt@O#. >\u0006I\u0011\u0003^þ¼î", "èÞ\u007F%N\u000E®Ëê?V0ø"), new object[]
			{
				archivePath
			}), 357);
		}
		/// <summary>
		/// The whole handler runs through Xwt.Application.Invoke, so the dialog is built on the UI
		/// thread. A title equal to one localized text gets the plain ShowMessage box. Any other
		/// title gets a custom dialog, and its result is written back into args for the sender.
		/// </summary>
		private static void OnMessageReceived(object sender, WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_x___xx_x__xx___xx___ args)
		{
			Xwt.Application.Invoke(delegate
			{
				if (args.__x_____xxx_____x___x_ == WelreLio.___xx_xxx_________xx_x__.Localization.GetText(___xx__xx__xx___xxx_x_x.DecodeString("", ""), 0, false))
				{
					___xx__xx__xx___xxx_x_x.ShowMessage(args.___xx__xx_x___x_x_x__xx, false);
					return;
				}
				using (_x_xxx_xx_____x____x___x dialog = new _x_xxx_xx_____x____x___x())
				{
					dialog.Title = args.__x_____xxx_____x___x_;
					dialog.Content = new _x_xx__xx_x__xxx_xx_x_x(args.___xx__xx_x___x_x_x__xx)
					{
						Margin = 10.0,
						Wrap = Xwt.WrapMode.Word,
						WidthRequest = 500.0
					};
					// The button list must have at least one entry. The first item is passed
					// separately, and the rest follow as an array.
					string id = args._xxxx___xxx__x__x_x_x_x_[0];
					dialog._xx_xx_xx__x__xx______xx(id, args._xxxx___xxx__x__x_x_x_x_.Skip(1).ToArray<string>());
					args.____xx_xx_xx_x_xxxx_xxxx = dialog._x__xx_x__x___x_xxxxxxx(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx);
				}
			}, false);
		}
		/// <summary>
		/// A second call, made while the flag checked here is set, only refreshes. IsInitialized is
		/// set before the license is loaded, so a call that arrives during this method also takes
		/// the refresh path if the flag is set.
		/// </summary>
		public static void Initialize(bool startBackgroundTasks, bool isOnline, bool refreshAccounts, bool loadLicense, bool checkServices)
		{
			if (___xx__xx__xx___xxx_x_x.IsInitialized && _x__xx__xx__x___xx_x__._xx_xxxxxx____x_x_xx_x_)
			{
				___xx__xx__xx___xxx_x_x.Refresh(isOnline, refreshAccounts);
				return;
			}
			___xx__xx__xx___xxx_x_x.IsInitialized = true;
			// Settings.AccountId-related value is set from AccountId, which may be the fallback
			// id. The license is read from the first account record whose id matches and whose
			// flag checked in the lambda is set. When no record or no license info is found, the
			// license values already in Settings are kept.
			if (loadLicense && AccountManager._x_xx_xxxxx_x__x_x_x != null)
			{
				Settings.____x_xxxx___xx_xx__x__x = ___xx__xx__xx___xxx_x_x.AccountId;
				WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______._xxxx__xxx____xx___xxx_x record = AccountManager._x_xx_xxxxx_x__x_x_x.FirstOrDefault((WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______._xxxx__xxx____xx___xxx_x candidate) => candidate._x_x__x_xxxxxx_x__xxx_xx == ___xx__xx__xx___xxx_x_x.AccountId && candidate._xx_x__x_xxx_xxxxxxx__x);
				if (record != null)
				{
					WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._xx_x_xxxx_xxx__xx___xx licenseInfo = __xx_xx____xx___xx______(record);
					if (licenseInfo != null)
					{
						Settings._xx_x__xxx_xxx_x_x_____x = licenseInfo.LVer;
						Settings.___x_x___xx_xxxx_x_x__x = licenseInfo.LVUntil;
						Settings.__xx___x_x_x_x__x_x_x__x = licenseInfo.LHCheck;
						Settings._x_xx_xxxx__xxxxxxxxxxxx = licenseInfo.ServicesExpiration;
						Settings.___xx_xx_xxx_x_xx_xxxx = licenseInfo.AccountType;
						Settings.___xx_xx_xxx_x_xxxxxxxx = licenseInfo.Message;
					}
				}
			}
			if (startBackgroundTasks)
			{
				__x______xx__x_xxxxxxx_x._x_x_x______xxxx_x__xx__();
			}
			__x_xx__xx__xxxx_x_x__xx._x_xx__x_xx__xxx__x__xx(true);
			// Comes after the license load on purpose: HasServices reads the services date and
			// account type that were just copied into Settings.
			if (isOnline && checkServices && ___xx__xx__xx___xxx_x_x.HasServices)
			{
				_x__xx__xx__x___xx_x__.__xx___xx__xx_x_____xxxx();
			}
			// Every full initialization ends with the same refresh that the early return uses.
			___xx__xx__xx___xxx_x_x.Refresh(isOnline, refreshAccounts);
		}
		/// <summary>
		/// Resolves a service by type from Services and calls it, then resets one Settings flag and
		/// stores the online state. The account list is reloaded only when refreshAccounts is true.
		/// Services, Settings and, when refreshing accounts, AccountManager must already be
		/// assigned.
		/// </summary>
		public static void Refresh(bool isOnline, bool refreshAccounts)
		{
			Services._______x_____x__x__x__x_<WelreLio._x_____x_xxxxxx__xx___x._xxxx___x____xxx__x__x_x>().___x_x_xx_x_xxxx__xxxx();
			Settings.___xx_xx_xx__x_______x_x = false;
			Settings.__xxx_____x__xx_xxx__x__ = isOnline;
			if (refreshAccounts)
			{
				AccountManager._xx__x_xx_xx_xx_xx_xxx_();
			}
		}
	}
}
