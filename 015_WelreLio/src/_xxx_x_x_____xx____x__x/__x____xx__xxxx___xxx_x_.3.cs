/*
 * This code is a vertical-box notes editor. It works out a vertical offset from a saved state
 * keyed by __x__x___xxx__xx__xxx_ and restores the saved selection, then scrolls on the
 * application thread. Its zoom property clamps the value, stores it in two places and hands it to
 * ____xx_x_____xxx_x__x__, which pushes a derived width and a uniform margin into
 * _xx_x_x_x__x_xxx__x__. A set of read-only properties reports on the range between the selection
 * start (_xxx__x_x_xxxxx_x_____xx) and the opposite end (_x__xx_xxxxxx__x_x_x_xxx).
 * _xxx_xxxxxx__xx_x__xxxx_ sorts a position into an _xx_x_x_xx____xxx_xxx kind, and
 * _xxx__xxx__xx_xx_xx_xx__ switches on that kind to act on the position.
 */
using Ixlerio;
using Ixlerio._x_x_xxxx______xx___x__x;
using Ixlerio.______x__xx_xxxxx_xx_x;
using SkiaSharp;
using System;
using System.Text.RegularExpressions;
using WelreLio._xxxxx_xxx__x__x_x;
using WelreLio._x_xx__x_xx___xxx_xxx__;
using WelreLio.garvabex;
using WelreLio.___xx__xxx____xx_xxx___;
using WelreLio.___xx__xxx____xx_xxx___.___x_xxx_x__x_x_x__xx;
using WelreLio.___xx__xxx____xx_xxx___.Helpers;
using WelreLio.___xx__xxx____xx_xxx___.Mind;
using WelreLio.___xx__xxx____xx_xxx___.Painters.Detail;
using WelreLio.___xx__xxx____xx_xxx___.Presentation.Web;
using WelreLio.__x_xxxx_xx___x__xxx__x;
using WelreLio.__x_xxxx_xx___x__xxx__x._xx__xxx___xx_xx__xx_xx;
using WelreLio.__x_xxxx_xx___x__xxx__x._xx__xxx___xx_xx__xx_xx._x__xxxx__x_x__x_xxx__xx;
using WelreLio._x__x_xxxx_______xxx_x___;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public partial class __x____xx__xxxx___xxx_x_ : VBox, IIxlerioNotesEditor
    {
        public Ixlerio.______x__xx_xxxxx_xx_x._x_xxxxx___x___x_x_x_x _____xxx__xxxxxx____x {
            get; internal set;
        }

        /// <summary>
        /// This is the fallback used by _x___x__xxx________xxxxx whenever a saved state is missing
        /// or cannot be applied. Both of the first two arguments come from the same
        /// _x_x__x_x__xxx__xx_x__xx conversion of ___xx_xxx_xx_x____xxx_.
        /// </summary>
        private void __xxx_xxxxxx______xx__xx() {
            this._xx_x_x_x__x_xxx__x__._xxx__x___xxx_xxx_xxx_x_(this._x__x___xxx_x__x____x_._x_x__x_x__xxx__xx_x__xx(this.___xx_xxx_xx_x____xxx_), this._x__x___xxx_x__x____x_._x_x__x_x__xxx__xx_x__xx(this.___xx_xxx_xx_x____xxx_), false);
        }


        /// <summary>
        /// Picks a vertical offset (needsme) and then scrolls to it. Passing true for the parameter
        /// lets restoration run even when the global __xx_xxxxxxxxxx___x__x_x setting is false.
        /// </summary>
        public void _x___x__xxx________xxxxx(bool _xxx_x_xx___x__xx_x_x_x_ = false)
        {
            float needsme;

            // Restoration is skipped if _x_____x_xxxx_x_xxx_xx_ is set, or if neither the global
            // setting nor the parameter asks for it. The fallback then runs and the offset is 0.
            if (_x_____x_xxxx_x_xxx_xx_ != null || (__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.__xx_xxxxxxxxxx___x__x_x == false && _xxx_x_xx___x__xx_x_x_x_ == false))
            {
                __xxx_xxxxxx______xx__xx();
                needsme = 0f;
            }
            else
            {
                // The current width of rec is compared with the width stored in the saved state,
                // to decide whether the stored offset still applies.
                var rec = __x_x_xxx_x__x_xxx____x.___xxx__x_____x_xxxx__xx();
                if (__x_xx_x_xxxx__x__xxxxx_.ContainsKey(__x__x___xxx__xx__xxx_)) {
                    var savedState = __x_xx_x_xxxx__x__xxxxx_[__x__x___xxx__xx__xxx_];
                    // If the width is unchanged, the stored offset is reused as is. If the width
                    // differs, the offset is recomputed from the saved __xxxx___x____x_xxxxx__
                    // value, and a saved value of 0 gives offset 0 with no lookup.
                    if (rec.Width == savedState.___x_xxxx_xx_x___x__x__) {
                        needsme = savedState.___x___xxx___x_xx__x___x;
                    }
                    else if (savedState.__xxxx___x____x_xxxxx__ == 0) {
                        needsme = 0f;
                    }
                    else
                    {
                        // Asks for the rectangle of the position (saved value, 0). SKRect.Empty
                        // means no rectangle was found, so the fallback runs and the offset is 0;
                        // otherwise the offset is the rectangle's Top.
                        var thoughtRec = _xx_x_x_x__x_xxx__x__._x_xx__xxxx_x__________x(new Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx(savedState.__xxxx___x____x_xxxxx__, 0));
                        if (thoughtRec == SkiaSharp.SKRect.Empty)
                        {
                            __xxx_xxxxxx______xx__xx();
                            needsme = 0f;
                        }
                        else
                        {
                            needsme = thoughtRec.Top;
                        }   
                    }
                    
                    // The saved selection is re-applied only when _xx______xx__x__xx_ returns
                    // false for its two ends. Otherwise the fallback runs. This step is separate
                    // from the offset choice above, so the offset keeps whatever value was already
                    // picked.
                    if (_x__x___xxx_x__x____x_._xx______xx__x__xx_(savedState.__xxx_xxx__xxxxx_x__xx._xxx__x_x_xxxxx_x_____xx, savedState.__xxx_xxx__xxxxx_x__xx._x__xx_xxxxxx__x_x_x_xxx, false, false) == false)
                    {
                        _xx_x_x_x__x_xxx__x__._x_xxx__x__xx____x__xx_(savedState.__xxx_xxx__xxxxx_x__xx, false);
                    }
                    else
                    {
                        __xxx_xxxxxx______xx__xx();
                    }
                    
                }
                else
                {
                    // No saved state exists for the current key, so the fallback runs and the
                    // offset is 0.
                    __xxx_xxxxxx______xx__xx();
                    needsme = 0f;
                }
            }

            // Runs the scroll on the application thread, and only if _x_xxxxxx__xxxxxx_xx_ accepts
            // __xx__x_xx____x_xx___xx.
            Xwt.Application.ExecuteOnApplicationThread(() => {
                if (_________x__xxxx______x._x_xxxxxx__xxxxxx_xx_(__xx__x_xx____x_xx___xx) == true)
                {
                    _xx_x_x_x__x_xxx__x__._______xxxx__xx__x__ = true;
                    // The rectangle is 1 wide and as tall as the widget's screen height, starting
                    // at the offset. For example, offset 300 and height 600 give (0, 300, 1, 900).
                    __x_x_xxx_x__x_xxx____x.______x_x_xx__xx__x(new SKRect(0, needsme, 1, needsme + (float)__xx__x_xx____x_xx___xx.ScreenBounds.Height));
                }
            }, true);
        }

        /// <summary>
        /// Passes the value on unchanged to _xx_x_x_x__x_xxx__x__.
        /// </summary>
        internal void ____xxxxx__x__xx____xx(int value) {
            _xx_x_x_x__x_xxx__x__.__xxx_x_xxxxx_x__x_x___x(value);
        }

        /// <summary>
        /// Hooks a handler onto the control's event. The zoomPopup variable is captured by that
        /// handler, so it persists across every firing for this control. While a popup exists and
        /// its _xx_x_xx___xx_xxx_xxxx flag is true, no second popup is opened.
        /// </summary>
        public static void _xx____x___xx_xxxxx__xxx(_x_xxxxxx___x_xx_xx__ _x_x_xxx__xxx__x_x_x) {
            ____xx_x__xxxx_xxxxx_x__ zoomPopup = null;

            _x_x_xxx__xxx__x_x_x._x_x_____x___xxxx_x_x___ += (object sender, EventArgs e) => {
                if (zoomPopup != null && zoomPopup._xx_x_xx___xx_xxx_xxxx) {
                    return;
                }

                // If the control's great-grandparent is not an editor of this class, the event is
                // ignored.
                __x____xx__xxxx___xxx_x_ editor = _x_xx_x_x_x__x_x_xxxxx(_x_x_xxx__xxx__x_x_x);
                if (editor == null) {
                    return;
                }

                // The popup works on a value shifted down by 0.5, and its callback shifts it back
                // up. For example, zoom 1.0 appears as 0.5, and a popup value of 0.8 sets zoom
                // 1.3. The setter then clamps the result to 0.5..1.5.
                zoomPopup = new ____xx_x__xxxx_xxxxx_x__(editor, editor._x_xx_x______xx__xxxxxx - 0.5, (System.Action<double>)((value) => {
                    editor._x_xx_x______xx__xxxxxx = value + 0.5;
                }));
                
                // Starts from the control's location as computed by __xx____xxxx____xxx__xx_, then
                // moves down by the control's height so the popup opens under it.
                Xwt.Point loc = __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_.__xx____xxxx____xxx__xx_(_x_x_xxx__xxx__x_x_x);
                loc.Y += ((Xwt.Widget)_x_x_xxx__xxx__x_x_x).ScreenBounds.Height;
                zoomPopup.Location = loc;
                ((Xwt.WindowFrame)zoomPopup).Show();
            };
        }

        /// <summary>
        /// Walks exactly three Parent levels up from the control. It returns the editor only if
        /// that ancestor is of this class, and null otherwise.
        /// </summary>
        private static __x____xx__xxxx___xxx_x_ _x_xx_x_x_x__x_x_xxxxx(_x_xxxxxx___x_xx_xx__ control) {
            Xwt.Widget ancestor = ((Xwt.Widget)control).Parent.Parent.Parent;
            if (ancestor is __x____xx__xxxx___xxx_x_) {
                __x____xx__xxxx___xxx_x_ editor = (__x____xx__xxxx___xxx_x_)ancestor;
                return editor;
            }

            return null;
        }
        /// <summary>
        /// A non-zero per-item zoom stored on _x___x__x_____x_xxxx__xx wins. Zero, or a null
        /// object, falls back to the global _x_xxxxx___x__x___x__x__ value.
        /// </summary>
        public double _x_xx_x______xx__xxxxxx {
            get {
                if (this._x___x__x_____x_xxxx__xx != null)
                {
                    if (((_x____xx_x_xx_xx_xxx_xx_)this._x___x__x_____x_xxxx__xx).__xx_x_xxx__xx___xxxxx__ != 0)
                    {
                        return ((_x____xx_x_xx_xx_xxx_xx_)this._x___x__x_____x_xxxx__xx).__xx_x_xxx__xx___xxxxx__;
                    }
                    else
                    {
                        return __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._x_xxxxx___x__x___x__x__;
                    }
                }
                else
                {
                    return __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._x_xxxxx___x__x___x__x__;
                }
            }
            // Clamps the value to 0.5..1.5 (for example 2.0 becomes 1.5 and 0.2 becomes 0.5), then
            // writes it both per item and globally. With a null object nothing is stored, but the
            // layout is still refreshed from the getter.
            set
            {
                if (this._x___x__x_____x_xxxx__xx != null)
                {
                    double lvalue = value;
                    if (lvalue < 0.5)
                    {
                        lvalue = 0.5;
                    }
                    if (lvalue > 1.5)
                    {
                        lvalue = 1.5;
                    }
                    ((_x____xx_x_xx_xx_xxx_xx_)this._x___x__x_____x_xxxx__xx).__xx_x_xxx__xx___xxxxx__ = lvalue;
                    __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._x_xxxxx___x__x___x__x__ = lvalue;
                }

                ____xx_x_____xxx_x__x__();
            }
        }

        public bool _xxx_x_xx__xx________x_x {
            get {
                // Checks every index from the selection start's ____x____xxxxx_xxx__xxxx to the
                // opposite end's and returns true on the first hit. If the start index is greater
                // than the end index, the loop does not run and the result is false.
                for (int i = _xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx.____x____xxxxx_xxx__xxxx; i <= _xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx.____x____xxxxx_xxx__xxxx; i++) {
                    if (this._x__x___xxx_x__x____x_.__xx_xx_x_xxxx___xxx_xx_(i)) {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool __xx_xx___x_x_x___xxx___ {
            get
            {
                // Looks up the item at the selection start and compares it with
                // _x___x___xxx____xx__x using ==.
                var localmainPerspectiveSelectedThought = _x__x___xxx_x__x____x_._x______xxx_xxxxxx_x___(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx);
                return localmainPerspectiveSelectedThought == this._x___x___xxx____xx__x;
            }
        }
        public bool __xx_x_xxx_xxxx_x_xx_xx {
            get
            {
                // Same lookup as the property above, but compared with _x_xxxx__xx_xx____xx_xx_.
                var localmainPerspectiveSelectedThought = _x__x___xxx_x__x____x_._x______xxx_xxxxxx_x___(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx);
                return localmainPerspectiveSelectedThought == this._x_xxxx__xx_xx____xx_xx_;
            }
        }
        public bool _x_xx_xx__xxxx_____x___
        {
            get {
                // Passes both selection ends plus two false flags, the same call
                // _x___x__xxx________xxxxx uses to decide whether to restore a saved selection.
                return _x__x___xxx_x__x____x_._xx______xx__x__xx_(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx, _xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx, false, false);
            }
        }
        public bool _xx__x_____xxx___xx_xxxx
        {
            get
            {
                // Only the first index in the range that passes _xxx_x_xxx_xxx_xxxxx__xx decides
                // the result; later indexes are not checked. If no index passes, the result is
                // false.
                for (int i = _xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx.____x____xxxxx_xxx__xxxx; i <= _xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx.____x____xxxxx_xxx__xxxx; i++)
                {
                    if (this._x__x___xxx_x__x____x_._xxx_x_xxx_xxx_xxxxx__xx(i))
                    {
                        // If _____x__x___x____xx holds for the two ends, the result is false
                        // whatever the remaining tests give.
                        if (_x__x___xxx_x__x____x_._____x__x___x____xx(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx, _xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx))
                        {
                            return false;
                        }
                        // Otherwise the result is true when _x_x___xxxxxxx_x_x____x is false, or
                        // when __x__x__xx___xxx__xxx__x rejects the selection.
                        return _xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._x_x___xxxxxxx_x_x____x == false || _xx_x_x_x__x_xxx__x__.__x__x__xx___xxx__xxx__x(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx) == false;
                    }
                }
                return false;
            }
        }

        public bool _xx_xx_xxx__xx___x___xx {
            get {
                // Fetches the items at the start and opposite-end indexes, then builds an info
                // object for each with ______xx___x_xxxxxx_xx.
                var selthought = _x__x___xxx_x__x____x_.__x_x___xxxxxxx_x__xxxxx(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx.____x____xxxxx_xxx__xxxx);
                var opthought = _x__x___xxx_x__x____x_.__x_x___xxxxxxx_x__xxxxx(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx.____x____xxxxx_xxx__xxxx);

                var selectedInfo = Ixlerio._x_x_xxxx______xx___x__x.____x_____x__xxx__x__.______xx___x_xxxxxx_xx(selthought);
                var oppositeInfo = Ixlerio._x_x_xxxx______xx___x__x.____x_____x__xxx__x__.______xx___x_xxxxxx_xx(opthought);

                // The start checks its own offset and the offset before it, while the opposite end
                // checks its own offset and the offset after it. For example, offset 5 tests 4 and
                // 5 at the start, and 5 and 6 at the opposite end.
                var atSelection = selectedInfo._____xxxx__x_x_x_x_____x(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx._x_x_xx__xxx_x___x_xx__x) && selectedInfo._____xxxx__x_x_x_x_____x(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx._x_x_xx__xxx_x___x_xx__x - 1);
                var atOpposite = oppositeInfo._____xxxx__x_x_x_x_____x(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx._x_x_xx__xxx_x___x_xx__x) && oppositeInfo._____xxxx__x_x_x_x_____x(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx._x_x_xx__xxx_x___x_xx__x + 1);

                return atSelection || atOpposite;
            }
        }
        public bool __x_x__x_x______xx_xx {
            get
            {
                // No only receives the out value, and the result is never read.
                Ixlerio._x_x_xxxx______xx___x__x._xxxxx_xx______xxxxx_x No;
                // If either end already passes _x_x__x__x____x_xxxx_xx_, the answer is true
                // without looking at the text.
                if (_x__x___xxx_x__x____x_._x_x__x__x____x_xxxx_xx_(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx, out No) ||
                    _x__x___xxx_x__x____x_._x_x__x__x____x_xxxx_xx_(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx, out No))
                {
                    return true;
                }
                // Gets the text between the two ends, passing false, and scans it with the shared
                // regex.
                string text = _x__x___xxx_x__x____x_.______x__x_x__xx_xx_____(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx, _xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx, false);
                MatchCollection matches = Ixlerio._x_x_xxxx______xx___x__x.____x_____x__xxx__x__._xx_______x_xx____x_x_x.Matches(text);
                foreach (Match match in matches)
                {
                    // Each match is mapped back to a position in the start's item by adding the
                    // match index to the start offset. For example, start offset 10 and a match at
                    // index 3 test offset 13.
                    if (_x__x___xxx_x__x____x_._x_x__x__x____x_xxxx_xx_(new Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx.____x____xxxxx_xxx__xxxx, _xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx._x_x_xx__xxx_x___x_xx__x + match.Index), out No))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private void ____xx_x_____xxx_x__x__() {
            // The width grows linearly with zoom, and the cast truncates: zoom 0.5 gives 50, 1.0
            // gives 150 and 1.5 gives 250.
            this._xx_x_x_x__x_xxx__x__._x__xx_xxx_x_x_x_xx_xxx_ = (int)((this._x_xx_x______xx__xxxxxx-0.25) * (float) 200);
            var m = this._____x___x_____x__xx_;
            // The same margin goes on all four sides.
            this._xx_x_x_x__x_xxx__x__._xxxxxx_x___xx____x__xxx(m,m, m, m);
        }
        private int _____x___x_____x__xx_ {
            get {
                // The margin is zoom times 40, truncated: 0.5 gives 20, 1.0 gives 40 and 1.5 gives
                // 60.
                return (int)(((_x_xx_x______xx__xxxxxx)) * (float) 40);
            }
        }

        internal _xx_x_x_xx____xxx_xxx _xxx_xxxxxx__xx_x__xxxx_(Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx position)
        {
            // Only whether a link exists matters here, so the link target is discarded.
            var hasLink = _xxxxxxxx___xx______x__(position, out _);
            var isBelleRen = _x_x_x_xxx___x___x_xx_(position);

            // ncp is true when __xxxx__x_x__x_____xxxxx returns a non-null result for the
            // position.
            var ncp = _xx_x_x_x__x_xxx__x__.__xxxx__x_x__x_____xxxxx(position) != null;


            var nhp = false;
            if (isBelleRen)
            {
                int idx;
                Ixlerio._xxxxx____x__xxxx_x__ opt;
                string text;
                // _xx_xxx_x_____xxxxx____ returns an index for the item at the position's
                // ____x____xxxxx_xxx__xxxx. Positions at or before that index count as nhp; for
                // example, index 3 and offset 2 give nhp true.
                idx = Ixlerio._x_x_xxxx______xx___x__x.____x_____x__xxx__x__._xx_xxx_x_____xxxxx____(_x__x___xxx_x__x____x_.__x_x___xxxxxxx_x__xxxxx(position.____x____xxxxx_xxx__xxxx), out opt, out text);
                nhp = position._x_x_xx__xxx_x___x_xx__x <= idx;
            }

            // Order of checks: first kind wins when nhp is true, or when _x_x_x_xxx___x___x_xx_
            // holds with neither a link nor ncp. After that a link wins over ncp, and anything
            // else falls through to _xxxx_x_x__xx_x_x__xx.
            if (nhp || (isBelleRen && !hasLink && !ncp))
            {
                return _xx_x_x_xx____xxx_xxx._______x_x_x_xx_xxx__x_x;
            }
            if (hasLink)
            {
                return _xx_x_x_xx____xxx_xxx.__x_xxxx_xx___x__xxx__x;
            }
            if (ncp)
            {
                return _xx_x_x_xx____xxx_xxx._xxxxxxxxx_xxxxx___xxxx_;
            }
            return _xx_x_x_xx____xxx_xxx._xxxx_x_x__xx_x_x__xx;
        }

        internal bool _xxxxxxxx___xx______x__(Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx position, out Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx target)
        {
            string text;
            string link;
            Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx otherPosition;
            bool flag;
            // Only the link and target outputs are used. The text, the other position and the flag
            // are ignored.
            _xx_x_x_x__x_xxx__x__._xxx_xxx__x________x(position, out text, out link, out target, out otherPosition, out flag);
            return link != null;
        }

        internal bool _xxx___x__x___x_xx_____x(Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx position)
        {
            string text;
            string link;
            Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx start, end;
            bool flag;
            _xx_x_x_x__x_xxx__x__._xxx_xxx__x________x(position, out text, out link, out start, out end, out flag);
            // True only for a link whose start matches the constant in __x_____xxxx__xxxx_xxxx_,
            // compared case-insensitively and ordinally.
            return link != null && link.StartsWith(garvabex.__x_____xxxx__xxxx_xxxx_._x_xx__x_xx___xxx_xxx_, System.StringComparison.OrdinalIgnoreCase);
        }

        internal bool _x_x_x_xxx___x___x_xx_(Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx position)
        {
            // All three fields are set to the same position, so the query covers that single
            // position. _xxx__xxx__xx_xx_xx_xx__ makes the same query before choosing one of two
            // values.
            var ai = new Ixlerio._x_x_xxxx______xx___x__x._xx___x__x___x_xxx_xx_(new Ixlerio._x_x_xxxx______xx___x__x._xxx__x_xx_x_x_x__xx_x__ { _xx_x_xx__x_x_xxxx_x_x_x = position, _xx___xx_x_xxxxxxxxx___x = position, _xxx_xx_x__xx_xx___x_x_ = position });
            Ixlerio._x_x_xxxx______xx___x__x.___x_x__xxxx_x_xxxx__x__ opt;
            Ixlerio._x_x_xxxx______xx___x__x.___x___xx____xxx_xxx___x details;
            _xx_x_x_x__x_xxx__x__._x_x_xxxxxx_x_xx___x_xx_._x_xxxxxxxxxx__xx_xx___x(ai, out opt, out details);
            return opt._x_xx___x_xx_xxx;
        }


        internal void _x_xx________x____xx___x() {
            // Passes the field _xxxxxx__x____xxxxxx__x_ to ___x_x__xx__x__x____xx_x.
            ___x_x__xx__x__x____xx_x(this._xxxxxx__x____xxxxxx__x_);
        }

        internal void _xxx__xxx__xx_xx_xx_xx__(Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx position) {
            // The branch taken depends on the classification priority set in
            // _xxx_xxxxxx__xx_x__xxxx_.
            var linkType = _xxx_xxxxxx__xx_x__xxxx_(position);

            switch (linkType)
            {
                case __x____xx__xxxx___xxx_x_._xx_x_x_xx____xxx_xxx.__x_xxxx_xx___x__xxx__x:
                    {
                        string link;
                        Ixlerio.______x__xx_xxxxx_xx_x._xx__x__x_xx___x_xxx_x__ request;
                        string text;
                        Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx start, end;
                        bool flag;
                        // The link text is fetched again here, because the classification only
                        // keeps the link kind.
                        _xx_x_x_x__x_xxx__x__._xxx_xxx__x________x(position, out text, out link, out start, out end, out flag);
                        // The request carries the link, two zeros, the static position
                        // _xxxx___xx__xx_x____xx_ and false, and is handed to
                        // __x__xx_xxx___xx_x____ with this editor as sender.
                        request = new Ixlerio.______x__xx_xxxxx_xx_x._xx__x__x_xx___x_xxx_x__(link, 0, 0, Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx._xxxx___xx__xx_x____xx_, false);
                        __x__xx_xxx___xx_x____(this, request);
                        break;
                    }
                case __x____xx__xxxx___xxx_x_._xx_x_x_xx____xxx_xxx._xxxxxxxxx_xxxxx___xxxx_:
                    {
                        // The return value is not used, so only any effect of the call itself
                        // counts. The Guid-taking callback then forwards the id to
                        // ______xx_x_x____x__x___ on _x___x__x_____x_xxxx__xx with true and null.
                        _xx_x_x_x__x_xxx__x__.__xxxx__x_x__x_____xxxxx(position);
                        _x_x__xx_xx___x_xx______(delegate (Guid thoughtId) {
                            ((_x____xx_x_xx_xx_xxx_xx_)this._x___x__x_____x_xxxx__xx).______xx_x_x____x__x___(thoughtId, true, null);
                        });
                        break;
                    }
                case __x____xx__xxxx___xxx_x_._xx_x_x_xx____xxx_xxx._______x_x_x_xx_xxx__x_x:
                    {
                        Ixlerio._x_x_xxxx______xx___x__x._xx___x__x___x_xxx_xx_ ai = new Ixlerio._x_x_xxxx______xx___x__x._xx___x__x___x_xxx_xx_(new Ixlerio._x_x_xxxx______xx___x__x._xxx__x_xx_x_x_x__xx_x__ { _xx_x_xx__x_x_xxxx_x_x_x = position, _xx___xx_x_xxxxxxxxx___x = position, _xxx_xx_x__xx_xx___x_x_ = position });
                        Ixlerio._x_x_xxxx______xx___x__x.___x_x__xxxx_x_xxxx__x__ opt;
                        Ixlerio._x_x_xxxx______xx___x__x.___x___xx____xxx_xxx___x details;
                        _xx_x_x_x__x_xxx__x__._x_x_xxxxxx_x_xx___x_xx_._x_xxxxxxxxxx__xx_xx___x(ai, out opt, out details);
                        // When opt's _xx__x_x_xx_x__xx____xx_ equals _________xxxxx_xx_x___x, one
                        // value of _xxxxx____x__xxxx_x__ is passed to ______x_x__xx___x___; any
                        // other value passes the second one.
                        if (opt._xx__x_x_xx_x__xx____xx_ == Ixlerio._x_x_xxxx______xx___x__x.___x___xxx_xx__x___x_x._________xxxxx_xx_x___x)
                        {
                            _xx_x_x_x__x_xxx__x__.______x_x__xx___x___(Ixlerio._xxxxx____x__xxxx_x__.______________x_x__xx___x___);
                        }
                        else
                        {
                            _xx_x_x_x__x_xxx__x__.______x_x__xx___x___(Ixlerio._xxxxx____x__xxxx_x__.________________x__x__xx___x___);
                        }
                        break;
                    }
                default:
                    {
                        // Builds a page from a string run through _xx___x__x__x_xxxx_x__x, plus 0,
                        // false, the item's ___xxx_x__________x___xx and the values 3 and 2 cast
                        // to the two garvabex enums. The page is then handed to
                        // ___xxxxx________x_x___x.
                        WelreLio.garvabex.____xx_x_x___xx___xx_ restorePage = WelreLio.garvabex.____xx_x_x___xx___xx_._xxxxx_____x____x_x_x(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx___x__x__x_xxxx_x__x("", "K§Y\u0010\u000Epá"), 0, false), ((_x____xx_x_xx_xx_xxx_xx_)this._x___x__x_____x_xxxx__xx).___xxx_x__________x___xx, (WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__)3, (WelreLio.garvabex.__xx_x_____xx_x__xx__x)2);
                        __x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.___xxxxx________x_x___x(restorePage);
                        break;
                    }
            }
        }


    }
}
