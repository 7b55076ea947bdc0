/*
 * Builds an image reference string for an entry, sharing one cached result per entry kind or file
 * extension. GetImageReference first picks a key from the entry's link type. Void entries may
 * instead return an existing temp file built from the entry value, with no caching. Other cases
 * look the key up in a static dictionary under a lock. On a miss, the entry's 64-pixel image and a
 * temp-file name go to a helper whose string result is stored. All string literals are passed
 * through Decode at run time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LinkEntry = WelreLio.___xx_xxx_________xx_x__._xx_x___xx____x_x_x_x;
using LinkType = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx;
namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    // Resolves the thumbnail image reference for an entry, caching one image per entry kind.
    public class EntryImageSource
    {
        /// <summary>
        /// Guards _cache, so the whole check-then-add step is atomic; two callers with the same key
        /// cannot both reach Dictionary.Add, which throws on a duplicate key.
        /// </summary>
        private static object _cacheLock = new object();

        /// <summary>
        /// Keyed by a fixed kind name or a file extension; nothing here ever removes an entry, so
        /// results live as long as the process.
        /// </summary>
        private static readonly Dictionary<string, string> _cache = new Dictionary<string, string>();

        public static string GetImageReference(LinkEntry entry)
        {
            string resource;
            string key;
            // Only Void entries can bypass the cache: a matching prefix gets a fixed key,
            // otherwise an existing derived temp file is returned directly.
            if (entry.___x_xxx_xx_xxx_xx____xx == LinkType.Void)
            {
                if (entry._xxxxx______xxx_.StartsWith(Decode("{|MGFVz", "B¥DéÂ\u009B\u0013)=´")))
                {
                    key = Decode("\u009CÕÞ¯¡\u00A0´", "6ï#h\u001Fuõ");
                }
                else
                {
                    resource = _xxx_x__x__x__xxxx__xx__.TempFiles.__x_xx_x_x____x_____x_x_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_._xxx___x__xxxx_xxxx_xxx(entry._xxxxx______xxx_));
                    if (File.Exists(resource))
                    {
                        return Decode("SU//kwp", " -1¶á\u0006*") + resource;
                    }

                    key = Decode("", "5\u0080\u0085*M");
                }
            }
            else if (entry.___x_xxx_xx_xxx_xx____xx == LinkType.Directory)
            {
                key = Decode("Ç\u0092\u0099l", "\u0091(Jæ");
            }
            else if (entry.___x_xxx_xx_xxx_xx____xx == LinkType.Unknown || entry.___x_xxx_xx_xxx_xx____xx == LinkType.File ||
                     entry.___x_xxx_xx_xxx_xx____xx == LinkType.Pdf)
            {
                key = Decode("Æ\u0094\u0096mljd", "");
            }
            else
            {
                // Any other type falls back to the path's extension, so all entries sharing an
                // extension share one cached image.
                key = Path.GetExtension(entry._xxxxx______xxx_);
            }

            lock (_cacheLock)
            {
                if (Enumerable.Contains(_cache.Keys, key))
                {
                    resource = _cache[key];
                }
                else
                {
                    string trimmed;
                    // Only the temp-file name loses this leading character; the cache keeps the
                    // untrimmed key.
                    if (key.StartsWith(Decode("%", "\rá±j\u0007£\u0003²")))
                    {
                        trimmed = key.Substring(1);
                    }
                    else
                    {
                        trimmed = key;
                    }

                    var cacheName = _xxx_x__x__x__xxxx__xx__.TempFiles.__xx________xx___x__x(
                        Decode("pCH@j", "Å×»¿jT") + trimmed);
                    resource = _____x_____xxx_xx_x_.__xx__xx_x_x_xx___xxxxx_
                        (__x_xxx__xx__xx__x__x__.__x_x___x___x________xx(entry, 64), cacheName, -1);
                    _cache.Add(key,
                        resource);
                }
            }

            // Cache hits and misses return the same decoded prefix before the resource.
            return Decode("53\r\rUYR", "4}8i?\\\u0019\u0087") + resource;
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of the key's first four chars; char i is XORed with (seed + 7*i)
            // % 255, so with seed 100 the masks run 100, 107, 114 and wrap to 55 at i = 30, and
            // decoding twice with one key restores the text.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
