/*
 * Looks up a MIME type for a file path by its extension in a shared static dictionary, and falls
 * back to a string decoded by a private routine. The decoder XORs each character of an encoded
 * string with a mask that comes from a key.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    /// <summary>
    /// 文件类型检测工具类
    /// </summary>
    public partial class FileTypeDetector
    {
        // 常用文件扩展名到 MIME 类型的映射
        private static readonly Dictionary<string, string> _x_x___xxx_x__xx__x____;

        private static string ___xxxx_xxx_xx__xx____(string encoded, string key)
        {
            // The seed is the sum of the key's first four characters, cut to a 16-bit char.
            char seed = (char)(key[0] +
                key[1] + key[2] +
                key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Mask is (seed + index*7) % 255, e.g. seed 400 at index 2 gives 159; XOR makes
                // encoding and decoding the same step.
                chars[index] =
                    (char)(chars[index] ^
                    (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// 根据文件扩展名获取 MIME 类型
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <returns>对应的 MIME 类型或空字符串</returns>
        public static string _x_xx__xxxxxxxxx_x__x_xx(string filePath)
        {
            if (filePath == null)
                throw new ArgumentNullException(___xxxx_xxx_xx__xx____("ÀÄØÞ\u008C¨½²", ""));

            // GetExtension keeps the dot, so "a.pdf" gives ".pdf" as the lookup key.
            string extension = Path.GetExtension(filePath);
            if (!string.IsNullOrEmpty(extension) &&
                _x_x___xxx_x__xx__x____.TryGetValue(extension, out string mimeType))
            {
                return mimeType;
            }

            // Reached when the path has no extension or the extension is not mapped.
            return ___xxxx_xxx_xx__xx____("", "\u0007÷3¶à0ùö");
        }
    }
}
