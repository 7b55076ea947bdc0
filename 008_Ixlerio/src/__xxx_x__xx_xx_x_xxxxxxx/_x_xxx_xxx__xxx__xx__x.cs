/*
 * Answers questions about marker characters embedded in a list of text lines. Most methods work on
 * a position or a start/end span, read the line at that index, and decide from the markers in it
 * whether the span touches a marked area or sits in plain text. Other methods find link matches on
 * a line, read text between paired delimiters, or turn every line into ranges of plain text. The
 * mode field, the two settable flags and the shared line list drive all of them. The line-level
 * check in ___x_x___x__x_xxxx_x__ feeds most other methods.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using __xx____x_xx__x_xx____x_;

namespace Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
{
    public partial class _x_xxx_xxx__xxx__xx__x
    {
        private static readonly ILogger _x__x___xx__x__xxxx____;

        public static readonly string __xx__xxx__x___x_xx_xx_;

        public static readonly string _x_______x___xx___xxx___;

        public static readonly string _x__x___x__xx__xxxx;

        public static readonly string __xx_x__x_xxxx__xxx;

        /// <summary>
        /// Mode value read by __x_xxx____x_xx_xxxx and __xxxx_x___xx_______x__x; the latter gates
        /// the F408 parity check.
        /// </summary>
        public ____xxx__x____xx___x_x_x ____xx___xxx_xxxxx_xxxxx;

        private static System.Timers.Timer _xxx_x__x_x__xx_xx____x_;

        private static readonly string _xxx___xxx_x_x_x_xxx_x__;

        /// <summary>
        /// The F400 marker works as a toggle: a line's F400 characters pair up, and the parity of
        /// the count before a column says whether the column lies inside a pair.
        /// </summary>
        public const char __x__x__x_____x___x_x__x = '\uF400';

        /// <summary>
        /// F401, F402, F403 and F405 are the line decorations that _____x_xxx_xx_______x__ looks
        /// for, checked in that order.
        /// </summary>
        public const char _____xx_x____xxxxxx_xxx_ = '\uF401';

        public const char _x_____xx__xxxxxx__xx_xx = '\uF402';

        public const char __xx_xxx__x_x_xx___x____ = '\uF403';

        public const char _xxx_x____xx__xx_xx___xx = '\uF404';

        public const char _x__xx_x_xx_x__x__xxxxxx = '\uF405';

        /// <summary>
        /// F406 ends the plain text on its line: range building stops scanning there, and span
        /// checks report any span that reaches past it.
        /// </summary>
        public const char _x_x___x_x__________xxx_ = '\uF406';

        /// <summary>
        /// F407 opens and closes the delimited text that __xx__xx_x___x__xx_x__x returns.
        /// </summary>
        public const char _xxxxx__x__xxxx_xxx__xx = '\uF407';

        /// <summary>
        /// F408 characters are counted for the parity test in _x_xxxx__x__xx_xx_xx_x.
        /// </summary>
        public const char ___x_x___xx_xx__x__xxx_x = '\uF408';

        public const char ____x_x__xxxx_xxxxx_x_ = '\uF409';

        /// <summary>
        /// Every F50A in a line is rewritten to '*' by the line-replacement methods.
        /// </summary>
        public const char __x_xx_x___xx_xxxx__xx_ = '\uF50A';

        /// <summary>
        /// Exact line length that _xx_xx__x_xxxxxxxx_xx_ requires, along with a leading F405.
        /// </summary>
        private static readonly int _xx_xx____xxxx_x__x___x;

        private const int _x_x__xxxxxx__x___x_x_x = 10;

        private _xxxx_x__xx_x__x___xx__ __x___xx___x_x__xx_x_xxx;

        public EventHandler ___x_xxxxx_xx_xx___x___x;

        public EventHandler _xxxxxxx__x_x_xxx_xx_x;

        public EventHandler<_x_x_xx_____xx___xxx_x> ___x_____x_xx_xx_xx_____;

        public EventHandler<_x_x_xx_____xx___xxx_x> _xxxx_x__xx___xx________;

        public EventHandler<_x_x_xx_____xx___xxx_x> _x_x___xx___x__x___xxx;

        public EventHandler<_x_x_xx_____xx___xxx_x> __xx_xx_x_x__x_x_x_xx;

        public EventHandler<_x_x_xx_____xx___xxx_x> ___x___x__x____xxxx_____;

        public EventHandler<__xx_xxx___xxxxx___x_> _x_xxxxx_xxxxx_x_xx_x_xx;

        public EventHandler<__xx_xxx___xxxxx___x_> __xx___xxx_xxxx__xx;

        private bool _xx_x______x__xx__x____x = false;

        private bool ____x__x_xxx_____xx__xx_ = false;

        private static readonly string __x______x_xxx__xx___xxx;

        public static readonly string _xx_xxx_x_x_xxxxxxx__xxx;

        private bool _xxxx__x___xxxxxx__x__;

        public static readonly string __xx_x_xxxx_x_x__xx__xxx;

        public static readonly string _x_xxx____x__xx__xxxxxx_;

        public static readonly string _xxxx__xx_xxxxxx____x_;

        public static readonly string __xxx___x_xxx___xx_xx_xx;

        private static readonly string __xx___xxxxx_xxxxxxxxx_;

        private static readonly string __x_x__x___xx_xxxx__x_x_;

        private static readonly string _x_x_x_xxxxx_xxxxxxx___;

        private static readonly Regex _x__x_x__xxx__xx__xx__xx;

        private const long _x_x_x__x_____x_x__x_ = 500000L;

        private const long _______x_____x__x__xxx_x = 1000000L;

        public const char _x_xx_xx_xx_xxx_x__x____ = '\u200B';

        /// <summary>
        /// Runs the per-line replacement over every line in order, rewriting the shared list in
        /// place.
        /// </summary>
        internal void _xxxx___xxxxxxxxxx___xx()
        {
            for (var lineIndex = 0; lineIndex < __x__x_x_xx_____xx_xx_x_.Count; lineIndex++)
            {
                _x_x__x___x___x_x____(lineIndex);
            }
        }

        /// <summary>
        /// Seed is the sum of key's first four characters, truncated to a char; character i is
        /// XOR-ed with (seed + 7i) mod 255, since % binds tighter than ^. With seed 300 and i = 2,
        /// the mask is 314 mod 255 = 59.
        /// </summary>
        private static string __xxxxxxx____x__xx___xx_(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public void _x_x__x___x___x_x____(int lineIndex)
        {
            // The Contains test avoids rewriting lines that have no F50A.
            if (__x__x_x_xx_____xx_xx_x_[lineIndex].Contains("\uF50A"))
            {
                __x__x_x_xx_____xx_xx_x_[lineIndex] = _xxxx___xxxxxxxxxx___xx(__x__x_x_xx_____xx_xx_x_[lineIndex]);
            }
        }

        /// <summary>
        /// Static form that the per-line method uses; it returns a new string and leaves the list
        /// unchanged.
        /// </summary>
        internal static string _xxxx___xxxxxxxxxx___xx(string text)
        {
            return text.Replace(__x_xx_x___xx_xxxx__xx_, '*');
        }

        public bool __x_xxx____x_xx_xxxx
        {
            get { return ____xx___xxx_xxxxx_xxxxx == ____xxx__x____xx___x_x_x._xxx_xx_xxx_xxxx_xx___x_; }
        }

        public bool __xxxx_x___xx_______x__x
        {
            get { return ____xx___xxx_xxxxx_xxxxx == ____xxx__x____xx___x_x_x._x_xx__xx__x_x_x__x___x_; }
        }

        /// <summary>
        /// When true, __x_x___x__x_x___x_x_x_x returns true without reading any line.
        /// </summary>
        public bool _x__x_xxxxxxx__xxxx___x_ { get; private set; }

        /// <summary>
        /// Lets __x___x_x__x_xx_x__xxx_x return true at once when its caller passes
        /// allowConfigured.
        /// </summary>
        public bool _x_xxx__xxx___x__x_x_x__ { get; set; }

        /// <summary>
        /// Single-position form that passes the same position as start and end, so only that
        /// position's line is checked.
        /// </summary>
        public bool _x____xx_xxxx__xxx_x___(_x__x_xxx_x_x_x_xxxxxx position, bool allowConfigured = true, bool checkRanges = false)
        {
            return __x___x_x__x_xx_x__xxx_x(position, position, allowConfigured, checkRanges);
        }

        /// <summary>
        /// Single-position form of _x_xx__xx__xx_xxxxxx_xx_, which always excludes F402 lines from
        /// the early match.
        /// </summary>
        public bool ____xxx___x__x___x_xxx(_x__x_xxx_x_x_x_xxxxxx position, bool allowConfigured = true, bool checkRanges = false)
        {
            return _x_xx__xx__xx_xxxxxx_xx_(position, position, allowConfigured, checkRanges);
        }

        public bool _x_xxxx__x__xx_xx_xx_x(_x__x_xxx_x_x_x_xxxxxx position)
        {
            if (!__xxxx_x___xx_______x__x) return false;

            string line = _x_xxxx__xxx_x____xxxx__(position._xxxx__x_x_____x____xx_);
            // A null line, or one with no F408 at all, cannot place the position inside a pair.
            if (line == null || !_xxx_x____x_xxxxxx_xx_x_.Contains(line, ___x_x___xx_xx__x__xxx_x))
                return true;
            var count = 0;
            for (var i = 0; i < position._____xxxx_x_xx_x____x_x; i++)
            {
                if (line[i] == ___x_x___xx_xx__x__xxx_x)
                    count++;
            }
            return (count % 2 == 0);
        }

        /// <summary>
        /// True when the flag is set, or when the line at the position has an F400 anywhere in it;
        /// the column is not used.
        /// </summary>
        public bool __x_x___x__x_x___x_x_x_x(_x__x_xxx_x_x_x_xxxxxx position)
        {
            if (_x__x_xxxxxxx__xxxx___x_) return true;
            if (__xxx_x_____xxxx_xxx___x == 0) return false;
            var line = _x_xxxx__xxx_x____xxxx__(position._xxxx__x_x_____x____xx_);
            if (line.IndexOf(__x__x__x_____x___x_x__x) != -1) return true;
            return false;
        }

        /// <summary>
        /// The configured flag wins only when allowConfigured is true. Otherwise this is the span
        /// check with F402 lines still allowed to match early.
        /// </summary>
        public bool __x___x_x__x_xx_x__xxx_x(_x__x_xxx_x_x_x_xxxxxx start, _x__x_xxx_x_x_x_xxxxxx end, bool allowConfigured = true, bool checkRanges = false)
        {
            if (allowConfigured && _x_xxx__xxx___x__x_x_x__) return true;
            return ___x_xxx_xx_x__x_x__xx_x(start, end, checkRanges, false);
        }

        /// <summary>
        /// allowConfigured is ignored here, so the configured flag never short-circuits this form.
        /// </summary>
        public bool _x_xx__xx__xx_xxxxxx_xx_(_x__x_xxx_x_x_x_xxxxxx start, _x__x_xxx_x_x_x_xxxxxx end, bool allowConfigured = true, bool checkRanges = false)
        {
            return ___x_xxx_xx_x__x_x__xx_x(start, end, checkRanges, true);
        }

        /// <summary>
        /// A line counts as marked inline if it has either the F400 toggle or the F406 cut-off.
        /// </summary>
        private bool _x_x__x_xxx_xxx_x_xx__xx(string line)
        {
            return _xxx_x____x_xxxxxx_xx_x_.Contains(line, __x__x__x_____x___x_x__x) || _xxx_x____x_xxxxxx_xx_x_.Contains(line, _x_x___x_x__________xxx_);
        }

        /// <summary>
        /// Reports the first decoration found in the order F401, F402, F403, F405. A line holding
        /// both F401 and F403 reports F401. On false, decoration is null.
        /// </summary>
        public static bool _____x_xxx_xx_______x__(string line, out char? decoration)
        {
            if (_xxx_x____x_xxxxxx_xx_x_.Contains(line, _____xx_x____xxxxxx_xxx_))
            {
                decoration = _____xx_x____xxxxxx_xxx_;
                return true;
            }
            if (_xxx_x____x_xxxxxx_xx_x_.Contains(line, _x_____xx__xxxxxx__xx_xx))
            {
                decoration = _x_____xx__xxxxxx__xx_xx;
                return true;
            }
            if (_xxx_x____x_xxxxxx_xx_x_.Contains(line, __xx_xxx__x_x_xx___x____))
            {
                decoration = __xx_xxx__x_x_xx___x____;
                return true;
            }
            if (_xxx_x____x_xxxxxx_xx_x_.Contains(line, _x__xx_x_xx_x__x__xxxxxx))
            {
                decoration = _x__xx_x_xx_x__x__xxxxxx;
                return true;
            }
            decoration = default(char?);
            return false;
        }

        /// <summary>
        /// Decides whether the whole line counts as marked. Decorated or null lines match, except
        /// F402 lines when excludeAlternate is set. Failing that, a line passing
        /// _xxxx_x__xx___x__xx___x matches only when the range found for its id spans more than one
        /// line.
        /// </summary>
        private bool ___x_x___x__x_xxxx_x__(string line, int lineIndex, bool excludeAlternate)
        {
            char? decoration = default(char?);
            // A null line leaves decoration null, so it always returns true here whatever
            // excludeAlternate is.
            if (line == null || _____x_xxx_xx_______x__(line, out decoration)) {
                if (!(excludeAlternate && decoration == _x_____xx__xxxxxx__xx_xx)) return true;
            }
            if (_xxxx_x__xx___x__xx___x(line)) {
                var lineId = _x_xxx__xxx____x_x__xx__(lineIndex);
                _____x_x_xxx_xxx____x_(lineId, false, out _x__x_xxx_x_x_x_xxxxxx rangeStart, out _x__x_xxx_x_x_x_xxxxxx rangeEnd);
                // Start and end on the same line mean a single-line range, which does not count.
                return (rangeStart._xxxx__x_x_____x____xx_ != rangeEnd._xxxx__x_x_____x____xx_);
            }
            return false;
        }

        /// <summary>
        /// F402 is not tested here. An F401 line counts only when it has no link ranges; F403 and
        /// F405 lines always count.
        /// </summary>
        public bool _x_xxxxxxx__x___x_____x(string line)
        {
            List<_xx_xx__x_xxxx___xxx___x> ranges;
            // Passes -1 as the line index because the line text, not its position, is what is
            // checked.
            if (_xxx_x____x_xxxxxx_xx_x_.Contains(line, _____xx_x____xxxxxx_xxx_) && !__x_xx__x_x_xx_x________(line, -1, out ranges)) {
                return true;
            } if (_xxx_x____x_xxxxxx_xx_x_.Contains(line, __xx_xxx__x_x_xx___x____)) {
                return true;
            } if (_xxx_x____x_xxxxxx_xx_x_.Contains(line, _x__xx_x_xx_x__x__xxxxxx)) {
                return true;
            }
            return false;
        }

        internal bool _xxxx_x_x___x_xxx___x___(int lineIndex)
        {
            return _x_x__x_xxx_xxx_x_xx__xx(_x_xxxx__xxx_x____xxxx__(lineIndex));
        }
        
        /// <summary>
        /// Null lines give false here, unlike the whole-line check, which treats null as a match.
        /// </summary>
        internal bool __x_xx__x_xx___x_x_x__x(int lineIndex)
        {
            var line = _x_xxxx__xxx_x____xxxx__(lineIndex);
            if (line != null && (_xxx_x____x_xxxxxx_xx_x_.Contains(line, __xx_xxx__x_x_xx___x____) || _xxx_x____x_xxxxxx_xx_x_.Contains(line, _x__xx_x_xx_x__x__xxxxxx))) return true;
            return false;
        }

        internal bool __xx____x_xxx_xxx__x_x_x(int lineIndex)
        {
            while (lineIndex > 0) {
                lineIndex--;
                if (!__x_xx__x_xx___x_x_x__x(lineIndex)) return false;
            }
            return true;
        }

        internal bool _xxx_x_x__x_____xx__(int lineIndex, bool excludeAlternate)
        {
            return ___x_x___x__x_xxxx_x__(_x_xxxx__xxx_x____xxxx__(lineIndex), lineIndex, excludeAlternate);
        }

        /// <summary>
        /// Builds one single-line range per match, from match index to index plus length. The link
        /// text is group 2 cut to its first space-separated token: "  foo bar" gives "foo". A group
        /// made only of spaces splits to nothing and is kept as is.
        /// </summary>
        private static List<Tuple<_xx_xx__x_xxxx___xxx___x, string>> _____x_xxxxxx_x__xxx__xx(string line, int lineIndex)
        {
            var result = new List<Tuple<_xx_xx__x_xxxx___xxx___x, string>>();
            foreach (____x__x__x_xx_x__xx__xx match in _xxx_xxxx_xxxxxx_____xxx._xxxx__x_x_xxx______xxxx(line))
            {
                var range = new _xx_xx__x_xxxx___xxx___x(new _x__x_xxx_x_x_x_xxxxxx(lineIndex, match._xx__xxxx_xxx___xxx_xx), new _x__x_xxx_x_x_x_xxxxxx(lineIndex, match._xx__xxxx_xxx___xxx_xx + match._x_x_xx_xx_x_xxxx___xxx));
                var link_from = match.__xxx______xxxx__x_x__[2]._x_x_xx__x_x_x_x___xx_x_;
                var link_from_array = link_from.Split((new[] { ' ' }), StringSplitOptions.RemoveEmptyEntries);
                if (link_from_array.Length > 0) {
                    link_from = link_from_array[0];
                }
                var entry = new Tuple<_xx_xx__x_xxxx___xxx___x, string>(range, link_from);
                result.Add(entry);
            }
            return result;
        }

        public string __xx__xx_x___x__xx_x__x(_x__x_xxx_x_x_x_xxxxxx position)
        {
            string line = _x_xxxx__xxx_x____xxxx__(position._xxxx__x_x_____x____xx_);
            // Throws when the column does not hold F407; the message ends with the formatted
            // position.
            if (line[position._____xxxx_x_xx_x____x_x] != _xxxxx__x__xxxx_xxx__xx)
                throw new Exception(__xxxxxxx____x__xx___xx_("", "\u001A\u00CE\"\u00DB7pY") + string.Format
                    (("{0}"), position));
            var rest = line.Substring
                (position._____xxxx_x_xx_x____x_x + 1);
            var endIndex = rest.IndexOf(_xxxxx__x__xxxx_xxx__xx);
            // A missing closing F407 also throws rather than returning the rest of the line.
            if (endIndex == -1)
                throw new Exception(__xxxxxxx____x__xx___xx_("", "@?\u00CE\u000EE\u00CE") + string.Format
                    (("{0}"), position));
            return rest.Remove(endIndex);
        }

        /// <summary>
        /// Same range building as _____x_xxxxxx_x__xxx__xx, but with the other matcher and the
        /// group 2 text kept whole.
        /// </summary>
        private static List<Tuple<_xx_xx__x_xxxx___xxx___x, string>> ______xx_x_xx_x_x_xx____(string line, int lineIndex)
        {
            var result = new List<Tuple<_xx_xx__x_xxxx___xxx___x, string>>();
            foreach (____x__x__x_xx_x__xx__xx match in _xx____x__x_x_x__xx__xx_._xx_x__xx_xxx__x__x_____(line))
            {
                var range = new _xx_xx__x_xxxx___xxx___x(new _x__x_xxx_x_x_x_xxxxxx(lineIndex, match._xx__xxxx_xxx___xxx_xx), new _x__x_xxx_x_x_x_xxxxxx(lineIndex, match._xx__xxxx_xxx___xxx_xx + match._x_x_xx_xx_x_xxxx___xxx));
                string link_from = match.__xxx______xxxx__x_x__[2]._x_x_xx__x_x_x_x___xx_x_;
                var entry = new Tuple<_xx_xx__x_xxxx___xxx___x, string>(range, link_from);
                result.Add(entry);
            }
            return result;
        }

        /// <summary>
        /// ranges is always assigned, even on false. Lines must pass the whole-line check with F402
        /// excluded; the line is then transformed before matching. The result is true only if at
        /// least one range was found.
        /// </summary>
        private bool __x_xx__x_x_xx_x________(string line, int lineIndex, out List<_xx_xx__x_xxxx___xxx___x> ranges)
        {
            ranges = new List<_xx_xx__x_xxxx___xxx___x>();
            if (line == null || !___x_x___x__x_xxxx_x__(line, lineIndex, true))
                return false;
            line = __x_xxxx_xx_xx__xx___xx_(line, lineIndex);
            foreach (var entry in _____x_xxxxxx_x__xxx__xx(line, lineIndex))
                ranges.Add(entry.Item1);
            return (ranges.Count > 0);
        }

        /// <summary>
        /// Picks the match whose start or end column is nearest the position's column. With the
        /// position at column 10 and a match over 4..12, the distances are 6 and 2, so nearest
        /// becomes 2. Ties keep the earlier match because the test is strict &lt;.
        /// </summary>
        public bool ___x_xx____xxx_____xxxx_(_x__x_xxx_x_x_x_xxxxxx position, out _xx_xx__x_xxxx___xxx___x range, out string link, __x____x____xxx__xxxx_xx mode = __x____x____xxx__xxxx_xx._xxxxx_xx_xxxx_x__x__x__, bool excludeAlternate = true)
        {
            string line = _x_xxxx__xxx_x____xxxx__(position._xxxx__x_x_____x____xx_);
            link = null;
            // Both ends start at the same static position, so on false the caller gets that range
            // and a null link.
            range = new _xx_xx__x_xxxx___xxx___x(_x__x_xxx_x_x_x_xxxxxx.__x_xx_x_xxxxx___x____xx, _x__x_xxx_x_x_x_xxxxxx.__x_xx_x_xxxxx___x____xx);
            if (!___x_x___x__x_xxxx_x__(line, position._xxxx__x_x_____x____xx_, excludeAlternate))
                return false;
            line = __x_xxxx_xx_xx__xx___xx_(line, position._xxxx__x_x_____x____xx_);
            var nearest = System.Int32.MaxValue;
            foreach (var entry in _____x_xxxxxx_x__xxx__xx(line, position._xxxx__x_x_____x____xx_)) {
                var candidate = entry.Item1;
                var startDistance = System.Math.Abs(candidate._x_xxx___xx_xx___x__x__x._____xxxx_x_xx_x____x_x - position._____xxxx_x_xx_x____x_x);
                var endDistance = System.Math.Abs(candidate.__xxxxx__xx_xxxx_x__xxx_._____xxxx_x_xx_x____x_x - position._____xxxx_x_xx_x____x_x);
                // In the first compared mode, matches starting within one column of the position
                // are skipped; in the second, matches ending within one column. The default mode
                // equals neither, so it skips nothing.
                if (!(mode == __x____x____xxx__xxxx_xx._x_x_x_x____xx_x_xx_x && startDistance <= 1 || mode == __x____x____xxx__xxxx_xx.____________x__xx__x___x && endDistance <= 1)) {
                    if (startDistance < nearest) {
                        nearest = startDistance;
                        range = candidate;
                        link = entry.Item2;
                    }
                    if (endDistance < nearest) {
                        nearest = endDistance;
                        range = candidate;
                        link = entry.Item2;
                    }
                }
            }
            // nearest still at MaxValue means no match was accepted.
            if (nearest < System.Int32.MaxValue) return true;
            return false;
        }

        /// <summary>
        /// Looks for a match of the first matcher that _____x_xx__xxxx_____xxx_ accepts for the
        /// position, on the untransformed line. Only when the span check reports nothing at the
        /// position does it try the second matcher.
        /// </summary>
        public bool _x__xxxx_x_x__x_x_xx__x(_x__x_xxx_x_x_x_xxxxxx position, out _xx_xx__x_xxxx___xxx___x range)
        {
            string line = _x_xxxx__xxx_x____xxxx__(position._xxxx__x_x_____x____xx_);
            foreach (var entry in _____x_xxxxxx_x__xxx__xx(line, position._xxxx__x_x_____x____xx_)) {
                var candidate = entry.Item1;
                if (candidate._____x_xx__xxxx_____xxx_(position)) {
                    range = candidate;
                    return true;
                }
            } if (!___x_xxx_xx_x__x_x__xx_x(position, position, false, false)) {
                foreach (var entry in ______xx_x_xx_x_x_xx____(line, position._xxxx__x_x_____x____xx_)) {
                    var candidate = entry.Item1;
                    if (candidate._____x_xx__xxxx_____xxx_(position)) {
                        range = candidate;
                        return true;
                    }}
            }
            range = default(_xx_xx__x_xxxx___xxx___x);
            return false;
        }

        /// <summary>
        /// Walks the lines from start to end and returns true at the first sign that the span
        /// touches a marked area. Whole-line matches count; so does a column outside an F400 pair,
        /// an F400 inside the span, or an F406 before the span's end. This mirrors what
        /// _____xxx__x_xxxx__xx_xx leaves out of its ranges.
        /// </summary>
        public bool ___x_xxx_xx_x__x_x__xx_x(_x__x_xxx_x_x_x_xxxxxx start, _x__x_xxx_x_x_x_xxxxxx end, bool checkRanges = false, bool excludeAlternate = false)
        {
            for (var lineIndex = start._xxxx__x_x_____x____xx_; lineIndex <= end._xxxx__x_x_____x____xx_; lineIndex++)
            {
                string line = _x_xxxx__xxx_x____xxxx__(lineIndex);
                if (___x_x___x__x_xxxx_x__(line, lineIndex, excludeAlternate))
                {
                    List<_xx_xx__x_xxxx___xxx___x> ranges;
                    // With checkRanges, a link range on the line whose start equals both start and
                    // end gives false instead of true.
                    if (checkRanges && __x_xx__x_x_xx_x________(line, lineIndex, out ranges)) {
                        foreach (_xx_xx__x_xxxx___xxx___x range in ranges) {
                            if (start == range._x_xxx___xx_xx___x__x__x && end == range._x_xxx___xx_xx___x__x__x) {
                                return false;
                            }
                        }
                    }
                    return true;
                }
                else if (_x_x__x_xxx_xxx_x_xx__xx(line)) {
                    // A line strictly between the start and end lines lies wholly inside the span,
                    // so any marker on it is enough.
                    if (lineIndex != start._xxxx__x_x_____x____xx_
                        && lineIndex != end._xxxx__x_x_____x____xx_
                    ) { return true; } int from;
                    int to;
                    // from and to clip the scan to the span's part of this line: the start column
                    // on the first line, the end column on the last, and the whole line in
                    // between.
                    if (lineIndex == start._xxxx__x_x_____x____xx_) {
                        from =
                            start._____xxxx_x_xx_x____x_x;
                    } else {
                        from = 0;
                    }
                    if (lineIndex == end._xxxx__x_x_____x____xx_) {
                        to = end._____xxxx_x_xx_x____x_x;
                    } else {
                        to = line.Length;
                    }
                    if (_xxx_x____x_xxxxxx_xx_x_.Contains(line, __x__x__x_____x___x_x__x)) {
                        var count =  0; int 
                            i = 0; 
                        for (; i < from && i < line.Length; i++)
                        {
                            if (line[i] == __x__x__x_____x___x_x__x)
                                count ++;
                        }
                        if (count % 2 == 0)
                            return true;
                        // With an odd count the start is inside a pair, so the span is reported
                        // only if it reaches an F400 before to.
                        for (var j = from;
                            j < to;
                            j++
                        ) {
                            if (line[j] == __x__x__x_____x___x_x__x)
                                return true;
                        }
                    }
                    var articleIndex =
                        line.IndexOf(_x_x___x_x__________xxx_);
                    // An F406 at or after to lies beyond the span and is ignored.
                    if (articleIndex != -1 && articleIndex < to) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// lineNumber is 1-based, so lineNumber 1 reads list entry 0.
        /// </summary>
        internal bool _xx_xx__x_xxxxxxxx_xx_(int lineNumber)
        {
            var line = __x__x_x_xx_____xx_xx_x_[lineNumber - 1];
            return line.Length == _xx_xx____xxxx_x__x___x && line[
                0] == _x__xx_x_xx_x__x__xxxxxx;
        }

        internal List<_xx_xx__x_xxxx___xxx___x> _____xxx__x_xxxx__xx_xx()
        {
            var bounds = new List<_x__x_xxx_x_x_x_xxxxxx>();
            var inPlainRun = false;
            for (var lineIndex = 0; lineIndex < __x__x_x_xx_____xx_xx_x_.Count; lineIndex++)
            {
                var line = __x__x_x_xx_____xx_xx_x_[lineIndex];
                var escapeIndex = line.IndexOf(__x__x__x_____x___x_x__x);
                var articleIndex = line.IndexOf(_x_x___x_x__________xxx_);
                var isDecorated = _x_xxxxxxx__x___x_____x(line) || _xxxx_x__xx___x__xx___x(line);
                // A line with no F400, no F406 and no decoration extends the current plain run, or
                // opens a new one at column 0.
                if (escapeIndex == -1 && articleIndex == -1 && !isDecorated)
                {
                    if (!inPlainRun)
                    {
                        bounds.Add(new _x__x_xxx_x_x_x_xxxxxx(lineIndex, 0));
                        inPlainRun = true;
                    }
                    continue;
                }
                bool startsOutside = escapeIndex != -1 || isDecorated;
                // A run closes at the end of the previous line when this line starts outside plain
                // text; an F406-only line instead continues the run up to its F406.
                if (inPlainRun && startsOutside)
                {
                    bounds.Add(new _x__x_xxx_x_x_x_xxxxxx(lineIndex - 1,
                        __x__x_x_xx_____xx_xx_x_[lineIndex - 1].Length));
                }
                if (!inPlainRun && !startsOutside)
                {
                    bounds.Add(new _x__x_xxx_x_x_x_xxxxxx(lineIndex, 0));
                }
                inPlainRun = false;
                if (isDecorated)
                {
                    continue;
                }
                // F400 lines start closed so text before the first F400 is left out; an F406-only
                // line starts open at column 0.
                bool open = !startsOutside;
                for (var column = 0; 
                    column < line.Length; 
                    column++
                ) {
                    if (line[column] == __x__x__x_____x___x_x__x)
                    {
                        // Closing bounds sit on the F400 itself and opening bounds one column
                        // after it, so the markers stay out of every range.
                        bounds.Add(new _x__x_xxx_x_x_x_xxxxxx(lineIndex, column + (open ? 0 : 1)));
                        open = !open;
                    }
                    else if (line[column] == _x_x___x_x__________xxx_)
                    {
                        if (open) bounds.Add(new _x__x_xxx_x_x_x_xxxxxx(lineIndex, column));
                        // Scanning stops at F406, so any F400 after it on the line is ignored.
                        open = false; break;
                    }
                }
                // An odd number of F400s leaves the last pair open, so it is closed at the line's
                // end to keep the bounds in pairs.
                if (open) { bounds.Add(new _x__x_xxx_x_x_x_xxxxxx(lineIndex, line.Length)); open = false; }
            }
            // A plain run still open after the last line is closed with the static end position.
            if (inPlainRun) bounds.Add(_x__xx___x__x_x____xx_);
            var result = new List<_xx_xx__x_xxxx___xxx___x>();
            // Pairing by steps of two relies on every bound added above having a matching partner.
            for (int
                    i = 0;
                    i < bounds.Count;
                    i += 2
            ) {
                result.Add(new _xx_xx__x_xxxx___xxx___x(bounds[i], bounds[i + 1]));
            }
            return result;
        }
    }
}
