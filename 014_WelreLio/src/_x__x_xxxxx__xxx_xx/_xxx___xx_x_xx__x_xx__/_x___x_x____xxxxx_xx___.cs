/*
 * Holds a rectangle together with a value and a flag, and forwards them to a drawing call on an
 * owner object. The setup method must run first, because it is the only place in this class that
 * assigns the owner and the other members that the drawing method reads. The bounds property
 * simply returns the stored rectangle. Every constructor call increments a static counter.
 */
using CoreFx.System.Drawing;
using System;

namespace WelreLio._x__x_xxxxx__xxx_xx._xxx___xx_x_xx__x_xx__
{
    public class _x___x_x____xxxxx_xx___ : _xxxxxxx_x___x_xxxx_x_
    {
        private __xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x __xxx_xxx__xx______xx__;
        /// <summary>
        /// Passed unchanged as the last argument of the drawing call.
        /// </summary>
        private bool ____x__x__x__x_xx_xx;

        public RectangleF _xx_x_x_x_xxx_x_xxxxxxxx { get; set; }

        /// <summary>
        /// Incremented once per constructed instance. Nothing in this class decrements or resets
        /// it.
        /// </summary>
        public static int _xx_x__xx__x__x_xx_xx_x_;
        public override RectangleF ____x_x_xxx___x_xxx_x__x
        {
            get
            {
                return this._xx_x_x_x_xxx_x_xxxxxxxx;
            }
        }

        /// <summary>
        /// Passes this instance to a static member, so it does not touch the instance's own state.
        /// </summary>
        public override void ____xxx_x__x_x__________()
        {
            _x____x__x_xxxx_x.__x____xx_xxx_xxx_x___x.__x_x__xxx___x___xxx__xx(this);
        }

        public _x___x_x____xxxxx_xx___()
        {
            _x___x_x____xxxxx_xx___._xx_x__xx__x__x_xx_xx_x_++;
        }

        /// <summary>
        /// Copies three members from the first argument, then stores the rectangle, the value and
        /// the flag given by the caller.
        /// </summary>
        public void _x_xxxx_xx_____x_x_x____(_xxxx__xxx_x____x__x__x        __x___x__xx_x_x_x_xxx_x,
                                        __xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x _xxx_x__x_x_xx__x_x__xxx,
                                        RectangleF    __xxxxxx_xxxx____x_x___x,
                                        bool          _x_x___xxxx__xx__xxx_x_x)
        {
            // One specific value of the second parameter is rejected with an ArgumentException
            // before any member is assigned, so the object stays unchanged when that happens.
            if (_xxx_x__x_x_xx__x_x__xxx.Equals(__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x.____xxxxx_x__x_x__xx_x_))
            {
                throw new System.ArgumentException(__xxx_x_x__x_xxxxx__x_x(nameof(_x___xxxx__xxx___x_x_xxx), "è;ÒWÃ<×¥"));
            }
            // Each of X, Y, Width and Height goes through the inherited check method, along with a
            // label, before it is stored.
            this.__x__xxx_x___xxx_xxx__x(__xxx_x_x__x_xxxxx__x_x("ÔÈ×Ï£§·»»Ë´", nameof(__xxxxxx_xxxx____x_x___x.X)),__xxxxxx_xxxx____x_x___x.X);
            this.__x__xxx_x___xxx_xxx__x(__xxx_x_x__x_xxxxx__x_x("\0\u001CãóïûûÏÏ\u009Fá", "r0ëã\u0093m÷\u0095"), __xxxxxx_xxxx____x_x___x.Y);
            this.__x__xxx_x___xxx_xxx__x(__xxx_x_x__x_xxxxx__x_x("ÅÛ¦¸²´\u0086\u0084\u008AØªlhgr", "\u0092¶Ê£\\"), __xxxxxx_xxxx____x_x___x.Width);
            this.__x__xxx_x___xxx_xxx__x(__xxx_x_x__x_xxxxx__x_x(nameof(__xxxxxx_xxxx____x_x___x.Height), "¾»\",G\u009B"), __xxxxxx_xxxx____x_x___x.Height);
            this._x_xxx_xx_____xxxx__xx_x = __x___x__xx_x_x_x_xxx_x;
            this._xx_x_x_x_xxx_x_xxxxxxxx = __xxxxxx_xxxx____x_x___x;
            this._x_x_x__xxxx_x__x____x_x = __x___x__xx_x_x_x_xxx_x._x___x_x_x______x_______;
            this._x___xxxx__xxx___x_x_xxx = __x___x__xx_x_x_x_xxx_x._xx_x___xx__xx_xxx__x_x;
            this._x__xx_xxx_xx_x_____xx_ = __x___x__xx_x_x_x_xxx_x.__x__x_xx_x_xxxx___xx_xx;
            this.__xxx_xxx__xx______xx__ = _xxx_x__x_x_xx__x_x__xxx;
            this.____x__x__x__x_xx_xx = _x_x___xxxx__xx__xxx_x_x;
        }

        /// <summary>
        /// Dividing by 255f scales the member's value to a fraction. For example, 255 gives 1.0 and
        /// 51 gives 0.2.
        /// </summary>
        public override void _xxx____xx__xx_xxx__x__x()
        {
            this._x_xxx_xx_____xxxx__xx_x._xxxx_xx__x__xx___x__x_._____xx____xx_xxx____x(this.__xxx_xxx__xx______xx__, this._xx_x_x_x_xxx_x_xxxxxxxx, this._x___xxxx__xxx___x_x_xxx.____x__x_x___x__x______ / 255f, this.____x__x__x__x_xx_xx);
        }

        /// <summary>
        /// Uses the same key scheme as the other helpers: the sum of the first four characters of
        /// the second argument, plus 7 per index, modulo 255, XORed into each character.
        /// </summary>
        private static string __xxx_x_x__x_xxxxx__x_x(string _______x_xxxx__x_xx_x__x, string ____xx___xx__x_xxx__xx__)
        {
            var ____x_xxx_xx___x_x_x = (char)(____xx___xx__x_xxx__xx__[0] + ____xx___xx__x_xxx__xx__[1] + ____xx___xx__x_xxx__xx__[2] + ____xx___xx__x_xxx__xx__[3]);
            var _xxx___x___x___xx__ = _______x_xxxx__x_xx_x__x.ToCharArray();
            for (int i = 0; i < _xxx___x___x___xx__.Length; i++)
            {
                _xxx___x___x___xx__[i] = (char)(_xxx___x___x___xx__[i] ^ (____x_xxx_xx___x_x_x + (i * 7)) % 255);
            }
            return new string(_xxx___x___x___xx__);
        }
    }
}
