using System.Collections.Generic;
using System;
using CoreFx.System.Drawing;

namespace WelreLio._x__xx__xx_____x_x_xxxxx
{
    public class InteractionState
    {
        public _x__x_x___x_xx___x_x_x_x _____x_x_x_x_xx__xx_xxxx;
        public _x__xxxx_x_x___xxxxx_xx __xxx____xxx__x__x_xxxxx;
        public PointF _x_x__xx_xxxx_x____xxx;
        public PointF _xxx_x_xxxx___xxxxxxxxx_;
        public DateTime _xxx_xx_xxxx____xx_x___;
        public DateTime _x_xxx____xxx_xxx_;
        public object __xxxxx_x_x__xxx_xx__xx_;
        public object _xxxxx_xx_x__xx_xx__xxx;
        public object _x__xxx_x__x_xx_x_x____;
        public bool __x_____x__x__xxxxx;
        public bool _xxxxxxx___xxx_xxxxxx___;

        public InteractionState() : base()
        {
        }

        public override string ToString() => Decode("", "") + __xxx____xxx__x__x_xxxxx + Decode(",", "") + (__xxxxx_x_x__xxx_xx__xx_ is not null ? __xxxxx_x_x__xxx_xx__xx_.GetType().ToString() : Decode("$$43", "G\u001CÕ\u0011V³ËþÖ")) + Decode("\u008B", "") + (_xxxxx_xx_x__xx_xx__xxx is not null ? _xxxxx_xx_x__xx_xx__xxx.GetType().ToString() : Decode("", "ç\u0014\u0092ÎÅáhF")) + Decode("ùÍÊÎ", "~ÒÒµ\u001C\u0013") + __xxxxx_xxx___x__xxx_xxx + Decode("³°", "¢\u008FüZQì") + __x_____x__x__xxxxx + Decode("EA^Z", "=üÁi,çD\u009FA1\u0013") + _xxx_x_xxxx___xxxxxxxxx_.X + Decode("²", "ô»2»xÃØ") + _xxx_x_xxxx___xxxxxxxxx_.Y + Decode("081\u0005", "ý£|ñã_Ã\u0015") + _x_x__xx_xxxx_x____xxx.X + Decode("ç", "Ë¢\u0004YáO\u000F") + _x_x__xx_xxxx_x____xxx.Y + Decode("\u001B", "");

        public PointF _xxx_x____xxxx__x___x_x
        {
            get
            {
                return _xxx_x_xxxx___xxxxxxxxx_;
            }
        }

        public PointF _x__x____x_x__x____x__x
        {
            get
            {
                return new PointF(_xxx_x_xxxx___xxxxxxxxx_.X - _x_x__xx_xxxx_x____xxx.X, _xxx_x_xxxx___xxxxxxxxx_.Y - _x_x__xx_xxxx_x____xxx.Y);
            }
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        public double __xxxxx_xxx___x__xxx_xxx
        {
            get
            {
                return _x_xxx____xxx_xxx_.Subtract(_xxx_xx_xxxx____xx_x___).TotalMilliseconds;
            }
        }

        public InteractionState(InteractionState source)
        {
            if (source is null)
            {
                return;
            }
            _x_x__xx_xxxx_x____xxx = source._x_x__xx_xxxx_x____xxx;
            __xxxxx_x_x__xxx_xx__xx_ = source.__xxxxx_x_x__xxx_xx__xx_;
            _xxx_xx_xxxx____xx_x___ = source._xxx_xx_xxxx____xx_x___;
            __xxx____xxx__x__x_xxxxx = source.__xxx____xxx__x__x_xxxxx;
            _xxxxxxx___xxx_xxxxxx___ = source._xxxxxxx___xxx_xxxxxx___;
            _____x_x_x_x_xx__xx_xxxx = source._____x_x_x_x_xx__xx_xxxx;
        }

        public static InteractionState _x_x_x______xx__xx_x____(InteractionState source)
        {
            return new InteractionState(source)
            {
                _xxxxx_xx_x__xx_xx__xxx = source._xxxxx_xx_x__xx_xx__xxx,
                _x_xxx____xxx_xxx_ = source._x_xxx____xxx_xxx_,
                __x_____x__x__xxxxx = source.__x_____x__x__xxxxx,
                _xxx_x_xxxx___xxxxxxxxx_ = source._xxx_x_xxxx___xxxxxxxxx_,
                _x__xxx_x__x_xx_x_x____ = source._x__xxx_x__x_xx_x_x____
            };
        }

        public bool _x__x__xx___x_x___x_x_xx
        {
            get;
            set;
        }

        public System.Collections.Generic.Dictionary<string, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxxx_x_____x_xxx> _xxx_xxxxxxxxx___xxx__x
        {
            get;
            set;
        }
    }
}
