/*
 * Holds a fixed table of named colors as alternating name and value strings, each passed through
 * Decode when the class is first used. Entry n occupies slots 2n and 2n+1, so Count halves the
 * array length, GetName reads the even slot and GetValue turns the odd slot into an ArgbColor.
 */
namespace WelreLio
{
    public static class EncodedStringTable
    {
        public static int Count => entries.Length / 2;

        public static string GetName(int index) => entries[index * 2];

        internal static string Decode(string text, string key)
        {
            // Keys shorter than four characters leave the text unchanged, so such entries are
            // stored exactly as written.
            if (key.Length < 4) return text;
            // The sum of the first four key characters is cast to char, so it wraps modulo 65536.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + 7i) mod
                // 255; for example, seed 100 at i = 3 gives 121.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        public static WelreLio.Graphics.ArgbColor GetValue(int index)
        {
            // index must lie in 0 to Count - 1, otherwise the array access throws.
            var value = entries[index * 2 + 1];

            // A null value yields Transparent without parsing; the last entry in the table is
            // null.
            if (value == null)
            {
                return WelreLio.Graphics.ArgbColor.Transparent;
            }

            return WelreLio.Graphics.ArgbColor.ParseHex(value, WelreLio.Graphics.ArgbColor.Black);
        }

        private static string[] entries = { Decode("¿\u0091\u009F", ""), Decode("\u0097Ý¤ùàçî", ""), Decode("", ""), Decode("`,7niV]", "µ¼\u0004Ì;¥brl"), Decode("EFF]WH", "µr%Î\u0083"), Decode("\u0088Ö\u008D¡÷ÿâ", "¤ª\u000FM\u0089|Y\tZ"), Decode("\"\u0018\u0012ôì", "\u008AQNCË\u009E>"), Decode("\u001B\u0007vudkR", "N\u001CàìÁ"), Decode("`\\PY-", "@z©Â;²Î|\u0094Gª¥èÉé\u000C\u0090\u0095"), Decode("", "Ô¹7ÝP\u0091u"), Decode("n$)#", ""), Decode("X²¹¨§¦\u0095", "ÁUôo\u0083Ä;Õ\u0094¬"), Decode("", "|t\u0086n¤Æ"), Decode("", "ª`\u000F\u0016·&RCæ"), Decode("", "ÝcAÞ{Áv·"), Decode("\u0010\u000C x\u007F4n", ""), Decode("\u0016.!99\u0017", "n\u009EjÈ\u0001"), Decode("(+ \u0013\u0014MV", ""), Decode("\u0082¼´\u0084", "\rdI\u0012-\u0093ý!ý"), null };
    }
}
