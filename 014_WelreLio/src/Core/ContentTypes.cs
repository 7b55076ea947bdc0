/*
 * Returns a content type for a file name by looking its extension up in a static dictionary, and
 * falls back to one fixed default when there is no extension or no match. String literals are kept
 * encoded and rebuilt at runtime by Unscramble.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WelreLio.Core
{
    public partial class ContentTypes
    {
        private static readonly Dictionary<string, string> ContentTypesByExtension;

        public static string GetContentType(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException(Unscramble("~vJHzZ/,", @"Ÿ۔§·pó\"));
            }
            string extension = Path.GetExtension(fileName);
            string contentType;
            // An empty or missing extension skips the lookup and returns the default.
            if (!String.IsNullOrEmpty(extension) && ContentTypesByExtension.TryGetValue(extension, out contentType))
            {
                return contentType;
            }
            return Unscramble("\u009Fv}xrAHD^Q+c<9\u0015\r\u001B[\u000Eðù÷øÍ", "µMÉ2ëÚ¦\u0012©\u0080)`\u0089");
        }

        private static string Unscramble(string text, string key)
        {
            // Key must hold at least four characters. The sum wraps to a char.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Modulo binds before XOR, so each mask is (seed + 7·index) % 255, from 0 to 254.
                // For example, seed 10 at index 2 gives 24.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new String(chars);
        }
    }
}
