/*
 * Keeps a single shared cache of _x_x__x___xx_xx_xx__xxx objects keyed by normalized base and
 * resource paths. Lookups reuse or create an entry and call _x__xxxx_x__x__xx_xxx_xx on it. The
 * touch method calls _x_xxx__x_x_xxxxxxx__xxx(true) on every entry whose key starts with a path. A
 * background loop, started with the static instance, calls _x_xxx__x_x_xxxxxxx__xxx(false) once a
 * second on entries that meet its idle test. All access to the dictionary goes through _lock.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixlerio.____x_xx____xxxxxx___x;
using WelreLio._x_______xxx_xxx__x_x_;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;

namespace Ixlerio.____xxxxx_xx_xxx_x__x_x
{
    public class _______xx____x_xxx_xx_x_
    {
        private static readonly ILogger Log = _xx___x_xx__x___x_x_x_x.GetLogger(Decode("EpfB\u0004|W[#!z\u0010\u0007\u0013\u0011>\u0013äëö×ÀÆÎÑØ¶", ""));
     
        /// <summary>
        /// Returns the cached object for this path pair, or creates and caches one. basePath may be
        /// null or empty, in which case the key is the resource path alone.
        /// </summary>
        public _x_x__x___xx_xx_xx__xxx _x_x__xx_xx__x_x__x_xxx_(string resourcePath, string basePath)
        {
            // Ignore nil
            if (resourcePath == null)
            {
                // A null resourcePath is logged, and nothing is cached or created.
                Log._____x___x___xx_xx_xx_x_(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("¨\u0093\u0089Lar}Dn@D| / <\u0013\u0014N\u0007\u0019àïøîúÂ\u008DÕ\u009B°¬¡¢»\u0096\u0098Ó\u009Cm{0v>KY_Va)+2/\u0001\u0018\u0001W\u00A0ÎéûóÑÃßß\u0091", ""), Array.Empty<object>()), 29);
                return null;
            }

            lock (_lock)
            {
                // The query part is kept here, so two requests that differ only in it get separate
                // entries.
                string key = GetKey(basePath, resourcePath, false);

                // Factory method
                if (_redirectors.ContainsKey(key))
                {
                    // Existing and new entries both get this call before being returned.
                    _redirectors[key]._x__xxxx_x__x__xx_xxx_xx();
                    return _redirectors[key];
                }
                _x_x__x___xx_xx_xx__xxx redirector = new _x_x__x___xx_xx_xx__xxx(resourcePath, basePath);
                redirector._x__xxxx_x__x__xx_xxx_xx();
                _redirectors[key] = redirector;
                return redirector;
            }
        }

        /// <summary>
        /// Get a suitable key for a base path and a resource path
        /// </summary>
        /// <param name="basePath">Codebase path, example "PathInCodebase/myfile.svg"</param>
        /// <param name="resourcePath">Relative resource path on hard drive, example "MyProject/PathInCodebase/myfile.svg"</param>
        /// <param name="stripQuery">Whether to cut off the query string section</param>
        private string GetKey(string basePath, string resourcePath, bool stripQuery = false)
        {
            // Should we also remove query string section?
            if (stripQuery == true)
            {
                if (resourcePath.Contains(Decode("R", "ªAl\u00193ÝÙ5Bâ\tEX")))
                {
                    resourcePath = resourcePath.Remove(resourcePath.IndexOf(Decode("\u0002", "")));
                }
            }

            // no basepath?
            if (string.IsNullOrEmpty(basePath))
            {
                // Backslashes become forward slashes, so both separator styles produce the same
                // key.
                return resourcePath.Replace('\\', '/');
            }

            // Make simple path here and return
            return basePath.Replace('\\', '/') + Decode("\u0002", "\u0006j×änÍï+¤") + resourcePath.Replace('\\', '/');
        }
        /// <summary>
        /// Read and written by both the request path and the cleanup loop, always under _lock.
        /// </summary>
        private Dictionary<string, _x_x__x___xx_xx_xx__xxx> _redirectors = new Dictionary<string, _x_x__x___xx_xx_xx__xxx>();

        private object _lock = new object();

        /// <summary>
        /// Start the destroyer task
        /// </summary>
        private _______xx____x_xxx_xx_x_()
        {
            // Runs only when the static instance below is built, so only one cleanup loop exists.
            StartCleanupTask();
        }

        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Task that destroyes unused redirectors after a period
        /// </summary>
        private void StartCleanupTask()
        {
            // Runs for the life of the process. An exception is logged and ends the loop, after
            // which no more cleanup happens.
            Task.Run(() =>
            {
                // Clean every 1000 ms
                try
                {
                    while (true)
                    {
                        // The lock is held only for the scan. The one-second sleep happens outside
                        // it, so callers are not blocked while the loop waits.
                        lock (_lock)
                        {
                            // Find all redirectors ready for destruction
                            List<_x_x__x___xx_xx_xx__xxx> expired = new List<_x_x__x___xx_xx_xx__xxx>();
                            foreach (_x_x__x___xx_xx_xx__xxx redirector in _redirectors.Values)
                            {
                                // Destroy Unused
                                if (redirector._x___xxx____x_x_xxxxxx__ == false && redirector._x_____xxxxxx_xx_x___xx_ > _______xxx___xxxx_x_x_.__xxx_x___x_xx__xx___xx)
                                {
                                    // Entries stay in the dictionary after this call. A later
                                    // lookup returns the same object and calls
                                    // _x__xxxx_x__x__xx_xxx_xx on it again.
                                    redirector._x_xxx__x_x_xxxxxxx__xxx(false);
                                    expired.Add(redirector);
                                }
                            }
                        }

                        // Wait for it
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    Log._____x___x___xx_xx_xx_x_(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("", "rÃí±\u0090\u0016") + $"{ex}", Array.Empty<object>()), 97);
                }
            });
        }

        /// <summary>
        /// Touches files 
        /// </summary>
        public void __x___x__xxx_xxx_xx_x_xx(string resourcePath, string basePath)
        {
            // Stripping the query means that one touch reaches every entry for that path, whatever
            // query it carried. Any other key that begins with the same text is also reached.
            string prefix = GetKey(basePath, resourcePath, true);

            lock (_lock)
            {
                // Touch stuff
                foreach (string key in _redirectors.Keys)
                {
                    // Starts with
                    if (key.StartsWith(prefix))
                    {
                        _redirectors[key]._x_xxx__x_x_xxxxxxx__xxx(true);
                    }
                }
            }
        }

        /// <summary>
        /// Built when the class is first used, which also starts the cleanup loop.
        /// </summary>
        public static readonly _______xx____x_xxx_xx_x_ ____x_xxxx___xx_x___x = new _______xx____x_xxx_xx_x_();
    }
}
