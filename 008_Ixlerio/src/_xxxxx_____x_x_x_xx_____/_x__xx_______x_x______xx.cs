namespace Ixlerio._xxxxx_____x_x_x_xx_____
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using System.Timers;
    using CSharpMath.Atom;
    using CSharpMath.Rendering.Text;
    using Newtonsoft.Json;
    using NLog;
    using WelreLio._x__x_xx___x___xxx__xxx_;
    using Environment = System.Environment;
    using Timer = System.Timers.Timer;
    public partial class _x__xx_______x_x______xx
    {
        private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger _xx_xx__x___x_x_____xxx_;
        public static readonly string _x_xxx_xx__xx_x_x____x_;
        public static readonly string _x_xxxxx___xx___x___x___;
        public static readonly string ___xx_xx_xxx_xx___x__x_;
        public static readonly string ___xxx_x_xxxx_xxxxxxx;
        public __x_x__x_x__xxxxx___x   _xxx_x___xx__x__xxxx_x_;
        private static Timer ____xx___xx_xxxxxx_x__x;
        private static readonly string _xxxx__xx_xxx__xx____xxx;
        /// <summary>
        /// The methods below test these code points as char literals rather than through these
        /// constants, so editing a value here does not change those checks.
        /// </summary>
        public const char   ___x__xxx__x_x_x___xxxx    = '\uF400';
        public const char   _x__x_xx_xxx___xx_xx_x_x   = '\uF401';
        public const char   __xxx_xxx__x_xxxx__x_x_    = '\uF402';
        public const char   _x_x___xx___xx__xxxx__xx   = '\uF403';
        public const char   _x_xxx__xxxx_x_____x__     = '\uF404';
        public const char   __x__x_xx_xx__xxx_xxxxxx   = '\uF405';
        public const char   __xx__xxx_x_xxxxxx___xxx   = '\uF406';
        public const char   _x__x__x__xxxxxx_xxxxxxx   = '\uF407';
        public const char   _xx________x_xx_xxx___x    = '\uF408';
        public const char   _xxx____xxx__xx_xxx__      = '\uF409';
        public const char   _xx_xxxxx_x__xx_x_x___xx   = '\u200B';
        public const char   _x__xx____xxx_xxx__x_x_x   = '\uF50A';
        /// <summary>
        /// Compared with a line's length in _xx_xxx_xxx_x_xxx__x_x.
        /// </summary>
        private static readonly int __xxxx__________xxxxxxx_;
        private const int   _xxx_xxx_x__xxx___x_xx_x   = 10;
        private _x_x_xx_xx_x___xx_x__xx_  _x_x__xxx_xxxx_x__x__xx_;
        public EventHandler _x__xxxxx____xx_xx_x_xx;
        public EventHandler __xx__x_x__x_xx____x__;
        public EventHandler<_xx_xxxx___xxx_x__x____> _xxxxxxxxx_xx__x__xx_x;
        public EventHandler<_xx_xxxx___xxx_x__x____> ___xxxx_x___xxx__x_x__;
        public EventHandler<_xx_xxxx___xxx_x__x____> _xxx_x__x__xx_x_xxxxx__x;
        public EventHandler<_xx_xxxx___xxx_x__x____> ___x_xx__x_x_xxx_xxxxxxx;
        public EventHandler<_xx_xxxx___xxx_x__x____> _xx_x__x_x_x__x___xxx_;
        public EventHandler<_xx__xx___x_x__x_xxx___x> __x__x____x_x_x_x_xx___x;
        public EventHandler<_xx__xx___x_x__x_xxx___x> _xxxxx_xxxx_xx_xxxx__xx_;

        private bool  _____x_x_x_xxx_xx__xx___;
        private bool  ___xx_______xxxxx__xx;
        private static readonly string __xx_x__xx_x_x___xx;
        public static readonly string _x_x_xxxx__x__xxx__xxx_;
        private bool  _x__x_xxx__xx__xxx__x_xx;
        public static readonly string __x_xx______xxxx___;
        public static readonly string __xxxx_x___x_______;
        public static readonly string __x__x_x__x_x_xxx____x;
        public static readonly string _xx_x__xxx_x__xxxxx__x__;
        private static readonly string _xx_xx___xxxxxx_____xx;
        private static readonly string ___xx_x__x_xx__x__xx_xx;
        private static readonly string _xxx_xx_xx___xxx_xx__x_;
        private static readonly Regex  _x_____xx__x__xxxx__xxx;
        private const long             _x_____xx__x_xxx___x___x = 500000;
        private const long             _xx_x_xx____x___x____    = 1000000;
        /// <summary>
        /// Runs the single-line rewrite for every index, so the list keeps its count and is updated
        /// in place.
        /// </summary>
        internal void _xxxxxx____xx_xxxxx__xx() {
            for (int lineIndex   = 0; lineIndex < _x_x__x__x__x___x_xxxx_.Count; ++lineIndex)
                _xxxxxxx_xx_x_x_xx_xx_x_(lineIndex);
        }

        public void _xxxxxxx_xx_x_x_xx_xx_x_(int lineIndex) {
            if (_x_x__x__x__x___x_xxxx_[lineIndex].Contains("\uF50A"))
                _x_x__x__x__x___x_xxxx_[lineIndex] = _xxxxxx____xx_xxxxx__xx(_x_x__x__x__x___x_xxxx_[lineIndex]);
        }

        internal static string _xxxxxx____xx_xxxxx__xx(string text) {
            return text.Replace('\uF50A', '*');
        }

        public bool _x_x_x_xxxx_xxx_xxx_x__x {
            get {
                return _xxx_x___xx__x__xxxx_x_ == __x_x__x_x__xxxxx___x.__x__x_xxx_xx__xx____xx_;
            }
        }

        /// <summary>
        /// __x_xx_xxxx_xxx_x_x_xx_ answers false at once unless this is true.
        /// </summary>
        public bool __x_____xx_x___x {
            get {
                return _xxx_x___xx__x__xxxx_x_ == __x_x__x_x__xxxxx___x._____xx_x_____x_xxxx_xx_;
            }
        }

        /// <summary>
        /// When true, _x_xxxx_xx__x___x_x reports true for any position without looking at the
        /// line.
        /// </summary>
        public bool _x_xxx_xx_x_xxx_x___ { get; private set; }

        /// <summary>
        /// When set, _xx___xxxxxxxx_xx__xxx_ returns true outright unless the caller passes
        /// honorOverride as false.
        /// </summary>
        public bool _xx_xx_x_xxxxx_______xxx { get; set; }

        /// <summary>
        /// Single-position form: the same position is passed as both start and end of the span
        /// check.
        /// </summary>
        public bool __xx__xxxx_x______xx_xx(__xxx__xx______x_____ position, bool honorOverride = true, bool checkBlocks = false) {
            return _xx___xxxxxxxx_xx__xxx_(position, position, honorOverride, checkBlocks);
        }

        public bool _x_xx__xxx__x__x_x_x___x(__xxx__xx______x_____ position, bool honorOverride = true, bool checkBlocks = false) {
            return _x_x_x_x_xxx_xxxx_xx__x(position, position, honorOverride, checkBlocks);
        }

        public bool __x_xx_xxxx_xxx_x_x_xx_(__xxx__xx______x_____ position) {
            if (!__x_____xx_x___x)
                return false;
            string line = _xx_____xxx_x_x_x_x____x(position.___xxxxxxxx__xx__xx__x__);
            if (line == null || !WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF408'))
                return true;
            int markerCount = 0;
            for (int i = 0; i < position.___x_x___xx_x_xxxxxx__x_; i++) {
                if (line[i] == '\uF408')
                    markerCount++;
            }
            return markerCount % 2 == 0;
        }

        public bool _x_xxxx_xx__x___x_x(__xxx__xx______x_____ position) {
            if (_x_xxx_xx_x_xxx_x___)
                return true;
            if (__x_x_x_xxxx_x_______ == 0)
                return false;
            return _xx_____xxx_x_x_x_x____x(position.___xxxxxxxx__xx__xx__x__).IndexOf('\uF400') != -1;
        }

        /// <summary>
        /// The override short-circuit comes before any line is read. The scan runs with
        /// inspectBlockStart false, so every line carrying a line-level marker counts.
        /// </summary>
        public bool _xx___xxxxxxxx_xx__xxx_(__xxx__xx______x_____ start, __xxx__xx______x_____ end, bool honorOverride = true, bool checkBlocks = false) {
            if (honorOverride && _xx_xx_x_xxxxx_______xxx)
                return true;
            return _______x____xxxxx__x_x_(start, end, checkBlocks, false);
        }

        public bool _x_x_x_x_xxx_xxxx_xx__x(__xxx__xx______x_____ start, __xxx__xx______x_____ end, bool honorOverride = true, bool checkBlocks = false) {
            return _______x____xxxxx__x_x_(start, end, checkBlocks, true);
        }

        private bool __x__x_____xx__x___x_xx_(string line) {
            return WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF400')
                || WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF406');
        }

        public static bool ______x_xx_xx____xxx___(string line, out char? marker) {
            if (WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF401')) {
                marker = '\uF401';
                return true;
            }
            if (WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF402')) {
                marker = '\uF402';
                return true;
            }
            if (WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF403')) {
                marker = '\uF403';
                return true;
            }
            if (WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF405')) {
                marker = '\uF405';
                return true;
            }
            marker = null;
            return false;
        }

        private bool _x_xx__x_xx_x_xxxx_xx__x(string line, int lineIndex, bool inspectBlockStart) {
            char? marker = null;
            // Because of the null check, the marker lookup is skipped for a null line, so marker
            // stays null and the next test returns true.
            if (line == null || ______x_xx_xx____xxx___(line, out marker)) {
                if (!inspectBlockStart || marker != '\uF402')
                    return true;
            }
            // For block lines, the block id found for this index decides the result. It is true
            // only when the block's start and end lie on different lines, so a block that opens
            // and closes on one line gives false.
            if (_xxxxxxx__x__xx_x_xxx___(line)) {
                Guid blockId = ___x_x_x______xxx__xxx_(lineIndex);
                __xxx__xx______x_____ blockStart, blockEnd;
                ___xxxxxx_x_xxxx_xxx_xx_(blockId, false, out blockStart, out blockEnd);
                return blockStart.___xxxxxxxx__xx__xx__x__ != blockEnd.___xxxxxxxx__xx__xx__x__;
            }
            return false;
        }

        public bool _x_x_xx_xxxxx_x__x___xx(string line) {
            List<_x___x_x_x_x_xxx___xx> ranges;
            if (WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF401') && !_x_xx____x_xx_xx__xx__xx(line, -1, out ranges))
                return true;
            return WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF403')
                || WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF405');
        }

        internal bool ____xxxxxx_xxx__x_x____x(int lineIndex) {
            return __x__x_____xx__x___x_xx_(_xx_____xxx_x_x_x_x____x(lineIndex));
        }

        /// <summary>
        /// A null line gives false rather than throwing.
        /// </summary>
        internal bool _x_xx________x_x__x_xxxx(int lineIndex) {
            string line = _xx_____xxx_x_x_x_x____x(lineIndex);
            return line != null
                && (WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF403')
                    || WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF405'));
        }

        internal bool __xx_xx_x____x_xx_xx_xxx(int lineIndex) {
            while (lineIndex > 0) {
                lineIndex--;
                if (!_x_xx________x_x__x_xxxx(lineIndex))
                    return false;
            }
            return true;
        }

        internal bool ___xx__xxxx___xxx__x___x(int lineIndex, bool inspectBlockStart) {
            return _x_xx__x_xx_x_xxxx_xx__x(_xx_____xxx_x_x_x_x____x(lineIndex), lineIndex, inspectBlockStart);
        }

        /// <summary>
        /// Each match becomes a range on lineIndex, from column match._x___xx_x_x_x_xxxxxxxxx to
        /// that column plus match.__x______xx_x_xx_x_xxxx_, paired with the text of group entry 2.
        /// </summary>
        private static List<Tuple<_x___x_x_x_x_xxx___xx, string>> _xx_x____xxx_x__x_xx_x__(string line, int lineIndex) {
            var result = new List<Tuple<_x___x_x_x_x_xxx___xx, string>>();
            foreach (_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_ match in __xx_xxxxx___x___x___xxx._xxxxxx_xx_xx__xxxx_(line)) {
                var range = new _x___x_x_x_x_xxx___xx(
                    new __xxx__xx______x_____(lineIndex, match._x___xx_x_x_x_xxxxxxxxx),
                    new __xxx__xx______x_____(lineIndex, match._x___xx_x_x_x_xxxxxxxxx + match.__x______xx_x_xx_x_xxxx_));
                string language = match._x___xxxxx_x_______x_x_x[2]._xxx___x_x___x_x_xxxxx_x;
                // Keeps only the first space-separated word, so "abc def" becomes "abc". Text that
                // is empty or all spaces is kept unchanged.
                string[] words = language.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length != 0)
                    language = words[0];
                result.Add(new Tuple<_x___x_x_x_x_xxx___xx, string>(range, language));
            }
            return result;
        }

        public string _xxx_x__x___x____xxxx(__xxx__xx______x_____ position) {
            string line = _xx_____xxx_x_x_x_x____x(position.___xxxxxxxx__xx__xx__x__);
            if (line[position.___x_x___xx_x_xxxxxx__x_] != '\uF407')
                throw new Exception(__xxxxx_x__x_x__x_x_xx_("", "") + string.Format("{0}", position));
            string rest = line.Substring(position.___x_x___xx_x_xxxxxx__x_ + 1);
            int endIndex = rest.IndexOf('\uF407');
            if (endIndex == -1)
                throw new Exception(__xxxxx_x__x_x__x_x_xx_("x1%!x/\t\u001E\u001D\u000Fëæþ·êÊËÔÖ¤è¡¹©Ä\u008D\u009D\u008Col/wi\u0004", "º°s]Á\u0081X") + string.Format("{0}", position));
            return rest.Remove(endIndex);
        }

        /// <summary>
        /// Pairs each match's range with entry 2's full text, with no trimming to a first word.
        /// </summary>
        private static List<Tuple<_x___x_x_x_x_xxx___xx, string>> _xx___xxx_x__x_____xx__x(string line, int lineIndex) {
            var result = new List<Tuple<_x___x_x_x_x_xxx___xx, string>>();
            foreach (_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_ match in __x___xxxxx_x______x____.__xx_x___xx_x_x_x__xxxxx(line)) {
                var range = new _x___x_x_x_x_xxx___xx(
                    new __xxx__xx______x_____(lineIndex, match._x___xx_x_x_x_xxxxxxxxx),
                    new __xxx__xx______x_____(lineIndex, match._x___xx_x_x_x_xxxxxxxxx + match.__x______xx_x_xx_x_xxxx_));
                string content = match._x___xxxxx_x_______x_x_x[2]._xxx___x_x___x_x_xxxxx_x;
                result.Add(new Tuple<_x___x_x_x_x_xxx___xx, string>(range, content));
            }
            return result;
        }

        /// <summary>
        /// ranges is always a new list, even when the result is false. Matches come from the line
        /// after __xxx_xx_xx___x_xx__ rewrites it, and block-start lines are inspected as in the
        /// line test.
        /// </summary>
        private bool _x_xx____x_xx_xx__xx__xx(string line, int lineIndex, out List<_x___x_x_x_x_xxx___xx> ranges) {
            ranges = new List<_x___x_x_x_x_xxx___xx>();
            if (line == null || !_x_xx__x_xx_x_xxxx_xx__x(line, lineIndex, true))
                return false;
            line = __xxx_xx_xx___x_xx__(line, lineIndex);
            foreach (Tuple<_x___x_x_x_x_xxx___xx, string> entry in _xx_x____xxx_x__x_xx_x__(line, lineIndex))
                ranges.Add(entry.Item1);
            return ranges.Count > 0;
        }

        /// <summary>
        /// Chooses the candidate whose start or end column is nearest the position's column. The
        /// two modes skip candidates whose start, or whose end, lies within one column of it.
        /// </summary>
        public bool _______x_xx_xxxxxx_(__xxx__xx______x_____ position, out _x___x_x_x_x_xxx___xx range, out string language, _x________x_x__xxxxx_xxx mode = _x________x_x__xxxxx_xxx.___x_x_xxxx__x_x___xxxx_, bool inspectBlockStart = true) {
            string line = _xx_____xxx_x_x_x_x____x(position.___xxxxxxxx__xx__xx__x__);
            language = null;
            // Both ends start at the same static position, so a false result still leaves a
            // non-null range.
            range = new _x___x_x_x_x_xxx___xx(__xxx__xx______x_____._x_xx_x___x__xx_x_xx__x_, __xxx__xx______x_____._x_xx_x___x__xx_x_xx__x_);
            if (!_x_xx__x_xx_x_xxxx_xx__x(line, position.___xxxxxxxx__xx__xx__x__, inspectBlockStart))
                return false;
            line = __xxx_xx_xx___x_xx__(line, position.___xxxxxxxx__xx__xx__x__);
            int bestDistance = int.MaxValue;
            foreach (Tuple<_x___x_x_x_x_xxx___xx, string> entry in _xx_x____xxx_x__x_xx_x__(line, position.___xxxxxxxx__xx__xx__x__)) {
                _x___x_x_x_x_xxx___xx candidate = entry.Item1;
                int startDistance = Math.Abs(candidate.__xx____xx__xx_x__xxxxx_.___x_x___xx_x_xxxxxx__x_ - position.___x_x___xx_x_xxxxxx__x_);
                int endDistance = Math.Abs(candidate.__x_____xxxx_xxx_x_.___x_x___xx_x_xxxxxx__x_ - position.___x_x___xx_x_xxxxxx__x_);
                bool skip = (mode == _x________x_x__xxxxx_xxx._xx_xxx_______xxx___x && startDistance <= 1)
                    || (mode == _x________x_x__xxxxx_xxx._xxxx_____x__x_x_xx____ && endDistance <= 1);
                if (skip)
                    continue;
                // Comparisons are strict, so on a tie the earlier candidate stays. At column 10
                // with [2,8] and [12,20], the first gives a distance of 2 and the second's 2 does
                // not replace it.
                if (startDistance < bestDistance) {
                    bestDistance = startDistance;
                    range = candidate;
                    language = entry.Item2;
                }
                if (endDistance < bestDistance) {
                    bestDistance = endDistance;
                    range = candidate;
                    language = entry.Item2;
                }
            }
            // False only when no candidate survived the mode filter, including when the line
            // yields no matches.
            return bestDistance < int.MaxValue;
        }

        /// <summary>
        /// First searches the raw line's matches for one that contains the position. Only if the
        /// position is outside the inline-marker regions does it try the second match set.
        /// </summary>
        public bool ___x_xxxxxx___xx___x__x_(__xxx__xx______x_____ position, out _x___x_x_x_x_xxx___xx range) {
            string line = _xx_____xxx_x_x_x_x____x(position.___xxxxxxxx__xx__xx__x__);
            foreach (Tuple<_x___x_x_x_x_xxx___xx, string> entry in _xx_x____xxx_x__x_xx_x__(line, position.___xxxxxxxx__xx__xx__x__)) {
                if (entry.Item1._xxxx_x_x_x___xxx_x__(position)) {
                    range = entry.Item1;
                    return true;
                }
            }
            if (!_______x____xxxxx__x_x_(position, position, false, false)) {
                foreach (Tuple<_x___x_x_x_x_xxx___xx, string> entry in _xx___xxx_x__x_____xx__x(line, position.___xxxxxxxx__xx__xx__x__)) {
                    if (entry.Item1._xxxx_x_x_x___xxx_x__(position)) {
                        range = entry.Item1;
                        return true;
                    }
                }
            }
            // On failure range is null, unlike _______x_xx_xxxxxx_, which leaves a placeholder
            // range.
            range = null;
            return false;
        }

        /// <summary>
        /// Scans each line from start's line to end's line and returns at the first line that
        /// qualifies.
        /// </summary>
        public bool _______x____xxxxx__x_x_(__xxx__xx______x_____ start, __xxx__xx______x_____ end, bool excludeBlockStart = false, bool inspectBlockStart = false) {
            for (int lineIndex = start.___xxxxxxxx__xx__xx__x__; lineIndex <= end.___xxxxxxxx__xx__xx__x__; lineIndex++) {
                string line = _xx_____xxx_x_x_x_x____x(lineIndex);
                if (_x_xx__x_xx_x_xxxx_xx__x(line, lineIndex, inspectBlockStart)) {
                    List<_x___x_x_x_x_xxx___xx> ranges;
                    // With excludeBlockStart, a span whose start and end both equal a found
                    // range's start is rejected. This is the only path through a line-level match
                    // that can give false.
                    if (excludeBlockStart && _x_xx____x_xx_xx__xx__xx(line, lineIndex, out ranges)) {
                        foreach (_x___x_x_x_x_xxx___xx range in ranges) {
                            if (start == range.__xx____xx__xx_x__xxxxx_ && end == range.__xx____xx__xx_x__xxxxx_)
                                return false;
                        }
                    }
                    return true;
                }
                if (__x__x_____xx__x___x_xx_(line)) {
                    // Inline-marker lines strictly between the start and end lines count at once.
                    if (lineIndex != start.___xxxxxxxx__xx__xx__x__ && lineIndex != end.___xxxxxxxx__xx__xx__x__)
                        return true;
                    // Columns clip only on the start and end lines. A start on an earlier line
                    // makes fromColumn 0, so zero markers are counted and the count is even.
                    int fromColumn = lineIndex == start.___xxxxxxxx__xx__xx__x__ ? start.___x_x___xx_x_xxxxxx__x_ : 0;
                    int toColumn = lineIndex == end.___xxxxxxxx__xx__xx__x__ ? end.___x_x___xx_x_xxxxxx__x_ : line.Length;
                    if (WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF400')) {
                        int markerCount = 0;
                        for (int i = 0; i < fromColumn && i < line.Length; i++) {
                            if (line[i] == '\uF400')
                                markerCount++;
                        }
                        if (markerCount % 2 == 0)
                            return true;
                        for (int i = fromColumn; i < toColumn; i++) {
                            if (line[i] == '\uF400')
                                return true;
                        }
                    }
                    int blockMarkerIndex = line.IndexOf('\uF406');
                    if (blockMarkerIndex != -1 && blockMarkerIndex < toColumn)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the line before lineIndex, so lineIndex must be at least 1.
        /// </summary>
        internal bool _xx_xxx_xxx_x_xxx__x_x(int lineIndex) {
            string line = _x_x__x__x__x___x_xxxx_[lineIndex - 1];
            return line.Length == __xxxx__________xxxxxxx_ && line[0] == '\uF405';
        }

        /// <summary>
        /// Collects boundary positions in start/end order and pairs them into ranges. Each run of
        /// consecutive lines without markers or block status becomes a single range from column 0
        /// of its first line to the end of its last line.
        /// </summary>
        internal List<_x___x_x_x_x_xxx___xx> ____xx__x___xx_x__x___x_() {
            var boundaries = new List<__xxx__xx______x_____>();
            bool inPlainRun = false;
            for (int lineIndex = 0; lineIndex < _x_x__x__x__x___x_xxxx_.Count; lineIndex++) {
                string line = _x_x__x__x__x___x_xxxx_[lineIndex];
                int markerIndex = line.IndexOf('\uF400');
                int blockMarkerIndex = line.IndexOf('\uF406');
                bool isBlockLine = _x_x_xx_xxxxx_x__x___xx(line) || _xxxxxxx__x__xx_x_xxx___(line);
                if (markerIndex == -1 && blockMarkerIndex == -1 && !isBlockLine) {
                    if (!inPlainRun) {
                        boundaries.Add(new __xxx__xx______x_____(lineIndex, 0));
                        inPlainRun = true;
                    }
                } else {
                    bool endsRun = markerIndex != -1 | isBlockLine;
                    if (inPlainRun & endsRun)
                        boundaries.Add(new __xxx__xx______x_____(lineIndex - 1, _x_x__x__x__x___x_xxxx_[lineIndex - 1].Length));
                    if (!inPlainRun && !endsRun)
                        boundaries.Add(new __xxx__xx______x_____(lineIndex, 0));
                    inPlainRun = false;
                    if (!isBlockLine) {
                        bool inside = !endsRun;
                        for (int i = 0; i < line.Length; i++) {
                            if (line[i] == '\uF400') {
                                boundaries.Add(new __xxx__xx______x_____(lineIndex, i + (inside ? 0 : 1)));
                                inside = !inside;
                            } else if (line[i] == '\uF406') {
                                if (inside)
                                    boundaries.Add(new __xxx__xx______x_____(lineIndex, i));
                                inside = false;
                                break;
                            }
                        }
                        if (inside)
                            boundaries.Add(new __xxx__xx______x_____(lineIndex, line.Length));
                    }
                }
            }
            // A run still open after the last line is closed with _xx__xxxx___xxx___x_xx_.
            if (inPlainRun)
                boundaries.Add(_xx__xxxx___xxx___x_xx_);
            var ranges = new List<_x___x_x_x_x_xxx___xx>();
            // Pairing reads boundaries[i + 1], so every start added above must be matched by an
            // end.
            for (int i = 0; i < boundaries.Count; i += 2)
                ranges.Add(new _x___x_x_x_x_xxx___xx(boundaries[i], boundaries[i + 1]));
            return ranges;
        }

    }

}
