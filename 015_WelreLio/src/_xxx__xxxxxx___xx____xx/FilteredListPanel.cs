/*
 * Builds a list panel from a query result, optionally prefixed by a header entry and by a notice
 * entry when the result holds more than 200 items, and can mark items whose Id appears in a
 * supplied list of Guids. The constructor stores the highlight flag, the header flag and the id
 * list before calling Reload, because Reload and the overridden members read them. Reload rebuilds
 * the entry list from scratch, hands it and the query items to base-class methods, and logs the
 * entry count with the elapsed time before and after passing the list on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx;
using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx {
    public class FilteredListPanel : FilteredItemList {
        /// <summary>
        /// When false, the override below never reports a match and the property returns its
        /// non-highlight value.
        /// </summary>
        private readonly bool highlightListed;
        private readonly bool showHeader;
        private List<Guid> listedIds;
        public FilteredListPanel(
            Widget parent,
            Rectangle bounds,
            WindowFrame frame,
            _x_x___xxxxx_x_x___x_xxx app,
            List<Guid> ids,
            bool highlight,
            bool header,
            string title
            ) : base(parent, bounds, frame, app, title) {
            highlightListed = highlight;
            showHeader = header;
            // The list is kept by reference, so changes the caller makes to it later affect the
            // next match check.
            listedIds = ids;
            Reload();
        }
        protected override _xxx____x_x__xxx__x__xx_ __xxxx_x_x_x__xxxxx___ {

            get {
                if(!highlightListed) {
                    return _xxx____x_x__xxx__x__xx_.__x_xxx_xx___xx_xxx_x__x;
                } else {
                    return _xxx____x_x__xxx__x__xx_._x__xxx__xxx__x_xxx_x_xx;
                }
            }
        }
        protected override bool _x______x___x_xx_x__xxx(___xxxxx_x_xx___xx__xx_ item) {
            // The cast requires every item passed here to derive from EntityBase; Contains scans
            // listedIds linearly, so each check costs time in proportion to the list's length.
            if(highlightListed && listedIds.Contains(((EntityBase)item).Id)) {
                return true;
            }
            return false;
        }
        public void Reload() {
            // Times the whole rebuild; the elapsed milliseconds go into both log calls below, and
            // the second value includes the time spent in the call between them.
            var s = new System.Diagnostics.Stopwatch();
            s.Start();
            var q = ____xx_xxx_xxx_xxx_x__.___xx_x_____xxx_xx_x___();

            // A fresh list on each call, so repeated Reload calls never carry over entries from
            // earlier runs.
            ___xxx___xx______x__xx_x = new List<_xxxx______x__xx___xxxxx>();

            if(showHeader) {
                ____x_xxxxxx_xxx = new _xxxx______x__xx___xxxxx(
                    _xxx____x_x__xxx__x__xx_.__x_xxx_xx___xx_xxx_x__x,
                    _xxx__x__xx__x_xx_x_x_x._xx_xx__x__x_xxx_xxxxx,
                    __x_xxx__xxxxx_x_x_x__x._x_xxxxx__x_____x_xx__x_,
                    _xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x.__xx_x_x_x_xx__xx_xx___x
                ) {
                    _x___xxxx_x_______x_ = _xx___x_xx__x__xx_xxxxx_.GetText(DecodeText("", ""), 0, false)
                };
                ___xxx___xx______x__xx_x.Add(____x_xxxxxx_xxx);
            }

            // Only counts strictly above 200 add the notice: with 200 items none is added, while
            // with 201 the text is formatted with 200 and 201 and the flag below is set; this
            // method sets that flag to true and never clears it.
            if(q.____xxx_x___xxx_xxx_xxx > 200) {
                var limitEntry = new _xxxx______x__xx___xxxxx(
                    _xxx____x_x__xxx__x__xx_.___x___xx_x___xx_xx_x_xx,
                    _xxx__x__xx__x_xx_x_x_x._xx__x_____x___xxxxxxxxx,
                    __x_xxx__xxxxx_x_x_x__x.__x___xx__x_x_xxxxxxx_xx,
                    _xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x.__xx_x_x_x_xx__xx_xx___x
                );
                limitEntry._x__x_x_x___x____x____x_ = string.Format(_xx___x_xx__x__xx_xxxxx_.GetText(DecodeText("''!\u000f\u001c1è\u0097±ªòùðçåçûñ¡ÌðëîÇÙïòÇÐÄÐðËÂçëìÐ", "à\tl6çnÈ\u0006_"), 0, false), 200, q.____xxx_x___xxx_xxx_xxx);
                ___xxx___xx______x__xx_x.Add(limitEntry);
                _x____xxxxx___xxx___x___ = true;
            }

            // Reset to zero on every reload and passed as the third argument of the next call.
            ___x__xx_xxx_xx_x_x__xxx = 0;
            __x_x___x_xxxxxxx__x_xx(___xxx___xx______x__xx_x, q._xx____x__x_xx_xxx_x__x_.__xxx__x_xxxxx____xx_xxx, ___x__xx_xxx_xx_x_x__xxx);
            FilteredItemList._x_x__xx___xx_xx__xxx_.__xxx___x_x_x_xxxxx__xxx(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(DecodeText("0b$@\u000E\u001A\u0010\u0011ðªá÷ïÓÁÕÏ§\u00ADðúþ\u009EÝ\u008EÚoz>", "©Ò§»ÿÌ£Ù\u008egöo\u0007þ2\u0099"), new object[] { ___xxx___xx______x__xx_x.Count, s.ElapsedMilliseconds }), 66);
            __xx__x_____x__x_xxx_x(___xxx___xx______x__xx_x);
            FilteredItemList._x_x__xx___xx_xx__xxx_.__xxx___x_x_x_xxxxx__xxx(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(DecodeText("\u001E\\\u000EZèüêûî\u0084ÏÛÊ°«¯¬¹\u0087ÊÜØ{6s5qP\u0004", "ÖáØÓz\u0097ZÄ\u0017g»"), new object[] { ___xxx___xx______x__xx_x.Count, s.ElapsedMilliseconds }), 69);
        }
        /// <summary>
        /// Each output character is the input character XOR ((seed + 7 * index) mod 255), where
        /// seed is the sum of the first four key characters kept as a 16-bit char, so only those
        /// four characters of the key are read; because XOR undoes itself, running the result
        /// through the same key gives back the input. For a seed of 300 the masks start 45, 52, 59.
        /// </summary>
        private static string DecodeText(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for(int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
