/*
 * Builds and shows a list of selectable entries: the constructor stores whether an X-location
 * entry, a Y-location entry or both are wanted, plus an optional target id, and then builds the
 * entry list straight away. The build step fills the shared entry list, records which index is
 * current (0 when an X entry exists, otherwise -1), and hands the list, the layout's item
 * collection and that index to base-class members. It logs the entry count and elapsed time before
 * and after the final base call. Items count as matching when their Id equals the stored target
 * id.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx {
    public class _________x__xxx__xxxxxx_ : _x_x_x_xx___x_x_x_x___ {
        bool _pickX, _pickY;
        Guid? _targetId;

        /// <summary>
        /// The flags and target id are assigned before the build call, because the build reads all
        /// three; moving the call earlier would build from default values.
        /// </summary>
        public _________x__xxx__xxxxxx_ (
            Widget anchor,
            Rectangle bounds,
            WindowFrame owner,
			WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx source,
			Guid? targetId,
            bool pick_x_location,
            bool pick_y_location,
            string title)
            : base (anchor, bounds, owner, source, title)  {
            _pickX = pick_x_location;
            _pickY = pick_y_location;
            _targetId = targetId;
            _x_____xxxxx_xxxx__xx ();
        }

        /// <summary>
        /// The cast throws InvalidCastException for any item that is not of the Id-bearing type. A
        /// null target id never equals a Guid Id, so with no target nothing matches.
        /// </summary>
        protected override bool __x_xxx_x__x__x__x__xx(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ item) {
			return _targetId == ((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)item).Id;
        }

        /// <summary>
        /// Returns the same fixed value that is passed to every entry built below.
        /// </summary>
        protected override __xxx__x__x__xxxxxx__x _xx__xxx__x___xxxx_xx__x {
            get { return __xxx__x__x__xxxxxx__x.__xxx_xxx__x_x_xx_xxxx_x; }
        }

        /// <summary>
        /// The stopwatch spans the whole build so both log calls report time since the start, not
        /// per step.
        /// </summary>
        public void _x_____xxxxx_xxxx__xx () {
            var stopwatch = new System.Diagnostics.Stopwatch ();
            stopwatch.Start ();
            var layout = _x_xx_xxx_x__x__x__xx_x_._xx___x_x_xx_x____x___xx ();

            __xx_xx__x___xxxx_x_xx_ = new List<_x_xx_xx_____xx_xx__x__x> ();
            // The index is 0 only when the X entry will be added first; with no X entry there is
            // nothing at index 0, so -1 is used.
            _x___xxxxx_xx________x__ = _pickX ? 0 : -1;

            if (_pickX) {
                __xx_xx__x___xxxx_x_xx_.Add (new _x_xx_xx_____xx_xx__x__x (__xxx__x__x__xxxxxx__x.__xxx_xxx__x_x_xx_xxxx_x, _x__x_____x__xxxxxx__._x__xx__x__xx_x__xx___x, __x_x__x__xxx_xxx____x__._xx____xxxx_x__xxx__xx_x, default (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xx_xx__x_x_x_xx_____)) {
                    _xx___xx_xx____xxxx_xx = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (Unscramble ("\u0083§´°\u008C\u008Dß¬hh{rtWzCWO#? 2\u0007\u001A^\"\u0010ñõãÿÅ", "s²F[kåè{¯N"), 0, false)
                });
                // With no target id, nothing can match through the item check above, so the first
                // entry's flag is set here instead.
                if (!_targetId.HasValue) {
                    __xx_xx__x___xxxx_x_xx_ [0]._xx__x____xx_x________ = true;
                }
            }
            if (_pickY) {
                // The Y entry is kept in its own field as well as in the list. It is created with
                // the current index, which is -1 when only the Y entry exists.
                ___x____x__x__xx____ = new _x_xx_xx_____xx_xx__x__x (__xxx__x__x__xxxxxx__x.__xxx_xxx__x_x_xx_xxxx_x, _x__x_____x__xxxxxx__._x__xx__x__xx_x__xx___x, __x_x__x__xxx_xxx____x__._xx___x__x_x_xxxxx___x_x, default (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xx_xx__x_x_x_xx_____)) {
                    _xx___xx_xx____xxxx_xx = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (Unscramble ("µei{;RF]eAO#", ""), 0, false), __xxx__x_x__x___xx_xx_xx = _x___xxxxx_xx________x__
                };
                __xx_xx__x___xxxx_x_xx_.Add (___x____x__x__xx____);
            }

            // The layout is cast twice to reach its item collection; if the layout is of another
            // type the cast throws before anything is passed on.
            ___xxxxx___xx__xx_x_xx_x (__xx_xx__x___xxxx_x_xx_, ((WelreLio.___x_xx_x___xx__x__x._x__xxxxx_xxx_x____xxx_<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>)((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__.__xx_x_xx__xxx__x_xxx_xx<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>)layout)._x___xx_x_x____xx_x_x_xx)._x__x__x_x_x_x_x_xx__x__, _x___xxxxx_xx________x__);
            _x_x_x_xx___x_x_x_x___.__x_x____x__xxx___x____x._xx_x__xxxx_xx___x____xx (WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx (Unscramble ("$V\u0010T\u0012öìýä¾ÕÃÃÏ\u00AD©»³¹ÄÆÒ\u00820u/{n\n", "\u0089LÔ´"), new object[] { __xx_xx__x___xxxx_x_xx_.Count, stopwatch.ElapsedMilliseconds }), 62);
            // This runs between the two log calls, so the second elapsed time includes its cost.
            _xx__x_xx_xx_x_xxxxxx_x (__xx_xx__x___xxxx_x_xx_);
            _x_x_x_xx___x_x_x_x___.__x_x____x__xxx___x____x._xx_x__xxxx_xx___x____xx (WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx (Unscramble ("𹷡\u00A0\u009F¦\u008C\u008F\u0087Ý×óì\u007F{\u007Fz\u0083¬\u008E©«¤½¾", "Ý5\u008F\u0002\r"), new object[] { __xx_xx__x___xxxx_x_xx_.Count, stopwatch.ElapsedMilliseconds }), 65);
        }

        /// <summary>
        /// The seed is the sum of the key's first four chars, wrapped to a char. Each text char is
        /// XORed with (seed + i*7) % 255, so applying it twice with the same key restores the text.
        /// Example: seed 100 at i = 2 gives mask (100 + 14) % 255 = 114.
        /// </summary>
        static string Unscramble (string text, string key) {
            var seed = (char)(key [0] + key [1] + key [2] + key [3]);
            var chars = text.ToCharArray ();
            for (int i = 0; i < chars.Length; i++)
                chars [i] = (char)(chars [i] ^ ((seed + i * 7) % byte.MaxValue));
            return new string (chars);
        }
    }
}
