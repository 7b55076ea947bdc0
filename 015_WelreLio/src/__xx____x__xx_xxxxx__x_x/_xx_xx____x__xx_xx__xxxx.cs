/*
 * Subclass of the ___x_x____xx__xxxx_x_x_ base that makes its inherited widget sensitive with zero
 * left and right margins. It supplies the overridden string property by passing a short literal
 * through a private XOR routine on every read.
 */
using Ixlerio._x_xx_xx__x_x_xxxxx_xx_x;
using Ixlerio.______xxxx_xx__xx_x____;
using WelreLio.__x___xx__x_x_x_xx__.__xx__xxx___x_xxx__x;
using Xwt;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class _xx_xx____x__xx_xx__xxxx : ___x_x____xx__xxxx_x_x_
    {
        public _xx_xx____x__xx_xx__xxxx(_xxxx_x_x__x__xx_x_x_xx owner)
            : base(owner)
        {
            ((Widget)_x___x______xx_x___x____).Sensitive = true;
            ((Widget)_x___x______xx_x___x____).MarginLeft = 0.0;
            ((Widget)_x___x______xx_x___x____).MarginRight = 0.0;
        }

        protected override string __x_xx_x__xxx___x__x_x_
        {
            get
            {
                return Decode("ÇÿãûÖ", "\u0013~-Êlð\u0016\u000CS");
            }
        }

        private static string Decode(string data, string key)
        {
            // Only the first four key characters form the seed, so a shorter key throws
            // IndexOutOfRangeException; their sum wraps at 65536 through the char cast.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7i) mod 255, so with a seed of 300 the
                // character at index 2 is XORed with 59; running the output through the same key
                // gives back the input.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
