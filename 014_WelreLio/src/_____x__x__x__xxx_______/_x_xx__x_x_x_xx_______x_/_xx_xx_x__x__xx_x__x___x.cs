/*
 * Exposes two strings computed once at type initialization from literals by a private XOR routine,
 * the same one the other classes here use. The key's first four characters are summed into a seed,
 * and character i is XORed with (seed + 7i) % 255.
 */
namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    public static class _xx_xx_x__x__xx_x__x___x
    {
#pragma warning disable CA1303  // Do not pass literals as localized parameters.
        public static readonly string __xx__xxx___x_x_x_xx__xx = DecodeString("", "ñ/×à¯\u0084Ø6p");

        public static readonly string _xxx__x____xx___xx_x__xx = DecodeString("\u000F $4\u0010\u001D7\u0002\u0017áÁòêíÁÁÝÎê¿ª\u00AD", "vàW\u0097");
#pragma warning restore CA1303  // Do not pass literals as localized parameters.

        private static string DecodeString(string encoded, string key)
        {
            char x = key[0];
            char y = key[1];
            char z = key[2];
            char w = key[3];
            char k = (char)(x + y + z + w);

            char[] val = encoded.ToCharArray();

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = (char)(val[i] ^ ((k + (i * 7)) % 255));
            }

            return (new string(val));
        }

    }
}
