/*
 * Holds two file names computed once, during static initialization, by a private character
 * transform.
 */
namespace WelreLio.Common
{
    public static class ExchangeFileNames
    {
        /// <summary>
        /// Each character is XORed with (seed + 7 * index) % 255, where seed is the sum of the
        /// key's first four characters. The key needs at least four characters. Example: a seed of
        /// 10 gives masks 10, 17, 24 for the first three characters.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }


        public static readonly string PrimaryFileName = Unscramble("UNZ^JK\u00018=?/\u0008\0#\u0016êùôòÕÛ\u0081ÂÅ°", "ïâ©\u009FúK?îyLa");

        public static readonly string SecondaryFileName = Unscramble("ó¬¸\u00A0¤©£\u009E\u009B\u009DLi\u007FZtJ@A\u00174?:", "");
    }
}
