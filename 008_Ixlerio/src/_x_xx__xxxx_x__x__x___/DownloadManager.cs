/*
 * Keeps one shared registry of download objects, keyed by root path plus URL with forward slashes.
 * The single instance is built when the type is first used, and its constructor starts a
 * background loop that rechecks every entry once a second. GetOrCreateDownload returns the
 * registered entry or adds a new one, and CancelDownloads reaches every entry whose key starts
 * with a trimmed prefix. The loop and both methods touch the registry only while holding the same
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio.__xxxx____xx____xx_x___x_;
using Newtonsoft.Json.Linq;
using WelreLio;
using WelreLio._xxx____xx_x______x___;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using WelreLio.____x___xx_xx_____xx_x;
using WelreLio.___x________xx__xxx___.__xx_xx_x__xxxx_x_xx;


namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    public class DownloadManager
    {
        static readonly ILogger Logger = _x__xx_xx_x_xx___x_x_x_.GetLogger(Decode("*呼号腾然苠醳셖⁗Ⰼ荼屦턔鶸薳쯉檝䂚蘉疦Ꝓ", "?Ú}¹?\u001AÑÔ+É;¦8"));

        /// <summary>
        /// Creating this instance runs the constructor, so the monitor loop starts as soon as the
        /// type is first used.
        /// </summary>
        public static readonly DownloadManager Instance = new DownloadManager();
        /// <summary>
        /// Keys come from BuildKey. Every read and write in this class happens under _lock, because
        /// the monitor thread enumerates this dictionary at the same time.
        /// </summary>
        Dictionary<string, _x_xx_x_x_x__x_x___x__> _downloads = new();
        private object _lock = new();

        private DownloadManager()
        {
            StartMonitor();
        }

        /// <summary>
        /// Stops downloads that have run past the timeout, checking once a second.
        /// </summary>
        void StartMonitor()
        {
            Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        lock (_lock)
                        {
                            // The method called on each entry must not add or remove dictionary
                            // entries, or the enumeration throws InvalidOperationException.
                            foreach (var download in _downloads.Values)
                            {
                                // Entries whose flag is set are skipped. Others past the static
                                // limit get the call with false, while CancelDownloads passes
                                // true.
                                if (!download.____x__x_xx_x__xxx__x___ && download._xxxxxx_x_xxx__xxx___xx > __xxx____xx__xx_xx__x___._x___x_x__x_x_xx_xx_x__x)
                                {
                                    download.__xxx_____x_xx_x_xx_xxxx(false);
                                }
                            }
                        }

                        // The sleep is outside the lock, so other callers can take it between
                        // passes.
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception e)
                {
                    Logger.__xxx_x_xx__xxxxxx_(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(string.Concat(Decode("ÿ¹«ª¦©\u008D\u0084\u009CÙhf/]x^J{T! +\u0018=\r\u000B\u0016\u001D\r¨ÞàúÐÝôÞÍµ£\u00A0»\u008D¼\u0087\u0084\u0098dh):", ""), $"{e}"), System.Array.Empty<object>()), 87);
                }
            });
        }

        /// <summary>
        /// Cancels all active downloads whose key starts with the given root and URL.
        /// </summary>
        public void CancelDownloads(string url, string rootPath)
        {
            // The prefix keeps only the part of the URL before the index found in BuildKey, so
            // stored keys whose URLs continue past that point still match. url must be non-null,
            // because BuildKey calls Contains on it.
            var prefix = BuildKey(rootPath, url, true);
            lock (_lock)
            {
                foreach (string key in _downloads.Keys)
                {
                    if (key.StartsWith(prefix))
                    {
                        _downloads[key].__xxx_____x_xx_x_xx_xxxx(true);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a download instance, or returns the existing one for the same key.
        ///
        /// url: Item's main preview URL
        /// rootPath: optional custom root to save in
        /// </summary>
        public _x_xx_x_x_x__x_x___x__ GetOrCreateDownload(string url, string rootPath)
        {
            if (url == null)
            {
                // A null url is logged and returns null without touching the registry.
                Logger.__xxx_x_xx__xxxxxx_(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("_zRdYZ%,\u00168,$\u0008\u0017\u0008äûü¶ïÁÈ×Ð¶¢ªõ½Ã\u0098\u0094\u0089ub}a<EEC\u0018^f#!7\u000EI\u0011\u0013\u001A÷éàé\u008F\u0088æÑÓ«¹»·\u0087É", "=a%TN4~[\u0092@"), System.Array.Empty<object>()), 29);
                return null;
            }

            lock (_lock)
            {
                // The key is built inside the lock, so two callers with the same root and URL get
                // one shared object rather than two.
                string key = BuildKey(rootPath, url);
                if (_downloads.ContainsKey(key))
                {
                    // This method runs on every request, whether the entry is reused or newly
                    // created.
                    _downloads[key]._xxx__x__x____xx____x_xx();
                    return _downloads[key];
                }

                var download = new _x_xx_x_x_x__x_x___x__(url, rootPath);
                download._xxx__x__x____xx____x_xx();
                _downloads[key] = download;
                return download;
            }
        }

        /// <summary>
        /// Builds the lookup key from the root path and the URL, with forward slashes.
        /// With trimSuffix set, the URL is cut at its marker first.
        /// </summary>
        private string BuildKey(string rootPath, string url, bool trimSuffix = false)
        {
            if (trimSuffix && url.Contains(Decode("i", "Ó\tµ·¿ZÜ")))
            {
                // Remove keeps only the text before the index found and drops the rest.
                url = url.Remove(url.IndexOf(Decode("\u001B", "㤄窻?穿濴?駅瘈?")));
            }

            // Without a root, the key is just the normalized URL, for example "a\b.png" becomes
            // "a/b.png". With root "C:\x", the key is "C:/x", then a single separator character,
            // then "a/b.png".
            if (string.IsNullOrEmpty(rootPath)) return url.Replace('\\', '/');
            return rootPath.Replace('\\', '/') + Decode("ê", "氢") + url.Replace('\\', '/');
        }

        private static string Decode(string data, string key)
        {
            // Only the first four characters of key feed the mask. Their sum wraps to a 16-bit
            // char.
            var k = (char)(key[0] + key[1] + key[2] + key[3]);
            var c = data.ToCharArray();
            // Each character is XORed with (k + 7i) mod 255. For k = 300, the masks are 45, 52, 59
            // and so on. Because XOR undoes itself, running the same masks again restores the
            // input.
            for (int i = 0; i < c.Length; i++) c[i] = (char)(c[i] ^ ((k + i * 7) % 255));
            return new string(c);
        }
    }
}
