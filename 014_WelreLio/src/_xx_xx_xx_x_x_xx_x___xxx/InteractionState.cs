using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio._xx_xx_xx_x_x_xx_x___xxx._x_x__xx_xxx_x_xx___xx_;
using WelreLio._xx_xx_xx_x_x_xx_x___xxx._xxxxxxxxx_x_x_xx_x_xx;

namespace WelreLio._xx_xx_xx_x_x_xx_x___xxx
{
    public class InteractionState
    {

        public InteractionState()
        {
        }

        public override string ToString() => Decode("ÓÜßØ\u009E\u008B", "ãÑ5\u009D²jn\u00ADÑ ") + __x_x_xxxxx_____x_x__x_x.ToString() +
                                             Decode("\u008B", "\u0010Ã¹\u001E>\t®}n[ø\u000EË¨=") + (____x_x__xxx___x_xx__xx_ != null ? ____x_x__xxx___x_xx__xx_.GetType().ToString() : Decode("eguL", "")) +
                                             Decode("X", "Ç\u0097PÇb0u") + (_xx___xxx___xx__xx__xxx_ != null ? _xx___xxx___xx__xx__xxx_.GetType().ToString() : Decode("CAW.", "")) + Decode("", "") +
                                             ____x__xxx_xxx__x_xxx_xx.ToString() + Decode("XI", "jTq2ZÔ¿") + ____xx__x__xxx_xx_xxxx_.ToString() + Decode("\u0006\0\u0019\u001B", "#ÒËd\u0090+") +
                                             ___x___x___x_xx_x___x__.X.ToString() + Decode("ý", "") + ___x___x___x_xx_x___x__.Y.ToString() + Decode("îúóÃ", "`ë¡àÃ\u000CÙ>ÇÚ") +
                                             __xx___x___x__x__xx_xx__.X.ToString() + Decode("\u00A0", "") + __xx___x___x__x__xx_xx__.Y.ToString() + Decode("Í", "i;o|\u007F\u001A\roÑ");
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public static InteractionState _xx_______xx_xxx_x__xx(InteractionState source) => new InteractionState(source)
            { _xx___xxx___xx__xx__xxx_ = source._xx___xxx___xx__xx__xxx_, _x___x__xxxx_x_xx___xx_ = source._x___x__xxxx_x_xx___xx_, ____xx__x__xxx_xx_xxxx_ = source.____xx__x__xxx_xx_xxxx_, ___x___x___x_xx_x___x__ = source.___x___x___x_xx_x___x__, _xx_x__xxxx_x_x______x_x = source._xx_x__xxxx_x_x______x_x };

        public InteractionState(InteractionState other)
        {
            if (other == null)
            {
                return;
            }

            __xx___x___x__x__xx_xx__ = other.__xx___x___x__x__xx_xx__;
            ____x_x__xxx___x_xx__xx_ = other.____x_x__xxx___x_xx__xx_;
            _xxxxxx_xx_x__x__x_x_xx = other._xxxxxx_xx_x__x__x_x_xx;
            __x_x_xxxxx_____x_x__x_x = other.__x_x_xxxxx_____x_x__x_x;
            _xx_x_xxx___xxxxxx____x_ = other._xx_x_xxx___xxxxxx____x_;
            _xx_xx__x_x___xx__x__x_ = other._xx_xx__x_x___xx__x__x_;
        }

        public WelreLio.CanvasModel.PointerDevice _xx_xx__x_x___xx__x__x_;

        public WelreLio.CanvasModel.PointerButton __x_x_xxxxx_____x_x__x_x;
        public CoreFx.System.Drawing.PointF __xx___x___x__x__xx_xx__;
        public CoreFx.System.Drawing.PointF ___x___x___x_xx_x___x__;

        public CoreFx.System.Drawing.PointF _xx_x_x_xx______x_x_xxx_ => ___x___x___x_xx_x___x__;

        public CoreFx.System.Drawing.PointF __x___xx__x___xx__x___xx => new(___x___x___x_xx_x___x__.X - __xx___x___x__x__xx_xx__.X, ___x___x___x_xx_x___x__.Y - __xx___x___x__x__xx_xx__.Y);

        public double ____x__xxx_xxx__x_xxx_xx => _x___x__xxxx_x_xx___xx_.Subtract(_xxxxxx_xx_x__x__x_x_xx).TotalMilliseconds;
        public System.DateTime _xxxxxx_xx_x__x__x_x_xx;
        public System.DateTime _x___x__xxxx_x_xx___xx_;
        public object ____x_x__xxx___x_xx__xx_;
        public object _xx___xxx___xx__xx__xxx_;
        public object _xx_x__xxxx_x_x______x_x;
        public bool ____xx__x__xxx_xx_xxxx_;
        public bool _x_xx_x_xx___xx____xxx_ { get; set; }
        public System.Collections.Generic.Dictionary<string, _xxxx_x___xxxxxxx_xxx_xx> ___x__xx_x__x_______x_xx { get; set; }
        public bool _xx_x_xxx___xxxxxx____x_;
    }
}
