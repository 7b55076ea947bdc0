/*
 * Keeps one shared cache of CachedResource objects keyed by a slash-normalised root and path.
 * GetOrCreate returns or adds an entry and calls Touch on it. A background task started by the
 * constructor releases idle entries about once a second, and Invalidate releases every entry under
 * a path prefix. All three work on the dictionary under the same lock.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixlerio.Content
{
    public class ResourceCache
    {
        /// <summary>
        /// A null path is logged and yields null, while a null or empty root makes the key the path
        /// alone. Touch is called on both a hit and a new entry before it is returned.
        /// </summary>
        public CachedResource GetOrCreate(string path, string root)
        {
            if (path == null)
            {
                Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("", "¿½^\u0010:;\u009E"), Array.Empty<object>()));
                return null;
            }
            lock (_sync)
            {
                string text = BuildKey(root, path);
                if (_entries.ContainsKey(text))
                {
                    _entries[text].Touch();
                    return _entries[text];
                }
                CachedResource resource = new CachedResource(path, root);
                resource.Touch();
                _entries[text] = resource;
                return resource;
            }
        }

        /// <summary>
        /// Backslashes become forward slashes in both parts, so a\b and a/b share one key; with
        /// stripSuffix the path is first cut at a marker's first occurrence.
        /// </summary>
        private string BuildKey(string root, string path, bool stripSuffix = false)
        {
            if (stripSuffix && path.Contains(Decode("Z", "Þ\u0008<V×")))
            {
                path = path.Remove(path.IndexOf(Decode("\u000C", "©ÝåÁJA\u0080")));
            }
            if (string.IsNullOrEmpty(root))
            {
                return path.Replace('\\', '/');
            }
            return root.Replace('\\', '/') + Decode("ã", "{Ã@M\u009AÆKÑ") + path.Replace('\\', '/');
        }

        private Dictionary<string, CachedResource> _entries = new Dictionary<string, CachedResource>();

        private object _sync = new object();

        /// <summary>
        /// The constructor is private, so Instance is the only cache, and building it starts the
        /// cleanup loop.
        /// </summary>
        private ResourceCache()
        {
            StartCleanupLoop();
        }

        private void StartCleanupLoop()
        {
            Task.Run(delegate
            {
                // The loop stops only on an exception, which is logged and not retried, so cleanup
                // then ceases for the rest of the process.
                try
                {
                    while (true)
                    {
                        lock (_sync)
                        {
                            foreach (CachedResource value in _entries.Values)
                            {
                                // Entries that are in use, or idle no longer than
                                // CacheSettings.IdleTimeout, are left alone; idle ones get
                                // Release(false), whereas Invalidate passes true.
                                if (!value.IsInUse && value.IdleTime > CacheSettings.IdleTimeout)
                                {
                                    value.Release(false);
                                }
                            }
                        }
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("MwuxT_[V.g';|(\u000F\u000B\u00196ëìóþïÈÞÖÙ\u00A0¾ý\u0089\u0095\u0089\u009D\u0082¹l\u007FcuRICbU6.3=ZG", "ã\u009E<IÍ") + $"{ex}", Array.Empty<object>()));
                }
            });
        }

        public void Invalidate(string path, string root)
        {
            string text = BuildKey(root, path, stripSuffix: true);
            lock (_sync)
            {
                foreach (string key in _entries.Keys)
                {
                    // This is a plain prefix test, so invalidating a/b also releases a/bc and
                    // every key under a/b/.
                    if (key.StartsWith(text))
                    {
                        _entries[key].Release(true);
                    }
                }
            }
        }

        private static string Decode(string encoded, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }

        /// <summary>
        /// Declared before Instance because static initializers run in text order, so the logger
        /// exists before the constructor's task can use it.
        /// </summary>
        private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Logger = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Decode("îÉÉÛï\u0085\u00A0²¸\u0088Å¹\u009C{iF{|CN\u007FX.&)0.", "\u001Dð`7ßßµÕ$"));

        public static readonly ResourceCache Instance = new ResourceCache();
    }
}
