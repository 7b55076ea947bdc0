/*
 * Reads, edits and checks link spans inside the text of a sheet row, and falls back to cell values
 * when no link covers a position. A link is a match in the row text; groups 1 and 2 of the match
 * carry two strings, and its start and length give the columns it covers. The read method reports
 * those two strings and the span's start and end. The check method decides whether a new link may
 * cover a range. Two edit methods apply changes through one shared replace routine. The class also
 * refreshes or resolves row elements, forwards geometry queries to a helper field, and detaches
 * its handlers on dispose.
 */
namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx {
    using System;
    using System.Collections.Generic;
    using Ixlerio._xxx__x_x__x_xxxx_xxxx;
    using Ixlerio._xxxx_____xx__x__x_x__x;
    using Ixlerio._xxxx_x___xx_x_x_xx__x__;
    using SkiaSharp;

    public partial class _xxxx___x_xx_x__x_xxx_ : IIxlerioSheet, IDisposable {
        private void ____x____xxxx_x_xx_() {
            // Returns without work unless the flag is set and the field is non-null; the
            // element-lookup method below uses the same guard.
            if (!this.__x_x__xx_x_xx___xx__xx || this.___x_x_xx_xx_x__xxxx == null)
                return;
            // Fills n and m with the bounds of the rows to visit; the loop includes m itself.
            this._x___x__x__x___x__x_x_x(out int n, out int m);

            for (int i = n; i <= m; i++) {
                // Only rows that pass the static predicate are examined.
                if (_xx_xx_x_x_x_xxxx_xx_x_._x_x_x___xx___xxx_xxxx__(i)) {
                    List<_x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_>> xList = __x__x_x_____x_xxxx___._x___x_x_____x_x__xx_(i, true);

                    if (xList != null) {
                        // Each sub line is handled on its own, so a row with several changed sub
                        // lines gets the follow-up call once per changed sub line.
                        foreach (_x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_> xSubLine in xList) {
                            bool b = false;

                            foreach (___xxx__xxx__x__x_xx__x_ xElement in xSubLine) {
                                // The |= operator does not short-circuit, so every element whose
                                // flag is false is called, even after an earlier one has returned
                                // true.
                                if (!xElement.__x___xxx_x_xx__xxx_x)
                                    b |= xElement._x_x__x_xxxx_xxx_x___x(this.___x_x_xx_xx_x__xxxx, this.__xxx__xxxxxx_xx__xxxx_, false);
                            }

                            // The row index is passed on only when at least one element in this
                            // sub line reported true.
                            if (b)
                                _xx_xxx_x_xxx_xxxxxxxx_(i, false);
                        }
                    }
                }
            }
        }

        internal __xx_x_x_x_x__x_xxxx_xx_ _xxxx___xx_xxxx__xxx_x_x(__xx_x____xxxxxx_xx___x_ _xxxx_x_xx_x_xx___xxxxxx) {
            // Returns null if the flag is off or the field is null, the same guard as the refresh
            // method.
            if (this.__x_x__xx_x_xx___xx__xx && this.___x_x_xx_xx_x__xxxx != null) {
                List<_x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_>> xList = __x__x_x_____x_xxxx___._x___x_x_____x_x__xx_(_xxxx_x_xx_x_xx___xxxxxx.__xx__xxx___x__x_x_____, true);

                if (xList != null) {
                    foreach (_x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_> xSubLine in xList) {
                        // The positive check must come before the index-0 access in the else
                        // branch.
                        if (xSubLine._x_xxxxxxx__x___x_x_x_x > 0) {
                            __xx_x_x_x_x__x_xxxx_xx_ xSheetElement = null;

                            // The predicate gets the same position twice. When it holds, every
                            // element is asked and the first non-null answer wins; otherwise only
                            // the first element is asked.
                            if (_xx_xx_x_x_x_xxxx_xx_x_._x__xx_x_x_xx__xx_xx__x(_xxxx_x_xx_x_xx___xxxxxx, _xxxx_x_xx_x_xx___xxxxxx))
                            {
                                foreach (object xObject in  xSubLine)
                                {
                                    xSheetElement = ((___xxx__xxx__x__x_xx__x_) xObject)._xx__x_xxx_xx_x_x_x__x(_xxxx_x_xx_x_xx___xxxxxx);

                                    if (xSheetElement != null)
                                        break;
                                }
                            }
                            else xSheetElement = xSubLine[0]._xx__x_xxx_xx_x_x_x__x(_xxxx_x_xx_x_xx___xxxxxx);

                            // The first sub line that yields an element ends the search; later sub
                            // lines are not asked.
                            if (xSheetElement != null)
                                return xSheetElement;
                        }
                    }
                }
            }

            return null;
        }

        private ___xxx__xxx__x__x_xx__x_ __x_x_xx_xxx_x___xxxx_xx(__xx_x____xxxxxx_xx___x_ _x__x___x__x____xx_xxxx) {
            // Walks the row's sub lines in order and returns the first element whose compared
            // value is at or past the given position.
            foreach (_x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_> xList in _xx_____x__x___x_xx____(_x__x___x__x____xx_xxxx.__xx__xxx___x__x_x_____, this._xxxxx______x_x____xxx_x, -1)) {
                foreach (___xxx__xxx__x__x_xx__x_ xSubLineElement in xList) {
                    if (xSubLineElement._xx_x_x_xxxx_____x_xx_x_ >= _x__x___x__x____xx_xxxx)
                        return xSubLineElement;
                }
            }

            // No element reached the position; the message ends with the position's text.
            throw new Exception(_xxx__x___x__xxx____x___("èÓ×ç³î²¹\u0097Ê\u0090ØTbvaPJDT\u0018Y)?t", "\u0083}9qù") +
                $"{_x__x___x__x____xx_xxxx}");
        }

        public void _x_xxxxx__x_x__xxx_xxxx_(__xx_x____xxxxxx_xx___x_ ____x_xx_xxxx__x__xxx___,
                                             out string _x__xxxx_x__x_xx_xx_xx__, out string _xx_x__x__x_xx_x_xx__xx,
                                             out __xx_x____xxxxxx_xx___x_ __xxx_______x_xx__x,
                                             out __xx_x____xxxxxx_xx___x_ _____xxx__x_x_x___x_xxxx,
                                             out bool __xx_x__x____xx__xxx__x_) {
            // Set to true only by the cell fallback below, so a caller can tell a cell-sourced
            // result from a link-sourced one.
            __xx_x__x____xx__xxx__x_ = false;

            // A null position is replaced with a default read from a member chain. Only the local
            // parameter changes; the caller's argument does not.
            if (____x_xx_xxxx__x__xxx___ == null)
                ____x_xx_xxxx__x__xxx___ = this._x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_;

            int xColumnIndex = ____x_xx_xxxx__x__xxx___._xx___x__x___x__x_x_____;
            string x = null, xX = null;
            __xx_x____xxxxxx_xx___x_ xFromV = null;
            int iLength = 0;
            // The lambda runs once for each match handed to the callback. A later covering match
            // overwrites an earlier one, so the last match that covers the column wins.
            _xxxxx_x___xx___xx_____x.___x__x_xx__xx_x__xxx_xx(_xx_xx_x_x_x_xxxx_xx_x_.___xxxx__xx__xxx_x_x_x_(_xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(____x_xx_xxxx__x__xxx___.__xx__xxx___x__x_x_____),
                                                                                                               ____x_xx_xxxx__x__xxx___.__xx__xxx___x__x_x_____),
                                                              (xLink) => {
                                                                  // The covered range is inclusive at both ends. For
                                                                  // example, start 5 and length 4 matches columns 5
                                                                  // through 9.
                                                                  if (xLink._____x_x_xx__x_x_x_x__ <=
                                                                      xColumnIndex &&
                                                                      xLink._____x_x_xx__x_x_x_x__ +
                                                                      xLink.__xx__xx____xxxx_xxxxxx >=
                                                                      xColumnIndex) {
                                                                      // Group 1 fills the first out string and group 2 the
                                                                      // second.
                                                                      x = xLink._x_xxx__xxxx_x_xxxx__x__[1]
                                                                          .__x_x_xxx_xx_xxxx_xx__xx;
                                                                      xX = xLink._x_xxx__xxxx_x_xxxx__x__[2]
                                                                          .__x_x_xxx_xx_xxxx_xx__xx;
                                                                      // The span start uses the match's start column in
                                                                      // the same row as the queried position.
                                                                      xFromV = new __xx_x____xxxxxx_xx___x_(
                                                                                                           ____x_xx_xxxx__x__xxx___.__xx__xxx___x__x_x_____,
                                                                                                           xLink
                                                                                                              ._____x_x_xx__x_x_x_x__);
                                                                      iLength = xLink.__xx__xx____xxxx_xxxxxx;
                                                                  }
                                                              });

            // When no link covers the column, the row's cells are searched instead.
            if (x == null && xX == null) {
                List<_x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_>> xList = __x__x_x_____x_xxxx___._x___x_x_____x_x__xx_(____x_xx_xxxx__x__xxx___.__xx__xxx___x__x_x_____,
                 true);

                if (xList != null) {
                    foreach (_x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_> xSubLine in xList) {
                        foreach (object xValue in xSubLine) {
                            foreach (__xx_xxxxxx__x_________x xCell in ((___xxx__xxx__x__x_xx__x_) xValue)._x_x_x_x_x____xx__xx_()) {
                                // A cell qualifies when its start is at or before the position,
                                // its end is at or after it, and its flag is set. The loop does
                                // not break, so the last qualifying cell wins.
                                if (xCell.__xx_x__x__xxx__xx_xx_x_ <= ____x_xx_xxxx__x__xxx___ &&
                                    xCell._x____x__xxx_xx__x_x__x >= ____x_xx_xxxx__x__xxx___ &&
                                    xCell._x_____x_______x____x__x) {
                                    xX = xCell.___xxxxx_x_x_xx__x_____;
                                    // In the cell case the first out string is always null and
                                    // only the second carries the cell's string.
                                    x = null;
                                    xFromV = xCell.__xx_x__x__xxx__xx_xx_x_;
                                    __xx_x__x____xx__xxx__x_ = true;

                                    // For strings with either prefix, the length counts only the
                                    // text after the first colon. If there is no colon, IndexOf
                                    // gives -1, Substring(0) keeps the whole string, and the full
                                    // length is used.
                                    if (xX.StartsWith("917X") || xX.StartsWith(_xxx__x___x__xxx____x___("×\u00A0¡£¢²Þ", "íä\u001BÌ3<ú¼")))
                                        iLength = xX.Substring(xX.IndexOf(':') + 1).Length;
                                    else iLength = xX.Length;
                                }
                            }
                        }
                    }
                }
            }

            _x__xxxx_x__x_xx_xx_xx__ = x;
            _xx_x__x__x_xx_x_xx__xx = xX;
            __xxx_______x_xx__x = xFromV;
            // The end position is derived from the start plus the length. Both stay null when
            // neither a link nor a cell was found.
            _____xxx__x_x_x___x_xxxx = xFromV == null ? null : __xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(xFromV, iLength);
        }

        public void _x_x__x__xx_x_____x_x_x(__xx_x____xxxxxx_xx___x_ _xx___x____xxx_____xx_, string _x_x_xxxxx_xx_x_xx___x_,
                                            string ________xxxxxxx___x____) {
            // Looks for the link covering the column; as in the read method, the last covering
            // match wins.
            int iColumnIndex = _xx___x____xxx_____xx_._xx___x__x___x__x_x_____;
            HtmlReplacerBase.HtmlMatch xFoundLink = null;
            _xxxxx_x___xx___xx_____x.___x__x_xx__xx_x__xxx_xx(_xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(_xx___x____xxx_____xx_.__xx__xxx___x__x_x_____),
                                                              (xLink) => {
                                                                  if (xLink._____x_x_xx__x_x_x_x__ <=
                                                                      iColumnIndex &&
                                                                      xLink._____x_x_xx__x_x_x_x__ +
                                                                      xLink.__xx__xx____xxxx_xxxxxx >=
                                                                      iColumnIndex)
                                                                      xFoundLink =
                                                                          xLink;
                                                              });

            // A found link is edited only when either group differs from the requested strings; if
            // both already match, nothing changes.
            if (xFoundLink != null) {
                if (xFoundLink._x_xxx__xxxx_x_xxxx__x__[1].__x_x_xxx_xx_xxxx_xx__xx != _x_x_xxxxx_xx_x_xx___x_ ||
                    xFoundLink._x_xxx__xxxx_x_xxxx__x__[2].__x_x_xxx_xx_xxxx_xx__xx != ________xxxxxxx___x____) {
                    // The replacements are bracketed between this call and the call after them,
                    // and the method returns right after.
                    this._x__x_xx_x___xx___x__xxx(_xxx__x___x__xxx____x___("_qkNHSRr,\"8\u001B\u0015", "®Ew¡V\u0090;"), false);
                    bool bNotUsed;

                    // With no second string, the whole link span from start to start plus length
                    // is replaced by the first string alone.
                    if (________xxxxxxx___x____ == null) {
                        this.__x___x__x_xx___xx__xx__(_x_x_xxxxx_xx_x_xx___x_,
                                                      new __xx_x____xxxxxx_xx___x_(_xx___x____xxx_____xx_.__xx__xxx___x__x_x_____,
                                                                                   xFoundLink._____x_x_xx__x_x_x_x__),
                                                      new __xx_x____xxxxxx_xx___x_(_xx___x____xxx_____xx_.__xx__xxx___x__x_x_____,
                                                                                   xFoundLink._____x_x_xx__x_x_x_x__ +
                                                                                   xFoundLink.__xx__xx____xxxx_xxxxxx),
                                                      out bNotUsed, false);
                    }
                    else {
                        // Group 2 is rewritten before group 1. If group 2 lies after group 1 in
                        // the text, this order keeps group 1's offsets from being shifted by the
                        // first replacement. Each group is replaced only if it differs.
                        if (xFoundLink._x_xxx__xxxx_x_xxxx__x__[2].__x_x_xxx_xx_xxxx_xx__xx != ________xxxxxxx___x____)
                            this.__x___x__x_xx___xx__xx__(________xxxxxxx___x____,
                                                          new __xx_x____xxxxxx_xx___x_(_xx___x____xxx_____xx_.__xx__xxx___x__x_x_____,
                                                                                       xFoundLink._x_xxx__xxxx_x_xxxx__x__[2]
                                                                                          ._xxxxx_x_xx_x___xxx___),
                                                          new __xx_x____xxxxxx_xx___x_(_xx___x____xxx_____xx_.__xx__xxx___x__x_x_____,
                                                                                       xFoundLink._x_xxx__xxxx_x_xxxx__x__[2]
                                                                                          ._xxxxx_x_xx_x___xxx___ + xFoundLink
                                                                                       ._x_xxx__xxxx_x_xxxx__x__[2]._xxx___xxxxxxx_xxx__xxx_),
                                                          out bNotUsed, false);

                        if (xFoundLink._x_xxx__xxxx_x_xxxx__x__[1].__x_x_xxx_xx_xxxx_xx__xx != _x_x_xxxxx_xx_x_xx___x_)
                            this.__x___x__x_xx___xx__xx__(_x_x_xxxxx_xx_x_xx___x_,
                                                          new __xx_x____xxxxxx_xx___x_(_xx___x____xxx_____xx_.__xx__xxx___x__x_x_____,
                                                                                       xFoundLink._x_xxx__xxxx_x_xxxx__x__[1]
                                                                                          ._xxxxx_x_xx_x___xxx___),
                                                          new __xx_x____xxxxxx_xx___x_(_xx___x____xxx_____xx_.__xx__xxx___x__x_x_____,
                                                                                       xFoundLink._x_xxx__xxxx_x_xxxx__x__[1]
                                                                                          ._xxxxx_x_xx_x___xxx___ + xFoundLink
                                                                                       ._x_xxx__xxxx_x_xxxx__x__[1]._xxx___xxxxxxx_xxx__xxx_),
                                                          out bNotUsed, false);
                    }

                    this.____xx_xx_______xx__xxx_(_xxx__x___x__xxx____x___("=\u0013\rèêñüìÎÀÞý·", "¸\u0008ÝÐÒÊgzý"));
                    return;
                }
            }
            else {
                // With no covering link, only a non-null second string leads to an edit.
                if (________xxxxxxx___x____ == null)
                    return;
                List<_x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_>> xList = __x__x_x_____x_xxxx___._x___x_x_____x_x__xx_(_xx___x____xxx_____xx_.__xx__xxx___x__x_x_____,
                 true);

                if (xList != null) {
                    foreach (_x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_> xSubLine in xList) {
                        foreach (object xValue in xSubLine) {
                            foreach (__xx_xxxxxx__x_________x xCell in ((___xxx__xxx__x__x_xx__x_) xValue)._x_x_x_x_x____xx__xx_()) {
                                // Each cell covering the position with a non-null property gets
                                // its own bracketed replacement over the cell's start-to-end
                                // range.
                                if (xCell.__xx_x__x__xxx__xx_xx_x_ <= _xx___x____xxx_____xx_ &&
                                    xCell._x____x__xxx_xx__x_x__x >= _xx___x____xxx_____xx_ &&
                                    xCell.__xxx___x_xxx___xx_xxx_ != null) {
                                    this._x__x_xx_x___xx___x__xxx(_xxx__x___x__xxx____x___("»\u0095\u0087\u0092gnqWKG[vJw", "òÌ\u008F\u009A Y"),
                                                                  false);
                                    this.__x___x__x_xx___xx__xx__(________xxxxxxx___x____,
                                                                  xCell.__xx_x__x__xxx__xx_xx_x_,
                                                                  xCell._x____x__xxx_xx__x_x__x,
                                                                  out bool _,
                                                                  false);
                                    this.____xx_xx_______xx__xxx_("5\u000B\u0005\u0010âéôÔöÈÆõÏð");
                                }
                            }
                        }
                    }
                }
            }
        }

        public bool __x_x_x_x__xx_x_x_x__xxx(__xx_x____xxxxxx_xx___x_ _xxx_x_xx__xx_x__xxxx_x, __xx_x____xxxxxx_xx___x_ _x_x_x_xxxx_x__x_x___x) {
            // For a single-position range, a position that already resolves to a second string (a
            // link group 2 or a cell value) is rejected.
            if (_xxx_x_xx__xx_x__xxxx_x == _x_x_x_xxxx_x__x_x___x) {
                string xValue, _;
                __xx_x____xxxxxx_xx___x_ _1, _2;
                bool _3;
                this._x_xxxxx__x_x__xxx_xxxx_(_xxx_x_xx__xx_x__xxxx_x, out xValue, out _, out _1, out _2, out _3);

                if (_ != null)
                    return false;
            }

            // A range across rows is rejected.
            if (_xxx_x_xx__xx_x__xxxx_x.__xx__xxx___x__x_x_____ != _x_x_x_xxxx_x__x_x___x.__xx__xxx___x__x_x_____)
                return false;

            // Both ends must resolve, through the element search, to elements with the same
            // property value. That search throws if either position lies past the row's last
            // element.
            if (this.__x_x_xx_xxx_x___xxxx_xx(_xxx_x_xx__xx_x__xxxx_x)._x_xx_x_x_______xx__x_x_ != this.__x_x_xx_xxx_x___xxxx_xx(_x_x_x_xxxx_x__x_x___x)._x_xx_x_x_______xx__x_x_)
                return false;

            string xConflict = _xx_xx_x_x_x_xxxx_xx_x_.__xxxx_xxx___x____xx_x(_xxx_x_xx__xx_x__xxxx_x,
                                                                              _x_x_x_xxxx_x__x_x___x, false);

            // A conflict string that contains either static marker rejects the range.
            if (xConflict.Contains(_xxxxx_x___xx___xx_____x.__x___xx_x__xxx__xxxx) ||
                xConflict.Contains(_xxxxx_x___xx___xx_____x._x__xxx__xxxx_x_x____xxx))
                return false;

            bool bNoConflict = true;
            _xxxxx_x___xx___xx_____x.___x__x_xx__xx_x__xxx_xx(_xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(_xxx_x_xx__xx_x__xxxx_x.__xx__xxx___x__x_x_____),
                                                             (xLink) => {
                                                                 // A link conflicts if it covers the start column,
                                                                 // covers the end column, or lies wholly inside the
                                                                 // range. For example, a range from column 3 to 10
                                                                 // conflicts with a link at 5 of length 2, since 5
                                                                 // through 7 falls inside.
                                                                 if (xLink._____x_x_xx__x_x_x_x__ <=
                                                                     _xxx_x_xx__xx_x__xxxx_x._xx___x__x___x__x_x_____ &&
                                                                     xLink._____x_x_xx__x_x_x_x__ +
                                                                     xLink.__xx__xx____xxxx_xxxxxx >=
                                                                     _xxx_x_xx__xx_x__xxxx_x._xx___x__x___x__x_x_____ ||
                                                                     xLink._____x_x_xx__x_x_x_x__ <=
                                                                     _x_x_x_xxxx_x__x_x___x._xx___x__x___x__x_x_____ &&
                                                                     xLink._____x_x_xx__x_x_x_x__ +
                                                                     xLink.__xx__xx____xxxx_xxxxxx >=
                                                                     _x_x_x_xxxx_x__x_x___x._xx___x__x___x__x_x_____ ||
                                                                     xLink._____x_x_xx__x_x_x_x__ >=
                                                                     _xxx_x_xx__xx_x__xxxx_x._xx___x__x___x__x_x_____ &&
                                                                     xLink._____x_x_xx__x_x_x_x__ +
                                                                     xLink.__xx__xx____xxxx_xxxxxx <=
                                                                     _x_x_x_xxxx_x__x_x___x._xx___x__x___x__x_x_____)
                                                                     bNoConflict = false;
                                                             });
            // True only when no match reported to the callback hit any of the three cases.
            return bNoConflict;
        }

        public void _x_xxxx__x__x__x_x__xxx(__xx_x____xxxxxx_xx___x_ ______xxxxx_xxxxx_x_x_x_,
                                            __xx_x____xxxxxx_xx___x_ __xx_xxx__x_x_xx___x_x_x, string _xxx_xx___x_x__x_____x,
                                            string __x__xx_____x______xxxxx) {
            // Does nothing unless the range check passes, so a range is never edited when it
            // overlaps an existing link.
            if (!this.__x_x_x_x__xx_x_x_x__xxx(______xxxxx_xxxxx_x_x_x_, __xx_xxx__x_x_xx___x_x_x))
                return;
            bool bNotUsed;
            // The replacement text is joined from a decoded piece, the first string, another
            // decoded piece, the second string and a fixed trailing character, and it replaces the
            // range from the first position to the second.
            this.__x___x__x_xx___xx__xx__(_xxx__x___x__xxx____x___(";", "ë\u0006Ö\u0097G®æ") + _xxx_xx___x_x__x_____x +
                                          _xxx__x___x__xxx____x___("ú\u0086", "gµ,^ZÐ") +
                                          __x__xx_____x______xxxxx + "\u0019", ______xxxxx_xxxxx_x_x_x_,
                                          __xx_xxx__x_x_xx___x_x_x, out bNotUsed, false);
        }

        /// <summary>
        /// Static events hold references to their handlers, so removing these handlers stops the
        /// static side from keeping this instance reachable after disposal.
        /// </summary>
        public void Dispose() {
            this._x_____xx_xxx___x_xxx_xx.__x___x_____x_x___xxx__(this.__xxx__x__xxxx_xx_xxx_x_);
            this._x_____xx_xxx___x_xxx_xx.__x___x_____x_x___xxx__(this.___x_x___xx__xxx__xx_xxx);
            this._x__xxxxxx__xx_x_x__x.___x___x_xx_xx__x___x_xx(this._x__x_x_x_x_____xx_x);
            // The same refresh method is passed here as a delegate.
            _xx___xxx__xx____xxxxxx_._x___xx_xxxxxx_x__x_x___(this.____x____xxxx_x_xx_);
            _xx_xx_x_x_x_xxxx_xx_x_._xx_xx_xxxxxxxxx___xxx -= this._x_x_x_x_x__x_x_x_xx_xx_;
            _xx_xx_x_x_x_xxxx_xx_x_.________x___x_x_____xx_x -= this._x_x_x_x_x__x_x_x_xx_xx_;
             _xx_xx_x_x_x_xxxx_xx_x_._____x_x_xx___x_____x__x -= this._x_x_x_x_x__x_x_x_xx_xx_;
            _xx_xx_x_x_x_xxxx_xx_x_.___xx__xx__x__x__x_xxxx_ -= this._xxx_x____xx__xxxx_xx_;
            _xx_xx_x_x_x_xxxx_xx_x_._x_____x___xxx_x_xxx_x__ -= this.__xx__x__xxx_____xx__xx_;
            this._x_____xx_xxx___x_xxx_xx._x__x_x_x___xxx_x__xx__x -= this.__xx_xxxxxxxxxxxx__xxx__;

            // The final static call receives this instance and one of its fields, after all
            // handlers have been removed.
            __xx_____x__x_x_x___x_xx._xxxx___xxxx___x_xxx_x_.__x__xxxx_x_xx_____x_(this, this.__x__x_x_____x_xxxx___);
        }

        /// <summary>
        /// Forwards to the helper field; the next three methods also return its result unchanged.
        /// </summary>
        public SKRect _x_xxxxx___xxx_x_xx__xx(__xx_x____xxxxxx_xx___x_ __x_xxx_xxxx____xxxx_x__) {
            return this._x_x___x__x__x_x_x__xxx._xxxx___x____xxx_xx___(__x_xxx_xxxx____xxxx_x__);
        }

        /// <summary>
        /// All five out values, along with the returned point, come straight from the helper.
        /// </summary>
        public SKPoint _xx__xx___xxxx_xx_x_xx_(__xx_x____xxxxxx_xx___x_ _____xx_xxx___x_x___x__x, out float __x___xx_xxx____x_x____,
                                               out float _xx_xx__xx_x__xx_x_xx_, out float _xxxxxx__x_x_x__xxx,
                                               out float ___x_x__x_x_x__x_xxxx__,
                                               out ___xxx__xxx__x__x_xx__x_ ___xxx___x_xx__x__xx_) {
            return this._x_x___x__x__x_x_x__xxx._x_xxx___xxxx_x_xx__xx(_____xx_xxx___x_x___x__x, out __x___xx_xxx____x_x____,
                                                                       out _xx_xx__xx_x__xx_x_xx_, out _xxxxxx__x_x_x__xxx,
                                                                       out ___x_x__x_x_x__x_xxxx__, out ___xxx___x_xx__x__xx_);
        }

        public SKRect __x_xxx_xx____x__x_____x(__xx_x____xxxxxx_xx___x_ __x______x___x_xx__x_xxx) {
            return this._x_x___x__x__x_x_x__xxx.__xxxxx__x__xx____xxx_xx(__x______x___x_xx__x_xxx);
        }

        /// <summary>
        /// Maps two coordinates and a flag to a position through the helper.
        /// </summary>
        public __xx_x____xxxxxx_xx___x_ ___x_xx_x______x_x_x__x_(float _x_x__xx__xx__xx_xx_xx, float _x_x__xxx_____xxx__xx_xx, bool _x_x__xxx____xxx_xx_xx) {
            return this._x_x___x__x__x_x_x__xxx._xx__x__x_x_x_xxx____(_x_x__xx__xx__xx_xx_xx, _x_x__xxx_____xxx__xx_xx, _x_x__xxx____xxx_xx_xx);
        }

        private static string _xxx__x___x__xxx____x___(string ___xx_xxx_xx_x_____xxxx_, string __x__x__x_x___xxxxx__x_x) {
            // The key is the sum of the key string's first four chars, so a key shorter than four
            // chars throws.
            char cKey = (char) (__x__x__x_x___xxxxx__x_x[0] + __x__x__x_x___xxxxx__x_x[1] +
                                __x__x__x_x___xxxxx__x_x[2] + __x__x__x_x___xxxxx__x_x[3]);
            char[] aChars = ___xx_xxx_xx_x_____xxxx_.ToCharArray();

            // The remainder binds tighter than XOR, so each char is XORed with (key + 7·index) mod
            // 255. For example, with a key sum of 300, index 2 is XORed with 314 mod 255 = 59.
            // Applying the same key twice gives back the input.
            for (int i = 0; i < aChars.Length; i++)
                aChars[i] = (char) (aChars[i] ^ (cKey + i * 7) % 255);

            return new string(aChars);
        }
    }

}
