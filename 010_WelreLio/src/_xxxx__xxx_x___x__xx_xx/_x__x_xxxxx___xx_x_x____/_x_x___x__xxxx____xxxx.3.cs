/*
 * Draws the connection points of one element and the pulsing rings around it, and picks three
 * display strings. The main draw routine works out a radius from scale and size. It then updates
 * three per-point animated values from the view's hover test. For each enabled point it draws a
 * fading glow, calls a shared helper, gets a point object from a generic lookup, stores it on an
 * optional holder, and registers a circle plus a double-radius interaction region tagged with that
 * object. The two public methods start the animated values that the two ring helpers read, draw
 * from and advance. The string properties choose between formatted field values and a shared
 * default, depending on the owner's type, null checks and a counter field.
 */
using System.Runtime.CompilerServices;
using CoreFx.System.Drawing;
using _x__x__x_xx__xx_x_xx_x_x;
using ___xxxxx_xx_x_x_xxx_xxx_;
using ___xx_xxxxx_xx_xx_xxx_;
using ___xx___xxxx_x_x______x;
using _xxxxxxx__x___x_x_xx__;
using _xxxx_x___x_____x_x__x;
using _xxxx_x_x____xx__x_xxx_;
using _xxxx___x_x_x___x_xx__x;
using _xx_x__xxxx_____x_xxxx_;
using _xx_x_x_xxxxx__xxx_x_xxx;
using _x_x___xx_x__x______xxx_;
using _x_xxx__xx_xxx___._xxxxxx_x__x__x_x___x;
using _x_x_____x_x_x_____x_x__x;
using _x_xx_xx_x__x_x___x_x_xx;
using _x_x_x__x____x___x__x__x;
using _x_xx___x_x____xxxx___x;
using _x__x_xxxxx____x__x____;
using _x_x_xx_x_xx___x___xxx_;
using ______xx__xx___xx___x__;
using ___xxxxxx_x_xx___x______;
using _____xx_xxxxxx___x_x__x;
using ____x_xx_xx_x_x__x__xx_;
using _xx_xxxx_x__x__x_x_xxx_;
using _____xx__x_xxx__xx___xx;
using _x__x_xxxxx___x__xxxxx_;
using ____x__x_xx__xxxx_x___x;
using _xxxx__xxx_x___x__xx_xx;
using _____xx___x_x__xxxxxxx_;
using ___x_xxx_x_x_x____x__xx;
using _x_xx_xxxx___xxxx_xxx_;
using ______x_x___xxx_x_x___x;
using ___xx_x_xxx___xx___xx__;
using ____x_xx_xxx_x_xxxxxxxx;
using _x_xxxxx__x_x_xx__x_xx_;
using ____x_xxx_xx___xx____x;
using _x_x__x_____x_x_x__xxx_;

namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____ {
    public partial class _x_x___x__xxxx____xxxx {
        /// <summary>
        /// Draws up to three points that share one index across the hover array, the animated-value
        /// array and the int array. Point 0 is always drawn, point 1 only when
        /// ___xxx_x_xxxxxxxxx_xx__ is set, and point 2 only when _xx_x_xx_x__xx__xxx_xxx_ is set.
        /// Each point follows the same steps: glow, shared helper, object lookup, holder update,
        /// then circle and interaction region.
        /// </summary>
        private void __x_x_xx__x__x_x____xxx(_x_x___x__xxxx____xxxx._xxx____xx_xx________xx_ renderState, bool highlighted, _xxx_xx_x__xxxx_xxx_xx view, _x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x graphics, float extent, float scale, float size, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ glowColor, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ lineColor, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ fillColor, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ textColor, int zIndex) {
            // Example: scale 2 and size 5.4 give a radius of 2, so each interaction region below
            // has radius 4.
            float radius = scale * size / 5.4f;
            // Stored before any early return, so the instance holds the current radius even when
            // nothing is drawn.
            this._xx___x___x_xx_xx__xx_ = radius;
            graphics.__x__x_xx_x_xxxx___xx_xx = 1.2f * scale;
            // Created once with -1 in each slot. Slot i is passed to the shared helper for point i
            // and is never written in this method.
            if (this._xx_x__x_____x_xx_x__xx == null)
                this._xx_x__x_____x_xx_x__xx = new int[3]
                {
                  -1,
                  -1,
                  -1
                };
            // All three indexes are tested every call, including points that the flags will later
            // skip.
            bool[] hovered = new bool[3]
            {
              view._x___x_x__xxxx_xxxxx_xx.___x____xx__x___x_____x_(this, 0),
              view._x___x_x__xxxx_xxxxx_xx.___x____xx__x___x_____x_(this, 1),
              view._x___x_x__xxxx_xxxxx_xx.___x____xx__x___x_____x_(this, 2)
            };
            // Created once, with one animated value per point index.
            if (this.__xx__x__xxxx_____x_xx == null)
                this.__xx__x__xxxx_____x_xx = new ___x_xxxx____xx_xxx___x[3];
            // Returns after the radius, the graphics setting and both arrays are prepared, but
            // before any animated value moves or anything is drawn.
            if (__x__x_xx_x_xxxx_xx___)
                return;
            // Runs for all three indexes, so hidden points keep animating and show the right fade
            // once their flag turns on.
            for (int index = 0; index < 3; ++index)
            {
                // A hovered point calls one method with 0.5 and an unhovered point calls another
                // with 1. The resulting value is read back below as the fade that sizes and tints
                // each glow.
                if (hovered[index])
                {
                    this.__xx__x__xxxx_____x_xx[index]._xxx____x_x__xx___x_xx_(0.5f);
                }
                else if (!hovered[index])
                {
                    this.__xx__x__xxxx_____x_xx[index]._x_xx___x__xxx_x___x____(1f);
                }
            }
            // The glow appears only while the fade is above zero; at exactly zero this point gets
            // no glow but is still drawn below.
            if (this.__xx__x__xxxx_____x_xx[0].__x_x______xxx_x__xx_x > 0f)
            {
                float fade = this.__xx__x__xxxx_____x_xx[0].__x_x______xxx_x__xx_x;
                // The product is cast to byte and then to int, so the fractional part is dropped.
                // A fade of 0.5 gives half the base value, rounded down.
                graphics._x___x_x_x______x_______ = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_((int)(byte)(___x_x_xx__xxx_xx__xx_ * fade), glowColor);
                graphics._xx_x___xx__xx_xxx__x_x = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x;
                // Glow size is radius × fade × a constant factor, so it grows and shrinks with the
                // fade.
                graphics._xxxx_x__x_x_x____x_x_x(this.__________x_x_x__xx__xx, radius * fade * ___x_____x_x_______x_x).__xx_x____x__xxxxxx__xx(zIndex);
            }
            // Called for point 0 whether or not a glow was drawn. The third argument is whether
            // ForgottenDateTime has a value, and the last is this point's slot from the int array.
            _xx__x_x____xx____xxx___(graphics, highlighted, ___xxx_xx_x_x_xxx_xxxxxx.ForgottenDateTime.HasValue, renderState, this._xx_x__x_____x_xx_x__xx[0]);
            // Requested with the two side values in this order, index 0, the Parent kind and this
            // instance. Point 1 swaps the two sides and uses Child.
            __xx____x_xxx_x_xxxxxxxx.__xxxxx____xx____xx_x__x firstGate = _xx_x___xxx_x_xxxx____xx.______xx_xxx_xx__xx__x<__xx____x_xxx_x_xxxxxxxx._____x__x__xx_xx___x_xx>().__x_x___xxxxx_x__xxxx_xx(__xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.___xx_xx_xxx_xx__x__x, __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__xx_xx__x___xxx____xx_, 0, __x_xx___x_xxx__xxxx_x, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Parent, this);
            // The holder is optional; when it is null, the object is still attached to the
            // interaction region below.
            if (this._xx_x_x_____x_x__x__xx_x != null)
                this._xx_x_x_____x_x__x__xx_x.____x_xxx___xxxx__xx___ = firstGate;
            // Draws the visible circle at the radius, then an interaction region twice as large at
            // the same centre. The region is tagged with the point object and gets the z index.
            graphics._xxxx_x__x_x_x____x_x_x(this.__________x_x_x__xx__xx, radius)._xx_x_x__xx_x_x_x___xx_x(this.__________x_x_x__xx__xx, radius * 2f, _x__x_xxxxx__xxx_xx.InteractionKind.____x____x__x__xxx__xx__, new _x__x_xxxxx__xxx_xx.___xxx_x__xx_x_xx__x__?(_x__x_xxxxx__xxx_xx.___xxx_x__xx_x_xx__x__.None)).__x_xxxx_xxxxxxxx__xx((object)firstGate)._xx_x_xxx__x_x__x__x_x_(zIndex);
            // The second point repeats the first point's steps, using index 1 and its own position
            // field.
            if (this.___xxx_x_xxxxxxxxx_xx__)
            {
                if (this.__xx__x__xxxx_____x_xx[1].__x_x______xxx_x__xx_x > 0f)
                {
                    float fade = this.__xx__x__xxxx_____x_xx[1].__x_x______xxx_x__xx_x;
                    graphics._x___x_x_x______x_______ = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_((int)(byte)(___x_x_xx__xxx_xx__xx_ * fade), glowColor);
                    graphics._xx_x___xx__xx_xxx__x_x = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x;
                    graphics._xxxx_x__x_x_x____x_x_x(this.___x_x____x_x____x__x__x, radius * fade * ___x_____x_x_______x_x).__xx_x____x__xxxxxx__xx(zIndex);
                }
                _xx__x_x____xx____xxx___(graphics, highlighted, ___xxx_xx_x_x_xxx_xxxxxx.ForgottenDateTime.HasValue, renderState, this._xx_x__x_____x_xx_x__xx[1]);
                __xx____x_xxx_x_xxxxxxxx.__xxxxx____xx____xx_x__x secondGate = _xx_x___xxx_x_xxxx____xx.______xx_xxx_xx__xx__x<__xx____x_xxx_x_xxxxxxxx._____x__x__xx_xx___x_xx>().__x_x___xxxxx_x__xxxx_xx(__xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__xx_xx__x___xxx____xx_, __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.___xx_xx_xxx_xx__x__x, 1, __x_xx___x_xxx__xxxx_x, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Child, this);
                if (this._xx_x_x_____x_x__x__xx_x != null)
                    this._xx_x_x_____x_x__x__xx_x._xx__xxxx_x_xx_x_xxxxxx_ = secondGate;
                graphics._xxxx_x__x_x_x____x_x_x(this.___x_x____x_x____x__x__x, radius)._xx_x_x__xx_x_x_x___xx_x(this.___x_x____x_x____x__x__x, radius * 2f, _x__x_xxxxx__xxx_xx.InteractionKind.____x____x__x__xxx__xx__, new _x__x_xxxxx__xxx_xx.___xxx_x__xx_x_xx__x__?(_x__x_xxxxx__xxx_xx.___xxx_x__xx_x_xx__x__.None)).__x_xxxx_xxxxxxxx__xx((object)secondGate)._xx_x_xxx__x_x__x__x_x_(zIndex);
            }
            // Without this flag the method ends after the first one or two points.
            if (!this._xx_x_xx_x__xx__xxx_xxx_)
                return;
            // The position is picked in three steps, and the last matching step wins. Jump picks
            // _x__xxx_x_xx__xx_xxxxxx and any other kind picks _x_x___x__xxxxx___xx__. The flag
            // ___x_x_x__xxx__xx_x_xx forces the first. The owner-type test with Jump or Child
            // forces the second. Example: Child, flag set and owner of that type ends at
            // _x_x___x__xxxxx___xx__.
            PointF sidePoint = ___x_xxxx_xx__x___x_xx == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Jump ? this._x__xxx_x_xx__xx_xxxxxx : this._x_x___x__xxxxx___xx__;
            if (this.___x_x_x__xxx__xx_x_xx)
                sidePoint = this._x__xxx_x_xx__xx_xxxxxx;
            if (_xx_x___xxx_x_xxxx____xx is _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.___x_x__x__x_______x__ && (___x_xxxx_xx__x___x_xx == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Jump || ___x_xxxx_xx__x___x_xx == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Child))
                sidePoint = this._x_x___x__xxxxx___xx__;
            // Uses the third animated value even though the position was chosen separately, so the
            // glow follows whichever point won above.
            if (this.__xx__x__xxxx_____x_xx[2].__x_x______xxx_x__xx_x > 0f)
            {
                float fade = this.__xx__x__xxxx_____x_xx[2].__x_x______xxx_x__xx_x;
                graphics._x___x_x_x______x_______ = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_((int)(byte)(___x_x_xx__xxx_xx__xx_ * fade), glowColor);
                graphics._xx_x___xx__xx_xxx__x_x = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x;
                graphics._xxxx_x__x_x_x____x_x_x(sidePoint, radius * fade * ___x_____x_x_______x_x).__xx_x____x__xxxxxx__xx(zIndex);
            }
            _xx__x_x____xx____xxx___(graphics, highlighted, ___xxx_xx_x_x_xxx_xxxxxx.ForgottenDateTime.HasValue, renderState, this._xx_x__x_____x_xx_x__xx[2]);
            // The sides follow the same last-wins order as the position. Jump gives
            // __x_xx__xx___xxx_x_xxxxx then __x__x_x___xx_x__xx_x_xx, and any other kind gives the
            // reverse. The flag forces the first order, and the owner-type test with Jump or Child
            // forces the reverse.
            bool isJump = ___x_xxxx_xx__x___x_xx == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Jump;
            __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx fromSide = isJump ? __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x_xx__xx___xxx_x_xxxxx : __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x__x_x___xx_x__xx_x_xx;
            __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx toSide = isJump ? __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x__x_x___xx_x__xx_x_xx : __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x_xx__xx___xxx_x_xxxxx;
            if (this.___x_x_x__xxx__xx_x_xx)
            {
                fromSide = __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x_xx__xx___xxx_x_xxxxx;
                toSide = __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x__x_x___xx_x__xx_x_xx;
            }
            if (_xx_x___xxx_x_xxxx____xx is _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.___x_x__x__x_______x__ && (___x_xxxx_xx__x___x_xx == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Jump || ___x_xxxx_xx__x___x_xx == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Child))
            {
                fromSide = __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x__x_x___xx_x__xx_x_xx;
                toSide = __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x_xx__xx___xxx_x_xxxxx;
            }
            // The third object always uses the Jump kind and index 2, whatever
            // ___x_xxxx_xx__x___x_xx holds; only its sides vary.
            __xx____x_xxx_x_xxxxxxxx.__xxxxx____xx____xx_x__x sideGate = _xx_x___xxx_x_xxxx____xx.______xx_xxx_xx__xx__x<__xx____x_xxx_x_xxxxxxxx._____x__x__xx_xx___x_xx>().__x_x___xxxxx_x__xxxx_xx(fromSide, toSide, 2, __x_xx___x_xxx__xxxx_x, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Jump, this);
            if (this._xx_x_x_____x_x__x__xx_x != null)
                this._xx_x_x_____x_x__x__xx_x._x__x__x__x____xxx__ = sideGate;
            graphics._xxxx_x__x_x_x____x_x_x(sidePoint, radius)._xx_x_x__xx_x_x_x___xx_x(sidePoint, radius * 2f, _x__x_xxxxx__xxx_xx.InteractionKind.____x____x__x__xxx__xx__, new _x__x_xxxxx__xxx_xx.___xxx_x__xx_x_xx__x__?(_x__x_xxxxx__xxx_xx.___xxx_x__xx_x_xx__x__.None)).__x_xxxx_xxxxxxxx__xx((object)sideGate)._xx_x_xxx__x_x__x__x_x_(zIndex);
        }

        /// <summary>
        /// Starts ____xxxx_xxx___xxxx__x__, the animated value that the pulse helper taking a
        /// dimmed flag reads and advances.
        /// </summary>
        public void ___xx_xx___x___xxxxxx__() => ____xxxx_xxx___xxxx__x__.__x_x__xxx_x__xxx__x_xx();

        /// <summary>
        /// Starts __xx__xx____xx_____xx_x, the animated value read and advanced by the ring helper
        /// that returns early at zero.
        /// </summary>
        public void ____xx_xxxxx_xx_xx_xx_x() => __xx__xx____xx_____xx_x.__x_x__xxx_x__xxx__x_xx();

        /// <summary>
        /// Draws one expanding ring from __xx__xx____xx_____xx_x and advances it. It does nothing
        /// while that value is zero or below.
        /// </summary>
        private void _xxx__x__x_x_xxx____x__(_x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x graphics, float x, float y, RectangleF bounds, PointF offset, int zIndex)
        {
            if (__xx__xx____xx_____xx_x.__x_x______xxx_x__xx_x <= 0f)
                return;
            // Saves the graphics setting so the temporary 1 + 7 × eased value used for this ring
            // can be put back at the end.
            float num = graphics.__x__x_xx_x_xxxx___xx_xx;
            graphics._xx_x___xx__xx_xxx__x_x = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x;
            _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ pen = _xx___x__x_x____xx_x_xxx.___x_xxx_x_xx_______x_;
            // Instances of this nested type ignore the passed offset and draw exactly at (x, y).
            if (this is _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx)
                offset = new PointF(0.0f, 0.0f);
            PointF pt = new PointF(x + offset.X, y + offset.Y);
            float val = __xx__xx____xx_____xx_x.__x_x______xxx_x__xx_x;
            // The raw value goes through a static helper first, and every size and tint below
            // comes from its result.
            float num1 = _x_x_xxx__xx__x_xxx_x___._xxx__x____x_____xx_xxx_._x_x__xxxx_x_________x_x(val);
            // Example: an eased value of 0.5 gives a ring of 3 × bounds height, a setting of 4.5
            // and half the base tint. At 1 the tint reaches 0; at 0 the ring size is 0.
            float num2 = 6f * num1;
            graphics.__x__x_xx_x_xxxx___xx_xx = 1f + 7f * num1;
            byte num3 = (byte) (___x_x_xx__xxx_xx__xx_ * (1f - num1));
            graphics._x___x_x_x______x_______ = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_((int) num3, pen);
            graphics._xxxx_x__x_x_x____x_x_x(pt, bounds.Height * num2).__xx_x____x__xxxxxx__xx(zIndex);
            // Advanced with 9 after drawing, while the other pulse uses 3, so the two rings move
            // at different rates.
            __xx__xx____xx_____xx_x._x_xx___x__xxx_x___x____(9f);
            // Restores the saved setting so later drawing is unaffected by this ring.
            graphics.__x__x_xx_x_xxxx___xx_xx = num;
        }

        /// <summary>
        /// Same ring drawing for ____xxxx_xxx___xxxx__x__, but with no early return and with a size
        /// factor of 1 + 5 × eased value. At an eased value of 0 it still draws a ring of bounds
        /// height with full tint.
        /// </summary>
        private void ___xx_xxxxx_xx_xx_xxx_(
          _x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x graphics,
          bool dimmed,
          float x,
          float y,
          RectangleF bounds,
          float width,
          _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ color,
          PointF offset,
          int zIndex)
        {
            float num = graphics.__x__x_xx_x_xxxx___xx_xx;
            graphics._xx_x___xx__xx_xxx__x_x = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x;
            // This assignment is replaced by the tinted colour before anything is drawn.
            graphics._x___x_x_x______x_______ = _xx___x__x_x____xx_x_xxx.___x__x_x_x_xxx__xx_x_x_;
            if (this is _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx)
                offset = new PointF(0.0f, 0.0f);
            PointF pt = new PointF(x + offset.X, y + offset.Y);
            float val = ____xxxx_xxx___xxxx__x__.__x_x______xxx_x__xx_x;
            float num1 = _x_x_xxx__xx__x_xxx_x___._xxx__x____x_____xx_xxx_._x_x__xxxx_x_________x_x(val);
            // Example: an eased value of 0.5 gives a size factor of 3.5 and a setting of 4.5.
            float num2 = 1f + 5f * num1;
            graphics.__x__x_xx_x_xxxx___xx_xx = 1f + 7f * num1;
            byte num3 = (byte) (___x_x_xx__xxx_xx__xx_ * (1f - num1));
            // Integer division on the byte, so 201 becomes 100; dimming halves the tint after
            // fading.
            if (dimmed)
                num3 /= (byte) 2;
            graphics._x___x_x_x______x_______ = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_((int) num3, _xx___x__x_x____xx_x_xxx.___x__x_x_x_xxx__xx_x_x_);
            graphics._xxxx_x__x_x_x____x_x_x(pt, bounds.Height * num2).__xx_x____x__xxxxxx__xx(zIndex);
            // Advanced with 3 after drawing, the slower of the two pulse rates.
            ____xxxx_xxx___xxxx__x__._x_xx___x__xxx_x___x____(3f);
            graphics.__x__x_xx_x_xxxx___xx_xx = num;
        }

        /// <summary>
        /// For either of the two owner types this returns the shared default. Otherwise it formats
        /// _x_x_xx_x____x__x only when that field is set and the counter _x_xx__x__x__x_xxx_x___x
        /// is nonzero, and falls back to the default in every other case.
        /// </summary>
        private string _x_xx______xx_x_xx__x_x => this._xx_x___xxx_x_xxxx____xx is _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xx_x_xxxx_xxxx______ || this._xx_x___xxx_x_xxxx____xx is _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__xx_x_x_x_x_xxxx__x_xx_ ? this._x_x__x__xxx_x______xx_x : (this._x_x_xx_x____x__x == null ? this._x_x__x__xxx_x______xx_x : (this._x_xx__x__x__x_xxx_x___x != 0 ? _x_x_xxx__xx__x_xxx_x___.____x__x__x___x_xx____xx.__x_xxx_x_x_x__xx_____x_(this._x_x_xx_x____x__x) : this._x_x__x__xxx_x______xx_x));

        /// <summary>
        /// Prefers the formatted _xx___x_x_xx_x__x_xx__ for the owner types, or when
        /// __x_xxxx__x____xxx_xx is null, or when the counter is zero, as long as
        /// _xx___x_x_xx_x__x_xx__ is set. The final default is reached only when both fields are
        /// null.
        /// </summary>
        private string _xxxxxx_xxxx_x_x___x__ => this._xx_x___xxx_x_xxxx____xx is _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xx_x_xxxx_xxxx______ || this._xx_x___xxx_x_xxxx____xx is _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__xx_x_x_x_x_xxxx__x_xx_ ? this.____xx_xxxxxxxx__xx_xx : (this.__x_xxxx__x____xxx_xx == null && this._xx___x_x_xx_x__x_xx__ != null ? this.____xx_xxxxxxxx__xx_xx : (this._x_xx__x__x__x_xxx_x___x == 0 && this._xx___x_x_xx_x__x_xx__ != null ? this.____xx_xxxxxxxx__xx_xx : (this.__x_xxxx__x____xxx_xx != null ? _x_x_xxx__xx__x_xxx_x___.____x__x__x___x_xx____xx.__x_xxx_x_x_x__xx_____x_(this.__x_xxxx__x____xxx_xx) : this._x_x__x__xxx_x______xx_x)));

        /// <summary>
        /// Falls back to the formatted _xxx_x__xxx__x_______ rather than the shared default, for
        /// the owner types, a null _____xxxx_x_xx__x__xxx__ or a zero counter.
        /// </summary>
        private string __x___xxxxxxxx__xxxx__x_ => this._xx_x___xxx_x_xxxx____xx is _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xx_x_xxxx_xxxx______ || this._xx_x___xxx_x_xxxx____xx is _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__xx_x_x_x_x_xxxx__x_xx_ ? this.__x_x_x____x_x__x_x____x : (this._____xxxx_x_xx__x__xxx__ == null ? this.__x_x_x____x_x__x_x____x : (this._x_xx__x__x__x_xxx_x___x == 0 ? this.__x_x_x____x_x__x_x____x : _x_x_xxx__xx__x_xxx_x___.____x__x__x___x_xx____xx.__x_xxx_x_x_x__xx_____x_(this._____xxxx_x_xx__x__xxx__)));

        /// <summary>
        /// Shared default text, used as the last fallback by the first two text properties.
        /// </summary>
        private string _x_x__x__xxx_x______xx_x => ___xxx_xx_x_x_xxx_xxxxxx._xxx___x_x___x__x_xxxx_x;

        /// <summary>
        /// Formatting of _xx___x_x_xx_x__x_xx__, used as the preferred fallback in the second text
        /// property.
        /// </summary>
        private string ____xx_xxxxxxxx__xx_xx => _x_x_xxx__xx__x_xxx_x___.____x__x__x___x_xx____xx.__x_xxx_x_x_x__xx_____x_(this._xx___x_x_xx_x__x_xx__);

        /// <summary>
        /// Formatting of _xxx_x__xxx__x_______, the only fallback used by the third text property.
        /// </summary>
        private string __x_x_x____x_x__x_x____x => _x_x_xxx__xx__x_xxx_x___.____x__x__x___x_xx____xx.__x_xxx_x_x_x__xx_____x_(this._xxx_x__xxx__x_______);
    }
}
