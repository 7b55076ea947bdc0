/*
 * Sealed subclass that places a styled text at a position and issues a text draw request through a
 * context. Setup records the position components and two floats, stores the text settings, and
 * asks the context for the text's size. It builds the reported area from the position and that
 * size, and widens the area when the trigger distance is nonzero. The draw step uses only what
 * setup stored.
 */
using WelreLio.___x_x____xxx_x_____xx__.__x_xx_____x_xx_xxx__x_x;

namespace WelreLio.___x_x____xxx_x_____xx__._x_____xx___x_xx_xxx__xx {
    public sealed class _x_xxxx___x_x_xx_xxxxxxx : _____x_x_xxx_____xx_x__ {
        /// <summary>
        /// 此类型的实例数量。
        /// </summary>
        public static int __xx______xx_xxx_xxxx__x;

        /// <summary>
        /// Reported by the overridden property; it is built in setup from the position and the
        /// measured size, then widened by the helper when the trigger distance is nonzero.
        /// </summary>
        private CoreFx.System.Drawing._xx_xx__x_xxx_xx_____x_x textArea;

        private CoreFx.System.Drawing.__x_x_x__xx__xxxxx_xx_xx position;

        private string text;

        private float duration;

        private string textStyle;
        
        public override void _xxxxx_x_xxxxxx__xx_x_x_() {
            _x___xxx_x_x_xxxx_xx._x_xx_xxxx_________x___x.__x____x_____xxxxxx_xxx_(this);
        }

        /// <summary>
        /// 初始化 <see cref="_x_xxxx___x_x_xx_xxxxxxx"/> 类的新实例。
        /// </summary>
        public _x_xxxx___x_x_xx_xxxxxxx() {
            // Counts constructor calls; nothing here decrements it.
            __xx______xx_xxx_xxxx__x++;
        }

        public sealed override CoreFx.System.Drawing._xx_xx__x_xxx_xx_____x_x _xxxxx__xxxx_x_xxx___xxx {
            get {
                return this.textArea;
            }
        }

        public void __x__xxxx_xx___x_xxx_x_x(__x_xx_x_xx_xx_xx_x_x__ context, CoreFx.System.Drawing.__x_x_x__xx__xxxxx_xx_xx position,
            string text, float duration, string textStyle, float triggerDistance) {
            // The recorded names are built by DecodeString from literals; the order is the two
            // position components, then the duration, then the trigger distance.
            this._xx_xxxxx__x_____xx__x__();
            this.___x_x__xxx__x__x_xxxxx(DecodeString("", "BQkh"), position._x_x_xxxxx_____x_xxxx___);
            this.___x_x__xxx__x__x_xxxxx(DecodeString("", "\u0019\u001BRÐ\u008D"), position.___x_x_xx___xx__x_xxx_);
            this.___x_x__xxx__x__x_xxxxx(DecodeString("vxpQ\u007FZ@$", "ÕlH\u00855|´H9»\u0094"), duration);
            this.___x_x__xxx__x__x_xxxxx(DecodeString("", "ê´çL\\o\u0084Aì"), triggerDistance);

            this.position = position;
            this.text = text;
            this.duration = duration;
            this.textStyle = textStyle;

            // The size depends on the style, the text and the duration together, so all three have
            // to be in their final form before setup is called.
            CoreFx.System.Drawing._xx_x_x___x_x_xx_xxx_x_x e = context._xx___xxxxx___xxxxx___xx._xx___x_x_x_x___x_x_xxx_(textStyle, text, duration);
            this.textArea = new CoreFx.System.Drawing._xx_xx__x_xxx_xx_____x_x(position, e);
            // Zero keeps the exact text area; any other value, negative included, goes to the
            // helper.
            if (triggerDistance != 0f) {
                this.textArea = __xx___xx__xxxxxxx___._x__x_x_xx___xxxx_xxx_xx(this.textArea, triggerDistance);
            }

            this._x_xx_x_____x__xxxx___xx = triggerDistance;
            this._xxx__x________xx____x_x = context;
            this._xx___x_x__x___x_xxxx_x_ = context._xx_x__xxx__xxxx_xxxx___;
            this.__xx_x_x_x_x__xx__xx_x_ = context._xx_xx_____x___xxx___x_x;
            this.__xxxx__x_x_x_xx___x_xx = context._xxx_x_xxx_xx___x___xx_;
        }

        public override void ___x_x___x___xxxx____() {
            // A null or empty style, or a duration of zero or less, suppresses drawing; the text
            // itself is not checked.
            if (this.duration <= 0f || this.textStyle == null || this.textStyle == "") {
                return;
            }

            this._xxx__x________xx____x_x._xx___xxxxx___xxxxx___xx._xxx_x_x_x___x___xx_____(
                this._xx___x_x__x___x_xxxx_x_,
                this.textStyle,
                this.text,
                this.duration,
                this.position,
                this._x_xx_x_____x__xxxx___xx
                );
        }

        /// <summary>
        /// Same XOR routine as in the area class, kept as a private copy here: only the first four
        /// key characters form the base, and each character's mask is (base + 7 * index) % 255.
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
