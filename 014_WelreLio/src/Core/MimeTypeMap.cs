/*
 * Maps file names to MIME types, and MIME types to extensions, through two static dictionaries.
 * Its fixed strings come from the same XOR decoding helper that the other classes use.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WelreLio.Core
{
    public partial class MimeTypeMap
    {
        private static readonly Dictionary<string, string> _mimeTypesByExtension;
        private static readonly Dictionary<string, string> _extensionsByMimeType;
        /// <summary>
        /// Looks up the extension that Path.GetExtension returns, with the dot included, so "a.pdf"
        /// gives ".pdf". A name with no extension, or an unknown one, falls through to a decoded
        /// default type.
        /// </summary>
        public static string GetMimeType(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException(MimeTypeMap.DecodeString("", "¥1²çÜ7«Ñ"));
            }
            string extension = Path.GetExtension(fileName);
            string mimeType;
            if (!string.IsNullOrEmpty(extension) && MimeTypeMap._mimeTypesByExtension.TryGetValue(extension, out mimeType))
            {
                return mimeType;
            }
            return MimeTypeMap.DecodeString("ÒÊ±¤¦µ¼\u0090\u0082\u009D\u0097.glbxP\u0006AM2\"/8", "Ð¯FìP3Ã\u008DæØ\tÎÊV");
        }
        /// <summary>
        /// Uses the same XOR scheme as the other DecodeString copies; the key needs at least four
        /// characters.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
        /// <summary>
        /// Unlike GetMimeType, an unknown MIME type yields an empty string rather than a default,
        /// and null throws ArgumentNullException.
        /// </summary>
        public static string GetExtension(string mimeType)
        {
            if (mimeType == null)
            {
                throw new ArgumentNullException(MimeTypeMap.DecodeString("üñòÃùÍË§", "ü¿Á\u0013ècp¬"));
            }
            string extension;
            if (MimeTypeMap._extensionsByMimeType.TryGetValue(mimeType, out extension))
            {
                return extension;
            }
            return string.Empty;
        }
    }
}
