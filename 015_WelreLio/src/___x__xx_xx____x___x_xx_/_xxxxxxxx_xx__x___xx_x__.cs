/*
 * Holds the application-wide static state and services, and works out licence status, a cached
 * per-id string, and version-upgrade file deployment. Reading ____xxxx_xxx__x__x_xxxx uses the
 * Guid in __xxx__xx_x_xx__xxxx__x_ and, when nothing is cached, starts _xx_xxx___x___xx___xx___.
 * That refresh may finish later on a background task and then notify the UI thread. The licence
 * members all read _x_xxx_xx_xx_xxx___x__x_, where DateTime.MaxValue stands for an end date that
 * never arrives. The two upgrade routines compare the entry assembly version with a stored version
 * string; only ___x___x_xx__x_____xxx_x records the new version, after its copy steps finish.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xwt;
using WelreLio._x_______xxx_xxx__x_x_;
using WelreLio.___x___________xx_x_xx;
using WelreLio.___x___________xx_x_xx.__xx__xxx_x_____x___xxx_;
using WelreLio.___x__xx_xx____x___x_xx_._x__x_xx_xxx__x_x_xxxx_;
using WelreLio._x_xxxxxxxx____x_xxxxxx;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
	public partial class _xxxxxxxx_xx__x___xx_x__ : IAllowProProvider
	{
		public const __xx__xx_xx_x__x__xx___ _x___x____x___xxxx_xx__x = __xx__xx_xx_x__x__xx___._xxx_x_x_xx___x_x___x_x;

		private const int _x__xx_xxxx_xx_____xxxx = 60000;

		/// <summary>
		/// Backing field for __xxx__xx_x_xx__xxxx__x_. Guid.Empty means "not set", so the getter
		/// returns the default id instead.
		/// </summary>
		private static Guid _x_x__xx___x___xx_x____;

		/// <summary>
		/// Cached result for ____xxxx_xxx__x__x_xxxx. Null means "not loaded yet". The setter of
		/// __xxx__xx_x_xx__xxxx__x_ clears it, and _xx_xxx___x___xx___xx___ fills it.
		/// </summary>
		private static string ___xxxx_xxxxx__xx_xx_x_;

		public static _x__x_xxx___x_x__x_x_x ___xxx_____x_x___x_xxxxx { get; private set; }

		public static INativeDesktopUtilities _xx__x___x_x_xx___xxx__ { get; private set; }

		public static ___x__xx_x_x_____xxx___x __x____xx_x_x_x___x__x_x { get; private set; }

		public static __xx__xxx_x_x_x_x_x_xx__ __x__x____xx___x_x__x___ { get; private set; }

		public static _xx_xxxx_xx____xxxxxx__ __x__x_x__x_xxxx_xx___ { get; private set; }

		public static ISearcher _xx__xx__xx_x_x___xxx_xx { get; private set; }

		public static ___x_x__x__xx_xxx_x_xx_ _xx____x_xx__xxx_x_x_xxx { get; private set; }

		public static ___x_____x_xx_____xx____ __xxx____x_x_xx_x_xx_ { get; private set; }

		public static bool _xxx_______x__x__x_xx__x { get; private set; }

		public static _x_xx_xxx____xxxx_x____ _x_xxx_xx_xx_xxx___x__x_ { get; private set; }

		/// <summary>
		/// Reversible character transform. Applying it twice with the same key gives back the
		/// input, because XOR cancels itself.
		/// </summary>
		private static string _x_x_x_xxxx__xxxxxxxx_xx(string value, string key)
		{
			// The four key characters are summed into one char. For example, four characters
			// totalling 300 give num = 300.
			char num = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// The % is applied before the ^, so each character is XORed with (num + 7i) mod
				// 255. With num = 300, index 1 uses (300 + 7) % 255 = 52.
				array[i] = (char)(array[i] ^ (num + i * 7) % 255);
			}

			return new string(array);
		}

		public static ____x_x_x___x__xx_xx_x__ __x__x_xxxxxx__x_x_xxxxx { get; private set; }

		public static IClientLogic __x_xx_x__x_xx__xx_xxxx { get; private set; }

		public static ___x___________xx_x_xx.__xx__xxx_x_____x___xxx_.IClientSyncOrchestrator __xx__xx_xx____x_xxx_x_x { get; private set; }

		public static _______x__xx_x_x_xxx___x _xx_x__xxx__x_xxxxx_xx_ { get; private set; }

		public static Guid __xxx__xx_x_xx__xxxx__x_
		{
			get
			{
				if (_x_x__xx___x___xx_x____ == Guid.Empty)
				{
					return _x_x__xx__xxx_____x____x.___x_x____x_x_xxxx_xx_x._xxxxx___x_x__x___xxxx__;
				}

				return _x_x__xx___x___xx_x____;
			}
			// The cache is cleared only on a real change, so setting the same id again does not
			// force a new server fetch.
			set
			{
				if (_x_x__xx___x___xx_x____ != value)
				{
					_x_x__xx___x___xx_x____ = value;
					___xxxx_xxxxx__xx_xx_x_ = null;
				}
			}
		}

		/// <summary>
		/// Compares the current value with ___x___xxxx___xx___xx_. While a background fetch is
		/// still running, the getter returns that same value, so this stays false until the fetch
		/// succeeds.
		/// </summary>
		public static bool __x__x__xxx_x___x_x_x_xx => ____xxxx_xxx__x__x_xxxx != ___x___xxxx___xx___xx_;

		public static string ____xxxx_xxx__x__x_xxxx
		{
			get
			{
				// When nothing is cached, a refresh starts at most once per minute. If the last
				// refresh began 30 seconds ago, no new one starts and the fallback is returned.
				if (___xxxx_xxxxx__xx_xx_x_ == null)
				{
					if (DateTime.UtcNow - ___x____x__x__xx___xxx_x > TimeSpan.FromMinutes(1.0))
					{
						_xx_xxx___x___xx___xx___();
					}

					// The refresh may fill the cache synchronously (override or default id) or
					// only later from its task. Until then, callers get ___x___xxxx___xx___xx_.
					if (___xxxx_xxxxx__xx_xx_x_ == null)
					{
						return ___x___xxxx___xx___xx_;
					}
				}

				return ___xxxx_xxxxx__xx_xx_x_;
			}
		}

		public static void _xx_xxx___x___xx___xx___()
		{
			// The timestamp is set before any work begins, so reads during an unfinished fetch do
			// not start a second one within the minute.
			___x____x__x__xx___xxx_x = DateTime.UtcNow;
			// An override string takes priority, but only when the flag is set and the string is
			// non-empty. The default id never contacts the server.
			if (_x_xxx_xx_xx_xxx___x__x_.___xx___________x__xx && !string.IsNullOrEmpty(_x_xxx_xx_xx_xxx___x__x_.___xx__x___x_xx_xx__x_x_))
			{
				___xxxx_xxxxx__xx_xx_x_ = _x_xxx_xx_xx_xxx___x__x_.___xx__x___x_xx_xx__x_x_;
			}
			else if (__xxx__xx_x_xx__xxxx__x_ == _x_x__xx__xxx_____x____x.___x_x____x_x_xxxx_xx_x._xxxxx___x_x__x___xxxx__)
			{
				___xxxx_xxxxx__xx_xx_x_ = ___x___xxxx___xx___xx_;
			}
			else
			{
				// Fire-and-forget: this method returns before the fetch completes. Exceptions from
				// the task go to EnableExceptionLogging rather than to the caller.
				_x_x___x__xxx_xxx_x__x.EnableExceptionLogging(Task.Run(delegate
				{
					_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<string> serverResponse = __x_xx_x__x_xx__xx_xxxx._x_x____x_x_x_xx______xx(__xxx__xx_x_xx__xxxx__x_).__xxx_xx_x__x_____xxx_x_();
					if (serverResponse._x___x_x__x___xxxxx_x())
					{
						___xxxx_xxxxx__xx_xx_x_ = serverResponse.Item;
						// Application.Invoke runs the notification on the Xwt UI thread. The
						// null-conditional chain skips it if any link is still null.
						Application.Invoke(delegate
						{
							__x__xxx______x_x_x_____.___x_______x_x_x_xx_x__?._x_xx_x____x__x_x_x_x_x?._x_xx________xxx__xxx_x();
						}, true);
					}
					else
					{
						// The failure is logged with only the first server error appended;
						// FirstOrDefault gives null when there are none.
						__xx__xx_x_xx_xx_xxxxxxx._____x___x___xx_xx_xx_x_(_x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_x_x_xxxx__xxxxxxxx_xx("\u00032,\u0013\t\u0001ZóíûãïÊÎÖ\u0099¥µ¼º®Ã\u0098\u0094\u008CrnkcuMM\u0011wO##\u0015\u0012B(\0\u001E^Îéê\u00A0\u0081", "Ö×ó\u00ADf\u0013xÌ") + serverResponse.Errors.FirstOrDefault(), Array.Empty<object>()));
						// Caching the fallback on failure makes the cache non-null. Later reads
						// then return it without retrying until the id changes.
						___xxxx_xxxxx__xx_xx_x_ = ___x___xxxx___xx___xx_;
					}
				}));
			}
		}

		public static bool _xxxx_xx__xx___xxxxxx__x { get; set; }

		public static ____xxxx_xx_x_x_x_x_xx_ _xxx__xxx_xxx______xxx__ { get; set; }

		public static ____x_xxx_x___xxxxx__x_x _xx_xxxxx_x_x__x_____x_x { get; set; }

		public static _xxxxx__xx_x_xxx_xx___ ___xxxx_xx_xxx_xxx___xxx { get; private set; }

		public static __x_x_xxx___x__xxx __xxx_x_xxx_x___________ { get; private set; }

		public static ___x__x_x__xxxx__x______ _xx__xxxxxx__xxxx_xxx__ { get; private set; }

		public static _x_xxxxxx_x__xx_x__x___x ___x_xxx_x__xx_xxxxx_xx { get; private set; }

		public static _xx_x_x__xxxx_xxx__x___ __x__xx__xxxxx_x___x_xxx { get; private set; }

		public static _xx_x_x_x_____xxxx _x_xx_xxx_xx_xx__x__x__ { get; private set; }

		public static _x_xxxx__xx__x_xx______ __xx_xxx_xx_____x_x__xx { get; private set; }

		public static __x_x_x_____xxxx___xx_x_ _x____x_x__x_x__xx_xx__x { get; private set; }

		public static _______x__xxxx_xx_xxx_ _x__x__xxx__xx____x__xx { get; private set; }

		public static _____x_xxxx___x__x__x__x _x__xxxxxxxxx_xxxxxxx_xx { get; private set; }

		public static _x_x__x_x___x_xx_x_xxx_ ____xx_x_xxxxxx_xxx_xx_x { get; private set; }

		public static _x__xxxxxxxx_xxxxxx___x_ ____________x_xxx___x_x { get; private set; }

		public static __x__x_xxxxx_xxx _xx___x________x__x_x_ { get; set; }

		private static ___x___________xx_x_xx.__xx__xxx_x_____x___xxx_._xxx_______x_xxxxx__x_ _x__xxxx_xx_x___xx___xxx { get; set; }

		public static bool _x_xxxxx__x_x___xx_x___ { get; set; }

		public static string ____x___x_x_____x_x_x_()
		{
			return __xxx_x_xxx_x___________._x___xx_x_xxxxx__xxx_xx();
		}

		public static bool _x__xx_x_xxx_x_xxxxxxx_x { get; private set; }

		public static bool __x____x_____xx_xxxx_x { get; private set; }

		public static DateTime _____xx_x_xxxxx_x____ => _xxx_xx_xxxxx_xx___;

		/// <summary>
		/// Whole days until _xxx_xx_xxxxx_xx___. It returns -1 for MaxValue (no end) and is clamped
		/// to 0 once past. For example, 3.5 days ahead gives 3.
		/// </summary>
		public static int ___x___x__xx__xxx_x__x
		{
			get
			{
				if (_xxx_xx_xxxxx_xx___ == DateTime.MaxValue)
				{
					return -1;
				}

				return Math.Max((_xxx_xx_xxxxx_xx___ - DateTime.UtcNow).Days, 0);
			}
		}

		/// <summary>
		/// MaxValue never counts as expired; any other date counts once it is earlier than UtcNow.
		/// </summary>
		public static bool _xx___x_xx__x_xxx
		{
			get
			{
				if (_xxx_xx_xxxxx_xx___ == DateTime.MaxValue)
				{
					return false;
				}

				return _xxx_xx_xxxxx_xx___ < DateTime.UtcNow;
			}
		}

		/// <summary>
		/// Days until the licence end date. It returns -1 for MaxValue and also whenever less than
		/// one whole day remains, so 20 hours left (Days = 0) gives -1 just like an expired date.
		/// </summary>
		public static int __x___x_xx__x__xxxxxx_x_
		{
			get
			{
				if (_x_xxx_xx_xx_xxx___x__x_._xxxx__xxxx_x_x__xxxxx == DateTime.MaxValue)
				{
					return -1;
				}

				TimeSpan timeSpan = _x_xxx_xx_xx_xxx___x__x_._xxxx__xxxx_x_x__xxxxx - DateTime.UtcNow;
				if (timeSpan.Days > 0)
				{
					return timeSpan.Days;
				}

				return -1;
			}
		}

		private static bool _x_x_x_xx_x_xxxx_xx_xxx
		{
			get
			{
				// Major and Minor are joined as text before parsing, so version 4.12 becomes 412
				// and 4.2 becomes 42. The limit applies only when it is above 0; otherwise the
				// version check passes.
				bool flag2 = ((_x_xxx_xx_xx_xxx___x__x_._____x_xxxx___xxxx_x__x > 0) ? (int.Parse($"{____________x_xxx___x_x.___x__xxxx__xxx_x__xx___.Major}{____________x_xxx___x_x.___x__xxxx__xxx_x__xx___.Minor}") <= _x_xxx_xx_xx_xxx___x__x_._____x_xxxx___xxxx_x__x) : true);
				// Valid only when the end date lies in the future and the version check passes. A
				// MaxValue end date always counts as future.
				return _x_xxx_xx_xx_xxx___x__x_._xxxx__xxxx_x_x__xxxxx > DateTime.UtcNow && flag2;
			}
		}

		public static bool _x_xxx_x______x__xxx__ => _x_xxx_xx_xx_xxx___x__x_._xxxx__xxxx_x_x__xxxxx == DateTime.MaxValue;

		private static DateTime _x_xxx______x_______xx__ => _x_xxx_xx_xx_xxx___x__x_.__x_x_x____xxxxxxx_x_x;

		public static ____x_x__x_xxxx__x__xx_ _x___x_xxxxx___xx____x__ => _x_xxx_xx_xx_xxx___x__x_.___xxxxx_x__x__x_xx_____;

		public static bool __x_xx___xx___xx___x_x => _x_xxx_xx_xx_xxx___x__x_.___xxxxx_x__x__x_xx_____ != (____x_x__x_xxxx__x__xx_)4;

		/// <summary>
		/// These interface implementations ignore the id and return the same global values for
		/// every id.
		/// </summary>
		public bool _x_x____xx_____x__x__xxx(Guid id)
		{
			return _xxxxx_xxxxxxxxxx_xxxx__;
		}

		public bool __xxxxxx_xx__xxxx___xx_(Guid id)
		{
			return _xxxxx_xx_x_xx__xx_x_x__;
		}

		public DateTime __x_xx___x_xx__x_xx__x(Guid id)
		{
			return _x_xxx______x_______xx__;
		}

		public static bool _xxxxx_xxxxxxxxxx_xxxx__ => _x_x_x_xx_x_xxxx_xx_xxx;

		/// <summary>
		/// True when the date from __x_x_x____xxxxxxx_x_x is still ahead, when the kind equals 1,
		/// or when the licence is not valid.
		/// </summary>
		public static bool __xx_x__x_xx_xxx_x_xx_xx => _x_xxx______x_______xx__ > DateTime.UtcNow || _x_xxx_xx_xx_xxx___x__x_.___xxxxx_x__x__x_xx_____ == (____x_x__x_xxxx__x__xx_)1 || !_xxxxx_xxxxxxxxxx_xxxx__;

		public static bool _xxx_xxxxxxx_x_x_____ => _x_xxx______x_______xx__ > DateTime.UtcNow;

		public static bool _xxxxx_xx_x_xx__xx_x_x__ => _x_x_x_xx_x_xxxx_xx_xxx && _x___x_xxxxx___xx____x__ == (____x_x__x_xxxx__x__xx_)3;

		public static string __x__xxxxxxx_x_xx_x__x
		{
			get
			{
				// An invalid licence gets fixed text and never looks at dates or kind.
				if (!_x_x_x_xx_x_xxxx_xx_xxx)
				{
					return _x_x_x_xxxx__xxxxxxxx_xx(";öî÷¹åÃÇÁÕ¬¤", "");
				}

				string text = "";
				// The date text is empty unless the date is later than DateTime.MinValue.
				string text2 = ((_x_xxx______x_______xx__ > DateTime.MinValue) ? _x_xxx______x_______xx__.ToString(_x_x_x_xxxx__xxxxxxxx_xx("", "")) : "");
				// For an unlimited end date, the text depends on whether __x_x_x____xxxxxxx_x_x is
				// still in the future and then on the kind (3, 4 or other). Otherwise the kind
				// decides (3, 4, 2) before the plain date checks.
				if (_x_xxx_x______x__xxx__)
				{
					if (_x_xxx______x_______xx__ > DateTime.UtcNow)
					{
						text = ((_x___x_xxxxx___xx____x__ == (____x_x__x_xxxx__x__xx_)3) ? (_x_x_x_xxxx__xxxxxxxx_xx("", "") + text2 + _x_x_x_xxxx__xxxxxxxx_xx("\u0092", "ÂÑ_È\u00ADÃ\u0014\u000EÕq")) : ((_x___x_xxxxx___xx____x__ != (____x_x__x_xxxx__x__xx_)4) ? (_x_x_x_xxxx__xxxxxxxx_xx("", "") + text2 + _x_x_x_xxxx__xxxxxxxx_xx("W", "#Þþx\t3\u008E\u0019ê")) : (_x_x_x_xxxx__xxxxxxxx_xx("¾\u0087\u0093$G{zEI]P\u0012c\u001E492$\u001F\u0015\u0012ì©ÂºÑ\u0085ÙÝÎ¨¤ï", "=m£\u00A0´Tp\u0014²") + text2 + _x_x_x_xxxx__xxxxxxxx_xx("|", "\u0081c\u009DÏÂ·\u000C|N{"))));
					}
					else
					{
						text = _x_x_x_xxxx__xxxxxxxx_xx("\\au\u0001dFUX*87w@)\u0001U/æøçñüÃÞ\u009A", "\u001FÝ[³");
					}
				}
				else if (_x___x_xxxxx___xx____x__ == (____x_x__x_xxxx__x__xx_)3)
				{
					text = _x_x_x_xxxx__xxxxxxxx_xx("", "w¥Jm)8Û°") + text2 + _x_x_x_xxxx__xxxxxxxx_xx("%", "");
				}
				else if (_x___x_xxxxx___xx____x__ == (____x_x__x_xxxx__x__xx_)4)
				{
					text = _x_x_x_xxxx__xxxxxxxx_xx("BxEFpK!. u\u000E\u0006\u000B\u0015U0èáí»×ÇÄÞÒå", "\u001AçJÉdÉbØî") + text2 + _x_x_x_xxxx__xxxxxxxx_xx("*", "zmÐKi");
				}
				else if (_x___x_xxxxx___xx____x__ == (____x_x__x_xxxx__x__xx_)2)
				{
					text = _x_x_x_xxxx__xxxxxxxx_xx("", "") + text2 + _x_x_x_xxxx__xxxxxxxx_xx("¹", "Õ¨d´}Ý[|r\u008EG´[");
				}
				else if (_x_xxx______x_______xx__ > default(DateTime))
				{
					text = _x_x_x_xxxx__xxxxxxxx_xx("", "±\u0098ý\u008A#\r¤F") + text2 + _x_x_x_xxxx__xxxxxxxx_xx("\u0010", "\u000C\u009A!v");
				}
				else
				{
					text = _x_x_x_xxxx__xxxxxxxx_xx("", "0êÁ±ã`Õ\u001D\n²");
				}

				return text;
			}
		}

		public static void __x_x_x_x__x_x__xxx__xxx(string text = null, bool flag = false)
		{
			new __xxx_xx___xxx_x__x(text, flag).___xxxx_x____xxx____x___(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_);
		}

		public static bool _x_xxx_x_xx_x_x___xxxx_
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

		private static void __xx___xx_x___x__xx___x()
		{
			Version version = Assembly.GetEntryAssembly().GetName().Version;
			// TryParse leaves result null when the stored string is null or unparsable, which
			// counts as a new install in the check below.
			Version.TryParse(_x_xxx_xx_xx_xxx___x__x_._xx___xx____x_x___xx_x__, out var result);
			// Runs the upgrade branch when there is no stored version, when the running version is
			// newer, or when _x_xxx_x_xx_x_x___xxxx_ holds. This method never updates the stored
			// version.
			if (result == (Version)null || version > result || _x_xxx_x_xx_x_x___xxxx_)
			{
				__xx__xx_x_xx_xx_xxxxxxx._x_xxx______x_xx___x__x(_x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_x_x_xxxx__xxxxxxxx_xx("ï±¬®¢¸¯\u008E\u008B\u009Bni}rNLD@M#2:&", "ÕVp\u001E\u0002Ú")));
				__xxx_x______xx_x__x____.______x_xx_x__x_xxx_x__();
			}
			else
			{
				__xx__xx_x_xx_xx_xxxxxxx._x_xxx______x_xx___x__x(_x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_x_x_xxxx__xxxxxxxx_xx("õÆÝË²¬´÷\u008B\u0095\u0088\u0092\u008EgBun|JMA^\u0012  $)\u0007\u001E\u0006\n®§íàîõÏÃËÖ©£é", "") + $"{version}" + _x_x_x_xxxx__xxxxxxxx_xx("", "¸iÎoèà4") + $"{result}"));
			}
		}

		/// <summary>
		/// Returns the first candidate that exists as a file or directory, checked in argument
		/// order. If none exists, it logs all candidates and returns null, which callers pass on
		/// unchanged.
		/// </summary>
		private static string _x_xx_xx___x___xxxx__x_(params string[] paths)
		{
			foreach (string text in paths)
			{
				if (File.Exists(text) || Directory.Exists(text))
				{
					return text;
				}
			}

			__xx__xx_x_xx_xx_xxxxxxx._____x___x___xx_xx_xx_x_(_x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_x_x_xxxx__xxxxxxxx_xx("", "") + string.Join(_x_x_x_xxxx__xxxxxxxx_xx("^Y", ""), paths)));
			return null;
		}

		private static void ___x___x_xx__x_____xxx_x()
		{
			Version version = Assembly.GetEntryAssembly().GetName().Version;
			Version.TryParse(_x_xxx_xx_xx_xxx___x__x_._xx___xx____x_x___xx_x__, out var result);
			// Same condition as __xx___xx_x___x__xx___x; CompareTo > 0 is equivalent to the >
			// operator used there.
			if (result == (Version)null || version.CompareTo(result) > 0 || _x_xxx_x_xx_x_x___xxxx_)
			{
				// Candidate paths are resolved against the folder holding the entry assembly, not
				// the working directory.
				string directoryName = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				__xx__xx_x_xx_xx_xxxxxxx._x_xxx______x_xx___x__x(_x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_x_x_xxxx__xxxxxxxx_xx("TxkwiMEU\u0019\"2 10\u0006\u000EQ\u001A\u0016èìæâ\u0082ÏÙÛÛ¶ìµ¨\u008E\u0085Ï", "") + $"{result}" + _x_x_x_xxxx__xxxxxxxx_xx("A\u001C\0V", "7¯}ü") + $"{version}" + _x_x_x_xxxx__xxxxxxxx_xx("ÜÙCi|s=TJFQzg", "â&-¼^") + directoryName));
				// Each copy step pairs a value from __xxx_x_xxx_x___________ with the first
				// existing of two candidate paths. Three steps always run, and a fourth runs on
				// macOS.
				____x_x__xxx_x___x___x(__xxx_x_xxx_x___________._x_x_xx___xx_x___x____(), _x_xx_xx___x___xxxx__x_(Path.Combine(directoryName, _x_x_x_xxxx__xxxxxxxx_xx("", "¨\u000F\u0013öS=")), Path.Combine(directoryName, _x_x_x_xxxx__xxxxxxxx_xx("ùðÊÂÝÕQ}\u007FtulO\\T2f5?-", ""))));
				____x_x__xxx_x___x___x(__xxx_x_xxx_x___________._x_xx____x_x_xxxx_______(), _x_xx_xx___x___xxxx__x_(Path.Combine(directoryName, _x_x_x_xxxx__xxxxxxxx_xx("üÇÓÐ¡¸ü£\u0089\u0097", "¾\u0002R\u0095¡ù*8sÝåÖ·")), Path.Combine(directoryName, _x_x_x_xxxx__xxxxxxxx_xx("~yqKB\\.éíâóî\u008AÑÛÉ", ")=´5Ç\u001FV4Q"))));
				____x_x__xxx_x___x___x(__xxx_x_xxx_x___________.___x__x_x___xxxxxx__x___(), _x_xx_xx___x___xxxx__x_(Path.Combine(directoryName, _x_x_x_xxxx__xxxxxxxx_xx("", "")), Path.Combine(directoryName, _x_x_x_xxxx__xxxxxxxx_xx("xsKE\\V×ââöóÎÏóÊÞ¯£ú¡\u008B\u0099", ""))));
				if (WelreLio.Core.ClientInfo.IsMacOs)
				{
					____x_x__xxx_x___x___x(__xxx_x_xxx_x___________._xxx__xxxx____x_x__xx_xx(), _x_xx_xx___x___xxxx__x_(Path.Combine(directoryName, _x_x_x_xxxx__xxxxxxxx_xx("", "\u0015v¿\u0015ð1")), Path.Combine(directoryName, _x_x_x_xxxx__xxxxxxxx_xx("}tNFAY)áæâõÁÓËÆ\u0092¹£¡", ""))));
				}

				// The log records the elapsed milliseconds for all copy steps together.
				__xx__xx_x_xx_xx_xxxxxxx._x_xxx______x_xx___x__x(_x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_x_x_xxxx__xxxxxxxx_xx("", "Q<?¬iä") + $"{stopwatch.ElapsedMilliseconds}"));
				// The version is stored last, so if a copy step throws, nothing is recorded and
				// the whole upgrade runs again next time. With the version saved, a later start on
				// the same version skips this block unless _x_xxx_x_xx_x_x___xxxx_ is true.
				_x_xxx_xx_xx_xxx___x__x_._xx___xx____x_x___xx_x__ = version.ToString();
			}
		}
	}
}
