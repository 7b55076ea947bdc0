/*
 * Two option holders with public fields for text, styles, an enabled flag, sizes and a caption.
 * Each parameterless constructor fills defaults: empty text, null styles, disabled and height 70.
 * LayoutOptions also sets width 650, and CompactLayoutOptions sets a default Mode instead of a
 * width. The default Caption is produced by a private character transform; each class has its own
 * copy, identical to the one in Attachment. The parameterized constructors copy their arguments
 * into the fields.
 */
namespace WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x
{
    public class LayoutOptions
    {
        public string Text;
        public _xx__x_x_x_x___xx__ Style;
        public bool Enabled;
        public float Height;
        public float Width;
        public _xx__x_x_x_x___xx__ AlternateStyle;
        public string Caption;

        public LayoutOptions()
        {
            Text = "";
            Style = null;
            Enabled = false;
            Height = 70f;
            Width = 650f;
            AlternateStyle = null;
            Caption = Unscramble( "íÁÑÑ\u00AD¸ºùÈ²\u0080\u009C\u0088ao2JTFZPOj", "L®¤\t");
        }

        public LayoutOptions(string text, _xx__x_x_x_x___xx__ style, bool enabled, float height, float width, __xxxxxx__x__x_xxxx_x__ mode, _xx__x_x_x_x___xx__ alternateStyle, string caption)
        {
            Text = text;
            Style = style;
            Enabled = enabled;
            Height = height;
            Width = width;
            AlternateStyle = alternateStyle;
            Caption = caption;
        }

        /// <summary>
        /// XORs each character at index t with (e + 7t) % 255, where e is the first four key
        /// characters summed and truncated to 16 bits; with e = 10 the masks run 10, 17, 24. The
        /// key needs at least four characters.
        /// </summary>
        private static string Unscramble(string text, string key)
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

    public class CompactLayoutOptions
    {
        public string Text;
        public _xx__x_x_x_x___xx__ Style;
        public bool Enabled;
        public float Height;
        public __xxxxxx__x__x_xxxx_x__ Mode;
        public _xx__x_x_x_x___xx__ AlternateStyle;
        public string Caption;

        public CompactLayoutOptions()
        {
            Text = "";
            Style = null;
            Enabled = false;
            Height = 70f;
            Mode = __xxxxxx__x__x_xxxx_x__._x__x_____xx__xxxxx_x_x;
            AlternateStyle = null;
            Caption = Unscramble("o__S/><{J<\u001E\u001E\nàè³ÉÕÉÛÓÎí", "^^<1\"\u0081l\u009Bä");
        }

        public CompactLayoutOptions(string text, _xx__x_x_x_x___xx__ style, bool enabled, float height, __xxxxxx__x__x_xxxx_x__ mode, _xx__x_x_x_x___xx__ alternateStyle, string caption)
        {
            Text = text;
            Style = style;
            Enabled = enabled;
            Height = height;
            Mode = mode;
            AlternateStyle = alternateStyle;
            Caption = caption;
        }

        /// <summary>
        /// Same transform as in LayoutOptions: the mask starts at e, the sum of the first four key
        /// characters, and rises by 7 per index, modulo 255.
        /// </summary>
        private static string Unscramble(string text, string key)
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
