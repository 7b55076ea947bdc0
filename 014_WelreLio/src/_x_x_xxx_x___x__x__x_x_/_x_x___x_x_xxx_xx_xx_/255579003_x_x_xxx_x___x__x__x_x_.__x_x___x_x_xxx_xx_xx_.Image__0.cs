/*
 * Draws a text string at a point with a font name, a font size and a rotation. The setup call
 * checks the numbers, stores the text state, measures the text through the context to form the
 * bounds and captures the context's handles. The draw call then sends the stored values to the
 * context's text drawing. Each constructed instance increments a shared static counter.
 */
using WelreLio;
using WelreLio._x_x_xxx_x___x__x__x_x_;
using WelreLio._x_x_xxx_x___x__x__x_x_.___xx___xxx__x__x_x_xx_;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x_xx___x___xxx__xxx_;
using CoreFx.System.Drawing;

namespace WelreLio._x_x_xxx_x___x__x__x_x_._x_x___x_x_xxx_xx_xx_
{
    public sealed class _xx___xxx________xx__xxx : __xxxx___x_x__x_x_x_xxx
    {
        public static int _____xxxx__xx__x_x_xxx_;

        private RectangleF _bounds;
        private PointF _location;
        private string _fontName;
        private float _fontSize;
        private string _text;

        public override void __x_xxxxxxx____x_x___xxx()
        {
            _x__x_x_xx__x__x_x____x.____x_xx_x__xx_x__xxxx__.____xxxx_x_x_x_x_x_x_(this);
        }

        public _xx___xxx________xx__xxx()
        {
            _____xxxx__xx__x_x_xxx_++;
        }

        public sealed override RectangleF ____x_xxxx___x___xx__xx_
        {
            get
            {
                return _bounds;
            }
        }

        /// <summary>
        /// The font name and the text are stored without checks, and only the numeric arguments go
        /// through the inherited check.
        /// </summary>
        public void __x__x_xx_x____x__x_x_xx(_x__xx__x__xx_x_x___xx_x context, PointF location, string fontName, float fontSize, string text, float rotation)
        {
            ___xxxxx_xx_xx_xx___xx_x();

            __x______x_xx___x_xx_x_(Decode("", "W$+«S\rÈÊZw\u0097Ë0s"), location.X);
            __x______x_xx___x_xx_x_(Decode("", "÷¸\u008D¢\"n\u0083"), location.Y);
            __x______x_xx___x_xx_x_(Decode("íý÷ÔôÇÏÙ", "£>K^ÕS¥\u008D°\u0085Îe¯e"), fontSize);
            __x______x_xx___x_xx_x_(Decode("h~pr@", ""), rotation);

            _location = location;
            _fontName = fontName;
            _fontSize = fontSize;
            _text = text;

            var textSize = context.__xx_x____xx_x__x__xxxx.__xx__x_xxx__xxx____xx(text, fontName, fontSize);

            // The bounds start at the location with the measured text size. A nonzero rotation
            // replaces them with bounds that the helper derives from that rectangle and the angle.
            _bounds = new RectangleF(location, textSize);
            if (rotation != 0f)
            {
                _bounds = _xxx_x_x_x__x___x__xx__.__xxxx_x__xxxxxxxxx__(_bounds, rotation);
            }

            _x_x_xxxx_xxx_xx____x = rotation;

            ___xxxxx_xxx__x_x__xxxx = context;
            _____xx___xx_x_x__xx__ = context.___x_xxxx_xx_x_xxxx_xx_;
            __x___xxxx_xxxx_x___x_xx = context.___x_xx_xx___x_x_xx__xx_;
            _x_xxxx__x_xxxxxx_xx_x = context.______xx___x_x_x_____xx_;
        }

        public override void __x_x_xxx___x___x____x_x()
        {
            // Drawing is skipped for a zero or negative font size and for null or empty text, so
            // those settings leave the text invisible without raising an error.
            if (_fontSize <= 0f ||
                _text == null ||
                _text == "")
            {
                return;
            }

            ___xxxxx_xxx__x_x__xxxx.__xx_x____xx_x__x__xxxx._x_x_xx____xx___x__x_x_(
                _____xx___xx_x_x__xx__,
                _text,
                _fontName,
                _fontSize,
                _location,
                _x_x_xxxx_xxx_xx____x
            );
        }

        /// <summary>
        /// The same four-character-key XOR routine as in the other files.
        /// </summary>
        static string Decode(string encoded, string key)
        {
            char keySum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (keySum + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
