/*
 * Line-level helpers of a partial class: they gather a line with its neighbours into a group
 * bounded by lines that pass __xx__xx_xxxxx_x_x_x_x__.___xx_xxx__x_x_x__x_x_, split such a group
 * around one line, and rewrite a single line by classifying, transforming and stripping ranges
 * before replacing it with a delete and an insert. Others convert positions to and from packed
 * long values and absolute offsets. Most read the line count _x___xx_xxx___xxx_x__x and line text
 * from __x_x__xx_xxxxxxx__xxx, and use a line index directly unless they compare it with that
 * count. The visible-character lists from ____xx_xx__xx_x___xx__xx map indices back to source
 * columns and are what packed-value decoding counts in.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;

using WelreLio;
using Ixlerio;

namespace Ixlerio.______x__xx___xxx______
{
    public partial class _xxxxxxxx_x_xx___x_xxx__
    {
        /// <summary>
        /// Reads the line named by the position's __xxx_x_xxx_xxx_x_____xx field and passes its
        /// text with the position's __xx____x___x___x_xx_xx field to ____xx__xx___x_x_x_____x. It
        /// returns true only when ___x_xxxxxx_x_xx____x_xx holds for the first character that call
        /// yields and fails for the second.
        /// </summary>
        public bool ____x_____x_x_xxx_xxxx__(_xxx_________x_x____xxx_ ____xx___xxxxxxxx_x_xxxx)
        {
            char cha, chm;

            WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.____xx__xx___x_x_x_____x(
                __x_x__xx_xxxxxxx__xxx(____xx___xxxxxxxx_x_xxxx.__xxx_x_xxx_xxx_x_____xx),
                ____xx___xxxxxxxx_x_xxxx.__xx____x___x___x_xx_xx, out cha, out chm);

            return WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.___x_xxxxxx_x_xx____x_xx(cha) &&
                !WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.___x_xxxxxx_x_xx____x_xx(chm);
        }

        /// <summary>
        /// Gives the inclusive range of the group built around line; when that group is empty
        /// because line is not below the line count, lastLine ends up as line - 1.
        /// </summary>
        private void _x___xxxxx_x__xxxx__xx_(int line,
            out int firstLine, out int lastLine)
        {
            var mem = _x___xxx___xx___x_____xx(line, out firstLine);

            lastLine = firstLine + mem.Count - 1;
        }

        /// <summary>
        /// Returns the lines of the group containing the given line and reports its first line
        /// index through the out parameter. A line index not below _x___xx_xxx___xxx_x__x gives an
        /// empty list, with the out value equal to the input.
        /// </summary>
        public List<string> _x___xxx___xx___x_____xx(int _xx_x_xxx_x_xx____xx_xxx,
            out int ___x__xx__x_xxxxxxxxxx_x)
        {
            var lines = new List<string>();

            var backwards = new LinkedList<string>();

            // The first line defaults to the requested one and moves only when earlier lines are
            // kept.
            ___x__xx__x_xxxxxxxxxx_x = _xx_x_xxx_x_xx____xx_xxx;

            if (_xx_x_xxx_x_xx____xx_xxx < _x___xx_xxx___xxx_x__x)
            {
                string c_0 = __x_x__xx_xxxxxxx__xxx(_xx_x_xxx_x_xx____xx_xxx);

                // Only the requested line goes through _________x___x_xxxxxx_; neighbouring lines
                // are added as read.
                if (_xx_x_x_x_x__x_xxxx_x(c_0))
                    c_0 = _________x___x_xxxxxx_(c_0, _xx_x_xxx_x_xx____xx_xxx);

                // When the flag is off, or the line itself passes the boundary test, the group is
                // that line alone.
                if (!__xxxx___xxxxx__x_xx____ || __xx__xx_xxxxx_x_x_x_x__.___xx_xxx__x_x_x__x_x_(c_0))
                    lines.Add(c_0);
                else
                {
                    int pre = _xx_x_xxx_x_xx____xx_xxx - 1;
                    bool down = true;

                    for (; pre >= 0; pre--)
                    {
                        var ch = __x_x__xx_xxxxxxx__xxx(pre);

                        if (__xx__xx_xxxxx_x_x_x_x__.___xx_xxx__x_x_x__x_x_(ch))
                            break;

                        if (!ch.StartsWith(_xxx_xxxx_xx_______xxxxx("", ""), System.StringComparison.OrdinalIgnoreCase))
                            down = false;

                        ___x__xx__x_xxxxxxxxxx_x = pre;
                        backwards.AddFirst(ch + _xxx_xxxx_xx_______xxxxx("@", ""));
                    }

                    // If every earlier line matched the prefix, or there were none, they are
                    // dropped and the group starts at the requested line; otherwise they come
                    // first, in their original order because of AddFirst.
                    if (down)
                        ___x__xx__x_xxxxxxxxxx_x = _xx_x_xxx_x_xx____xx_xxx;
                    else
                        lines.AddRange(backwards);

                    lines.Add(c_0);

                    // The forward walk is skipped only when down is true and the requested line
                    // starts with the other test string; otherwise following lines up to the next
                    // boundary line, excluded, are appended unchanged.
                    if (!down || !c_0.StartsWith(_xxx_xxxx_xx_______xxxxx("]¤«²", "4ÆÖ«¾Ð"), System.StringComparison.OrdinalIgnoreCase))
                    {
                        pre = _xx_x_xxx_x_xx____xx_xxx + 1;

                        for (; pre < _x___xx_xxx___xxx_x__x; pre++)
                        {
                            var ch = __x_x__xx_xxxxxxx__xxx(pre);

                            if (__xx__xx_xxxxx_x_x_x_x__.___xx_xxx__x_x_x__x_x_(ch))
                                break;

                            lines.Add(ch);
                        }
                    }
                }
            }

            return lines;
        }

        public void _x__x___xxx__xx_x_____(int _xx___xxxx_____x______,
            out string _xxx_xxx_xx___x_x____x,
            out string __xxxx__xx__x___xxx__x,
            out string _xx_x_x_xx_x_x__xx___x)
        {
            var coded = _x___xxx___xx___x_____xx(_xx___xxxx_____x______, out int min);

            // An empty group, from a line index not below the line count, yields three empty
            // strings.
            if (coded.Count == 0)
            {
                _xxx_xxx_xx___x_x____x = "";
                __xxxx__xx__x___xxx__x = _xx_x_x_xx_x_x__xx___x = "";
                return;
            }

            var mm = new StringBuilder();
            var smm = new StringBuilder();

            // coded[line - min] maps an absolute line index to its slot, since slot 0 holds line
            // min.
            for (int line = min; line < _xx___xxxx_____x______; line++)
                mm.Append(coded[line - min] + _xxx_xxxx_xx_______xxxxx("\u0097", "\u007Fm\u0012¸R"));

            _xxx_xxx_xx___x_x____x = coded[_xx___xxxx_____x______ - min];

            // Stops at the end of the group, so nothing is added when the line is the group's
            // last.
            for (int next = _xx___xxxx_____x______ + 1; next - min < coded.Count; next++)
                smm.Append(_xxx_xxxx_xx_______xxxxx("]", "\u008E\u009Bò`ð¬$Q=") + coded[next - min]);

            __xxxx__xx__x___xxx__x = mm.ToString();
            _xx_x_x_xx_x_x__xx___x = smm.ToString();
        }

        /// <summary>
        /// Picks an array by the value of _xxx____xx____x__xxx_, with a second choice under the
        /// __xxx_xx_x_xxx_x_x_x_xx flag in one case; any other value gives null.
        /// </summary>
        public _xx_____x_xxxx_____xx__x[] __x_xx___x_x___xxx_x_
        {
            get
            {
                switch (_xxx____xx____x__xxx_)
                {
                    case _xx_xx_____x_xx_xx_xxxx_.___x_x___x_____xxx_x__xx:
                        return __xx__xx_xxxxx_x_x_x_x__.__x___x____x_xx_x_xxx___;
                    case _xx_xx_____x_xx_xx_xxxx_.__x______xxx_xxxx______x:
                        if (__xxx_xx_x_xxx_x_x_x_xx._xxx_xx__xx__xxxxx_xx)
                            return __xx__xx_xxxxx_x_x_x_x__.__x_x_xx_xx_x__x____xx_;
                        return __xx__xx_xxxxx_x_x_x_x__.____x_xxxx__x_x__x___xxx;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Always the same array; it is paired with __x_xx___x_x___xxx_x_ in both transform calls
        /// and passed to range lookup.
        /// </summary>
        public _xx_____x_xxxx_____xx__x[] __xxxx___x_xx_xx____xx
        {
            get
            {
                return __xx__xx_xxxxx_x_x_x_x__._xx__xxx_x__x__x_x_x_x_x;
            }
        }

        private _xxx_________x_x____xxx_ _xxx__xx_xx__x_xx__xx_x_
        {
            get
            {
                return new _xxx_________x_x____xxx_(0, 0);
            }
        }

        private _xxx_________x_x____xxx_ ____xx___x_x__xx_x_xx__x
        {
            get
            {
                if (_x___xx_xxx___xxx_x__x == 0)
                    return new _xxx_________x_x____xxx_(0, 0);

                return new _xxx_________x_x____xxx_(_x___xx_xxx___xxx_x__x - 1, __x_x__xx_xxxxxxx__xxx(_x___xx_xxx___xxx_x__x - 1).Length);
            }
        }

        /// <summary>
        /// Ignores kind and always returns the default; it is passed as a method group to both
        /// _xx_xx___x_x__x____xx_ calls here.
        /// </summary>
        private _xxx_____x_xxxxx___xxx_x _xxxxx_x_x___xx__x__x_x(__x__x_xxx____x___xxxx_ kind)
        {
            return _xxx_____x_xxxxx___xxx_x.Default;
        }

        /// <summary>
        /// Rewrites one line: it is classified, transformed with the two arrays in one order,
        /// stripped of ranges for five mark kinds, transformed again with the arrays swapped, and
        /// written back only if it changed. Nothing happens while __x_x__xx_xx_xx_x_xx___ is set.
        /// </summary>
        public void _xx___xx___xxx_x_x_xx___(int __xx__xx_x__xxx_x___xx_x,
            _xxxxx__x___xxx_x____x_ _xx_x_x__x_x__x__x_x)
        {
            if (__x_x__xx_xx_xx_x_xx___)
                return;

            string h = __x_x__xx_xxxxxxx__xxx(__xx__xx_x__xxx_x___xx_x), before = h;

            // A line counts as code if either test holds; code lines skip classification and keep
            // start and end at 0.
            bool isCode = _xxx_______xx__x_x_xxxxx(__xx__xx_x__xxx_x___xx_x) || __xx__xx_xxxxx_x_x_x_x__.____x_x__x___x_xxx__x_xx(h);

            int start = 0;
            int end = 0;

            __x__x_xxx____x___xxxx_ kind = isCode ? __x__x_xxx____x___xxxx_.Code : __xx__xx_xxxxx_x_x_x_x__._xx_xx___x_x__x____xx_(h,
                ___x_x_x__x_xxx_x__(__xx__xx_x__xxx_x___xx_x), out _xxx_____x_xxxxx___xxx_x _, out start, out end, out int _,
                _xxxxx_x_x___xx__x__x_x);

            h = __xx__xx_xxxxx_x_x_x_x__.___xx___xx__xxxx___xx_x_(h, "", "", kind, start, end, __x_xx___x_x___xxx_x_, __xxxx___x_xx_xx____xx);

            // Each pass removes ranges from the result of the previous pass, so the order of the
            // five kinds decides what each pass sees.
            __x_xx______xx_x__xxxxx_(__xx__x_xxx__x___x_xx._xx_xxxx____x_xx__x_x_, ref h, start, end, kind);
            __x_xx______xx_x__xxxxx_(__xx__x_xxx__x___x_xx._________x_x_x_xx_xxxx_x, ref h, start, end, kind);
            __x_xx______xx_x__xxxxx_(__xx__x_xxx__x___x_xx._xx_x__xx___x____xx__x_, ref h, start, end, kind);
            __x_xx______xx_x__xxxxx_(__xx__x_xxx__x___x_xx.__x__xx__xx___xxxxxx_x_x, ref h, start, end, kind);
            __x_xx______xx_x__xxxxx_(__xx__x_xxx__x___x_xx.__x_xxx___xx_xxxx__x_x_x, ref h, start, end, kind);

            h = __xx__xx_xxxxx_x_x_x_x__.___xx___xx__xxxx___xx_x_(h, "", "", kind, start, end, __xxxx___x_xx_xx____xx, __x_xx___x_x___xxx_x_);

            // Compared by value, so a transform that gives identical text causes no edit. The old
            // text is replaced by deleting before.Length characters at column 0 and inserting the
            // new text there, between two calls that take the same _xx_x_x__x_x__x__x_x argument.
            if (before != h)
            {
                var position = new _xxx_________x_x____xxx_(__xx__xx_x__xxx_x___xx_x, 0);

                _____xx__xxx_x_x__x____x(_xx_x_x__x_x__x__x_x, _xxx_xxxx_xx_______xxxxx("", ""), false);

                _x_x_______xxxxxxxx____(position, before.Length, _xx_x_x__x_x__x__x_x, out bool changed);
                ___x_x_x_xx_xx__x_xxx__(position, h, _xx_x_x__x_x__x__x_x, out changed, out bool other, false);

                _x__xx___xx____xx_xx_x(_xx_x_x__x_x__x__x_x, _xxx_xxxx_xx_______xxxxx(")çäÿáû÷É×Ï¯¬®¸©¢\u0084\u0080\u0094`|{\u007FsC\u007FS^3", ""));
            }
        }

        /// <summary>
        /// Removes from text each range (start offset, length) that _xx_x_x__x_xx____xxx_x_x
        /// reports for kind, and returns those ranges. They must be ascending and not overlap,
        /// otherwise Substring gets a negative length. Example: "abcdef" with ranges (1,2) and
        /// (4,1) keeps "a", "d" and the tail "f", giving "adf".
        /// </summary>
        private List<Tuple<int, int>> __x_xx______xx_x__xxxxx_(
            __xx__x_xxx__x___x_xx kind,
            ref string text, int start, int end,
            __x__x_xxx____x___xxxx_ textKind)
        {
            var cds = __xx__xx_xxxxx_x_x_x_x__._xx_x_x__x_xx____xxx_x_x(kind,
                text, textKind,
                start, end, __xxxx___x_xx_xx____xx);

            // With no ranges the string is left as it was.
            if (cds.Count > 0)
            {
                var nw = new StringBuilder();

                int l_00 = 0;

                foreach (Tuple<int, int> cd in cds)
                {
                    string op = text.Substring(l_00, cd.Item1 - l_00);
                    l_00 = cd.Item1 + cd.Item2;
                    nw.Append(op);
                }

                nw.Append(text.Substring(l_00));

                text = nw.ToString();
            }

            return cds;
        }

        /// <summary>
        /// Packs a position as line times __xx_xxxxx___xx_xx_xxx_x plus column; the decoding
        /// methods below split values with the same factor.
        /// </summary>
        public long _xx_xx___x___xxxxx__xxxx(_xxx_________x_x____xxx_ _xxxx____xx____xx____x)
        {
            return _xxxx____xx____xx____x.__xxx_x_xxx_xxx_x_____xx * __xx_xxxxx___xx_xx_xxx_x + _xxxx____xx____xx____x.__xx____x___x___x_xx_xx;
        }

        public int ______xx_xxx_xxxx_x_x_x(_xxx_________x_x____xxx_ __x__xx__x__x_xx__x_x___)
        {
            return __xx_xxxx_x_____xxx_x_(__xxxxx_xx__x___xxxxxxx, 0, __x__xx__x__x_xx__x_x___);
        }

        /// <summary>
        /// Splits a packed value into a line and a remainder; a remainder above
        /// _xx_x_xxx__x_x__xxx_____ is read as negative by subtracting 1000000 and moving to the
        /// next line. That count is then applied from the start of the line by
        /// ___xxxx_xxx___xx_____xxx.
        /// </summary>
        public _xxx_________x_x____xxx_ _xxxxx_____x_x_x_xx_xx_(long _xxx__x_xx_xx_x_x_xx___)
        {
            int page = (int)(_xxx__x_xx_xx_x_x_xx___ / __xx_xxxxx___xx_xx_xxx_x);
            int coef = (int)(_xxx__x_xx_xx_x_x_xx___ % __xx_xxxxx___xx_xx_xxx_x);

            if (coef > _xx_x_xxx__x_x__xxx_____)
            {
                coef -= 1000000;
                page++;
            }

            return ___xxxx_xxx___xx_____xxx(new _xxx_________x_x____xxx_(page, 0), coef, true);
        }

        /// <summary>
        /// Lists the characters of a line kept after hidden regions are removed, each with its
        /// source column. Code lines use no marks, so every character is kept; other lines use the
        /// marks from ___x_x_x_xxx_x_x___x__x_.
        /// </summary>
        public List<_xxxxxxxx_x_xx___x_xxx__._____x_xxxx___xx__x_x__> ____xx_xx__xx_x___xx__xx(int __x_xx_xx_x_xxx_x__xx_x_)
        {
            string str = __x_x__xx_xxxxxxx__xxx(__x_xx_xx_x_xxx_x__xx_x_);
            bool down = _xxx_______xx__x_x_xxxxx(__x_xx_xx_x_xxx_x__xx_x_);

            __x__x_xxx____x___xxxx_ isC;

            List<__xx_x_xx_x_xx__xxxx__x> mrs;

            isC = down ? __x__x_xxx____x___xxxx_.Code : __xx__xx_xxxxx_x_x_x_x__._xx_xx___x_x__x____xx_(str,
                ___x_x_x__x_xxx_x__(__x_xx_xx_x_xxx_x__xx_x_)
                , out _xxx_____x_xxxxx___xxx_x _, out int _, out int _,
                out int _
                , _xxxxx_x_x___xx__x__x_x);

            if (down)
                mrs = new List<__xx_x_xx_x_xx__xxxx__x>();
            else
                mrs = ___x_x_x_xxx_x_x___x__x_(__x_xx_xx_x_xxx_x__xx_x_, str);

            return ____xx_xx__xx_x___xx__xx(str, isC, mrs);
        }

        /// <summary>
        /// Keeps marks whose kind is in _x__xx__x_x_x___x______x and turns each kept mark of kind
        /// _xx____x_xx__xxxxxx__ with a false flag into an opener at its position and a closer one
        /// column later, so that column is skipped. An opening sentinel at text.Length + 1 is
        /// added, the list is sorted, and a depth counter rises on each true flag and falls on each
        /// false one.
        /// </summary>
        private List<_xxxxxxxx_x_xx___x_xxx__._____x_xxxx___xx__x_x__> ____xx_xx__xx_x___xx__xx(string text, __x__x_xxx____x___xxxx_ kind,
            List<__xx_x_xx_x_xx__xxxx__x> marks)
        {
            List<_xxxxxxxx_x_xx___x_xxx__._____x_xxxx___xx__x_x__> result = new List<_xxxxxxxx_x_xx___x_xxx__._____x_xxxx___xx__x_x__>();

            marks = marks.Where(mark => _x__xx__x_x_x___x______x.Contains(mark.
                _xxx_x___x_x_____x_xxx_x)).ToList();

            List<__xx_x_xx_x_xx__xxxx__x> nlo = new List<__xx_x_xx_x_xx__xxxx__x>();

            foreach (var mark in marks)
                if (mark._xxx_x___x_x_____x_xxx_x == __xx__x_xxx__x___x_xx._xx____x_xx__xxxxxx__ &&
                    !mark._xx_xx__x__xxxx___xxxxx_)
                {
                    nlo.Add(new __xx_x_xx_x_xx__xxxx__x(__xx__x_xxx__x___x_xx.___xxxx__x_x____x_xx_x__, mark._xx_x_x__x__x____xx__xx, true));
                    nlo.Add(new __xx_x_xx_x_xx__xxxx__x(__xx__x_xxx__x___x_xx.___xxxx__x_x____x_xx_x__, mark._xx_x_x__x__x____xx__xx + 1, false));
                }

            nlo.Add(new __xx_x_xx_x_xx__xxxx__x(__xx__x_xxx__x___x_xx.___xxxx__x_x____x_xx_x__, text.Length + 1, true));

            marks.AddRange(nlo);

            marks.Sort();

            int state_0 = 0;
            int l_00 = 0;

            for (int index = 0; index < marks.Count; index++)
            {
                var dp = marks[index];
                int sm = state_0 + (dp._xx_xx__x__xxxx___xxxxx_ ? 1 : -1);

                // Columns are emitted only when depth steps up from 0, covering everything from
                // the previous mark up to this one; the sentinel flushes the tail, and column
                // text.Length is emitted as '\0'. Example: "abcd" with a pair at 1 and 2 gives a
                // at 0, c at 2, d at 3 and '\0' at 4.
                if (sm > 0 && state_0 == 0)
                    for (int column = l_00; column < dp._xx_x_x__x__x____xx__xx; column++)
                    {
                        if (column == text.Length)
                            result.Add(new _xxxxxxxx_x_xx___x_xxx__._____x_xxxx___xx__x_x__('\0', column));
                        else
                            result.Add(new _xxxxxxxx_x_xx___x_xxx__._____x_xxxx___xx__x_x__(text[column],
                                column));
                    }

                l_00 = dp._xx_x_x__x__x____xx__xx;
                state_0 = sm;
            }

            return result;
        }

        /// <summary>
        /// Turns a packed value into a position, with the offset counted in visible characters
        /// rather than columns. A remainder above _xx_x_xxx__x_x__xxx_____ becomes negative after
        /// subtracting 1000000 and the line moves back by one; a negative offset then counts from
        /// the end of the visible list.
        /// </summary>
        public _xxx_________x_x____xxx_ _x_x___x_xx____x_x_x___x(long __x_x___x_x__x__x_x__xxx)
        {
            int line = (int)(__x_x___x_x__x__x_x__xxx / __xx_xxxxx___xx_xx_xxx_x);
            int offset = (int)(__x_x___x_x__x__x_x__xxx % __xx_xxxxx___xx_xx_xxx_x);

            if (offset > _xx_x_xxx__x_x__xxx_____)
            {
                offset -= 1000000;
                line--;
            }

            // Lines not below the count, and offsets past the visible list, give
            // _xxx_________x_x____xxx_._xx____xx_xxxxxxxxx_xx_.
            if (line >= _x___xx_xxx___xxx_x__x)
                return _xxx_________x_x____xxx_._xx____xx_xxxxxxxxx_xx_;

            List<_xxxxxxxx_x_xx___x_xxx__._____x_xxxx___xx__x_x__> chars = ____xx_xx__xx_x___xx__xx(line);

            if (offset < 0)
                offset = chars.Count + offset;

            if (offset >= chars.Count)
                return _xxx_________x_x____xxx_._xx____xx_xxxxxxxxx_xx_;

            // For an offset above 0 the column is just after the previous visible character.
            // Example: visible columns 0, 2, 3, 4 and offset 2 give column 3; offset 0 gives the
            // first visible column.
            if (offset > 0)
                return new _xxx_________x_x____xxx_(line, chars[offset - 1].________xxxx_x_x_xxxxx_ + 1);

            return new _xxx_________x_x____xxx_(line, chars[offset].________xxxx_x_x_xxxxx_);
        }

        /// <summary>
        /// Moves the given count forward from the start of the text through
        /// ___xxxx_xxx___xx_____xxx.
        /// </summary>
        public _xxx_________x_x____xxx_ _xx_x__x_x____x_xx__x_xx(int __xx__x____x_x_xxx_x_x_x)
        {
            return ___xxxx_xxx___xx_____xxx(_xxx__xx_xx__x_xx__xx_x_, __xx__x____x_x_xxx_x_x_x, true);
        }

        /// <summary>
        /// Adds to the column, for each line from firstLine up to the position's line, that line's
        /// length plus one for its separator. Example: lines "ab" and "cde", firstLine 0 and
        /// position (1, 2) give 2 + 3 = 5; a position line at or before firstLine adds nothing.
        /// </summary>
        private int __xx_xxxx_x_____xxx_x_(List<string> lines, int firstLine, _xxx_________x_x____xxx_ position)
        {
            int q = position.__xxx_x_xxx_xxx_x_____xx - firstLine;

            int w = position.__xx____x___x___x_xx_xx;

            for (int i = 0; i < q; i++)
                w += lines[i].Length + 1;

            return w;
        }

        /// <summary>
        /// Forwards every argument to _xx___xxx_x___xxxx____x_ with two new empty HashSet
        /// instances, so no set is shared between calls.
        /// </summary>
        public _xxx_________x_x____xxx_ __x_xx_xxx_xx____xx__xxx(_xxx_________x_x____xxx_ _x_xx_xxxxx__x__xxxx_x,
            _x____x_____x__x_xx_x___ __xxxxxxxx_xx__x__x_xxx, bool ______x___x_x__xxx__xx_,
            bool _xx___x__x_x_xxxxx_x_x = false, bool __x__x_xxx__xxxx_xx___x = false, bool _xxx_________xx_xxxxx_x = false)
        {
            return _xx___xxx_x___xxxx____x_(_x_xx_xxxxx__x__xxxx_x, __xxxxxxxx_xx__x__x_xxx, ______x___x_x__xxx__xx_,
                _xx___x__x_x_xxxxx_x_x, __x__x_xxx__xxxx_xx___x, _xxx_________xx_xxxxx_x,
                new HashSet<_xxx_________x_x____xxx_>(), new HashSet<_xxx_________x_x____xxx_>());
        }
    }
}
