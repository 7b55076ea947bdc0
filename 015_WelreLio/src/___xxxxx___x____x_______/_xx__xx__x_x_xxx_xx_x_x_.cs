/*
 * Extracts an archive into a folder only when it is new or has changed, shows message dialogs on
 * the UI thread, and copies license data from a stored record into shared static settings before
 * finishing or exiting the application. ApplyLicenseAndExit first checks IsInstallationValid and
 * then runs ApplyLicenseState, which reads the matching stored record through ReadLicense; both
 * paths of ApplyLicenseState end in FinishLicenseUpdate. GetAccountType and StoreLicense parse a
 * record the same way ReadLicense does. A static flag set on the first ApplyLicenseState pass lets
 * later calls go straight to FinishLicenseUpdate when a second condition also holds.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Xwt;
using WelreLio;
using WelreLio._x_xx__xx_____xxx___x__x;
using ____x___xx_x_x_______x;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;

namespace WelreLio.___xxxxx___x____x_______
{
	public partial class _xx__xx__x_x_xxx_xx_x_x_ : IAllowProProvider
	{
		/// <summary>
		/// Creates the target folder even when there is no archive, and records a completed
		/// extraction with a marker file named after the archive plus a suffix, so repeated calls
		/// skip work already done.
		/// </summary>
		private static void ExtractArchiveOnce(string targetFolder, string archivePath)
		{
			Directory.CreateDirectory(targetFolder);
			// A null archive path only reports the folder and returns, leaving the created folder
			// empty.
			if (archivePath == null)
			{
				__x_xxx____x_xxxx_x____.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("扃彅極徽塊斿旉幁帬帯", "¦\u000E*ãäïÞß") + targetFolder, Array.Empty<object>()), 424);
				return;
			}
			// For archive "data.zip" and folder "out", the marker is "out/data.zip" followed by
			// the suffix held in the static field.
			string markerPath = Path.Combine(targetFolder, Path.GetFileName(archivePath) + ___xxxx________xx_xx_x__);
			if (File.Exists(markerPath))
			{
				DateTime markerTime = File.GetLastWriteTime(markerPath);
				DateTime cutoff = new DateTime(2024, 5, 25);
				// The marker counts only if it is newer than both the archive's last write time
				// and the fixed cutoff, so replacing the archive or having an older marker forces
				// a new extraction.
				if (markerTime > File.GetLastWriteTime(archivePath) && markerTime > cutoff)
				{
					return;
				}
				// A stale marker is removed before extracting, so a failed extraction leaves no
				// marker behind.
				File.Delete(markerPath);
			}
			if (File.Exists(archivePath))
			{
				try
				{
					WelreLio.__xxxxxx_x_x___x_xx___x._x__xx_x_x__xx_xx_x___xx._xxx_xx_x_x_xxxxxxxxxxx_(archivePath, targetFolder, true);
					// The marker is written only after extraction returns without throwing, so a
					// failed run is retried on the next call.
					File.Create(markerPath);
					__x_xxx____x_xxxx_x____.______x_x_xxxx__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("ÆéÀÉÔËÌ\u00A0¸¸·\u009BÉ\u0095\u008F\u008AtlwoGM\u0010", "íÁ¶/\u0001ø$\u0008wÞioÊì¬Ü\u0082") + archivePath + _____xxxx_xx_xxxx_x_xxx("\u0093Î®è", "ÙH1`ã:¦") + targetFolder, Array.Empty<object>()), 445);
				}
				catch (Exception ex)
				{
					// Errors are caught and reported with both paths and the exception message
					// instead of propagating; no marker is created.
					__x_xxx____x_xxxx_x____.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("嬭怸嶧幟幆吾帓帽", "吙嵲怸嶧嶫幟帒帅崹崵宽幖幞幆吾帑怼平幀峄宲幆宀幑幗"), new object[] { archivePath, targetFolder, ex.Message }), 448);
				}
			}
			else
			{
				// A non-null path whose file does not exist is reported with the path, and no
				// marker is written.
				__x_xxx____x_xxxx_x____._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("嶧尭宄岨崯宧", "<=»¢\u0011ùJ\u0094ÌhÏá"), new object[] { archivePath }), 452);
			}
		}
		/// <summary>
		/// Runs the whole handler through Xwt.Application.Invoke, so dialog work happens on the UI
		/// thread whatever thread raised the event.
		/// </summary>
		private static void OnMessageRequested(object sender, __x__xx_xxx_xx_xxxxxx_x_ messageArgs)
		{
			Xwt.Application.Invoke(() =>
			{
				// A message whose title matches this resource text goes to a separate routine
				// instead of a dialog, and no result is written back to messageArgs.
				if (messageArgs._xxx_xxxxxx_x__x__xx == ______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("ºvnw\\DNZ\\S-d\u0004(8\u0014\u000C\u0010\u001EÖæÀåñ", "hFåhÛö\u001A\u0080'}\u0001?N"), 0, false))
				{
					__xxx__xxx__x_x_xx__xx_(messageArgs._x_x_xx_xxx__xx_xxxxxxx_, false);
					return;
				}
				using (_xxx__x___xxx____xxx__x_ dialog = new _xxx__x___xxx____xxx__x_())
				{
					((WindowFrame)dialog).Title = messageArgs._xxx_xxxxxx_x__x__xx;
					// The body is a word-wrapped label 500 units wide with a margin of 10, so long
					// messages wrap instead of widening the dialog.
					dialog.Content = new __xx___xxx__x___x__xx__x(messageArgs._x_x_xx_xxx__xx_xxxxxxx_)
					{
						Margin = 10.0,
						Wrap = WrapMode.Word,
						WidthRequest = 500.0
					};
					// Needs at least one button label; an empty list throws here before the dialog
					// is shown.
					string firstButton = messageArgs.______xxx_x_____xxx_xx[0];
					dialog.____x_x_x__x_xx(firstButton, messageArgs.______xxx_x_____xxx_xx.Skip(1).ToArray());
					// The chosen result is stored back on messageArgs, where the event's sender
					// can read it.
					messageArgs._xx__x_x_xx_x_xx___xx_ = dialog._x_____x___x_xx__x____x(__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___);
				}
			}, false);
		}
		public static void ApplyLicenseState(bool reloadSettings, bool activeState, bool refreshServices, bool applyStoredLicense, bool allowUpgrade)
		{
			// Once the first pass has set the flag and the second condition holds, later calls
			// skip the reload and go straight to FinishLicenseUpdate.
			if (__xx_x_x_xx__x_xxx_x_x_x && ___x_xxxx__x_____x_x._x__xx_x_x_xxxx_x_xxx__)
			{
				FinishLicenseUpdate(activeState, refreshServices);
				return;
			}
			__xx_x_x_xx__x_xxx_x_x_x = true;
			if (applyStoredLicense && __x_x____xxxxx______xx_._x___xx__xxx_xxx__xxx___ != null)
			{
				// The selection field is assigned first, so the lookup below matches records
				// against that same value.
				_x_x_xx__x_xxxxxxx___xx.__xx___xxxx_xxxxx____xx = ___xxx_x_x_xx____xxxx_;
				// Picks the first record whose key equals the selected value and whose boolean
				// member is true; if several match, later ones are ignored.
				____xx_____x_xxxx_xxxxx.___x_x___xxxx_x_xx_ record = __x_x____xxxxx______xx_._x___xx__xxx_xxx__xxx___.FirstOrDefault((____xx_____x_xxxx_xxxxx.___x_x___xxxx_x_xx_ item) => item.__xx_x_x___x_xx_x___xx_ == ___xxx_x_x_xx____xxxx_ && item.____xxx_xx__x___x____xxx);
				if (record != null)
				{
					____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_.___x__x__x___xx__xxx_x_x license = ReadLicense(record);
					// A record that fails to parse yields null, which leaves all previously stored
					// license values unchanged.
					if (license != null)
					{
						_x_x_xx__x_xxxxxxx___xx.___x__xx___x__x_xx_xx = license.LVer;
						_x_x_xx__x_xxxxxxx___xx._xx__xx_x_xxx___x_ = license.LVUntil;
						_x_x_xx__x_xxxxxxx___xx.__xx_x___xx___x____xxxxx = license.LHCheck;
						_x_x_xx__x_xxxxxxx___xx.__xxxx__xx_xx_x___x_____ = license.ServicesExpiration;
						_x_x_xx__x_xxxxxxx___xx.__xx_xxxxxxx__xx___x___x = license.AccountType;
						_x_x_xx__x_xxxxxxx___xx.___xxxxxxxxxx__xxx_xxxx_ = license.Message;
					}
				}
			}
			if (reloadSettings)
			{
				_____xxxxx__x__x_xx_x_x_._xx___x_xx____xx___xxxx();
			}
			__xxxx_xxxx___x__xxx_xx_._xxx_xxx_xx__x_x_xx__x_(true);
			// The upgrade step runs only when activeState, allowUpgrade and the static field are
			// all true.
			if (activeState && allowUpgrade && _x_xx_x_xxxxxx______x_)
			{
				___x_xxxx__x_____x_x._____xxx_x_x_xxx____xx_();
			}
			FinishLicenseUpdate(activeState, refreshServices);
		}
		/// <summary>
		/// Clears one static flag and stores activeState; the service refresh runs only when
		/// refreshServices is true.
		/// </summary>
		public static void FinishLicenseUpdate(bool activeState, bool refreshServices)
		{
			_____xx__xxxx___x___xx_.__x_x__x__x______xx_x_x<_xx_x_____xx___x_x_>().___x__xxxx__x__x___xxx_x();
			_x_x_xx__x_xxxxxxx___xx._x___x__xx__x_x__x__xx_ = false;
			_x_x_xx__x_xxxxxxx___xx._x____xxx___xx__xx__xxxx = activeState;
			if (refreshServices)
			{
				__x_x____xxxxx______xx_._____xxx__xxx_x_x_x___x();
			}
		}
		public static bool IsInstallationValid()
		{
			// When this check returns false, the installation counts as valid without comparing
			// anything.
			if (__xxxx_x_x_xx_x_x_xxxx__.__x_x___xxx_xxxx_xxx_x_())
			{
				string expected = ______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("PuLENXYj\n\")\u000C\u000E\r\u0014\u0008êåÿ¶ÎÓÄÀ", "Åª_CÂPÈÍ\u00130îk"), 0, false);
				string identity = __xxxx_x_x_xx_x_x_xxxx__.__x___xx__x_x_xx_x_xxx__();
				// The lookup gets a key, a format string filled with the identity, and two
				// candidate values; any result other than exactly the expected text makes the
				// installation invalid.
				if (_xx__x_x__x___x_xx__xx.___xx_x______x___x__x_x_(______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("\u0008:;\r\u0007\u0008X-öäñüÓÔâÜÚ¦\u00AD¤¹\u00AD\u0082Ã\u00A0\u0092wft", "{\u000CÑò}'"), 0, false), string.Format(______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("ý©¦¢º»Íº\u0083\u0097cb}fPJLT_J'?0u2\u001B\u001F\u001A\u000Eñ", "´\u0083É·?3"), 0, false), identity), new string[] { expected, ______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("~6>%71H.\u0015\u0015áìü", "½ÀûÒ¨Ø¡¡ÇÓÁ\u00AFÑÑø¦Ìüû¾öØ¦Ò©Ä©éð"), 0, false) }) != expected)
				{
					return false;
				}
			}
			return true;
		}
		public static bool ApplyLicenseAndExit(bool reloadSettings, bool activeState, bool refreshServices, bool applyStoredLicense = true, bool allowUpgrade = false)
		{
			// The null-conditional calls skip these steps when the objects are not set, so the
			// method also works when they were never created.
			__xx__xx__x____x__xx__?.___xxxxxx__xxxx_xx_();
			_____x_x_x____x_xx_x____?.___x______x___x__x_xxxx();
			// On an invalid installation it returns false before applying the license or exiting.
			if (!IsInstallationValid())
			{
				return false;
			}
			____x_____xx_x____xxxx__._x__x_x___x___x_____x__();
			ApplyLicenseState(reloadSettings, activeState, refreshServices, applyStoredLicense, allowUpgrade);
			__x_x___xx_xx_xxx__xxx_?.Dispose();
			// The extra text is empty when activeState is true and appears in the message only
			// when it is false.
			string text = (activeState ? "" : _____xxxx_xx_xxxx_x_xxx("¸ùÇÎÑßâ¨¾÷»\u0097\u009E\u009C\u0088.)xvz\u0005X\\\u001A#-o51\u000B\u0018\u0017\u001D\u00A0æàñ", "xy&ismsin(?"));
			string text2 = _____xxxx_xx_xxxx_x_xxx("ôÏË÷Î¢£¿ø÷\u0090", "ð\u0096=Ûpµª") + $"{Assembly.GetEntryAssembly().GetName().Version}" + _____xxxx_xx_xxxx_x_xxx("\u0084", "f\u0013[Ø\u0001ÓØ") + text + _____xxxx_xx_xxxx_x_xxx("s-\0\u001BO\u0005\u0008çè÷êÓÁÛÙÐºê²´°\u0095\u0088\u0090Õ", "ĥô\"üÆßÙÖÅÌÆ");
			StringBuilder stringBuilder = new StringBuilder();
			// Appends one piece for each character of text2, so a 40-character text2 gets 40
			// pieces, giving a line as long as the message.
			for (int num = 0; num < text2.Length; num++)
			{
				stringBuilder.Append(_____xxxx_xx_xxxx_x_xxx("C", "«\u0019ø¢ëcäTÜd\u008E"));
			}
			__x_xxx____x_xxxx_x____.______x_x_xxxx__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("Þ", "º\u0091[-67{\u0097á") + text2 + _____xxxx_xx_xxxx_x_xxx("V", "Ҭ×ùâÒ²êú¤¨¯¡") + stringBuilder.ToString() + _____xxxx_xx_xxxx_x_xxx("4OF", "£¶³0ÙZË&\u0087"), Array.Empty<object>()), 563);
			// The message is emitted before Exit is requested, and true is returned once Exit
			// returns.
			Xwt.Application.Exit();
			return true;
		}
		public static bool LicenseStateFlag { get; private set; }
		/// <summary>
		/// Returns Free when the record is null or its license data cannot be parsed.
		/// </summary>
		public static ____xx__xxxx__x__x_xx_x.__xxxx_x_____xxx__xx_x_x GetAccountType(____xx_____x_xxxx_xxxxx.___x_x___xxxx_x_xx_ record)
		{
			if (record != null)
			{
				____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_.___x__x__x___xx__xxx_x_x license = ReadLicense(record);
				if (license != null)
				{
					return license.AccountType;
				}
			}
			return ____xx__xxxx__x__x_xx_x.__xxxx_x_____xxx__xx_x_x.Free;
		}
		/// <summary>
		/// Parses the text in the record's key member; it returns the parsed item only when the
		/// success check passes, and returns null on failure or on any exception, which is reported
		/// with the record value and the full exception.
		/// </summary>
		private static ____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_.___x__x__x___xx__xxx_x_x ReadLicense(____xx_____x_xxxx_xxxxx.___x_x___xxxx_x_xx_ record)
		{
			if (record == null)
			{
				return null;
			}
			try
			{
				_xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_.___x__x__x___xx__xxx_x_x> parsed = __x_x____xxxxx______xx_._xx_xxxxx_xx__xx_x_xx__x(record.__xx_x_x___x_xx_x___xx_).___xxx__x_xx___xx_xx_x__(_x__xxxx____xx________x.__xxxx___xxx___x__xxx__);
				if (parsed.___xxx_xxxxx___x_xxx_xxx())
				{
					return parsed.Item;
				}
			}
			catch (Exception ex)
			{
				__x_xxx____x_xxxx_x____.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("\u008F©»º\u0096\u0099\u009D\u0094m*ryjAE@\u001B5!9;;E\u0018\u0001\u0003èæè¶éË\u008BÇÉ¤¦º°ü\u0082\u0089\u0092\u0097uiz5uML^\u0018Y)?t.\u0011\u000C\u0002W7Á¬", "\u000CM~ò\u0018\u0093çûäí°ÙzâD\u0088") + $"{record.__xx_x_x___x_xx_x___xx_}" + _____xxxx_xx_xxxx_x_xxx("óð", "ë\u001C\u00898") + $"{ex}", Array.Empty<object>()), 601);
			}
			return null;
		}
		/// <summary>
		/// Always parses the record, but forwards the parsed item, the record's other member and
		/// notify only when apply is true and parsing succeeded; exceptions are caught and reported
		/// with the record value.
		/// </summary>
		public static void StoreLicense(____xx_____x_xxxx_xxxxx.___x_x___xxxx_x_xx_ record, bool notify = false, bool apply = false)
		{
			try
			{
				_xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_.___x__x__x___xx__xxx_x_x> parsed = __x_x____xxxxx______xx_._xx_xxxxx_xx__xx_x_xx__x(record.__xx_x_x___x_xx_x___xx_).___xxx__x_xx___xx_xx_x__(_x__xxxx____xx________x.__xxxx___xxx___x__xxx__);
				if (apply && parsed.___xxx_xxxxx___x_xxx_xxx())
				{
					_x__x__x__xxxxxxx_xxx___._____xxx___xx_xxx__x__x_(parsed.Item, record._______xxx_xx_xxx__x__x_, notify);
				}
			}
			catch (Exception ex)
			{
				__x_xxx____x_xxxx_x____.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("ðÄ\u00A0¯¡¬¶\u0089\u0083Ô\u0098b\u007Fvpk\u0006Z\\R.,p#,\u001C\u0005\u001D\u001D¡üà¶èÔÏÓÍ¥ç¯¶¿\u008C\u009F\u009F\u008C n`ss\u0003L^J\u001F3>1)B 4W", "8\u0018®¶û?É\u0012íD") + $"{record.__xx_x_x___x_xx_x___xx_}" + _____xxxx_xx_xxxx_x_xxx("@¡", "&©¬ý\u0080\u0001}") + $"{ex}", Array.Empty<object>()), 622);
			}
		}
	}
}
