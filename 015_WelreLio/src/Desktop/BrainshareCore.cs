/*
 * Holds the desktop client's process-wide state as static properties and derives server, build and
 * license status from them. The server address is cached in _serverUrl: changing ServerId clears
 * it, and the next read of ServerUrl rebuilds it through RefreshServerUrl from Settings.
 * CreateApiClient picks the transport for each call from the same settings and the client's known
 * servers. The licensing properties all read Settings and the clock on every access, and the
 * instance methods expose those global answers through IAllowProProvider.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using WelreLio.Client;
using WelreLio.Client.Servers;
using WelreLio.Client.Sync;
using WelreLio.Core;
using WelreLio.Core.Licensing;
using WelreLio.Core.Themes;
using WelreLio.Desktop.Platform;
using WelreLio.Search;
using WelreLio.Sys.Log;

namespace WelreLio.Desktop;

public partial class BrainshareCore : IAllowProProvider
{
	public const BuildKind Build = BuildKind.Release;

	/// <summary>
	/// One minute, in milliseconds.
	/// </summary>
	private const int TimerIntervalMs = 60000;

	private static Guid _serverId;

	private static string _serverUrl;

	public static ServiceRegistry Services { get; private set; }

	public static INativeDesktopUtilities NativeUtilities { get; private set; }

	public static AudioPlayer Audio { get; private set; }

	public static DockManager Dock { get; private set; }

	public static IndexManager SearchIndex { get; private set; }

	/// <summary>
	/// Reverses a per-character XOR. The seed is the sum of the key's first four characters, and
	/// character i is XORed with (seed + i * 7) % 255. Applying it twice with the same key gives
	/// back the input. The key must have at least four characters.
	/// </summary>
	private static string Decode(string text, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}

	public static ISearcher Searcher { get; private set; }

	public static SearchHistoryStore SearchHistory { get; private set; }

	public static PlatformInfo Platform { get; private set; }

	public static bool IsInitialized { get; private set; }

	public static ClientSettings Settings { get; private set; }

	public static UserPreferences Preferences { get; private set; }

	public static IClientLogic ClientLogic { get; private set; }

	public static IClientSyncOrchestrator SyncOrchestrator { get; private set; }

	public static UpdateManager Updater { get; private set; }

	/// <summary>
	/// An unset (empty) id reads as ServerInfo.DefaultId, so callers never see Guid.Empty.
	/// </summary>
	public static Guid ServerId
	{
		get
		{
			if (_serverId == Guid.Empty)
			{
				return ServerInfo.DefaultId;
			}
			return _serverId;
		}
		set
		{
			// Assigning the current id again keeps the cached URL. Assigning a new one clears it
			// so the next ServerUrl read picks the address again.
			if (_serverId == value)
			{
				return;
			}
			_serverId = value;
			_serverUrl = null;
		}
	}

	/// <summary>
	/// Compares the resolved URL rather than the settings. A relay URL also counts as custom.
	/// </summary>
	public static bool IsCustomServer => ServerUrl != DefaultServerUrl;

	public static string ServerUrl
	{
		get
		{
			// Resolves lazily on first read or after ServerId changed. The second null check falls
			// back to DefaultServerUrl if resolution still left nothing.
			if (_serverUrl == null)
			{
				RefreshServerUrl();
				if (_serverUrl == null)
				{
					return DefaultServerUrl;
				}
			}
			return _serverUrl;
		}
	}

	/// <summary>
	/// Order of precedence: a non-empty custom URL while UseCustomServer is on, then the default
	/// server for the default id, then the relay URL for any other id.
	/// </summary>
	public static void RefreshServerUrl()
	{
		if (Settings.UseCustomServer && !string.IsNullOrEmpty(Settings.CustomServerUrl))
		{
			_serverUrl = Settings.CustomServerUrl;
		}
		else if (ServerId == ServerInfo.DefaultId)
		{
			_serverUrl = DefaultServerUrl;
		}
		else
		{
			_serverUrl = RelayServerUrl;
		}

		// The status bar is refreshed through Xwt.Application.Invoke, so the UI update runs
		// through the toolkit's dispatcher rather than on the calling thread.
		if (DesktopApp.Current?.StatusBar is not null)
		{
			Xwt.Application.Invoke(() => DesktopApp.Current?.StatusBar?.RefreshServerInfo(), true);
		}
	}

	public static ApiClient CreateApiClient(Guid brainId)
	{
		// A custom server bypasses peer routing and gets a client from the registered
		// IHttpClientFactory.
		if (Settings.UseCustomServer && !string.IsNullOrEmpty(Settings.CustomServerUrl))
		{
			return new ApiClient(Settings.CustomServerUrl, Services.Resolve<IHttpClientFactory>().CreateClient());
		}

		// Only a server whose id matches ServerId and that reports IsOnline is used. A null
		// Servers list is treated like no match.
		ServerInfo server = ClientLogic.Servers?.FirstOrDefault(s => s.Id == ServerId && s.IsOnline);
		if (server is null)
		{
			return new ApiClient(RelayServerUrl, Services.Resolve<IHttpClientFactory>().CreateClient());
		}

		// Requires exactly one connection with the server's ConnectionId, and every connection
		// must be a PeerConnection for the cast. Requests then travel over that connection through
		// PeerHttpHandler, while RelayServerUrl stays the nominal base address.
		Connection connection = ClientLogic.GetConnections().Single(c => ((PeerConnection)c).Id == server.ConnectionId);
		HttpClient httpClient = new HttpClient(new PeerHttpHandler(connection, server, ClientLogic, AppInfo, brainId));
		return new ApiClient(RelayServerUrl, httpClient);
	}

	public static bool IsShuttingDown { get; set; }

	public static LicenseState LicenseState { get; set; }

	public static LicenseInfo LicenseInfo { get; set; }

	public static ThemeManager Themes { get; private set; }

	public static DeviceInfo Device { get; private set; }

	public static SessionManager Session { get; private set; }

	public static CacheManager Cache { get; private set; }

	public static TrayIconManager TrayIcon { get; private set; }

	public static UserCertificateManager Certificates { get; private set; }

	public static NetworkMonitor Network { get; private set; }

	public static AttachmentStore Attachments { get; private set; }

	public static DownloadManager Downloads { get; private set; }

	public static LocalizationManager Localization { get; private set; }

	public static UploadQueue Uploads { get; private set; }

	public static ApplicationInfo AppInfo { get; private set; }

	public static ShellController Shell { get; set; }

	private static SyncScheduler SyncScheduler { get; set; }

	public static bool IsFirstRun { get; set; }

	public static string GetDeviceName()
	{
		return Device.GetName();
	}

	public static bool IsPortable { get; private set; }

	public static bool IsDebugMode { get; private set; }

	public static DateTime BuildExpiration => _buildExpiration;

	/// <summary>
	/// Returns -1 for a build with no expiry. Otherwise it returns whole days left, clamped at 0:
	/// 2.5 days left gives 2, and a past date gives 0.
	/// </summary>
	public static int BuildDaysRemaining
	{
		get
		{
			if (_buildExpiration == DateTime.MaxValue)
			{
				return -1;
			}
			return Math.Max((_buildExpiration - DateTime.UtcNow).Days, 0);
		}
	}

	public static bool IsBuildExpired
	{
		get
		{
			if (_buildExpiration == DateTime.MaxValue)
			{
				return false;
			}
			return _buildExpiration < DateTime.UtcNow;
		}
	}

	/// <summary>
	/// Returns -1 both for a lifetime Pro and when less than one whole day is left or Pro has
	/// expired, so callers cannot tell those cases apart.
	/// </summary>
	public static int ProDaysRemaining
	{
		get
		{
			if (Settings.ProExpiration == DateTime.MaxValue)
			{
				return -1;
			}
			TimeSpan remaining = Settings.ProExpiration - DateTime.UtcNow;
			if (remaining.Days > 0)
			{
				return remaining.Days;
			}
			return -1;
		}
	}

	private static bool IsProValid
	{
		get
		{
			bool versionAllowed;
			// The version check concatenates major and minor as digits: version 3.2 gives 32,
			// which passes against a MaxProVersion of 35. A MaxProVersion of 0 or less disables
			// the check.
			if (Settings.MaxProVersion > 0)
			{
				versionAllowed = int.Parse($"{AppInfo.Version.Major}{AppInfo.Version.Minor}") <= Settings.MaxProVersion;
			}
			else
			{
				versionAllowed = true;
			}
			return Settings.ProExpiration > DateTime.UtcNow && versionAllowed;
		}
	}

	public static bool IsProLifetime => Settings.ProExpiration == DateTime.MaxValue;

	private static DateTime SubscriptionExpiration => Settings.SubscriptionExpiration;

	public static LicenseKind CurrentLicenseKind => Settings.LicenseKind;

	public static bool IsNotTrial => Settings.LicenseKind != LicenseKind.Trial;

	/// <summary>
	/// The brainId argument is ignored; every brain gets the same global answer.
	/// </summary>
	public bool IsProAllowed(Guid brainId)
	{
		return HasPro;
	}

	public bool IsTeamAllowed(Guid brainId)
	{
		return HasTeamLicense;
	}

	public DateTime GetSubscriptionExpiration(Guid brainId)
	{
		return SubscriptionExpiration;
	}

	public static bool HasPro => IsProValid;

	/// <summary>
	/// True when the subscription is still running, the license is Free, or Pro is not valid. Only
	/// a valid non-Free Pro with a lapsed subscription is refused.
	/// </summary>
	public static bool HasServiceAccess => SubscriptionExpiration > DateTime.UtcNow || Settings.LicenseKind == LicenseKind.Free || !HasPro;

	public static bool IsSubscriptionActive => SubscriptionExpiration > DateTime.UtcNow;

	public static bool HasTeamLicense => IsProValid && CurrentLicenseKind == LicenseKind.Team;

	/// <summary>
	/// Picks the text from Pro validity, lifetime status, license kind and subscription date. Where
	/// a subscription date is set, it is inserted between a prefix and a suffix.
	/// </summary>
	public static string LicenseDescription
	{
		get
		{
			if (!IsProValid)
			{
				return Decode("Byw|\0bJ\\H*%?", "");
			}

			string text = "";
			string dateText = SubscriptionExpiration > DateTime.MinValue
				? SubscriptionExpiration.ToString(Decode("\u0096¯¤Ð\u0093Ò&tmb[", "®å|Êy9"))
				: "";

			// Lifetime Pro has two branches: one with an active subscription, which is split
			// further by kind, and one with an expired subscription.
			if (IsProLifetime)
			{
				if (SubscriptionExpiration > DateTime.UtcNow)
				{
					if (CurrentLicenseKind == LicenseKind.Team)
					{
						text = Decode("ÈíÉ\u008DøÒ¡¬¾¤»ËÌ§\u009FcdRe\u007FLB\u0013hn\u001Fo#3\u0010\u0002\u001EY", "ú\u0095\u008A}\u000Cé") + dateText + Decode("\u0012", "LÅ0ù¨Ù\u0080æ\"ª");
					}
					else if (CurrentLicenseKind == LicenseKind.Trial)
					{
						text = Decode("", "hf<^'") + dateText + Decode("s", "Z\u0003!Þu");
					}
					else
					{
						text = Decode("^gs\u0003fX[Z(>1uB:\u0015\u0005\u0008ìïöé\u0081ÝÁÂÔ¨ë", "°ªt>Ã\u0003ï\u0001") + dateText + Decode("ë", "");
					}
				}
				else
				{
					text = Decode("Ajp\u0006a]X''#2pE\"\u001CZÒíýàôÇÎÁ\u0097", "A56díË.");
				}
			}
			else if (CurrentLicenseKind == LicenseKind.Team)
			{
				text = Decode("", "") + dateText + Decode("Ú", "/Rm\u0006n±Iq");
			}
			else if (CurrentLicenseKind == LicenseKind.Trial)
			{
				text = Decode("\u007FWX-\u0005<45\rJ#\u001D\u001Eâ\u00A0ÛõÎÐ\u0090ÂÐ±¥¿ú", "") + dateText + Decode("\u001E", "á=Õ;z()gk9");
			}
			else if (CurrentLicenseKind == LicenseKind.Personal)
			{
				text = Decode("", "H¼ûéE#»r\u00904F") + dateText + Decode("\u0080", "¨k5e\u0019~S");
			}
			else if (SubscriptionExpiration > default(DateTime))
			{
				text = Decode("", "3\u0004\u00A0v\u0083l±dõ") + dateText + Decode("¯", "0¼3aº9¥hõuÇ(¸");
			}
			else
			{
				text = Decode("", "^¢\u008B4ENÊ");
			}

			return text;
		}
	}

	public static void ShowLogin(string email = null, bool silent = false)
	{
		new LoginDialog(email, silent).Run(DesktopApp.MainWindow);
	}

	/// <summary>
	/// Matches versions of the form x.0.0.0 or x.0.100.0.
	/// </summary>
	public static bool IsMajorRelease
	{
		get
		{
			Version version = Assembly.GetEntryAssembly().GetName().Version;
			if (version.Minor == 0 && (version.Build == 0 || version.Build == 100))
			{
				return version.Revision == 0;
			}
			return false;
		}
	}

	private static void CheckReleaseNotes()
	{
		Version current = Assembly.GetEntryAssembly().GetName().Version;
		// If the saved version is missing or unparsable, lastVersion stays null and the notes are
		// shown.
		Version.TryParse(Settings.LastRunVersion, out Version lastVersion);
		// The notes show after an upgrade, on first run, and on every run of a major release, even
		// when the version has not changed.
		if (lastVersion == null || current > lastVersion || IsMajorRelease)
		{
			_log.Info(LogMessage.Format(Decode("n2-1#;.\t\n\u0018îéýòÎÌÄÀÍ£²º¦", ""), Array.Empty<object>()), 407);
			ReleaseNotes.Show();
			return;
		}

		// With no newer version, it only logs the current and last versions.
		_log.Info(LogMessage.Format(string.Concat(
			Decode("DuL\\C_%h\u001A&9\u0005\u001F\u00172åþìúýÑÎâÐÐ´¹·®\u0096\u009AÞ×\u009Ds\u007FB~PZYXPx", "-(Kvt?\u008A\\þ\u0093Çy"),
			$"{current}",
			Decode("", ""),
			$"{lastVersion}"), Array.Empty<object>()), 410);
	}

	/// <summary>
	/// Returns the first argument that exists as either a file or a directory, checked in the order
	/// given.
	/// </summary>
	private static string FindExistingPath(params string[] paths)
	{
		foreach (string path in paths)
		{
			if (System.IO.File.Exists(path) || System.IO.Directory.Exists(path))
			{
				return path;
			}
		}

		// If nothing matches, including when no paths are given, it logs every candidate joined
		// together and returns null.
		_log.Warn(LogMessage.Format(Decode("", "3\u0087MV]\u000Bqµ") + string.Join(Decode("ni", ""), paths), Array.Empty<object>()), 420);
		return null;
	}
}
