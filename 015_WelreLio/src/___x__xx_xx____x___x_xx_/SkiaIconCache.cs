/*
 * Turns an item into a string reference to its icon. The item's kind selects a cache key, which is
 * a fixed decoded name for folders, for one special kind and for URL-like kinds, and the file
 * extension for everything else. Each key's icon data is built once from the first item that needs
 * it and is then shared by later items with the same key. Folders whose custom icon file exists
 * skip the cache and return a prefix plus that file's path.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.IO;
using WelreLio;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio.___x___________xx_x_xx;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public class
        ItemIconCache
    {
        /// <summary>
        /// Guards IconCache so that the check, the build and the insert happen as one step across
        /// threads.
        /// </summary>
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Static and shared by all callers. The shown code only adds entries and never removes
        /// them.
        /// </summary>
        private static readonly Dictionary<string, string> IconCache = new Dictionary<string, string>();

        public static string GetIconUri(
            ____x____x_xxxxxxxxx_xx item)
        {
            string text;
            if (item.___x___x_x___x____xxxxx ==
                _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_
                    .ExternalFolder)
            {
                // Folders whose value starts with the decoded prefix get a fixed key and no custom
                // icon lookup.
                if (item.__xxx_xxxx__x____.StartsWith(DecodeString("ÆÓÐ¬³¡ï", ""))
                   )
                {
                    text = DecodeString("#x}JFEW", "");
                }
                else
                {
                    string customIconPath = _xxxxxxxx_xx__x___xx_x__.___xxxx_xx_xxx_xxx___xxx._x_xxxx_xxx_x_x___x_x__(
                        WelreLio._x_______xxx_xxx__x_x_._xx___x__x___x__x_x___xx.____xx___x_xxxx_x_xx_xx_(
                            item.__xxx_xxxx__x____));
                    // A custom icon returns at once, without touching the cache.
                    if (File.Exists(customIconPath))
                    {
                        return DecodeString("\u00AD»µ\u0085ÝÁÚ", "ìÊ¢qè") + customIconPath;
                    }

                    text = DecodeString("Ðp~\u007F", "");
                }
            }
            else if (item.___x___x_x___x____xxxxx ==
                     _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_
                         .BelleRen)
            {
                text = DecodeString("ß\u009A`d", "`×+\u008F»Z¬\\\tMóI");
            }
            else if (item.___x___x_x___x____xxxxx is
                     _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_
                         .ExternalUrl or
                     _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_
                         .InternalUrl or
                     _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_
                         .WebPage)
            {
                text = DecodeString("Ó`bx\u007FG[", "]ë\"\u0093\u0017^/Ì");
            }
            else
            {
                // Path.GetExtension keeps the leading dot and returns an empty string when there
                // is no extension, so every extensionless item shares one entry.
                text = Path.GetExtension(path: item.__xxx_xxxx__x____);
            }

            string iconData;
            lock (SyncRoot)
            {
                if (IconCache.ContainsKey(key: text))
                {
                    iconData = IconCache[key: text];
                }
                else
                {
                    // Drops one leading character when it matches the decoded one-character
                    // string, before the rest is used to build the icon path.
                    string extension = text.StartsWith(
                                           DecodeString("\u0010", "\u0083B\u001FYdDT"))
                                           ? text.Substring(startIndex: 1)
                                           : text;

                    string iconPath =
                        _xxxxxxxx_xx__x___xx_x__.___xxxx_xx_xxx_xxx___xxx._xxxx_x_xxx__x__x___x_x(
                            DecodeString("#2719", "") + extension);

                    iconData =
                        _x___x__xx_xx_xxx_x_xx__.__xxx__x_x_x______xx(
                            _x__x___xxxxxx__x_xxxxxx._xxxxx_xx_xx_xxxxxx___x_(
                                item, 64), iconPath, -1);

                    // Adding under the same lock as the ContainsKey check keeps two threads from
                    // inserting the same key.
                    IconCache.Add(key: text, value: iconData);
                }
            }

            return DecodeString("/9;;_C\\", "êqÆ&a+¹\u001F\u000Cý") + iconData;
        }

        /// <summary>
        /// Same scheme as in the canvas: the first four key characters are summed into a seed, and
        /// each character is XORed with (seed + 7·index) mod 255.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(value: chars);
        }
    }
}
