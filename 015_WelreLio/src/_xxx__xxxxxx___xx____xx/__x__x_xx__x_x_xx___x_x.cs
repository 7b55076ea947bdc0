/*
 * Runs the startup and restart work of this partial class. When the entry assembly's version is
 * newer than the stored one, or `_xxx__xx______xx____` is set, it unpacks bundled archives into
 * folders, using marker files to skip archives already unpacked. The restart path asks for
 * confirmation if an item is pending, may reload license data for the current account into static
 * fields of `_x_x_xxxx_xx_____xx___`, starts services, may check for updates, logs a banner and
 * exits the Xwt application. Server messages are shown as dialogs on the UI thread, and the chosen
 * button is written back into the event arguments.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using WelreLio._x_xxx__xx_xxx___;
using PlatformInfo = WelreLio._x_xxx__xx_xxx___.___x___xx_xx___x______x;
using ResourceText = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_;
using ServerMessageEventArgs = WelreLio._x_xxx__xx_xxx___._xxx__xxxxx__x_xxxx_x_x;
using LicenseAccountType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x_xx____xx____x__x_xx;
using LicenseInfo = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x_x_x_xxxxxx_______xxx_;
using AccountEntry = WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.__xx_xxxxx_x______x__;
using StartupService = WelreLio._xxxx__xxx_x___x__xx_xx.___x____xxxx_xx___x;
using LogText = WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___;
using ArchiveExtractor = WelreLio._x_x_xxx__xx__x_xxx_x___._x__x__x___xx___x_xx____;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public partial class __x__x_xx__x_x_xx___x_x : IAllowProProvider
	{
		/// <summary>
		/// Extracts only when the stored version is unparsable, older than the running version, or
		/// `_xxx__xx______xx____` is true. For example, stored 1.2.0 and current 1.3.0 gives
		/// `CompareTo` &gt; 0, so it extracts; equal versions skip the whole block unless the flag
		/// is set.
		/// </summary>
		private static void ExtractBundledArchives()
		{
			Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;
			// A failed parse, including a null or empty stored string, leaves `lastVersion` null,
			// which the condition below treats as needing extraction.
			Version.TryParse(_x_x_xxxx_xx_____xx___.__xxxx__x___x___x_xx__x, out Version lastVersion);
			if (lastVersion == null || currentVersion.CompareTo(lastVersion) > 0 || _xxx__xx______xx____)
			{
				string appFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
				Stopwatch stopwatch = Stopwatch.StartNew();
				___xx__x_x_x______x_____.__xx_x_x_x_xx_xx____x__(LogText.__xx______x_xxx_x_xxxxxx(__x_x_x_xxx_x__x__x_x_x_("", "\u0093âw_ï¼àÜ") + lastVersion + __x_x_x_xxx_x__x__x_x_x_("Î\u0081\u0093$", "") + currentVersion + __x_x_x_xxx_x__x__x_x_x_("", "¡4^'1\u00987") + appFolder));
				// Each archive path is whatever `_x__x__xx___xxx_x_xxx___` returns for two
				// candidate paths under the application folder; a null result is logged and
				// skipped inside `ExtractArchive`.
				ExtractArchive(_x__x_x_xxx__x_x___xx_xx.___x_x____xxx_x_____x__x(), _x__x__xx___xxx_x_xxx___(new[]
				{
					Path.Combine(appFolder, __x_x_x_xxx_x__x__x_x_x_("", "")),
					Path.Combine(appFolder, __x_x_x_xxx_x__x__x_x_x_("", ""))
				}));
				ExtractArchive(_x__x_x_xxx__x_x___xx_xx._____xxxx____x_x___x_x__(), _x__x__xx___xxx_x_xxx___(new[]
				{
					Path.Combine(appFolder, __x_x_x_xxx_x__x__x_x_x_("ReqvGZ\u001EMW5", "\u0003ÞÖMß")),
					Path.Combine(appFolder, __x_x_x_xxx_x__x__x_x_x_("W®¨\u00A0»³÷ÂÔÕÚµã®²\u0092", "í\u0090½=]×ÛW» "))
				}));
				ExtractArchive(_x__x_x_xxx__x_x___xx_xx._xxxx____xxxxxxx__xxx__(), _x__x__xx___xxx_x_xxx___(new[]
				{
					Path.Combine(appFolder, __x_x_x_xxx_x__x__x_x_x_("^u{}JAVx3)&8s\u001E\u0002\u0002", "")),
					Path.Combine(appFolder, __x_x_x_xxx_x__x__x_x_x_("Ö.( ;3tO][P+(\u0016)\u0003\0\u001EY\u0004ìü", ""))
				}));
				// The fourth archive is unpacked only when this platform flag is true.
				if (PlatformInfo.___xxxxxxx_x__x__xx_x__)
				{
					ExtractArchive(_x__x_x_xxx__x_x___xx_xx._xxx_xx________xxxxxx_x_(), _x__x__xx___xxx_x_xxx___(new[]
					{
						Path.Combine(appFolder, __x_x_x_xxx_x__x__x_x_x_("º\u0090\u0091tgsmET\0OU3", "ë\u001E´0²\u0016²")),
						Path.Combine(appFolder, __x_x_x_xxx_x__x__x_x_x_("R\u00AD¥¿¶°òÈÙË®¨¤²\u00ADË\u0096\u009A\u008A", ""))
					}));
				}
				___xx__x_x_x______x_____.__xx_x_x_x_xx_xx____x__(LogText.__xx______x_xxx_x_xxxxxx(__x_x_x_xxx_x__x__x_x_x_("", "") + stopwatch.ElapsedMilliseconds));
				// The version is recorded only after all extraction calls return. `ExtractArchive`
				// logs extraction failures instead of throwing, so the version is stored even if
				// an archive failed, and the next start with the same version skips this block.
				_x_x_xxxx_xx_____xx___.__xxxx__x___x___x_xx__x = currentVersion.ToString();
			}
		}

		/// <summary>
		/// Creates the target folder even when there is nothing to extract. A marker file, named
		/// after the archive file plus the suffix `_xxxx__x______xx__x__x__`, records a finished
		/// extraction.
		/// </summary>
		private static void ExtractArchive(string targetFolder, string archivePath)
		{
			Directory.CreateDirectory(targetFolder);
			if (archivePath == null)
			{
				___xx__x_x_x______x_____._x____xxx__xx_xxxx_x(LogText.__xx______x_xxx_x_xxxxxx(__x_x_x_xxx_x__x__x_x_x_("", "n©¡\u009D]b£ªHå\u0011") + targetFolder));
				return;
			}
			string markerPath = Path.Combine(targetFolder, Path.GetFileName(archivePath) + _xxxx__x______xx__x__x__);
			if (File.Exists(markerPath))
			{
				DateTime markerTime = File.GetLastWriteTime(markerPath);
				DateTime minimumMarkerTime = new DateTime(2024, 5, 25);
				// The marker counts only if it is newer than the archive and newer than a fixed
				// cutoff. If an update rewrites the archive, the archive's write time passes the
				// marker's, so the marker is deleted and the archive is unpacked again.
				if (markerTime > File.GetLastWriteTime(archivePath) && markerTime > minimumMarkerTime)
				{
					return;
				}
				File.Delete(markerPath);
			}
			if (File.Exists(archivePath))
			{
				try
				{
					ArchiveExtractor.__xxxxxx_x_xx_x__x_x____(archivePath, targetFolder, true);
					// The marker is created only after extraction returns without an exception, so
					// a failed extraction leaves no marker and is retried on the next call.
					File.Create(markerPath);
					___xx__x_x_x______x_____.__xx_x_x_x_xx_xx____x__(LogText.__xx______x_xxx_x_xxxxxx(__x_x_x_xxx_x__x__x_x_x_("", "") + archivePath + __x_x_x_xxx_x__x__x_x_x_("\u000BFV`", "Ö\u0099ÊïÉ¡¥eÉ\u008C\u0087:´") + targetFolder));
				}
				catch (Exception ex)
				{
					___xx__x_x_x______x_____._x____xxx__xx_xxxx_x(LogText.__xx______x_xxx_x_xxxxxx(__x_x_x_xxx_x__x__x_x_x_("\u0018\u000EG+\r\u001FæúåñðÈ\u008DÛØ¡¼¢¥»\u0081Ì\u0084\u0092keu7l@_GU3!!1}\u0010\u0003\u0017Yû·óµèÌ\u008AÊ\u0089Âüí¯é\u009F", "\u0093YÞ\u008Dæ s[×"), archivePath, targetFolder, ex.Message));
				}
			}
			else
			{
				// A missing archive file is only logged, and the target folder created above stays
				// empty.
				___xx__x_x_x______x_____.__xxx__xxxxxxx_x___x____(LogText.__xx______x_xxx_x_xxxxxx(__x_x_x_xxx_x__x__x_x_x_("", ":\u0015ß´"), archivePath));
			}
		}

		private static void OnServerMessage(object sender, ServerMessageEventArgs e)
		{
			// The handler's body is queued through `Xwt.Application.Invoke`, so the dialog is
			// built on the UI thread whatever thread raised the message.
			Xwt.Application.Invoke(delegate
			{
				// A message whose title equals this resource text is not shown as a dialog; its
				// body goes to `__x_xx____xx___x__x_x_xx` instead.
				if (e.__xxx_xxxx__x___x___ == ResourceText.GetText(__x_x_x_xxx_x__x__x_x_x_(">\rãèÑÿËÝÙØÐë\u0099£½\u0093\u0089\u008B\u0093©j\\au", "A%ê'ÆkÊ\u00A0)\u0082"), 0, false))
				{
					__x_xx____xx___x__x_x_xx(e.__x___xx___x___x_xx___x_, false);
					return;
				}
				using (__x___xx_____x_x___x___x dialog = new __x___xx_____x_x___x___x())
				{
					dialog.Title = e.__xxx_xxxx__x___x___;
					dialog.Content = new __xxx__x______x_x__x(e.__x___xx___x___x_xx___x_)
					{
						Margin = 10.0,
						Wrap = Xwt.WrapMode.Word,
						WidthRequest = 500.0
					};
					// Requires at least one button: the first is passed separately and the rest as
					// an array. The dialog's result is stored back on `e` so the sender can read
					// the user's choice.
					string firstButton = e.__xx__xx_x_xx__xxxx_xx__[0];
					dialog._xx_x__xxxxx_xx__x___(firstButton, e.__xx__xx_x_xx__xxxx_xx__.Skip(1).ToArray());
					e.___x_x_x_xx______x__xx__ = dialog._x__x_____x_x_xx_xxxx__x(______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_);
				}
			}, false);
		}

		/// <summary>
		/// If `__x_xx__xx_xx____xxx__xx` is already set and
		/// `__xx_xxx__x__xx_xxx_x_xx.__xxxxxx__x_xx____x_xxxx` is true, only the final startup step
		/// runs. Otherwise the flag is set, so later calls under that condition take the shortcut.
		/// </summary>
		public static void ___x___xx___x_x__xxxx(bool initializeServices, bool online, bool startSync, bool refreshLicense, bool checkForUpdates)
		{
			if (__x_xx__xx_xx____xxx__xx && __xx_xxx__x__xx_xxx_x_xx.__xxxxxx__x_xx____x_xxxx)
			{
				_x__xx_x_x__xx__xxx_xx_(online, startSync);
				return;
			}
			__x_xx__xx_xx____xxx__xx = true;
			if (refreshLicense && ______xx_x_xx__x_x___._x___x_x_x__x_x__x__x_x != null)
			{
				_x_x_xxxx_xx_____xx___.__x_xx__xxx_x__xxx_xxx = _xxxxxx_x_xxxx____xx_xx_;
				// Picks the first account whose id matches the stored current id and whose
				// `_xxx___x_xxx_x_xx_x_` flag is true.
				AccountEntry account = ______xx_x_xx__x_x___._x___x_x_x__x_x__x__x_x.FirstOrDefault(entry => entry.__x__x___x_x_x__x_xxx_x_ == _xxxxxx_x_xxxx____xx_xx_ && entry._xxx___x_xxx_x_xx_x_);
				if (account != null)
				{
					LicenseInfo license = ReadLicenseInfo(account);
					// If the license cannot be read, the static license fields keep their earlier
					// values.
					if (license != null)
					{
						_x_x_xxxx_xx_____xx___._x_x_xx______xx_xxx_xxx_ = license.LVer;
						_x_x_xxxx_xx_____xx___.__x___xx_xx_x_xxx_______ = license.LVUntil;
						_x_x_xxxx_xx_____xx___.__xxxxxx_x_____x__xx___ = license.LHCheck;
						_x_x_xxxx_xx_____xx___.___x__x__xxx_x_x_____ = license.ServicesExpiration;
						_x_x_xxxx_xx_____xx___._xxx_x_____xxx_xxx___x_ = license.AccountType;
						_x_x_xxxx_xx_____xx___.__x_xxx_x__xxx_x___x__ = license.Message;
					}
				}
			}
			if (initializeServices)
			{
				_x_x_x_x__x_________x_x._x_x_x_______xxxxxxx___x();
			}
			______x_xxx____xx__xx_xx.__xxxxx_x_xx__xx___xxx_(true);
			// The update check needs all three conditions: `online`, `checkForUpdates` and
			// `_x_xx_xx_xx_xx___x____`.
			if (online && checkForUpdates && _x_xx_xx_xx_xx___x____)
			{
				__xx_xxx__x__xx_xxx_x_xx._____xx___xxx_xx___x__xx();
			}
			_x__xx_x_x__xx__xxx_xx_(online, startSync);
		}

		/// <summary>
		/// Final startup step, shared by the full and the shortcut path: runs the resolved
		/// `StartupService`, clears a flag, records the online state, and starts sync only on
		/// request.
		/// </summary>
		public static void _x__xx_x_x__xx__xxx_xx_(bool online, bool startSync)
		{
			__x___xx_xx__xx_xx__xx_x._xxxx_xxxx_x_x______xx_<StartupService>().__xx___x_xx_x_x__xx_();
			_x_x_xxxx_xx_____xx___._xx_______x___x_x__xx_ = false;
			_x_x_xxxx_xx_____xx___.____x_x_xxxxx__xx_x_x_ = online;
			if (startSync)
			{
				______xx_x_xx__x_x___.__xxx_x_xxx_xxx__x_x____();
			}
		}

		/// <summary>
		/// Returns true at once when nothing is pending. Otherwise it shows a two-button dialog and
		/// returns true only when the returned text equals the confirm label; any other result
		/// returns false.
		/// </summary>
		public static bool _xxxx_x__x__xx____xx()
		{
			if (_xxx__x_xxx_xx__x__x_x._xx_xx_xxx_xx_xxx____xx())
			{
				string confirmButton = ResourceText.GetText(__x_x_x_xxx_x__x__x_x_x_("\u001D\n\u0001\u001E\u001Bïì¡×íÔÇÛÚ¡³§º²Í»\u0084\u0091t", ",\u0007Åe"), 0, false);
				string pendingItem = _xxx__x_xxx_xx__x__x_x._x___xxx__x_xxxxx___xx__();
				string title = ResourceText.GetText(__x_x_x_xxx_x__x__x_x_x_("\u0002$57\r\u000E^'\u000CêïöéÒäÆÐØ£¾³«\u0084Éº\u009C\u0088hn", ""), 0, false);
				string message = string.Format(ResourceText.GetText(__x_x_x_xxx_x__x__x_x_x_("", "·ê±\u0015ÍüºTX="), 0, false), pendingItem);
				string cancelButton = ResourceText.GetText(__x_x_x_xxx_x__x__x_x_x_("OaoVF^\u0019}$\"0?\r", ""), 0, false);
				if (_x__x______x__x__xxxx__._xxxxx__xx_xxx___xxx__(title, message, new[] { confirmButton, cancelButton }) != confirmButton)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The two null-conditional calls run before the confirmation, so they take effect even
		/// when the user declines and the method returns false.
		/// </summary>
		public static bool __xx__xxx___x_x_xx____x_(bool initializeServices, bool online, bool startSync, bool refreshLicense = true, bool checkForUpdates = false)
		{
			_xx_x_x_x_x____xx_x_xx?._xx__xx_xx_x___xx_xxxxx_();
			____xx____xx_x__xx__x?.___x_____xxx_x__();
			if (!_xxxx_x__x__xx____xx())
			{
				return false;
			}
			Platform._xxxxx_x__xxxxx_______x_();
			___x___xx___x_x__xxxx(initializeServices, online, startSync, refreshLicense, checkForUpdates);
			_xxx_x_x_xxx_xxx_x___x_?.Dispose();
			// Offline runs add an extra suffix to the banner; online runs add nothing.
			string modeSuffix = online ? "" : __x_x_x_xxx_x__x__x_x_x_("±þþÅÈÐ\u009B£§ð²¬\u0097\u0083\u0081Ö\"aqs>QC\u0013X$h,:2\u0017\u000E\u0016Yáéê", "\tÖV[.\u0088Þ\u0014");
			string banner = __x_x_x_xxx_x__x__x_x_x_("ÍÈÂìÇÝª¤ñð©", "z\u0088ù\u009Cw") + Assembly.GetEntryAssembly().GetName().Version + __x_x_x_xxx_x__x__x_x_x_("È", "í=y=\u001B«\u000B") + modeSuffix + __x_x_x_xxx_x__x__x_x_x_("3m@[\u000FEH'(7*\u0013\u0001\u001B\u0019\u0010úªòôðÕÈÐ\u0095", "");
			StringBuilder underline = new StringBuilder();
			// Appends the same string once for each character of the banner, so the underline
			// grows with the banner's length.
			for (int i = 0; i < banner.Length; i++)
			{
				underline.Append(__x_x_x_xxx_x__x__x_x_x_("%", "\u0014\u0003tz"));
			}
			___xx__x_x_x______x_____.__xx_x_x_x_xx_xx____x__(LogText.__xx______x_xxx_x_xxxxxx(__x_x_x_xxx_x__x__x_x_x_("}", "Þ\u0080ò%S1_ì±JüãN%#") + banner + __x_x_x_xxx_x__x__x_x_x_("\u008E", ":_G£*µ*\u009E\u0089¾") + underline.ToString() + __x_x_x_xxx_x__x__x_x_x_("\n\r\u0004", "¶\u0011\u008C«N")));
			// Exit is requested only after the banner is logged; the method then returns true to
			// its caller.
			Xwt.Application.Exit();
			return true;
		}

		public static bool __x_x__x__xxxx__x_xx___
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns `LicenseAccountType.Unknown` when the account is null or its license cannot be
		/// read.
		/// </summary>
		public static LicenseAccountType _x____xxxx__xxx_xxx_x_xx(AccountEntry account)
		{
			if (account != null)
			{
				LicenseInfo license = ReadLicenseInfo(account);
				if (license != null)
				{
					return license.AccountType;
				}
			}
			return LicenseAccountType.Unknown;
		}

		/// <summary>
		/// Returns null for a null account, an unsuccessful result, or any exception; exceptions
		/// are logged with the account id and not rethrown.
		/// </summary>
		private static LicenseInfo ReadLicenseInfo(AccountEntry account)
		{
			if (account == null)
			{
				return null;
			}
			try
			{
				var result = ______xx_x_xx__x_x___._xxx_x___x_x_xxxx__x__x_(account.__x__x___x_x_x__x_xxx_x_)._x_xx_xx__x_x_____xxx_x(____xx_xxx_x___xxx_x_xx_._xxx________x_x_x_x___x);
				if (result.Succeeded())
				{
					return result.Item;
				}
			}
			catch (Exception ex)
			{
				___xx__x_x_x______x_____._x____xxx__xx_xxxx_x(LogText.__xx______x_xxx_x_xxxxxx(__x_x_x_xxx_x__x__x_x_x_("", "^ ®\u001Esø¾") + account.__x__x___x_x_x__x_xxx_x_ + __x_x_x_xxx_x__x__x_x_x_("\u001A\u0007", "\u001F}ÁÁ\u009F¡þ\r") + ex));
			}
			return null;
		}

		/// <summary>
		/// Fetches license data the same way as `ReadLicenseInfo`, but applies it only when
		/// `applyLicense` is true and the fetch succeeded, passing the account's
		/// `_xxxx_x____x___x_xx__xx` and `force`. Errors are logged, not thrown.
		/// </summary>
		public static void __x__x_x___x_x__x___x(AccountEntry account, bool force = false, bool applyLicense = false)
		{
			try
			{
				var result = ______xx_x_xx__x_x___._xxx_x___x_x_xxxx__x__x_(account.__x__x___x_x_x__x_xxx_x_)._x_xx_xx__x_x_____xxx_x(____xx_xxx_x___xxx_x_xx_._xxx________x_x_x_x___x);
				if (applyLicense && result.Succeeded())
				{
					_xxx__xxxx_x_x_x____xxx.__x___x__xxx_x_xx_x_xxx(result.Item, account._xxxx_x____x___x_xx__xx, force);
				}
			}
			catch (Exception ex)
			{
				___xx__x_x_x______x_____._x____xxx__xx_xxxx_x(LogText.__xx______x_xxx_x_xxxxxx(__x_x_x_xxx_x__x__x_x_x_("\u000F);:\u0016\u0019\u001D\u0014ì©óöëÂÄÇ\u009A¶\u00A0¦º¸Ä\u009F\u0080\u0080hfh6iK\u000BGI$&:0|\u0002\t\u0012\u0017\nèù´òÌÏß\u0097Øª¾ó¯\u0092\u008D\u009DÖ´A,", "º\u007F¸WoC") + account.__x__x___x_x_x__x_xxx_x_ + __x_x_x_xxx_x__x__x_x_x_("SP", "¨{TðÐh") + ex));
			}
		}
	}
}
