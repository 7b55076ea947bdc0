/*
 * Sealed subclass that keeps an area and a duration and issues draw requests through a context
 * object. The setup method records the area's components and the two floats through the inherited
 * recorder. It then stores the target area and derives the area it reports from the trigger
 * distance, and it keeps the context along with three of its members. The overridden draw step
 * reads only those stored fields, so setup has to run first. The draw step returns without drawing
 * when both captured counters are zero or the area has an empty dimension. Otherwise it issues one
 * request, or two when the inherited flag is set.
 */
using System;
using WelreLio.___x_x____xxx_x_____xx__.__x_xx_____x_xx_xxx__x_x;

namespace WelreLio.___x_x____xxx_x_____xx__._x_____xx___x_xx_xxx__xx {
    public sealed class _____x_x___x_xx_x_x_x__ : _____x_x_xxx_____xx_x__ {
        /// <summary>
        /// 此类型的实例数量。
        /// </summary>
        public static int _xx_xx_x_xxxx_xxxxx_xx_x;

        /// <summary>
        /// Reported by the overridden property; it equals the target area when the trigger distance
        /// is zero and is otherwise the area returned by the helper for that distance.
        /// </summary>
        private CoreFx.System.Drawing._xx_xx__x_xxx_xx_____x_x monitorArea;

        private CoreFx.System.Drawing._xx_xx__x_xxx_xx_____x_x targetArea;

        private float duration;

        /// <summary>
        /// Passes this instance to a method on a static member, handing the object over rather than
        /// doing any work here.
        /// </summary>
        public override void _xxxxx_x_xxxxxx__xx_x_x_() {
            _x___xxx_x_x_xxxx_xx._xxxx_____xxx_x__x__x__x.__x____x_____xxxxxx_xxx_(this);
        }

        /// <summary>
        /// 初始化 <see cref="_____x_x___x_xx_x_x_x__"/> 类的新实例。
        /// </summary>
        public _____x_x___x_xx_x_x_x__() {
            _xx_xx_x_xxxx_xxxxx_xx_x++;
        }

        public override CoreFx.System.Drawing._xx_xx__x_xxx_xx_____x_x _xxxxx__xxxx_x_xxx___xxx {
            get {
                return this.monitorArea;
            }
        }

        /// <summary>
        /// Must run before the draw step, because that step uses only the context members, the
        /// areas and the duration stored here; the trigger distance defaults to 0, which keeps the
        /// reported area equal to the target area.
        /// </summary>
        public void _x___xxx_xx_x_____xx_x_(__x_xx_x_xx_xx_xx_x_x__ context, CoreFx.System.Drawing._xx_xx__x_xxx_xx_____x_x area,
            float duration, float triggerDistance = 0) {
            this._xx_xxxxx__x_____xx__x__();
            // Each value is recorded under a name that DecodeString builds from two string
            // literals, in the order of the four area components, then the duration, then the
            // trigger distance.
            this.___x_x__xxx__x__x_xxxxx(DecodeString("", "ÕPã·FÉµ"), area.____xx___xx_x_xxx___xx__);
            this.___x_x__xxx__x__x_xxxxx(DecodeString("", ""), area.__x__xxxxx__xx__xxx_x__);
            this.___x_x__xxx__x__x_xxxxx(DecodeString("ÄØ§¿³·\u0087\u008B\u008BÛ«mofq", "\u0085¡V9\u001D«¢¡ÃÞ"), area.___x__x_xxx__xx_x_xxx);
            this.___x_x__xxx__x__x_xxxxx(DecodeString("", "ØU(óaë)"), area._x__xxxx___x___xx_x___xx);
            this.___x_x__xxx__x__x_xxxxx(DecodeString("", "Ú >\u000B¦VQÑ"), duration);
            this.___x_x__xxx__x__x_xxxxx(DecodeString("37\u0007\u000B\u000B", "\"áV÷|Îg3àlà\u0007\u0084Ä6"), triggerDistance);
            this.targetArea = area;
            this.duration = duration;
            this._x_xx_x_____x__xxxx___xx = triggerDistance;
            // The test is an exact comparison with zero, so any other value, including a negative
            // one, sends the area through the helper.
            if (this._x_xx_x_____x__xxxx___xx == 0) {
                this.monitorArea = area;
            }
            else {
                this.monitorArea = __xx___xx__xxxxxxx___._x__x_x_xx___xxxx_xxx_xx(area, this._x_xx_x_____x__xxxx___xx);
            }

            // The context and three of its members are kept on the instance so that the draw step
            // can reach them without arguments.
            this._xxx__x________xx____x_x = context;
            this._xx___x_x__x___x_xxxx_x_ = context._xx_x__xxx__xxxx_xxxx___;
            this.__xx_x_x_x_x__xx__xx_x_ = context._xx_xx_____x___xxx___x_x;
            this.__xxxx__x_x_x_xx___x_xx = context._xxx_x_xxx_xx___x___xx_;
        }

        public sealed override void ___x_x___x___xxxx____() {
            // The draw step returns early only when the counter read from both captured members is
            // zero; if either one is nonzero, it goes on.
            if (__xx_x_x_x_x__xx__xx_x_._____xxx____xxxx_x___x_x == 0) {
                if (this._xx___x_x__x___x_xxxx_x_._____xxx____xxxx_x___x_x == 0) {
                    return;
                }
            }

            // A zero or negative value in either of the area's last two components skips drawing
            // entirely, even when the counters are nonzero.
            if (this.targetArea.___x__x_xxx__xx_x_xxx <= 0f
                || this.targetArea._x__xxxx___x___xx_x___xx <= 0f) {
                return;
            }

            // When the flag is set, the same request as in the else branch goes first, and a
            // second request follows with other captured members.
            if (this._xxx__x_x__xx_xx_xx_xx__) {
                this._xxx__x________xx____x_x._xx___xxxxx___xxxxx___xx.__x_x____xx_xxxxxxx___xx(
                    this._xx___x_x__x___x_xxxx_x_,
                    this.__xx_x_x_x_x__xx__xx_x_,
                    this.__xxxx__x_x_x_xx___x_xx,
                    this.targetArea,
                    this._x_xx_x_____x__xxxx___xx,
                    this.duration,
                    _____x______xxx_x___x___._xx_x_x___xxxxxx_xxx__xx,
                    0f);

                this._xxx__x________xx____x_x._xx___xxxxx___xxxxx___xx.__x_x____xx_xxxxxxx___xx(
                    _x___x__xx_x__x__xx_x__._xx_xx__xxxxx__xx_x_,
                    this.__x__xxxxxxxx_xxx_xxx_x_,
                    this.__xxxx__x_x_x_xx___x_xx,
                    this.targetArea,
                    this._x_xx_x_____x__xxxx___xx,
                    this.duration,
                    this._x__x__x__xx__x_x__xxx_ == 0 ? _____x______xxx_x___x___.WheelUp : _____x______xxx_x___x___.WheelDown,
                    Math.Sign(this._x__x__x__xx__x_x__xxx_) * this._xxx__x________xx____x_x._x_x_x_x_xxx__x__x____x());
            }
            else {
                this._xxx__x________xx____x_x._xx___xxxxx___xxxxx___xx.__x_x____xx_xxxxxxx___xx(
                    this._xx___x_x__x___x_xxxx_x_,
                    this.__xx_x_x_x_x__xx__xx_x_,
                    this.__xxxx__x_x_x_xx___x_xx,
                    this.targetArea,
                    this._x_xx_x_____x__xxxx___xx,
                    this.duration,
                    _____x______xxx_x___x___._xx_x_x___xxxxxx_xxx__xx,
                    0f);
            }
        }

        /// <summary>
        /// Reads only the first four key characters and sums them into one char, which wraps at 16
        /// bits. Each data character is then XORed with (sum + 7 * index) % 255, because % binds
        /// tighter than ^. For example, a sum of 300 at index 2 gives (300 + 14) % 255 = 59.
        /// Applying the routine twice with the same key returns the input, and empty data gives an
        /// empty string.
        /// </summary>
        private static string DecodeString(string data, string key) {
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = data.ToCharArray();
            for (int t = 0; t < s.Length; t++) {
                s[t] = (char)(s[t] ^ (e + t * 7) % 255);
            }
            return new string(s);
        }
    }
}
