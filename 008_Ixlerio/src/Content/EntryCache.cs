/*
 * Keeps one shared cache of entries, keyed by normalized root and path and guarded by a single
 * lock. Get creates an entry on first request, and it calls the same method on new and cached
 * entries before returning them. A background task started by the private constructor wakes every
 * second and calls a method with false on entries that pass a flag and threshold test. Invalidate
 * calls that method with true on every entry whose key starts with a given prefix. Get, the loop
 * and Invalidate all hold _syncRoot, so the dictionary is never enumerated while being written.
 */
using System.Web;
using WelreLio._xx_x_C_____x__x__x___.__x__x___x__xxx_;

namespace Ixlerio.Content
{
    public class EntryCache
    {
        public ___xxx_x_x___xx_x___x_x? Get(string? path, string root)
        {
            // A null path is logged and yields null without touching the cache.
            if (path == null)
            {
                Log.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___
                                                               .__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                                                                    Decode("\u0091¸\u0090¢\u009F\u0098fmIyoeOVK%4=u.\u0006\t\u0014\u0011\tãé´ú\u0082ÛÕÆË\u00A0¿§ú\u0087\u0087\u009DÖ\u009C%bfvM\u0008NRY6.!*NG'\u0012\u0012ìøøöø\u0088", "|\u009EAz\r-ÖÉ"), Array.Empty<object>()),
                                                               29);
                return null;
            }

            lock (_syncRoot)
            {
                // Lookup and insert happen under one lock, so concurrent requests for the same key
                // receive the same entry.
                var key = BuildKey(root, path);
                if (_entries.ContainsKey(key))
                {
                    _entries[key]._xx__x_xx__x_____xx___x_();
                    return _entries[key];
                }

                var entry = new ___xxx_x_x___xx_x___x_x(path, root);
                entry._xx__x_xx__x_____xx___x_();
                _entries[key] = entry;
                return entry;
            }
        }

        /// <summary>
        /// Converts backslashes to forward slashes and joins root and path with a one-character
        /// separator. A null or empty root gives the normalized path alone. With trimSuffix, the
        /// path is first cut where a marker character occurs.
        /// </summary>
        private string BuildKey(string root, string path, bool trimSuffix = false)
        {
            if (trimSuffix && path.Contains(Decode("£", "æ,\u000Cav_¡\u001Be"))) path = path.Remove(path.IndexOf(Decode("?", "R\t×è'\u0012¾s¹")));
            if (string.IsNullOrEmpty(root)) return path.Replace('\\', '/');

            return root.Replace('\\', '/') + Decode("ù", "û©»P¥â{k") + path.Replace('\\', '/');
        }

        private Dictionary<string, ___xxx_x_x___xx_x___x_x> _entries = new Dictionary<string, ___xxx_x_x___xx_x___x_x>();
        /// <summary>
        /// The constructor is private, so the static Instance is the only cache. Building it starts
        /// the expiry loop.
        /// </summary>
        private EntryCache() => StartExpiryLoop();

        private object _syncRoot = new object();

        public static readonly EntryCache Instance = new EntryCache();

        static string Decode(string cipherText, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = cipherText.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        private static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Log = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(Decode(";³à&ÝW\u000EA", "áÐÜ²`w4ÅÑ"));


        /// <summary>
        /// Loops until an exception escapes. That exception is logged, and the loop does not
        /// restart, so no further expiry passes run.
        /// </summary>
        private void StartExpiryLoop()
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        lock (_syncRoot)
                        {
                            foreach (var entry in _entries.Values)
                            {
                                // Unflagged entries whose value exceeds the EditorDrawingSettings
                                // limit are called with false. Nothing is removed from the
                                // dictionary here.
                                if (!entry._x__xx_____xx_x___x___xx && entry.____x_x__x_x_____xx__ > EditorDrawingSettings.__x__xxx_xxx__xx_xxxxx)
                                {
                                    entry._xx_x_x_x____xxxx_x_(false);
                                }
                            }
                        }

                        // The sleep sits outside the lock, so Get and Invalidate are not blocked
                        // between passes.
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                catch (Exception exception)
                {
                    Log.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___
                                                                   .__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                                                                        Decode("\u0091¸¦º¹ºÎáÐÃ÷úõöøúüþ\u0002\u0004ÿºÀßëøúÊü\u0011ÿ\u00062\u000E\n\u0012\u001D", "\u0087á\uE39E\uE2B4\u008C\u0143\u013F\u0115\u0119X¹̱¨£¥§©¿·\u00B0\u00B2¤£»¸ðÌ£µ¼èÿùü\u00BA­¡ÀÆ»¾ÀÂÄÆ\u00BCý×ó\u00BFþ«¡¸í¢ú \u0012 Òóùöùö\u00D0\u00DB") + exception, Array.Empty<object>()),
                                                                   97);
                }
            });
        }


        /// <summary>
        /// Uses the trimmed key as a prefix and calls the method with true on every matching entry.
        /// The entries stay in the dictionary.
        /// </summary>
        public void Invalidate(string path, string root)
        {
            var keyPrefix = BuildKey(root, path, true);
            lock (_syncRoot)
            {
                foreach (var key in _entries.Keys)
                {
                    if (key.StartsWith(keyPrefix))
                    {
                        _entries[key]._xx_x_x_x____xxxx_x_(true);
                    }
                }
            }
        }
    }
}
