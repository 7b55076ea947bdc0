/*
 * A command toolbar button that makes its inherited widget sensitive with zero side margins, and
 * computes its overridden string property on each read by XOR-unscrambling a fixed literal.
 */
using Ixlerio;
using Ixlerio.___xxx________xx_xxx___;
using WelreLio._x__x_x____xxxx__;
using WelreLio.Kernel;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    public class CompactFieldControl : CommandToolbarButton {
        public CompactFieldControl(_x_xx_x__xxx_x_xx_xx_ owner) : base(owner) {
            ___xx_xxx_x__x__x_x____x.Sensitive = true;
            ___xx_xxx_x__x__x_x____x.MarginLeft = 0;
            ___xx_xxx_x__x__x_x____x.MarginRight = 0;
        }

        protected override string _xxxx___x_xx____x____xx => Unscramble("ÔÎÜÊÅ", "Rù´\u0099¾ô");

        private static string Unscramble(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i =chars.Length - 1 ; i >= 0 ; i--) {
                // The mask is (seed + 7*i) % 255, where seed is the sum of the first four key
                // characters; a seed of 300 gives index 2 the mask 59.
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }


    }
}
