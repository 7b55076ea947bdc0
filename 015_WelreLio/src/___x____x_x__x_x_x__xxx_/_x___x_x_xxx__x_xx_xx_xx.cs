/*
 * Subclass that enables the inherited widget with zero side margins and supplies its overridden
 * text through an XOR decoder.
 */
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class _x___x_x_xxx__x_xx_xx_xx : ___xxxxxx__xxxx__x_x_xx
    {
        public _x___x_x_xxx__x_xx_xx_xx(_xxx___xx_____xx owner) : base(owner)
        {
            _xx_xxxxxxx_x__x___xxx__.Sensitive = true;
            _xx_xxxxxxx_x__x___xxx__.MarginLeft = 0;
            _xx_xxxxxxx_x__x___xxx__.MarginRight = 0;
        }

        protected override string __xx_x____xxxx_x__x___
        {
            get { return DecodeText("", "m\u008C\u009EE;ìI!O"); }
        }

        private static string DecodeText(string text, string key)
        {
            // The key needs at least four characters, and their sum is truncated to a char.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each char is XORed with (seed + 7i) mod 255; for
                // example, i=2 uses (seed+14)%255.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
