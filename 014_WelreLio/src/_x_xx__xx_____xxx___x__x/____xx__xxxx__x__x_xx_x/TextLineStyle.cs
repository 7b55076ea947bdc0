/*
 * Holds mutable display settings for a single line of text: text, colors, weight, font size,
 * alignment and font family. It has no width limit. The default constructor uses a size of 70, a
 * fixed default alignment, no colors and a decoded default font family.
 */
namespace WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x
{
    public class TextLineStyle
    {
        public string Text;
        public _xxx_xxx__xxx___xx_x___x Color;
        public bool Bold;
        public float FontSize;
        public _xxxx__xxx__x_x_xx___xx Alignment;
        public _xxx_xxx__xxx___xx_x___x BackgroundColor;
        public string FontFamily;

        public TextLineStyle()
        {
            Text = "";
            Color = null;
            Bold = false;
            FontSize = 70f;
            Alignment = _xxxx__xxx__x_x_xx___xx.___xx__x_xxxxx_x___x_xxx;
            BackgroundColor = null;
            // The key has five characters, but DecodeString reads only the first four.
            FontFamily = DecodeString("\u0005))95\u0010\u0002QP*èäàþÆ\u0089ãÃß±©\u00A0ó", "\u0006¶\u000Ft÷");
        }

        public TextLineStyle(string text, _xxx_xxx__xxx___xx_x___x color, bool bold, float fontSize, _xxxx__xxx__x_x_xx___xx alignment, _xxx_xxx__xxx___xx_x___x backgroundColor, string fontFamily)
        {
            Text = text;
            Color = color;
            Bold = bold;
            FontSize = fontSize;
            Alignment = alignment;
            BackgroundColor = backgroundColor;
            FontFamily = fontFamily;
        }

        /// <summary>
        /// For each position t, XORs the character with (sum of the first four key characters +
        /// 7·t) % 255, so running it again with the same key restores the text.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = text.ToCharArray();
            for (int t = 0; t < s.Length; t++)
            {
                s[t] = (char)(s[t] ^ ((e + t * 7) % 255));
            }
            return new string(s);
        }
    }
}
