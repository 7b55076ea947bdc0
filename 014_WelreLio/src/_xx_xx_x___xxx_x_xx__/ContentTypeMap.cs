/*
 * Maps between file extensions and content types through two static lookup tables, one for each
 * direction. GetContentType takes the extension of a path and looks it up. It falls back to a
 * decoded default when the path has no extension or the table has no entry.
 * GetExtensionForContentType does the reverse lookup and falls back to an empty string.
 */
using System;
using System.IO;
using System.Collections.Generic;

using WelreLio._xx_xx__xx__xxxxx_x_xx__;

namespace WelreLio._xx_xx_x___xxx_x_xx__
{
    public class ContentTypeMap
    {

        /// <summary>
        /// Keys are extensions in the form Path.GetExtension returns them, leading dot included.
        /// Lookups use the default ordinal, case-sensitive comparer.
        /// </summary>
        private static readonly Dictionary<string, string>
            ContentTypesByExtension = new();

        private static readonly Dictionary<string, string>
            ExtensionsByContentType = new();

        public static string GetContentType(
            string filePath
        )
        {
            if (filePath == null)
                throw new ArgumentNullException(Decode(
                    "",
                    "è\u009DçqÌtæ\u009AÜ"
                ));

            var extension = Path.GetExtension(filePath);

            if (!string.IsNullOrEmpty(extension) && ContentTypesByExtension.TryGetValue(extension, 
                out var contentType))
                return contentType;

            return
                Decode(
                    "",
                    "\u001CC,@Àwø\u0080«UU@"
                );
        }

        public static string GetExtensionForContentType(
            string contentType
        )
        {
            if (contentType == null)
                throw new ArgumentNullException(Decode(
                    "\u009F\u0090lm[omA",
                    "þfEH\u000EC\u0094'z"
                ));

            if (ExtensionsByContentType.TryGetValue(
                contentType, out var extension))
                return
                    extension;

            return
                string.Empty;
        }

        /// <summary>
        /// Sums the first four key chars into a char seed, then XORs each text char with (seed +
        /// index * 7) % 255. For seed 100, index 2 gets mask 114. Because XOR undoes itself,
        /// running the same key twice restores the input.
        /// </summary>
        private static string Decode(
            string text,
            string key
        )
        {
            var seed = (char)(
                key[0] + key[1] +
                key[2] + key[3]);

            var chars = text.ToCharArray();

            for (var index = 0;
                 index < chars.Length;
                 index++)
                chars[index] =
                    (char)(chars[index] ^ (seed + index * 7) % 255);

            return
                new string(chars);
        }
    }
}
