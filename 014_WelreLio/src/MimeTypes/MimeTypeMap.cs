/*
 * Maps a file name's extension to a MIME type through a static dictionary, returning a fallback
 * string when no entry matches; literal strings are built at run time by Decode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;


namespace WelreLio.MimeTypes
{
    public partial class MimeTypeMap
    {
        private static readonly Dictionary<string, string> Mappings;

        public static string GetMimeType(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException(Decode("", "6\u001D\u0092ëÒþPV©XiN"));
            }
            // The extension keeps its leading dot, and a name without one yields an empty string,
            // which goes to the fallback.
            string text = Path.GetExtension(fileName);
            string value;
            if (!string.IsNullOrEmpty(text) && Mappings.TryGetValue(text, out value))
            {
                return value;
            }
            return Decode("cy`{wFMGS.&`9>\u0010\u000E\u0006TóóüðýÎ", "\u00968²\u0080á");
        }
        private static string Decode(string data, string key)
        {
            // The key needs at least four characters; their sum, truncated to 16 bits, is the
            // seed.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = data.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // Because % binds before ^, each character is XORed with (seed + 7i) % 255, so
                // decoding twice with one key restores the input.
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
