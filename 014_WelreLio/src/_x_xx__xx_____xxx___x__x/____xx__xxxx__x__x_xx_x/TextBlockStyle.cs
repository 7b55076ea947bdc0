/*
 * Holds mutable display settings for a block of text: text, colors, weight, font size, maximum
 * width and font family. The default constructor uses a size of 70, a maximum width of 650, no
 * colors and a decoded default font family.
 */
namespace WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x
{
    public class TextBlockStyle
    {
        public string Text;
        public _xxx_xxx__xxx___xx_x___x Color;
        public bool Bold;
        public float FontSize;
        public float MaxWidth;
        public _xxx_xxx__xxx___xx_x___x BackgroundColor;
        public string FontFamily;

        public TextBlockStyle()
        {
            Text = "";
            Color = null;
            Bold = false;
            FontSize = 70f;
            MaxWidth = 650f;
            BackgroundColor = null;
            FontFamily = DecodeString("[KK_S2 o~\u0008\n\u0002\u0006\u001Cä§Ýáý×ÏÂ\u0091", "Ät?¥JãOz");
        }

        public TextBlockStyle(string text, _xxx_xxx__xxx___xx_x___x color, bool bold, float fontSize, float maxWidth, _xxxx__xxx__x_x_xx___xx alignment, _xxx_xxx__xxx___xx_x___x backgroundColor, string fontFamily)
        {
            Text = text;
            Color = color;
            Bold = bold;
            FontSize = fontSize;
            MaxWidth = maxWidth;
            BackgroundColor = backgroundColor;
            FontFamily = fontFamily;
        }

        /// <summary>
        /// Uses the same XOR routine as the other style class. Only the first four characters of
        /// key take part, and each character is XORed with (sum + 7·index) % 255.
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
