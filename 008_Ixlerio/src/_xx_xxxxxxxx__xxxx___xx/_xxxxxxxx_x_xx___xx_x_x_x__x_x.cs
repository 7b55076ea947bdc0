/*
 * Keeps one process-wide cache of document objects keyed by a normalized root-plus-path string,
 * beside three plain data classes for text positions, ranges and changes. GetDocument returns the
 * cached object for a key, or creates and stores one, calling the same method on it either way. A
 * background task started by the private constructor rescans the cache every second. Invalidate
 * calls a method with true on each entry whose key starts with a given prefix. One lock object
 * serializes all dictionary access.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Ixlerio._xx_xxxxxxxx__xxxx___xx
{
    public class TextPosition
    {
        public int Line { get; set; }
        public int? StartColumn { get; set; }
        public int? EndColumn { get; set; }
        public int Offset { get; set; }
        public bool IsSelected { get; set; }
    }

    public class TextRange
    {
        public TextPosition Start { get; set; }
        public TextPosition End { get; set; }
        public long Version { get; set; }
    }

    public class TextChange
    {
        public TextRange Range { get; set; }
        public string Text { get; set; }
        public string Path { get; set; }
    }

    public class DocumentCache
    {private static readonly WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x.ILogger Logger = WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(DecodeString("Iljv0hCW_-f\u00043'\u0005\"\u001F\u0018çâÃôòÂÍÔÊ", "¼\u000E²\u0084FN¤d"));

        /// <summary>
        /// This is the only instance, and creating it starts the cleanup task. Logger is declared
        /// above it, so Logger is already set when the task can first log.
        /// </summary>
        public static readonly DocumentCache Instance = new DocumentCache();
        /// <summary>
        /// No entry is ever removed in this class. Cleanup and invalidation act on the stored
        /// objects and leave their keys in place.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, __x_x_x_x__xxx__x_x_x_x> _documents = new System.Collections.Generic.Dictionary<string, __x_x_x_x__xxx__x_x_x_x>();

        public __x_x_x_x__xxx__x_x_x_x GetDocument(string path, string root)
        {
            if (path == null)
            {
                Logger.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("+\u0016\u000EÈåîñøâÄÀø¤£¼°¯\u0090Ê\u0083\u009DcbgcyG\nP\u0018M#<!>\u0011\u001DP\u0011\u0011÷¬òºÏÝÃÚ\u009D¥¯¶«\u0085\u0094\u009DÛÜMl|vRN@R\u0012", ""), System.Array.Empty<object>()), 29);
                return null;
            }

            lock (_syncRoot)
            {
                // The key is built without marker trimming, so it is the full normalized path that
                // Invalidate's prefix is compared against.
                string key = BuildKey(root, path, false);
                if (_documents.ContainsKey(key))
                {
                    _documents[key].__xx___x_x_xxx_x_xxxxx();
                    return _documents[key];
                }

                var lazy = new __x_x_x_x__xxx__x_x_x_x(path, root);
                lazy.__xx___x_x_xxx_x_xxxxx();
                _documents[key] = lazy;
                return lazy;
            }
        }

        private string BuildKey(string root, string path, bool trimAtMarker = false)
        {
            // Only Invalidate sets trimAtMarker. The path is then cut at the index of a second
            // decoded string, which gives a shorter prefix key.
            if (trimAtMarker && path.Contains(DecodeString("\u009B", "Õ\u00A0nÓÆ×2\u0080fm")))
            {
                path = path.Remove(path.IndexOf(DecodeString("u", "")));
            }

            // Backslashes become forward slashes so that both separator styles give the same key.
            // For example, root "C:\a" and path "b\c" give "C:/a", then a decoded separator, then
            // "b/c".
            if (string.IsNullOrEmpty(root))
            {
                return path.Replace('\\', '/');
            }
            else
            {
                return root.Replace('\\', '/') + DecodeString("ï", "") + path.Replace('\\', '/');
            }
        }
        private object _syncRoot = new object();
        
        private DocumentCache()
        {
            StartCleanupLoop();
        }

        private void StartCleanupLoop()
        {
            Task.Run(delegate
            {
                try
                {
                    while (true)
                    {
                        lock (_syncRoot)
                        {
                            foreach (__x_x_x_x__xxx__x_x_x_x document in _documents.Values)
                            {
                                // An entry gets the call with false only if its flag is unset and
                                // its numeric member exceeds a threshold held in another class.
                                if (!document.__x____xxxxxxx_xxxxxxx__ && document._xx_x______xxx_x_x_xxx_x > ___xx_____xxx_x______x.____xxxxxx_xx_xx_xxx_x_x)
                                {
                                    document.__xxxxx___x_xx__x_xxxx__(false);
                                }
                            }
                        }
                        // Sleeping outside the lock lets GetDocument and Invalidate run between
                        // scans.
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception leaves the while loop. Once it is logged, the task returns and
                    // no further scans run.
                    Logger.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("", "]²\"¹Ee\u001DP") + string.Format(arg0: ex, format: "{0}"), System.Array.Empty<object>()), 87);
                }
            });
        }

        public void Invalidate(string path, string root)
        {
            string prefix = BuildKey(root, path, trimAtMarker: true);
            lock (_syncRoot)
            {
                foreach (string key in _documents.Keys)
                {
                    if (key.StartsWith(prefix))
                    {
                        // Only the value is read through the indexer, so the key collection is not
                        // changed while it is being enumerated.
                        _documents[key].__xxxxx___x_xx__x_xxxx__(true);
                    }
                }
            }
        }
        private static string DecodeString(string encoded, string seed)
        {
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
            }

            return new string(chars);
        }
    }
}
