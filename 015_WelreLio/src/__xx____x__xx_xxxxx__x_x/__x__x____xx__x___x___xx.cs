/*
 * Holds app-wide services and licence state as static members, and runs version-stamped startup
 * steps. Licence answers come from one settings object (`___xx___x___x_x__xx_x__x`): an expiry
 * date, an optional version cap and a licence kind. The instance methods implement
 * `IAllowProProvider` by returning that global state. A cached string is tied to a Guid, refreshed
 * at most once a minute and filled by a background task. The startup steps compare the entry
 * assembly version with a stored version string and store the new version once they finish.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WelreLio.Design;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
	public partial class __x__x____xx__x___x___xx : WelreLio.Core.IAllowProProvider
	{
		public const __x___x_x___xxx_xx_x__xx ______x_x_xxx_x_xxx_x__x = __x___x_x___xxx_xx_x__xx._____x__xx__x_x__xxx;
		private const int ___x__x___x_x = 60000;
		/// <summary>
		/// Backing Guid. `Guid.Empty` counts as unset, so the getter falls back to a fixed default
		/// Guid.
		/// </summary>
		static Guid __x_x________x_xx;
		/// <summary>
		/// Cached string for the current Guid. Null means not resolved yet, and the Guid setter
		/// resets it to null.
		/// </summary>
		static string _xx_x_xxxx_x__xx__x_xx__;

		/// <summary>
		/// Builds the seed by adding the first four key chars and truncating the sum to a char.
		/// Each char is then XORed with (seed + 7i) % 255, because % binds tighter than ^. For
		/// example, a seed of 300 gives (300 + 21) % 255 = 66 at i = 3. XOR undoes itself, so
		/// applying the helper twice with the same key gives back the input.
		/// </summary>
		private static string _xxx___x___x__x_xxx_xx_x(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		/// <summary>
		/// Service properties have private setters, so only code in this partial class can assign
		/// them.
		/// </summary>
		public static __xx____x_x_____x_x____x __xx__x__x____x_____x_x_ { get; private set; }
		public static INativeDesktopUtilities __xxx__x_xx____x__x_x__x { get; private set; }
		public static __x____x__xxxxx_xx_x_xx_ __xx_xxxx____x___xxx_xx { get; private set; }
		public static _xxx_xx_xx_x_x_xx_x__xxx ______xxxx_xx_x_x_xxx___ { get; private set; }
		public static WelreLio.__xxxx__xxx_x_x______x__._x_x_xx_x____x__x__x__x _xx__xx______x_xxx_xxxxx { get; private set; }
		public static WelreLio.__xxxx__xxx_x_x______x__.ISearcher _____x_xxxxx__x_xxxx_xx_ { get; private set; }
		public static WelreLio.__xxxx__xxx_x_x______x__._xx_x____xx_xxxxxx__x___ _xx__x_xxx_xx___xx_____ { get; private set; }
		public static WelreLio.__xx____x__xx_xxxxx__x_x._xxx__xxxx___xxxx__xxx.__xxx_xxx_x_xx_xxx___x__ _x___x_xxxxx__xxx_x_ { get; private set; }
		public static Boolean _x_xxxxxx___x______xx_xx { get; private set; }
		public static __xx_xx_x___x_xxx_xx_x_x ___xx___x___x_x__xx_x__x { get; private set; }
		public static WelreLio._xxxxx_xx____x__xx_x_x_.___x_x___xxx_x_xxx__xxx __x____x__xxxxxxx_x__x { get; private set; }
		public static WelreLio.Client.IClientLogic _x_xx_xx_xx_xx____x__xx_ { get; private set; }
		public static WelreLio.Client.ClientSync.IClientSyncOrchestrator ____x_x_xx__xxx_x_____xx { get; private set; }
		public static _xxx_____xxxx_xx____x_ ___x_xx_x__x_x__x_xxxxx_ { get; private set; }

		public static Guid ___x_xx__x_x________xx_x
		{
			get {
				if (__x_x________x_xx == Guid.Empty)
					return WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx._xxxxx__x_xxxxxxx___x___;
				return __x_x________x_xx;
			}
			set {
				// Returns early on an equal value so the cached string is kept. Clearing it would
				// force a new fetch.
				if (__x_x________x_xx == value) return;
				__x_x________x_xx = value;
				// A null cache makes the next read of the string property resolve it again.
				_xx_x_xxxx_x__xx__x_xx__ = null;
			}
		}

		/// <summary>
		/// True only once a resolved value differs from the fallback string.
		/// </summary>
		public static Boolean _x__xxx_____xx____xx_x => ____x_x__x_x____xx_x_x__ != ___xxx_x_x_x__xx_xxx___x;

		/// <summary>
		/// On a cache miss, starts a refresh only if the last attempt was over a minute ago. The
		/// refresh may finish later on another thread, so the cache can still be null here. In that
		/// case the fallback is returned. For example, a miss 30 seconds after an attempt returns
		/// the fallback without starting a refresh.
		/// </summary>
		public static string ____x_x__x_x____xx_x_x__
		{
			get {
				if (_xx_x_xxxx_x__xx__x_xx__ == null) {
					if (DateTime.UtcNow - _x_x_xx_xx_x___xx___xxx > TimeSpan.FromMinutes(1)) _x_x_xx__xxxxx____x_xx();
					if (_xx_x_xxxx_x__xx__x_xx__ == null) return ___xxx_x_x_x__xx_xxx___x;
				}
				return _xx_x_xxxx_x__xx__x_xx__;
			}
		}

		/// <summary>
		/// Resolution order: a non-empty override from the settings object when its flag is set,
		/// then the fallback for the default Guid, then a background fetch. Any outcome leaves the
		/// cache non-null, so the getter stops retrying until the Guid changes.
		/// </summary>
		public static void _x_x_xx__xxxxx____x_xx()
		{
			// Stamped before any branch so the one-minute throttle counts this attempt, even if
			// the fetch fails.
			_x_x_xx_xx_x___xx___xxx = DateTime.UtcNow;
			if (___xx___x___x_x__xx_x__x._xx_x__xxx_x_xx____x_x__ && !String.IsNullOrEmpty(___xx___x___x_x__xx_x__x.___x_x_xxxxx______x_____)) {
				_xx_x_xxxx_x__xx__x_xx__ = ___xx___x___x_x__xx_x__x.___x_x_xxxxx______x_____;
				return;
			}
			if(___x_xx__x_x________xx_x == WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx._xxxxx__x_xxxxxxx___x___) {
				_xx_x_xxxx_x__xx__x_xx__ = ___xxx_x_x_x__xx_xxx___x;
				return;
			}
			// Task.Run returns at once, so callers never wait for the fetch. The cache is filled
			// later on a pool thread.
			WelreLio._xx___x___xxxxxx_xxxxxx.__x_xxxxx_x_________xx.EnableExceptionLogging(Task.Run(() => {
				WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x_x_______xx_x___xxx__<string> ip = _x_xx_xx_xx_xx____x__xx_.____x_xx_x_xx_xxx_xxxx_x(___x_xx__x_x________xx_x).__x_x_xxx___xxxx___x___x();
				if (ip._x__xxx__x__xxx___xxx__x()) { 
					_xx_x_xxxx_x__xx__x_xx__ = ip.Item;
					// The UI update is marshalled through Xwt.Application.Invoke because this runs
					// off the UI thread. The null-conditional chain skips it when the window
					// objects are absent.
					Xwt.Application.Invoke(()=> _x_x_xxxx__xx_______xx._xxxxx_xxxx_x_xx_xx____?.___x_x_xx_x_xx_xx_xxxx_?.__x__x_x__xx_x_xxx__x__x(),true);
					return;
				}
				// If `ip` has no errors, FirstOrDefault yields null, and string concatenation
				// treats that null as empty.
				__x______xxx__x__xxxx_.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", "") + ip.Errors.FirstOrDefault()));
				// Storing the fallback on failure keeps the cache non-null, so later reads do not
				// keep starting fetches.
				_xx_x_xxxx_x__xx__x_xx__ = ___xxx_x_x_x__xx_xxx___x;
			}));
		}

		public static bool _x_xx_x___x_x_xxx { get; set; }
		public static WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__x__x_x__x_x__________x _x_xxxxx____xxx_xx____ { get; set; }
		public static WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_______xx__x__x_xx _x__x_xxx_xx__x_xxx_x_xx { get; set; }
		public static WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._x_xx__x___x____xx_x__x _x___x_x_xxx__x__xxxx__ { get; private set; }
		public static WelreLio._xx__x_x_x_x__x___x__xxx._xx_x__x__xxx____x_x__x_ _x_x__x_xxx_xx___xxxx_x_ { get; private set; }
		public static WelreLio._xx__x_x_x_x__x___x__xxx._xx_x__xx__x_x_xx_x_x_xx __x_x__x_x_______x____ { get; private set; }
		public static WelreLio._xxxxx_xx____x__xx_x_x_._xxx____xx____x____xxxxx __xx_x_xxx_xx__x__x_x__x { get; private set; }
		public static _____x_x__xxx_x____x_ _xxxxxxxx___xxx_xxxxxx { get; private set; }
		public static _xxxxx___x_xxx__x_x_ __x__xx__xxx__xxx____x__ { get; private set; }
		public static __x______xxxx_xx__xxxxx _x_xxx_x_x__x___x__xx { get; private set; }
		public static WelreLio._xx__x_x_x_x__x___x__xxx._x___x__x_x___x_xxx__x_x _x_x______x_xx__x_xx_xx_ { get; private set; }
		public static WelreLio._xx__x_x_x_x__x___x__xxx.__x_x__x_x_xxx__xx__x _xx_x__x_xx_____x_xxx_xx { get; private set; }
		public static WelreLio._xxxxx_xx____x__xx_x_x_.____xxxx___xxx___x__xx__ _x___x___x_x____x_xxx___ { get; private set; }
		public static WelreLio._xx__x_x_x_x__x___x__xxx.________x___x_xxxx__x___ __xxx__xxx_x_x_x__x_xxx { get; private set; }
		public static WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx __x__xxx____x_xx_x_xx_xx { get; private set; }
		public static _xxxx_x_x__xxxxx_xxxxx_ ____xxx_xx_x_x_x_x___x__ { get; set; }
		private static WelreLio._xx__x_x_x_x__x___x__xxx._xxx_xxxx____xx__x__x_xx.__x___x_xxxxxx_xxx__xxx_ ___xx_xxxxx__x_x__xx__x_ { get; set; }
		public static bool __x_xx_xxx_x__x_xx__x_xx { get; set; }

		public static string __x_x___xx____xxx__xxx()
		{
			return _x_x__x_xxx_xx___xxxx_x_.__xxxx__xxxx_x______x__();
		}

		public static bool _x_x_xx___x___x_xxxx__ { get; private set; }
		public static bool _x_xxxxx_xx___xxx_xx_ { get; private set; }

		public static DateTime __xxx_xx__x_xx_x__xx_xxx => _____x_x__x__;

		/// <summary>
		/// Days left until expiry. DateTime.MaxValue returns -1 as a no-expiry marker. Past dates
		/// clamp to 0, and partial days are dropped: 3.5 days left gives 3.
		/// </summary>
		public static int ___x____xxx_xx_xx__x_
		{
			get {
				if (_____x_x__x__ == DateTime.MaxValue) return -1;
				return Math.Max((_____x_x__x__ - DateTime.UtcNow).Days, 0);
			}
		}

		/// <summary>
		/// A MaxValue expiry never counts as expired.
		/// </summary>
		public static bool __xx_xx___xx__xx__xx____
		{
			get {
				if (_____x_x__x__ == DateTime.MaxValue) return false;
				return _____x_x__x__ < DateTime.UtcNow;
			}
		}

		/// <summary>
		/// Returns -1 both for MaxValue and when less than one full day remains. For example, 0.9
		/// days left gives .Days = 0, which returns -1.
		/// </summary>
		public static int _xxx__xxx____xx_x__x__xx
		{
			get {
				if (___xx___x___x_x__xx_x__x._____xxx___xx_xx_xx == DateTime.MaxValue) return -1;
				TimeSpan remaining = ___xx___x___x_x__xx_x__x._____xxx___xx_xx_xx - DateTime.UtcNow;
				if (remaining.Days > 0) return remaining.Days;
				return -1;
			}
		}

		/// <summary>
		/// Valid means the licence date is in the future and the app version is within the cap. A
		/// cap of 0 or less skips the version check. The version is turned into an integer by
		/// joining Major and Minor digits: 5.12 becomes 512, which passes a cap of 600.
		/// </summary>
		private static bool _xx____xxx____x_____xxx
		{
			get {
				bool versionAllowed = true;
				if (___xx___x___x_x__xx_x__x._xxx_x__xx_x_xx__x__xxx > 0)
					versionAllowed = int.Parse($"{__x__xxx____x_xx_x_xx_xx.__xxxxxxxx_xx___xxxx___.Major}{__x__xxx____x_xx_x_xx_xx.__xxxxxxxx_xx___xxxx___.Minor}") <= ___xx___x___x_x__xx_x__x._xxx_x__xx_x_xx__x__xxx;
				// A MaxValue date always counts as in the future, so unlimited licences stay valid
				// while the version check passes.
				return ___xx___x___x_x__xx_x__x._____xxx___xx_xx_xx > DateTime.UtcNow && versionAllowed;
			}
		}

		public static bool _x_x____xxxxx_xx_x_xxx__ => ___xx___x___x_x__xx_x__x._____xxx___xx_xx_xx == DateTime.MaxValue;

		private static DateTime _x__x_x_x______xxxx_xxxx => ___xx___x___x_x__xx_x__x.___xxxxx_x__x_xx_x___xxx;

		public static WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__ __x___x_x__xx_x__xxx_ => ___xx___x___x_x__xx_x__x.____x__x_x__xx_xxx___x__;

		/// <summary>
		/// True for every licence kind except Subscription.
		/// </summary>
		public static bool __x__xx___x__xx_xx____ => ___xx___x___x_x__xx_x__x.____x__x_x__xx_xxx___x__ != WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__.Subscription;

		/// <summary>
		/// The Guid argument is ignored. Every Guid gets the same global validity answer.
		/// </summary>
		public bool _xxxx___xxx__xx____xx_(Guid _____xx_x_xxx_xxxxx_x_x_)
		{
			return ___xx___xx__x_xx____xxxx;
		}

		/// <summary>
		/// The Guid argument is ignored. The result is valid-and-Pro for the whole app.
		/// </summary>
		public bool __xx__xxx___x__x_x_xx_(Guid _x__x_xxxxxx__xxxx_xxx__)
		{
			return __x_xx_xxx_xxx__x_xxx_x;
		}

		/// <summary>
		/// Returns the same global date whatever Guid is passed.
		/// </summary>
		public DateTime ___xx__xxx__xx_x______xx(Guid __x_xxxxx_xx__x_xx_x___x)
		{
			return _x__x_x_x______xxxx_xxxx;
		}

		public static bool ___xx___xx__x_xx____xxxx => _xx____xxx____x_____xxx;

		/// <summary>
		/// True when the second date is still ahead, when the kind is Lifetime, or when the licence
		/// is not valid.
		/// </summary>
		public static bool ____x_xxx_xxxxxxxxx_ => _x__x_x_x______xxxx_xxxx > DateTime.UtcNow || ___xx___x___x_x__xx_x__x.____x__x_x__xx_xxx___x__ == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__.Lifetime || !___xx___xx__x_xx____xxxx;

		public static bool _xxxx____xxxxxxxx_x_xxx_ => _x__x_x_x______xxxx_xxxx > DateTime.UtcNow;

		/// <summary>
		/// Needs both a valid licence and the Pro kind.
		/// </summary>
		public static bool __x_xx_xxx_xxx__x_xxx_x => _xx____xxx____x_____xxx && __x___x_x__xx_x__xxx_ == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__.Pro;

		/// <summary>
		/// Builds a status line. An invalid licence gets one fixed text. An unlimited licence
		/// branches on whether the second date is still ahead, then on the kind. Otherwise the kind
		/// decides, and a merely set date or no date covers the rest. The formatted date is
		/// inserted where a branch needs it.
		/// </summary>
		public static string __x__x_xxxx________x___x
		{
			get {
				if (!_xx____xxx____x_____xxx)
					return _xxx___x___x__x_xxx_xx_x("", "Æ\u0011´8\u0012");
				string status = "";
				// The date is formatted only when it is after MinValue. Otherwise an empty string
				// is inserted.
				string expiry = _x__x_x_x______xxxx_xxxx > DateTime.MinValue ? _x__x_x_x______xxxx_xxxx.ToString(_xxx___x___x__x_xxx_xx_x("(!>Zå¤¯ïäÝÒ", "")) : "";
				// The unlimited case is checked before the kind, so an unlimited Pro licence never
				// reaches the Pro branch below.
				if (_x_x____xxxxx_xx_x_xxx__) {
					if (_x__x_x_x______xxxx_xxxx > DateTime.UtcNow) {
						if (__x___x_x__xx_x__xxx_ == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__.Pro)
							status = _xxx___x___x__x_xxx_xx_x("\u001A#7\u007F*\u0004\u0017\u001Eìúõ¹¾ñÉÒ×\u0083º®¿³Ä¹Ý®!}abtH\u000B", "\u0013Ptr|Nµr\u001F") + expiry + _xxx___x___x__x_xxx_xx_x("r", "`\u0012¹0");
						else if (__x___x_x__xx_x__xxx_ == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__.Subscription)
							status = _xxx___x___x__x_xxx_xx_x("Áêð\u0086áÝØ§§£²ðÅ¸\u0096\u009BoKbvwK\u000Ca\u0017\u000Eh:8)\r\u0007R", "\u00A0ëj\u009Aá\u001C") + expiry + _xxx___x___x__x_xxx_xx_x("¢", "R¬]0ôX(");
						else
							status = _xxx___x___x__x_xxx_xx_x("EnL\n}Q\\##'>LI#\u0012\u000CóåðÿÒ\u0088ÚØÉ\u00AD§ò", "`5¾Àhº9*") + expiry + _xxx___x___x__x_xxx_xx_x("§", "Ç\u0089Êmô");
					}
					else
						status = _xxx___x___x__x_xxx_xx_x("JSG\u000FzT'.<*\u0005IN;\u0013£ÙôêéÏÎÑÈì", "\u007FDÔ\u0081ö\t×Õy");
				}
				else if (__x___x_x__xx_x__xxx_ == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__.Pro)
					status = _xxx___x___x__x_xxx_xx_x("æÜ¡ª\u008C§½\u008A\u0084Ñªefj:KQCE]\u001F3# 2\u000EI", "=¸ìÏ\u0005E5\u0002Ï") + expiry + _xxx___x___x__x_xxx_xx_x("á", "");
				else if (__x___x_x__xx_x__xxx_ == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__.Subscription)
					status = _xxx___x___x__x_xxx_xx_x("~TYR\u0004?52\u000CI\"\u0012\u001Fá¡ÜôÍÑ\u008FÃÓ°¢¾ù", "B\u008D\u0010J ¦") + expiry + _xxx___x___x__x_xxx_xx_x("ë", "");
				else if (__x___x_x__xx_x__xxx_ == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__.Standard)
					status = _xxx___x___x__x_xxx_xx_x("GlJ\u000C\u007FS\"-!%8D\n\u001C\u001D\u00A0ÔëçêÊÉÔË\u009F²¢ô", "") + expiry + _xxx___x___x__x_xxx_xx_x("J", "\u000C»YCcÂ\u0081L\u0084");
				else if (_x__x_x_x______xxxx_xxxx > default(DateTime))
					status = _xxx___x___x__x_xxx_xx_x("\u000F\u0014\u0002T/ðàñû¾ÐÂÇÓ\u00ADè", "Â{ÚFÝY\u0011\t¢å") + expiry + _xxx___x___x__x_xxx_xx_x("e", "\u009F¼@®n\u0099Ñ");
				else
					status = _xxx___x___x__x_xxx_xx_x("Ajp\u0006yFR#%~w\u0010\nL \u001Fóþæõø×\u0085", ")d\u0084þ");
				return status;
			}
		}

		/// <summary>
		/// Both arguments are optional and are passed straight to UpgradeDialog. The dialog is
		/// shown against a window held elsewhere in the app.
		/// </summary>
		public static void ____xx_x__xx___xxx_x__x(String _xx___xxx__x_xxxxx____ = null, Boolean _xx_x__x_xxxx_x_x_x____ = false)
		{
			new UpgradeDialog(_xx___xxx__x_xxxxx____, _xx_x__x_xxxx_x_x_x____)._x__x_xxxx__x_x__xx_xxx(_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_);
		}

		public static bool ___xxxxx_x__x_x_xx_x_xxx
		{
			get {
				Version v = Assembly.GetEntryAssembly().GetName().Version;
				if (v.Minor == 0 && (v.Build == 0 || v.Build == 100))
					return v.Revision == 0;
				return false;
			}
		}

        /// <summary>
        /// Runs the step when the stored version is missing or unparsable, older than the running
        /// one, or when the running version matches the pattern above. Otherwise it logs both
        /// versions. It does not update the stored string.
        /// </summary>
        private static void __x_xx_x_xxx____x_x_x__()
        {
            Version v = Assembly.GetEntryAssembly().GetName().Version;
            Version storedVersion = null;
            // TryParse leaves storedVersion null on a null or malformed string, which the check
            // below treats as a first run.
            Version.TryParse(___xx___x___x_x__xx_x__x._x___xxxxxx__x_x_xxx____, out storedVersion);
            if (storedVersion == null || v > storedVersion || ___xxxxx_x__x_x_xx_x_xxx)
            {
                __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", " Î³2b¹")));
                _x__xx_x____x_xx_xx_xx_.__x_____xxx__xx_xxxx_xx();
            }
            else { __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", "Ü\u009E\u0005q¯ÖnÌ²") + v + _xxx___x___x__x_xxx_xx_x("~\t\r\0\u000E×íýåôËÅ\u008F", "\u0002ìa\u000EþÖgní±8a¹p\t®") + storedVersion)); }
        }
        /// <summary>
        /// Returns the first candidate that exists as a file or a directory, checking them in
        /// argument order. If none exist, it logs the joined list and returns null, so callers may
        /// get null.
        /// </summary>
        private static string __xx__xx_xxxxx_xxx_x__x(params string[] paths)
        {
            foreach (var b in paths)
                if (File.Exists(b) || Directory.Exists(b))
                    return b;
            __x______xxx__x__xxxx_.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", "ü\u009D\u00838{\n-") + string.Join(_xxx___x___x__x_xxx_xx_x("\t\u000C", "Ë\u0016\u008E´"), paths)));
            return null;
        }
        /// <summary>
        /// Same trigger as the method above. For each pair, it passes a value from one object
        /// together with the first existing candidate path (possibly null) under the entry assembly
        /// folder. The fourth pair runs only when its flag is set. It logs the elapsed milliseconds
        /// at the end.
        /// </summary>
        private static void _x__xx____xx__xx_xx_xx()
        {
            Version v = Assembly.GetEntryAssembly().GetName().Version;
            Version storedVersion = null; Version.TryParse(___xx___x___x_x__xx_x__x._x___xxxxxx__x_x_xxx____, out storedVersion);
            if (storedVersion == null || v.CompareTo(storedVersion) > 0 || ___xxxxx_x__x_x_xx_x_xxx)
            {
				// Candidate paths are resolved against the entry assembly's folder, not the
				// working directory.
				string folder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                Stopwatch stopwatch = new Stopwatch(); stopwatch.Start();
                __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", "?¾êýXð\u0016§KÛ'\u009D¿") + storedVersion + _xxx___x___x__x_xxx_xx_x(";VF\u0010", "ú[·\réG¸\u0086") + v + _xxx___x___x__x_xxx_xx_x("", "|·\u0007øt\u0004É\u000BÉ") + folder));
                _xx__x__xxx__x_x_____x_x(_x_x__x_xxx_xx___xxxx_x_._x___x____xx____xx_x__xx(), __xx__xx_xxxxx_xxx_x__x(Path.Combine(folder, _xxx___x___x__x_xxx_xx_x("(öæóü×ÆÃÝÉï²¦¦", "âIÜro\u0015%Â")), Path.Combine(folder, _xxx___x___x__x_xxx_xx_x("", "ñ¸>*u@³\u0099Ø"))));
                _xx__x__xxx__x_x_____x_x(_x_x__x_xxx_xx___xxxx_x_._xxx__x_x_x____x_x__x___(), __xx__xx_xxxxx_xxx_x__x(Path.Combine(folder, _xxx___x___x__x_xxx_xx_x("ÒåñöÇÚ\u009EÍ×µ", "\u0006\u008A¤Q£\u00A0")), Path.Combine(folder, _xxx___x___x__x_xxx_xx_x("áøòÊÅÝ\u00ADimbsn\nQ[I", ";\u00AD+»*\t=¤Ô\n7\u0080pK"))));
                _xx__x__xxx__x_x_____x_x(_x_x__x_xxx_xx___xxxx_x_._x_xxxx_x___xx_xx_x_xx__(), __xx__xx_xxxxx_xxx_x__x(Path.Combine(folder, _xxx___x___x__x_xxx_xx_x("¸\u0093\u0091fc~\u007FcZN_Sj1;)", "w¿\u00880")), Path.Combine(folder, _xxx___x___x__x_xxx_xx_x("b}uOF@!\u0018èèýôÅåÜÔÕ\u00ADä«±¯", "µ\u000F\u000C{-tt*"))));
                if (WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx)
                    _xx__x__xxx__x_x_____x_x(_x_x__x_xxx_xx___xxxx_x_.___x_xx__x___xxxx___x(), __xx__xx_xxxxx_xxx_x__x(Path.Combine(folder, _xxx___x___x__x_xxx_xx_x("ÞôõïÊÌÀÞ±çª¾®", "\u000FdÙ=ëD\u0085¹ ")), Path.Combine(folder, _xxx___x___x__x_xxx_xx_x("çþøðËÃ§\u009Foy|vj@_\u001D@(8", "2\u00A0ªLZòïÇ\u007F"))));
                __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", "iê\u0001~%\u000BrÚ\u0098") + stopwatch.ElapsedMilliseconds));
                // Written last, so a throw in any earlier step leaves the old value and the steps
                // run again next start. Versions matching the pattern above rerun on every start
                // anyway.
                ___xx___x___x_x__xx_x__x._x___xxxxxx__x_x_xxx____ = v.ToString();
            }
        }
    }
}
