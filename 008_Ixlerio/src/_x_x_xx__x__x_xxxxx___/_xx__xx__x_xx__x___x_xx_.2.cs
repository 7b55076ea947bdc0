/*
 * Keeps two parallel per-row lists, one of row strings and one of row metadata (a kind plus two
 * indent levels), alongside a Guid-keyed table of records that each own a run of rows. Row edits
 * (replace, insert, delete) first adjust two running totals on the owning record and then call the
 * recompute routine, which re-derives kind and indents from the edited row up to the end of that
 * record's range or the next heading. Accessors report row text, lengths and start/end positions,
 * search text between two positions, and answer indent queries from the metadata list. Export
 * renders every row, wraps the result in a built header and a closing string, applies string
 * substitutions and writes the result to a file, logging success or failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.__xxxx_xxx_x_x_x___x_x;
using static WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger;
using static Ixlerio._x___x_x____x___x____x__._xx_____x_x__x_x_xxx___x;
using static WelreLio.___x_xxx_x__x_x_____xxx.__x__x_x___xxxx__x_xx__;
using WelreLio.___x_xxx_x__x_x_____xxx;
using static WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x;
using static WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x;

#pragma warning disable CA2211

namespace Ixlerio._x_x_xx__x__x_xxxxx___ {
    public partial class _xx__xx__x_xx__x___x_xx_ {
        /// <summary>
        /// The Guid getters and setters here read or write one field of the record found by that
        /// Guid in the shared table; the flag set through _x_xxxx__x___xxx__xxx is what the
        /// recompute routine checks to choose between flat and parsed layout.
        /// </summary>
        public string _x__xx_xxxx___x__x_xxx_x(Guid _x__xx_x_x__x______x__xx) {
            return _xx__xxxx_x_x___x_x__xx_[_x__xx_x_x__x______x__xx].__x__xx__xxx_xxx_xxx__x;
        }

        public void _xx_x_xxxxxxx_x__xx_xxxx(Guid ____xx_x_x_xx__xx__x_xx_, bool _x_x_xx_x__xxx_x_xx____x) {
            _xx__xxxx_x_x___x_x__xx_[____xx_x_x_xx__xx__x_xx_].__xxx_xx___xx_x_xx____x = _x_x_xx_x__xxx_x_xx____x;
        }
        public void _x_xxxx__x___xxx__xxx(Guid __x____x_xx__xx_xxxxxxxx, bool __xxx_x_xx_xxx_xxxxxx__) {
            _xx__xxxx_x_x___x_x__xx_[__x____x_xx__xx_xxxxxxxx]._____x_x______xxxx_x___ = __xxx_x_xx_xxx_xxxxxx__;
        }
        public bool _______xxxx__x_x_xx(Guid __xxx_x__x___xxx_x_x_xx) {
            return _xx__xxxx_x_x___x_x__xx_[__xxx_x__x___xxx_x_x_xx].__xxx_xx___xx_x_xx____x;
        }
        public void __xx____xxxxxxxxxxxxx_xx(Guid _______xx_xxx___xxx___xx, bool ____xx____xxxx____x_x___) {
            _xx__xxxx_x_x___x_x__xx_[_______xx_xxx___xxx___xx].___x_xxx_x__x__x_xx_x_xx = ____xx____xxxx____x_x___;
        }
        public bool __x_x_x____xxx___xx_xxx_(Guid __xx_xx_xxx__x_xxx_____) {
            return _xx__xxxx_x_x___x_x__xx_[__xx_xx_xxx__x_xxx_____].___x_xxx_x__x__x_xx_x_xx;
        }

        public void __x__xx_xx__x_xxx__x_x_x(Guid _xxxxx__xx_xx_xxx__xxx__, double ________x_xx__xxxx_____) {
            _xx__xxxx_x_x___x_x__xx_[_xxxxx__xx_xx_xxx__xxx__]._xxx_x___x_________x__ = ________x_xx__xxxx_____;
        }
        public double _xx__x_xx_xxxxxx_____xxx(Guid __xxxxx_x____x_x__xxx_xx) {
            return _xx__xxxx_x_x___x_x__xx_[__xxxxx_x____x_x__xxx_xx]._xxx_x___x_________x__;
        }

        /// <summary>
        /// Collects values from every capture group (group 1 onward) of every regex match, where
        /// each group holds ';'-separated "key:value" pairs; only pairs with exactly one ':' and a
        /// matching trimmed key are used.
        /// </summary>
        public string _x___x__xxxxxx__xxxx__x(string _x_x_xx_xx_x_xxx____x__x) {
            HashSet<string> s = new HashSet<string>();
            foreach (Match match in __xxxx_x_xx_x_x____x_x_.Matches(_x_x_xx_xx_x_xxx____x__x)) {
                if (match.Groups.Count >= 1) {
                    for (int i = 1; i < match.Groups.Count; i++) {
                        foreach (string line in match.Groups[i].Value.Split(';')) {
                            string[] parts = line.Split(':');
                            // The key comparison is exact and case-sensitive after trimming; a
                            // value containing a further ':' splits into three parts and is
                            // skipped.
                            if (parts.Length == 2 && parts[0].Trim() == __x_x_xxx_xxxx_xx__x__x_("zLDE\u0015Y' =7\u001B", "DÈ´ZjM\u00AD6\u009Fµ")) {
                                // Each kept value is rewritten with a character replacement and
                                // has the static value's text appended between two fixed pieces.
                                string newreferences = parts[1].Trim().Replace(__x_x_xxx_xxxx_xx__x__x_("è", ""), __x_x_xxx_xxxx_xx__x__x_("&", "\u0087SÚWô=)ï{|++")) + __x_x_xxx_xxxx_xx__x__x_("Â", "\u000FcÅÀ¯ho1àa¤") 
                                                       + _x___x_x____x___x____x__._xx_____x_x__x_x_xxx___x._x_x_x___x_xx_xx__x_x__.ToString()
                                                       + __x_x_xxx_xxxx_xx__x__x_("\u0017+e2{<\u000C", "L=Pad");
                                // The HashSet drops duplicate entries, so a value seen in several
                                // matches appears once; the joined order follows the set's
                                // enumeration, not necessarily match order.
                                s.Add(newreferences);
                            }
                        }
                    }
                }
            }
            // Empty input, no matches or no matching keys all produce an empty string rather than
            // the prefix alone.
            if (s.Count > 0) {
                return __x_x_xxx_xxxx_xx__x__x_("×", "ò\u008BFæ#[ ñ\u0088qGýZ") + string.Join(__x_x_xxx_xxxx_xx__x__x_("|", "DpyÑ?\u0085\u009Dgt"), s);
            }
            else {
                return "";
            }
        }


        /// <summary>
        /// Builds the header: the passed object returns one fragment and fills a second through the
        /// out parameter, then the entries gathered from the rendered body are appended to that
        /// second fragment before everything is joined with fixed pieces and the first argument.
        /// </summary>
        private string _xx__x___x__x__x__x__x_(string _x___xx_x_x_x_____xxxx__, _x___x_x____x___x____x__._x__xx_x__xxxx_x__xxx___ _______xxx__x_xx_x_x__x_, string ________x_x__x__x_x__xx) {
            string _xxxx_x__x__xx__xx_x_xx = "";
            string mathML = _______xxx__x_xx_x_x__x_.___x_____x__xx__x_x__xxx(__x_x_xxx_xxxx_xx__x__x_("dbpb", "È\u0014¼lUv\"à"), out _xxxx_x__x__xx__xx_x_xx, false, null);
            // The third argument is the already-rendered body, so the header can only be built
            // after the rows are rendered.
            string ___x_xxxx_x______x_x_xxxx = _x___x__xxxxxx__xxxx__x(________x_x__x__x_x__xx);
            _xxxx_x__x__xx__xx_x_xx += ___x_xxxx_x______x_x_xxxx;
            return __x_x_xxx_xxxx_xx__x__x_("", "¤÷ÜïAX\u0089q]Ù·\u0004k") + _x___xx_x_x_x_____xxxx__ + __x_x_xxx_xxxx_xx__x__x_("ãÉ\u0099\u009D\u008Foo/\u0012?\u0006\u0011XR,\"p%;\tQT\tõñãóîÌÎ×Íçç¦§¹\u0085×Ö", "") + _xxxx_x__x__xx__xx_x_xx
                                                                                                                                                                          + __x_x_xxx_xxxx_xx__x__x_("ûÝàÑØ<tzlpF\u0014;", "")
                                                                                                                                                                          + mathML
                                                                                                                                                                          + __x_x_xxx_xxxx_xx__x__x_("¦\u0093\u009Aýç¼¢¤\u0088\u008EÌó='gs|@\u00158\u0005\"(*,bi", "]\u00A0\u0001\u00ADµ¸C");
        }

        /// <summary>
        /// Fixed closing string placed after the rendered body.
        /// </summary>
        private string _xx___x___xxxx_xx__xxx_() {
            return __x_x_xxx_xxxx_xx__x__x_("¯\u0090\u009CØ®¬¶è×", "");
        }

        /// <summary>
        /// Renders all rows to a string, wraps it, substitutes text and writes it to the given
        /// path; returns true on success and false if writing throws.
        /// </summary>
        public bool _xx_x___xxxxx_x_____x_xx(string _x_xxx__x__x_x_xx_xxx_x_, string _x___xxx___x_xxxx_xx, _x___x_x____x___x____x__._x__xx_x__xxxx_x__xxx___ _xxx__x__x__xx_x____x___, Dictionary<string, string> _________xx__x_x_x__x__x, Dictionary<string, string> ____xx_x_xxxxxx__x__) {
            // Rows 0 through count minus one are rendered first because the header builder scans
            // this body for its entries.
            string _________xx__x_x_x__x__ = ____x_x_x_x_xx_xxxx__x__(0, _xxx__x_x__xxx__x_xx_x - 1, false, null, _________xx__x_x_x__x__x, false);

            string html = _xx__x___x__x__x__x__x_(_x___xxx___x_xxxx_xx, _xxx__x__x__xx_x____x___, _________xx__x_x_x__x__) 
                                          + _________xx__x_x_x__x__
                                          + _xx___x___xxxx_xx__xxx_();

            // Substitutions run one after another in the dictionary's key order, so a replacement
            // value that contains a later key is replaced again.
            foreach (string __x_xx___xxxx__x_ in ____xx_x_xxxxxx__x__.Keys) {
                html = html.Replace(__x_xx___xxxx__x_, ____xx_x_xxxxxx__x__[__x_xx___xxxx__x_]);
            }

            try {
                // WriteAllText creates the file or overwrites an existing one.
                File.WriteAllText(_x_xxx__x__x_x_xx_xxx_x_, html);
            }
            catch (Exception e) {
                // The exception text is folded into the logged message and the failure is reported
                // through the return value instead of being rethrown.
                _x_xx______xxx__xx_xxx_._____xx___xx_x_x_xx_x_x_(_____x__xxx_xx_xxxx_xx__(__x_x_xxx_xxxx_xx__x__x_("HtuOOU\u0018K)m':\u0014\u000CP?*ÈÀ³îÎ\u0088", "") + _x_xxx__x__x_x_xx_xxx_x_ + __x_x_xxx_xxxx_xx__x__x_("", "³\"\u009AÃ") + string.Format("{0}", e)));
                return false;
            }

            _x_xx______xxx__xx_xxx_._xxxxxxx__xxxxxxx____xx(_____x__xxx_xx_xxxx_xx__(__x_x_xxx_xxxx_xx__x__x_("", "\u0096Ò®to\u001B\u009D<\u001AÊâS¸") + _x_xxx__x__x_x_xx_xxx_x_));

            return true;
        }

        /// <summary>
        /// Returns the raw row string, or null for an index below zero or at or past the row count.
        /// </summary>
        public string __x__x_____x_x_xx___xxx(int _x_____x____xx_x_xxx_x__) {
            if (_x_____x____xx_x_xxx_x__ >= _xxx__x_x__xxx__x_xx_x || _x_____x____xx_x_xxx_x__ < 0) {
                return null;
            }

            return _x__x_xx____x_x_xxx____x[_x_____x____xx_x_xxx_x__];
        }

        public string _xx__x_x_x__xx__xx___xx(int _xxx_x_____x__xxx_x__x) {
            if (_xxx_x_____x__xxx_x__x >= _xxx__x_x__xxx__x_xx_x || _xxx_x_____x__xxx_x__x < 0) {
                return null;
            }

            if (__x_xx__x_x_x_xx_x_xx_x(_xxx_x_____x__xxx_x__x)) {
                return _xxx_____x____x_x__x_x_x(_x__x_xx____x_x_xxx____x[_xxx_x_____x__xxx_x__x]);
            }

            return _x__x_xx____x_x_xxx____x[_xxx_x_____x__xxx_x__x];
        }

        /// <summary>
        /// Raw string length, or -1 when the index is out of range.
        /// </summary>
        public int _x__x__x_xx_x____xxx_x_x(int __x_xx_x__xx_x___xxx_x) {
            if (__x_xx_x__xx_x___xxx_x >= _xxx__x_x__xxx__x_xx_x || __x_xx_x__xx_x___xxx_x < 0) {
                return -1;
            }

            return _x__x_xx____x_x_xxx____x[__x_xx_x__xx_x___xxx_x].Length;
        }

        public int _______xx___x__xx_____x_(int __x____x_xx____x___x___x) {
            if (__x____x_xx____x___x___x >= _xxx__x_x__xxx__x_xx_x || __x____x_xx____x___x___x < 0) {
                return -1;
            }

            int i = -1;
            if (__x_xx__x_x_x_xx_x_xx_x(__x____x_xx____x___x___x)) {
                i = _x__x_xx____x_x_xxx____x[__x____x_xx____x___x___x].IndexOf('\uF406');
            }
            if (i > -1) {
                return i;
            }

            return _x__x_xx____x_x_xxx____x[__x____x_xx____x___x___x].Length;
        }

        /// <summary>
        /// Checking the last row first keeps the index-plus-one lookup inside the list.
        /// </summary>
        private bool __x_xx__x_x_x_xx_x_xx_x(int _xxxx___xx_xxxx_x__xxx__) {
            return _xxxx___xx_xxxx_x__xxx__ == _xxx__x_x__xxx__x_xx_x - 1 || _x__x_xx____x_x_xxx____x[_xxxx___xx_xxxx_x__xxx__ + 1].StartsWith("\uF405");
        }

        public _xx___x_xx_x_x__xxxxxxx _xxx_x_x__xx_x__x_x___xx(int __x_x__x_x_x_x___xxx____) {
            return new _xx___x_xx_x_x__xxxxxxx(__x_x__x_x_x_x___xxx____, 0);
        }

        public _xx___x_xx_x_x__xxxxxxx __x__xx__x_xxx__xxx__xx(int _xxx____x_xx__xx__xx____) {
            return new _xx___x_xx_x_x__xxxxxxx(_xxx____x_xx__xx__xx____, _______xx___x__xx_____x_(_xxx____x_xx__xx__xx____));
        }

        /// <summary>
        /// Replaces one row's text while keeping the owning record's two running totals in step,
        /// then recomputes layout from that row.
        /// </summary>
        private void _xxxx_x_x_xxx__xx______x(int _xxxx__xxx_x_x_xx__x___x, string _________xx___x_xxxx____) {
            Guid idOriginal = __xxx__xxxxx_x__x_xxxxx(_xxxx__xxx_x_x_xx__x___x);
            if (!_x__x_xx____x_x_xxx____x[_xxxx__xxx_x_x_xx__x___x].StartsWith("\uF405")) {
                string __xxx_x_x_xx_xx___xx_ = _xxx_____x____x_x__x_x_x(_x__x_xx____x_x_xxx____x[_xxxx__xxx_x_x_xx__x___x]);
                _xx__xxxx_x_x___x_x__xx_[idOriginal].___x_xxxxx__x__x______xx -= _xxxxxx_x___xx__xxxxx___(__xxx_x_x_xx_xx___xx_);
                // The length total counts one extra character per row, e.g. a 5-character row adds
                // 6.
                _xx__xxxx_x_x___x_x__xx_[idOriginal].__x__xx_____xxxxx_x___x_ -= __xxx_x_x_xx_xx___xx_.Length + 1;
            }

            _x__x_xx____x_x_xxx____x[_xxxx__xxx_x_x_xx__x___x] = _________xx___x_xxxx____;
            if (!_x__x_xx____x_x_xxx____x[_xxxx__xxx_x_x_xx__x___x].StartsWith("\uF405")) {
                string newText = _xxx_____x____x_x__x_x_x(_x__x_xx____x_x_xxx____x[_xxxx__xxx_x_x_xx__x___x]);
                _xx__xxxx_x_x___x_x__xx_[idOriginal].___x_xxxxx__x__x______xx += _xxxxxx_x___xx__xxxxx___(newText);
                _xx__xxxx_x_x___x_x__xx_[idOriginal].__x__xx_____xxxxx_x___x_ += newText.Length + 1;
            }

            // Recompute runs after both totals are updated and the new text is stored.
            __x_xx__xx_xx_x___x____(_xxxx__xxx_x_x_xx__x___x);
        }

        /// <summary>
        /// Removes a run of rows, subtracting their totals, then recomputes layout, flags the
        /// record and raises the change event.
        /// </summary>
        private void _xx_xx___xx_xx___xx_x(int _x_x_x__xxxxx_x___xx_xxx, int _____x_x________xx_x_, __x_xxxx_____xx_xx__xxxx ___xx____x___x_x_xx__x_, __xxx_xxxxx_xxxx__xx_x_ __xxx__xx_x__xxxx__xxx_) {
            Guid originalId = __xxx__xxxxx_x__x_xxxxx(_x_x_x__xxxxx_x___xx_xxx);
            // Every removed row is charged against the record that owns the first removed row.
            for (int i = _x_x_x__xxxxx_x___xx_xxx; i < _x_x_x__xxxxx_x___xx_xxx + _____x_x________xx_x_; i++) {
                if (!_x__x_xx____x_x_xxx____x[i].StartsWith("\uF405")) {
                    string __xxx_x_x_xx_xx___xx_ = _xxx_____x____x_x__x_x_x(_x__x_xx____x_x_xxx____x[i]);
                    _xx__xxxx_x_x___x_x__xx_[originalId].___x_xxxxx__x__x______xx -= _xxxxxx_x___xx__xxxxx___(__xxx_x_x_xx_xx___xx_);
                    _xx__xxxx_x_x___x_x__xx_[originalId].__x__xx_____xxxxx_x___x_ -= __xxx_x_x_xx_xx___xx_.Length + 1;
                }
            }

            // The text list and metadata list are trimmed by the same range so row indexes keep
            // matching.
            _x__x_xx____x_x_xxx____x.RemoveRange(_x_x_x__xxxxx_x___xx_xxx, _____x_x________xx_x_);
            ___xx_x_xx__xxxxxx_x_x_x.RemoveRange(_x_x_x__xxxxx_x___xx_xxx, _____x_x________xx_x_);

            // Recompute starts at the row that now occupies the first removed index.
            __x_xx__xx_xx_x___x____(_x_x_x__xxxxx_x___xx_xxx);

            _xx__xxxx_x_x___x_x__xx_[originalId]._xx_x_x_xx____xxx_xx___ = true;
            __xx__x___x___x_xxx_x_x?.Invoke(this, new _x_x____xx_xxx_xx_x__xxx(_xx_xx_xxx__xxx_x__xx__.__x_x_x_xxxxxx_x_xx_x___, _x_x_x__xxxxx_x___xx_xxx, _____x_x________xx_x_, true, true, ___xx____x___x_x_xx__x_, __xxx__xx_x__xxxx__xxx_));
        }

        private void _x_x_____x____xx_x_xx_x(int _x_xx_x_x_xx___x_x___x, string ____xxx_xxx_x__xxxxxxx_x) {
            // The owner is taken from the row above the insertion point, so the new row joins the
            // preceding row's record.
            Guid _xx__xxxx_x__xxxxx____ = __xxx__xxxxx_x__x_xxxxx(_x_xx_x_x_xx___x_x___x - 1);

            _x__x_xx____x_x_xxx____x.Insert(_x_xx_x_x_xx___x_x___x, ____xxx_xxx_x__xxxxxxx_x);
            // Placeholder metadata with zero levels keeps the lists aligned until the recompute
            // below overwrites it.
            ___xx_x_xx__xxxxxx_x_x_x.Insert(_x_xx_x_x_xx___x_x___x, new _x_xx_x___x___x__x_x(_xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_._xx__xxx___x_x_x_____x, 0, 0));

            // Here layout is recomputed before the totals are updated, the reverse of the replace
            // path.
            __x_xx__xx_xx_x___x____(_x_xx_x_x_xx___x_x___x);

            if (!____xxx_xxx_x__xxxxxxx_x.StartsWith("\uF405")) {
                string __xxx_x_x_xx_xx___xx_ = _xxx_____x____x_x__x_x_x(_x__x_xx____x_x_xxx____x[_x_xx_x_x_xx___x_x___x]);
                _xx__xxxx_x_x___x_x__xx_[_xx__xxxx_x__xxxxx____].___x_xxxxx__x__x______xx += _xxxxxx_x___xx__xxxxx___(__xxx_x_x_xx_xx___xx_);
                _xx__xxxx_x_x___x_x__xx_[_xx__xxxx_x__xxxxx____].__x__xx_____xxxxx_x___x_ += __xxx_x_x_xx_xx___xx_.Length + 1;
            }
        }

        /// <summary>
        /// Recomputes kind and both indents for rows from the given row to the end of its record's
        /// range, returning how many rows were updated.
        /// </summary>
        private int __x_xx__xx_xx_x___x____(int _x_x__x__xx_xxx__x_x____) {
            int count = 0;
            Guid _xx__xxxx_x_____x___x_____ = __xxx__xxxxx_x__x_xxxxx(_x_x__x__xx_xxx__x_x____);

            // range and range2 are the start and end positions of the owning record's rows.
            _xxxx_x____xxxx__x__x_(_xx__xxxx_x_____x___x_____, false, out var range, out var range2);
            int x_xxx_x_xx_x_xx_xx___x = _xx__xxxx_x_x___x_x__xx_[_xx__xxxx_x_____x___x_____]._x_______x_xxx__xxx_xx_x;
            bool x_x_xx_x__xxx_x_xx____x = _xx__xxxx_x_x___x_x__xx_[_xx__xxxx_x_____x___x_____]._____x_x______xxxx_x___;
            int level = x_xxx_x_xx_x_xx_xx___x;
            // When the previous row is inside the same range, nesting continues from its level;
            // otherwise the record's base level is used.
            if (_x_x__x__xx_xxx__x_x____ - 1 >= range.__x_x_xxx_x_xxxxx__x_xx) {
                level = ___xx_x_xx__xxxxxx_x_x_x[_x_x__x__xx_xxx__x_x____ - 1].___xxx_x_xx_x_xx__xx___x;
            }
            for (int row = _x_x__x__xx_xxx__x_x____; row <= range2.__x_x_xxx_x_xxxxx__x_xx; row++) {
                // With the record's flag off, every row gets the same flat kind and both indents
                // equal the current level, with no parsing.
                if (x_x_xx_x__xxx_x_xx____x == false) {
                    ___xx_x_xx__xxxxxx_x_x_x[row].__x___xxxxxxx_x_x__x_xxx = _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_._xx__xx_xx_xxxxx____x_xx;
                    ___xx_x_xx__xxxxxx_x_x_x[row].___xxx_x_xx_x_xx__xx___x = level;
                    ___xx_x_xx__xxxxxx_x_x_x[row].__x_xx__xx_x_xxx__x_xxx = level;
                    count++;
                    continue;
                }
                string text = __x__x_____x_x_xx___xxx(row);
                ParagraphBlockType ___x_xxxx_x__x______;
                int __x___xxxx____x_x_x_x__;
                int ___x__xxxx_____xxxx__;
                __xxxx____x_xxx____x _x___x_x_x___xx__xx;
                int xxxx__x_x__x_xxx_x__;
                int ___x__xx_x_x__xxxx___;
                // The parser returns the block type and, through out parameters, an explicit
                // offset and other values used below.
                ___x_xxxx_x__x______ = ____xxx_xx_____x_x_x_x__._xxx__x_x__x__xxxx__x__(text, _x__xxx___x___xx____x_x_(row), out _x___x_x_x___xx__xx, out __x___xxxx____x_x_x_x__, out xxxx__x_x__x_xxx_x__, out ___x__xx_x_x__xxxx___, _x__x__x_x_x_xxx_x_x_xx);
                ___x__xxxx_____xxxx__ = ____xxx_xx_____x_x_x_x__.__xxxx__x_x_xxx_x_x__xxx(text);
                int xx__x_x__x__x_x_xx_x = 0;
                // Bullet rows of any of the four kinds indent past their marker: a marker width of
                // 2 gives an offset of 3.
                if ((___x_xxxx_x__x______ == ParagraphBlockType.BulletDone) || (___x_xxxx_x__x______ == ParagraphBlockType.BulletOrdered) || (___x_xxxx_x__x______ == ParagraphBlockType.BulletTodo) || (___x_xxxx_x__x______ == ParagraphBlockType.BulletUnordered)) {
                    xx__x_x__x__x_x_xx_x = ___x__xxxx_____xxxx__ + 1;
                }
                // Text wrapped by the two fixed markers (the closing one found at Length-2) gets
                // an offset of -1.
                if (text.StartsWith(__x_x_xxx_xxxx_xx__x__x_("\u0093ê", "")) && text.IndexOf(__x_x_xxx_xxxx_xx__x__x_("½´", "\u0019ÂCx;h\u001F¸L"), 2) == text.Length - 2) {
                    xx__x_x__x__x_x_xx_x = -1;
                }
                bool xxxx_x_x_xxx__xx = ____xxx_xx_____x_x_x_x__._xxxx____xx___xx_x_xxxx_(text, out ___x__xx_x_x__xxxx___);
                // A global setting can turn off the next check entirely.
                if (_x_x_____xx__xx_x____x_x.____xx_x_x__x____xx__xx) {
                    xxxx_x_x_xxx__xx = false;
                }
                // When the check holds, the first row of a run gets offset 1 and later rows in the
                // run get 2.
                if (xxxx_x_x_xxx__xx) {
                    xx__x_x__x__x_x_xx_x = 1;
                    bool isFirstRow = false;
                    if (row == 0) {
                        isFirstRow = true;
                    }
                    else {
                        isFirstRow = (!____xxx_xx_____x_x_x_x__._xxxx____xx___xx_x_xxxx_(__x__x_____x_x_xx___xxx(row - 1), out ___x__xx_x_x__xxxx___));
                    }
                    if (!isFirstRow) {
                        xx__x_x__x__x_x_xx_x = 2;
                    }
                }
                // Offset here is 1 plus marker width plus leading spaces divided by the setting,
                // e.g. width 2, four spaces, divisor 2 gives 5.
                if (__xx_x__x___x_x___xx_x(row)) {
                    xx__x_x__x__x_x_xx_x = 1 + ___x__xxxx_____xxxx__;
                    int spaces = 0;
                    for (int i = 0; i < text.Length && text[i] == ' '; i++) {
                        spaces++;
                    }
                    xx__x_x__x__x_x_xx_x += spaces / _x_x_____xx__xx_x____x_x._xxxx_x_xxx_x___x_x___;
                }
                // A positive explicit offset from the parser overrides every offset chosen above.
                if (__x___xxxx____x_x_x_x__ > 0) {
                    xx__x_x__x__x_x_xx_x = __x___xxxx____x_x_x_x__;
                }
                // A heading type counts only when the parser gave no explicit offset and the row
                // fails the check used at __xx_x__x___x_x___xx_x.
                bool isHeading = ___x_xxxx_x__x______ >= ParagraphBlockType.HeadingLevelOne && ___x_xxxx_x__x______ <= ParagraphBlockType.HeadingLevelSix && __x___xxxx____x_x_x_x__ == 0 && !__xx_x__x___x_x___xx_x(row);
                if (isHeading) {
                    // A heading after the start row ends the pass; rows from it onward keep their
                    // old metadata and are not counted.
                    if (row > _x_x__x__xx_xxx__x_x____) {
                        break;
                    }
                    // The heading level is the type's distance from HeadingLevelOne plus one,
                    // added to the record's base level, and it becomes the level for rows that
                    // follow.
                    int headingLevel = ___x_xxxx_x__x______ - ParagraphBlockType.HeadingLevelOne + 1;
                    level = x_xxx_x_xx_x_xx_xx___x + headingLevel;
                    ___xx_x_xx__xxxxxx_x_x_x[row].__x___xxxxxxx_x_x__x_xxx = _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_.__xxx_x_xx__xxx__x______;
                    ___xx_x_xx__xxxxxx_x_x_x[row].___xxx_x_xx_x_xx__xx___x = level;
                    ___xx_x_xx__xxxxxx_x_x_x[row].__x_xx__xx_x_xxx__x_xxx = level;
                }
                else {
                    if (text.StartsWith("\uF405")) {
                        ___xx_x_xx__xxxxxx_x_x_x[row].__x___xxxxxxx_x_x__x_xxx = _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_.__xxxx_xxx_xx___xxx__x;
                    }
                    else {
                        // A row is treated as blank if it is whitespace only, matches the parser's
                        // check, or reduces to an empty string after the helper.
                        bool x__x_x_xxx___xx_x_x = text.Trim().Length == 0 || ____xxx_xx_____x_x_x_x__._x_x__x_xxx__x__xx__x_x_(text) || _xx__xx_x__x____xxx__x_.__xx____x_______x_xxx_x(text).Length == 0;
                        ___xx_x_xx__xxxxxx_x_x_x[row].__x___xxxxxxx_x_x__x_xxx = (x__x_x_xxx___xx_x_x ? _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_.____xx_x_xxxxxxx___x__x : _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_.____x_x_xx_xxxxx_x__x);
                    }
                    ___xx_x_xx__xxxxxx_x_x_x[row].___xxx_x_xx_x_xx__xx___x = level;
                    // Second indent is level plus offset plus a shared extra value, e.g. level 1,
                    // bullet offset 3 and extra 0 give 4.
                    ___xx_x_xx__xxxxxx_x_x_x[row].__x_xx__xx_x_xxx__x_xxx = level + xx__x_x__x__x_x_xx_x + __x_x___xxx__x___xxxxx__;
                }
                if (__x__x_x___xxxx__x_xx__.Contains(text, '\uF403') && row == range2.__x_x_xxx_x_xxxxx__x_xx && row > 0) {
                    ___xx_x_xx__xxxxxx_x_x_x[row].__x_xx__xx_x_xxx__x_xxx = ___xx_x_xx__xxxxxx_x_x_x[row - 1].__x_xx__xx_x_xxx__x_xxx;
                }
                if (row > 0 && __x__x_x___xxxx__x_xx__.Contains(__x__x_____x_x_xx___xxx(row - 1), '\uF403')) {
                    ___xx_x_xx__xxxxxx_x_x_x[row - 1].__x_xx__xx_x_xxx__x_xxx = ___xx_x_xx__xxxxxx_x_x_x[row].__x_xx__xx_x_xxx__x_xxx;
                }
                count++;
            }
            return count;
        }

        public _xx___x_xx_x_x__xxxxxxx _xxx__xx_xxx__x_xxx_x_xx(string ____x___x__x_xxxxxxx_x, int ____xxxxxxx__xx_xxxx__x) {
            return ____x_xx___x__xx_x_xxx_(____x___x__x_xxxxxxx_x, _xxx_x_x__xx_x__x_x___xx(____xxxxxxx__xx_xxxx__x), __x__xx__x_xxx__xxx__xx(____xxxxxxx__xx_xxxx__x));
        }

        public _xx___x_xx_x_x__xxxxxxx ____x_xx___x__xx_x_xxx_(string _x_x_xxx_x___x__x_x_xx__, _xx___x_xx_x_x__xxxxxxx __x_xx___xx___x__xx__xx, _xx___x_xx_x_x__xxxxxxx ___xx__xx_xx_x_xxxxxxx) {
            // Both the start row and the end row are searched, inclusively.
            for (int i = __x_xx___xx___x__xx__xx.__x_x_xxx_x_xxxxx__x_xx; i <= ___xx__xx_xx_x_xxxxxxx.__x_x_xxx_x_xxxxx__x_xx; i++) {
                string text = __x__x_____x_x_xx___xxx(i);
                int start = 0;
                if (i == __x_xx___xx___x__xx__xx.__x_x_xxx_x_xxxxx__x_xx) {
                    start = __x_xx___xx___x__xx__xx.__x__x___xxx_x_____xxx_;
                }
                // On the end row the text is cut at the end column only when that column lies
                // inside the text.
                if (i == ___xx__xx_xx_x_xxxxxxx.__x_x_xxx_x_xxxxx__x_xx && ___xx__xx_xx_x_xxxxxxx.__x__x___xxx_x_____xxx_ < text.Length) {
                    text = text.Remove(___xx__xx_xx_x_xxxxxxx.__x__x___xxx_x_____xxx_);
                }
                // String.IndexOf with a start index uses a culture-sensitive comparison; the first
                // hit in row order is returned.
                int index = text.IndexOf(_x_x_xxx_x___x__x_x_xx__, start);
                if (index != -1) {
                    return new _xx___x_xx_x_x__xxxxxxx(i, index);
                }
            }
            return _xx___x_xx_x_x__xxxxxxx.None;
        }


        public int ___x_xx_____x___x_xxxx_x(int ___x__xx__xxx_xx_x__x_xx) {
            // An out-of-range index is logged with the counts and a stack trace, and -1 is
            // returned.
            if (___x__xx__xxx_xx_x__x_xx < 0 || ___x__xx__xxx_xx_x__x_xx >= ___xx_x_xx__xxxxxx_x_x_x.Count) {
                _x_xx______xxx__xx_xxx_._____xx___xx_x_x_xx_x_x_(_____x__xxx_xx_xxxx_xx__(__x_x_xxx_xxxx_xx__x__x_("", ")\u0091R§\u000BL¬é\u009A!b9") + string.Format("{0}", ___x__xx__xxx_xx_x__x_xx) + __x_x_xxx_xxxx_xx__x__x_("ëé¹¤þ\u008A\u0099\u0087Úmo0uqPBWIoh #)\u0008\u0002\u001C\u001CÉéèúï\u008DéÞÍÑ²÷ô", "\re±\u009EoÍ¢\u0095Éå)tD¿\u000BÓ\u0008") + string.Format("{0}", ___xx_x_xx__xxxxxx_x_x_x.Count) + __x_x_xxx_xxxx_xx__x__x_("ÄÑ´iikVsVDE\u0002\u001F", "òÙ¿^4ßÉ") + string.Format("{0}", _xxx__x_x__xxx__x_xx_x) + __x_x_xxx_xxxx_xx__x__x_("hm\u001D<\u000C\u0006\u0002\u001E\u0010â¬òôÅ\u0088ÝÓÉ±¹¼°\u008E\u0080ÎØÍ*+AmADEaN\")4bU", "") + string.Format("{0}", new StackTrace())));
                return -1;
            }
            // Rows of these two kinds take their indent from the first following row whose kind
            // differs from the first; if none exists, their own indent is used.
            if ((___xx_x_xx__xxxxxx_x_x_x[___x__xx__xxx_xx_x__x_xx].__x___xxxxxxx_x_x__x_xxx == _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_.____x_____x_x_x_xx____x) || 
                (___xx_x_xx__xxxxxx_x_x_x[___x__xx__xxx_xx_x__x_xx].__x___xxxxxxx_x_x__x_xxx == _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_.__xxxx_xxx_xx___xxx__x)) {
                for (int i = ___x__xx__xxx_xx_x__x_xx + 1; i < ___xx_x_xx__xxxxxx_x_x_x.Count; i++) {
                    if (___xx_x_xx__xxxxxx_x_x_x[i].__x___xxxxxxx_x_x__x_xxx != _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_.____x_____x_x_x_xx____x) {
                        return ___xx_x_xx__xxxxxx_x_x_x[i].__x_xx__xx_x_xxx__x_xxx;
                    }
                }
            }
            return ___xx_x_xx__xxxxxx_x_x_x[___x__xx__xxx_xx_x__x_xx].__x_xx__xx_x_xxx__x_xxx;
        }

        public bool _x__xxx_xx_xxxxx_xx__xxx(int __x___xxxxx_xx_xxx__x__x) {
            // Rows of these three kinds return false without scanning.
            if ((___xx_x_xx__xxxxxx_x_x_x[__x___xxxxx_xx_xxx__x__x].__x___xxxxxxx_x_x__x_xxx == _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_.____x_____x_x_x_xx____x) || 
                (___xx_x_xx__xxxxxx_x_x_x[__x___xxxxx_xx_xxx__x__x].__x___xxxxxxx_x_x__x_xxx == _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_.__xxxx_xxx_xx___xxx__x) || 
                (___xx_x_xx__xxxxxx_x_x_x[__x___xxxxx_xx_xxx__x__x].__x___xxxxxxx_x_x__x_xxx == _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_._xx__xx_xx_xxxxx____x_xx)) {
                return false;
            }
            int indent = ___xx_x_xx__xxxxxx_x_x_x[__x___xxxxx_xx_xxx__x__x].__x_xx__xx_x_xxx__x_xxx;
            // Scans forward past rows of the first kind and rows passing __x_x__x____x__xx____x,
            // and compares only the first other row's indent.
            for (int i = __x___xxxxx_xx_xxx__x__x + 1; i < _xxx__x_x__xxx__x_xx_x; i++) {
                if (___xx_x_xx__xxxxxx_x_x_x[i].__x___xxxxxxx_x_x__x_xxx != _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_.____x_____x_x_x_xx____x && !__x_x__x____x__xx____x(i)) {
                    return ___xx_x_xx__xxxxxx_x_x_x[i].__x_xx__xx_x_xxx__x_xxx > indent;
                }
            }
            // Reaching the last row without finding such a row gives false.
            return false;
        }
    }
}
