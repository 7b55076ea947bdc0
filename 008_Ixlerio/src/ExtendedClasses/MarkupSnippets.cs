/*
 * Holds six public static strings, each produced once by Decode when the class is first used.
 */
namespace Ixlerio.ExtendedClasses
{
    public static class MarkupSnippets
    {
        /// <summary>
        /// Each character is XORed with (seed + 7*i) % 255, where seed is the sum of the key's
        /// first four characters; for a seed of 10, characters 0 and 1 are XORed with 10 and 17.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        public static string Snippet1 = Decode("ÍúìÚ", "\u001B\u0011\u0097Êkd{\u000Cì\n\u001B|\u009A");
        public static string Snippet2 = Decode("/\u0006\u000E", "\u008D\u00ADAïHBÄ9");
        public static string Snippet3 = Decode("J@[[S", "");
        public static string Snippet4 = Decode(@"ws", "¡È;\u0003ÔSìÜ\u0010");
        public static string Snippet5 = Decode(@"Qrma{", "ý8K\u0011ÝÄ\u0093 ò¶");
        public static string Snippet6 = Decode(
            "\u0018yQe\u001F#?\r\u0004\u0006\u0018\u001A¤ØçþÇÂÝÁÕ¬¤¢ñ",
            "\u0014\u0091¨á"
        );
    }
}
