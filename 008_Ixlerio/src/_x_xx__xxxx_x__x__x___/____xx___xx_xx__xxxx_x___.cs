/*
 * Part of a text controller that keeps document lines as strings with private-use marker
 * characters inside them, and answers questions about those markers. The mode properties and the
 * insert and empty flags gate the point and span checks. Those checks end in one core scan that
 * walks the lines in a span, pairs up toggle markers and stops at a stop marker. Two image-link
 * matchers turn matches into single-line ranges, used to find the nearest or enclosing link. The
 * range builders turn the same marker pairing into lists of open spans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    public partial class ____xx___xx_xx__xxxx_x__ //Text controller
    {
        /// <summary>
        /// Current mode; the navigation and selection properties compare it against two members of
        /// its enum.
        /// </summary>
        public __x___xxxx__xxxx_x___x_ _x_xxx___x_xx___xx_xx__x;
        //==Formats
        public const char __xxx__x__xx_x_xx__xxx_x = '\uF400';
        /// <summary>
        /// The markers from here on are private-use code points, so they cannot clash with ordinary
        /// typed text. Their meaning comes only from how the methods below test for them.
        /// </summary>
        public const char __x_x_xx__x_x_x_x___x___ = '\uF401';
        public const char _x_xxx_x_x___x__x_x__xx_ = '\uF402';
        public const char _x__x____xx___xxxx_xx_x = '\uF403';
        public const char _xxxx_xxx_x__x__x_xxxxxx = '\uF404';
        public const char ___xx_xx_x_____x___x___x = '\uF405';
        public const char _x__xxx__xxxx_x_xxx_x__ = '\uF406';
        public const char _xxxxxxxx____xx__x_xx_xx = '\uF407';
        public const char __x__x_x__x__xx___xxxx_ = '\uF408';
        public const char ____xx_x_x_xx__x___xx = '\uF409';
        public const char _x__xx__xxxxxxx_x_x__xxx = '\uF50A'; //*
        //==For Change
        private const int _x___x_xxxxxxx_xxxx___x_ = 10;
        private ____x_x_x_x_xx_xxx__xxx_ _xxx_x_______x___xx;
        public EventHandler _x___x___x_x___x_x_xx;
        public EventHandler __xx_x_xxxx__xx_x_x_;
        public EventHandler<_x_xx_x___xx_xxxx__x_xx> _x_x___xxxx___xx____x__;
        public EventHandler<_x_xx_x___xx_xxxx__x_xx> ___x__x_x______x_x_xx_x;
        public EventHandler<_x_xx_x___xx_xxxx__x_xx> ____xxxxx_xxxxxx__x___x;
        public EventHandler<_x_xx_x___xx_xxxx__x_xx> _xx_xx___xx_x__xx__x__x;
        public EventHandler<_x_xx_x___xx_xxxx__x_xx> ___x_x__x_xx___x____xxxx; 
        public EventHandler<____xx_x___xx_xx___xx_x> _xxxxx_x__x_xx_xxx__xx_;
        public EventHandler<____xx_x___xx_xx___xx_x> __x_xxx_x_x___x_x_xx_x__;


        //==Statuses for rendering
        private bool ___x_x____x_____x___x_;
        private bool _xxx_xxxxx__x_x_x__xxx_x;
        private bool __x__x_x_xxxxx_xx__xxx__;
            
        //==Image sizes
        private const long __xx___xxxx______x___xx_ = 500000L;
        private const long __xx_x______xxx_xxxx__xx = 1000000L;

        //==Spliting characters
        public const char _xxxxx_xxx___xx__xxxx___ = '\u200B';


        /// <summary>
        /// Rewrites every stored line in place by index, so the loop bound is the line count when
        /// each pass begins.
        /// </summary>
        internal void _x_xxx_x__xx_xx_xxx____x()
        {
            for(int i = 0;i < this._xxxxx_x_x_x_xxx_x_x___x.Count; ++i)
            {
                this._xxx_x_xxx__x_____x(i);
            }
        }


        /// <summary>
        /// Reassigns the line only when it holds the marker, so lines without it keep their
        /// existing string instance.
        /// </summary>
        public void _xxx_x_xxx__x_____x(int lineIndex)
        {
            if (this._xxxxx_x_x_x_xxx_x_x___x[lineIndex].Contains(_x__xx__xxxxxxx_x_x__xxx))
            {
                this._xxxxx_x_x_x_xxx_x_x___x[lineIndex] = _x_xxx_x__xx_xx_xxx____x(this._xxxxx_x_x_x_xxx_x_x___x[lineIndex]);
            }
        }



        internal static string _x_xxx_x__xx_xx_xxx____x(string text)
        {
            return text.Replace(_x__xx__xxxxxxx_x_x__xxx, '*');
        }
        //==Bool
        //=Status
        /// <summary>
        /// Returns True if the curent mode is Navigation.
        /// </summary>
        public bool __x___x_x_x_xx_x_xx__xxx 
        { 
            get 
            {
                return _x_xxx___x_xx___xx_xx__x == __x___xxxx__xxxx_x___x_._x___x_x___x__xxxxx___; 
            }
        }
        /// <summary>
        /// Returns True if the current mode is Selection
        /// </summary>
        public bool __xx_x__x_xxxxxx___ 
        { 
            get 
            { 
                return this._x_xxx___x_xx___xx_xx__x == __x___xxxx__xxxx_x___x_._xxx_x__xx_____xx__; 
            }
        }
        /// <summary>
        /// Is on INSERT mode
        /// </summary>
        public bool ____xxx_x___xxx_xx_xxx__
        {
            // The setter is private, so only this class can switch insert mode on or off.
            get;
            private set;
        }
        /// <summary>
        /// Returns True if the current text is empty.
        /// </summary>
        public bool _xx_xxx___x_x____xxxx_x_ 
        { 
            // Publicly settable. When set, the non-strict span check treats any span as matching
            // before it scans any line.
            get;
            set; 
        }
        //=--Editablity
        public bool ___xx_____x_xxxxxx___x_(_x______x_xx____x_x_x_xx position, bool useEmptyFlag = true, bool checkRanges = false)
        {
            // A caret is a zero-width span, so the point check is the span check with start equal
            // to end.
            return this.__xx_xxx_x___x_x____(position, position, useEmptyFlag, checkRanges);
        }
        public bool _____x___xx__xxxx_xx___x(_x______x_xx____x_x_x_xx position, bool useEmptyFlag = true, bool checkRanges = false)
        {
            // Point form of the strict span check. That check does not consult useEmptyFlag.
            return this.___x____x_xx_xxxxx__xx__(position, position, useEmptyFlag, checkRanges);
        }
        public bool _xxx_xxxx_xxxx___xx__xx(_x______x_xx____x_x_x_xx position)
        {
            // Outside selection mode this check always fails.
            if (!this.__xx_x__x_xxxxxx___) return false;
            string line = this.___xx_x__xx_xx_xxxx_x_xx(position.__x_xxx__x____xxx_x_xxx); 
            // A null line, or a line without this marker, has nothing to pair up, so every column
            // passes.
            if (line == null || !line.Contains(__x__x_x__x__xx___xxxx_)) 
            {
                return true; 
            }
            int count = 0;
            for (int i = 0; i < position._x__x__xxx__x__xx__xx_x_; i++) 
            {
                if (line[i] == __x__x_x__x__xx___xxxx_) 
                {
                    count++; 
                }
            }
            return count % 2 == 0;
        }
        public bool _x_xx____x__x_x_x__x_x_(_x______x_xx____x_x_x_xx position)
        {
            // Insert mode passes without looking at the text.
            if (this.____xxx_x___xxx_xx_xxx__)
            {
                return true;
            }
            // With no lines at all nothing can match.
            if (this._xxx_xxxx__xx_xx_x___xx_ == 0)
            {
                return false;
            }
            // Passes when the position's line contains the toggle marker anywhere, whatever the
            // column. The line must not be null here.
            if(this.___xx_x__xx_xx_xxxx_x_xx(position.__x_xxx__x____xxx_x_xxx).IndexOf(__xxx__x__xx_x_xx__xxx_x) != -1)
            {
                return true;
            }
            return false;


        }
        public bool __xx_xxx_x___x_x____(_x______x_xx____x_x_x_xx start, _x______x_xx____x_x_x_xx end, bool useEmptyFlag = true, bool checkRanges = false)
        {

            // The empty flag short-circuits only when the caller opts in; otherwise the core scan
            // runs with strict off.
            if (useEmptyFlag && this._xx_xxx___x_x____xxxx_x_)
            {
                return true;
            }

            return this._x___x__xx_____xxxx__xx_(start, end, checkRanges);
        }
        public bool ___x____x_xx_xxxxx__xx__(_x______x_xx____x_x_x_xx start, _x______x_xx____x_x_x_xx end, bool useEmptyFlag = true, bool checkRanges = false)
        {
            // Always scans strictly. The empty flag is never looked at on this path.
            return this._x___x__xx_____xxxx__xx_(start, end, checkRanges, true);
        }

        //=--Format
        private bool __xxx_x_____xx_xxx_x__(string text)
        {
            // The toggle marker or the stop marker: either one means the core scan must inspect
            // columns on that line.
            return text.Contains(__xxx__x__xx_x_xx__xxx_x) || text.Contains(_x__xxx__xxxx_x_xxx_x__);
        }
        public static bool ___x___x__xx_x___x__x___(string text, out char? marker)
        {
            if (text.Contains(__x_x_xx__x_x_x_x___x___))
            {
                marker = __x_x_xx__x_x_x_x___x___;
                return true;
            }
            if (text.Contains(_x_xxx_x_x___x__x_x__xx_))
            {
                marker = _x_xxx_x_x___x__x_x__xx_;
                return true;
            }
            if (text.Contains(_x__x____xx___xxxx_xx_x))
            {
                marker = _x__x____xx___xxxx_xx_x;
                return true;
            }
            if (text.Contains(___xx_xx_x_____x___x___x))
            {
                marker = ___xx_xx_x_____x___x___x;
                return true;
            }
            marker = null;
            return false;
        }
        private bool _xx___x_x___x_____x_xxx(string text, int lineIndex, bool strict)
        {
            char? marker = null;
            // A null text counts as marked. With strict on, its marker stays null, so the strict
            // branch also returns true.
            if (text == null || ___x___x__xx_x___x__x___(text, out marker))
            {
                if (strict)
                {
                    if (marker != _x_xxx_x_x___x__x_x__xx_) 
                    {
                        return true;
                        
                    }
                }
                else 
                { 
                    return true; 
                }
            }


            
            // For a line that passes the helper test, looks up the id tied to the line and its
            // start and end positions. It reports a match only when those positions lie on
            // different lines.
            if (this._xx_x__x_xx____x___x____(text))
            {
                Guid id = this._x__x__x___x___x_xx_____(lineIndex);
                _x______x_xx____x_x_x_xx start;
                _x______x_xx____x_x_x_xx end;
                this.___x_xx_xx___x___xxxxx__(id, false, out start, out end);
                return !(start.__x_xxx__x____xxx_x_xxx == end.__x_xxx__x____xxx_x_xxx);
            }
            return false;
        }
        private static string ___x__x_xx_x_xx__x_xx(string data, string key)
        {
            // The seed is the char sum of the first four key characters, wrapped to 16 bits by the
            // cast.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                // Each character is XORed with (seed + 7·i) mod 255, so the mask changes with the
                // index. Running the result through again with the same key restores the input.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
        public bool _xxxx_xx___x_xx___x_xx(string text)
        {
            List<_xxxx_xxxxxxxxxx__xx_> ranges;
            if (!text.Contains(__x_x_xx__x_x_x_x___x___) || this.___x___xxxxxx__x__x_x__(text, -1, out ranges)) 
            {
                if (!text.Contains(_x__x____xx___xxxx_xx_x))
                {
                    return text.Contains(___xx_xx_x_____x___x___x);
                }
            }
            return true;
        }
        internal bool __x_____x____xxxxxxx_xxx(int lineIndex)
        {
            return __xxx_x_____xx_xxx_x__(___xx_x__xx_xx_xxxx_x_xx(lineIndex));
        }
        internal bool ___xx_xxx____xxx_xxx_xx_(int lineIndex)
        {
            string blob = this.___xx_x__xx_xx_xxxx_x_xx(lineIndex);
            return blob != null && (blob.Contains(_x__x____xx___xxxx_xx_x) || blob.Contains(___xx_xx_x_____x___x___x));
        }
        internal bool ____x__xxx__x__xx____x_x(int lineIndex)
        {
            while (lineIndex > 0)
            {
                lineIndex--;
                if (!this.___xx_xxx____xxx_xxx_xx_(lineIndex))
                    return false;
            }
            return true;
        }

        internal bool __x_xx__________x_x__x_(int lineIndex, bool strict)
        {
            return this._xx___x_x___x_____x_xxx(this.___xx_x__xx_xx_xxxx_x_xx(lineIndex), lineIndex, strict);
        }
        private static List<Tuple<_xxxx_xxxxxxxxxx__xx_, string>> ___xxxxx___xx_____xxxx(string text, int lineIndex)
        {
            List<Tuple<_xxxx_xxxxxxxxxx__xx_, string>> result = new List<Tuple<_xxxx_xxxxxxxxxx__xx_, string>>();
            // Every match becomes a range on lineIndex from its start column to start plus length,
            // so ranges never span lines.
            foreach (ImageLinkReplacerBase.ImageLinkMatch match in _x___x__xxx_x___x____x__._x_x____x___x_____x_x__x(text))
            {
                _xxxx_xxxxxxxxxx__xx_ range = new _xxxx_xxxxxxxxxx__xx_(new _x______x_xx____x_x_x_xx(lineIndex, match.___x_x_x_xxxx_x________), new _x______x_xx____x_x_x_xx(lineIndex, match.___x_x_x_xxxx_x________ + match._x_x_xx_x__x_xxx__x__x__));
                string name = match._xxxx_x_x______xx__xx__x[2]._x___xxxxx___x_x_x_x;
                // Keeps only the first space-separated word of entry 2, so "pic.png 200x100"
                // yields "pic.png". A value made only of spaces is left unchanged.
                string[] parts = name.Split(new char[]
                {
                    ' '
                }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length != 0)
                {
                    name = parts[0];
                }
                Tuple<_xxxx_xxxxxxxxxx__xx_, string> item = new Tuple<_xxxx_xxxxxxxxxx__xx_, string>(range, name);
                result.Add(item);
            }
            return result;
        }


        public string _xx__x_xxxxx__xx_xx__xx(_x______x_xx____x_x_x_xx position)
        {
            string line = this.___xx_x__xx_xx_xxxx_x_xx(position.__x_xxx__x____xxx_x_xxx);
            // The position must sit exactly on a delimiter. Otherwise this throws with a message
            // decoded at run time and followed by the position.
            if (line[position._x__x__xxx__x__xx__xx_x_] != _xxxxxxxx____xx__x_xx_xx)
                throw new System.Exception($"{___x__x_xx_x_xx__x_xx(@"Óìýñì:0}{2ÅÓ°£¥±°Î", @"øû÷")}{position}");
            string rest = line.Substring(position._x__x__xxx__x__xx__xx_x_ + 1);
            int end = rest.IndexOf(_xxxxxxxx____xx__x_xx_xx);
            if (end == -1)
                throw new System.Exception($"{___x__x_xx_x_xx__x_xx("ÖëÏ×\u008EÅÓ°£¥±°\u0088Í\u0080\u0094dm}}?HB@\u001B$&%9:E\r\u0007Z", @"øû÷")}{position}");
            return rest.Remove(end);
        }
        private static List<Tuple<_xxxx_xxxxxxxxxx__xx_, string>> _____x__xxx_x_xxxxx_x__x(string text, int lineIndex)
        {
            List<Tuple<_xxxx_xxxxxxxxxx__xx_, string>> result = new List<Tuple<_xxxx_xxxxxxxxxx__xx_, string>>();

            // Same range building as the first matcher but with the second matcher, and the name
            // from entry 2 is kept whole.
            foreach (ImageLinkReplacerBase.ImageLinkMatch match in _x__x_xxxxxxx__xxxxxx__x._x__xx_x_x_xxx_xxx_xxx_x (text))
            {
                _xxxx_xxxxxxxxxx__xx_ range = new _xxxx_xxxxxxxxxx__xx_(
                    new _x______x_xx____x_x_x_xx(lineIndex, match.___x_x_x_xxxx_x________),
                    new _x______x_xx____x_x_x_xx(lineIndex, match.___x_x_x_xxxx_x________ + match._x_x_xx_x__x_xxx__x__x__)
                );
                string name = match._xxxx_x_x______xx__xx__x[2]._x___xxxxx___x_x_x_x;

                Tuple<_xxxx_xxxxxxxxxx__xx_, string> item = new Tuple<_xxxx_xxxxxxxxxx__xx_, string>(range, name);

                result.Add(item);
            }

            return result;
        }
        private bool ___x___xxxxxx__x__x_x__(string text, int lineIndex, out List<_xxxx_xxxxxxxxxx__xx_> ranges)
        {
            // The out list is always created, so callers get an empty list rather than null when
            // this returns false.
            ranges = new List<_xxxx_xxxxxxxxxx__xx_>();
            if (text == null || !this._xx___x_x___x_____x_xxx(text, lineIndex, true))
                return false;
            // The line is transformed by a helper before matching, so ranges are measured in the
            // transformed text's columns.
            text = this._xx__x____xx___xx_xxx_x(text, lineIndex);
            foreach (Tuple<_xxxx_xxxxxxxxxx__xx_, string> tuple in ___xxxxx___xx_____xxxx(text, lineIndex))
                ranges.Add(tuple.Item1);
            return ranges.Count > 0;
        }
        public bool _x____x___x_xx___xxxx(_x______x_xx____x_x_x_xx position, out _xxxx_xxxxxxxxxx__xx_ range, out string name, _xx_________xx_x_x_x_x mode = _xx_________xx_x_x_x_x.___xx_____xx__x____xxx__, bool strict = true)
        {
            string line = this.___xx_x__xx_xx_xxxx_x_xx(position.__x_xxx__x____xxx_x_xxx);
            name = null;
            // The out range starts as a pair of a static position value. It stays that way when no
            // candidate is chosen.
            range = new _xxxx_xxxxxxxxxx__xx_(_x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x, _x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x);
            if (!this._xx___x_x___x_____x_xxx(line, position.__x_xxx__x____xxx_x_xxx, strict))
            {
                return false;
            }
            line = this._xx__x____xx___xx_xxx_x(line, position.__x_xxx__x____xxx_x_xxx);
            int best = int.MaxValue;
            foreach (Tuple<_xxxx_xxxxxxxxxx__xx_, string> tuple in ___xxxxx___xx_____xxxx(line, position.__x_xxx__x____xxx_x_xxx))
            {
                _xxxx_xxxxxxxxxx__xx_ candidate = tuple.Item1;
                int startDistance = Math.Abs(candidate.___xx__xxxx_x_x__._x__x__xxx__x__xx__xx_x_ - position._x__x__xxx__x__xx__xx_x_);
                int endDistance = Math.Abs(candidate._xxxx___xx__x__xxxx_x_xx._x__x__xxx__x__xx__xx_x_ - position._x__x__xxx__x__xx__xx_x_);
                // One mode skips links whose start is within one column of the caret, the other
                // skips links whose end is. The default mode skips none.
                if ((!(mode == _xx_________xx_x_x_x_x.__x__xxxxx___x_xxx_) || startDistance > 1) && (!(mode == _xx_________xx_x_x_x_x._xx_x_xx__x_xx__xxxxxxx_) || endDistance > 1))
                {
                    // Start and end distances both compete for the best value, and a tie keeps the
                    // earlier candidate. At column 10 with links [2,8] and [12,20], the first wins
                    // through its end distance of 2, and the second's start distance of 2 does not
                    // replace it.
                    if (startDistance < best)
                    {
                        best = startDistance;
                        range = candidate;
                        name = tuple.Item2;
                    }
                    if (endDistance < best)
                    {
                        best = endDistance;
                        range = candidate;
                        name = tuple.Item2;
                    }
                }
            }
            return best < int.MaxValue;
        }
        public bool _xxx__x_xx_____x____x__x(_x______x_xx____x_x_x_xx position, out _xxxx_xxxxxxxxxx__xx_ range)
        {
            string line = this.___xx_x__xx_xx_xxxx_x_xx(position.__x_xxx__x____xxx_x_xxx);
            foreach (Tuple<_xxxx_xxxxxxxxxx__xx_, string> tuple in ___xxxxx___xx_____xxxx(line, position.__x_xxx__x____xxx_x_xxx))
            {
                _xxxx_xxxxxxxxxx__xx_ candidate = tuple.Item1;
                // The first link whose range accepts the position wins, even if a later one also
                // would.
                if (candidate.__xx__xx_xx___xxx_xxx___(position))
                {
                    range = candidate;
                    return true;
                }
            }
            // The second matcher is consulted only when the core scan, with range checks and
            // strict mode off, reports nothing for this caret.
            if (!this._x___x__xx_____xxxx__xx_(position, position, false, false))
            {
                foreach (Tuple<_xxxx_xxxxxxxxxx__xx_, string> tuple2 in _____x__xxx_x_xxxxx_x__x(line, position.__x_xxx__x____xxx_x_xxx))
                {
                    _xxxx_xxxxxxxxxx__xx_ candidate2 = tuple2.Item1;
                    if (candidate2.__xx__xx_xx___xxx_xxx___(position))
                    {
                        range = candidate2;
                        return true;
                    }
                }
            }
            // The out range is null on failure here, unlike the placeholder used by the
            // nearest-link search.
            range = null;
            return false;
        }
        public bool _x___x__xx_____xxxx__xx_(_x______x_xx____x_x_x_xx start, _x______x_xx____x_x_x_xx end, bool checkRanges = false, bool strict = false)
        {
            // Lines are scanned top to bottom and the first decisive line settles the result.
            // Lines with no marker of interest are skipped.
            for (int lineIndex = start.__x_xxx__x____xxx_x_xxx; lineIndex <= end.__x_xxx__x____xxx_x_xxx; lineIndex++)
            {
                string line = this.___xx_x__xx_xx_xxxx_x_xx(lineIndex);
                if (this._xx___x_x___x_____x_xxx(line, lineIndex, strict))
                {
                    if (checkRanges)
                    {
                        List<_xxxx_xxxxxxxxxx__xx_> ranges;
                        if (this.___x___xxxxxx__x__x_x__(line, lineIndex, out ranges))
                        {
                            foreach (_xxxx_xxxxxxxxxx__xx_ range in ranges)
                            {
                                // Only a caret sitting exactly on a link's start column is excused
                                // on a matching line. Any other span on that line still returns
                                // true.
                                if (start == range.___xx__xxxx_x_x__ && end == range.___xx__xxxx_x_x__)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    return true;
                }
                else
                {
                    if (this.__xxx_x_____xx_xxx_x__(line))
                    {
                        // A line strictly between the start and end lines is taken whole, so any
                        // marker on it decides the result.
                        if (lineIndex != start.__x_xxx__x____xxx_x_xxx && lineIndex != end.__x_xxx__x____xxx_x_xxx)
                        {
                            return true;
                        }
                        // Columns are clipped to the span on the first and last lines; other lines
                        // run from 0 to their full length.
                        int from = (lineIndex == start.__x_xxx__x____xxx_x_xxx) ? start._x__x__xxx__x__xx__xx_x_ : 0;
                        int to = (lineIndex == end.__x_xxx__x____xxx_x_xxx) ? end._x__x__xxx__x__xx__xx_x_ : line.Length;
                        if (line.Contains(__xxx__x__xx_x_xx__xxx_x))
                        {
                            int markerCount = 0;
                            for (int i = 0; i < from && i < line.Length; i++)
                            {
                                if (line[i] == __xxx__x__xx_x_xx__xxx_x)
                                {
                                    markerCount++;
                                }
                            }
                            if (markerCount % 2 == 0)
                            {
                                return true;
                            }
                            // With an odd count, a toggle marker inside [from, to) still returns
                            // true, because the span crosses a boundary.
                            for (int j = from; j < to; j++)
                            {
                                if (line[j] == __xxx__x__xx_x_xx__xxx_x)
                                {
                                    return true;
                                }
                            }
                        }
                        int stopIndex = line.IndexOf(_x__xxx__xxxx_x_xxx_x__);
                        // A stop marker before the end column returns true; one at or past it does
                        // not affect this line.
                        if (stopIndex != -1 && stopIndex < to)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        internal bool __xxxxx___x__x__xxx_x___(int lineNumber) 
        {
            string line = this._xxxxx_x_x_x_xxx_x_x___x[lineNumber - 1];
            return (line.Length == _x_x__x_x_xxxxx_xxxxxx_ && line[0] == '\uF405');
        }
        internal List<_xxxx_xxxxxxxxxx__xx_> ___x__xxxx____x____x__()
        {
            List<_x______x_xx____x_x_x_xx> points = new List<_x______x_xx____x_x_x_xx>();
            // Tracks whether consecutive lines with no markers are being merged into one run that
            // spans several lines.
            bool inPlainRun = false;
            for (int lineIndex = 0; lineIndex < this._xxxxx_x_x_x_xxx_x_x___x.Count; lineIndex++)
            {
                string blob = this._xxxxx_x_x_x_xxx_x_x___x[lineIndex];
                int formatIndex = blob.IndexOf(__xxx__x__xx_x_xx__xxx_x);
                int stopIndex = blob.IndexOf(_x__xxx__xxxx_x_xxx_x__);
                bool isSpecial = _xxxx_xx___x_xx___x_xx(blob) || this._xx_x__x_xx____x___x____(blob);
                if (formatIndex != -1 || stopIndex != -1 || isSpecial)
                {
                    // A run is closed at the end of the previous line only when this line has a
                    // toggle marker or is special. A line with only a stop marker carries the run
                    // on instead.
                    if (inPlainRun && (formatIndex != -1 || isSpecial))
                    {
                        points.Add(new _x______x_xx____x_x_x_xx(lineIndex - 1, this._xxxxx_x_x_x_xxx_x_x___x[lineIndex - 1].Length));
                    }
                    // A line with only a stop marker, outside a run, opens at column 0 and is
                    // closed at the stop marker below.
                    if (!inPlainRun && formatIndex == -1 && !isSpecial)
                    {
                        points.Add(new _x______x_xx____x_x_x_xx(lineIndex, 0));
                    }
                    inPlainRun = false;
                    // Special lines add no points at all, so they are left out of every range.
                    if (!isSpecial)
                    {
                        // Without a toggle marker, scanning starts open, which either continues a
                        // merged run or uses the column-0 point just added.
                        bool open = formatIndex == -1;
                        for (int i = 0; i < blob.Length; i++)
                        {
                            if (blob[i] == __xxx__x__xx_x_xx__xxx_x)
                            {
                                points.Add(new _x______x_xx____x_x_x_xx(lineIndex, i + (open ? 0 : 1)));
                                open = !open;
                            }
                            else if (blob[i] == _x__xxx__xxxx_x_xxx_x__)
                            {
                                // A stop marker closes any open span at its column and ends
                                // scanning of the line. Nothing after it becomes open.
                                if (open)
                                {
                                    points.Add(new _x______x_xx____x_x_x_xx(lineIndex, i));
                                }
                                open = false;
                                break;
                            }
                        }
                        // A toggle region left unclosed extends to the end of the line.
                        if (open)
                        {
                            points.Add(new _x______x_xx____x_x_x_xx(lineIndex, blob.Length));
                            open = false;
                        }
                    }
                }
                else if (!inPlainRun)
                {
                    points.Add(new _x______x_xx____x_x_x_xx(lineIndex, 0));
                    inPlainRun = true;
                }
            }
            if (inPlainRun)
            {
                // A run still open at the last line is closed with a stored end position rather
                // than that line's length.
                points.Add(this._x_xxxx_xx__xx_xxxx____x);
            }
            List<_xxxx_xxxxxxxxxx__xx_> list = new List<_xxxx_xxxxxxxxxx__xx_>();
            // Points are paired in order, so each open point must be followed by its close point.
            for (int k = 0; k < points.Count; k += 2)
            {
                list.Add(new _xxxx_xxxxxxxxxx__xx_(points[k], points[k + 1]));
            }
            return list;
        }
        internal List<_xxxx_xxxxxxxxxx__xx_> _x___xxx__x___xxx___x_(int lineIndex)
        {
            List<_x______x_xx____x_x_x_xx> points = new List<_x______x_xx____x_x_x_xx>();
            int row = lineIndex;
            string blob = this._xxxxx_x_x_x_xxx_x_x___x[row];
            int formatIndex = blob.IndexOf(__xxx__x__xx_x_xx__xxx_x);
            int stopIndex = blob.IndexOf(_x__xxx__xxxx_x_xxx_x__);
            // A line with no toggle or stop marker is a single range covering the whole line.
            // Unlike the document-wide version, nothing is merged across lines and special lines
            // are not excluded.
            if (formatIndex == -1 && stopIndex == -1)
            {
                points.Add(new _x______x_xx____x_x_x_xx(row, 0));
                points.Add(new _x______x_xx____x_x_x_xx(row, blob.Length));
            }
            else
            {
                bool open = formatIndex == -1;
                if (open)
                {
                    points.Add(new _x______x_xx____x_x_x_xx(row, 0));
                }
                for (int i = 0; i < blob.Length; i++)
                {
                    if (blob[i] == __xxx__x__xx_x_xx__xxx_x)
                    {
                        points.Add(new _x______x_xx____x_x_x_xx(row, i + (open ? 0 : 1)));
                        open = !open;
                    }
                    else if (blob[i] == _x__xxx__xxxx_x_xxx_x__)
                    {
                        if (open)
                        {
                            points.Add(new _x______x_xx____x_x_x_xx(row, i));
                        }
                        open = false;
                        break;
                    }
                }
                if (open)
                {
                    points.Add(new _x______x_xx____x_x_x_xx(row, blob.Length));
                }
            }
            List<_xxxx_xxxxxxxxxx__xx_> list = new List<_xxxx_xxxxxxxxxx__xx_>();
            for (int j = 0; j < points.Count; j += 2)
            {
                list.Add(new _xxxx_xxxxxxxxxx__xx_(points[j], points[j + 1]));
            }
            return list;
        }





        public bool _xx_xxxx_x___xxx_____xx(Guid id)
        {
            _x______x_xx____x_x_x_xx start;
            _x______x_xx____x_x_x_xx end;
            this.___x_xx_xx___x___xxxxx__(id, false, out start, out end);
            // True when the id's start and end positions coincide, with the lookup run using the
            // same false flag as the line-block test.
            return start == end;
        }

        public int _xxx_xxxx__xx_xx_x___xx_ { get { return _xxxxx_x_x_x_xxx_x_x___x.Count; } }
        public string ____x_xxx______x__x__xxx(Guid id) { return _x______x___x_x___x_x__[id]._x__xxx_xxxxxxx______x_x; } 
        /// <summary>
        /// ToList returns a new list of the keys, so callers can change it without touching the
        /// stored entries.
        /// </summary>
        public List<Guid> ___x___x__x___xxxx_x____ { get { return _x______x___x_x___x_x__.Keys.ToList(); } }
        /// <summary>
        /// Looks up the entry by id with the indexer, so every id passed in must already be a
        /// stored key.
        /// </summary>
        public int _______xxxx___xxx__x__x_(Guid id) { return _x______x___x_x___x_x__[id].______xx_____xx_xxx__x_; }
        public int _xx_x_x__x_x_xxx__xxx__x(Guid id) { return _x______x___x_x___x_x__[id].__x__x_x_xx_______xx__; }




    }
}
