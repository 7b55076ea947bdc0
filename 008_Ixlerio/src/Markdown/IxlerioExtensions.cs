using CalsaVia;

namespace Ixlerio.Markdown
{
    public static class IxlerioExtensions
    {

        public static string Cr = Obfuscated.Create("ǨƊƵưƳƸƿ");
        public static string Lf = Decode("\r (", ">¥ös\u0095¥\u0018Û1ª");
        public static string LineFeed = Obfuscated.Create("ƥƗƮƮưưƹ");

        public static string COLOR = Obfuscated.Create("ƾƱƵƷƱ");
        public static string BGCOLOR = Obfuscated.Create("ɍÔƇɉÔ");
        public static string STRIKE_MARKDOWN = Obfuscated.Create("~~");

        /// <summary>
        /// Decoder used only by the Lf initialiser; it XORs each char i with (seed + 7*i) % 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
