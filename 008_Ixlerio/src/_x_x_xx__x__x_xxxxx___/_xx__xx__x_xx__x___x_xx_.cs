/*
 * Answers position questions about an indexed list of strings that carry private-use marker
 * characters. Most methods fetch a row's string through __x__x_____x_x_xx___xxx and test it for
 * particular markers (U+F400 to U+F409, U+F50A). They then use marker counts, or the ranges and
 * texts built from per-row items, to decide whether a position or span lies inside marked content.
 * The boolean checks at 202 and 390 are the hub: the wrappers, the range finders and the range
 * builder at 446 all go through them. Rows are addressed by the first coordinate of a position and
 * characters by the second.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Timers;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using Ixlerio._x__x__xxxx_x__xxxxxxxx;
using Ixlerio._x__x____x___x___x___x_._xxx___xx_xx_xxx___;
using Ixlerio._x__x____x___x___x___x_;
using cslib;
using Ixlerio._x__x__x_x_xx____x_x_xxx_;
using Ixlerio._x__x__x_x_xx____x_x_xxx_.___xx_xxx__x___x_xx__;
using Ixlerio;
using Ixlerio._x__xxx_xx___xx_x__xx____;
using com.quameto.Blocks;
using System.Linq;
using Ixlerio._x__x__xxxxxx__x___x__x_;
using Ixlerio._x__x__xxxxxx__x___x__x_.___x__x___x_____xx__;
using WelreLio;
using com.quameto;
using Ixlerio._x_x_x____x_xxxxx_x___xxx_;
using Ixlerio._x_x_x____x_xxxxx_x___xxx_._x___x_x_x_xxxxx__xxx;

namespace Ixlerio._x_x_xx__x__x_xxxxx___{
    public partial class _xx__xx__x_xx__x___x_xx_{
        private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger _x_xx______xxx__xx_xxx_;
        public static readonly string _xxxx_x_xxxx_xx__x_x__xx;
        public static readonly string ______xx_x__xxxxx_x___x_;
        public static readonly string _x____xx_x__xxxx__xxx___;
        public static readonly string _x_xxx_x____x___x___x;
        public ___xx_x___xx_xx___xx___ ___x_xx__xxxxxxx__xx_xx_;
        private static System.Timers.Timer ____x_xx__xx_xxxx___x___;
        private static readonly string ___x_x_xxx_xxxxxxxxx___;
        /// <summary>
        /// These constants are code points from the Unicode Private Use Area, which has no standard
        /// meaning, so the strings use them as in-band markers that the methods below look for one
        /// by one.
        /// </summary>
        public const char _xx___xx____xxxx__x__x_x = '\uF400';
        public const char _x_x_xxx__x_xxxxx_xx = '\uF401';
        public const char __xx__x_xx___xx_xxxxx___ = '\uF402';
        public const char _xxxxxx__xx__xx__x_x_xx_ = '\uF403';
        public const char _x_x__x__x_x_xxx__x_____ = '\uF404';
        public const char ___xxxx_x____xxx__x_xxx_ = '\uF405';
        public const char _x_xx_xx___x__x_x___xx_ = '\uF406';
        public const char __xx_xxx_xx_x__xx___xxx = '\uF407';
        public const char _x__x___x_x_xxx___xx__xx = '\uF408';
        public const char ___x_x_x_xxxx___xx_x__x = '\uF409';
        /// <summary>
        /// This is the marker that the methods at 83 and 91 turn into '*'.
        /// </summary>
        public const char __xx_xx_xxxxx_xx___xx_x_ = '\uF50A';
        private static readonly int _xx_x__xx_x___xxxx_x_xx;
        private const int __x_x___xxx__x___xxxxx__ = 10;
        private _x__xxxx_xxxx__x_x__xxx_ ___xxx_xxxxxx_x___x__;
        public EventHandler ______x_xxx_xxx_xx_xx_xx;
        public EventHandler _x_x__x__x_x____x____;
        public EventHandler<_x_x____xx_xxx_xx_x__xxx> _x_x___x_x__xxxxx___x___;
        public EventHandler<_x_x____xx_xxx_xx_x__xxx> _xxx_xx_x_x__xx_xxxxxx_x;
        public EventHandler<_x_x____xx_xxx_xx_x__xxx> _x__xx_____xx_x___xx_;
        public EventHandler<_x_x____xx_xxx_xx_x__xxx> __xx__x___x___x_xxx_x_x;
        public EventHandler<_x_x____xx_xxx_xx_x__xxx> _x_x__xxx_xx__xx_x_x____;
        public EventHandler<_xx_xxxxxx_xxxxxxx_x__x_> ____x_xx___x____xxx_____;
        public EventHandler<_xx_xxxxxx_xxxxxxx_x__x_> _x_x_xx_xx__x__x_____;
        private bool _x_x__x_xxxx__x__x_xxx_;
        private bool ___x_x_xxx___xx____xx___;
        private static readonly string ______x___xx__xx_xx_x_x;
        public static readonly string _xxx__xxx___x_xx__xxx_xx;
        private bool ______x_x__x___xx_____;
        public static readonly string _xx_x_x_xx__x____xxxx;
        public static readonly string __x___xxxxxx____x_______;
        public static readonly string _x__xx_xx__x__xxxxx__xxx;
        public static readonly string __x_xxxx_xx___xxx_x___x_;
        private static readonly string _x_x_x__x____x__xx_xx_x_;
        private static readonly string ___x_xx__x_x_x__xxxxxx__;
        private static readonly string _x_xx_xx______x__xxxxxx;
        private static readonly Regex _x___x_xx_____x__xxx___;
        private const long ___x__xx_x_x___x__xxxxx = 500000L;
        private const long _x_xxxx_xxxx_xx_____x_xx = 1000000L;
        public const char ___x_x__x__x__xxx_xx_x_x = '\u200B';

        /// <summary>
        /// Only assigns entries in place and never adds or removes any, so the Count checked on
        /// each pass stays the same for the whole loop.
        /// </summary>
        internal void _____x_xxx_x_xx___x__x_x()
        {
            for (int ______xxx__x_x____xx_xx = 0; ______xxx__x_x____xx_xx < this._x__x_xx____x_x_xxx____x.Count; ______xxx__x_x____xx_xx++)
            {
                this._____xxx_x___xx_xxx_x__x(______xxx__x_x____xx_xx);
            }
        }

        /// <summary>
        /// The Contains test skips rewriting entries that hold no U+F50A, so those entries are left
        /// as the same string. The index must be a valid list index.
        /// </summary>
        public void _____xxx_x___xx_xxx_x__x(int __xx_xxx_x__xx__x_xxx_xx)
        {
            if (this._x__x_xx____x_x_xxx____x[__xx_xxx_x__xx__x_xxx_xx].Contains(__xx_xx_xxxxx_xx___xx_x_.ToString()))
            {
                this._x__x_xx____x_x_xxx____x[__xx_xxx_x__xx__x_xxx_xx] = _____x_xxx_x_xx___x__x_x(this._x__x_xx____x_x_xxx____x[__xx_xxx_x__xx__x_xxx_xx]);
            }
        }

        /// <summary>
        /// Swaps each U+F50A for '*' one for one, so the length and every column offset into the
        /// string stay the same.
        /// </summary>
        internal static string _____x_xxx_x_xx___x__x_x(string _xxxxx__x____x___xx_xxx)
        {
            return _xxxxx__x____x___xx_xxx.Replace(__xx_xx_xxxxx_xx___xx_x_, '*');
        }

        /// <summary>
        /// True only while the state field holds this one enum member; 104 does the same for
        /// another member, so at most one of the two can be true at a time.
        /// </summary>
        public bool _x___xx__x___x_xxx_xx__
        {
            get
            {
                return this.___x_xx__xxxxxxx__xx_xx_ == ___xx_x___xx_xx___xx___._xxxxx_____x_x___xx__x_x;
            }
        }

        public bool _xxxxx__xxx_x____xx_xx_x
        {
            get
            {
                return this.___x_xx__xxxxxxx__xx_xx_ == ___xx_x___xx_xx___xx___._x__x_x____xx__x_x___x_x;
            }
        }

        /// <summary>
        /// XORs each character with (key + i*7) % 255. The key is the sum of the first four
        /// characters of the second argument, wrapped to 16 bits by the char cast. The mask is
        /// always 0..254, and XOR is its own inverse, so a second pass with the same key gives back
        /// the input. The second argument must have at least four characters or indexing throws.
        /// </summary>
        private static string __x_x_xxx_xxxx_xx__x__x_(string __x__x_xx_x__x__xxxxxxx, string __xxxx__xx_xx_xx__xxxx)
        {
            char[] chars = __x__x_xx_x__x__xxxxxxx.ToCharArray();
            char key = (char)(__xxxx__xx_xx_xx__xxxx[0] + __xxxx__xx_xx_xx__xxxx[1] + __xxxx__xx_xx_xx__xxxx[2] + __xxxx__xx_xx_xx__xxxx[3]);
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            return new string(chars);
        }

        public bool __xxx_xx_xx_____x_____x{ get; private set; }

        public bool __xxxxxx____x___x____x_{ get; set; }

        /// <summary>
        /// Passes the position as both start and end, so the check runs on an empty span at that
        /// point through 159, including its short-circuit.
        /// </summary>
        public bool _____xx_x_xx____xxxx_xx_(_xx___x_xx_x_x__xxxxxxx ____x_xx___xxx____x_x__x, bool _x_xxx_xxxxx_xx_xx_x____ = true, bool __xxxx_xx_xx_x_x_xxxx__ = false)
        {
            return this._____x_xx_xx__xx_xxxxx__(____x_xx___xxx____x_x__x, ____x_xx___xxx____x_x__x, _x_xxx_xxxxx_xx_xx_x____, __xxxx_xx_xx_x_x_xxxx__);
        }

        /// <summary>
        /// Same single-position form as 124, but through 166, which has no short-circuit and passes
        /// true for the U+F402 flag.
        /// </summary>
        public bool ___xx__xx___x_x_x___x_x_(_xx___x_xx_x_x__xxxxxxx ____x_____x_x___x_, bool _x____x_x_xxx___xxx_x__x = true, bool _xx_xx___x___xxxxx_x___x = false)
        {
            return this.__xxx___x_xxx_xxxxxxxx__(____x_____x_x___x_, ____x_____x_x___x_, _x____x_x_xxx___xxx_x__x, _xx_xx___x___xxxxx_x___x);
        }

        public bool _xxx__________xxxx_(_xx___x_xx_x_x__xxxxxxx __xx_xxxxxx___x_x____x_)
        {
            if (!this._xxxxx__xxx_x____xx_xx_x)
                return false;
            string _xx_x__xx_xx_x_xx__x_ = this.__x__x_____x_x_xx___xxx(__xx_xxxxxx___x_x____x_.__x_x_xxx_x_xxxxx__x_xx);
            if (_xx_x__xx_xx_x_xx__x_ == null || !__x__x_x___xxxx__x_xx__.Contains(_xx_x__xx_xx_x_xx__x_, _x__x___x_x_xxx___xx__xx))
                return true;
            var itallics = 0;
            for (int i = 0;i < __xx_xxxxxx___x_x____x_.__x__x___xxx_x_____xxx_;i += 1)
                if (_xx_x__xx_xx_x_xx__x_[i] == _x__x___x_x_xxx___xx__xx)
                    ++itallics;
            return itallics % 2 == 0;
        }

        /// <summary>
        /// The checks run in order. The auto-property forces true. A zero value of
        /// _xxx__x_x__xxx__x_xx_x forces false. Only after those does the answer depend on whether
        /// the row contains U+F400.
        /// </summary>
        public bool __x___xx__xx__x_xx__x_x(_xx___x_xx_x_x__xxxxxxx __x___x____xxxx_x_xxx_)
        {
            if (this.__xxx_xx_xx_____x_____x)
                return true;
            if (this._xxx__x_x__xxx__x_xx_x == 0)
                return false;
            if (this.__x__x_____x_x_xx___xxx(__x___x____xxxx_x_xxx_.__x_x_xxx_x_xxxxx__x_xx).IndexOf(_xx___xx____xxxx__x__x_x) != -1)
                return true;
            return false;
        }

        /// <summary>
        /// If both the first flag and __xxxxxx____x___x____x_ are set, returns true without looking
        /// at rows. Otherwise the fourth flag becomes the exclusion flag of 390, and false is
        /// passed so U+F402 rows count as matches.
        /// </summary>
        public bool _____x_xx_xx__xx_xxxxx__(_xx___x_xx_x_x__xxxxxxx _xx_xxxxx___x_xx__xx____, _xx___x_xx_x_x__xxxxxxx ___x_xxxxxxx__xx__xx_x, bool _x_____x__x_xxxx___ = true, bool _x____xxxxxx__xx__xx____ = false)
        {
            if (_x_____x__x_xxxx___ && this.__xxxxxx____x___x____x_)
                return true;
            return this._xxx_xxx_x__xxxxxx(_xx_xxxxx___x_xx__xx____, ___x_xxxxxxx__xx__xx_x, _x____xxxxxx__xx__xx____, false);
        }

        /// <summary>
        /// Passes true as the last argument of 390. A row whose first detected marker is U+F402
        /// then no longer matches by its marker alone and must pass the second test at 202.
        /// </summary>
        public bool __xxx___x_xxx_xxxxxxxx__(_xx___x_xx_x_x__xxxxxxx _xx_x__xxxxxx___x_x___x_, _xx___x_xx_x_x__xxxxxxx _xxxx____xx_x_xx_xx_xx__, bool _x_xx_xx_xx__xxxx___xxxx = true, bool _xxx_______xx_x_x__xx__ = false)
        {
            return this._xxx_xxx_x__xxxxxx(_xx_x__xxxxxx___x_x___x_, _xxxx____xx_x_xx_xx_xx__, _xxx_______xx_x_x__xx__, true);
        }

        /// <summary>
        /// True when the string holds U+F400 or U+F406, the two markers that 390 handles by column.
        /// </summary>
        private bool ___xx__x_x__xx_x_xxx_xxx(string _xx_xx_______x_xx_x__x_x)
        {
            return __x__x_x___xxxx__x_xx__.Contains(_xx_xx_______x_xx_x__x_x, _xx___xx____xxxx__x__x_x) || __x__x_x___xxxx__x_xx__.Contains(_xx_xx_______x_xx_x__x_x, _x_xx_xx___x__x_x___xx_);
        }

        /// <summary>
        /// Checks U+F401, U+F402, U+F403 and U+F405 in that order and reports the first one
        /// present. A string holding both U+F402 and U+F403 yields U+F402. When none is present,
        /// the out value is null and the result is false.
        /// </summary>
        public static bool ___xx_xxxxx_x_x__xxxx(string __x_xx_x__x__, out char? _xx_xxxx_x__xx_x__x_xxx)
        {
            if (__x__x_x___xxxx__x_xx__.Contains(__x_xx_x__x__, _x_x_xxx__x_xxxxx_xx))
            {
                _xx_xxxx_x__xx_x__x_xxx = _x_x_xxx__x_xxxxx_xx;
                return true;
            }
            if (__x__x_x___xxxx__x_xx__.Contains(__x_xx_x__x__, __xx__x_xx___xx_xxxxx___))
            {
                _xx_xxxx_x__xx_x__x_xxx = __xx__x_xx___xx_xxxxx___;
                return true;
            }
            if (__x__x_x___xxxx__x_xx__.Contains(__x_xx_x__x__, _xxxxxx__xx__xx__x_x_xx_))
            {
                _xx_xxxx_x__xx_x__x_xxx = _xxxxxx__xx__xx__x_x_xx_;
                return true;
            }
            if (__x__x_x___xxxx__x_xx__.Contains(__x_xx_x__x__, ___xxxx_x____xxx__x_xxx_))
            {
                _xx_xxxx_x__xx_x__x_xxx = ___xxxx_x____xxx__x_xxx_;
                return true;
            }
            _xx_xxxx_x__xx_x__x_xxx = null;
            return false;
        }

        /// <summary>
        /// A null string or one with a marker from 176 matches at once. The exception is when the
        /// flag is set and the marker found is U+F402; that case falls through to the second test.
        /// A null string with the flag set still returns true because null differs from U+F402.
        /// </summary>
        private bool _x__xx_x____xx_xx__x_x_(string ______xxxxxx___x__x_x_, int _____xxx_______x_x_x_x, bool _x_xxxx_x___x___xxx_)
        {
            char? ___xxx___x___xxx__x__ = null;
            if (______xxxxxx___x__x_x_ == null || ___xx_xxxxx_x_x__xxxx(______xxxxxx___x__x_x_, out ___xxx___x___xxx__x__))
            {
                if (!_x_xxxx_x___x___xxx_ || ___xxx___x___xxx__x__ != __xx__x_xx___xx_xxxxx___)
                {
                    return true;
                }
            }
            if (this._x___x_x__xxx___xx_xxxx_(______xxxxxx___x__x_x_))
            {
                // Looks up both ends for the row and reports a match only when the two ends lie on
                // different rows.
                var textLocation_old = this.__xxx__xxxxx_x__x_xxxxx(_____xxx_______x_x_x_x);
                _xx___x_xx_x_x__xxxxxxx ___x_xxx_x___xxxx_x_____x;
                _xx___x_xx_x_x__xxxxxxx ________xx____x_xx_x__;
                this._xxxx_x____xxxx__x__x_(textLocation_old, false, out ________xx____x_xx_x__, out ___x_xxx_x___xxxx_x_____x);
                return ________xx____x_xx_x__.__x_x_xxx_x_xxxxx__x_xx != ___x_xxx_x___xxxx_x_____x.__x_x_xxx_x_xxxxx__x_xx;
            }
            return false;
        }

        /// <summary>
        /// U+F401 counts only when 311 finds no ranges for the string. Row -1 is passed because no
        /// row is known here. U+F403 or U+F405 count on their own.
        /// </summary>
        public bool ____x_xxx_xx____xx__xx(string ____x________x_x__xxxx)
        {
            List<_x___x___x___x__x___x__x> _______xx_x_x__x____xxx;
            return (
              __x__x_x___xxxx__x_xx__.Contains(____x________x_x__xxxx, _x_x_xxx__x_xxxxx_xx) &&
              !_x____xxxxxxxx__x_x_x_(____x________x_x__xxxx, -1, out _______xx_x_x__x____xxx)
            ) ||
              __x__x_x___xxxx__x_xx__.Contains(____x________x_x__xxxx, _xxxxxx__xx__xx__x_x_xx_) ||
              __x__x_x___xxxx__x_xx__.Contains(____x________x_x__xxxx, ___xxxx_x____xxx__x_xxx_);
        }

        internal bool ___xx_xxx_xx_xxx___xxx(int ____xx__xxxx_xxx__x_x)
        {
            return this.___xx__x_x__xx_x_xxx_xxx(this.__x__x_____x_x_xx___xxx(____xx__xxxx_xxx__x_x));
        }

        /// <summary>
        /// A null row string is false here, unlike 202, where null counts as a match.
        /// </summary>
        internal bool __x_x__x____x__xx____x(int _x_xx_xx_x__x__xx_xxx_x_)
        {
            string ______x_xx_x_xxxx___xx_x_ = this.__x__x_____x_x_xx___xxx(_x_xx_xx_x__x__xx_xxx_x_);
            return ______x_xx_x_xxxx___xx_x_ != null && (__x__x_x___xxxx__x_xx__.Contains(______x_xx_x_xxxx___xx_x_, _xxxxxx__xx__xx__x_x_xx_) || __x__x_x___xxxx__x_xx__.Contains(______x_xx_x_xxxx___xx_x_, ___xxxx_x____xxx__x_xxx_));
        }

        /// <summary>
        /// Walks the rows below the index from the nearest downward and stops at the first one
        /// without U+F403 or U+F405. Index 3 checks rows 2, 1 and 0 in that order. An index of 0 or
        /// less checks nothing and returns true.
        /// </summary>
        internal bool _xxxxx_____xxx________x(int ____x__xxx____x_xx_____)
        {
            while (____x__xxx____x_xx_____ > 0)
            {
                ____x__xxx____x_xx_____--;
                if (!this.__x_x__x____x__xx____x(____x__xxx____x_xx_____))
                    return false;
            }
            return true;
        }

        internal bool ___x_x__xxx_xx__x_xx____(int ___xxx_xx______xx_x___x, bool _____xxxx___xx____x_____)
        {
            return this._x__xx_x____xx_xx__x_x_(this.__x__x_____x_x_xx___xxx(___xxx_xx______xx_x___x), ___xxx_xx______xx_x___x, _____xxxx___xx____x_____);
        }

        /// <summary>
        /// Each item gives a start and a length within the string. The range runs from (row, start)
        /// to (row, start + length), so every range stays on the given row.
        /// </summary>
        private static List<Tuple<_x___x___x___x__x___x__x, string>> _xxx_xxx__xxx_____xx__x_(string ___x___xx______xx____xx, int _x_xx_x__xxx_x_xx____xx)
        {
            var _x___xx__xx_x_xxxx_xxxx = new List<Tuple<_x___x___x___x__x___x__x, string>>();
            foreach (_xxx___xx___x__x___x___x._xxx___xxx___x__x_xx___ ____________xx__xx_xxx in _xx_xx_x_x_x_xx__xxx__._x_x___xxx__x__xx_x__xxx(___x___xx______xx____xx))
            {
                var _x_xx___xxxxx_xxx_xxxx_x = new _x___x___x___x__x___x__x(
                  new _xx___x_xx_x_x__xxxxxxx(_x_xx_x__xxx_x_xx____xx, ____________xx__xx_xxx.__xxxx______x_x___x_),
                  new _xx___x_xx_x_x__xxxxxxx(_x_xx_x__xxx_x_xx____xx,
                         ____________xx__xx_xxx.__xxxx______x_x___x_ + ____________xx__xx_xxx.___xx___xxxxxxxx_xx_xx_x
                  )
                );
                // Takes the text of group index 2 and keeps only its first space-separated token,
                // so "foo bar" becomes "foo". Text made only of spaces splits into nothing and is
                // kept unchanged.
                var _xxxxx_xx____xx_xxxxx = ____________xx__xx_xxx.__xx___x_xxx__x___x_x__x[2]._____xx_x___xxx__x_xxx__;
                var _xxxxx_xx__xxx___xx__ = _xxxxx_xx____xx_xxxxx.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (_xxxxx_xx__xxx___xx__.Length > 0) _xxxxx_xx____xx_xxxxx = _xxxxx_xx__xxx___xx__[0];
                var _xx__x__x__xxx_xx_x_xx_ = new Tuple<_x___x___x___x__x___x__x, string>(_x_xx___xxxxx_xxx_xxxx_x, _xxxxx_xx____xx_xxxxx);
                _x___xx__xx_x_xxxx_xxxx.Add(_xx__x__x__xxx_xx_x_xx_);
            }
            return _x___xx__xx_x_xxxx_xxxx;
        }

        public string __x________x___x_x__x_x_(_xx___x_xx_x_x__xxxxxxx _xxxx__x___xx_xxxx_xx)
        {
            var _x_x__xx__x_____x______xx = this.__x__x_____x_x_xx___xxx(_xxxx__x___xx_xxxx_xx.__x_x_xxx_x_xxxxx__x_xx);
            if (_x_x__xx__x_____x______xx[_xxxx__x___xx_xxxx_xx.__x__x___xxx_x_____xxx_] != __xx_xxx_xx_x__xx___xxx) throw new Exception(__x_x_xxx_xxxx_xx__x__x_("2\u000Fëû²éÏÔÇÁÕ¬¤ñ¶°\u0092Í\u0092\u0094vdu8~R\r", "tMaSSF\u0096") + string.Format("{0}", _xxxx__x___xx_xxxx_xx));
            var _xx_xx_x_xx_x_xxxxx_ = _x_x__xx__x_____x______xx.Substring(_xxxx__x___xx_xxxx_xx.__x__x___xxx_x_____xxx_ + 1);
            var _x_xx_xx__x_xx_xx_xx_x = _xx_xx_x_xx_x_xxxxx_.IndexOf(__xx_xxx_xx_x__xx___xxx);
            if (_x_xx_xx__x_xx_xx_xx_x == -1) throw new Exception(__x_x_xxx_xxxx_xx__x__x_("", "") + string.Format("{0}", _xxxx__x___xx_xxxx_xx));
            return _xx_xx_x_xx_x_xxxxx_.Remove(_x_xx_xx__x_xx_xx_xx_x);
        }

        /// <summary>
        /// Builds ranges the same way as 261, but from a different item source and without trimming
        /// the group text to its first token. 365 uses it as a fallback.
        /// </summary>
        private static List<Tuple<_x___x___x___x__x___x__x, string>> _x_x___x___x____xx__xxx_(string _xx___x_x__x____x_xx__x_, int _x__xx_xxxxxx__x_x_x_xx_)
        {
            var _xxxxx_xxxxx___x___x = new List<Tuple<_x___x___x___x__x___x__x, string>>();
            foreach (_xxx___xx___x__x___x___x._xxx___xxx___x__x_xx___ _____xxx_____x__x__x____ in _x__x_x__xx__xxx_x_x_x_x._x___xxx__xxxx__xx_x_(_xx___x_x__x____x_xx__x_))
            {
                var _xx_xxxxx__xx__xx___xxx_ = new _x___x___x___x__x___x__x(
                    new _xx___x_xx_x_x__xxxxxxx(_x__xx_xxxxxx__x_x_x_xx_, _____xxx_____x__x__x____.__xxxx______x_x___x_),
                    new _xx___x_xx_x_x__xxxxxxx(_x__xx_xxxxxx__x_x_x_xx_,
                           _____xxx_____x__x__x____.__xxxx______x_x___x_ + _____xxx_____x__x__x____.___xx___xxxxxxxx_xx_xx_x
                    )
                );
                var _x_xxxxxxx__xxx_xxxxx = new Tuple<_x___x___x___x__x___x__x, string>(
                  _xx_xxxxx__xx__xx___xxx_,
                  _____xxx_____x__x__x____.__xx___x_xxx__x___x_x__x[2]._____xx_x___xxx__x_xxx__
                );
                _xxxxx_xxxxx___x___x.Add(_x_xxxxxxx__xxx_xxxxx);
            }
            return _xxxxx_xxxxx___x___x;
        }

        /// <summary>
        /// The out list is always created first, so callers get an empty list, not null, on every
        /// false return. The string passes through ___x_x_x_x_xxx__x_x_xx before its items are
        /// read, and only the ranges from 261 are kept.
        /// </summary>
        private bool _x____xxxxxxxx__x_x_x_(string ___x___xxxxxx_xxx_x, int ____x_x_x_xx_x_xxxx_xxx_, out List<_x___x___x___x__x___x__x> ___x_x_xx__x__x_x_x___x)
        {
            ___x_x_xx__x__x_x_x___x = new List<_x___x___x___x__x___x__x>();
            if (___x___xxxxxx_xxx_x == null || !this._x__xx_x____xx_xx__x_x_(___x___xxxxxx_xxx_x, ____x_x_x_xx_x_xxxx_xxx_, true)) return false;
            ___x___xxxxxx_xxx_x = this.___x_x_x_x_xxx__x_x_xx(___x___xxxxxx_xxx_x, ____x_x_x_xx_x_xxxx_xxx_);
            foreach (Tuple<_x___x___x___x__x___x__x, string> fdsfsg in _xxx_xxx__xxx_____xx__x_(___x___xxxxxx_xxx_x, ____x_x_x_xx_x_xxxx_xxx_))
            {
                ___x_x_xx__x__x_x_x___x.Add(fdsfsg.Item1);
            }
            return ___x_x_xx__x__x_x_x___x.Count > 0;
        }

        /// <summary>
        /// Both outs get defaults before the first early return: a range of None ends and null
        /// text. The row string is transformed the same way as in 311 before its items are read.
        /// </summary>
        public bool ______x_x_x______x(_xx___x_xx_x_x__xxxxxxx _x_xxx___xx_xxxx__x_x, out _x___x___x___x__x___x__x _xx__x_x___xx___xxxx_xx_, out string _____x_x__xx_x_xxx__x_xx, _____x__xx__x_xx_____xx_ _x_xxxxx_xxx__xx___xx_x = _____x__xx__x_xx_____xx_._x_x_x_x___x_x_xx____x, bool _x___x___x_x_xxxxx__x___ = true)
        {
            var _xx_x_x_xx__x___x__x_ = this.__x__x_____x_x_xx___xxx(_x_xxx___xx_xxxx__x_x.__x_x_xxx_x_xxxxx__x_xx);
            _____x_x__xx_x_xxx__x_xx = null;
            _xx__x_x___xx___xxxx_xx_ = new _x___x___x___x__x___x__x(
              _xx___x_xx_x_x__xxxxxxx.None,
              _xx___x_xx_x_x__xxxxxxx.None
            );
            if (this._x__xx_x____xx_xx__x_x_(_xx_x_x_xx__x___x__x_, _x_xxx___xx_xxxx__x_x.__x_x_xxx_x_xxxxx__x_xx, _x___x___x_x_xxxxx__x___) == false) return false;
            _xx_x_x_xx__x___x__x_ = this.___x_x_x_x_xxx__x_x_xx(
              _xx_x_x_xx__x___x__x_, _x_xxx___xx_xxxx__x_x.__x_x_xxx_x_xxxxx__x_xx
            );
            // int.MaxValue is a sentinel meaning no item has been picked yet. The final test at
            // 360 relies on any real distance being smaller.
            var _x_xxx_xx__x_x_x__x_x = int.MaxValue;
            foreach (Tuple<_x___x___x___x__x___x__x, string> ________________________xx__x in _xxx_xxx__xxx_____xx__x_(_xx_x_x_xx__x___x__x_, _x_xxx___xx_xxxx__x_x.__x_x_xxx_x_xxxxx__x_xx))
            {
                var _xx___x__x_xx_x__xxxxxx_ = ________________________xx__x.Item1;
                var _xxxx_xxx_x__xxxxx_xxxx_ = Math.Abs(_xx___x__x_xx_x__xxxxxx_.__x_xxxx_xx_____x_x_xxxx.__x__x___xxx_x_____xxx_ - _x_xxx___xx_xxxx__x_x.__x__x___xxx_x_____xxx_);
                var _xxxxx_x_x_xxx__xxxx_ = Math.Abs(_xx___x__x_xx_x__xxxxxx_._x_xxx______xxx___x___x_.__x__x___xxx_x_____xxx_ - _x_xxx___xx_xxxx__x_x.__x__x___xxx_x_____xxx_);
                // Distances compare columns only, since every range from 261 lies on the
                // position's row. In the first excluding mode, items whose start is within one
                // column of the position are skipped. In the second, items whose end is within one
                // column are skipped.
                if (!(
                  _x_xxxxx_xxx__xx___xx_x == _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____ && _xxxx_xxx_x__xxxxx_xxxx_ <= 1
                  || _x_xxxxx_xxx__xx___xx_x == _____x__xx__x_xx_____xx_.__x__xxx_xx_xx__x___xx_ && _xxxxx_x_x_xxx__xxxx_ <= 1
                ))
                {
                    // Keeps the item with the smallest distance from either end. Strict < lets an
                    // earlier item win a tie. For column 10 with items [2,5) and [12,20), the
                    // distances are 8 and 5, then 2 and 10, so the second item wins with 2.
                    if (_xxxx_xxx_x__xxxxx_xxxx_ < _x_xxx_xx__x_x_x__x_x)
                    {
                        _x_xxx_xx__x_x_x__x_x = _xxxx_xxx_x__xxxxx_xxxx_;
                        _xx__x_x___xx___xxxx_xx_ = _xx___x__x_xx_x__xxxxxx_;
                        _____x_x__xx_x_xxx__x_xx = ________________________xx__x.Item2;
                    }
                    if (_xxxxx_x_x_xxx__xxxx_ < _x_xxx_xx__x_x_x__x_x)
                    {
                        _x_xxx_xx__x_x_x__x_x = _xxxxx_x_x_xxx__xxxx_;
                        _xx__x_x___xx___xxxx_xx_ = _xx___x__x_xx_x__xxxxxx_;
                        _____x_x__xx_x_xxx__x_xx = ________________________xx__x.Item2;
                    }
                }
            }
            if (_x_xxx_xx__x_x_x__x_x < int.MaxValue)
                return true;
            return false;
        }

        /// <summary>
        /// Checks the trimmed-token ranges first and returns the first range whose
        /// ___x_x_xx_xxx_xxxx_ check accepts the position.
        /// </summary>
        public bool _xxxx____xxxxxx_xxxx_x__(_xx___x_xx_x_x__xxxxxxx _xxx_xxxxxx__xxxx__xxxx, out _x___x___x___x__x___x__x _x___xx______x_x_xxxxx_)
        {
            var _______x___x_xx___xxx_xx = this.__x__x_____x_x_xx___xxx(_xxx_xxxxxx__xxxx__xxxx.__x_x_xxx_x_xxxxx__x_xx);
            foreach (Tuple<_x___x___x___x__x___x__x, string> __xx_x__x_____xx__x_x_xx in _xxx_xxx__xxx_____xx__x_(_______x___x_xx___xxx_xx, _xxx_xxxxxx__xxxx__xxxx.__x_x_xxx_x_xxxxx__x_xx))
            {
                if (__xx_x__x_____xx__x_x_xx.Item1.___x_x_xx_xxx_xxxx_(_xxx_xxxxxx__xxxx__xxxx))
                {
                    _x___xx______x_x_xxxxx_ = __xx_x__x_____xx__x_x_xx.Item1;
                    return true;
                }
            }
            // The second item source is tried only when 390, run on the empty span at the position
            // with no exclusion, reports no match.
            if (!this._xxx_xxx_x__xxxxxx(_xxx_xxxxxx__xxxx__xxxx, _xxx_xxxxxx__xxxx__xxxx, false))
            {
                foreach (Tuple<_x___x___x___x__x___x__x, string> ______xxxxxxx_____x_xx_xx__x in _x_x___x___x____xx__xxx_(_______x___x_xx___xxx_xx, _xxx_xxxxxx__xxxx__xxxx.__x_x_xxx_x_xxxxx__x_xx))
                {
                    if (______xxxxxxx_____x_xx_xx__x.Item1.___x_x_xx_xxx_xxxx_(_xxx_xxxxxx__xxxx__xxxx))
                    {
                        _x___xx______x_x_xxxxx_ = ______xxxxxxx_____x_xx_xx__x.Item1;
                        return true;
                    }
                }
            }
            _x___xx______x_x_xxxxx_ = null;
            return false;
        }
        /// <summary>
        /// Scans rows from the start row to the end row inclusive and returns on the first row that
        /// decides the answer. Rows matched by 202 decide at once. Rows holding U+F400 or U+F406
        /// are decided by column. A row that matches neither, or that the column checks leave
        /// undecided, moves the scan on. The result is false only when no row decides.
        /// </summary>
        public bool _xxx_xxx_x__xxxxxx(_xx___x_xx_x_x__xxxxxxx __x_x______xxxx_xx_x_, _xx___x_xx_x_x__xxxxxxx __xx_x___xx_x_xx__xxxx, bool _x_x____xxxx__xxxxx_x___ = false, bool __x_xx__xx_xxxxx__x___x_ = false)
        {
            for (int __xxx_xx__x_x___x______x = __x_x______xxxx_xx_x_.__x_x_xxx_x_xxxxx__x_xx; __xxx_xx__x_x___x______x <= __xx_x___xx_x_xx__xxxx.__x_x_xxx_x_xxxxx__x_xx; __xxx_xx__x_x___x______x++)
            {
                var _x___xx_x_xxxx__x_x_x___x = this.__x__x_____x_x_xx___xxx(__xxx_xx__x_x___x______x);
                if (_x__xx_x____xx_xx__x_x_(_x___xx_x_xxxx__x_x_x___x, __xxx_xx__x_x___x______x, __x_xx__xx_xxxxx__x___x_))
                {
                    List<_x___x___x___x__x___x__x> _x___x_x__x_xx__xx__x = new List<_x___x___x___x__x___x__x>();
                    // With exclusion off, any row matched by 202 gives true. With it on, the
                    // answer is false only when some range from 311 begins exactly at both start
                    // and end, which can hold only when the two positions are equal.
                    return !(_x_x____xxxx__xxxxx_x___ && this._x____xxxxxxxx__x_x_x_(_x___xx_x_xxxx__x_x_x___x, __xxx_xx__x_x___x______x, out _x___x_x__x_xx__xx__x) && _x___x_x__x_xx__xx__x.Any((
                      (_x__xxx__xx_x_xx_xx_xx__x) => __x_x______xxxx_xx_x_ == _x__xxx__xx_x_xx_xx_xx__x.__x_xxxx_xx_____x_x_xxxx && __xx_x___xx_x_xx__xxxx == _x__xxx__xx_x_xx_xx_xx__x.__x_xxxx_xx_____x_x_xxxx
                    ))
                    );
                }
                else if (this.___xx__x_x__xx_x_xxx_xxx(_x___xx_x_xxxx__x_x_x___x))
                {
                    // A marker row strictly between the start and end rows lies wholly inside the
                    // span, so it matches without any column checks.
                    if (__xxx_xx__x_x___x______x != __x_x______xxxx_xx_x_.__x_x_xxx_x_xxxxx__x_xx && __xxx_xx__x_x___x______x != __xx_x___xx_x_xx__xxxx.__x_x_xxx_x_xxxxx__x_xx)
                        return true;
                    int ____________________xx_x______x;
                    int _x__xx_xxxx__x__xxxx___xxx;
                    // Limits the column window to the span's part of this row. It begins at the
                    // start column on the start row and at 0 otherwise, and it ends at the end
                    // column on the end row and at the row length otherwise.
                    if (__xxx_xx__x_x___x______x == __x_x______xxxx_xx_x_.__x_x_xxx_x_xxxxx__x_xx)
                        ____________________xx_x______x = __x_x______xxxx_xx_x_.__x__x___xxx_x_____xxx_;
                    else
                        ____________________xx_x______x = 0;
                    if (__xxx_xx__x_x___x______x == __xx_x___xx_x_xx__xxxx.__x_x_xxx_x_xxxxx__x_xx)
                        _x__xx_xxxx__x__xxxx___xxx = __xx_x___xx_x_xx__xxxx.__x__x___xxx_x_____xxx_;
                    else
                        _x__xx_xxxx__x__xxxx___xxx = _x___xx_x_xxxx__x_x_x___x.Length;
                    if (__x__x_x___xxxx__x_xx__.Contains(_x___xx_x_xxxx__x_x_x___x, _xx___xx____xxxx__x__x_x))
                    {
                        var _x_xxx__xxxx___x__xx__x = 0;
                        for (var i = 0; i < ____________________xx_x______x && i < _x___xx_x_xxxx__x_x_x___x.Length; i++)
                        {
                            if (_x___xx_x_xxxx__x_x_x___x[i] == _xx___xx____xxxx__x__x_x)
                                _x_xxx__xxxx___x__xx__x++;
                        }
                        if (_x_xxx__xxxx___x__xx__x % 2 == 0)
                            return true;
                        for (var j = ____________________xx_x______x; j < _x__xx_xxxx__x__xxxx___xxx; j++)
                        {
                            if (_x___xx_x_xxxx__x_x_x___x[j] == _xx___xx____xxxx__x__x_x)
                                return true;
                        }
                    }
                    // A U+F406 anywhere before the window end also matches, whatever the U+F400
                    // count.
                    var _xxx_xxx_________xx = _x___xx_x_xxxx__x_x_x___x.IndexOf(_x_xx_xx___x__x_x___xx_);
                    if (_xxx_xxx_________xx != -1 && _xxx_xxx_________xx < _x__xx_xxxx__x__xxxx___xxx)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Inspects the entry at index - 1, so the index must be at least 1. True when that entry's
        /// length equals _xx_x__xx_x___xxxx_x_xx and its first character is U+F405.
        /// </summary>
        internal bool _xx____x___xx__x_xxx___(int _xxx_x__xx___x_____xx) {
            var _x___xx_xx__x_xx_x__xx_ = this._x__x_xx____x_x_xxx____x[_xxx_x__xx___x_____xx - 1];
            return _x___xx_xx__x_xx_x__xx_.Length == _xx_x__xx_x___xxxx_x_xx && _x___xx_xx__x_xx_x__xx_[0] == ___xxxx_x____xxx__x_xxx_;
        }

        internal List<_x___x___x___x__x___x__x> _x_xx___xx_x__x___x___x() {
            var _xxxx_x_x_x___x_xx__x__ = new List<_xx___x_xx_x_x__xxxxxxx>();
            bool _xxxxx__x_x_x_x_x___xx = false;
            for (var y = 0; y < this._x__x_xx____x_x_xxx____x.Count; ++y) {
                var _x___x___xxxx__xx___x = this._x__x_xx____x_x_xxx____x[y];
                var ______________x____x_xx__ = _x___x___xxxx__xx___x.IndexOf(_xx___xx____xxxx__x__x_x);
                var _____x_x__xxxx_xx___x_xx_xx_ = _x___x___xxxx__xx___x.IndexOf(_x_xx_xx___x__x_x___xx_);
                // A row with none of these markers only opens a run when none is open; later rows
                // of the same kind extend the open run.
                if (______________x____x_xx__ == -1 && _____x_x__xxxx_xx___x_xx_xx_ == -1 && !this.____x_xxx_xx____xx__xx(_x___x___xxxx__xx___x) && !this._x___x_x__xxx___xx_xxxx_(_x___x___xxxx__xx___x)) {
                    if (!_xxxxx__x_x_x_x_x___xx) {
                        _xxxx_x_x_x___x_xx__x__.Add(new _xx___x_xx_x_x__xxxxxxx(y, 0));
                        _xxxxx__x_x_x_x_x___xx = true;
                    }
                    continue;
                }

                // Rows with U+F400, or matched by 223 or the unshown check, end any open run at
                // the end of the previous row.
                bool _x__x__x_xx______xx_x_x_ = (______________x____x_xx__ != -1) || this.____x_xxx_xx____xx__xx(_x___x___xxxx__xx___x) || this._x___x_x__xxx___xx_xxxx_(_x___x___xxxx__xx___x);
                if (_xxxxx__x_x_x_x_x___xx && _x__x__x_xx______xx_x_x_) {
                    _xxxx_x_x_x___x_xx__x__.Add(new _xx___x_xx_x_x__xxxxxxx(y - 1, this._x__x_xx____x_x_xxx____x[y - 1].Length));
                }
                // A row with only U+F406 either continues an open run or opens a range at column
                // 0. In both cases the U+F406 position found below closes it.
                if (!_xxxxx__x_x_x_x_x___xx && !_x__x__x_xx______xx_x_x_) {
                    _xxxx_x_x_x___x_xx__x__.Add(new _xx___x_xx_x_x__xxxxxxx(y, 0));
                }
                _xxxxx__x_x_x_x_x___xx = false;
                if (!this.____x_xxx_xx____xx__xx(_x___x___xxxx__xx___x) && !this._x___x_x__xxx___xx_xxxx_(_x___x___xxxx__xx___x)) {
                    // The flag is true while a range is open. A U+F400 then closes the range at
                    // the marker itself. While the flag is false, a U+F400 opens a range just
                    // after the marker. The flag flips at each U+F400.
                    var nexta = !_x__x__x_xx______xx_x_x_;
                    for (var x = 0; x < _x___x___xxxx__xx___x.Length; ++x) {
                        if (_x___x___xxxx__xx___x[x] == _xx___xx____xxxx__x__x_x) {
                            _xxxx_x_x_x___x_xx__x__.Add(new _xx___x_xx_x_x__xxxxxxx(y, x + (nexta ? 0 : 1)));
                            nexta = !nexta;
                        }
                        else if (_x___x___xxxx__xx___x[x] == _x_xx_xx___x__x_x___xx_) {
                            // U+F406 closes any open range at its column and ends the scan of this
                            // row, so later markers in the row are ignored.
                            if (nexta)
                                _xxxx_x_x_x___x_xx__x__.Add(new _xx___x_xx_x_x__xxxxxxx(y, x));
                            nexta = false;
                            break;
                        }
                    }
                    // A range still open at the end of the row closes at the row length, so no
                    // range carries across rows from here.
                    if (nexta)
                    {
                        _xxxx_x_x_x___x_xx__x__.Add(new _xx___x_xx_x_x__xxxxxxx(y, _x___x___xxxx__xx___x.Length));
                        nexta = false;
                    }
                }
            }
            // A run still open after the last row is closed with the position held in
            // _x_x__xx_xx_x_xxxx___xx.
            if (_xxxxx__x_x_x_x_x___xx) {
                _xxxx_x_x_x___x_xx__x__.Add(this._x_x__xx_xx_x_xxxx___xx);
            }
            List<_x___x___x___x__x___x__x> _x_xxx__x_x___x__xxx__ = new List<_x___x___x___x__x___x__x>();
            // Reads the entries two at a time as (start, end), so each start added above must be
            // followed by its end.
            for (int _x___xxx__x__x_xx__x_x__ = 0; _x___xxx__x__x_xx__x_x__ < _xxxx_x_x_x___x_xx__x__.Count; _x___xxx__x__x_xx__x_x__ += 2) {
                _x_xxx__x_x___x__xxx__.Add(new _x___x___x___x__x___x__x(_xxxx_x_x_x___x_xx__x__[_x___xxx__x__x_xx__x_x__], _xxxx_x_x_x___x_xx__x__[_x___xxx__x__x_xx__x_x__ + 1]));
            }
            return _x_xxx__x_x___x__xxx__;
        }
    }
}
