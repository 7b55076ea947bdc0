/*
 * Keeps one shared cache of entries, reached through the static Instance and keyed by a root and
 * path with slashes normalized. GetEntry reuses or creates an entry and locks it. A background
 * task started by the private constructor releases unlocked entries that have been idle too long.
 * Invalidate releases every entry whose key starts with a given prefix. Every dictionary access
 * happens under _syncRoot.
 */
using CacheEntry = Ixlerio._xx_xxx__x_x____x__xx_xx.CachedNoteImage;
namespace DocumentRendering.Formatting
{
    public class FileCache
    {
        /// <summary>
        /// Declared before Instance, so static initialization sets the logger before the
        /// constructor's task can log.
        /// </summary>
        private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(
            Unscramble("", "¸%òôäÛ¼\u008E\u009CkZ\u0086¿"));

        public CacheEntry GetEntry(string path, string root)
        {
            if (path == null)
            {
                Log.
                    Error(
                        WelreLio.Sys.Logging.LogText.Format(
                            Unscramble("òÙ·\u0083¼¹¸\u0083«\u009B\u0089BnujzU^\u0014I'*5>(\0\u0008S\u001B¡úêçèÁØÆ\u0099¦¨¼õ½Ã\u0084\u0084\u0094l'oqxQOBK\u0011f\u000435\r\u001B\u0019\u0019\u0019«", ""), System.Array.Empty<object>()));
                return null;
            }
            // Both the hit path and the miss path call Lock before returning, so the cleanup loop
            // skips the entry while IsLocked stays true.
            lock (_syncRoot)
            {
                string key = BuildKey(root, path);
                if (_entries.ContainsKey(key))
                {
                    _entries[key].Lock();
                    return _entries[key];
                }
                CacheEntry entry = new CacheEntry(path, root);
                entry.Lock();
                _entries[key] = entry;
                return entry;
            }
        }
        private string BuildKey(string root, string path, bool trim = false)
        {
            if (trim && path.Contains(Unscramble("\u0010", "")))
            {
                path = path.Remove(path.IndexOf(Unscramble("ç", "")));
            }
            // Backslashes become forward slashes in both root and path, so the same file written
            // with either separator maps to one key.
            if (string.IsNullOrEmpty(root))
            {
                return path.Replace('\\', '/');
            }
            return root.Replace('\\', '/') + Unscramble(">", "³¦Çî") + path.Replace('\\', '/');
        }
        /// <summary>
        /// Instance is the only object built. Field initializers run before this body, so the task
        /// already sees _entries and _syncRoot.
        /// </summary>
        private FileCache()
        {
            StartCleanup();
        }
        private System.Collections.Generic.Dictionary<string, CacheEntry> _entries =
            new System.Collections.Generic.Dictionary<string, CacheEntry>();

        private object _syncRoot = new object();
        private void StartCleanup()
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        lock (_syncRoot)
                        {
                            foreach (CacheEntry entry in _entries.Values)
                            {
                                // An entry is released only when it is unlocked and idle past the
                                // editor option. The pass repeats about once a second, holding the
                                // lock throughout.
                                if (!entry.IsLocked && entry.IdleSeconds >
                                    Ixlerio.EditorOptions.____x__xx_xxx__xx__xxx_)
                                {
                                    entry.Release(false);
                                }
                            }
                        }
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Error(WelreLio.Sys.Logging.LogText.Format(Unscramble("", "") + $"{ex}", System.Array.Empty<object>()));
                }
            });
        }

        public void Invalidate(string path, string root)
        {
            string key = BuildKey(root, path, true);
            lock (_syncRoot)
            {
                foreach (string item in _entries.Keys)
                {
                    // Prefix matching lets one call release every entry whose key begins with the
                    // given root and path.
                    if (item.StartsWith(key))
                    {
                        _entries[item].Release(true);
                    }
                }
            }
        }

        private static string Unscramble(string value, string seed)
        {
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] charArray = value.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char)(charArray[i] ^ (key + (i * 7)) % 255);
            }

            return new string(charArray);
        }
        public static readonly FileCache Instance =
            new FileCache();
    }
}
