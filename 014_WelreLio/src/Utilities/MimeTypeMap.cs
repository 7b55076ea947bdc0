/*
 * Looks up a MIME type by file extension in the static MimeTypes table and returns a default when
 * the lookup fails; string literals pass through DecodeString, a position-keyed XOR.
 */
namespace WelreLio.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public partial class MimeTypeMap
    {
        private static readonly Dictionary<string, string> MimeTypes;

        public static string GetMimeType(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException(DecodeString(
"ÒÒ®¬\u009E¶³\u0080", 
"×?¤øÜîIk"));
            }
            // GetExtension keeps the leading dot, so table keys need it; a name without an
            // extension gives an empty string and skips the lookup.
            string extension = Path.GetExtension(fileName);
            if (!string.IsNullOrEmpty(extension) && MimeTypes.TryGetValue(extension, out string value))
            {
                return value;
            }
            return DecodeString(
"", 
"");
        }

        private static string DecodeString(string encoded, string key)
        {
            // Sums the key's first four chars, so the key needs at least four.
            char seed =
(char)(key[0] + 
key[1] + 
key[2] + 
key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Mask is (seed + 7i) mod 255; seed 100 at i = 2 gives 114.
                chars[i] =
(char)(chars[i] ^ 
(seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
