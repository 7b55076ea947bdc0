using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;

namespace WelreLio._x__x_xxxxx__xxx_xx
{
    public class PointerInteraction
    {
        public WelreLio.CanvasModel.PointerDevice       _xxx_xx___x_x__x___xxx__;
        public InteractionKind     __x___x__x_xxx_xx__x;
        public PointF                       __x_x_xxx_x_xxxx__xx__x;
        public PointF                       _x_x_x___x_xxx__x_xxxxxx;
        public DateTime                     _xxx____x_x_x_xx___xxxx_;
        public DateTime                     __x_x___x__x_x__xx______;
        public object                       ___x_xxxx_____x___x_xxxx;
        public object                       __x___x_x__x__xx_xxx__;
        public object                       _x_xxx_x_xxx_x_x_x_____;
        public bool                         _xxx__x_x_xx_x__x__xxx;
        public bool                         _x___xx__x_x_xx__x__xx__;


        public PointerInteraction()
        {
        }

        public override string ToString()
        {
            return _x__xx_x___xx___xxxxx__("\01 5M^", "y\u0018\u00954L") + __x___x__x_xxx_xx__x.ToString() +
                _x__xx_x___xx___xxxxx__("^", "£\u001CÆ÷.ÁÈ\u007Fù\u000CYk") +
                (___x_xxxx_____x___x_xxxx?.GetType().ToString() ?? _x__xx_x___xx___xxxxx__("ïýãú", "\u0097\u00AD*\u0012")) +
                _x__xx_x___xx___xxxxx__("\u00AD", "g)Ó\u001E,\u0003¿") +
                (__x___x_x__x__xx_xxx__?.GetType().ToString() ?? _x__xx_x___xx___xxxxx__("ääôó", "")) +
                _x__xx_x___xx___xxxxx__("¢¤½·", "") +
                _xxx____xx_____xxx_x__xx.ToString() +
                _x__xx_x___xx___xxxxx__("\u009E\u008B", "") +
                _xxx__x_x_xx_x__x__xxx.ToString() +
                _x__xx_x___xx___xxxxx__("£§¼¸", "\u0017A|®\u009CÛº@^Í\u009CoSMz") +
                this._x_x_x___x_xxx__x_xxxxxx.X.ToString() +
                _x__xx_x___xx___xxxxx__("«", "\u009Aî6Ç?Á!Wr\u008CyX*") +
                this._x_x_x___x_xxx__x_xxxxxx.Y.ToString() +
                _x__xx_x___xx___xxxxx__("ÌÜÕ\"", "©î)+C\nÆ") +
                __x_x_xxx_x_xxxx__xx__x.X.ToString() +
                _x__xx_x___xx___xxxxx__("F", "p¿_ÚÀ±\u0008") +
                __x_x_xxx_x_xxxx__xx__x.Y.ToString() +
                _x__xx_x___xx___xxxxx__("'", "2\u0083¶\u000EÞþä/");
        }

        public PointF ______x__x____x_x_x_x_x
        {
            get
            {
                return this._x_x_x___x_xxx__x_xxxxxx;
            }
        }

        public PointF _x_xxxx_xxx__x__x__xx_
        {
            get
            {
                return new PointF(this._x_x_x___x_xxx__x_xxxxxx.X - this.__x_x_xxx_x_xxxx__xx__x.X, this._x_x_x___x_xxx__x_xxxxxx.Y - this.__x_x_xxx_x_xxxx__xx__x.Y);
            }
        }

        public double _xxx____xx_____xxx_x__xx
        {
            get
            {
                return this.__x_x___x__x_x__xx______.Subtract(this._xxx____x_x_x_xx___xxxx_).TotalMilliseconds;
            }
        }

        public PointerInteraction(PointerInteraction ___x_xxxxx_x_x_x_x___)
        {
            if (___x_xxxxx_x_x_x_x___ == null)
            {
                return;
            }
            __x_x_xxx_x_xxxx__xx__x = ___x_xxxxx_x_x_x_x___.__x_x_xxx_x_xxxx__xx__x;
            ___x_xxxx_____x___x_xxxx = ___x_xxxxx_x_x_x_x___.___x_xxxx_____x___x_xxxx;
            _xxx____x_x_x_xx___xxxx_ = ___x_xxxxx_x_x_x_x___._xxx____x_x_x_xx___xxxx_;
            __x___x__x_xxx_xx__x = ___x_xxxxx_x_x_x_x___.__x___x__x_xxx_xx__x;
            _x___xx__x_x_xx__x__xx__ = ___x_xxxxx_x_x_x_x___._x___xx__x_x_xx__x__xx__;
            _xxx_xx___x_x__x___xxx__ = ___x_xxxxx_x_x_x_x___._xxx_xx___x_x__x___xxx__;
        }

        public static PointerInteraction _xx__xxxx__x_xx_x_x____x(PointerInteraction _xx_________xx__xxx__xxx)
        {
            return new PointerInteraction(_xx_________xx__xxx__xxx)
            {
                __x___x_x__x__xx_xxx__ = _xx_________xx__xxx__xxx.__x___x_x__x__xx_xxx__,
                __x_x___x__x_x__xx______ = _xx_________xx__xxx__xxx.__x_x___x__x_x__xx______,
                _xxx__x_x_xx_x__x__xxx = _xx_________xx__xxx__xxx._xxx__x_x_xx_x__x__xxx,
                _x_x_x___x_xxx__x_xxxxxx = _xx_________xx__xxx__xxx._x_x_x___x_xxx__x_xxxxxx,
                _x_xxx_x_xxx_x_x_x_____ = _xx_________xx__xxx__xxx._x_xxx_x_xxx_x_x_x_____
            };
        }

        public bool _x_x_xx_x_xx_xx_xx___x { get; set; }

        public Dictionary<string, WelreLio.Model.Items.ItemSnapshot> __x_x_x_x_xxx_xx__x___x_ { get; set; }

        private static string _x__xx_x___xx___xxxxx__(string _xx__x_xxx_____xxxx_x__x, string __xxx_x_xx___x_x____x_)
        {
            var _x_xxx_xx___xx_x____x = (char)(__xxx_x_xx___x_x____x_[0] + __xxx_x_xx___x_x____x_[1] + __xxx_x_xx___x_x____x_[2] + __xxx_x_xx___x_x____x_[3]);
            var __x__x_xxxxx_xx___x_x = _xx__x_xxx_____xxxx_x__x.ToCharArray();
            for (int i = 0; i < __x__x_xxxxx_xx___x_x.Length; i++)
            {
                __x__x_xxxxx_xx___x_x[i] = (char)(__x__x_xxxxx_xx___x_x[i] ^ (_x_xxx_xx___xx_x____x + (i * 7)) % 255);
            }
            return new string(__x__x_xxxxx_xx___x_x);
        }
    }
}
