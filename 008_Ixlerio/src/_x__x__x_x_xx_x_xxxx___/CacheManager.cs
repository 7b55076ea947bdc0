using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___;

public class FactoryCode
{
    public ImageSize Size { get; set; }

    public string SourceCode { get; set; }

    public string ResolvedCode { get; set; }
}

public class CacheManager
{
    private static readonly ILogger Log = _xx_x_xxxxxxxx__x__x.__x__xxxxx_xxx____x__x__(DecodeString("Onhx\u000EjAQY/d\u001A=%\u0007$\u0019\u001AåìÝöðÄËÖÈ", "\u0014n)X'Ò\u0008|"));

    private readonly Dictionary<string, _x_____xxxxx_xxxxxxx_x__> _entries = [];
    private readonly object _lock = new();

    public static readonly CacheManager Instance = new();

    private CacheManager()
    {
        StartCleanupTask();
    }

    public _x_____xxxxx_xxxxxxx_x__ GetOrCreate(string path, string basePath)
    {
        if (path == null)
        {
            Log.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.___xxx__xxx_xx__xxxx__x(DecodeString("²\u0099pB\u007FxGBhZN\u0002.5*:\u0015\u001ET\tçêõþèÀÈ\u0093Ûáºª§¨\u0081\u0098\u0086Ùgg}6|\u0004EGU,g/18\u0011\u000F\u0002\u000BQ¦ÄóõÍÛÙÙÙë", ""), []), 29);
            return null;
        }

        lock (_lock)
        {
            string key = CombinePath(basePath, path, false);
            if (_entries.ContainsKey(key))
            {
                _entries[key]._xxxxx_x_x_xxxx___();
                return _entries[key];
            }

            _x_____xxxxx_xxxxxxx_x__ entry = new _x_____xxxxx_xxxxxxx_x__(path, basePath);
            entry._xxxxx_x_x_xxxx___();
            _entries[key] = entry;
            return entry;
        }
    }

    private string CombinePath(string basePath, string path, bool stripMarker = false)
    {
        if (stripMarker && path.Contains(DecodeString("x", "m°³\u0089ü\u0093) b")))
        {
            path = path.Remove(path.IndexOf(DecodeString("\u001C", "6Ý$\u0007ý\u009B\"õ")));
        }

        if (string.IsNullOrEmpty(basePath))
            // Không có standard path: tr? v? unchanged
            return path.Replace('\\', '/');

        // Gán base path back lên path relative
        return basePath.Replace('\\', '/') + DecodeString("\u0087", "") + path.Replace('\\', '/');
    }

    public void Evict(string path, string basePath)
    {
        string prefix = CombinePath(basePath, path, true);

        // Evict all cache entries whose key starts with the path
        foreach (string key in _entries.Keys)
        {
            if (key.StartsWith(prefix))
            {
                _entries[key].__xx__xxxxxxx_xx__x_xx__(true);
            }
        }
    }

    private void StartCleanupTask()
    {
        Task.Run(() =>
        {
            try
            {
                while (true)
                {
                    lock (_lock)
                    {
                        foreach (_x_____xxxxx_xxxxxxx_x__ entry in _entries.Values)
                        {
                            if (!entry.__xx____x_x_x__x_xx___ && entry._x_____x__x_xx_x___xx___ > _x_xxx_xxx_x_x_x__x____._x_x_x_xxx_x__xxxxxxxx)
                            {
                                entry.__xx__xxxxxxx_xx__x_xx__(false);
                            }
                        }
                    }

                    Thread.Sleep(1000); // Check every second
                }
            }
            catch (Exception ex)
            {
                Log.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.___xxx__xxx_xx__xxxx__x(DecodeString("ÚÞÎÑË¶\u00A0¿¹þ\u008C\u0082Ó±gsq^sDKVw &.18\u0016E!\ráõúÑõÐÚÞËÞª\u0099¼©\u0087\u0088\u0094ÍÞ", "") + ex, []), 87);
            }
        });
    }

    private static string DecodeString(string value, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]); var chars = value.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255); }
        return new string(chars);
    }
}
