/*
 * Keeps one shared cache of CachedNoteImage entries, reached through the static Instance and keyed
 * by a root-plus-path string with slashes normalized. GetFile finds or creates an entry and calls
 * Lock on it before returning it. A background task started by the constructor calls
 * Release(false) on idle, unlocked entries, and Invalidate calls Release(true) on every entry
 * under a key prefix. Every dictionary access holds syncRoot.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio._xx_xxx__x_x____x__xx_xx;
using System.Security.Cryptography;

namespace Ixlerio._xx_xxx__x_x____x__xx_xx
{
    public class FileCacheHelper
    {

        public CachedNoteImage GetFile(string path, string root)
        {
            if (path == null)
            {
                Log._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("\u0085¬¤\u009E³\u0084\u008B\u0096¼m{QszWI@Ia:*58\r\u001D\u0017\u001D\u00A0æ®çùÒßÔËËæ«»©Â\u0088Ð\u0099\u008Bja4zFMBRM6bs\u0013\u0006\u0006\0\u0004\u0014êì¼", "iãººVPN9o"), System.Array.Empty<object>()), 28);
                return null;
            }

            // Lookup and insertion share one lock, so two callers asking for the same key get the
            // same entry rather than two.
            lock (syncRoot)
            {
                string key = BuildKey(root, path, false);
                if (cache.ContainsKey(key))
                {
                    cache[key].Lock();
                    return cache[key];
                }
                CachedNoteImage entry = new CachedNoteImage(path, root);
                entry.Lock();
                cache[key] = entry;

                return entry;

            }
        }
        private string BuildKey(string root, string path, bool trimPath = false)
        {
            // With trimPath the path is cut at the first occurrence of a decoded marker, so the
            // key can act as a prefix. GetFile passes false and keeps the full path.
            if (trimPath && path.Contains(Decode("Ì", "\u008Ei{|»³\u0007àµ")))
            {
                path = path.Remove(path.IndexOf(Decode("Â", "¸Ý'$IÄEÈý\u001B"
                    +"\u0093÷")));
            }
            // Backslashes become forward slashes so both separator styles give the same key. A
            // null or empty root yields the path alone.
            if (string.IsNullOrEmpty(root))
            {
                return path.Replace('\\', '/');
            }
            return root.Replace('\\', '/') + Decode("b", "") + path.Replace('\\', '/');
        }

        /// <summary>
        /// Entries are added only in GetFile, and nothing in this class removes them.
        /// </summary>
        private Dictionary<string, CachedNoteImage> cache = new Dictionary<string, CachedNoteImage>();
        private object syncRoot = new object();


        private FileCacheHelper()
        {
            StartCleanup();
        }

        private void StartCleanup()
        {
            // The loop runs on a thread-pool task until an exception escapes it. The catch then
            // logs the exception and the task ends.
            Task.Run(() => {
                try
                {
                    while (true)
                    {
                        lock (syncRoot)
                        {
                            foreach (var entry in cache.Values)
                            {
                                if (!entry.IsLocked && entry.IdleSeconds > EditorOptions.____x__xx_xxx__xx__xxx_)
                                {
                                    entry.Release(false);
                                }
                            }
                        }
                        // The sleep is outside the lock, so GetFile and Invalidate do not wait out
                        // the pause.
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    Log._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("", "¢«t\u001DÍh1³\u0006ô")+string.Format("{0}",ex), System.Array.Empty<object>()), 86);
                }
            });
        }

        public void Invalidate(string path, string root)
        {
            // BuildKey reads no shared state, so it runs before the lock is taken.
            string prefix = BuildKey(root, path, true);
            lock (syncRoot)
            {
                foreach (var key in cache.Keys)
                {
                    if (key.StartsWith(prefix))
                    {
                        cache[key].Release(true);
                    }
                }
            }
        }

        /// <summary>
        /// Log is declared before Instance, so static initialization sets the logger before the
        /// constructor starts the cleanup task.
        /// </summary>
        readonly static WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Log = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(Decode("äÓÇ¥å\u009F¶\u0084\u0082\u0082Û·aqsPMFIPq\"$0?:\u0014", "ï|eÝù"));
        public static readonly FileCacheHelper Instance = new FileCacheHelper();

        private static string Decode(string encoded, string key)
        {
            if (key.Length < 4) return encoded;
            // The first four key characters are summed into a 16-bit seed. The mask at position i
            // is (seed + 7*i) % 255, so seed 300 gives 45, 52 and 59 for positions 0 to 2. Because
            // XOR is its own inverse, applying the same key twice restores the input.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i *7)%255);
            }
            return new string(chars);
        }
    }
}
