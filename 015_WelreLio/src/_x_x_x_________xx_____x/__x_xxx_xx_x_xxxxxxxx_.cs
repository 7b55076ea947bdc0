/*
 * Holds the application's process-wide state as static members of a partial class: licence checks,
 * service instances, a cached server-supplied string, and start-up version handling. The cached
 * string is resolved lazily. A property getter calls the refresh method at most once a minute, and
 * the refresh either copies a settings value, falls back to a default, or fetches the value
 * through the client logic on a background task. Licence properties derive their answers from the
 * settings object's expiry dates, licence type and version limit. On start-up, two private
 * routines compare the entry assembly's version with the one stored in settings and, when it is
 * newer, log the change and act on it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xwt;

using static WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___;

namespace WelreLio._x_x_x_________xx_____x;

public partial class __x_xxx_xx_x_xxxxxxxx_ : WelreLio.Core.IAllowProProvider
{
    public const _xxx_x_x__xxxx_xxx____xx _______x_x______x = _xxx_x_x__xxxx_xxx____xx._xx__xx_x_xx_x__x__;

    private static Guid _x___x__xx__x___x_x___x;
    public static Guid __xxxx_x___xxxxx_______
    {
        // Reads through to a shared default Guid while the backing field is still empty, so
        // callers never see Guid.Empty.
        get => _x___x__xx__x___x_x___x == Guid.Empty ? WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x___xx_x_x___x_x____.__xxxx_xx_xx______x___x : _x___x__xx__x___x_x___x;
        set
        {
            if (_x___x__xx__x___x_x___x == value) return;
            _x___x__xx__x___x_x___x = value;
            // Clearing the cached string forces the next read of the cached-string property to
            // resolve it again for the new Guid.
            _xxxxx__x_xx_x__x__xxxx_ = null;
        }
    }

    /// <summary>
    /// Cached result of the refresh method; null means not yet resolved or invalidated by the Guid
    /// setter.
    /// </summary>
    private static string _xxxxx__x_xx_x__x__xxxx_;

    private const int ____x_x___xx____xx_ = 60000;
    /// <summary>
    /// True once the resolved string differs from the fallback value, meaning a real value was
    /// obtained.
    /// </summary>
    public static bool _x______xxx___x____x_x_ =>
        _x_xx_x__x_xx_x____xxx_x != _____x_xx_x____xx___xx__;

    public static string _x_xx_x__x_xx_x____xxx_x
    {
        get
        {
            // Any non-null cache, including the fallback stored after a failed fetch, is returned
            // immediately; only the Guid setter clears it.
            if (_xxxxx__x_xx_x__x__xxxx_ is not null) return _xxxxx__x_xx_x__x__xxxx_;
            // Throttles refreshes to one attempt per minute while the cache is empty, because the
            // timestamp is set at the start of each attempt.
            if (DateTime.UtcNow - _x__xxxx__xxxxxxx__x_xxx > TimeSpan.FromMinutes(1))
                _xx____x_xxx__x___x___();
            // A background fetch may still be running, so this read can return the fallback until
            // that fetch stores its result.
            return _xxxxx__x_xx_x__x__xxxx_ ?? _____x_xx_x____xx___xx__;
        }
    }

    /// <summary>
    /// Resolves the cached string in priority order: a settings-supplied value when its flag is
    /// set, then the fallback when the Guid is the shared default, else an asynchronous fetch keyed
    /// by the Guid.
    /// </summary>
    public static void _xx____x_xxx__x___x___()
    {
        // The timestamp is written before any work so a slow or failing fetch is not restarted by
        // every getter call within the minute.
        _x__xxxx__xxxxxxx__x_xxx = DateTime.UtcNow;
        if (__xx_____x_x_x_x__x___xx._x_x_xx_x_x___x___xx_x && !string.IsNullOrEmpty(
            __xx_____x_x_x_x__x___xx.____xxxx__x_xxxx_____xx_)) {
            _xxxxx__x_xx_x__x__xxxx_ = __xx_____x_x_x_x__x___xx.____xxxx__x_xxxx_____xx_;
            return;
        }

        if (__xxxx_x___xxxxx_______ == WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x___xx_x_x___x_x____.__xxxx_xx_xx______x___x) {
            _xxxxx__x_xx_x__x__xxxx_ = _____x_xx_x____xx___xx__;
            return;
        }

        // The fetch runs on a thread-pool task; the wrapper receives the task so that exceptions
        // thrown inside it are logged rather than lost.
        WelreLio.__x__x_xx_xx_xx___x__x_.__xxxx___xxxx__xx_xxx__.EnableExceptionLogging(
            System.Threading.Tasks.Task.Run(() => {
                WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<string> result =
                    ___x_xxx_x_x_x____x_xx_x.___x_xxx___x_xx__xxxx(__xxxx_x___xxxxx_______).__xxx__x_xx_x_x_xx___xx_();

                // On success the value is cached and a UI refresh is posted through
                // Application.Invoke, because the task is not on the UI thread.
                if (result.__xx_x__x____xx__x_x__xx()) {
                    _xxxxx__x_xx_x__x__xxxx_ = result.Item;
                    Application.Invoke(() => { __x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x?.
                        _x___xxxxx_xx_x__x_xxxx?._x_x__x__xxxx_x__xxx(); }, true);
                    return;
                }

                // On failure the first reported error is logged and the fallback is cached, which
                // stops further fetches until the Guid changes.
                ____xx_xx_x__x__x_x__x.__xxx_x_xx__xxxxxx_(
                    ___xx_xx_xx__x_xxxxxx_x_(__x_xxxxx__x_xxx_____x_(";\n\u0004\u000Báù²ëÅÓÛÇÒ¦®ñ½\u00AD\u0094\u0082\u0086ÛqoejvC[]U%i\u001F';\u000B-:ZÀøæ¶ÖÁÒ\u0088\u0099",
                        "") + result.Errors.FirstOrDefault()));
                _xxxxx__x_xx_x__x__xxxx_ = _____x_xx_x____xx___xx__;
            }));
    }

    /// <summary>
    /// Obfuscate the given string with the key
    /// </summary>
    /// <param name="text">The string to obfuscate</param>
    /// <param name="key">Key used to deobfuscate the string</param>
    private static string __x_xxxxx__x_xxx_____x_(string text, string key)
    {
        // The seed is the sum of the first four key characters, so the key must have at least four
        // characters.
        var seed =
            (char)(key[0] + key[1] + key[2] +
                key[3]);

        // Each character is XORed with (seed + index*7) % 255, since % binds tighter than ^;
        // applying it twice with the same key restores the text. Example: key "ABCD" gives seed
        // 266, so index 0 uses 266 % 255 = 11 and index 1 uses 273 % 255 = 18.
        return new string(text.ToCharArray().Select((x, y) => (char)(x ^ (seed + y * 7) % 255)).ToArray());
    }

    public static bool _xx_xx_x_x___xxx____x { get; set; }

    public static bool _xx_x_x_x_xxx_____x___x_ { get; private set; }
    public static DateTime __x__x_x_xxx____x__x_xxx => ______xx__xx____xxx_xxx_;

    /// <summary>
    /// Returns -1 for a date of DateTime.MaxValue; otherwise whole days left, clamped to 0 once
    /// past. Example: 3.5 days ahead gives 3.
    /// </summary>
    public static int _x___x____xx__xxxx_x__x =>
        ______xx__xx____xxx_xxx_ == DateTime.MaxValue ? -1 : Math.Max((______xx__xx____xxx_xxx_ - DateTime.UtcNow).Days, 0);

    public static bool _xxx_xxxxx_xxxxx_x___x__ =>
        ______xx__xx____xxx_xxx_ < DateTime.UtcNow;

    /// <summary>
    /// Returns -1 both for DateTime.MaxValue and when no full day remains, so callers cannot tell
    /// those cases apart from the value alone.
    /// </summary>
    public static int _x___x_x_xx_x_x__x_____ =>
        __xx_____x_x_x_x__x___xx._____xxxxxxxx_xx__xxx___ == DateTime.MaxValue ?
            -1 :
            __xx_____x_x_x_x__x___xx._____xxxxxxxx_xx__xxx___.Subtract(DateTime.UtcNow).Days is var d && d > 0 ? d : -1;

    /// <summary>
    /// Licensed only when the settings expiry is in the future and the running version is within
    /// the allowed limit.
    /// </summary>
    private static bool ____x_xxx_x_x_xxx_xx___x
    {
        get
        {
            // A limit of zero or less disables the version check. Otherwise Major and Minor are
            // concatenated as digits and parsed, e.g. version 2.13 becomes 213, which must not
            // exceed the limit.
            var versionAllowed = __xx_____x_x_x_x__x___xx.__x_xxx_xx____xx__xx_ <= 0 ||
                int.Parse($"{___x_x__x__xx_xxx_xxx__x._x____x_xxxx_xxx_xxx_xx_.Major}{___x_x__x__xx_xxx_xxx__x._x____x_xxxx_xxx_xxx_xx_.Minor}") <=
                __xx_____x_x_x_x__x___xx.__x_xxx_xx____xx__xx_;
            // The non-short-circuit & evaluates both operands, but the result equals a logical
            // and.
            return __xx_____x_x_x_x__x___xx._____xxxxxxxx_xx__xxx___ > DateTime.UtcNow & versionAllowed;
        }
    }

    /// <summary>
    /// True when the expiry is DateTime.MaxValue, the value used here for an expiry that never
    /// arrives.
    /// </summary>
    public static bool _______x__x__xx_xxxx___ =>
        __xx_____x_x_x_x__x___xx._____xxxxxxxx_xx__xxx___ == DateTime.MaxValue;

    private static DateTime __x_x_x_xxxx_x_xxx____ => __xx_____x_x_x_x__x___xx._____x_x_x__x____xx_xx__;

    public static WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____xxxx_xxx__xx_______ _xx__x_xx__x__xxx__xxxx_ =>
        __xx_____x_x_x_x__x___xx._xxxx_x____x_x_x_x___xxx;

    /// <summary>
    /// True for every licence type except Viewer.
    /// </summary>
    public static bool _xx____x_xx__xx_x_x__x =>
        __xx_____x_x_x_x__x___xx._xxxx_x____x_x_x_x___xxx != WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____xxxx_xxx__xx_______.Viewer;

    public static _x____x_x__xx__xxxx___x _xxx_xxxx_xx__xxxxxx_x__ { get; private set; }

    public static INativeDesktopUtilities NativeUtilities { get; private set; }

    public static _xxx___xx_xx_xx_x__xx__x __xx__x_x_xx_x_x_____x { get; private set; }

    public static ___xxxx__x____x_xxxx_xx _xxx___xxxxx______xx { get; private set; }

    public static WelreLio.____x_x____xx_xxxxxxx_._x______xxx__xxxxxxx__ ____x__x_x__xx___x { get; private set; }
    public static WelreLio.Search.ISearcher __xxxx_x___xxx_x___x___x { get; private set; }
    public static WelreLio.____x_x____xx_xxxxxxx_._x____x___xxxx____xxxxx _xx_x_x_xxxxxxxx______xx { get; private set; }
    public static WelreLio._x_x_x_________xx_____x.___xxx__x___xx_xxx__xxxx._xx_xx___xxx__xxx_x_ __xxxxx__x___xx_xxx_x_x_ { get; private set; }
    public static bool _x__x_xx_x_xx___x_x_x_x { get; private set; }
    public static _x_xx__x__xxx__x___xx_x __xx_____x_x_x_x__x___xx { get; private set; }
    public static WelreLio._xx__xx__x_x_x___x__xxx_.____xxx_x_x_xx__x______ _xxx____x_xx___xx_x_x___ { get; private set; }
    public static WelreLio.Client.IClientLogic ___x_xxx_x_x_x____x_xx_x { get; private set; }
    public static WelreLio.Client.ClientSync.IClientSyncOrchestrator _______x_xx__xxx___xxx_ { get; private set; }
    public static _xx_x_x__x_x_x_x_x_xxx_ _xxxxxxx_x___xx__x__xxxx { get; private set; }

    /// <summary>
    /// These interface members ignore their Guid argument and return the same process-wide values
    /// for any Guid.
    /// </summary>
    public bool __xxx_xx__x_x_x_x__x_x_x(Guid ____xxxxxx__x____x_xx_) => __x_x________xxx_xx_x_x_;
    public bool _xx__xx_____x__x__x_xxx_(Guid _xx_x_xx_xx_xxxxx____xxx) => ____x_xx_x_______xxxx;
    public DateTime __x_______x_xx_xxx_xx_x(Guid __xxxxx_xxxx___x_x___x_x) => __x_x_x_xxxx_x_xxx____;

    public static bool __x_x________xxx_xx_x_x_ => ____x_xxx_x_x_xxx_xx___x;
    /// <summary>
    /// True while the second settings date is in the future, for a Lifetime licence, or whenever
    /// the licence check fails.
    /// </summary>
    public static bool _x___x_x__xx_x__x_xxxxx_ =>
        __x_x_x_xxxx_x_xxx____ > DateTime.UtcNow || __xx_____x_x_x_x__x___xx._xxxx_x____x_x_x_x___xxx == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____xxxx_xxx__xx_______.Lifetime ||
        !__x_x________xxx_xx_x_x_;
    public static bool ____x_x____x_x___xxx_x_ => __x_x_x_xxxx_x_xxx____ > DateTime.UtcNow;
    /// <summary>
    /// Requires both a passing licence check and the Team licence type.
    /// </summary>
    public static bool ____x_xx_x_______xxxx => ____x_xxx_x_x_xxx_xx___x && _xx__x_xx__x__xxx__xxxx_ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____xxxx_xxx__xx_______.Team;
    /// <summary>
    /// Builds a status line from the licence state. Failing the licence check yields one fixed
    /// text. Otherwise the text is chosen by whether the expiry is DateTime.MaxValue, by the second
    /// date, and by the licence type, with the formatted date placed between a prefix and a suffix.
    /// </summary>
    public static string _xx_xx_____x__xxxx__xxx_
    {
        get
        {
            if (!____x_xxx_x_x_xxx_xx___x)
                return __x_xxxxx__x_xxx_____x_("¬\u0083\u009De'KquWC^V", "ÙM\u008D6Ý-@JvyA¯\u0096\u0084/1");

            // DateTime.MinValue means no date is recorded, so the date part is left empty instead
            // of formatting MinValue.
            var expiryText = __x_x_x_xxxx_x_xxx____ > DateTime.MinValue ? __x_x_x_xxxx_x_xxx____.ToString(__x_xxxxx__x_xxx_____x_("ª£¸Ü`'2`Y^W", "x(xÎòÖ")) : "";
            var status = "";
            if (_______x__x__xx_xxxx___) {
                // For an expiry of DateTime.MaxValue, the wording depends on whether the second
                // date is still ahead.
                if (__x_x_x_xxxx_x_xxx____ > DateTime.UtcNow) {
                    status = _xx__x_xx__x__xxx__xxxx_ switch {
                        WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____xxxx_xxx__xx_______.Team => __x_xxxxx__x_xxx_____x_(
                            "\u0017<:|/\u0003\u0012\u001D\u0011õèº»öÌÑÚü·\u00ADº´ÁºÀ¡ÝpbgsM\u0008", "Ëë;TU9mË\u0016XÍ") +
                            expiryText + __x_xxxxx__x_xxx_____x_("\u009E", "³\u0085ø~§û¼¼¼~s\u0099y"),
                        WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____xxxx_xxx__xx_______.Viewer => __x_xxxxx__x_xxx_____x_(
                            "", "=\u000C]\u008B\u00A0\u008B¥") + expiryText +
                            __x_xxxxx__x_xxx_____x_("O", ""),
                        _ => __x_xxxxx__x_xxx_____x_("", "") +
                            expiryText + __x_xxxxx__x_xxx_____x_("³", "[\u000F©\u0089¯ÞÓh}<&¾t"),
                    };
                }
                else status = __x_xxxxx__x_xxx_____x_("", "JL'¬\u001A¶");
            }
            else
            {
                // For a dated licence, the type picks the wording; an unmatched type gets
                // date-based text only when the second date is set, else the last arm applies.
                status = _xx__x_xx__x__xxx__xxxx_ switch {
                    WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____xxxx_xxx__xx_______.Team => __x_xxxxx__x_xxx_____x_(
                        "ÛóüÉéÀØ©©î\u0087¹\u0082\u008EÞ¯rnzp<VDEQSf", "") + expiryText +
                        __x_xxxxx__x_xxx_____x_("Ü", "t\u008E Ï6"),
                    WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____xxxx_xxx__xx_______.Viewer => __x_xxxxx__x_xxx_____x_(
                        "PnstbUO\\Rc\u001849;K\"\u001A\u0017û©åùêÌÀ\u0093", "\u0014\u0084a\n") +
                        expiryText + __x_xxxxx__x_xxx_____x_("l", "\u0084c°©úÒz/Ù¡\u0082@"),
                    WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____xxxx_xxx__xx_______.Trial => __x_xxxxx__x_xxx_____x_(
                        "©sg/ZtGN\\J%g/;8C9\u0014\n\tïîñè\u0082Ýß\u0097", "â£R!\u009AL·Dyß\u0090%én") +
                        expiryText + __x_xxxxx__x_xxx_____x_("Ø", ""),
                    _ when __x_x_x_xxxx_x_xxx____ > default(DateTime) => __x_xxxxx__x_xxx_____x_("Ôùý¹ôÕÇÔÐã¿¿¬¶\u008AÍ",
                        "") + expiryText + __x_xxxxx__x_xxx_____x_("\u008D", "èKûs3ù¹\u009Fð¥\u0090¿"),
                    _ => __x_xxxxx__x_xxx_____x_("", ""),
                };
            }

            return status;
        }
    }

    /// <summary>
    /// Both parameters are optional and are passed unchanged to the new object, which is then given
    /// the current instance.
    /// </summary>
    public static void __x_____xxx____x_xx__x(string __xx_xxxxxxxxxxx_xx__x__ = null, bool _x__x_xx_xxx__xx_xxxxx__ = false)
    {
        new _xxxxxxx_x____xxxx_xx(__xx_xxxxxxxxxxx_xx__x__, _x__x_xx_xxx__xx_xxxxx__)
            .___xx_x_xxx_xx_x___x_xxx(__x_xx__xxxx_x___xxxx__.Current);
    }

    public static bool _x__xx_x___x___x____xxx_
    {
        get
        {
            var version = Assembly.GetEntryAssembly().GetName().Version;
            return version.Minor == 0 &&
                version.Build is 0 or 100 &&
                version.Revision == 0;
        }
    }

    private static void ____x_xxx_xx_xx_xxx__xxx()
    {
        var currentVersion = Assembly.GetEntryAssembly().GetName().Version;
        // TryParse leaves installedVersion null when the stored text is missing or malformed,
        // which the next check treats like a first run.
        Version.TryParse(__xx_____x_x_x_x__x___xx._xx_x__xxx_x_xxx___xxx__, out var installedVersion);

        // A first run, a newer build, or a matching version pattern takes the upgrade branch; any
        // other case only logs both versions.
        if (installedVersion == null || currentVersion > installedVersion || _x__xx_x___x___x____xxx_)
        {
            ____xx_xx_x__x__x_x__x.__xx_xx_x___xxxxxx____x(___xx_xx_xx__x_xxxxxx_x_(__x_xxxxx__x_xxx_____x_("", "\u0007ÐÇ¯ùºû\u0019º´")));
            __xxx___x_x_xxxxxxx_x_x_._x___xxxx___xxxxx_xx__();
            return;
        }

        ____xx_xx_x__x__x_x__x.__xx_xx_x___xxxxxx____x(___xx_xx_xx__x_xxxxxx_x_(
            __x_xxxxx__x_xxx_____x_("HI@@G[!l\u0006*\u0005\t\u001B\u00136áòðöÁÕÊæÔ¬¸¥»ª\u0092\u009EÚÛ`\u007FcNzT^]T,t", "") +
            $"{currentVersion}" + __x_xxxxx__x_xxx_____x_("¸óÇÞÀí§»£¾±\u008BÑ", "\\½x\u0006zÓ\u0091oH¤x") +
            $"{installedVersion}"));
    }

    /// <summary>
    /// Helper function that returns the first path that exists as a file or a directory
    /// </summary>
    private static string _x__xx______x___xxxxx__x(params string[] paths)
    {
        // Candidates are checked in argument order, so earlier paths take precedence; a file and a
        // directory count equally.
        foreach (var path in paths) {
            if (File.Exists(path) || Directory.Exists(path)) {
                return path;
            }
        }

        // When nothing exists, or no paths were given, the candidates are logged as one joined
        // list and null is returned.
        ____xx_xx_x__x__x_x__x.__xxx_x_xx__xxxxxx_(___xx_xx_xx__x_xxxxxx_x_(__x_xxxxx__x_xxx_____x_("QIY\\R,.p11\u0010\u0002\u0017Zîýû¶òÂ\u008BÞÐ³³ôõ",
            "gswÌZ\u00916O(Á.") + string.Join(__x_xxxxx__x_xxx_____x_("®©", "Ô!áª<ù£?Ys"), paths)));
        return null;
    }

    public static bool _x___x___xxxxxxx_x____x_ { get; set; }
    public static bool __x_x__x__xxxx_xx_____xx { get; private set; }
    /// <summary>
    /// Delegates to the data-folder object, which is null until its private setter has run.
    /// </summary>
    public static string GetDataFolder() => _xxx_x___x_x__x_x_xxxx._xx______x_x_x_xxx_x__x();

    public static WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.____x_xx__x__x_xx_xx_x_ ____x_xxxxx____xx_x__x__ { get; set; }
    public static WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__x_x_xxx_______xxxx_ _x__x__x_xx_xxxx_xxx__x { get; set; }
    public static WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.___x_____x_xx__xx___x__x __x_xx____xx_xx_____x__x { get; private set; }
    public static WelreLio.__x__x_xx____x______x_x_._x__xxxxxxx___x___x _xxx_x___x_x__x_x_xxxx { get; private set; }
    public static WelreLio.__x__x_xx____x______x_x_._xx_____xx_xxxxx___x _xxx___x_x_xx___x____xx { get; private set; }
    public static WelreLio.Client.NotificationManager __xxx__x__xxxxx_x__xx__x { get; private set; }
    public static __x_x__xx____x__xx__xx__ __x_x_x________x___ { get; private set; }
    public static __xxx__xxxxx_xx_x_x_xx_ _x_x__xx_xx_x_____x { get; private set; }
    public static _x____xxx___x__x_x_x_ _____x_x_x__xxx__x_xx_ { get; private set; }
    public static WelreLio.__x__x_xx____x______x_x_._xx_x_x__x__x_____x__ __x___x_x____x_x_x__ { get; private set; }
    public static WelreLio.__x__x_xx____x______x_x_._xxx_x____xxxxxxxx_x__x_ _xx___x__x_x__x_x_x_x_ { get; private set; }
    public static WelreLio._xx__xx__x_x_x___x__xxx_._x_x__xx_xx_______x__x__ ___x__xxxxxx_xx___x_____ { get; private set; }
    public static WelreLio.__x__x_xx____x______x_x_.____xxx_x_x_xxx_x_______ _x_x_x_xx___x_xxx__xx_x_ { get; private set; }
    public static WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x ___x_x__x__xx_xxx_xxx__x { get; private set; }
    public static __xx___x_x__x_x_xx__xx__ _x_xx____x_x_xx_x______x { get; set; }

    private static WelreLio.__x__x_xx____x______x_x_._xxx_______x_x____xx_._x_xx___xx___xx__xxx_xx_ __xx__xxx____x_xx_xxx_ { get; set; }

    /// <summary>
    /// Runs once per version change. For each data location it passes the target path and the first
    /// existing candidate under the application directory to the same helper, adding a fourth pair
    /// on macOS, then stores the current version.
    /// </summary>
    private static void _xx__x_xx_xxx__xx_xx__()
    {
        var currentVersion = Assembly.GetEntryAssembly().GetName().Version;
        Version.TryParse(__xx_____x_x_x_x__x___xx._xx_x__xxx_x_xxx___xxx__, out var installedVersion);

        if (installedVersion == null || currentVersion.CompareTo(installedVersion) > 0 || _x__xx_x___x___x____xxx_)
        {
            // Candidate paths are resolved relative to the folder holding the entry assembly.
            var appDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            // The stopwatch times only the upgrade branch; its elapsed milliseconds are logged at
            // the end.
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            ____xx_xx_x__x__x_x__x.__xx_xx_x___xxxxxx____x(___xx_xx_xx__x_xxxxxx_x_(
                __x_xxxxx__x_xxx_____x_("áË¦¨¤¾°\u0082Ì\u0091\u008Flm|rz\u0005NZT :6v;\r\u0007\u0017\n\u00A0áüúñ\u0083", "") + $"{installedVersion}" +
        __x_xxxxx__x_xxx_____x_("C\u001E\u001EX", "") + $"{currentVersion}" + __x_xxxxx__x_xxx_____x_("", "") + appDirectory));

            // The second argument is null when neither candidate exists; the helper receives it
            // unchanged.
            _x__x__x___xxx_xx__x_(_xxx_x___x_x__x_x_xxxx.__x___xx_xxx__x__x_x_x_(), _x__xx______x___xxxxx__x(
                Path.Combine(appDirectory, __x_xxxxx__x_xxx_____x_("", "\u000EN\u009Fé4")),
                Path.Combine(appDirectory, __x_xxxxx__x_xxx_____x_("ðËÃÝÔ-Zdx}NePU/;a,4\u0014", ""))));

            _x__x__x___xxx_xx__x_(_xxx_x___x_x__x_x_xxxx.__xxx_x__x_x___x_xx_(), _x__xx______x___xxxxx__x(
                Path.Combine(appDirectory, __x_xxxxx__x_xxx_____x_("", "")),
                Path.Combine(appDirectory, __x_xxxxx__x_xxx_____x_("", "á\u00022õîC¡"))));

            _x__x__x___xxx_xx__x_(_xxx_x___x_x__x_x_xxxx._x___xx_xx_xxx__x__x__(), _x__xx______x___xxxxx__x(
                Path.Combine(appDirectory, __x_xxxxx__x_xxx_____x_("", "")),
                Path.Combine(appDirectory, __x_xxxxx__x_xxx_____x_("ñÈÂÚÕ,]tt|I@Qy0(99p\u001F\u0005\u0003", "¿Î\u001A7!"))));

            // This extra location is handled only on macOS.
            if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS)
            {
                _x__x__x___xxx_xx__x_(_xxx_x___x_x__x_x_xxxx._xx_xx__x__xx_x_xx_xxx_x(), _x__xx______x___xxxxx__x(
                    Path.Combine(appDirectory, __x_xxxxx__x_xxx_____x_("×ïüèóÇÙÑÈì³¹§", "Å)ºÙ\u0092Ñ{G/")),
                    Path.Combine(appDirectory, __x_xxxxx__x_xxx_____x_("LG_YPªØö÷ÑÄÎÂØ·å¨°\u0090", "Åj¶{ü\u009CyR[ç"))));
            }

            ____xx_xx_x__x__x_x__x.__xx_xx_x___xxxxxx____x(___xx_xx_xx__x_xxxxxx_x_(
                __x_xxxxx__x_xxx_____x_("\u009F¡¼¾\u0092\u0084\u009A\u009C#hdv{JHP\u001B  >6,\u001CL\u0015\u0013ííü¶þËÆÂÕ¥³«±ü\u008A\u0084Ñ", "") + $"{stopwatch.ElapsedMilliseconds}"));
            // The new version is stored only after all helper calls return, so if one throws, the
            // next start repeats the branch.
            __xx_____x_x_x_x__x___xx._xx_x__xxx_x_xxx___xxx__ = currentVersion.ToString();
        }
    }
}
