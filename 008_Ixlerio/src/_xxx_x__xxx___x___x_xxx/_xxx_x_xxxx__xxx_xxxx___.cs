using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using System.Threading.Tasks;

namespace Ixlerio._xxx_x__xxx___x___x_xxx;

public class _xxx_x_xxxx__xxx_xxxx___
{
    private static readonly ILogger Logger = 
        _xxxx__x____x____xxx_x_.____xxxxx_x__x_x_xx__xx(Decode("", "ÖâAd\u0004u~\u009E]"));

    public static readonly _xxx_x_xxxx__xxx_xxxx___ __xx_x_x_x_xxx_xxx_xxxx_ = new();

    private Dictionary<string, Ixlerio._xx_xxx__x_x____x__xx_xx._xx___x__xxxxxxx_xx> _entries = new();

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
                    lock (_syncRoot)
                    {
                        foreach (var entry in _entries.Values)
                            if (!entry._xxx_xx___x__x_x__x__x &&
                                entry.____x_x_____xxx___xx____ > Ixlerio.____xxx___x____x___x_x.____x__xx_xxx__xx__xxx_)
                            {
                                entry.__xxxxxx_xx___x__x_x____(false);
                            }
                    }

                    Thread.Sleep(1000);
                }
            }
            catch (Exception ex)
            {
                Logger._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("àÔÐß±¼¦¹³Ä\u0082\u009CÙJmuwTIJU\\\r& 4;\u0006\u0018_+\u000BçÿàßËÚÀØÍ¤\u00A0\u0087²\u0093\u008D\u008E\u0092Ç%", "ÑR\u0084üB") + $"{ex}"), 87);
            }
        });
    }

    public Ixlerio._xx_xxx__x_x____x__xx_xx._xx___x__xxxxxxx_xx ____xx_xxxxxxxx__xx_x___(string path, string directory)
    {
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
                _entries[key].__xxx__x_xxxxx_xxx___x();
                return _entries[key];
            }

            var entry = new Ixlerio._xx_xxx__x_x____x__xx_xx._xx___x__xxxxxxx_xx(path, directory);
            entry.__xxx__x_xxxxx_xxx___x();
            _entries[key] = entry;

            return entry;
        }
    }

    private string NormalizeKey(string directory, string path,
        bool trimSuffix = false)
    {
        if (trimSuffix && path.Contains(Decode("(", "ãrHl65\u0097¶VX")))
            path = path.Remove(path.IndexOf(Decode("1", "\u0002!\u0004êxÈ")));

        if (string.IsNullOrEmpty(directory))
            return path.Replace('\\', '/');

        return directory.Replace('\\', '/') + Decode("+", "÷⌐øëâØÆè÷¼") + path.Replace('\\', '/');
    }

    /// <summary>
    ///     局部更新
    /// </summary>
    public void _x_xxx__xx_____x____x__(string path, string directory)
    {
        var prefix = NormalizeKey(directory, path, true);

        foreach (var key in _entries.Keys)
            if (key.StartsWith(prefix))
                _entries[key].__xxxxxx_xx___x__x_x____(true);
    }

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
