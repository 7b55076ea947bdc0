/*
 * Holds six public static strings restored by Unscramble during type initialization. The fields
 * are not readonly, so any code may reassign them.
 */
namespace Ixlerio.Markdown
{


    public static class MarkdownText
    {

        public static string Value1 = Unscramble("ÚÏ××", "¿(®\u0003");

        public static string Value2 = Unscramble("\u0007>&", "ÖÐw%\u0017Y·þ");

        public static string Value3 = Unscramble("ß÷îÐÎ", "I\u008Dz>UIßÂ\u0081\u000B[");

        public static string Value4 = Unscramble("", "åx\u001BÛ³«;");

        public static string Value5 = Unscramble("\u008E²¹Ä\u009F\u009DÙEalbtKESK9", "jNç/ª\u009Eka\r");

        public static string Value6 = Unscramble("", "");

        /// <summary>
        /// XORs character i with (seed + 7i) % 255, where the seed is the sum of the key's first
        /// four characters. The result has the same length as the text.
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
