/*
 * Holds the program's shared static state and derives status values from the record held in
 * ____xx____xx_x__xxx_x, such as remaining days, expiry flags, a version limit check and a
 * composed status text. Literal text passes through _xxx_xx_x_xxx_xxxxx_xx_x before it is used.
 * __xxxx__x__x_x___x__xxxx is the entry sequence: it can copy fields from a matching entry into
 * ____xx____xx_x__xxx_x, and the derived properties read those fields, so their results depend on
 * that call having run. A stored version string is compared with the entry assembly version to
 * decide on a one-time copy of files into backup directories. A handler turns incoming
 * notifications into dialogs on the UI thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using Xwt;
using WelreLio.Design;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public partial class __x____x__x_xx_xxxx_xxx
    {
        public const __x____x__x_xx_xxxx_xxx._x_x___x___xxxx__xxxx_ _xxxxxx_x__xxxxxxx__xx_ = __x____x__x_xx_xxxx_xxx._x_x___x___xxxx__xxxx_.__x_xxx__xx___x_xxx_x_x_;
        private static Guid __x_xx_x___x_xxxx___xxx;
        private const int ________xx_xx_xxx_x__x_ = 60000;

        /// <summary>
        /// Builds a key from the sum of the first four seed characters, truncated to 16 bits by the
        /// char cast, then XORs each character with (key + i * 7) % 255. The % binds tighter than
        /// ^, so with key 400 and i = 2 the character is XORed with (400 + 14) % 255 = 159. The
        /// seed must have at least four characters or indexing throws. Running the result through
        /// again with the same seed gives back the input, because XOR with the same value undoes
        /// itself.
        /// </summary>
        private static string _xxx_xx_x_xxx_xxxxx_xx_x(string text, string seed)
        {
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (key + (i * 7)) % 255);
            return new string(chars);
        }


        public static AppServices _xxxxx__xx_x___x_xxx__x_ { get; private set; }
        public static INativeDesktopUtilities _xxxx_x__x____xx_xx_x_x_ { get; private set; }
        public static ___xx_x_xx_____xxx_xx_x ____xx___x_x___x__xx_x_ { get; private set; }
        public static __xx__x_x_xx____x_x_x__x _x__x__xx_x__x__x_xxx_ { get; private set; }
        public static __xxxx__x___xx____xx_xx_._xx_x_x_xx_x___x_x_x__x_ _xxxxx_xxxxxxxxxx_x_xx_ { get; private set; }
        public static bool _____xxx___xxxxx_____xx_ { get; private set; }
        public static _xxxxx_x__x_xx_x___xx_x ____xx____xx_x__xxx_x { get; private set; }
        public static ____x___xxxxx_x_xx_xxxx._xx__x_x___x_x__x_x_xx_x _xxx__x_x__xx___x_x_xx { get; private set; }
        public static __xx__x___x_xxxx____x_x.__xxxxxxx_xxxxxxxx_xxxxx ________x__xx_x_xx__xx_ { get; private set; }
        public static __xx__x___x_xxxx____x_x._xx_x_x_xxx__x_xxxx_xxx_._x_x_x___xxxxx___ _xxxxxxxxxxx_____x__xx__ { get; private set; }
        /// <summary>
        /// Returns the backing field once it has been set to a non-empty Guid, and otherwise falls
        /// back to a static value from another type; assigning Guid.Empty brings the fallback back.
        /// </summary>
        public static Guid _x___x_xxxx___xx__x__x_
        {
            get
            {
                if (__x_xx_x___x_xxxx___xxx == Guid.Empty)
                {
                    return __xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x.___xx___xxx__x___xxxxx_x._____xxx_xx__xx__x_____x;
                }
                else
                {
                    return __x_xx_x___x_xxxx___xxx;
                }
            }
            set
            {
                __x_xx_x___x_xxxx___xxx = value;
            }
        }
        public static ____x___xxxxx_x_xx_xxxx._xxxx_x__xxx_xx_x___xx_._xx_xx_xx__xx_x_xxx___x _xx__xxx_x__x_xxx_x___xx { get; private set; }
        public static __xx__x___x_xxxx____x_x._____x_x_xxxx_xx_____xxx _x__x_xxxxx__xx_x__x___x { get; private set; }
        public static __xx__x___x_xxxx____x_x.___x__x_xx__x_xx_x__xxx_ _xxxxx__xx__xx_xx__x_x_x { get; private set; }
        public static ____x___xxxxx_x_xx_xxxx._xxx_x_xxxxx_xx_xx__x__ __xxxx_x_xxx_xxxx____x_ { get; private set; }
        public static __xx_xxx__xxx___x___x_x __xx____xx_x_x____xxx_x { get; private set; }
        public static _xx___x__x__x_x_x__xxx __xxx_x_x_xxxx__x____xx { get; private set; }
        public static ImageLoader _x_x_xxxxxxxx__x__x_x_x { get; private set; }
        public static __xx__x___x_xxxx____x_x._xxx_xxx___xx____xx_____ _xxxxx_xx_xx_x_x__x__x__ { get; private set; }
        public static __xx__x___x_xxxx____x_x.____xxxx___xxx_____x_x __x_x__x_xxx___xxxxxx_x { get; private set; }
        public static ____x___xxxxx_x_xx_xxxx._xx_x__xxxxxx____xxx_xx ____xx_xxx_x_____xx_x_x_ { get; private set; }
        public static __xx__x___x_xxxx____x_x.__xxx_x_x____x__xxxxxx_ ___x____x_xx_x_xxx_xxx_x { get; private set; }
        public static ____x___xxxxx_x_xx_xxxx.ApplicationInfo _x_x___xxxxxx_x_x____xx_ { get; private set; }
        public static ____xx__x__x__x___xxx_xx _xx___x____x___xxx_xxxx_ { get; set; }

        private static __xx__x___x_xxxx____x_x._xx_x_x_xxx__x_xxxx_xxx_.___x__x_x__x__x_xx__x_ ____x__xx_xxxxx___x_x_ { get; set; }

        public static bool _xx_x____xxxxx_____xx_x_ { get; set; }

        public static string ________xxxxxx__xx__x__()
        {
            return _x__x_xxxxx__xx_x__x___x._x____x__xx___x_x_xx_x_();
        }
        public static bool _x_xxxxxx___xx_x__x____ { get; private set; }
        public static bool _x__xx__x_xx_x__xxx___x_ { get; private set; }
        public static DateTime ____xx__x_xx_x_x_xx__
        {
            get
            {
                return __xxxxx_x_xx_xx__xx_x_x_;
            }
        }

        /// <summary>
        /// Gives -1 when the date is DateTime.MaxValue, and otherwise the whole days left, never
        /// below 0. TimeSpan.Days truncates, so 36 hours ahead gives 1, 20 hours ahead gives 0, and
        /// a date in the past gives a negative count that Math.Max turns into 0.
        /// </summary>
        public static int __x_xxxxxxxx________xx
        {
            get
            {
                if (__xxxxx_x_xx_xx__xx_x_x_ == DateTime.MaxValue)
                {
                    return -1;
                }
                return Math.Max((__xxxxx_x_xx_xx__xx_x_x_ - DateTime.UtcNow).Days, 0);
            }
        }

        /// <summary>
        /// False for the MaxValue case, so a MaxValue date never counts as passed; otherwise true
        /// only once the date lies before the current UTC time.
        /// </summary>
        public static bool __x______x_x_xxxx_xxx
        {
            get
            {
                if (__xxxxx_x_xx_xx__xx_x_x_ == DateTime.MaxValue)
                {
                    return false;
                }
                return __xxxxx_x_xx_xx__xx_x_x_ < DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Unlike __x_xxxxxxxx________xx, this returns -1 both for MaxValue and whenever less than
        /// one whole day is left. For example, 20 hours remaining gives Days = 0 and therefore -1,
        /// not 0.
        /// </summary>
        public static int _xxxxxx_xxxxxx_x__xx___x
        {
            get
            {
                if (____xx____xx_x__xxx_x.___x_xx__x_x____x__xx_ == DateTime.MaxValue)
                {
                    return -1;
                }
                TimeSpan remaining = ____xx____xx_x__xxx_x.___x_xx__x_x____x__xx_ - DateTime.UtcNow;
                if (remaining.Days > 0)
                {
                    return remaining.Days;
                }
                return -1;
            }
        }

        /// <summary>
        /// True only while the stored date is still in the future and the running version is within
        /// the stored limit.
        /// </summary>
        private static bool _xx_xxx_xxxx_x__x_x___
        {
            get
            {
                bool versionAllowed;
                // A limit of zero or less turns the version check off.
                if (____xx____xx_x__xxx_x._xx_x_xx_xxx__x_x__x____ > 0)
                {
                    // Major and Minor are joined as decimal text and parsed as one number, so
                    // version 3.12 becomes 312 and passes only when the stored limit is at least
                    // 312.
                    versionAllowed = int.Parse(string.Format("{0}{1}", _x_x___xxxxxx_x_x____xx_.__x____xxx__x_xx__xxxxx.Major, _x_x___xxxxxx_x_x____xx_.__x____xxx__x_xx__xxxxx.Minor)) <= ____xx____xx_x__xxx_x._xx_x_xx_xxx__x_x__x____;
                }
                else
                {
                    versionAllowed = true;
                }
                // & does not short-circuit, so both sides are always evaluated; for bools the
                // result is the same as with &&.
                return ____xx____xx_x__xxx_x.___x_xx__x_x____x__xx_ > DateTime.UtcNow & versionAllowed;
            }
        }

        /// <summary>
        /// MaxValue in the stored date is the value this property treats as the special case that
        /// several other members test for.
        /// </summary>
        public static bool _____xx_xx_x_x_x__xxx_x_
        {
            get
            {
                return ____xx____xx_x__xxx_x.___x_xx__x_x____x__xx_ == DateTime.MaxValue;
            }
        }

        private static DateTime __xx_x__xx_xx__x_xxxxx__
        {
            get
            {
                return ____xx____xx_x__xxx_x._x_x___x_x_xxx__xxx_xx_;
            }
        }

        public static _xxx____x_xx_xx___x__xxx._x_x_x_xx__x___xxxx_xxx_ __xx_______xxxx_xxxx_x
        {
            get
            {
                return ____xx____xx_x__xxx_x._xx___xxx___xxxx_x__xx__;
            }
        }

        /// <summary>
        /// True for every stored type except ____x_x___xx__x__xxx.
        /// </summary>
        public static bool _xx_x__xxxxx___xxx_x_xxx
        {
            get
            {
                return !(____xx____xx_x__xxx_x._xx___xxx___xxxx_x__xx__ == _xxx____x_xx_xx___x__xxx._x_x_x_xx__x___xxxx_xxx_.____x_x___xx__x__xxx);
            }
        }

        public static bool _x__x_x__xxx_x_xx______
        {
            get
            {
                return _xx_xxx_xxxx_x__x_x___;
            }
        }

        public static bool ___x_xx_x_xx____x_xx
        {
            get
            {
                // True if the date read through __xx_x__xx_xx__x_xxxxx__ is still ahead, if the
                // stored type is b, or if the check in _xx_xxx_xxxx_x__x_x___ fails;
                // __xxxx__x__x_x___x__xxxx uses this to decide whether to start its service step.
                return (__xx_x__xx_xx__x_xxxxx__ > DateTime.UtcNow || ____xx____xx_x__xxx_x._xx___xxx___xxxx_x__xx__ == _xxx____x_xx_xx___x__xxx._x_x_x_xx__x___xxxx_xxx_.b || !(_x__x_x__xxx_x_xx______));
            }
        }

        public static bool _______x__x_xxx_x_x_x_x_
        {
            get
            {
                // Requires both the date and version check and the stored type
                // ___xx_xx__x__xx_x__x__.
                return (_xx_xxx_xxxx_x__x_x___ && __xx_______xxxx_xxxx_x == _xxx____x_xx_xx___x__xxx._x_x_x_xx__x___xxxx_xxx_.___xx_xx__x__xx_x__x__);
            }
        }

        public static string _xx_xxxx___x__xx__xx_x_
        {
            get
            {
                // When the date and version check fails, one fixed text is returned and none of
                // the branches below run.
                if (!_xx_xxx_xxxx_x__x_x___)
                {
                    return _xxx_xx_x_xxx_xxxxx_xx_x("", "F>·\u0096");
                }
                string value = "";
                // dateText stays empty unless the date is later than DateTime.MinValue, so the
                // texts that embed it drop the date when none was set; the format string itself
                // also comes from the transform.
                string dateText = (!(__xx_x__xx_xx__x_xxxxx__ > DateTime.MinValue)) ? "" : __xx_x__xx_xx__x_xxxxx__.ToString(_xxx_xx_x_xxx_xxxxx_xx_x("¦¿´!l#6d]RK", "wP\u0081¢\rXÞo\u0001"));
                // The outer split is on whether the stored date is MaxValue; inside it, the date
                // from __xx_x__xx_xx__x_xxxxx__ and the stored type choose the text.
                if (_____xx_xx_x_x_x__xxx_x_)
                {
                    if (__xx_x__xx_xx__x_xxxxx__ > DateTime.UtcNow)
                    {
                        if ((__xx_______xxxx_xxxx_x == _xxx____x_xx_xx___x__xxx._x_x_x_xx__x___xxxx_xxx_.___xx_xx__x__xx_x__x__))
                        {
                            value = _xxx_xx_x_xxx_xxxxx_xx_x("+ðæ°Û÷ÆÉÝÉ¤æï\u0082¸\u0085\u0086°\u008B`aa6O\u000B|\u0012L.3'9|", "") + dateText + _xxx_xx_x_xxx_xxxxx_xx_x("'", "Ø|5~\u0008Ä");
                        }
                        else if ((__xx_______xxxx_xxxx_x == _xxx____x_xx_xx___x__xxx._x_x_x_xx__x___xxxx_xxx_.____x_x___xx__x__xxx))
                        {
                            value = _xxx_xx_x_xxx_xxxxx_xx_x("", "MáWcâuÙ£q×Ñ") + dateText + _xxx_xx_x_xxx_xxxxx_xx_x("9", "¢\u0092[\u0086éqæØBâµ");
                        }
                        else
                        {
                            value = _xxx_xx_x_xxx_xxxxx_xx_x("", "r\"\u0091£=\\Iå¬\u001C*") + dateText + _xxx_xx_x_xxx_xxxxx_xx_x("\u001E", "nTÆ¦\u00AD\u0096¢");
                        }
                    }
                    else
                    {
                        // Reached when the stored date is MaxValue but the other date is not ahead
                        // of now; this text has no date in it.
                        value = _xxx_xx_x_xxx_xxxxx_xx_x("i2(n\u00195\0\u000F\u001F\u000B\u001A¨\u00ADÚô\u0082úÕÅÈ¬¯¶©Ï", "2=}L\u001DOÏ±\u001D¤yH");
                    }
                }
                else
                {
                    if ((__xx_______xxxx_xxxx_x == _xxx____x_xx_xx___x__xxx._x_x_x_xx__x___xxxx_xxx_.___xx_xx__x__xx_x__x__))
                    {
                        value = _xxx_xx_x_xxx_xxxxx_xx_x("âØ¥¦\u0090«\u0081\u008E\u0080Õ®ajv6wUGAYc??,6\nM", "\u000E¬£X\u00AD·\u0089Q") + dateText + _xxx_xx_x_xxx_xxxxx_xx_x("¨", "d\u0016m\u009E ");
                    }
                    else if ((__xx_______xxxx_xxxx_x == _xxx____x_xx_xx___x__xxx._x_x_x_xx__x___xxxx_xxx_.____x_x___xx__x__xxx))
                    {
                        value = _xxx_xx_x_xxx_xxxxx_xx_x("g_ %\r$<\r\u0005R+åæê¸ÓÍÆÈ\u0098Ê¨¹½·Â", "±ERéüä\u007F5^\u001D\r\"U\u0002") + dateText + _xxx_xx_x_xxx_xxxxx_xx_x("Í", "Õ.¼#÷\u00A0ít¿Ï");
                    }
                    else if ((__xx_______xxxx_xxxx_x == _xxx____x_xx_xx___x__xxx._x_x_x_xx__x___xxxx_xxx_.__xx_x__xxxxxx____xxx_xx))
                    {
                        value = _xxx_xx_x_xxx_xxxxx_xx_x("r[_\u0017r,/64\u0012\rO\u0017\u0013à«ÁüÒÑÇÖÙ°ê¥·ÿ", "ÖwbqÌ,\\$ÏÈ\u0015÷y\u0083úÑ") + dateText + _xxx_xx_x_xxx_xxxxx_xx_x("\u0089", "");
                    }
                    else if (__xx_x__xx_xx__x_xxxxx__ > DateTime.MinValue)
                    {
                        value = _xxx_xx_x_xxx_xxxxx_xx_x("4\u0019\u001DYÔõçôð\u0083ßßÌÖªí", "L»öe³EW8I") + dateText + _xxx_xx_x_xxx_xxxxx_xx_x("\u008C", "j\u0082]XO");
                    }
                    else
                    {
                        value = _xxx_xx_x_xxx_xxxxx_xx_x("Àåñ\u0085øÁÓ\u00A0¤áö\u0093\u008BË¡\u009Cs~fuxW\u0005", "ó^Nï¬Q\u0091[");
                    }
                }
                return value;
            }
        }

        /// <summary>
        /// Both arguments go straight to the dialog's constructor, and the dialog is shown over the
        /// main window of _x__x__x___x_x__xxxx_x.
        /// </summary>
        public static void _x_xxx_xxxx_x__x_x_____(string message = null, bool force = false)
        {
            new __xx__xx_xxx_x__x_xxxxx(message, force).__x_x_x_xx_x_____xx__x_x(_x__x__x___x_x__xxxx_x.MainWindow);
        }

        public static bool ________x_x_xx_x_xxx_x__
        {
            get
            {
                // Compares the entry assembly version with one fixed version parsed from a
                // transformed literal; new Version throws if that text does not parse.
                return (Assembly.GetEntryAssembly().GetName().Version == new Version(_xxx_xx_x_xxx_xxxxx_xx_x("\u0007\u0010ubctQ", "â¡íÄ´B\u001E")));
            }
        }

        private static void __xx__xxxx____xx__xxx()
        {
            Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;
            Version storedVersion = null;
            // TryParse leaves storedVersion null when the stored text is missing or malformed, and
            // the check below treats that case the same as an older version.
            Version.TryParse(____xx____xx_x__xxx_x._xx__xxx_x_x_x_xxxxxxx__, out storedVersion);
            // Runs the follow-up call when nothing valid was stored, when the running version is
            // newer, or when the fixed-version property matches; otherwise only a message with
            // both versions is logged.
            if (storedVersion == null || currentVersion > storedVersion || ________x_x_xx_x_xxx_x__)
            {
                _x_x__xxx____xxxxx_x_xx._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(_xxx_xx_x_xxx_xxxxx_xx_x("|@S_1)\u0018?\u0018\n\0\u0017\u000FàØúöÒÓÍÀÈ°", "á/(ï¥ÅÎ¨±õ\u0081")), 295);
                _xx_xxxx_x_xxxxxxx___x._x______xxxx_x_xxx_x__();
            }
            else
            {
                _x_x__xxx____xxxxx_x_xx._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(_xxx_xx_x_xxx_xxxxx_xx_x("ÁòÉ×ÞÐØã\u009F¡¼¾\u0092\u0088¿\u009Ezh~ymB~\\T0=3\"*\u0016BS\u0019ôúÙóï×ÂÝ×ý", "") + string.Format("{0}", currentVersion) + _xxx_xx_x_xxx_xxxxx_xx_x("", "") + string.Format("{0}", storedVersion)), 298);
            }
        }
        private static void ___x_xxxx_x_xx_x_x()
        {
            Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;
            Version storedVersion = null;
            Version.TryParse(____xx____xx_x__xxx_x._xx__xxx_x_x_x_xxxxxxx__, out storedVersion);
            // Same three conditions as in __xx__xxxx____xx__xxx, written with CompareTo; a null
            // storedVersion is already caught by the first test.
            if (storedVersion == null || currentVersion.CompareTo(storedVersion) > 0 || ________x_x_xx_x_xxx_x__)
            {
                // The paths to copy are all built relative to the entry assembly's folder.
                string appDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                _x_x__xxx____xxxxx_x_xx._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(_xxx_xx_x_xxx_xxxxx_xx_x("µ\u0097\u008A\u0094\u0088meu9BR@QP&.q:6\u0008\u000C\u0006\u0002¢ïùûûÖ\u008CÕÈ®¥ï", "Ø¨¡½©.À&mÌ") + string.Format("{0}", storedVersion) + _xxx_xx_x_xxx_xxxxx_xx_x("¼×Å\u0091", "ÚäU\u0087ð\u000EÒt") + string.Format("{0}", currentVersion) + _xxx_xx_x_xxx_xxxxx_xx_x("¶¿äÌÇÞâ¹±£¶ßÌ", "¯yì\u0082:à\u0089Pb§(B_") + appDirectory), 310);
                _____xxxxxxx__xxxxx_xx__(_x__x_xxxxx__xx_x__x___x._xx_x_xx__xx___x_x__xx_x(), Path.Combine(appDirectory, _xxx_xx_x_xxx_xxxxx_xx_x("", "")));
                _____xxxxxxx__xxxxx_xx__(_x__x_xxxxx__xx_x__x___x.__xx___xx_x_xxx__x_x_x_x(), Path.Combine(appDirectory, _xxx_xx_x_xxx_xxxxx_xx_x("QdvwD[\u0001LT4", "")));
                _____xxxxxxx__xxxxx_xx__(_x__x_xxxxx__xx_x__x___x.__xxx_xxx____xx_xx_x_x(), Path.Combine(appDirectory, _xxx_xx_x_xxx_xxxxx_xx_x("ì§¥³¸³\u0080®\u0081\u009Bkg>mwU", "\u0093!:Ì.")));
                // One extra file is copied only on macOS.
                if (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs)
                {
                    _____xxxxxxx__xxxxx_xx__(_x__x_xxxxx__xx_x__x___x._xx_____x_xx___xxxxxx_xx(), Path.Combine(appDirectory, _xxx_xx_x_xxx_xxxxx_xx_x("", "\u008F\rM\u0080ïö")));
                }
                // The stopwatch is never stopped, so ElapsedMilliseconds gives the time taken so
                // far, which covers all the copies above.
                _x_x__xxx____xxxxx_x_xx._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(_xxx_xx_x_xxx_xxxxx_xx_x("ëµ¨²®\u0088\u0086\u0088Ö\u009FpbwvDL\u000FTT**  @\u0001\u0007\u0019\u0019ðªò÷òÖÁÑÏ§\u00ADð¾°Å", "k\u001Ft¿F¢î¯") + string.Format("{0}", stopwatch.ElapsedMilliseconds)), 323);
                // The current version is stored only after the copies, so the next start with the
                // same version skips this block; copy failures are caught inside
                // _____xxxxxxx__xxxxx_xx__ and do not stop this line from running.
                ____xx____xx_x__xxx_x._xx__xxx_x_x_x_xxxxxxx__ = currentVersion.ToString();
            }
        }

        /// <summary>
        /// Copies one file into backupDirectory at most once for each change of that file, using a
        /// marker file next to the copy to remember that it was done.
        /// </summary>
        private static void _____xxxxxxx__xxxxx_xx__(string backupDirectory, string sourcePath)
        {
            Directory.CreateDirectory(backupDirectory);
            // The marker's name is the source file name plus the suffix held in
            // _x___x_x__x_xx___x____xx.
            string markerPath = Path.Combine(backupDirectory, Path.GetFileName(sourcePath) + _x___x_x__x_xx___x____xx);
            if (File.Exists(markerPath))
            {
                // A marker newer than the source means the source has not changed since the last
                // copy. If the source is missing, File.GetLastWriteTime gives its fixed date for
                // missing files (1601), so an existing marker counts as newer and the method
                // returns without logging a warning.
                if (File.GetLastWriteTime(markerPath) > File.GetLastWriteTime(sourcePath))
                {
                    return;
                }
                else
                {
                    // An outdated marker is removed first, so a failed copy below leaves no marker
                    // and the next run tries again.
                    File.Delete(markerPath);
                }
            }
            if (File.Exists(sourcePath))
            {
                try
                {
                    __xxxx_x__xx_x_xx_x_x___.__x_xx_________xxx_x__x_.__xx___x__xxx_x_x_x_xx(sourcePath, backupDirectory, true);
                    // The marker is only created after the copy call returns without throwing.
                    File.Create(markerPath);
                }
                catch (Exception ex)
                {
                    // Errors are logged with the source, the target and the message and then
                    // swallowed, so one failing file does not stop the other copies.
                    _x_x__xxx____xxxxx_x_xx.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(_xxx_xx_x_xxx_xxxxx_xx_x("2\u0014¡Í÷õøÔßÛÖ®ç¡¶¿\u0096\u0098\u0083\u009Dd'y}uOO\u0011JZ59;)\u000B\u0007\u0017W\níé³á\u0091Õ\u008FÂÒä°ã¤ÚÇ\u0095Ç\u0081", "PYòÖÅà\u0002ÄÑ\u0094"), sourcePath, backupDirectory, ex.Message), 353);
                }
            }
            else
            {
                _x_x__xxx____xxxxx_x_xx.Warn(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(_xxx_xx_x_xxx_xxxxx_xx_x("/\u0001\u0015æåõ·øÌÀÖ\u009A¥§ª¥ý\u008A\u0084\u0086Ùdpfei\n\u000BwA0\"-!9\u0007J\u0010\u000C_ý½é", "¡i!Aq¤\u0011\u0084\u001Fq¹õÕV"), sourcePath), 357);
            }
        }

        private static void __x_x_xxxxxxx_xx__xx_xx_(object sender,
            ____x___xxxxx_x_xx_xxxx._xx_x_xxx_xx_xxxxxxx_x_ notification)
        {
            // Application.Invoke runs the body on the UI thread, because the notification may
            // arrive from another thread and dialogs must be built there.
            Application.Invoke(() =>
            {
                // Notifications whose title equals this localized text go to the dialog of
                // _x_xxx_xxxx_x__x_x_____ instead of a generic one.
                if (notification._x_xxx_xxxxx__x_xxx___ == ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xxx_xx_x_xxx_xxxxx_xx_x("", "~úkÓ\u0085ÒùF¢XVeó"), 0, false))
                {
                    _x_xxx_xxxx_x__x_x_____(notification._xx_xxx___xxxxx_xx___xxx, false);
                }
                else
                {
                    // The using block disposes the dialog once it has returned its result.
                    using (_x___x_xx_x_xxxxx_xx_xx dialog = new _x___x_xx_x_xxxxx_xx_xx())
                    {
                        ((WindowFrame)dialog).Title = notification._x_xxx_xxxxx__x_xxx___;
                        dialog.Content = new _xxx__xxx__x_xx_xx_x(notification._xx_xxx___xxxxx_xx___xxx)
                        { Margin = 10, Wrap = WrapMode.Word, WidthRequest = 500 };
                        // Index 0 is read unconditionally, so the notification must carry at least
                        // one button; it is passed separately and the rest follow as an array.
                        var firstButton = notification._xx__x___x__xx_xx___xx_x[0];
                        dialog.___x__x___x_x_xx__x__(firstButton, notification._xx__x___x__xx_xx___xx_x.Skip(1).ToArray());
                        // The button the user picks is written back into the notification so the
                        // sender can read the result.
                        notification._x_x__xx_xx_xx_x__x__x_ = dialog.__x_x_x_xx_x_____xx__x_x(_x__x__x___x_x__xxxx_x.MainWindow);
                    }
                }
            });
        }
        /// <summary>
        /// Startup sequence that every path ends with __x____xxxx_x_x__x___xx.
        /// </summary>
        public static void __xxxx__x__x_x___x__xxxx(bool resetState, bool interactive,
            bool openLast, bool loadAccountInfo, bool checkServices)
        {
            // After the first run, and while the flag on ____x_x_x___x___x___xxx is true, all the
            // loading and reset steps are skipped.
            if (_____xxx___xxxxx_____xx_ && ____x_x_x___x___x___xxx._xx__x_xxx_x_x__x_____x_)
            {
                __x____xxxx_x_x__x___xx(interactive, openLast);
                return;
            }

            // The flag is set before anything is loaded, so a later call that meets the condition
            // above skips straight to the final step even if this run throws further down.
            _____xxx___xxxxx_____xx_ = true;

            if (loadAccountInfo)
            {
                // The current Guid is stored first and then used to find the matching entry.
                ____xx____xx_x__xxx_x._xx___xx__xx_xxxx_xx__x = _x___x_xxxx___xx__x__x_;
                // An entry must match the Guid and also have its boolean set; when none does,
                // FirstOrDefault gives null and the stored fields keep their earlier values.
                var brainEntry = ________x__xx_x_xx__xx_._______x__x_xx__x_.FirstOrDefault(entry => entry._xx__x_x_x___x_xx_x___x_ == _x___x_xxxx___xx__x__x_ && entry._xxxxx___x_x_xx_____xx__);
                if (brainEntry != null)
                {
                    var accountInfo = __x___xxx_x__x__xxxx(brainEntry);
                    if (accountInfo != null)
                    {
                        // These assignments feed every derived property above, so they have to
                        // happen before __x_xx_xx____x_xx is read a few lines below.
                        ____xx____xx_x__xxx_x._xx_x_xx_xxx__x_x__x____ = accountInfo.LVer;
                        ____xx____xx_x__xxx_x.___x_xx__x_x____x__xx_ = accountInfo.LVUntil;
                        ____xx____xx_x__xxx_x._x_xx___x_x_xx_xx_x_x_x_ = accountInfo.LHCheck;
                        ____xx____xx_x__xxx_x._x_x___x_x_xxx__xxx_xx_ = accountInfo.ServicesExpiration;
                        ____xx____xx_x__xxx_x._xx___xxx___xxxx_x__xx__ = accountInfo.AccountType;
                        ____xx____xx_x__xxx_x.___x_____x_x_x_xxxxxx = accountInfo.Message;
                    }
                }
            }

            if (resetState)
            {
                _xxxx_x_x__xx_xxx_x_xx_x.____x__xxx__xx__x_xx__xx();
            }

            _x__x__x___x_x__xxxx_x._xx_____x__xx_xxx_xxxx_x(true);

            // The service step only runs in interactive mode, when it was asked for, and when
            // ___x_xx_x_xx____x_xx holds, which reads the fields loaded above.
            if (interactive && checkServices && ___x_xx_x_xx____x_xx)
            {
                ____x_x_x___x___x___xxx._____x_xxxxx_xxxx__x__x_();
            }

            __x____xxxx_x_x__x___xx(interactive, openLast);
        }
    }
}
