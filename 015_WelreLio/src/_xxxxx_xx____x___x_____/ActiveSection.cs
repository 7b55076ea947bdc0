/*
 * Builds a section from a MenuEntry, makes the inherited widget sensitive and removes its left and
 * right margins. It overrides a string property whose value is produced at run time by
 * DecodeString from a stored literal.
 */
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class ActiveSection : ___x_xx___x_xx_x_____x_
    {
        public ActiveSection(MenuEntry source)
            : base(source)
        {
            __x_x_x___xx__xx_xx_xxx_.Sensitive = true;
            __x_x_x___xx__xx_xx_xxx_.MarginLeft = 0;
            __x_x_x___xx__xx_xx_xxx_.MarginRight = 0;
        }

        protected override string _x_x__x____xx__xxx_x__xx
        {
            get
            {
                return DecodeString("Nhzpo", "E£$òIJÊ\u0018");
            }
        }
        /// <summary>
        /// The seed is the sum of the key's first four characters, so the key needs at least four.
        /// Character i is XORed with (seed + 7·i) mod 255, a mask from 0 to 254. Applying the same
        /// call again restores the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }
}
