/*
 * Holds the application's global services and settings and reports the user's access state from
 * them. It also schedules work tied to a version change. A cached string is filled lazily by a
 * throttled refresh that can run a background lookup and then refresh the UI. Access checks
 * combine an expiry date, a type value and an optional version cap, all read from the settings
 * object. Two startup routines compare the running entry-assembly version with a version stored in
 * settings, and the second one writes the current version back once its work is done.
 */
using System;
using System.Threading.Tasks;
using WelreLio.___xx__x___x__xxx__xxx;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio.___x_xx_x___xx__x__x;
using Xwt;
using WelreLio._x_x___xxx_xx___xxx__x_;
using System.Linq;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Diagnostics;
using Newtonsoft.Json;
using System.Reflection;
using Xwt.Drawing;
using WelreLio.Design;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public partial class _xx_____xx_xxxx_xx__xxx_ : IAllowProProvider
    {
        #region isNotImportant
        /// <summary>
        /// Backing field for the id property below. Guid.Empty here makes the getter return the
        /// built-in fallback id.
        /// </summary>
        private static Guid _xx_xxx_xxxx_x_xxxxxx;
        /// <summary>
        /// Cache for the string property below. Null means it has not been resolved yet. Setting a
        /// new id clears it, and the refresh routine fills it.
        /// </summary>
        private static string _x__x___xxxx_x____xx____;

        public const ____x_____x_xxxxxxx_x_ _xx_xxxx_x____xxxxx__x__ = ____x_____x_xxxxxxx_x_._x__xxxxxxxxx_xxx___;

        private const int ____x_x__x_x_xxx_xx__x_  = 60000 * 1; //1 min


        public static _x_x__x___xxx_x__xxx____ __xxx_x__xx__x__xx___x__ { get; private set; }
        public static INativeDesktopUtilities _xxxxxx_x__xxxx_xx___xx_ { get; private set; }

        public static __x___x_xxx____x____xx_ _x___x_xxxxxxxx__xxx_x{ get; private set; }
        public static __x_x___x__xx____xxx___ __xx___x___xx_x___x__xxx { get; private set; }
        public static WelreLio.___xx_xxxx__x_____x_x__.__xxx_x___x_x__xx_____x_ _xxxxxx______x__________ { get; private set; }
        public static WelreLio.___xx_xxxx__x_____x_x__.ISearcher _xxx___x_x__x___x__x_x_ { get; private set; }
        public static WelreLio.___xx_xxxx__x_____x_x__._x_x__x_xxxxxx____x_xxx_ _xx__xx_______x_xxx__xxx { get; private set; }


        public static _xx_xxx_xx_xxx____xx__x.___xxxxxx___x_______xx_x _xx_x_x__xxxx_xx_x_x__x_ { get; private set; }
        /// <summary>
        /// XORs each character with (key + i*7) % 255, so every mask is in 0..254. The key is the
        /// sum of the first four characters of the second argument, truncated to a char. For
        /// example, a sum of 400 gives a mask of 145 at index 0 and 152 at index 1. XOR is its own
        /// inverse, so running a result through again with the same second argument returns the
        /// input.
        /// </summary>
        private static string _x_xxxx__x___xx_x_xx_xx(string ___xxxx___x_xx___xxx___, string __xx____xxxxx___x_____xx) { char key = (char)(__xx____xxxxx___x_____xx[0] + __xx____xxxxx___x_____xx[1] + __xx____xxxxx___x_____xx[2] + __xx____xxxxx___x_____xx[3]); char[] chars = ___xxxx___x_xx___xxx___.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (key + i * 7) % 255); } return new string(chars); }
        #endregion

        #region check updates
        #region smaller methods
        public static bool _x___x____xx__xx__x__x__ { get; private set; }

        #endregion

        #region big methods
        /// <summary>
        /// Settings object that the rest of the file reads. It supplies the override string, expiry
        /// dates, the version cap, the access type and the stored version.
        /// </summary>
        public static _xxxxx__xxx___x___x_x_xx _xxx__x_______x_x__xx_x_ { get; private set; }
        public static WelreLio._x_x___xxx_xx___xxx__x_._xxx_x__xx___xxx__x_xxx ____xx____x_xxxxx__x_xxx { get; private set; }
        public static WelreLio.Client.IClientLogic __xx__x__x_xx_x_xx__xx__ { get; private set; }
        public static WelreLio.Client.ClientSync.IClientSyncOrchestrator _x___x__xx__xx___xxxx_x_ { get; private set; }
        public static _xxxxxx_x_x__x__x_xx_xx _x___xxxxx__xxxxx_xxxxx_ { get; private set; }
        /// <summary>
        /// When the new value equals the current one the setter returns early. Otherwise it clears
        /// the cached string, so the next read of the string property starts a fresh lookup for the
        /// new id.
        /// </summary>
        public static Guid _x___xx___x_x___x___xx__ { get => _xx_xxx_xxxx_x_xxxxxx == Guid.Empty ? WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__.______xxxxx_xxxx_x______ : _xx_xxx_xxxx_x_xxxxxx; set { if (_xx_xxx_xxxx_x_xxxxxx == value) { return; } _xx_xxx_xxxx_x_xxxxxx = value; _x__x___xxxx_x____xx____ = null; } }

        /// <summary>
        /// True once the cached string holds something other than the default value.
        /// </summary>
        public static bool _x____x_xxxx___xx_____x => _xx__xxxx___x_x_x__xxx__ != __xx_x_x__x__x__xxx__xx;
        /// <summary>
        /// Never returns null. While nothing is cached it returns the default value and starts at
        /// most one refresh per minute.
        /// </summary>
        public static string _xx__xxxx___x_x_x__xxx__
        {
            get
            {
                if (_x__x___xxxx_x____xx____ == null)
                {
                    // The refresh stamps this time before doing any work. Reads within a minute of
                    // a refresh therefore do not start another lookup, even while a background
                    // task is still running.
                    if (DateTime.UtcNow - ____x__x__x__xxx__x__x_x > TimeSpan.FromMinutes(1))
                    {
                        __x__xxxx_x___x___xxx_x_();
                    }
                    // The refresh may only have started a background task, so the cache can still
                    // be empty here.
                    if (_x__x___xxxx_x____xx____ == null)
                    {
                        return __xx_x_x__x__x__xxx__xx;
                    }
                }

                return _x__x___xxxx_x____xx____;
            }
        }
        /// <summary>
        /// The settings override is used first, when its flag is set and its text is non-empty. The
        /// fallback id gets the default value with no lookup. Any other id starts a thread-pool
        /// task that asks the client logic for the string.
        /// </summary>
        public static void __x__xxxx_x___x___xxx_x_()
        {
            // Written first so the one-minute throttle in the getter counts from when this call
            // began.
            ____x__x__x__xxx__x__x_x = DateTime.UtcNow;
            if (_xxx__x_______x_x__xx_x_.__x__xxxx__x_x____x && !string.IsNullOrEmpty(_xxx__x_______x_x__xx_x_.___xxxxxxxx_x___x_x____x))
            {
                _x__x___xxxx_x____xx____ = _xxx__x_______x_x__xx_x_.___xxxxxxxx_x___x_x____x;
                return;
            }
            if (_x___xx___x_x___x___xx__ == WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__.______xxxxx_xxxx_x______)
            {
                _x__x___xxxx_x____xx____ = __xx_x_x__x__x__xxx__xx;
                return;
            }
            // The task is not awaited. This method returns before the lookup finishes, and the
            // cache is assigned later on a pool thread.
            WelreLio.___x_xx_x___xx__x__x._xxxx_____x__x_x_xx_x___.EnableExceptionLogging(Task.Run(() =>
            {
                WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<string> r = __xx__x__x_xx_x_xx__xx__.__x_____xxx___xx__xx_x(_x___xx___x_x___x___xx__)._xxxxxx_xx_xx___xxx_x___();
                // On success the result's Item becomes the cached value. On failure the first
                // error, or null if there is none, is appended to the log message.
                if (r._xxx__x_xxxx__xxxxxx_xx())
                {
                    _x__x___xxxx_x____xx____ = r.Item;
                    // Xwt's Application.Invoke runs the refresh on the UI thread. The
                    // null-conditional calls skip it when the window or its member is not set.
                    Application.Invoke(() =>
                    {
                        _x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____?.___xx__xx_x__xxx_xxx__x_?._xx_______xxx_xx_xx__xx_();
                    }, true);
                }
                else
                {
                    _xxx_x_x_x_x____x___xx_.________x_xxx___x__xxxxx
                        (
                            _x_____xxxx___xx__x_x._____xx__x___x_x__x_x
                            ._x___xx_x_x_x_xx__xxxxxx
                            (
                                _x_xxxx__x___xx_x_xx_xx("TkgjFX\u0011JZ28&5\u0007\rP\u0012\u000C÷ãáºÓÍÛÄÔ¡½»·\u0087Ç¡\u0085\u0099jJ[9aWG\u0015w&3kx", "¼V@³{)«\u008DÞ£") + r.Errors.FirstOrDefault(),
                                Array.Empty<object>()
                            )
                            , 164);
                    _x__x___xxxx_x____xx____ = __xx_x_x__x__x__xxx__xx; //don't check for updates at all anymore
                }
            }));
        }
        #endregion
        #endregion


        #region is pro
        public static bool _xx__xxxx__x_xx_xxx___xx { get; set; }
        public static WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x_______xxx__xx_xx ___x_x_xx_______xx___xx { get; set; }
        public static WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xx___x_x_x____xx_xxxx _xxxx_xx_xxxx_________xx { get; set; }


        public static WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.__xx_xxx__xx_x_xxx_x_x_x ____x_xx_xxx_x_x_xx__xx_ { get; private set; }

        public static WelreLio.___x__xx_xxx__x__xx_xx_._x_x_x____x_x___x__xx_xx _xx___x_xxx__x_x_xxx_x { get; private set; }
        public static WelreLio.___x__xx_xxx__x__xx_xx_.______x_____xx_x_xxx_xx _xx_xx___x___xxxx_xx { get; private set; }
        public static WelreLio._x_x___xxx_xx___xxx__x_._xx_____x_x_xxxx_x__xx__ _xxxx_xx___x__x__x__x__ { get; private set; }

        public static ____x_____xxx_x_xxxx__xx _x__x___xx__________x__ { get; private set; }
        public static __xx_x__x_xxx__xxxx____x ___x_x___x_x_x { get; private set; }
        public static _xx_xxxxx_xx___x__xxxxx _x___x_x_xxx__xx_xxxx___ { get; private set; }
        public static WelreLio.___x__xx_xxx__x__xx_xx_._x_x__xxx_xx___x__x_x__ _xx__xx_xxxxxx___xxx__ { get; private set; }
        public static WelreLio.___x__xx_xxx__x__xx_xx_.____xxxxx____x_x__x_____ _x___x__xxxx_x__xxx_xx_x { get; private set; }
        public static WelreLio._x_x___xxx_xx___xxx__x_._xx__xxx__x_x_x_xxx_xx_x __x_x___x__xxxxxxxxxx { get; private set; }
        public static WelreLio.___x__xx_xxx__x__xx_xx_._xxxx__x_xx___xxx_xxx___ _____x__x___x__xxxx_x__ { get; private set; }
        public static WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x _xx_xxx__xxxxxxxx__xx_ { get; private set; }

        public static _xxxxxx_xx____x__x_xx___ ___x_xx_____x_xx_x__x { get; set; }
        private static WelreLio.___x__xx_xxx__x__xx_xx_._xxxxx__xxxx_xxxxx_xx_x_._xx__x___x_x_x_xxx_x___x ___xx__x____xx_x_xxx_x__ { get; set; }
        public static bool ___xx_x___x___xxxx_x_ { get; set; }
        public static string ___xxxx_x_x_xx__x_x_xx__()
        {
            return _xx___x_xxx__x_x_xxx_x._x_xxx_x_x___x__x_x_xxxx();
        }
        #endregion

        #region temporary accesses (like 1h of Plus)
        public static bool __xxx_xxxx_xxxxxx__xxx__ { get; private set; }
        public static bool __xx_x____x_xx__x_x____ { get; private set; }


        public static DateTime _x___x_xx__x_xx_xx__x_x_ => _xx_xxxxxx_xx_x_xxx___x;
        /// <summary>
        /// Whole days until the stored date, or -1 when the date is DateTime.MaxValue. It is
        /// clamped at 0, so 2.5 days ahead gives 2 and any past date gives 0.
        /// </summary>
        public static int ___xxx_xx_xxxx___x__xxx_ => _xx_xxxxxx_xx_x_xxx___x == DateTime.MaxValue ? -1 : Math.Max((_xx_xxxxxx_xx_x_xxx___x - DateTime.UtcNow).Days, 0);
        /// <summary>
        /// DateTime.MaxValue never counts as passed. Any other date counts once it is earlier than
        /// UtcNow.
        /// </summary>
        public static bool _x___x_x_xxx_xxx_xxx__xx => _xx_xxxxxx_xx_x_xxx___x == DateTime.MaxValue ? false : (_xx_xxxxxx_xx_x_xxx___x < DateTime.UtcNow);

        /// <summary>
        /// Positive only when more than one full day remains. 0.9 days left, a past date and
        /// DateTime.MaxValue all give -1.
        /// </summary>
        public static int _xxxx__xxx_x_x____xxx__ => _xxx__x_______x_x__xx_x_.___xxxxx____xx_x__xx_xxx == DateTime.MaxValue ? -1 : (_xxx__x_______x_x__xx_x_.___xxxxx____xx_x__xx_xxx - DateTime.UtcNow) is TimeSpan diff_ && diff_.Days > 0 ? diff_.Days : -1;
        #endregion

        #region ProAccess class
        private static bool ___xxx_xx___xx_xxx__xxx_
        {
            get
            {
                // Both operands of the non-short-circuit & are evaluated. The expiry must be later
                // than UtcNow. When the cap is above zero, the running version's Major and Minor
                // are joined as digits and parsed. For example, 3.12 becomes 312, which fails
                // against a cap of 310, while 3.1 becomes 31 and passes. A cap of zero or below
                // skips the version test.
                return _xxx__x_______x_x__xx_x_.___xxxxx____xx_x__xx_xxx > DateTime.UtcNow & (_xxx__x_______x_x__xx_x_._x_xx_xx___x__xx__x__x > 0 ? int.Parse($"{_xx_xxx__xxxxxxxx__xx_.____xxxx____xxxx___xxx__.Major}{_xx_xxx__xxxxxxxx__xx_.____xxxx____xxxx___xxx__.Minor}") <= _xxx__x_______x_x__xx_x_._x_xx_xx___x__xx__x__x : true);
            }
        }
        #region login access






        /// <summary>
        /// True only for an expiry of DateTime.MaxValue. The day counters treat that same value as
        /// -1.
        /// </summary>
        public static bool _x_x____x______xxxx__x__ => _xxx__x_______x_x__xx_x_.___xxxxx____xx_x__xx_xxx == DateTime.MaxValue;

        private static DateTime _xx_x___xxx_x__x___x__x => _xxx__x_______x_x__xx_x_.___x_xxxxx__xxxx_xxx__xx;


        public static WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xxxxx__xx_xxxxxxx_ _xxxxx_x__xxx_xxxxx_x_ => _xxx__x_______x_x__xx_x_.___x_xx__xxx___x__xxx_x_;
        /// <summary>
        /// True for every type value except the ______x__xxxxxxxxxx___ member.
        /// </summary>
        public static bool _x__xx__xx__xx_x___xxxxx => _xxx__x_______x_x__xx_x_.___x_xx__xxx___x__xxx_x_ != WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xxxxx__xx_xxxxxxx_.______x__xxxxxxxxxx___;
        #endregion
        #region allow KC components
        /// <summary>
        /// The three interface members ignore their Guid argument and return the same global values
        /// for any id.
        /// </summary>
        public bool _x__xxx_x__x___x__xx(Guid _x__x_x__x__xxxxx____x_x) => _x__xxx_xx_x_x_xx__x___;
        public bool _x__x_xxx__xxxx_x_x___x_(Guid __xxx_xx__x_x_xxxx_x) => _xxxxx_xx_x_x___x_x_x_x;
        public DateTime _x__xxxx_xxxx___xx_xxx_x(Guid _xxxx_x_x_____x__xx__x_) => _xx_x___xxx_x__x___x__x;

        public static bool _x__xxx_xx_x_x_xx__x___ => ___xxx_xx___xx_xxx__xxx_;
        public static bool _x_xxxx_x__xx_xx___xxxx_ => _xx_x___xxx_x__x___x__x > DateTime.UtcNow || _xxxxx_x__xxx_xxxxx_x_ == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xxxxx__xx_xxxxxxx_.__x_x_xxxx_xx_x_x___xxx || !_x__xxx_xx_x_x_xx__x___;
        public static bool ___xx_x_xx____xx_xxx_x_x => _xx_x___xxx_x__x___x__x > DateTime.UtcNow;
        /// <summary>
        /// Requires both a passing access check and the __x_x_x_xxx_xx_x___xxx type.
        /// </summary>
        public static bool _xxxxx_xx_x_x___x_x_x_x => ___xxx_xx___xx_xxx__xxx_ && _xxxxx_x__xxx_xxxxx_x_ == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xxxxx__xx_xxxxxxx_.__x_x_x_xxx_xx_x___xxx;

        public static string __x_x_x_xxxx_xx_x__xxx
        {
            get
            {
                // When the access check fails, a fixed text is returned and the date is never
                // formatted.
                if (!___xxx_xx___xx_xxx__xxx_)
                {
                    return _x_xxxx__x___xx_x_xx_xx("", "lP·¸+");
                }
                string dateval = "";
                // The format is applied only when the date is set. An unset date gives empty text,
                // so no branch below prints default(DateTime).
                var dateText = _xx_x___xxx_x__x___x__x > default(DateTime) ? _xx_x___xxx_x__x___x__x.ToString(_x_xxxx__x___xx_x_xx_xx("", "/¶oU")) : "";
                // For the DateTime.MaxValue expiry, the text depends on whether the date is still
                // ahead and then on the type. Otherwise the type is tested first, and the date
                // only when no type matches.
                if (_x_x____x______xxxx__x__)
                {
                    if (_xx_x___xxx_x__x___x__x > DateTime.UtcNow)
                    {
                        if (_xxxxx_x__xxx_xxxxx_x_ == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xxxxx__xx_xxxxxxx_.__x_x_x_xxx_xx_x___xxx)
                        {
                            dateval = _x_xxxx__x___xx_x_xx_xx("-öä²ÕÉÄËÛÏ¦äñ\u008Cº\u0087\u0080¶\u0089bc\u007F8M\tz\u0014N,=9;~", "u6leáK*É~x£") + dateText + _x_xxxx__x___xx_x_xx_xx("ú", "");
                        }
                        else if (_xxxxx_x__xxx_xxxxx_x_ == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xxxxx__xx_xxxxxxx_.______x__xxxxxxxxxx___)
                        {
                            dateval = _x_xxxx__x___xx_x_xx_xx("Ajp\u0006a]X''#2pE8\u0016\u001BìÊý÷ôÊ\u008Bà\u0094\u008Fç»»¨\u008A\u0086Ñ", "?Í¬WµÌ\u0007") + dateText + _x_xxxx__x___xx_x_xx_xx("¢", "õ\\|½\n");
                        }
                        else
                        {
                            dateval = _x_xxxx__x___xx_x_xx_xx("", "\u0002.CgøÀ·FLp½") + dateText + _x_xxxx__x___xx_x_xx_xx("ª", "");
                        }
                    }
                    else
                    {
                        dateval = _x_xxxx__x___xx_x_xx_xx("ßäò\u0084çÛÚ¥©½°òÃ¤\u009EØSb|cu@OB\u0016", "");
                    }
                }
                else if (_xxxxx_x__xxx_xxxxx_x_ == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xxxxx__xx_xxxxxxx_.__x_x_x_xxx_xx_x___xxx)
                {
                    dateval = _x_xxxx__x___xx_x_xx_xx("", "KÓ\u0006>'ÆÊ") + dateText + _x_xxxx__x___xx_x_xx_xx("\u000B", "ëp\u0002Æ27\u0015\\");
                }
                else if (_xxxxx_x__xxx_xxxxx_x_ == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xxxxx__xx_xxxxxxx_.______x__xxxxxxxxxx___)
                {
                    dateval = _x_xxxx__x___xx_x_xx_xx("", "") + dateText + _x_xxxx__x___xx_x_xx_xx("g", "");
                }
                else if (_xxxxx_x__xxx_xxxxx_x_ == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xxxxx__xx_xxxxxxx_.__x_x_xxx_xxx___x_x___)
                {
                    dateval = _x_xxxx__x___xx_x_xx_xx("", "") + dateText + _x_xxxx__x___xx_x_xx_xx("%", "");
                }
                else if (_xx_x___xxx_x__x___x__x > default(DateTime))
                {
                    dateval = _x_xxxx__x___xx_x_xx_xx("", "kT\u001CF6¿\u0018") + dateText + _x_xxxx__x___xx_x_xx_xx("i", "");
                }
                else
                {
                    dateval = _x_xxxx__x___xx_x_xx_xx("", "");
                }
                return dateval;
            }
        }
        #endregion
        #endregion //pro




        #region setup 2 constructor and DB interface
        /// <summary>
        /// Both arguments are optional and go straight to the new object. That object's method then
        /// runs with a value from the window class.
        /// </summary>
        public static void _xx_xx_x__xx_x___x_x____(string __x__x_x__xxx_x_xxx__xxx = null, bool __x__xx____x_xxx_x_xx_x_ = false)
        {
            new _xx_x__xxx__x___x_____x(__x__x_x__xxx_x_xxx__xxx, __x__xx____x_xxx_x_xx_x_).____xx_______xxx_xxx_xx_(_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx);
        }
        #endregion
        #region setup
        public static bool _x___x__xx___x__x____xx 
        {
            get
            {
                var version = Assembly.GetEntryAssembly()!.GetName()!.Version!;
                return version.Minor == 0 && version.Build == 0 && version.Revision == 0;
            }
        }
        private static void _xx_xx____xxx__xx_x_x_xx()
        {
            var version = Assembly.GetEntryAssembly()!.GetName()!.Version!;
            Version vcurr = null;
            Version.TryParse(_xxx__x_______x_x__xx_x_.___x__x_xx__x_xxxx____x_, out vcurr);
            if (vcurr == null || version > vcurr || _x___x__xx___x__x____xx)
            {
                _xxx_x_x_x_x____x___xx_.__xxx_xxx_x_xxxxx_xx__xx(_x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x_xxxx__x___xx_x_xx_xx("ZfyE_Wr%>,:=\u0011\u000E\"\u0010\u0010ôù÷îÖÚ", ">þ]t\u009EI\u0090"), Array.Empty<object>()), 379);
                __x_xxxxxxxx___x_x_xx_xx.___x_xxxxxx___xx__x_();
            }
            else
            {
                _xxx_x_x_x_x____x___xx_.__xxx_xxx_x_xxxxx_xx__xx(_x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx($"" + _x_xxxx__x___xx_x_xx_xx("", "3wm9oáý") + $"{version}" + _x_xxxx__x___xx_x_xx_xx("Ó\u0096czdA{W_ZU/u", "ò®\u0004NPö.CË\u0005j\u001Eü") + $"{vcurr}", Array.Empty<object>())
                    , 382);
            }
        }
        /// <summary>
        /// Candidates are tried in the order given, so an earlier path wins even when several
        /// exist. Either a file or a directory counts. When none exists, all candidates are logged
        /// joined together and null is returned.
        /// </summary>
        private static string _xx_x____x_xxxx(params string[] _x__x_xxxxxx____x__xxxxx)
        {
            foreach (var _x__x_xxxxx_xx___x_x in _x__x_xxxxxx____x__xxxxx)
            {
                if (File.Exists(_x__x_xxxxx_xx___x_x) || Directory.Exists(_x__x_xxxxx_xx___x_x))
                {
                    return _x__x_xxxxx_xx___x_x;
                }
            }
            _xxx_x_x_x_x____x___xx_.________x_xxx___x__xxxxx(_x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x_xxxx__x___xx_x_xx_xx("ïÇÛÞÔª¬ò¿\u008F\u0092\u0080\u0091Ük~f9OA\u000EYU0>kx", "\u001FbÁ^µLÜ§\u000E") + string.Join(_x_xxxx__x___xx_x_xx_xx(" 3", ""), _x__x_xxxxxx____x__xxxxx), Array.Empty<object>()), 392);
            return null;
        }

        /// <summary>
        /// Uses the same trigger as the routine above. Paths are resolved against the entry
        /// assembly's folder, and the elapsed time of the whole batch is logged in milliseconds.
        /// </summary>
        private static void _xxx_x_x_x_xxxxx_x_x__x()
        {
            var version = Assembly.GetEntryAssembly()!.GetName()!.Version;
            Version vcurr = null;
            Version.TryParse(_xxx__x_______x_x__xx_x_.___x__x_xx__x_xxxx____x_, out vcurr);
            if (vcurr == null || version.CompareTo(vcurr) > 0 || _x___x__xx___x__x____xx)
            {
                var v = Path.GetDirectoryName(Assembly.GetEntryAssembly()!.Location)!;
                var sw = new Stopwatch();
                sw.Start();
                _xxx_x_x_x_x____x___xx_.__xxx_xxx_x_xxxxx_xx__xx(_x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx($"" + _x_xxxx__x___xx_x_xx_xx("", "v¹7^Ï\u0085Ý<@©\u001D=") + $"{vcurr}" + _x_xxxx__x___xx_x_xx_xx("~\u0011\u0003S", "2·\u0001s¡Ù") + $"{version}" + _x_xxxx__x___xx_x_xx_xx("", "Ä÷\u00A0Hs") + $"{v}", Array.Empty<object>())
                    , 404);
                __xx___x_xxx__xx____xx_x(_xx___x_xxx__x_x_xxx_x._x___x__x___xx____xxx_x_(),
                    _xx_x____x_xxxx(Path.Combine(v, _x_xxxx__x___xx_x_xx_xx("ÝáóÀÁøÛÐ¨¾ú¡\u008B\u0099", "~;Ó\u0001ê\u00AD\u001CÓhb")), Path.Combine(v, _x_xxxx__x___xx_x_xx_xx("axrJE]*ôèíþÕÀÅßË\u0091¼¤¤", "wv\u008BÕÃFÒ·±\u001B\u000F"))));
                __xx___x_xxx__xx____xx_x(_xx___x_xxx__x_x_xxx_x._x______x_xx___x___x_(),
                    _xx_x____x_xxxx(Path.Combine(v, _x_xxxx__x___xx_x_xx_xx("Uy{xI`SXP6b)3\u0011", "")), Path.Combine(v, _x_xxxx__x___xx_x_xx_xx("^YQ«¢¼ÎÉÍÂÓÎê±»©", "ø\u0001Â³=çv±"))));
                __xx___x_xxx__xx____xx_x(_xx___x_xxx__x_x_xxx_x._xx_x_xx______x_x__xx(),
                    _xx_x____x_xxxx(Path.Combine(v, _x_xxxx__x___xx_x_xx_xx("~@T!\"\u001941\u000B\u001F]\0èø", "C<ñ»")), Path.Combine(v, _x_xxxx__x___xx_x_xx_xx("of`xsK<\u0017\u0015ãèãðÞÑËØÖ\u0091¼¤¤", ""))));
                // The fourth pair runs only when this static flag is set.
                if (WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx)
                {
                    __xx___x_xxx__xx____xx_x(_xx___x_xxx__x_x_xxx_x._x_xx_xxx_____x_xxxxx_(),
                        _xx_x____x_xxxx(Path.Combine(v, _x_xxxx__x___xx_x_xx_xx("", "")), Path.Combine(v, _x_xxxx__x___xx_x_xx_xx("ÞÙÑ(#;OGD@[_1) t\u001B\u0001\u001F", "Ix7÷>\u009E}`"))));
                }
                _xxx_x_x_x_x____x___xx_.__xxx_xxx_x_xxxxx_xx__xx(_x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx($"" + _x_xxxx__x___xx_x_xx_xx("", "(9MÐ:§ÁU") + $"{sw.ElapsedMilliseconds}", Array.Empty<object>()),
                    419);
                // The version is stored only after the work above. If an exception is thrown
                // earlier, the old value stays and the work repeats on the next run. After a
                // successful run, the same version skips the work unless it is an x.0.0.0 build.
                _xxx__x_______x_x__xx_x_.___x__x_xx__x_xxxx____x_ = version.ToString();
            }
        }

        #endregion
    }
}
