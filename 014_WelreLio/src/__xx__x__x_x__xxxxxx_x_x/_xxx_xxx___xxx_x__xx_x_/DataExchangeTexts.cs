/*
 * Provides two strings, decoded once when the class is first initialized, using the same XOR
 * routine as the constants class.
 */
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_
{
    public static class DataExchangeTexts
    {
        public static readonly string FirstText = DecodeString("ÓÌØÀÄÉ\u0083¾»½\u00AD\u0086\u009E¡\u0094k~uqTT\0AD7", "ñ\u008A£zëÆÚ\u0004DÙ\u0003â%\u001B");

        public static readonly string SecondText = DecodeString("", "");

        /// <summary>
        /// Each output character differs from its input only in its low eight bits, because the
        /// mask stays below 255.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = value.ToCharArray();
            for (int t = 0; t < s.Length; t++)
            {
                s[t] = (char)(s[t] ^ ((e + t * 7) % 255));
            }

            return new string(s);
        }
    }
}
