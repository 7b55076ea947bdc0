/*
 * Keeps one shared registry of watcher objects keyed by directory and file path, and runs a
 * background scan over them. GetWatcher returns the stored watcher for a key or creates and stores
 * a new one. NotifyChange passes true to every watcher whose key starts with a stripped key. A
 * task started by the private constructor scans all watchers about once a second. All three paths
 * take the same lock around the dictionary, and every key comes from ComputeKey, so keys built
 * from the same inputs compare equal.
 */
using System;
using System.Collections.Generic;
using WelreLio;

using WelreLio._xxxxxx__xx__xx_xxxxxx;

namespace Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
{
    public class FileWatcherRegistry
    {
        /// <summary>
        /// Declared before Instance so it is initialized first: static field initializers run in
        /// textual order, and the Instance constructor starts a task whose error path logs through
        /// this field.
        /// </summary>
        private static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger Logger = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(Decode("QDRN\u0018p+/75N,\u000B\u000F\u001DÊçðÿúëÌÚÚ¥¬¢", "rÚ\u0086FÚêyúý"));

        /// <summary>
        /// The only instance; creating it starts the monitoring task, which runs until an exception
        /// ends it.
        /// </summary>
        public static readonly FileWatcherRegistry Instance = new FileWatcherRegistry();

        /// <summary>
        /// Returns one watcher per key, so repeated calls with the same directory and path, in
        /// either slash style, get the same object. The found path and the created path both call
        /// the same method on the watcher once before returning. A null or empty directory is
        /// allowed, and the key is then the path alone.
        /// </summary>
        public _x____xxx__xxxxx_xx_xxxx GetWatcher(string filePath, string directory)
        {
            // A null path is logged and answered with null before any key is built.
            if (filePath == null)
            {
                Logger._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", ""), Array.Empty<object>()), 28);
                return null;
            }
            // Lookup and insert share one lock, so two threads asking for a new key cannot both
            // create a watcher for it.
            lock (_lock)
            {
                string key = ComputeKey(directory, filePath);
                if (_watchers.ContainsKey(key))
                {
                    _watchers[key]._x_x_x_xxx_x_x_x___x__x();
                    return _watchers[key];
                }

                _x____xxx__xxxxx_xx_xxxx watcher = new _x____xxx__xxxxx_xx_xxxx(filePath, directory);
                watcher._x_x_x_xxx_x_x_x___x__x();
                _watchers[key] = watcher;
                return watcher;
            }
        }

        /// <summary>
        /// Compute the key to uniquely identify the watcher.
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="filePath"></param>
        /// <param name="stripFileFromPath"></param>
        /// <returns></returns>
        private string ComputeKey(string directory, string filePath, bool stripFileFromPath = false)
        {
            // Used by NotifyChange: the path is cut at the first index of a decoded marker, so the
            // resulting key is the start of the unstripped key for the same directory and path.
            if (stripFileFromPath)
            {
                if (filePath.Contains(Decode("ß", "")))
                {
                    filePath = filePath.Remove(filePath.IndexOf(Decode("ú", "\u0096|µ\u0011µ¤6Â¨\u009F\u00AD\u0096%ã=2´\u001B")));
                }
            }

            // Backslashes become forward slashes in both parts. For example, directory "a\b" and
            // path "c\d.txt" give "a/b", a decoded separator, then "c/d.txt"; with no directory
            // the key is just "c/d.txt".
            if (string.IsNullOrEmpty(directory))
            {
                return filePath.Replace('\\', '/');
            }

            return directory.Replace('\\', '/') + Decode("\u0084", "â¥DÞ]\u0081ÌX") + filePath.Replace('\\', '/');
        }

        /// <summary>
        /// Each character is XORed with (key + 7·i) mod 255, where key is the sum of the first four
        /// seed characters truncated to a char; if key were 100, the first three characters would
        /// be XORed with 100, 107 and 114. The output has the input's length, and running it twice
        /// with the same seed gives back the input.
        /// </summary>
        private static string Decode(string text, string seed)
        {
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            }

            return new string(chars);
        }


        /// <summary>
        /// Maps ComputeKey results to watchers; it is read and changed only while holding _lock.
        /// </summary>
        private Dictionary<string, _x____xxx__xxxxx_xx_xxxx> _watchers = new Dictionary<string, _x____xxx__xxxxx_xx_xxxx>();
        private object _lock = new object();

        /// <summary>
        /// Constructeur privé.
        /// </summary>
        private FileWatcherRegistry()
        {
            // The monitoring task starts here, so it exists as soon as Instance is first used.
            StartMonitoring();
        }

        // Tâche périodique pour vérifier les fichiers modifiés
        private void StartMonitoring()
        {
            // Runs on a thread-pool thread and is never awaited; the loop has no exit other than
            // an exception.
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        lock (_lock)
                        {
                            List<_x____xxx__xxxxx_xx_xxxx> toReload = new List<_x____xxx__xxxxx_xx_xxxx>();

                            // Only a watcher whose bool member is false and whose compared member
                            // exceeds the static value is passed false; the others are left
                            // untouched.
                            foreach (_x____xxx__xxxxx_xx_xxxx watcher in _watchers.Values)
                            {
                                if (!watcher.__x__xxxxxxx_x_xxx_xxx__ && watcher._x_xxxxx_xxxxxx_x__xxx_ > _x__xxxx_x__xxx_xxx.___x_x____x___xx__x_xx_)
                                {
                                    watcher.____xxxxxxxx_xx___xx_x_x(false);
                                    toReload.Add(watcher);
                                }
                            }
                        }

                        // Sleeps outside the lock, so GetWatcher and NotifyChange can take it
                        // between scans.
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception ends the loop for good; it is logged once and the scan does
                    // not restart.
                    Logger._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", "[ñ[5p\u009BÍ\u0096\u0005»çS\r") + $"{ex}", Array.Empty<object>()), 96);
                }
            });
        }

        /// <summary>
        /// Builds the stripped key before locking, since ComputeKey reads no shared state.
        /// StartsWith here is culture-sensitive, and a stripped key also matches keys that merely
        /// continue it, such as a longer file name in the same directory.
        /// </summary>
        public void NotifyChange(string filePath, string directory)
        {
            string correspondingKey = ComputeKey(directory, filePath, true);

            lock (_lock)
            {
                // Only a method on each value is called, so the dictionary is not changed while
                // its keys are enumerated.
                foreach (string key in _watchers.Keys)
                {
                    if (key.StartsWith(correspondingKey))
                    {
                        _watchers[key].____xxxxxxxx_xx___xx_x_x(true);
                    }
                }
            }
        }
    }
}
