/*
 * Analyses line text held in `_xxxxx_xx__x_x_x___x_`, where private-use characters act as markers.
 * Some are inline pair delimiters, one cuts off the rest of a line, and others tag a whole line.
 * Most queries read one line through `__xxxxx_x_xx___xxx_x__x` and classify it with
 * `___xx_x___x_x__x___x_x_`. For tagged lines they parse blocks through helpers that return
 * position pairs with a text label. The results answer whether a position or range is marked, find
 * the nearest or containing block, and split lines into ranges between markers. The flags
 * `_x_x_x______xxx__xx_xxx` and `__________x__x_x__xxxx_` can force some checks to true, and a
 * placeholder character can be turned back into '*' in the stored lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    public partial class _x_____xx_x__x_x__x_
    {
        /// <summary>
        /// Current mode. The two properties below compare it against members of
        /// `__xxxx__xxx__xx_xx_xxx`, and `_x_xxxx__xxxxxxx__x___xx` only runs its U+F408 parity
        /// check in one of those modes.
        /// </summary>
        public __xxxx__xxx__xx_xx_xxx _xxxxxxx__x__x_x_____xx;
        /// <summary>
        /// Marker characters from the private-use range. U+F400 is counted in pairs, so parity
        /// decides inside or outside. U+F406 ends the scanned part of a line.
        /// `_xxxx_xx___x_xxxx_x___x_` treats U+F401, U+F402, U+F403 and U+F405 as whole-line tags.
        /// </summary>
        public const char _____xxxx_x_x__xxxxx__x_ = '\uF400';
        public const char ___x__xxx___xxx_xxx_x_xx = '\uF401';
        public const char ____xx______x_____x___ = '\uF402';
        public const char _x__xxxx__x_xx_x_x_xxxxx = '\uF403';
        public const char _xx_x__xxxx____xxxxx__xx = '\uF404';
        public const char _xxxxxx_x__x___xx_xxx = '\uF405';
        public const char _x__x_xxx_xxxx__x__xx__x = '\uF406';
        public const char _xxx___x_x_xxx_x__xx___ = '\uF407';
        public const char ___xx___x__x_xxx_xxxxxxx = '\uF408';
        public const char _xx__x_xxx_xx_xx_xx_xx_x = '\uF409';
        /// <summary>
        /// It stays in the text until `_x__xx__xxx_x_x_xxx__x__` swaps it for '*'. The static
        /// overload writes the same value as a literal, so both places must change together.
        /// </summary>
        public const char _xxxx_xx_xxxx__x_x__xx__ = '\uF50A'; // fake asterisk
        private const int _x_x___xxx___x__x__xxx = 10;
        private __x___xxx____x_x___ ___x_____xxx____x_x____x = new();
        public EventHandler ___xx_xx___x__xx_x__xx__;
        public EventHandler __x____x__xx__x_xx_x_;
        public EventHandler<_______xx_xx__x_xxxx__x> ___xx_xxxxx_xx_xx__xx_xx;
        public EventHandler<_______xx_xx__x_xxxx__x> _xx_xx____xxxxx__xx__x_;
        public EventHandler<_______xx_xx__x_xxxx__x> ___xxx___xx__x__x_x_xxxx;
        public EventHandler<_______xx_xx__x_xxxx__x> _x_x____x__xx__x_x_____;
        public EventHandler<_______xx_xx__x_xxxx__x> __x___xxxxxxx__xxx___xxx;
        public EventHandler<__x___x_____xxxxxxxxx___> _xx___x_xxxx_xx_x_x_xx__;
        public EventHandler<__x___x_____xxxxxxxxx___> ___x_xx____x__xxxxx_xx__;
        private bool ___x_xxx_x___x_xx__xx_x = false;
        private bool _xx_xx_xxx_xx_xxx__x_xx = false;
        private bool __x_xx_xxxxx__x__x_xx___ = false;
        private const long __xxx_xx_x_xx_x_xx_xx__ = 500000;
        private const long ______xxxx_x____xxxx_xx_ = 1000000;
        public const char ___xx___xx_x_x_x_x___x_ = '\u200B'; // zero width space

        /// <summary>
        /// Restores '*' in every stored line, one index at a time, through
        /// `_xx_x___xx_xxx_xx__x_xx_`.
        /// </summary>
        internal void _x__xx__xxx_x_x_xxx__x__()
        {
            for (int i = 0; i < _xxxxx_xx__x_x_x___x_.Count; i++)
            {
                _xx_x___xx_xxx_xx__x_xx_(i);
            }
        }

        /// <summary>
        /// Decodes the exception texts used below. The key is the sum of the first four chars of
        /// `password`, cast to char so the sum wraps at 65536. Char j is then XORed with (key + j *
        /// 7) % 255. Because it is XOR, applying it twice gives back the input. `password` needs at
        /// least four chars, or the indexing throws.
        /// </summary>
        static string ___xx____xxxx_xxx__xx(string input, string password)
        {
            char key = (char)(password[0] + password[1] + password[2] + password[3]);
            char[] indata = input.ToCharArray();
            for (int j = 0; j < indata.Length; j++)
            {
                // The mask changes with position: with key 300, j = 0 uses 300 % 255 = 45 and j =
                // 1 uses 307 % 255 = 52.
                indata[j] = (char)(indata[j] ^ ((key + j * 7) % 255));
            }
            return new string(indata);
        }

        public void _xx_x___xx_xxx_xx__x_xx_(int index)
        {
            // The line is written back only when the placeholder is present, so lines without it
            // are not reassigned.
            if (_xxxxx_xx__x_x_x___x_[index].Contains(_xxxx_xx_xxxx__x_x__xx__))
            {
                _xxxxx_xx__x_x_x___x_[index] = _x__xx__xxx_x_x_xxx__x__(_xxxxx_xx__x_x_x___x_[index]);
            }
        }

        /// <summary>
        /// Works on the given string only and reads no document state.
        /// </summary>
        internal static string _x__xx__xxx_x_x_xxx__x__(string text)
        {
            return text.Replace('\uF50A', '*');
        }

        public bool __x___x_xx___x_xxxxx__xx => _xxxxxxx__x__x_x_____xx == __xxxx__xxx__xx_xx_xxx.__xx_x_x___x__x_x___;

        public bool _xx_x__xx__xx____xx_xxx_ => _xxxxxxx__x__x_x_____xx == __xxxx__xxx__xx_xx_xxx.___x_x__xx_xxx____x___xx;
        /// <summary>
        /// While true, `_xxx_x_xx__x_xx__xxxx_` answers true for any position without reading any
        /// text.
        /// </summary>
        public bool __________x__x_x__xxxx_ { get; private set; } = false;
        /// <summary>
        /// Only `_xxx__x__x__xx_x_xxx__` reads this override, and through it
        /// `__xx_x__x_x___x__xxx__x`. When their `useOverride` argument is also true, they return
        /// true without scanning.
        /// </summary>
        public bool _x_x_x______xxx__xx_xxx { get; set; } = false;


        /// <summary>
        /// Single-position form: the position serves as both start and end of the range check, and
        /// the override is honoured.
        /// </summary>
        public bool __xx_x__x_x___x__xxx__x(_xxx_xx__x__xx__xxxx position, bool useOverride = true, bool checkExactBlock = false)
        {
            return _xxx__x__x__xx_x_xxx__(position, position, useOverride, checkExactBlock);
        }

        /// <summary>
        /// Single-position form of the scan with `includeMath` true. A U+F402 line then counts only
        /// if it passes the multi-line block test, not merely because it has the tag.
        /// </summary>
        public bool __x_____x___xxxx__xxx_xx(_xxx_xx__x__xx__xxxx position, bool useOverride = true, bool checkExactBlock = false)
        {
            return _x_x_x_x__x__xx____xx__x(position, position, useOverride, checkExactBlock);
        }

        /// <summary>
        /// Outside the `___x_x__xx_xxx____x___xx` mode this returns false. Otherwise it counts
        /// U+F408 markers strictly before the column, and an even count means the column lies
        /// outside every pair. Example: in a·bc·d with · = U+F408, column 3 sees one marker (odd,
        /// false) and column 5 sees two (even, true). A null line or one without U+F408 gives true.
        /// The column must not exceed the line length.
        /// </summary>
        public bool _x_xxxx__xxxxxxx__x___xx(_xxx_xx__x__xx__xxxx position)
        {
            if (!_xx_x__xx__xx____xx_xxx_)
            {
                return false;
            }
            string answer = __xxxxx_x_xx___xxx_x__x(position._xxxx__x___xxx_x__x___x_);

            if (answer == null || !answer.Contains(___xx___x__x_xxx_xxxxxxx)) return true;

            int codeBlocksCount = 0;
            for (int i = 0; i < position.___xx______xx__xx_xx_xx_; i++)
            {
                if (answer[i] == ___xx___x__x_xxx_xxxxxxx)
                {
                    codeBlocksCount++;
                }
            }

            return codeBlocksCount % 2 == 0;
        }

        /// <summary>
        /// True for every position while `__________x__x_x__xxxx_` is set. False when the document
        /// has no lines. Otherwise true when the position's line holds a U+F400 anywhere, whatever
        /// the column.
        /// </summary>
        public bool _xxx_x_xx__x_xx__xxxx_(_xxx_xx__x__xx__xxxx position)
        {
            if (__________x__x_x__xxxx_)
            {
                return true;
            }

            if (__xx_xxx_xxxxx_____xx == 0)
            {
                return false;
            }

            if (__xxxxx_x_xx___xxx_x__x(position._xxxx__x___xxx_x__x___x_).IndexOf(_____xxxx_x_x__xxxxx__x_) != -1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// When `useOverride` and the `_x_x_x______xxx__xx_xxx` flag are both set, this returns
        /// true at once. Otherwise it runs the scan in `_xxx_xx_xx_xxxx_xxx___x_` with
        /// `includeMath` false, so every tagged line counts as marked.
        /// </summary>
        public bool _xxx__x__x__xx_x_xxx__(_xxx_xx__x__xx__xxxx start, _xxx_xx__x__xx__xxxx end,
        bool useOverride = true, bool checkExactBlock = false
        )
        {
            if (useOverride && _x_x_x______xxx__xx_xxx)
            {
                return true;
            }

            return _xxx_xx_xx_xxxx_xxx___x_(start, end, checkExactBlock, false);
        }

        /// <summary>
        /// Runs the same scan with `includeMath` true, so U+F402 lines are held to the block test
        /// in `___xx_x___x_x__x___x_x_`.
        /// </summary>
        public bool _x_x_x_x__x__xx____xx__x(
        _xxx_xx__x__xx__xxxx start, _xxx_xx__x__xx__xxxx end,
        bool useOverride = true, bool checkExactBlock = false)
        {
            return _xxx_xx_xx_xxxx_xxx___x_(start, end, checkExactBlock, true);
        }


        /// <summary>
        /// True when the line holds either inline marker, U+F400 or U+F406. Such lines need
        /// column-level checks instead of a whole-line answer.
        /// </summary>
        private bool _xx____xx____x_xxxx____x(string text)
        {
            return text.Contains(_____xxxx_x_x__xxxxx__x_) || text.Contains(_x__x_xxx_xxxx__x__xx__x);
        }

        /// <summary>
        /// The tags are checked in a fixed order, U+F401, U+F402, U+F403, then U+F405, and the
        /// first one present is reported. A line holding both U+F402 and U+F401 therefore yields
        /// U+F401. With no tag the result is null and false.
        /// </summary>
        public static bool _xxxx_xx___x_xxxx_x___x_(string text, out char? languageChar)
        {
            if (text.Contains(___x__xxx___xxx_xxx_x_xx))
            {
                languageChar = ___x__xxx___xxx_xxx_x_xx;
                return true;
            }

            if (text.Contains(____xx______x_____x___))
            {
                languageChar = ____xx______x_____x___;
                return true;
            }

            if (text.Contains(_x__xxxx__x_xx_x_x_xxxxx))
            {
                languageChar = _x__xxxx__x_xx_x_x_xxxxx;
                return true;
            }

            if (text.Contains(_xxxxxx_x__x___xx_xxx))
            {
                languageChar = _xxxxxx_x__x___xx_xxx;
                return true;
            }

            languageChar = null;
            return false;
        }

        /// <summary>
        /// Decides whether a whole line counts as marked. A null line, or any tagged line, is
        /// accepted at once. The exception is a line reporting U+F402 while `includeMath` is set,
        /// which falls through. Lines that fall through pass only if `_xx_x_x_xx____x_x_x__xxx`
        /// accepts the text and the two positions stored for the line's id lie on different lines.
        /// </summary>
        private bool ___xx_x___x_x__x___x_x_(
        string text, int line, bool includeMath)
        {
            char? contextReferenceChar = null;
            if (text == null || _xxxx_xx___x_xxxx_x___x_(text, out contextReferenceChar))
            {
                // With null text the tag lookup is skipped and the char stays null, so the test is
                // true and null returns true even when `includeMath` is set.
                if (!(includeMath && contextReferenceChar == ____xx______x_____x___))
                {
                    return true;
                }
            }

            if (_xx_x_x_xx____x_x_x__xxx(text))
            {
                Guid cid = _xx_xx_x_x___xxx__xx__x(line);
                _xxx_xx__x__xx__xxxx cpos, bipos;
                // Only the line parts of the two out positions are compared; their columns play no
                // part.
                _x____xxxx__xxxxxxxx__x(cid, false, out cpos, out bipos);
                return cpos._xxxx__x___xxx_x__x___x_ != bipos._xxxx__x___xxx_x__x___x_;
            }

            return false;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads: (U+F401 present and
        /// `_xxx____x__x_x_xxx___xx_` finds no block) or U+F403 present or U+F405 present. A U+F401
        /// line with at least one parsable block is therefore not special on that tag alone.
        /// </summary>
        public bool _x_x___x_x__xx____x___x(string text) => (text.Contains(___x__xxx___xxx_xxx_x_xx) &&
        !_xxx____x__x_x_xxx___xx_(text, -1, out _) || text.Contains(_x__xxxx__x_xx_x_x_xxxxx) || text.Contains(_xxxxxx_x__x___xx_xxx));

        internal bool _x_xxx__xxxx__xxxx_x__(int line) => _xx____xx____x_xxxx____x(__xxxxx_x_xx___xxx_x__x(line));

        /// <summary>
        /// A null line gives false.
        /// </summary>
        internal bool ______x__xxxx__xxx___(int line)
        {
            string answer = __xxxxx_x_xx___xxx_x__x(line);
            return answer != null && (answer.Contains(_x__xxxx__x_xx_x_x_xxxxx) || answer.Contains(_xxxxxx_x__x___xx_xxx));
        }

        internal bool __xxxxx__xxxxx__xx___xx(int line)
        {
            while (line > 0)
            {
                line--;

                if (!______x__xxxx__xxx___(line))
                {
                    return false;
                }
            }

            return true;
        }

        internal bool ___x_xxxxxx__xxx_xxxx_x(int line, bool includeMath)
            => ___xx_x___x_x__x___x_x_(__xxxxx_x_xx___xxx_x__x(line), line, includeMath);

        /// <summary>
        /// Each item from `__x__xxx_x__x____x__x_._x_x__xx__xxx______xxx` becomes a range on
        /// `line`, from its start index to start plus length. The range is paired with the first
        /// space-separated word of the entry at index 2 of `___x_xxxxx_x_xxx__xxx`, so "cs extra"
        /// becomes "cs". An empty or all-space value splits into no words and is kept as it is.
        /// </summary>
        static List<Tuple<_xxx_x____xx__xxxxx_x_, string>> _x____x__x_____x__x_xx_(string text, int line)
        {
            List<Tuple<_xxx_x____xx__xxxxx_x_, string>> result = new();
            foreach (__x_xx_xxxx__xxxxx_xxx__.__xx_____x___x__xx___x_ item in __x__xxx_x__x____x__x_._x_x__xx__xxx______xxx(text))
            {
                _xxx_x____xx__xxxxx_x_ closerChar = new(new _xxx_xx__x__xx__xxxx(line, item.__xxxxxxx_xxxxx_x___xx),
                new _xxx_xx__x__xx__xxxx(line, item.__xxxxxxx_xxxxx_x___xx + item.__x_xxxxxx______x______x));

                string language = item.___x_xxxxx_x_xxx__xxx[2].___x__xxx_x__xx_xx_xxx_x;
                string[] val1 = language.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (val1.Length != 0)
                {
                    language = val1[0];
                }

                Tuple<_xxx_x____xx__xxxxx_x_, string> pair = new(closerChar, language);
                result.Add(pair);
            }

            return result;
        }

        /// <summary>
        /// Returns the text between the U+F407 at the given column and the next U+F407 on the same
        /// line. Example: in x·abc·y with · = U+F407 and column 1, the remainder is abc·y, the next
        /// marker is at index 3, and abc is returned. Both failure messages are decoded by
        /// `___xx____xxxx_xxx__xx`, with the position appended.
        /// </summary>
        public string _______xxx_x__x_____x_xx(_xxx_xx__x__xx__xxxx position)
        {
            string contextData = __xxxxx_x_xx___xxx_x__x(position._xxxx__x___xxx_x__x___x_);
            if (contextData[position.___xx______xx__xx_xx_xx_] != _xxx___x_x_xxx_x__xx___)
            {
                throw new Exception(___xx____xxxx_xxx__xx("iFT2i 8-\f\u0018\u001A\u0015ï¨áùé\u0084ÍÝÌ®£î´¨Ã", "ÐX¿D[ç\u0084\u0003wú") + $"{position}");
            }

            string remain = contextData.Substring(position.___xx______xx__xx_xx_xx_ + 1);
            int val1 = remain.IndexOf(_xxx___x_x_xxx_x__xx___);
            if (val1 == -1)
            {
                throw new Exception(___xx____xxxx_xxx__xx("A~|j\u0001X@ET0\"=7@\u0013\u0001\u0012\u001Bïï±öðÒ\u008DÒÔ·§´÷¿\u0091Ì", "tS\u0086¶*^;<Zu(t") + $"{position}");
            }

            return remain.Remove(val1);
        }

        /// <summary>
        /// Builds ranges the same way as `_x____x__x_____x__x_xx_` but from
        /// `___xxx_x___xx_xxx_xxx_x_.__x_x_x_x___xx_x_x__x_`, and keeps the index-2 value whole
        /// instead of cutting it at the first space.
        /// </summary>
        static List<Tuple<_xxx_x____xx__xxxxx_x_, string>> _x__xxxxx__xx___xx_x_x_x(string text, int line)
        {
            List<Tuple<_xxx_x____xx__xxxxx_x_, string>> result = new();

            foreach (__x_xx_xxxx__xxxxx_xxx__.__xx_____x___x__xx___x_ item in ___xxx_x___xx_xxx_xxx_x_.__x_x_x_x___xx_x_x__x_(text))
            {
                _xxx_x____xx__xxxxx_x_ closerChar = new(new _xxx_xx__x__xx__xxxx(line, item.__xxxxxxx_xxxxx_x___xx),
                new _xxx_xx__x__xx__xxxx(line, item.__xxxxxxx_xxxxx_x___xx + item.__x_xxxxxx______x______x));

                string language = item.___x_xxxxx_x_xxx__xxx[2].___x__xxx_x__xx_xx_xxx_x;
                Tuple<_xxx_x____xx__xxxxx_x_, string> pair = new(closerChar, language);
                result.Add(pair);
            }

            return result;
        }

        /// <summary>
        /// Lists block ranges on one line. It fails with an empty list when the text is null or
        /// `___xx_x___x_x__x___x_x_` rejects the line with `includeMath` set. Otherwise the text
        /// goes through `___xxx___x_x__x_xxxxx` before parsing, and success means at least one
        /// range was found.
        /// </summary>
        private bool _xxx____x__x_x_xxx___xx_(string text, int line,
        out List<_xxx_x____xx__xxxxx_x_> ranges
        )
        {
            ranges = new List<_xxx_x____xx__xxxxx_x_>();

            if (text == null || !___xx_x___x_x__x___x_x_(
            text, line, true))
            {
                return false;
            }

            text = ___xxx___x_x__x_xxxxx(text, line);

            foreach (Tuple<_xxx_x____xx__xxxxx_x_, string> item in _x____x__x_____x__x_xx_(text, line))
            {
                ranges.Add(item.Item1);
            }

            return ranges.Count > 0;
        }

        /// <summary>
        /// Finds the block on the position's line whose `___x_x_xxxxx_xx_xx_x___x` or
        /// `__xx__xxxx_x__x___x___` column is closest to the position's column. On failure, `range`
        /// holds `_xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___` at both ends and `language` is
        /// null.
        /// </summary>
        public bool __x__xx______x_x_xxxx_xx(_xxx_xx__x__xx__xxxx position,

        out _xxx_x____xx__xxxxx_x_ range, out string language,
        __x_xxx_xxx__x_xxxx___xx mode = __x_xxx_xxx__x_xxxx___xx.__x__xxxx_xxx___xx____x_,
        bool includeMath = true
        )
        {
            string search = __xxxxx_x_xx___xxx_x__x(position._xxxx__x___xxx_x__x___x_);
            language = null!;
            range = new(_xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___, _xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___);

            if (!___xx_x___x_x__x___x_x_(search, position._xxxx__x___xxx_x__x___x_, includeMath))
            {
                return false;
            }

            search = ___xxx___x_x__x_xxxxx(search, position._xxxx__x___xxx_x__x___x_);

            int left = int.MaxValue;
            foreach (Tuple<_xxx_x____xx__xxxxx_x_, string> item in _x____x__x_____x__x_xx_(search, position._xxxx__x___xxx_x__x___x_))
            {
                _xxx_x____xx__xxxxx_x_ block = item.Item1;
                int val1 = Math.Abs(block.___x_x_xxxxx_xx_xx_x___x.___xx______xx__xx_xx_xx_ - position.___xx______xx__xx_xx_xx_);
                int val2 = Math.Abs(block.__xx__xxxx_x__x___x___.___xx______xx__xx_xx_xx_ - position.___xx______xx__xx_xx_xx_);

                // Mode `_x___xxx_xxx_x_x__x__xx_` skips a block whose `___x_x_xxxxx_xx_xx_x___x`
                // column is within 1 of the position. Mode `_x_x_xx_xxx__x_x_x______` skips one
                // whose `__xx__xxxx_x__x___x___` column is within 1. Any other mode skips nothing.
                if (mode == __x_xxx_xxx__x_xxxx___xx._x___xxx_xxx_x_x__x__xx_ && val1 <= 1 ||
                mode == __x_xxx_xxx__x_xxxx___xx._x_x_xx_xxx__x_x_x______ && val2 <= 1)
                {
                    continue;
                }

                // Strict < keeps the earlier block on ties. Example: at column 10, blocks with
                // columns 2 and 6 give 8 and then 4. Blocks with columns 12 and 20 then give 2, so
                // the second block wins with distance 2.
                if (val1 < left)
                {
                    left = val1;
                    range = block;
                    language = item.Item2;
                }

                if (val2 < left)
                {
                    left = val2;
                    range = block;
                    language = item.Item2;
                }
            }

            // `left` stays at int.MaxValue only when no block was considered, because none were
            // parsed or all were skipped.
            if (left < int.MaxValue)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the block that contains the position, as judged by `_x____x__xxxx__x___x____`.
        /// Blocks parsed from the raw line text are tried first. This pass skips the
        /// `___xx_x___x_x__x___x_x_` check and the `___xxx___x_x__x_xxxxx` step that other lookups
        /// apply.
        /// </summary>
        public bool _x_xx_xx_xxx____xxxxx___(_xxx_xx__x__xx__xxxx position,
        out _xxx_x____xx__xxxxx_x_ range)
        {
            string search = __xxxxx_x_xx___xxx_x__x(position._xxxx__x___xxx_x__x___x_);
            foreach (Tuple<_xxx_x____xx__xxxxx_x_, string> item in _x____x__x_____x__x_xx_(search, position._xxxx__x___xxx_x__x___x_))
            {
                _xxx_x____xx__xxxxx_x_ closerChar = item.Item1;
                if (closerChar._x____x__xxxx__x___x____(position))
                {
                    range = closerChar;
                    return true;
                }
            }

            // The second parser is tried only when the position itself is not marked by the scan,
            // which is run with no exact-block check and with tagged lines counted by tag alone.
            // When nothing matches, `range` is null.
            if (!_xxx_xx_xx_xxxx_xxx___x_(position, position, false, false))
            {
                foreach (Tuple<_xxx_x____xx__xxxxx_x_, string> item in _x__xxxxx__xx___xx_x_x_x(search, position._xxxx__x___xxx_x__x___x_))
                {
                    _xxx_x____xx__xxxxx_x_ block = item.Item1;
                    if (block._x____x__xxxx__x___x____(position))
                    {
                        range = block;
                        return true;
                    }
                }
            }

            range = null!;
            return false;
        }

        /// <summary>
        /// Scans lines from start to end inclusive and returns true at the first marked line. A
        /// whole-line match wins, unless `checkExactBlock` finds a parsed block whose
        /// `___x_x_xxxxx_xx_xx_x___x` position equals both `start` and `end`; that gives false.
        /// Lines with inline markers are checked by column. A line with neither kind of mark is
        /// passed over, and the result is false when no line matches.
        /// </summary>
        public bool _xxx_xx_xx_xxxx_xxx___x_(
        _xxx_xx__x__xx__xxxx start, _xxx_xx__x__xx__xxxx end,
        bool checkExactBlock = false, bool includeMath = false)
        {
            for (int i = start._xxxx__x___xxx_x__x___x_; i <= end._xxxx__x___xxx_x__x___x_; i++)
            {
                string val1 = __xxxxx_x_xx___xxx_x__x(i);
                if (___xx_x___x_x__x___x_x_(val1, i, includeMath))
                {
                    if (checkExactBlock && _xxx____x__x_x_xxx___xx_(val1, i, out List<_xxx_x____xx__xxxxx_x_> blocks))
                    {
                        foreach (_xxx_x____xx__xxxxx_x_ item in blocks)
                        {
                            if (start == item.___x_x_xxxxx_xx_xx_x___x && end == item.___x_x_xxxxx_xx_xx_x___x)
                            {
                                return false;
                            }
                        }
                    }

                    return true;
                }

                if (_xx____xx____x_xxxx____x(val1))
                {
                    // A line strictly between the start and end lines that holds any inline marker
                    // counts as inside, so no column work is needed.
                    if (i != start._xxxx__x___xxx_x__x___x_ &&
                    i != end._xxxx__x___xxx_x__x___x_)
                    {
                        return true;
                    }

                    int min, max;

                    // Columns limit the check only on the boundary lines. On the first line the
                    // check starts at the start column, on the last it stops at the end column,
                    // and a one-line range uses both.
                    if (i == start._xxxx__x___xxx_x__x___x_)
                    {
                        min = start.___xx______xx__xx_xx_xx_;
                    }
                    else
                    {
                        min = 0;
                    }

                    if (i == end._xxxx__x___xxx_x__x___x_)
                    {
                        max = end.___xx______xx__xx_xx_xx_;
                    }
                    else
                    {
                        max = val1.Length;
                    }

                    if (val1.Contains(_____xxxx_x_x__xxxxx__x_))
                    {
                        // Counts U+F400 before `min`, and an even count returns true at once. With
                        // an odd count, any U+F400 from `min` up to `max` returns true. Example:
                        // in ab·cd· with · = U+F400 and min 4, one marker precedes (odd), and the
                        // marker at 5 is hit when max is above 5.
                        int num = 0;
                        int j;
                        for (j = 0; j < min && j < val1.Length; j++)
                        {
                            if (val1[j] == _____xxxx_x_x__xxxxx__x_)
                            {
                                num++;
                            }
                        }

                        if (num % 2 == 0)
                        {
                            return true;
                        }

                        for (j = min; j < max; j++)
                        {
                            if (val1[j] == _____xxxx_x_x__xxxxx__x_)
                            {
                                return true;
                            }
                        }
                    }

                    // A U+F406 before `max` makes the line match, whatever the U+F400 checks
                    // found.
                    int markIndex;
                    markIndex = val1.IndexOf(_x__x_xxx_xxxx__x__xx__x);
                    if (markIndex != -1 && markIndex < max)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Looks at the line above, so `line` must be at least 1. True when that line is exactly
        /// `_xxx_x_x___xx_xx_x____` chars long and starts with U+F405.
        /// </summary>
        internal bool __xx___x_xxx__xxxx__xxx_(int line)
        {
            string context = _xxxxx_xx__x_x_x___x_[line - 1];
            return context.Length == _xxx_x_x___xx_xx_x____ && context[0] == _xxxxxx_x__x___xx_xxx;
        }

        /// <summary>
        /// Splits the whole document into ranges. Consecutive lines with no U+F400, no U+F406 and
        /// no special hit merge into one range starting at column 0 of the first. That run ends at
        /// the end of the line before a U+F400 line or a special line. A line with U+F406 but no
        /// U+F400 extends or opens the run up to its U+F406. Inside U+F400 lines, markers alternate
        /// between opening and closing a range.
        /// </summary>
        internal List<_xxx_x____xx__xxxxx_x_> _xx__xxxxxx___xx_x__x__x()
        {
            List<_xxx_xx__x__xx__xxxx> positions;
            positions = new List<_xxx_xx__x__xx__xxxx>();
            // `flag` is true while a run of plain lines is open and its closing position has not
            // been added yet.
            bool flag = false;

            for (int i = 0; i < _xxxxx_xx__x_x_x___x_.Count; i++)
            {
                string context = _xxxxx_xx__x_x_x___x_[i];
                int codeIndex = context.IndexOf(_____xxxx_x_x__xxxxx__x_);
                int markIndex = context.IndexOf(_x__x_xxx_xxxx__x__xx__x);
                bool isSpecial = _x_x___x_x__xx____x___x(context) || _xx_x_x_xx____x_x_x__xxx(context);
                if (codeIndex == -1 && markIndex == -1 && !isSpecial)
                {
                    if (!flag)
                    {
                        positions.Add(new _xxx_xx__x__xx__xxxx(i, 0));
                        flag = true;
                    }
                }
                else
                {
                    // When `flag2` is true, the line closes any open run. A line with U+F406 but
                    // no U+F400 and no special hit leaves the run open, so it can end at the
                    // U+F406.
                    bool flag2 = codeIndex != -1 || isSpecial;
                    if (flag && flag2)
                    {
                        positions.Add(new _xxx_xx__x__xx__xxxx(i - 1, _xxxxx_xx__x_x_x___x_[i - 1].Length));
                    }

                    if (!flag && !flag2)
                    {
                        positions.Add(new _xxx_xx__x__xx__xxxx(i, 0));
                    }

                    flag = false;
                    // Special lines close the run but get no column ranges.
                    if (isSpecial)
                    {
                        continue;
                    }

                    // `flag3` starts true only on a line with U+F406 and no U+F400, where a range
                    // is already open from column 0 or from an earlier line.
                    bool flag3 = !flag2;
                    for (int j = 0; j < context.Length; j++)
                    {
                        if (context[j] == _____xxxx_x_x__xxxxx__x_)
                        {
                            // An opening position sits one past the U+F400 and a closing one sits
                            // on it, so the marker itself is excluded. With · = U+F400, ab·cd·
                            // yields columns 3 and 5.
                            positions.Add(new _xxx_xx__x__xx__xxxx(i, j + ((!flag3) ? 1 : 0)));
                            flag3 = !flag3;
                        }
                        else if (context[j] == _x__x_xxx_xxxx__x__xx__x)
                        {
                            // U+F406 closes an open range just before itself and stops the scan,
                            // so the rest of the line is ignored.
                            if (flag3)
                            {
                                positions.Add(new _xxx_xx__x__xx__xxxx(i, j));
                            }

                            flag3 = false;
                            break;
                        }
                    }

                    if (flag3)
                    {
                        positions.Add(new _xxx_xx__x__xx__xxxx(i, context.Length));
                        flag3 = false;
                    }
                }
            }

            // A run still open after the last line is closed at `___x_xx__x_xxxx__x____`.
            if (flag)
            {
                positions.Add(___x_xx__x_xxxx__x____);
            }

            List<_xxx_x____xx__xxxxx_x_> ranges;
            ranges = new List<_xxx_x____xx__xxxxx_x_>();
            // Every opening is matched by a closing: on the same line, at the next line that
            // breaks the run, or after the loop. The list therefore has even length, and entries k
            // and k + 1 form each range. Example: lines x, y, a·b·c with no special hits give
            // (0,0) to (1,1) and (2,2) to (2,3).
            for (int k = 0; k < positions.Count; k += 2)
            {
                ranges.Add(new _xxx_x____xx__xxxxx_x_(positions[k], positions[k + 1]));
            }

            return ranges;
        }

        /// <summary>
        /// Single-line version of the split. A line without U+F400 or U+F406 is one range over its
        /// full length. A line with U+F406 but no U+F400 opens at column 0. The U+F400 alternation
        /// and the U+F406 cut-off follow the document-wide rules, and special-line tests are not
        /// applied. Example: ab, U+F406, cd gives one range from 0 to 2.
        /// </summary>
        internal List<_xxx_x____xx__xxxxx_x_> ____x__x__xx_x____xxxxxx(int lineIndex)
        {
            List<_xxx_xx__x__xx__xxxx> positions;
            positions = new List<_xxx_xx__x__xx__xxxx>();
            int line = lineIndex;
            string context = _xxxxx_xx__x_x_x___x_[line];

            int codeIndex = context.IndexOf(_____xxxx_x_x__xxxxx__x_);
            int markIndex = context.IndexOf(_x__x_xxx_xxxx__x__xx__x);
            if (codeIndex == -1 && markIndex == -1)
            {
                positions.Add(new _xxx_xx__x__xx__xxxx(line, 0));
                positions.Add(new _xxx_xx__x__xx__xxxx(line, context.Length));
            }
            else
            {
                bool flag = codeIndex == -1;
                if (flag)
                {
                    positions.Add(new _xxx_xx__x__xx__xxxx(line, 0));
                }

                for (int x = 0; x < context.Length; x++)
                {
                    if (context[x] == _____xxxx_x_x__xxxxx__x_)
                    {
                        positions.Add(new _xxx_xx__x__xx__xxxx(line, x + ((!flag) ? 1 : 0)));
                        flag = !flag;
                    }
                    else if (context[x] == _x__x_xxx_xxxx__x__xx__x)
                    {
                        if (flag)
                        {
                            positions.Add(new _xxx_xx__x__xx__xxxx(line, x));
                        }

                        flag = false;
                        break;
                    }
                }

                if (flag)
                {
                    positions.Add(new _xxx_xx__x__xx__xxxx(line, context.Length));
                }
            }

            List<_xxx_x____xx__xxxxx_x_> ranges;
            ranges = new List<_xxx_x____xx__xxxxx_x_>();
            for (int i = 0; i < positions.Count; i += 2)
            {
                ranges.Add(new _xxx_x____xx__xxxxx_x_(positions[i], positions[i + 1]));
            }

            return ranges;
        }

        /// <summary>
        /// True when the two positions that `_x____xxxx__xxxxxxxx__x` reports for the id coincide.
        /// </summary>
        public bool _x_xx_xx___x__xx___xx_xx(Guid id)
        {
            _xxx_xx__x__xx__xxxx first, second;
            _x____xxxx__xxxxxxxx__x(id, false, out first, out second);
            return first == second;
        }

        /// <summary>
        /// Number of stored lines. `_xxx_x_xx__x_xx__xxxx_` relies on it to return false for an
        /// empty document.
        /// </summary>
        public int __xx_xxx_xxxxx_____xx => _xxxxx_xx__x_x_x___x_.Count;


        public string _x_x__xx___x_x__x______x(Guid id) => ____xxx_xx__xxxx___xx_x[id]._x_x_xxxx_xxxx_x__x_xx_x;

        /// <summary>
        /// ToList copies the keys, so the returned list does not follow later additions or
        /// removals.
        /// </summary>
        public List<Guid> _xx______xx__x_x__xxxx__ => ____xxx_xx__xxxx___xx_x.Keys.ToList();

        public int ________x_x__x___x_xx___(Guid id) => ____xxx_xx__xxxx___xx_x[id]._xx_xx__x_xx__xxx_xxx_x;

        public int __x_xxxxx__xxxxxx__x__x_(Guid id) => ____xxx_xx__xxxx___xx_x[id]._xxx__xxxxx_xxx_xx_x__;
    }
}
