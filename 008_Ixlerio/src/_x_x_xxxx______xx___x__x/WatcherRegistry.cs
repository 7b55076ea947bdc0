/*
 * Process-wide singleton that caches watcher objects under a key built from root and path.
 * GetWatcher returns the cached watcher or creates and stores one, and makes the same call on it
 * in both cases. A background loop started by the constructor wakes every second and calls one
 * member with false on each watcher whose flag is false and whose counter exceeds a threshold,
 * while Invalidate calls that member with true on every watcher whose key starts with a given
 * prefix. Every dictionary access holds syncRoot.
 */
namespace Ixlerio._x_x_xxxx______xx___x__x
{
    public class WatcherRegistry
    {
        public ___xxxxx_x_x__x___xx__xx GetWatcher(string path, string root)
        {
            if (path == null)
            {
                // A null path is logged and returns null without touching the cache.
                Log.__xxx__xx_x____xx__x_xx(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(Decode("6\u001D\u000BÏàõüÇïßÅÿ¡¨¡¿\u0092\u009BÏ\u0084\u0098fizlDL\u000FW\u001D6.#,\u0005\u0014\u001AU\u001Aìø±ù¿ÈØØ×â¨´³¬\u0080\u009F\u0080Ô\"@wyqWE]]o", "")));
                return null;
            }
            lock (syncRoot)
            {
                // Backslashes become forward slashes in the key, so the same path spelled with
                // either separator shares one entry.
                string key = BuildKey(root, path);
                if (watchers.ContainsKey(key))
                {
                    watchers[key]._x_x_xxxxx__xxx__x______();
                    return watchers[key];
                }
                ___xxxxx_x_x__x___xx__xx watcher = new ___xxxxx_x_x__x___xx__xx(path, root);
                watcher._x_x_xxxxx__xxx__x______();
                watchers[key] = watcher;
                return watcher;
            }
        }
        /// <summary>
        /// Returns the path alone when root is null or empty, and otherwise root, a decoded
        /// separator and path, with every backslash turned into '/'. Example: root "C:\d" and path
        /// "x\y" give "C:/d", the separator, then "x/y". With trimWildcard, the path is first cut
        /// at the first occurrence of a decoded marker.
        /// </summary>
        private string BuildKey(string root, string path, bool trimWildcard = false)
        {
            if (trimWildcard && path.Contains(Decode("\u0095", "Ã´\u00086É{Ãg@34")))
            {
                path = path.Remove(path.IndexOf(Decode("º", "@\u0090ceqï*®")));
            }
            if (string.IsNullOrEmpty(root))
            {
                return path.Replace('\\', '/');
            }
            return root.Replace('\\', '/') + Decode("=", "\u000C®3$\u0087«Óù\u009E2©") + path.Replace('\\', '/');
        }

        private System.Collections.Generic.Dictionary<string, ___xxxxx_x_x__x___xx__xx> watchers = new System.Collections.Generic.Dictionary<string, ___xxxxx_x_x__x___xx__xx>();
        private object syncRoot = new object();
        /// <summary>
        /// Private, so the only registry is Instance, and the monitor loop starts exactly once,
        /// when Instance is initialised.
        /// </summary>
        private WatcherRegistry()
        {
            StartMonitor();
        }
        private void StartMonitor()
        {
            // The loop runs on the thread pool for the life of the process. It holds syncRoot only
            // while scanning and sleeps 1000 ms outside the lock, so GetWatcher and Invalidate can
            // run between passes. Any exception is logged and ends the loop for good.
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        lock (syncRoot)
                        {
                            foreach (___xxxxx_x_x__x___xx__xx watcher in
                                watchers.Values)
                            {
                                if (watcher._xxxx__x__x_xxxxxx_xx__ == false && watcher
                                    ._xxxxxxxxx__xxxx_xxxxxx_ > ___xxxxxxxx__xx_x_x___
                                    .__x__xx___x_x__x__x__xx)
                                {
                                    watcher._x_xxxx_x__x_x_x_x__x_xx(false);
                                }
                            }
                        }
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                catch (System.Exception ex)
                {  Log.__xxx__xx_x____xx__x_xx(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(Decode("ôÀÜ£½\u00A0²\u008D\u0087Ð\u009E\u0090&FqaC`]VY \u000124\0\u000F\n\u0004S×ÿóëÔãÇÆÌ¬¹°´\u008B\u008E\u009F\u0091\u009Ag01", "«YDh\u0006") + ex));
                }
            });

        }

        /// <summary>
        /// The prefix is built with trimWildcard, so every key starting with it matches; for
        /// example, prefix "r/a" matches "r/a/b" and also "r/ab". StartsWith here uses the default
        /// culture-sensitive comparison.
        /// </summary>
        public void Invalidate(string path, string root)
        {
            string prefix = BuildKey(root, path, true);
            lock (syncRoot)
            {
                foreach (string key in watchers.Keys)
                {
                    if (key.StartsWith(prefix))
                    {
                        watchers[key]._x_xxxx_x__x_x_x_x__x_xx(true);
                    }
                }
            }
        }

        /// <summary>
        /// Same XOR routine as the other files; the key must have at least four characters.
        /// </summary>
        private static string Decode(string
            text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Static initializers run in text order, so Log is set before the Instance initializer
        /// below runs the constructor and starts the monitor that may log.
        /// </summary>
        private static readonly WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.ILogger
            Log = WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.___x__xx_x_____x__x_x.GetLogger(Decode("VAQS\u0017\r(*00M!\u0014\u0002\u001EÏàõüÇäÑÙß¢©¡", "'ÁOäá\u0017ÓÂ]"));
        public static readonly WatcherRegistry
            Instance = new WatcherRegistry();
    }

}
