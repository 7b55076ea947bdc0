/*
 * Keeps one shared cache of entry objects, keyed by a normalized directory-plus-path string and
 * guarded by a single lock. A lookup reuses or creates an entry and calls the same method on it
 * each time. A background task started by the private constructor checks the entries every second
 * and calls a method with false on each one whose flag is unset and whose property exceeds a
 * static value. The partial update calls that method with true on every entry whose key starts
 * with a trimmed prefix.
 */
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;

namespace Ixlerio._xxx_x__xxx___x___x_xxx;

public class _xxx_x_xxxx__xxx_xxxx___
{
    private static readonly ILogger Logger = 
        _xxxx__x____x____xxx_x_.GetLogger(Decode("", "ÖâAd\u0004u~\u009E]"));

    /// <summary>
    /// This is the only instance, since the constructor is private, and creating it starts the
    /// background loop.
    /// </summary>
    public static readonly _xxx_x_xxxx__xxx_xxxx___ __xx_x_x_x_xxx_xxx_xxxx_ = new();

    private Dictionary<string, _x_x__x____x_xx__x___xxx> _entries = new();

    private object _syncRoot = new object();

    private _xxx_x_xxxx__xxx_xxxx___()
    {
        StartExpiryLoop();
    }

    private void StartExpiryLoop()
    {
        Task.Run(() =>
        {
            try
            {
                while (true)
                {
                    // The loop takes the same lock as lookups and updates, so the dictionary is
                    // never changed while it is being enumerated.
                    lock (_syncRoot)
                    {
                        foreach (var entry in _entries.Values)
                            if (!entry._x_xx__x__xx__x__xxx_ &&
                                entry.__xx____x_xx_xx___x_xx_ > _____x__x__x_x_xxxxxx_x._x_x___x_xxx_xx_xx___xx)
                            {
                                entry.__xx___xxx_xx_xxxx_x_(false);
                            }
                    }

                    Thread.Sleep(1000);
                }
            }
            catch (Exception ex)
            {
                // The catch sits outside the loop, so any exception is logged and ends the checks
                // for good.
                Logger._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("àÔÐß±¼¦¹³Ä\u0082\u009CÙJmuwTIJU\\\r& 4;\u0006\u0018_+\u000BçÿàßËÚÀØÍ¤\u00A0\u0087²\u0093\u008D\u008E\u0092Ç%", "ÑR\u0084üB") + $"{ex}"), 87);
            }
        });
    }

    public _x_x__x____x_xx__x___xxx ____xx_xxxxxxxx__xx_x___(string path, string directory)
    {
        // A null path is logged and yields null; a null or empty directory is allowed.
        if (path == null)
        {
            Logger._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("¯\u008A\u0082´hmt\u007FgG]wY 97*\u0013G\u001C\u0010\u001Fæãçýû\u0086Ì\u0094É§¸¥²\u00AD\u0091Ì\u0095\u0095p)q7pP@_\u001A ,+$8\u0017\u0018\\YÉààúîÊÄÖ\u0096", "$*LN\u0093O")), 29);
            return null;
        }

        lock (_syncRoot)
        {
            var key = NormalizeKey(directory, path, false);
            if (_entries.ContainsKey(key))
            {
                // An existing entry gets the same call as a new one before it is returned.
                _entries[key].____xx_x_xx_xx__x_x_();
                return _entries[key];
            }

            var entry = new _x_x__x____x_xx__x___xxx(path, directory);
            entry.____xx_x_xx_xx__x_x_();
            _entries[key] = entry;

            return entry;
        }
    }

    private string NormalizeKey(string directory, string path,
        bool trimSuffix = false)
    {
        if (trimSuffix && path.Contains(Decode("(", "ãrHl65\u0097¶VX")))
            path = path.Remove(path.IndexOf(Decode("1", "\u0002!\u0004êxÈ")));

        // Backslashes become forward slashes. For example, directory a\b and path c\d give a/b,
        // then a decoded separator, then c/d.
        if (string.IsNullOrEmpty(directory))
            return path.Replace('\\', '/');

        return directory.Replace('\\', '/') + Decode("+", "÷⌐øëâØÆè÷¼") + path.Replace('\\', '/');
    }

    /// <summary>
    ///     局部更新
    /// </summary>
    public void _x_xxx__xx_____x____x__(string path, string directory)
    {
        // The prefix is built with trimSuffix true, so a path cut at a decoded marker selects
        // every entry whose key begins with the part before the cut.
        var prefix = NormalizeKey(directory, path, true);

        lock (_syncRoot)
        {
            foreach (var key in _entries.Keys)
                if (key.StartsWith(prefix))
                    _entries[key].__xx___xxx_xx_xxxx_x_(true);
        }
    }

    /// <summary>
    /// Uses the same XOR scheme as the finder's Decode.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1]
                                              + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] =
                (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }
}
