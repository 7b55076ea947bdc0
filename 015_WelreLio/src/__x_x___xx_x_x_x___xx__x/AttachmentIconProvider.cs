/*
 * Picks a lookup id from the attachment kind: a fixed id for web links, custom items and folders,
 * and the file extension for everything else. Under a shared lock it maps that id to an icon path
 * through a static cache that is filled on first use, and returns a decoded prefix plus that path.
 * Web links whose text lacks a given decoded prefix first try an icon file derived from the link
 * itself, and return it directly when it exists, bypassing the cache.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AttachmentInfo = WelreLio._xxxxx_xxxx__x_xx____x.__x_x_____xxxxxx_x_xx___;
using AttachmentKind = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public class AttachmentIconProvider
    {
        public static string GetIconUrl(AttachmentInfo attachment)
        {
            string id;

            if (attachment.__x___x___x_xxxx_xxx_xx_ == AttachmentKind.WebLink)
            {
                if (attachment._x_x__xxxxx________xxx.StartsWith(DecodeText("þûÈÄÛÙ\u0087", "ìq©\u008BïÙiHît")))
                {
                    id = DecodeText("", "A«kæeíiZ}\u0008½");
                }
                else
                {
                    // A local file path is derived from the link. When that file exists, its path
                    // is returned with the prefix and never enters the cache.
                    string iconFilePath = __x_xx___x__xxx____xx_.__xxx_x_xxxx_x_____x____._x_xx_xxx__x_xx__xxxxxxx(WelreLio._x_x_xxx__x____x_xx_xx._x___xx_xxx_xxx_xx_x__x._xxx_xx__x__x_xx__xxx_x(attachment._x_x__xxxxx________xxx));
                    if (File.Exists(iconFilePath))
                    {
                        return DecodeText("üÈÄÊ\u008C\u0092ë", "1¶ÁðÇ\u0094") + iconFilePath;
                    }

                    id = DecodeText("\u001455\"", "");
                }
            }
            else if (attachment.__x___x___x_xxxx_xxx_xx_ == AttachmentKind.Custom)
            {
                id = DecodeText("", "=lÄö\u000B\n]¸êQ\u00AD");
            }
            else if (attachment.__x___x___x_xxxx_xxx_xx_ == AttachmentKind.InternalFolder || attachment.__x___x___x_xxxx_xxx_xx_ == AttachmentKind.ExternalFolder || attachment.__x___x___x_xxxx_xxx_xx_ == AttachmentKind.FolderLink)
            {
                id = DecodeText("Á\u0095\u0095nmue", "");
            }
            else
            {
                // Path.GetExtension yields an empty string for names without an extension, so all
                // such files share one cache entry.
                id = Path.GetExtension(attachment._x_x__xxxxx________xxx);
            }

            // The lookup and the Add happen inside one lock. This stops two threads from both
            // missing the same key and then both adding it, which would make Dictionary.Add throw.
            lock (CacheLock)
            {

                string cachedPath;
                if (IconPathCache.Keys.Contains(id))
                {
                    cachedPath = IconPathCache[id];
                }
                else
                {
                    string extension;
                    if (id.StartsWith(DecodeText("(", "¶\n«\u0099°.\u001DYÓ!k")))
                    {
                        extension = id.Substring(1);
                    }
                    else
                    {
                        extension = id;
                    }

                    string iconPath = __x_xx___x__xxx____xx_.__xxx_x_xxxx_x_____x____.__xx__xxxxx___x_x__x_x_(DecodeText("5\0\u0005\u001F'", "!°ÔµåïRZt¨\u0013¥9\u0001G·") + extension);
                    // The cache is keyed only by id. The 64-pixel image from the first attachment
                    // with a given id therefore decides the stored path for every later attachment
                    // with that id.
                    cachedPath = _xxxxxxxxxxx_xx_x___xx_x._x_____xx_xx_x__x___x__(______xxx_x__xxxxxxx_x_x.__x__x_x_____x__x___xxx_(attachment, 64), iconPath, -1);
                    IconPathCache.Add(id, cachedPath);
                }

                id = cachedPath;
                return DecodeText("ÉßÑ¡ñýö", "ð:e\u001F\u001D¥s") + id;
            }
        }

        private static object CacheLock = new object();
        private static readonly Dictionary<string, string> IconPathCache = new Dictionary<string, string>();

        /// <summary>
        /// Reverses a character XOR. The seed is the sum of the key's first four characters, cut to
        /// 16 bits by the char cast. Each character is XORed with (seed + index * 7) % 255, because
        /// % binds tighter than ^. With a seed of 300, index 2 uses 314 % 255 = 59.
        /// </summary>
        private static string DecodeText(string encoded, string key)
        {
            char seed =
              (char)(key[0] +
                      key[1] +
                      key[2] +
                      key[3]);

            char[] chars = encoded.ToCharArray();

            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] =
                  (char)(chars[index] ^
                          (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }
}
