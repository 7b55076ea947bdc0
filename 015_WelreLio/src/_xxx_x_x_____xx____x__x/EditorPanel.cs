/*
 * Sets up a panel: the constructor enables an inherited widget and clears its left and right
 * margins, and the overridden property returns a string rebuilt at run time from encoded literals.
 */
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class EditorPanel : __xx___x___xxxxxxx__xx__
    {
        public EditorPanel(_x__x_xx_xxx___x__x_x owner) : base(owner)
        {
            ___x__xx_x____xxx_xx_xx_.Sensitive = true;
            ___x__xx_x____xxx_xx_xx_.MarginLeft = 0;
            ___x__xx_x____xxx_xx_xx_.MarginRight = 0;
        }

        protected override string _xxx___x_x_x_xxx_xxx___x
        {
            get
            {
                return DecodeString("´m}ud", "£\u007F\u00A07÷");
            }
        }

        private static string DecodeString(string value, string key)
        {
            // The key needs at least four characters, and their sum is the seed. Each character is
            // XORed with (seed + 7i) % 255, so with a seed of 100, position 2 uses mask 114.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
