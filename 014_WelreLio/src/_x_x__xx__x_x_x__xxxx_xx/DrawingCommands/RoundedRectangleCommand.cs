/*
 * Records a rounded rectangle, its corner radius and a rotation angle, then draws it through the
 * context's renderer. Initialize must run before the draw override: it resets inherited state,
 * passes each argument with a label to an inherited method, stores the values, works out the
 * bounds and copies three values out of the context. The draw override uses only that stored state
 * and, depending on an inherited flag, makes one renderer call or two.
 */
using System;
namespace WelreLio._x_x__xx__x_x_x__xxxx_xx.DrawingCommands
{
    public sealed class RoundedRectangleCommand : _xx__________xx_______x_
    {
        /// <summary>
        /// Counts constructions across every instance; nothing shown here decrements it.
        /// </summary>
        public static int InstanceCount;
        public override void ______xx_x___xx__x_____x()
            => _x_______x_xx________._xxxxx_x_xx_xxxx_x__xxxx.__xxxxxx_______x____x__(this);
        public RoundedRectangleCommand()
        {
            ++InstanceCount;
        }
        private CoreFx.System.Drawing._x_xx_x_xx_xxx___x___xx_ _bounds;
        public override CoreFx.System.Drawing._x_xx_x_xx_xxx___x___xx_ _x_xxx_xxx___xxxx___x_xx
        {
            get
            {
                return _bounds;
            }
        }
        private CoreFx.System.Drawing._x_xx_x_xx_xxx___x___xx_ _rectangle;
        private float _radius;
        public void Initialize
                (
        __x__x_x__x_x____xxx_x context,
        CoreFx.System.Drawing._x_xx_x_xx_xxx___x___xx_ rectangle,
        float radius,
        float angle = 0f
                )
        {
            _xxxxx___x__xxxxx_x____x();
            _x__x_x__x___xx_xx__x(DecodeString("smlb|JL^\\n\u001F", "k\rb&#"), rectangle._xx______xx___xxxxx_xx_);
            _x__x_x__x___xx_xx__x(DecodeString("áÿÂÜÎØÚ¨®ü\u0080", "3eÖ$\u009E"), rectangle._x_x_xx___x_x____x_____);
            _x__x_x__x___xx_xx__x(DecodeString("", ""), rectangle.__x_x_x__xx________);
            _x__x_x__x___xx_xx__x(DecodeString("", ""), rectangle.___x_x_x_xx_xx_x__x___x);
            _x__x_x__x___xx_xx__x(DecodeString("", "Î&|Ü\u0006"), radius);
            _x__x_x__x___xx_xx__x(DecodeString("M]]--", "Á×¸Ùo\u0094"), angle);
            _rectangle = rectangle;
            _radius = radius;
            ___xx_xx____xxxxx_xxxx_ = angle;
            // An angle of exactly 0f keeps the rectangle as its own bounds, while any other angle,
            // however small, sends the rectangle and angle through the static helper.
            if(___xx_xx____xxxxx_xxxx_ == 0f)
                _bounds = rectangle;
            else
                _bounds = _x_xx__xxx___xxxx_x__xx_._xxxx___xxx__xx_x__x__x(rectangle, ___xx_xx____xxxxx_xxxx_);

            // The context and three of its values are kept here because the draw override takes no
            // arguments and works only from these fields.
            _xx_x_x_______x____x_x_ = context;
            ____xx__x_x_xx__x_x__x__ = context.___x___x_x_x__xx__xxxx_;
            _____x__xxxxxxx_x_xxx_ = context._xxx_x__xx_x__x_xx_xx___;
            _xxx___xx_x__xxxxxxx___x = context._x_____x_xx__x_xxxxxxx_x;
        }
        public sealed override void _x___xxx__x___x_xxx__x_x()
        {
            // Returns only when both captured values report zero on this property; if either one
            // is nonzero, drawing goes on.
            if(_____x__xxxxxxx_x_xxx_._xxxxxxx_xx_x_xxxxx__ == 0)
                if(____xx__x_x_xx__x_x__x__._xxxxxxx_xx_x_xxxxx__ == 0)
                    return;
            // Draws nothing when either of the two checked rectangle components is zero or
            // negative.
            if(_rectangle.__x_x_x__xx________ <= 0f || _rectangle.___x_x_x_xx_xx_x__x___x <= 0f)
                return;
            // With the flag set, the shape is drawn in two passes: the first uses the first
            // captured value and a fixed 0f, and the second uses the second captured value.
            if(___x__x___xxx_x_xxxx__x)
            {
                _xx_x_x_______x____x_x_.__x_x_xx_x_xx__x__x__x_x.___xxx_x______x_xxx_xxxx
                    (
                    ____xx__x_x_xx__x_x__x__,
                    ___x__xx_xxxx___x_xx___.___x_x_x_x_x____xxxx_x,
                    _xxx___xx_x__xxxxxxx___x,
                    _rectangle,
                    ___xx_xx____xxxxx_xxxx_,
                    _radius,
                    __x_x_xx_xx_xxxx__x_xx_x.___x_x____xx_xx_xxx_x_xx,
                    0f
                    );

                // The mode argument is 2 when __xxx__xxxxx_x_x___xx_xx is 0 and 1 otherwise, and
                // the last argument is that field's sign times the context method's result; -3
                // gives mode 1 and the negated result, while 0 gives mode 2 and 0.
                _xx_x_x_______x____x_x_.__x_x_xx_x_xx__x__x__x_x.___xxx_x______x_xxx_xxxx
                    (
                    ___x__xx_xxxx___x_xx___._x_x___x_x_xxx_xx_xx____,
                    _____x__xxxxxxx_x_xxx_,
                    _xxx___xx_x__xxxxxxx___x,
                    _rectangle,
                    ___xx_xx____xxxxx_xxxx_,
                    _radius,
                    (__x_x_xx_xx_xxxx__x_xx_x)(__xxx__xxxxx_x_x___xx_xx
                    == 0 ? 2 : 1),
                    Math.Sign(__xxx__xxxxx_x_x___xx_xx) * _xx_x_x_______x____x_x_.____xx___xxx_xxxx__x__x_()
                    );
            }
            else
            {
                // Without the flag, a single call passes both captured values with a fixed 0f.
                _xx_x_x_______x____x_x_.__x_x_xx_x_xx__x__x__x_x.___xxx_x______x_xxx_xxxx
                    (
                    ____xx__x_x_xx__x_x__x__,
                    _____x__xxxxxxx_x_xxx_,
                    _xxx___xx_x__xxxxxxx___x,
                    _rectangle,
                    ___xx_xx____xxxxx_xxxx_,
                    _radius,
                    __x_x_xx_xx_xxxx__x_xx_x.___x_x____xx_xx_xxx_x_xx,
                    0f
                    );
            }
        }
        /// <summary>
        /// The key is the sum of the seed's first four chars, and the char at index i is XORed with
        /// (key + i*7) % 255 because % binds tighter than ^; with key 100, index 2 uses 114.
        /// </summary>
        static string DecodeString(string text,string seed){char key=(char)(seed[0]+seed[1]+seed[2]+seed[3]);char[] chars=text.ToCharArray();for(int i=0;i<chars.Length;i++){chars[i]=(char)(chars[i]^(key+i*7)%255);}return new string(chars);
        }
    }
}
