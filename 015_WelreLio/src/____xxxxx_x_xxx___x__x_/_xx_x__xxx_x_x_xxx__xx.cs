/*
 * Turns an attachment into an icon path string. The attachment's kind chooses a lookup key: fixed
 * keys for some URLs, for folders and for the potential kinds, and the file extension for
 * everything else. A URL whose derived local path already exists returns that path directly. Each
 * other key is resolved once through a process-wide cache guarded by a lock. Every literal string
 * passes through Decode, and both returns put a decoded prefix before the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt.Drawing;
namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public class _xx_x__xxx_x_x_xxx__xx
    {
        /// <summary>
        /// Maps a lookup key to its computed path. It is static, so all callers share it, and
        /// cacheLock guards it.
        /// </summary>
        private static readonly Dictionary<string, string> iconCache = new Dictionary<string, string>();
        private static object cacheLock = new object();
        public static string ______xxxxx_xx_xx___xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx attachment)
        {
            string path;
            string key;
            if (attachment._xx____xxx_xx_xx_xxx_xx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.Url)
            {
                // URLs with the decoded prefix get a fixed key without touching the file system.
                // Other URLs are first mapped to a local path.
                if (attachment.___x_____x_xx____x__x.StartsWith(Decode("ctuO^^\u0002", "±\u0096{JàÊ\u001E")))
                {
                    key = Decode("Y\u0016ãàüãñ", "ÜRÑs\u0006\u000Eu");
                }
                else
                {
                    path = ___x__x___xxx__xxxx_____.____x_____xx_x_x_x_._x_x__x__xxx__xx__x_x_x_(WelreLio.__xxx_xxxxx_xxxx__xxx_._xxx__x_x_____xx____xx__.__xx___x_xx_x__x__x_xx(attachment.___x_____x_xx____x__x));
                    // An existing local file skips the cache entirely. When the file is missing, a
                    // fixed fallback key is used instead.
                    if (System.IO.File.Exists(path))
                    {
                        return Decode("", "\u000Câs\u0006Üýñô##") + path;
                    }
                    key = Decode("@\u0001\tî", "\u007F}*Fe\u0096ÊµÝw1");
                }
            }
            else if (attachment._xx____xxx_xx_xx_xxx_xx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.Folder)
            {
                key = Decode("m$/9", "");
            }
            else if (attachment._xx____xxx_xx_xx_xxx_xx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.PotentialFile || attachment._xx____xxx_xx_xx_xxx_xx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.PotentialURLFile || attachment._xx____xxx_xx_xx_xxx_xx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.PotentialFolder)
            {
                key = Decode("4FHBQY1", "{mNáá\\¸\u001E·ý");
            }
            else
            {
                // Path.GetExtension returns the extension with its leading dot, or an empty string
                // when there is none.
                key = System.IO.Path.GetExtension(attachment.___x_____x_xx____x__x);
            }
            // The check and the insert share one lock, so two threads cannot both add the same
            // key, which Dictionary.Add would reject by throwing.
            lock (cacheLock)
            {
                if (iconCache.Keys.Contains(key))
                {
                    path = iconCache[key];
                }
                else
                {
                    string extension;
                    // A leading marker character is stripped, and the rest is appended to the
                    // decoded name prefix.
                    if (key.StartsWith(Decode(";", "r\u0090S¾")))
                    {
                        extension = key.Substring(1);
                    }
                    else
                    {
                        extension = key;
                    }
                    string iconPath = ___x__x___xxx__xxxx_____.____x_____xx_x_x_x_._xx_xx_xxx_x__xxx_xx__x(Decode("¦µ²\u008A´", "") + extension);
                    path = ____xx____xx_x__xx_xxx_x._xx__x__x_x_x____xx(_xxx_xx____xx_xxx_xxxx_._______xxx____xxx_x_x___(attachment, 64), iconPath, -1);
                    iconCache.Add(key, path);
                }
            }
            return Decode("", "w\u0007è'²") + path;
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of key's first four characters; any later characters are
            // ignored.
            char seed = (char)(key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + 7i) mod
                // 255. For example, seed 300 and i = 2 give 314 % 255 = 59. Applying the same key
                // again restores the text.
                chars[i] = (char)((int)chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
