/*
 * Hands two strings to a static method on a shared class. The first comes from the shared lookup
 * call with a named member; the second comes from the same call with text that Unscramble rebuilds
 * at runtime. Both lookups use the arguments 0 and false.
 */
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Application.ContactUs")]
    public class ContactUsCommand : _x__xx__x__xx_x_x____x_
    {
        public override bool ___x__xx_xxxx_x________x => false;

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
          => __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_____xx_xxxx_xxxx_xx_x_.__x__xx_x__xx_x_x_xx__, 0, false), _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("ÍùöòÊË\u009Dù®¦»·¾\u0090¾\u0081×Lm|e|CN", " ºáÌ\u0013·\u008E"), 0, false));

        /// <summary>
        /// XORs each char with (seed + 7 × index) % 255, where seed is the sum of the key's first
        /// four chars, so a key shorter than four chars throws.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
