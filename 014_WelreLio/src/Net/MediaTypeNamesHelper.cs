/*
 * Finds a file's media type by looking up its extension in a static dictionary. If the extension
 * is empty or not listed, it returns a fallback built by DecryptString.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WelreLio.Net
{
    public partial class MediaTypeNamesHelper
    {
        private static readonly Dictionary<string, string> MediaTypes;

        public static string GetMediaType(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException(DecryptString("m{uEiOXY", ""));
            }

            var extension = Path.GetExtension(fileName);
            // Path.GetExtension keeps the leading dot, so matching keys must include it, as in
            // ".txt".
            if (!String.IsNullOrEmpty(extension) &&
                MediaTypes.TryGetValue(extension, out string mediaType))
            {
                return mediaType;
            }

            return DecryptString("", "");
        }
        static string DecryptString(string cipherText, string key)
        {
            // The seed is the sum of the first four key characters, so the key needs at least
            // four.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = cipherText.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7i) mod 255, so applying the same key twice
                // restores the input.
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
