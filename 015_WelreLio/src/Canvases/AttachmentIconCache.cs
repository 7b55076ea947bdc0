/*
 * Builds icon URIs for attachments and caches one saved icon file per category, so attachments of
 * the same kind reuse a single image on disk. GetIconUri first picks a cache key from the
 * attachment type. Web links may instead return an existing favicon file directly. On a cache miss
 * it renders the icon, saves it under a path derived from the key, and remembers the saved path.
 * Decode turns the literal strings it needs into text at run time.
 */
using System.Collections.Generic;
using System.Linq;
using Xwt;
using System.IO;
using Xwt.Drawing;
using WelreLio.Model;
using WelreLio.Desktop;

namespace WelreLio.Canvases
    {
    public class AttachmentIconCache
        {
        /// <summary>
        /// Static lock shared by all callers, guarding iconPaths so concurrent lookups cannot add
        /// the same key twice.
        /// </summary>
        private static object cacheLock = new object();
        /// <summary>
        /// Maps a cache key to the saved icon file path; lives for the whole process and is never
        /// pruned.
        /// </summary>
        private static readonly Dictionary<string, string> iconPaths = new Dictionary<string, string>();
        public static string GetIconUri(WelreLio.Model.Attachment attachment)
            {
            string iconPath;
            string cacheKey;
            if (attachment.Type == Model.AttachmentInfo.AttachmentType.WebLink)
                {
                // Links with this prefix all share one fixed key, so they never look up a per-host
                // favicon.
                if (attachment.Location.StartsWith(Decode("mfgyhL\u0010", "ËñëVÒ:õ¸")))
                    {
                    cacheKey = Decode("F\u001F\u0018éëúú", "q\u0003í\tà\u0087");
                    }
                else
                    {
                    iconPath = DesktopPlatform.Paths.GetCachedFaviconPath(Utilities.UrlHelper
                                                                            .GetHost(attachment.Location));
                    // A favicon already on disk is returned at once and is not cached; it is
                    // checked again on every call.
                    if (System.IO.File.Exists(iconPath))
                        {
                        return Decode("°´\u0088\u008EÈÖ.", "\u00895Z½") +
                               iconPath;
                        }

                    cacheKey = Decode("Ý\u0082\u008Cj", "©=\\\u00ADl\u0099");
                    }
                }
            else if (attachment.Type == Model.AttachmentInfo.AttachmentType.BrainLink)
                {
                cacheKey = Decode("7BIC", "cö\u0081>Ïö»\u009C");
                }
            else if (attachment.Type == Model.AttachmentInfo.AttachmentType.InternalFolder ||
                     attachment.Type ==
                     Model.AttachmentInfo.AttachmentType.ExternalFolder ||
                     attachment.Type ==
                     Model.AttachmentInfo.AttachmentType.FolderShortcut)
                {
                // All three folder kinds share one key and therefore one icon.
                cacheKey = Decode("ÔggcrxV", "]É¨*");
                }
            else
                {
                // Other attachments are keyed by extension, so the first file seen with a given
                // extension decides the icon for every later file with that extension.
                cacheKey = Path.GetExtension(attachment.Location);
                }

            lock (cacheLock)
                {
                if (iconPaths.Keys.Contains(cacheKey))
                    {
                    iconPath = iconPaths[cacheKey];
                    }
                else
                    {
                    // Strips a one-character leading marker from the key, when present, before it
                    // becomes part of the cache file name.
                    string extension = cacheKey.StartsWith(Decode("×",
                        "" + ((char) 230) + 0x8a.ToString() +
                        "" + ((char) 137) + 0xf4.ToString() +
                        "")) ? cacheKey.Substring(1) : cacheKey;
                    string path = DesktopPlatform.Paths.GetCacheFilePath(Decode("\"16\u000E8",
                                                                     "Ì¨\u0005Ðµ") + extension);
                    // Renders a 64-pixel icon for this attachment and stores whatever path
                    // SaveToFile returns, which may differ from the requested path.
                    iconPath = ImageUtilities.SaveToFile(AttachmentHelper.GetIcon(attachment, 64),
                        path, -1);
                    iconPaths.Add(cacheKey, iconPath);
                    }

                return Decode("", "\u0094Mk+!Lô\u009E") +
                       iconPath;
                }
            }
        /// <summary>
        /// Each output character is the input character XORed with (seed + i*7) % 255, where seed
        /// is the sum of the first four key characters; the key needs at least four characters and
        /// the rest are ignored. With a seed of 100, the masks for positions 0, 1 and 2 are 100,
        /// 107 and 114.
        /// </summary>
        private static string Decode(string encoded, string key)
            {
            char seed = (char) (key[0] + key[1] +
                                               key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                {
                chars[i] = (char) (chars[i] ^
                                                                    (seed +
                                                                     i * 7) % 255);
                }

            return new string(chars);
            }
        }
    }
