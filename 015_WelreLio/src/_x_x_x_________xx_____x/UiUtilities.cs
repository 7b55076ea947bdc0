/*
 * Turns an attachment into an icon source string, which is a fixed prefix followed by either a
 * file path or encoded image data. GetIconSource first picks a key from the attachment's kind. It
 * uses fixed keys for URLs, web pages and directories, and the extension for other kinds. A URL
 * whose derived local file exists returns that path at once and skips the cache. For all other
 * keys, a static cache guarded by a lock holds one encoded 64-pixel image per key. A miss renders
 * the image, saves it under a file name made from the key, and caches the result.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace WelreLio._x_x_x_________xx_____x
{
    public class UiUtilities
    {
        /// <summary>
        /// Shared by every caller and thread, so all reads and writes go through _iconCacheLock.
        /// Entries are never removed.
        /// </summary>
        private static Dictionary<string, string?> _iconCache = new Dictionary<string, string?>();
        private static object _iconCacheLock = new object();

        public static string GetIconSource(WelreLio._xx__xx__x_x_x___x__xxx_._x_x_xxx__x_xxx__x_xx__ attachment)
        {
            string iconKey;
            if (attachment._xxx_x_xxx___xx__xxx_xx_ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.ExternalUrl)
            {
                if (attachment._xx_xx___xx_xx__x__x_x_.StartsWith(Decipher("", "")))
                {
                    iconKey = Decipher("Ù\u0096bc}lp", "\u0087H6î\\À4¬Ô¯p\u0007");
                }
                else
                {
                    var pathName = __x_xxx_xx_x_xxxxxxxx_.__x_xx____xx_xx_____x__x._x____x______x_x_x_xxx_(WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.____xxx__x_x____xx_x_xxx(attachment._xx_xx___xx_xx__x__x_x_));
                    // This early return skips the cache, so the file is checked again on each
                    // call.
                    if (File.Exists(pathName))
                    {
                        return Decipher("LXTZ|b{", "éÅ\u001D]pò") + pathName;
                    }
                    iconKey = Decipher("'djs", "ª\u008Eìãq\u001B");
                }
            }
            else if (attachment._xxx_x_xxx___xx__xxx_xx_ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.WebPage)
            {
                iconKey = Decipher("0GJ^", "");
            }
            else if (attachment._xxx_x_xxx___xx__xxx_xx_ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.InternalDirectory ||
                attachment._xxx_x_xxx___xx__xxx_xx_ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.ExternalDirectory ||
                attachment._xxx_x_xxx___xx__xxx_xx_ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.SubDirectory)
            {
                iconKey = Decipher("\u008EÌÞÔÛ£¿", "¸s²Ä8â\u0019\u008EUÊ");
            }
            else
            {
                // Attachments with the same extension share one cached icon.
                iconKey = Path.GetExtension(attachment._xx_xx___xx_xx__x__x_x_);
            }
            // Lookup and insertion sit in one lock, so two threads cannot both miss the same key
            // and then clash in Dictionary.Add, which throws on duplicates.
            lock (_iconCacheLock)
            {
                if (_iconCache.Keys.Contains(iconKey))
                {
                    return Decipher("\n\u001A\u0016ä²\u00A0¹", "\"ÊÏ¯P¾m") + _iconCache[iconKey];
                }
                string id;
                // A key starting with this one-character prefix has it removed, so the saved file
                // name uses the rest of the key.
                if (iconKey.StartsWith(Decipher("Â", "\u009Cwuc-")))
                {
                    id = iconKey.Substring(1);
                }
                else
                {
                    id = iconKey;
                }
                string fileNameToSave = __x_xxx_xx_x_xxxxxxxx_.__x_xx____xx_xx_____x__x.___x_x__x____x_x_xx___xx(Decipher("àóøðú", "¾î½\u001EÕæ") + id);
                // The image is rendered at 64 pixels on every miss, whatever size the caller later
                // shows.
                var iconPicture = ___x_xx___xxxxxxx__x_x_.___x___x__x__xx_x__xx___(attachment, 64);
                string encodedData = _xx_x_xxx___xx____xx._xxx__x_____x_x__xxxx__(iconPicture, fileNameToSave, -1);
                // An exception from rendering or encoding leaves the key uncached, so the next
                // call tries again.
                _iconCache.Add(iconKey, encodedData);
                return Decipher("\n\u001A\u0016ä²\u00A0¹", "\"ÊÏ¯P¾m") + encodedData;
            }
        }
        /// <summary>
        /// This cipher is different from Base64
        /// </summary>
        private static string Decipher(string input, string keySource)
        {
            char key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);
            char[] result= input.ToCharArray();
            for (int charIndex = 0; charIndex < result.Length; charIndex++)
            {
                char chr = result[charIndex];
                chr = (char)(chr ^ ((key + (charIndex * 7)) % 255));
                result[charIndex] = chr;
            }
            return new string(result);
        }
    }
}
