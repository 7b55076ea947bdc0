/*
 * Caches CachedNoteImage objects in one shared instance, keyed by folder and path with backslashes
 * turned into forward slashes. Get returns the cached object for a key, or creates and stores one,
 * and locks it in both cases. Keep calls Release(true) on every entry whose key starts with a
 * trimmed prefix. A loop started by the private constructor calls Release(false) each second on
 * unlocked entries that have been idle past an EditorOptions limit. Get, Keep and the loop all
 * share the _sync lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;

namespace Ixlerio._x__xx__xx__x_x___xx_x_x;

public class EntryCache
{
    private static readonly ILogger Log = __x__x__x_xxx_xxxx_x_x__.GetLogger(Decode("\u0098ÜùÓÌÅÖÌÞÏàîºÀÅ´Ç¾À±ôñëúØá", ""));

    public static readonly EntryCache Instance = new EntryCache();

    /// <summary>
    /// Keys are never removed in this class, so a released entry stays here and a later Get returns
    /// it again.
    /// </summary>
    private readonly Dictionary<string, Ixlerio._xx_xxx__x_x____x__xx_xx.CachedNoteImage> _entries = new Dictionary<string, Ixlerio._xx_xxx__x_x____x__xx_xx.CachedNoteImage>();

    private readonly object _sync = new object();

    public Ixlerio._xx_xxx__x_x____x__xx_xx.CachedNoteImage Get(string path, string folder)
    {
        if (path == null)
        {
            Log.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode("0\u001BñÅþûÆÍéÙÏ\u0085¯¶«\u0085\u0094\u009DÕ\u008EahwpVBJ\u0015]c84)*\u0003\u001E\0[äæâ·ÿ\u0085ÂÆÖ\u00ADè®²¹\u0096\u008E\u0081\u008A/(FqsKY[W'i", "")));
            return null;
        }

        lock (_sync)
        {
            string key = BuildKey(folder, path);
            // An existing entry is locked again, so repeated calls for the same key share one
            // object.
            if (_entries.ContainsKey(key))
            {
                _entries[key].Lock();
                return _entries[key];
            }

            Ixlerio._xx_xxx__x_x____x__xx_xx.CachedNoteImage entry = new Ixlerio._xx_xxx__x_x____x__xx_xx.CachedNoteImage(path, folder);
            entry.Lock();
            _entries[key] = entry;
            return entry;
        }
    }

    private string BuildKey(string folder, string path, bool trimSuffix = false)
    {
        // With trimSuffix set, the path is cut at the first occurrence of a decoded marker, which
        // gives Keep a shorter prefix to match.
        if (trimSuffix && path.Contains(Decode("\u0019", "")))
        {
            path = path.Remove(path.IndexOf(Decode("?", "¿¦oF\u000CBÏ¸z\u0097")));
        }

        if (string.IsNullOrEmpty(folder))
        {
            return path.Replace('\\', '/');
        }

        // For example, folder "a\b" and path "c\d.png" give "a/b", then a decoded separator, then
        // "c/d.png".
        return folder.Replace('\\', '/') + Decode("ä", "\u0086Ì\u0006rJÅ0\u0081{\\Kz¾") + path.Replace('\\', '/');
    }

    private void StartCleanup()
    {
        Task.Run(delegate
        {
            try
            {
                while (true)
                {
                    lock (_sync)
                    {
                        foreach (Ixlerio._xx_xxx__x_x____x__xx_xx.CachedNoteImage entry in _entries.Values)
                        {
                            if (!entry.IsLocked && entry.IdleSeconds > Ixlerio.EditorOptions.____x__xx_xxx__xx__xxx_)
                            {
                                entry.Release(false);
                            }
                        }
                    }

                    // Sleeping outside the lock lets Get and Keep run between passes.
                    Thread.Sleep(1000);
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop for good once it is logged, because nothing restarts
                // the task.
                Log.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode("Ú°°¼°¶¤¬·¶¾·\u0092Ã¿Å½æíÂËÈÎØ¸áßÿåðÊçÑÓÙÝ¡â\u0086¨ì\u0086·«ñ¶¹÷\u0097¿\u009E\u009DÁóÃÇÍÑ÷Û¢­\u008C\u00ADà\u00AD²°\u00AA´¸«¹½ã¿ÿà¿²±¨³÷Æ\u0086ÄÌÐÔÚ¿ã¡Ù\u0090ñ\u0087²´¬¤¥¦¦¨", "Êf\u0081¬Ýl%Åor") + ex));
            }
        });
    }

    public void Keep(string path, string folder)
    {
        string prefix = BuildKey(folder, path, true);
        lock (_sync)
        {
            foreach (string key in _entries.Keys)
            {
                if (key.StartsWith(prefix))
                {
                    _entries[key].Release(true);
                }
            }
        }
    }

    private static string Decode(string text, string key)
    {
        // Sums the first four key characters into a char seed, then XORs each character with (seed
        // + 7 * index) % 255. Because % binds before ^, the modulo is applied first, and the
        // result has the same length as the input.
        var seed = (char)(key[0] + key[1] +
                         key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    private EntryCache()
    {
        StartCleanup();
    }
}
