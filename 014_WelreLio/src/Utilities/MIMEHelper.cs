using System;
using System.Collections.Generic;
using System.IO;

namespace WelreLio.Utilities
{
    /// <summary>
    /// Represents a MIME type helper class that provides functionality for mapping file extensions to MIME types.
    /// </summary>
    public class MimeHelper
    {
        private static readonly Dictionary<string, string> MimeTypes = new();

        /// <summary>
        /// Retrieves the MIME type or string associated with the specified file path or name.
        /// </summary>
        /// <param name="fileName">The file path or name to retrieve the MIME type or string for.</param>
        /// <returns>The MIME type or string associated with the specified file path or name.</returns>
        /// <exception cref="ArgumentNullException">Thrown when the <paramref name="fileName"/> parameter is null.</exception>
        public static string GetMimeType(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException(DecodeString("\n\u001A\u0016äÆîûø", "DÊ^þ_\u0006^¹\u0010+\u007F<Þy"));
            }

            var extension = Path.GetExtension(fileName);

            if (!string.IsNullOrEmpty(extension) && MimeTypes.TryGetValue(extension, out string result))
            {
                return result;
            }

            return DecodeString("", "J\u00A0Ò\u0013®");
        }
        
        /// <summary>
        /// Decrypts the input string using the specified encryption key.
        /// </summary>
        /// <param name="encodedText">The encrypted text to decrypt.</param>
        /// <param name="key">The encryption key used for decryption.</param>
        /// <returns>The decrypted string.</returns>
        private static string DecodeString(string encodedText, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encodedText.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }
    }
}
