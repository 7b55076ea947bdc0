/*
 * Holds process-wide static state for the desktop app: services built when the type first
 * initializes, a lazily resolved custom code, licensing checks and startup upgrade handling.
 * CustomCode resolves in RefreshCustomCode, which is throttled to once a minute and fills
 * _customCode from Settings, from a fallback value, or from a background call to ClientLogic.
 * Every licensing property is recomputed from Settings on each read, so nothing here caches
 * licensing state. CheckVersionUpgrade and CopyPluginsIfUpgraded both compare the entry assembly
 * version with Settings.LastVersion, and only CopyPluginsIfUpgraded writes that setting back.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Reflection.PortableExecutable;
using System.Runtime.CompilerServices;

namespace WelreLio.Desktop
{
	public partial class Globals: WelreLio.Core.IAllowProProvider
	{
		/// <summary>
		/// Each member carries a Description text that can be read through reflection as a display
		/// suffix.
		/// </summary>
		public enum ReleaseKind
		{
			[Description( "(Released)" )]
			NormalVersion,
			[Description( "(Pre-released)" )]
			PreVersion,
			[Description( "(Pre-released Alpha)" )]
			AlphaVersion,
			[Description( "(Pre-released Beta)" )]
			BetaVersion,
			[Description( "(Customized)" )]
			CustomVersion,
			[Description( "(Internal test)" )]
			IntegratedTestVersion
		}
		/// <summary>
		/// As a const, this value is compiled into every assembly that reads it, so changing it
		/// requires rebuilding those callers too.
		/// </summary>
		public const ReleaseKind CurrentRelease = ReleaseKind.NormalVersion;

		/// <summary>
		/// Stays Guid.Empty until ProductId is set, and the getter then reports the default product
		/// id instead.
		/// </summary>
		private static Guid _productId;
		/// <summary>
		/// A null value means the code has not been resolved yet; CustomCode and RefreshCustomCode
		/// fill it, and setting ProductId clears it.
		/// </summary>
		static string? _customCode = null;
		private const int TimerIntervalMs = 60 * 1000; //1min

		public static FlatFileDatabase Database { get; private set; } // database

		public static INativeDesktopUtilities? NativeUtilities { get; private set; }	// utils

		public static CacheManager Cache { get; private set; } // caching manager
		public static NotificationCenter Notifications { get; private set; } // background notification center

		/// <summary>
		/// XORs each character with a mask built from a seed and the character's index, and reads
		/// only the first four characters of key to build that seed.
		/// </summary>
		static string? Decode(string text, string key)
		{
			char[] keyChars = key.ToCharArray();
			// For example, key "abcd" gives 97+98+99+100 = 394; at i = 1 the mask is (394+7) % 255
			// = 146.
			char seed = (char)(keyChars[0] + keyChars[1] + keyChars[2] + keyChars[3]);
			char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				// Because % binds tighter than ^, the mask is reduced modulo 255 before the XOR,
				// so it always stays between 0 and 254.
				chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
			};
			return new String( chars );
		}

		/// <summary>
		/// Static initializers in this file run in textual order, so SearchIndex must stay above
		/// Searcher, which receives it as its index.
		/// </summary>
		public static WelreLio.Search.SearchIndex SearchIndex { get; private set; } = new WelreLio.Search.SearchIndex();
		public static WelreLio.Search.ISearcher Searcher { get; private set; } = WelreLio.Search.Searchers.Default.Create(index: SearchIndex);

		public static WelreLio.Search.SearchSettings SearchSettings { get; private set; } =
			WelreLio.Search.SearchSettingsFactory.CreateDefault();

		public static WelreLio.Desktop.Services.IUiService UiService { get; private set; } =
			WelreLio.Desktop.Services.UiServiceFactory.Create();

		public static bool IsInitializing { get; private set; } = true;

		public static AppSettings Settings { get; private set; } = new AppSettings(Common.Client.SettingsFiles.Desktop);

		/// <summary>
		/// Uses TimerIntervalMs, which is 60 000 ms.
		/// </summary>
		public static WelreLio.Core.IntervalTimer RefreshTimer { get; private set; } = new WelreLio.Core.IntervalTimer(name: nameof(Globals), intervalMs: TimerIntervalMs);

		public static WelreLio.Client.IClientLogic ClientLogic { get; private set; } = WelreLio.Client.Logic.ClientLogicProvider.Instance.Create();
		public static WelreLio.Client.Sync.IClientSyncOrchestrator SyncOrchestrator { get; private set; } = WelreLio.Client.Sync.SyncOrchestratorFactory.Create();
		public static ThemeManager Themes { get; private set; } = ThemeManager.Create();

		/// <remarks>keep it compatible with older version</remarks>
		public static Guid ProductId
		{
			get
			{
				// Keeps older callers that never set a product id working by falling back to the
				// provider's default id.
				if( _productId == Guid.Empty )
					return WelreLio.Client.Logic.ClientLogicProvider.DefaultProductId;
				return _productId;
			}
			set
			{
				// Assigning the same id leaves the cached code in place, while a new id clears it
				// so the next CustomCode read can resolve it again.
				if( _productId == value ) return;
				_productId = value;
				_customCode = null; //product code is enough to refresh it
			}
		}

		/// <summary>
		/// _xx_xx_x__x_xx_xx__xx_ is the value CustomCode returns when no code is set, so any other
		/// value counts as a custom code.
		/// </summary>
		public static bool HasCustomCode => CustomCode != _xx_xx_x__x_xx_xx__xx_;

		public static string? CustomCode
		{
			get
			{
				// Non-null codes are returned straight away, so once a refresh stores a value,
				// including the fallback stored on failure, no further refresh happens until
				// ProductId changes.
				if( _customCode == null )
				{

					// Reads made less than one minute after the last refresh skip it, which stops
					// repeated reads from starting a new background lookup each time.
					if( ( DateTime.UtcNow - _xxx_x_x__xxx__x__x____x ) > TimeSpan.FromMinutes(1) )
					{
						RefreshCustomCode();

					}

					// The refresh can finish on a background task, so the field may still be null
					// here and the fallback is returned for now.
					if( _customCode == null )
					{
						//have a default value, it mean no custom code
						return _xx_xx_x__x_xx_xx__xx_;
					}
				}

				return _customCode;
			}
		}

		public static void RefreshCustomCode()
		{
			// The timestamp is recorded before any branch, including the asynchronous one, so the
			// one-minute throttle also covers a lookup that is still running.
			_xxx_x_x__xxx__x__x____x = DateTime.UtcNow;

			// An explicit code in Settings wins over everything else and needs no lookup.
			if( Settings.UseCustomCode && string.IsNullOrEmpty( Settings.CustomCode ) == false )
			{
				_customCode = Settings.CustomCode;
				return;
			}

			// The default product needs no lookup and gets the fallback value directly.
			if( ProductId == WelreLio.Client.Logic.ClientLogicProvider.DefaultProductId )
			{
				_customCode = _xx_xx_x__x_xx_xx__xx_;
				return;
			}

			// The task is not awaited, so this method returns before the lookup finishes, and
			// Resolve blocks only the worker thread.
			WelreLio.Sys.TaskLogging.EnableExceptionLogging( Task.Run( ()=>
			{
				var result = ClientLogic.GetCustomCodeAsync( ProductId ).Resolve();

				if( result.IsSuccess() )
				{
					_customCode = result.Item;

					// The title bar is refreshed through Xwt.Application.Invoke so the UI is
					// touched on the UI thread once the new code is known.
					Xwt.Application.Invoke( () =>
					{
						AppWindows.Main?.TitleBar?.Refresh();
					}, true );
				}
				else
				{
					_x_x_x__x__xxxx___x__x_.Warn( WelreLio.Sys.Logging.LogText.Format(Decode("´\u008B\u0087\u008Aay2kES[GR&.q=-\u0014\u0002\u0006[ðìäå÷ÀÚÚÔ¦è\u0080¦¸\u008Aª»Ù@xf6VAR\u0008\u0019", "r^j¬G\u0080Wè\u0080")+result.Errors.FirstOrDefault()) );
					// Storing the fallback makes the field non-null, so CustomCode stops retrying
					// after a failed lookup.
					_customCode = _xx_xx_x__x_xx_xx__xx_;
				}
			}
			)
			);
		}

		//default is False
		public static bool IsOfflineMode { get; set; }

		public static WelreLio.Core.Licensing.LicenseInfo LicenseInfo { get; set; }

		public static WelreLio.Core.Licensing.LicenseDetails LicenseDetails { get; set; }

		public static WelreLio.Core.Hooks.HookDownloader HookDownloader { get; private set; } = new WelreLio.Core.Hooks.HookDownloader(WelreLio.Core.HookKind.hooks, "https://assets.example/hooks/ASSET_PATH_PLACEHOLDER",
				"HASH_PLACEHOLDER",
				"KEY_PLACEHOLDER",
				new WelreLio.Core.Results.Result<Byte[]>("SECRET_PLACEHOLDER_1").Resolve().Item ,
				new WelreLio.Core.Results.Result<Byte[]>("SECRET_PLACEHOLDER_2").Resolve().Item );

		public static WelreLio.Client.ClientPaths Paths { get; private set; }

		public static WelreLio.Client.ClientSession Session { get; private set; }

		public static WelreLio.Core.DeviceInfo DeviceInfo { get; private set; }

		public static ImportService Importer { get; private set; }

		public static ExportService Exporter { get; private set; }

		public static HistoryService History { get; private set; }

		public static WelreLio.Client.ClientCache ClientCache { get; private set; }

		public static WelreLio.Client.ClientAccount ClientAccount { get; private set; }

		public static WelreLio.Core.PlatformInfo Platform { get; private set; }

		public static WelreLio.Client.ClientHost ClientHost { get; private set; }

		public static WelreLio.Core.AppInfo ApplicationInfo { get; private set; }

		public static EditorState ActiveEditor { get; set; }

		private static WelreLio.Client.Sync.SyncScheduler SyncScheduler { get; set; }

		public static bool IsShuttingDown { get; set; }

		public static string GetDataFolder()
		{
			return Paths.GetDataFolder();
		}

		public static bool IsPortable { get; private set; }

		public static bool IsSafeMode { get; private set; }

		public static System.DateTime BuildExpirationDate { get => _x__x_x___xx___x___xx__; }
		/// <summary>
		/// DateTime.MaxValue means the build never expires and yields -1. Otherwise whole days
		/// remain, floored at 0: 2.5 days left gives 2, and a past expiry gives 0.
		/// </summary>
		public static int DaysUntilBuildExpires => _x__x_x___xx___x___xx__ == DateTime.MaxValue ? -1 : Math.Max((_x__x_x___xx___x___xx__ - DateTime.UtcNow).Days, 0);
		/// <summary>
		/// A MaxValue expiry is never treated as expired.
		/// </summary>
		public static bool IsBuildExpired => _x__x_x___xx___x___xx__ == DateTime.MaxValue ? false : _x__x_x___xx___x___xx__ < DateTime.UtcNow;

		/// <summary>
		/// A lifetime licence yields -1, and so does any remaining span whose whole-day count is
		/// not positive, for example 0.5 days left or an expiry already past.
		/// </summary>
		public static int DaysUntilProExpires => Settings.ProExpiration == DateTime.MaxValue ? -1 : ( Settings.ProExpiration - DateTime.UtcNow ) is { Days: >0 } remaining ? remaining.Days : -1;

		/// <summary>
		/// Major and Minor are joined as decimal text before parsing, so version 16.5 becomes 165
		/// and must not exceed MaxProVersion when that limit is above 0. The expiration must also
		/// lie in the future.
		/// </summary>
		private static bool IsProValid => ( Settings.MaxProVersion > 0 ? int.Parse( $"{ApplicationInfo.Version.Major}{ApplicationInfo.Version.Minor}" ) <= Settings.MaxProVersion : true ) && Settings.ProExpiration > DateTime.UtcNow;

		public static bool IsProLifetime => Settings.ProExpiration == DateTime.MaxValue;

		private static DateTime ProValidUntil => Settings.ProValidUntil;

		public static WelreLio.Core.Licensing.ProStatus ProStatus => Settings.ProStatus;

		public static bool IsProNotRevoked => Settings.ProStatus != WelreLio.Core.Licensing.ProStatus.ProRevoked;


		/// <summary>
		/// The interface methods ignore brainId and answer from the same static state for every
		/// caller.
		/// </summary>
		public bool AllowPro( Guid brainId ) => HasPro;

		public bool AllowPaidPro( Guid brainId ) => IsPaidPro;

		public DateTime GetProValidUntil( Guid brainId ) => ProValidUntil;

		public static bool HasPro => IsProValid;

		/// <summary>
		/// Any one condition suffices: ProValidUntil is still ahead, the status is ProEnabled, or
		/// HasPro is false.
		/// </summary>
		public static bool CanUseProFeatures => ProValidUntil > DateTime.UtcNow || Settings.ProStatus == WelreLio.Core.Licensing.ProStatus.ProEnabled || !HasPro;

		public static bool IsWithinProPeriod => ProValidUntil > DateTime.UtcNow;
		public static bool IsPaidPro => IsProValid && ProStatus == WelreLio.Core.Licensing.ProStatus.ProPaid;

		//UI
		public static string ProStatusText
		{
			get
			{
				if( HasPro == false )
				{
					return Decode("", "«àÂ\t\u0099zíó");
				}

				// A ProValidUntil of MinValue counts as no date, so an empty string is placed
				// between the prefix and suffix texts.
				var validUntil = ProValidUntil > DateTime.MinValue ? ProValidUntil.ToString( Decode("®§¼Ød+.leZS", "") ) : "";
				var text = "";
				// The lifetime check reads ProExpiration, while the branches below it test
				// ProValidUntil and ProStatus, which are separate settings.
				if( IsProLifetime )
				{
					if( ProValidUntil > DateTime.UtcNow )
					{
						if( ProStatus == WelreLio.Core.Licensing.ProStatus.ProPaid )
							text = Decode("2\u001B\u001FW2ìïöôÒÍ\u0081\u0096é¡ª¿\u009B\u0092\u0086\u0087\u009BÜV$E9UIZ\\Pc", "¬+\u009Fê¥\u0093")+ validUntil + Decode("#", "");
						else if( ProStatus == WelreLio.Core.Licensing.ProStatus.ProRevoked )
							text = Decode("", "")+ validUntil + Decode("\u0001", "");
						else
							text = Decode("ßäò\u0084çÛÚ¥©½°òÃ¹\u0094\u008Avnmpo\u0003__LV*m", "\r\r\u0087íÂÄ©µDé")+ validUntil + Decode("n", "?çp¨ä");
					}
					else
						text = Decode("Zcw?jDW^,:5y~+\u0003S)äúùÿþÁØ\u009C", "öú½Zì9~xe&\u0015");

				}
				else
				{
					if( ProStatus == WelreLio.Core.Licensing.ProStatus.ProPaid )
						text = Decode("ÚðýÎèÃÙÖ¨í\u0086¾\u0083\u008Dß\u00A0\u008Coyq;WGD^Re", "!e\u00A0g\u0098\\©\u009C")+ validUntil + Decode("å", "");
					else if( ProStatus == WelreLio.Core.Licensing.ProStatus.ProRevoked )
						text = Decode("", "\u0085ä®\\Â\u00126") + validUntil + Decode("G", "£\u0019\u0004¨_ÒlóÇ");
					else if( ProStatus == WelreLio.Core.Licensing.ProStatus.ProExpired )
						text = Decode("", "\u0092iÞìÊèÊO\u001C+¬A¾")+ validUntil + Decode("&", "\u0094\u0015rë,");
					else if( ProValidUntil > DateTime.MinValue )
						text = Decode("", "([\u0093*i»")+ validUntil + Decode("\n", "®öÁ¼©T}¨¶");
					else
						text = Decode("{@V`\u0013<<=\u000FDQ6\u0010¦ÞñéÔÀÓÒÍë", "");
				}

				return text;
			}
		}

		/// <summary>
		/// The dialog is shown with AppWindows.Owner as its owner window.
		/// </summary>
		public static void ShowProDialog( string reason = null, bool force = false )
		{
			new ProDialog( reason, force ).Show( AppWindows.Owner );
		}

		public static bool IsCustomBuild => Assembly.GetEntryAssembly().GetName().Version is { Minor : 0, Build : 0 or 100, Revision : 0 };

		/// <summary>
		/// Shows WhatsNew on a first run, an upgrade or a custom build, and otherwise only logs
		/// both versions.
		/// </summary>
		private static void CheckVersionUpgrade()
		{
			var currentVersion = Assembly.GetEntryAssembly().GetName().Version;  //类似: 16.5.216
			System.Version? lastVersion = null;
			// When parsing fails, lastVersion is left null and the run is treated like a first
			// run.
			System.Version.TryParse( Settings.LastVersion, out lastVersion );

			// This method never updates LastVersion. If CopyPluginsIfUpgraded runs first, it
			// stores the current version, and an upgrade is then no longer detected here unless
			// the build is a custom build.
			if( lastVersion == null || currentVersion > lastVersion || IsCustomBuild )
			{ //上次检查的最小版本，可能升级；自定义版本也通知
				_x_x_x__x__xxxx___x__x_.Info( WelreLio.Sys.Logging.LogText.Format(Decode( "[exB^TsZ?/;:\u0010\r#\u001F\u0011÷øðïÕÛ", "Kæ¦5ü\u008A" ) ) );
				WhatsNew.Show();
			}
			else
			{ // 印出版本
				_x_x_x__x__xxxx___x__x_.Info( WelreLio.Sys.Logging.LogText.Format(Decode( "éª¡¿¦¸\u0080Ë§\u0089ei{sVARPV!5*\u00064\u000C\u0018\u0005\u001B\nòþº»ÁÜÂáÛ·¿ºµ\u008FÕ", "" ) + $"{currentVersion}" + Decode( "8sG^@m';#>1\u000BQ", "" ) + $"{lastVersion}" ) );
			}

		}

		/// <summary>
		/// Checks candidates in argument order and returns the first one that exists as a file or a
		/// directory.
		/// </summary>
		private static string? FindFirstExisting( params string[] paths )
		{
			foreach( var path in paths )
				if( System.IO.File.Exists( path ) || System.IO.Directory.Exists( path ) )
					return path;

			// When no candidate exists, including when none were passed, the method logs the
			// joined paths and returns null, and callers pass that null on to CopyPlugin.
			_x_x_x__x__xxxx___x__x_.Warn( WelreLio.Sys.Logging.LogText.Format(Decode( "", "\u009FÎRèò\u0086';r" ) + string.Join(Decode( "\u009B\u009E", "Úá8Â\u001Fo\u008B*H" ), paths) ) );

			return null;
		}

		/// <summary>
		/// Copies the plugins found next to the executable when the running version
		/// is newer than the last recorded one, or when this is a custom build.
		/// </summary>
		private static void CopyPluginsIfUpgraded()
		{
			var currentVersion = Assembly.GetEntryAssembly().GetName().Version;
			System.Version? lastVersion = null;
			System.Version.TryParse( Settings.LastVersion, out lastVersion );

			// CompareTo(...) > 0 gives the same result as the > operator used in
			// CheckVersionUpgrade, so both methods agree on what counts as an upgrade.
			if( lastVersion == null || currentVersion.CompareTo( lastVersion ) > 0 || IsCustomBuild )
			{
				var appFolder = System.IO.Path.GetDirectoryName( Assembly.GetEntryAssembly().Location );
				Stopwatch stopwatch = new Stopwatch();						
				stopwatch.Start();
				_x_x_x__x__xxxx___x__x_.Info( WelreLio.Sys.Logging.LogText.Format(Decode( "¡\u008BgkeqqA\rVN,-<2:E\u000E\u001A\u0014àúö¶ûÍÇ×Êà¡¼º±Ã", "Ñ\u0091ÌÄY" ) + $"{lastVersion}" + Decode( "`3!u", "\u009B ñ\u0092" ) + $"{currentVersion}" + Decode( "", "" ) + appFolder
						) );

				// Each target folder takes its source from the first of two candidate paths under
				// the executable's folder that exists.
				CopyPlugin( Paths.GetPluginFolder(), FindFirstExisting( System.IO.Path.Combine( appFolder, Decode( "", "" ) )
					, System.IO.Path.Combine( appFolder, Decode( "", "" ) ) ) );

				CopyPlugin( Paths.GetCustomPluginFolder(), FindFirstExisting( System.IO.Path.Combine( appFolder, Decode( "ÚýùÎÏÂ\u0096Å¯½", "\u000F5§¢\u0098°3F" ) )
					, System.IO.Path.Combine( appFolder, Decode( "¯¦\u00A0¸³\u008BÿÚÜ\u00AD¢½û¦\u008A\u009A", "YÃA#N3\u0017\u0012" ) ) ) );

				CopyPlugin( Paths.GetTestPluginFolder(), FindFirstExisting( System.IO.Path.Combine( appFolder, Decode("ByOI^UZ\u0004?52\u000CG\n\u001E\u000E", "") )
					, System.IO.Path.Combine( appFolder, Decode("", "") ) ) );

				if( WelreLio.Core.AppInfo.IsCustomVersion )
				{
					CopyPlugin( Paths.GetCustomVersionFolder(), FindFirstExisting( System.IO.Path.Combine( appFolder, Decode("lZ+=8:\u0016\u000C\u0003Y\u0004ìü", "\u0086\u008Dë8Ðî") )
						, System.IO.Path.Combine( appFolder, Decode("ñÈÂÚÕ,^tuoJL@^1g*>.", "x\u0099\\q%") ) ) );
				}

				_x_x_x__x__xxxx___x__x_.Info( WelreLio.Sys.Logging.LogText.Format(Decode("-\u000FâìàòÌÎ\u0090ÕË«¨¿¿\u0085È\u008D\u009F\u0093d~j:GACSNd(=4\u0010\u000B\u000B\u0001\u0019çªøö¿", "" ) +
					$"{stopwatch.ElapsedMilliseconds}" ) );

				// LastVersion is recorded only after all copies, so an exception during copying
				// leaves the old value and the copy runs again on the next start.
				Settings.LastVersion = currentVersion.ToString();
			}
		}
	}
}
