/*
 * Draws a line of text into a fixed 256 by 256 area, with or without a drop shadow, on top of the
 * base class that receives the context. The layout override chooses the font size and positions
 * from the shadow state, and the drawing override uses those fields afterwards, so layout has to
 * run before drawing. When the shadow color's tested member is zero, a large fixed decoded string
 * is drawn instead of the supplied text.
 */
using System;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    public class __xxxx_xx_______xxx_xx_x : WelreLio._xxx__x_x_xxxx_x__xxx._x__xxx_____x_x_x_x_x__
    {
        string _fontName;
        string _text;
        WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___ _textColor;
        WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___ _shadowColor;
        CoreFx.System.Drawing.PointF _shadowPosition;
        CoreFx.System.Drawing.SizeF _size;

        /// <summary>
        /// A zero value in this member of the shadow color switches off the shadow and also changes
        /// which text is displayed.
        /// </summary>
        bool _hasNoShadow { get { return _shadowColor._xx_xx_xx_xx_x_x_x_xx__ == 0; } }
        /// <summary>
        /// The supplied text is shown only when a shadow is present; otherwise the fixed decoded
        /// string is returned on every read.
        /// </summary>
        string _displayText
        {
            get
            {
                if (!_hasNoShadow)
                    return _text;
                else
                    return DecodeString("ÍéÿìÄÜÆÕÜ",
                                "f\u008Ai+é¢z`Í¥\u0095");
            }
        }


        /// <summary>
        /// These defaults apply only until the layout override replaces them.
        /// </summary>
        float _fontSize = 12f;
        CoreFx.System.Drawing.PointF _textPosition = new CoreFx.System.Drawing.PointF(0f, 0f);

        public __xxxx_xx_______xxx_xx_x
            (
                string fontName, WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___ textColor, WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___ shadowColor, string text,
                WelreLio._x_x_xxx_x___x__x__x_x_._x__xx__x__xx_x_x___xx_x context
            )
            :
            base(context)
        {
            _textColor = textColor;
            _shadowColor = shadowColor;
            _fontName = fontName;
            _text = text;
        }

        /// <summary>
        /// Both calls set the same color constant. The size is always 256 by 256, and only the font
        /// size and positions depend on the shadow state.
        /// </summary>
        public override void _x_x__x_x_xx__xxxxx__x_()
        {
            _xxx_xx____x_x_xx_x_x_x.___x_____x_xxxx___x_xx = WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___._xxx___x__x_x____xxx__xx;
            _xxx_xx____x_x_xx_x_x_x.__x_x_xx___xx_x_x_x_x___ = WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___._xxx___x__x_x____xxx__xx;
            if (_hasNoShadow)
            {
                _textPosition.X = 0f;              
                _textPosition.Y = 40f;
                _size.Width = 256f;
                _size.Height = 256f;                
                _fontSize = 240f;
            }
            else
            {
                // With a shadow the font is smaller (190 instead of 240), and the text is measured
                // so that it can be centered.
                _fontSize = 190f;
              


                var textSize = _xxx_xx____x_x_xx_x_x_x.__xx_x____xx_x__x__xxxx.__xx__x_xxx__xxx____xx(_fontName, _displayText, _fontSize);

                // The text is centered horizontally. If the width member is 256 and the measured
                // text is 100 wide, X = 128 - 50 = 78.
                _textPosition.X = _xxx_xx____x_x_xx_x_x_x._x_x___xx_xxxxxxx__x___ * 0.5f - textSize.Width * 0.5f;                
                _textPosition.Y = 50f;
                _size.Width = 256f;
                _size.Height = 256f;                
                // The shadow is offset by 3% of the width and height members, so with a width of
                // 256 its X becomes 78 + 7.68 = 85.68.
                _shadowPosition.X = _textPosition.X + _xxx_xx____x_x_xx_x_x_x._x_x___xx_xxxxxxx__x___ * 0.03f;
                _shadowPosition.Y = _textPosition.Y + _xxx_xx____x_x_xx_x_x_x.______x_x___xxxxxxx____ * 0.03f;
            }

        }
        /// <summary>
        /// The shadow is drawn before the text so the text ends up on top; the text pass always
        /// uses _textColor.
        /// </summary>
        public override void _____xxx___x_xxxx_xx__x_()
        {
            _xxx_xx____x_x_xx_x_x_x._xx__xxxxxx_x_xxx_x____x();
            if (!_hasNoShadow)
            {
                // The shadow brush is built from the value 140 and the shadow color.
                _xxx_xx____x_x_xx_x_x_x.___x_xxxx_xx_x_xxxx_xx_ = WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___.___xxx_xx__x___xxxx__(140, _shadowColor);


                // The shadow and text calls differ only in position, color and the argument 0
                // versus 1 passed to the chained call.
                _xxx_xx____x_x_xx_x_x_x.__x__x___xxx___x__x_xxx_(_shadowPosition, _displayText, _fontSize, _fontName, 0f)._x_x__x___xxxxx_xx__(0);
            }            
            _xxx_xx____x_x_xx_x_x_x.___x_xxxx_xx_x_xxxx_xx_ = _textColor;            

            _xxx_xx____x_x_xx_x_x_x.__x__x___xxx___x__x_xxx_(_textPosition, _displayText, _fontSize, _fontName, 0f)._x_x__x___xxxxx_xx__(1);
        }
        /// <summary>
        /// This is the same transform as in the crash report class: the seed is the sum of the
        /// first four characters of key, and each character is XORed with (seed + 7i) % 255.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            Char seed =
                               (char)(key[0] + key[1] + key[2] + key[3]);
            
            char[] result = encoded.ToCharArray();
            for (int i = 0; i < result.Length; i++)
                result[i] = (char)((int)result[i] ^ ((int)seed + (i * 7)) % 255);
            return new string(result);
        }
    }
}
