using CoreFx.System.Drawing;

namespace WelreLio._x__x_xxxxx__xxx_xx._xxx___xx_x_xx__x_xx__
{
    public sealed class CircleShape : _xxxxxxx_x___x_xxxx_x_
    {

        public static int __xx__xx_x_xx__x_xxx_xx;

        private PointF _x_xxx__x__xxx_x_x__xx_x;
        private float ____x___xxx_____xxxxxx_x;
        private RectangleF ___xxx_xxxx_x_xxxx_xx___;

        public override void ____xxx_x__x_x__________()
        {
            _x____x__x_xxxx_x.____xxxxx_x_x___xx_.__x_x__xxx___x___xxx__xx(this);
        }

        public CircleShape()
        {
            CircleShape.__xx__xx_x_xx__x_xxx_xx++;
        }

        public override RectangleF ____x_x_xxx___x_xxx_x__x
        {
            get
            {
                return ___xxx_xxxx_x_xxxx_xx___;
            }
        }

        public void _x__x__x__xx__x___x_x__x(_xxxx__xxx_x____x__x__x        __x___x__xx_x_x_x_xxx_x,
                                        PointF        _xxx_x_x__xx__xx_xxx_x_x,
                                        float         __xxxxx_x_____x___x_x_)
        {
            this.__x_xx______xxx_x_xxx_x_();
            this.__x__xxx_x___xxx_xxx__x(_xxx_x_xx_xx__x_xxx__xx_("\u0019äæûóï\u008Aó", "\u00807\u0015\u00ADê"),
                _xxx_x_x__xx__xx_xxx_x_x.X);
            this.__x__xxx_x___xxx_xxx__x(nameof(_xxx_x_x__xx__xx_xxx_x_x.Y),
                _xxx_x_x__xx__xx_xxx_x_x.Y);
            this.__x__xxx_x___xxx_xxx__x(_xxx_x_xx_xx__x_xxx__xx_("ÒÆÊÜÉ°", "o-»Hî\u0006"),__xxxxx_x_____x___x_x_);
            this._x_xxx__x__xxx_x_x__xx_x = _xxx_x_x__xx__xx_xxx_x_x;
            this.____x___xxx_____xxxxxx_x = __xxxxx_x_____x___x_x_;
            this.___xxx_xxxx_x_xxxx_xx___ = new RectangleF(_xxx_x_x__xx__xx_xxx_x_x.X - __xxxxx_x_____x___x_x_, _xxx_x_x__xx__xx_xxx_x_x.Y - __xxxxx_x_____x___x_x_, __xxxxx_x_____x___x_x_ * 2f, __xxxxx_x_____x___x_x_ * 2f);
            this._x_xxx_xx_____xxxx__xx_x = __x___x__xx_x_x_x_xxx_x;
            this._x__xx_xxx_xx_x_____xx_ = __x___x__xx_x_x_x_xxx_x.__x__x_xx_x_xxxx___xx_xx;
            this._x_x_x__xxxx_x__x____x_x = __x___x__xx_x_x_x_xxx_x._x___x_x_x______x_______;
            this._x___xxxx__xxx___x_x_xxx = __x___x__xx_x_x_x_xxx_x._xx_x___xx__xx_xxx__x_x;
        }

        public sealed override void _xxx____xx__xx_xxx__x__x()
        {
            this._x_xxx_xx_____xxxx__xx_x._xxxx_xx__x__xx___x__x_.____x_xx__x_xxxxxx_____x(this._x___xxxx__xxx___x_x_xxx, this._x_x_x__xxxx_x__x____x_x, this._x__xx_xxx_xx_x_____xx_, this._x_xxx__x__xxx_x_x__xx_x, this.____x___xxx_____xxxxxx_x);
        }

        private static string _xxx_x_xx_xx__x_xxx__xx_(string __x_xx___xx_xx____xxxx, string ____x_xx_xx____xxxx____)
        {
            var _____xxx_xx____xxxx = (char)(____x_xx_xx____xxxx____[0] + ____x_xx_xx____xxxx____[1] + ____x_xx_xx____xxxx____[2] + ____x_xx_xx____xxxx____[3]);
            var ____x_xxxxx__x_x___x = __x_xx___xx_xx____xxxx.ToCharArray();
            for (int i = 0; i < ____x_xxxxx__x_x___x.Length; i++)
            {
                ____x_xxxxx__x_x___x[i] = (char)(____x_xxxxx__x_x___x[i] ^ (_____xxx_xx____xxxx + (i * 7)) % 255);
            }
            return new string(____x_xxxxx__x_x___x);
        }
    }
}
